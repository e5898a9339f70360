/*
 * Reads a tab-separated text export of Axis calculation printouts and writes its tables into the
 * project XML file, then offers a second import of member end forces. The method has file_RTF_txt
 * write a temporary text file from the printout in fileRTF, loads or creates the XML at
 * fileXmlSwGen_temp under a ROOT element, and streams the text one line at a time. Each pass of
 * the main loop tests the current line against table headers in a fixed order: materials,
 * sections, nodes, members, load cases, combinations and member end forces. A matched block
 * consumes rows until a terminating line, appending XML nodes and filling the CondizioniCarico
 * list as it goes. At the end the XML is saved, the temporary text is deleted and the form is
 * refreshed; if no combined member forces exist, the user is asked whether to run the
 * "sollecitazioni" import.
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
#region Lettura SGen dall'exe SoftGen Default


    /// <summary>
    /// modo selects the behaviour. "input" or "" first clears previously imported tables.
    /// "sollecitazioni" reads the forces printout, keeps the existing input tables and is the only
    /// mode that can take the large-file path.
    /// </summary>
    private void file_carica_dati_Axis(string modo)
    {
      #region dichiarazioni e inizializzazioni
      //dichiarazione e inizializzazioni
      Random rdm = new Random();
      // The random suffix, 0 to 99999, gives a separate temporary text path next to fileDat. For
      // example, fileDat "calc.dat" with 4821 becomes "calc_Axis_4821.dat". Replace acts on every
      // ".dat" in the path, and if fileDat contains no ".dat" the temporary path equals fileDat
      // itself.
      int numrnd = rdm.Next(0, 100000);
      string fileDati_Sw_rtf = fileDat;
      string ff_origext = ".dat";
      string ff_extTemp = "_Axis_";
      string fileDatTemp = fileDati_Sw_rtf.Replace(ff_origext, ff_extTemp + numrnd.ToString() + ".dat");
      // fileRTF is a form field, not a local. It defaults to the general printout, switches to the
      // forces printout in sollecitazioni mode, and is later stamped on ROOT as the source of the
      // import.
      fileRTF = fileSwGen; 
      if (modo == "sollecitazioni")
        fileRTF = fileSwGen_Sollecitazioni;
      

      #region gestione dimensione file
      System.IO.FileInfo ff = new System.IO.FileInfo(fileRTF);
      // 1000000 * 10 is 10,000,000 bytes. Only a forces printout larger than this goes down the
      // alternate path below.
      Int64 ff_length_limite = (1000000 * 10); // solo per sollecitazioni
      Int64 ff_length = ff.Length;
      #endregion gestione dimensione file
      int nerr = 0;

      // A large forces printout bypasses this whole parser. file_RTF_txt is called with an empty
      // source path, and the work is handed to file_carica_dati_Axis_rtf_sollecitazioni before any
      // XML is loaded. A negative code ends the call without a message.
      if (ff.Length > ff_length_limite && modo == "sollecitazioni")
      {
        nerr = file_RTF_txt("", fileDatTemp);
        if (nerr < 0)
          return;
        file_carica_dati_Axis_rtf_sollecitazioni(modo);
        return;
      }
      
      // With multiple selection enabled, the status label is left untouched; it is only shown and
      // updated when a single file is being imported.
      if (!this.openFileDialog1.Multiselect)
      {
        statuslabel.Visible = true;
        statuslabel.Text = "lettura dati dalle stampe Axis - " + fileRTF + " in corso....";
      }
      System.IO.FileInfo ff1= new System.IO.FileInfo(fileRTF);
      // file_RTF_txt is expected to write fileDatTemp from fileRTF. A negative return ends the
      // import before the XML is opened, so nothing is changed.
      nerr = file_RTF_txt(fileRTF, fileDatTemp);
      if (nerr < 0)
        return;
      string fileDatSwg = fileDatTemp;

      // The existence check runs even when file_RTF_txt reported success, so a missing text file
      // still stops the import here with a warning.
      if (!System.IO.File.Exists(fileDatSwg))
      {
        MessageBox.Show("Impossibile leggere il file " + fileDatSwg, "warning");
        return;
      }
      
      System.IO.StreamReader sr;
      using (sr = new StreamReader(fileDatSwg))
      {
        sr.Close();
        sr.Dispose();
      }
      sr = new StreamReader(fileDatSwg);
      try
      {
        sr.Dispose();
        // The reader created here is the one the parse loop reads from. It is closed in the
        // finally block that follows the loop.
        sr = new StreamReader(fileDatSwg);
      }
      catch (Exception rr)
      {
        MessageBox.Show("impossibile aprire il file di testo per dati Axis. \n" + rr.Message);
      }
      
      string strLine ="";
      string un = "";
      bool startDati = true;
      int npos = 0;

      string fileXmlSwg = fileXmlSwGen_temp;

      XmlDocument xmlSwGenDoc = new XmlDocument();
      // In sollecitazioni mode the XML should already hold the input tables, because end forces
      // are only stored against combinations read earlier. The warning does not stop the import:
      // crea_xmlDatiCDS is still tried, and only a file that still does not exist ends the call.
      if (!System.IO.File.Exists(fileXmlSwg) && modo == "sollecitazioni")
      {
        MessageBox.Show("E' necessario caricare prima i dati di input dalla relazione di calcolo");
      }
      if (!System.IO.File.Exists(fileXmlSwg))
      {
        crea_xmlDatiCDS();
      }
      if (!System.IO.File.Exists(fileXmlSwg))
      {
        MessageBox.Show("Impossibile creare il file di dati Axis");
        return;
      }
      xmlSwGenDoc.Load(fileXmlSwg);
      // A document without ROOT gets one appended. Every import then stamps ROOT with the printout
      // path and sw="axis".
      XmlNode root = xmlSwGenDoc.SelectSingleNode("ROOT");
      if (root == null)
      {
        root = xmlSwGenDoc.CreateElement("ROOT");
        xmlSwGenDoc.AppendChild(root);
      }
      ((XmlElement)root).SetAttribute("fileRTF", fileRTF);
      ((XmlElement)root).SetAttribute("sw", "axis");
      string str = "";
      int n = 0;
      int i = 0;
      double d1 = 0;
      double d2 = 0;
      string s1 = "";


      // creo l'archivio dei materiali
      XmlNode xAna_materials;
      XmlNode s;
      // creo l'archivio delle sezioni
      XmlNode xAna_sections;
      XmlNode xmlAnaNode;
      XmlNode xmlNodes;
      // assegnazione sezioni
      XmlNode xmlAste;
      XmlNode xmlAsta;
      XmlNode xmlLoadCase;
      XmlNode xmlLoadGroup;
      XmlNodeList xRetList;
      XmlNode xRetNode;
      XmlNode xmlAnaElements;
      XmlNode xmlCombinazione;
      XmlNode xmlCase;
      XmlNode xmlSection, xmlMaterial;
      XmlNode xmlCases;
      XmlNode xmlCombinazioni;
      XmlNode xmlAna;

      string[] splitStr2, splitStr, splitHead;
      string asta_numero, asta_comb, scal_dim, UM_dim, sisma;
      string st;
      string tipologia, desTipologia, classeMat;
      string utMat, utMat2, loadCase_gcNeve, loadCase_gcVento;
      double xf, yf, zf, mxi, myi, mxf, myf, mxi_orig, myi_orig, mxf_orig, myf_orig;

      // The reaction table (8 rows by 3 columns) and the reaction load object are form fields.
      // They are reset on every call, whichever mode is used.
      Reazioni_Vincolari_Max = new string[8, 3];
      Reazione_Vincolare_Max = new clCarico();

      string gr;
      List<double[]> msec_sec = new List<double[]>();


  
      // The force and moment scale factors stay 0 until the end-force header is read, where they
      // are set from the unit tags in the column labels.
      double scalaM = 0.0, scalaF = 0.0;
      s1 = "";
      #endregion dichiarazioni e inizializzazioni



      clCarico loadCase = new clCarico();
      
      // Input mode removes ARCHIVIO_MATERIALI, ARCHIVIO_SEZIONI, NODI3D, ASTE,
      // COMBINAZIONI_CALCOLO and CONDIZIONI_CARICO, so a repeated import replaces these tables
      // instead of adding duplicate rows to them.
      if (modo == "input" || modo == "")
      {
        foreach (XmlNode node in root.ChildNodes)
        {
        }


        #region Elimina nodi già esistenti
        // creo l'archivio dei materiali
        xAna_materials = root.SelectSingleNode("ARCHIVIO_MATERIALI");
        if (xAna_materials != null)
          xAna_materials.ParentNode.RemoveChild(xAna_materials);

        // creo l'archivio delle sezioni
        xAna_sections = root.SelectSingleNode("ARCHIVIO_SEZIONI");
        if (xAna_sections != null)
          xAna_sections.ParentNode.RemoveChild(xAna_sections);


        xAna_sections = root.SelectSingleNode("NODI3D");
        if (xAna_sections != null)
          xAna_sections.ParentNode.RemoveChild(xAna_sections);

        xAna_sections = root.SelectSingleNode("ASTE");
        if (xAna_sections != null)
          xAna_sections.ParentNode.RemoveChild(xAna_sections);

        xAna_sections = root.SelectSingleNode("COMBINAZIONI_CALCOLO");
        if (xAna_sections != null)
          xAna_sections.ParentNode.RemoveChild(xAna_sections);

        xAna_sections = root.SelectSingleNode("CONDIZIONI_CARICO");
        if (xAna_sections != null)
          xAna_sections.ParentNode.RemoveChild(xAna_sections);

        xAna_sections = root.SelectSingleNode("CARATTERISTICHE_ASTE_CONDIZIONI");
        xAna_sections = root.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
        // Previously imported combined member forces are removed only when the user answers Yes.
        // With No, or when the node exists but is empty, the node is kept and new end-force rows
        // are added to it.
        if (xAna_sections != null)
          if (xAna_sections.ChildNodes.Count > 0)
          {
            str = "Sono presenti delle sollecitazioni già importate precedentemente, vuoi eliminarle (SI) o mantenerle (NO)?";

            DialogResult risp = MessageBox.Show(str, "sollecitazioni", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (risp == DialogResult.Yes)
              xAna_sections.ParentNode.RemoveChild(xAna_sections);
          }
        #endregion Elimina nodi già esistenti

      }
      if (modo == "sollecitazioni")
        xAna_sections = root.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");

      double scala = 0.0;
      string matClasse = "";
      // For example, "proj.xml" gives "proj_sollecitazioni.dat". This file is only written when
      // modSollecit_su_xmlAxis is false.
      string fileSollecitazioni = fileXmlSwg.Replace(".xml", "_sollecitazioni.dat");
      bool modSollecit_su_xmlAxis = true;

      try
      {
        // Every block below tests the same strLine, in a fixed order. A block stops on the first
        // row that does not fit its table and leaves that row in strLine, so a block later in the
        // order can take it as its header. Only the read at the bottom of the loop moves past a
        // line that no block matched. As a result, a table can start on the line that ends another
        // table only if its block comes later in this order.
        strLine = sr.ReadLine();
        while (strLine != null)
        {
          #region STRUTTURA MATERIALI
          //letti materiali
          if (strLine.Contains("Nome") && strLine.Contains("Normativa nazionale") && strLine.Contains("Codice materiale"))
          {
            // ho letto l'intestazione delle caratteristiche dei materiali
            splitStr = strLine.Split('\t');
            // The UM attribute takes whatever unit string un holds at this moment. un is only set
            // while sections or nodes are read, so on a first material table it is empty.
            xAna_materials = root.SelectSingleNode("ARCHIVIO_MATERIALI");
            if (xAna_materials == null)
            {
              xAna_materials = xmlSwGenDoc.CreateElement("ARCHIVIO_MATERIALI");
              root.AppendChild(xAna_materials);
              ((XmlElement)xAna_materials).SetAttribute("UM", un);
            }


            while (true)  // carico tutts le righe successivd fino a che non trovo righe vuote
            {
              strLine = sr.ReadLine();
              if (strLine == null)
                break;
              splitStr = strLine.Split('\t');
              tipologia = "";
              desTipologia = "";
              classeMat = "";
              // A row with fewer than 9 tab fields ends the material table; this includes a blank
              // line. That row stays in strLine for the following blocks.
              if (splitStr.Length < 9)
                break;


              // A leading empty field shifts every column right by one. npos is 0 or 1 so that the
              // same indices work for both row layouts.
              npos = 0;
              if (splitStr[0].Trim() == "")
                npos = 1;
              //intestazione materiali aste
              //daxis	Nome	Normativa nazionale	Codice materiale	m	Ex	nzi	ni	ai	at	nu	atang	nh	acc
              // [cm3]	[cm3]	[cm3]	[cm3]	[daNm]	[daNm]	[daN/cm]	[daN/cm]	[daN/cm]	[daN / cm]	[daN/cm]	[daN/cm]
              try
              {
                XmlNode newRow = xmlSwGenDoc.CreateElement("materiale");
                // numero comes from the first data column and descrizione from the second. The
                // second column also seeds the class. The type is the lowercased third column,
                // turned into "legno" whenever it contains "legn".
                desTipologia = splitStr[1 + npos];
                str = splitStr[0 + npos];
                ((XmlElement)newRow).SetAttribute("numero", str);
                ((XmlElement)newRow).SetAttribute("descrizione", desTipologia);

                tipologia = splitStr[2 + npos].ToLower();
                if (tipologia.Contains("legn"))
                {
                  tipologia = "legno";
                }
                ((XmlElement)newRow).SetAttribute("tipo", tipologia);

                classeMat = splitStr[1 + npos];
                // For wood, spaces are stripped before the archive lookup, so "GL 24h" is searched
                // as "GL24h". When no match is found, the class falls back to GL24h, the row is
                // marked classe_found="no", and a warning is shown for that material.
                if (tipologia == "legno")
                {
                  classeMat = classeMat.Replace(" ", "");
                  clMaterialeLegno ml = clFunctionsGen.func_find_MaterialeLegno(classeMat, 0, ref frmMain.ArchivioMaterialeLegno);
                  if (ml == null)
                  {
                    classeMat = "GL24h";
                    ((XmlElement)newRow).SetAttribute("classe_found", "no");
                    str = "Non è stato possibile ricavare la classe del materiale legno per la tipologia in archivio:\n\n -" + desTipologia + "\n\n";
                    str += "In input verrà assegnata in automatico la classe GL24h";
                    MessageBox.Show(str, "archivio materiali", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                  }
                }

                xAna_materials.AppendChild(newRow);
                ((XmlElement)newRow).SetAttribute("classe", classeMat);
                // matClasse keeps the class of the first material read in this call.
                if (matClasse == "")
                  matClasse = classeMat;

              }
              catch (Exception rr)
              {
                // A row that throws shows a message, but the loop goes on to the next row, so one
                // bad line does not end the table.
                MessageBox.Show("impossibile leggere i dati dell'archivio materiali aste \n" + rr.Message);
              }
            }
            // A null line here means the file ended inside the table, so the outer loop must stop
            // as well.
            if (strLine == null)
              break;

          }
          #endregion STRUTTURA MATERIALI

          if (strLine == null)
            break;

          #region STRUTTURA SEZIONI
          bool start_sezioni = false;
          // A section header is recognised by a trimmed line starting with "Nome" that also
          // contains "Disegno", "Processo" and "Figura".
          if (strLine.Trim().StartsWith("Nome") && strLine.Contains("Disegno") && strLine.Contains("Processo") && strLine.Contains("Figura"))
            start_sezioni = true;

          if (start_sezioni)
          {
            // ho letto l'intestazione delle caratteristiche delle sezioni
            xAna_sections = root.SelectSingleNode("ARCHIVIO_SEZIONI");
            if (xAna_sections == null)
            {
              xAna_sections = xmlSwGenDoc.CreateElement("ARCHIVIO_SEZIONI");
              root.AppendChild(xAna_sections);
            }
            
                        
            i = xAna_sections.SelectNodes("sezione").Count + 1;
            //intestazione sezioni aste			
            splitStr = strLine.Split('\t');

            #region Lettura u.m. dimensioni sezioni e campi b e h
            un = "";
            int b_col = 0, a_col = 0, fig_col=0;

            // The header scan sets fig_col to the "Figura" column. It takes b_col and a_col from
            // fields labelled "b [..]" and "h [..]", and takes un from the last bracketed field
            // seen. The scan stops once both b and h are found. If "Figura" is never found,
            // fig_col stays 0.
            for (int j = 0; j < splitStr.Length; j++)
            {
              if (splitStr[j].Trim().ToLower() == "figura")
                fig_col = j;

              if (splitStr[j].Contains("["))
              {
                splitStr2 = splitStr[j].Split('[');
                un = splitStr2[1].Replace("]", "").Trim();
                if (splitStr2[0].Trim() == "b")
                  b_col = j;
                if (splitStr2[0].Trim() == "h")
                  a_col = j;
              }
              if (a_col > 0 && b_col > 0)
                break;
            }
            // Without any bracketed field there is no unit to convert from. The header is dropped,
            // the next line is read, and the loop restarts its block tests on that line.
            if (un == "")
            {
              strLine = sr.ReadLine();
              continue;
            }
            // scala converts dimensions to millimetres, the unit written as UM on every sezione.
            // For example, b "30" in cm gives 30 × 10 = 300. Any unit other than cm or m is taken
            // to be mm already (factor 1).
            scala = 1.0;
            if (un == "cm")
              scala = 10.0;
            if (un == "m")
              scala = 1000.0;
            #endregion Lettura u.m. dimensioni sezioni e campi b e h

            splitHead = splitStr;
            while (true)  // carico tutte le righe successivd fino a che non trovo righe vuote
            {
              strLine = sr.ReadLine();
              if (strLine == null || strLine=="")
                break;
              splitStr = strLine.Split('\t');
              // A row with fewer fields than the header, or an empty line, ends the table.
              if (splitStr.Length < splitHead.Length)
                break;

              npos = 0;
              if (splitStr[0].Trim() == "")
                npos = 1;

              // A row whose figure column is blank is skipped without ending the table. Any figure
              // starting with "rett" is normalised to "rettangolare".
              st = splitStr[fig_col].ToLower().Trim();
              if (st == "")
                continue;

          

              if (st.StartsWith("rett"))
                st = "rettangolare";

              // creo gli oggetti sezione e li assegno all'archivio sezioni
              xmlAnaNode = xmlSwGenDoc.CreateElement("sezione");

              ((XmlElement)xmlAnaNode).SetAttribute("numero", splitStr[0 + npos].Trim());
              str=splitStr[1+npos].Trim();
              ((XmlElement)xmlAnaNode).SetAttribute("descrizione", str);
              ((XmlElement)xmlAnaNode).SetAttribute("nome", str);

              ((XmlElement)xmlAnaNode).SetAttribute("tipo", st);
              ((XmlElement)xmlAnaNode).SetAttribute("UM", "mm");
              str = splitStr[b_col].Trim();
              // b and h are read from the columns found in the header, converted to numbers by
              // clFunctionsGen.func_converti_string_to_db, then scaled to mm.
              d1 = scala * clFunctionsGen.func_converti_string_to_db(str);
              str = splitStr[a_col].Trim();
              d2 = scala * clFunctionsGen.func_converti_string_to_db(str);
              ((XmlElement)xmlAnaNode).SetAttribute("b", d1.ToString());
              ((XmlElement)xmlAnaNode).SetAttribute("h", d2.ToString());
              xAna_sections.AppendChild(xmlAnaNode);

            }
            if (strLine == null)
              break;
          }
          #endregion STRUTTURA SEZIONI

          if (strLine == null)
            break;

          #region STRUTTURA NODI
          bool start_Nodi = false;
          // The node header needs "X [", "Y [", "Z [" and "eX". The unit defaults to m unless the
          // header carries [cm] or [mm]. Only NODI3D records the unit; the coordinates are written
          // as read, without scaling.
          if (strLine.Contains("X [") && strLine.Contains("Y [") && strLine.Contains("Z [") && strLine.Contains("eX"))
            start_Nodi = true;

          if (start_Nodi)
          {
            splitStr = strLine.Split('\t');
            xmlNodes = root.SelectSingleNode("NODI3D");
            if (xmlNodes == null)
            {
              xmlNodes = xmlSwGenDoc.CreateElement("NODI3D");
              root.AppendChild(xmlNodes);
            }
            splitStr = strLine.Split('\t');
            un = "m";
            if (strLine.Contains("[cm]"))
              un = "cm";
            if (strLine.Contains("[mm]"))
              un = "mm";



            npos = 0;
            ((XmlElement)xmlNodes).SetAttribute("UM", un);
            startDati = true;
            i = 1;
            npos = 0;
            try
            {
              while (startDati)
              {
                strLine = sr.ReadLine();
                if (strLine == null)
                  break;
                splitStr = strLine.Split('\t');

                // Node rows end on fewer than 6 fields, or when field 1 is blank. Field 1 is a
                // fixed index here: with a leading empty column it holds the node number, and
                // otherwise it holds X.
                if (splitStr.Length < 6)
                  break;

                npos = 0;
                if (splitStr[0].Trim() == "")
                  npos = 1;
                if (splitStr[1].Trim() == "")
                  break;

                // numero and then X, Y and Z are read from consecutive columns starting at npos.
                str = splitStr[0 + npos].Trim();
                xmlAnaNode = xmlSwGenDoc.CreateElement("nodo");
                xmlNodes.AppendChild(xmlAnaNode);
                ((XmlElement)xmlAnaNode).SetAttribute("numero", str.Trim());
                d1 = clFunctionsGen.func_converti_string_to_db(splitStr[0 + npos + 1].Trim());
                ((XmlElement)xmlAnaNode).SetAttribute("X", d1.ToString());
                d1 = clFunctionsGen.func_converti_string_to_db(splitStr[0 + npos + 2].Trim());
                ((XmlElement)xmlAnaNode).SetAttribute("Y", d1.ToString());
                d1 = clFunctionsGen.func_converti_string_to_db(splitStr[0 + npos + 3].Trim());
                ((XmlElement)xmlAnaNode).SetAttribute("Z", d1.ToString());
              }
            }
            catch (Exception rr)
            {
              MessageBox.Show("Errore in fase di lettura della tabella Nodi:\n" + rr.Message);
            }
          }
          #endregion STRUTTURA NODI

          if (strLine == null)
            break;

          #region STRUTTURA ASTE
          bool start_aste = false;
          // A member header must contain the two end-node labels "Nodo i" and "Nodo j", plus
          // "Lunghezza", "x Locale" and "Materiale".
          if (strLine.Contains("Nodo i") && strLine.Contains("Nodo j") && strLine.Contains("Lunghezza")
            && strLine.Contains("x Locale") && strLine.Contains("Materiale"))
            start_aste = true;

          if (start_aste)
          {
            gr = "asta";
            str = strLine.ToLower();
            // A header whose lowercased text contains "nonlin" but not "start" marks every member
            // in that table as "reticolare"; otherwise the members are "asta".
            if (!str.Contains("start") && str.Contains("nonlin"))
              gr = "reticolare";

            splitStr = strLine.Split('\t');
            i = 0;
            //Story - daxis	Piano	Duplica figura	Materiale	Sezione	Ritti	Beta	Disc.i	Disc.j			
            //Nodo i	Nodo j	Lunghezza	x Locale	Materiale	Sezione in	Sezione fin	Svincolo i	Svincolo j	Tors.pian.	dAx fondaz	dBx fondaz	ks,v fondaz	ks,h fondaz	ks,r fondaz	cx	cy	cz	mx	my	mz

            startDati = true;
            //intestazione aste				
            xmlAste = root.SelectSingleNode("ASTE");
            if (xmlAste == null)
            {
              xmlAste = xmlSwGenDoc.CreateElement("ASTE");
              root.AppendChild(xmlAste);
            }

            npos = 0;
            un = "";
            ((XmlElement)xmlAste).SetAttribute("UM", un);

            startDati = true;
            int k;

            while (startDati)
            {
              strLine = sr.ReadLine();
              if (strLine == null)
                break;

              if (strLine=="")
                break;

              splitStr = strLine.Split('\t');
              // Rows need at least 9 fields. A first field exactly "0" is skipped, and a blank
              // first field ends the table. npos stays 0 throughout this block, so the column
              // indices are fixed.
              if (splitStr.Length < 9)
                break;
              // 0	0	24.28415	4	700	1	1	0								
              // 6	30	24.26574	6	580	1	1	0

              string asta = "";
              string sezione_descr = "";
              
              //1	17	2.9	9	505 34.9999
              // 2 16 417.5 1.1 15
              //    7 9	2.9	
              //    13 27 1.4	34.9999


              if (splitStr[0] == "0")
                continue;
              if (splitStr[0].Trim() == "")
                break;

              try
              {
                xmlAsta = xmlSwGenDoc.CreateElement("asta");
                xmlAste.AppendChild(xmlAsta);
                ((XmlElement)xmlAsta).SetAttribute("numero", splitStr[npos].Trim());
                // Reticolare members are renumbered by adding 10000. For example, member 12 is
                // stored as "10012".
                if (gr == "reticolare")
                {
                  k = clFunctionsGen.func_converti_string_to_int(splitStr[npos].Trim());
                  ((XmlElement)xmlAsta).SetAttribute("numero", (10000 + k).ToString());
                }
                string matCls = "";
                string matDes = "";
                string sezione_des = "";

                // The section number in field 6 is looked up in ARCHIVIO_SEZIONI to copy its
                // description. The material description in field 5 is matched against
                // ARCHIVIO_MATERIALI to obtain the material number. Any lookup that finds nothing
                // leaves an empty string in the corresponding attribute.
                string sezSez = splitStr[npos + 6].Trim();
                xmlSection = root.SelectSingleNode("ARCHIVIO_SEZIONI/sezione[@numero='" + sezSez + "']");
                if (xmlSection != null)
                {
                  if (xmlSection.Attributes.GetNamedItem("descrizione") != null)
                  {
                    sezione_des = xmlSection.Attributes.GetNamedItem("descrizione").Value;;
                  }
                }
                matDes = splitStr[npos + 5].Trim();
                xmlMaterial = root.SelectSingleNode("ARCHIVIO_MATERIALI/materiale[@descrizione='" + matDes + "']");
                if (xmlMaterial != null)
                {
                  if (xmlMaterial.Attributes.GetNamedItem("numero") != null)
                  {
                    matCls = xmlMaterial.Attributes.GetNamedItem("numero").Value; ;
                  }
                }

                str = gr;
                ((XmlElement)xmlAsta).SetAttribute("tipo", str);
                // The end nodes normally come from fields 1 and 2. When field 2 starts with "¬",
                // Nodo_in is the last space-separated token of field 2 and Nodo_fin is field 1.
                asta = splitStr[npos + 1].Trim();
                str = splitStr[npos + 2].Trim();
                string[] splitStr_jj=str.Split(' ');
                sezione_descr = splitStr_jj[splitStr_jj.Length - 1].Trim();
                st = splitStr_jj[0].Trim();
                if (st == "¬")
                {
                  asta = sezione_descr;
                  sezione_descr = splitStr[npos + 1].Trim();
                }



                ((XmlElement)xmlAsta).SetAttribute("Nodo_in", asta);
                ((XmlElement)xmlAsta).SetAttribute("Nodo_fin", sezione_descr);
                ((XmlElement)xmlAsta).SetAttribute("materiale", matCls);
                ((XmlElement)xmlAsta).SetAttribute("materiale_descr", matDes);
                ((XmlElement)xmlAsta).SetAttribute("sezione", sezSez);
                ((XmlElement)xmlAsta).SetAttribute("sezione_descr", sezione_des);
                // sez_fin and x_locale are stored as raw, untrimmed strings from fields 7 and 4.
                str = splitStr[npos+7];
                ((XmlElement)xmlAsta).SetAttribute("sez_fin", str);
                str = splitStr[npos + 4];
                ((XmlElement)xmlAsta).SetAttribute("x_locale", str);
              }
              catch (Exception eAsta)
              {
                MessageBox.Show("impossibile leggere i dati delle aste \n" + eAsta.Message);
              }
            }
          }
          #endregion STRUTTURA ASTE

          if (strLine == null)
            break;
          #region STRUTTURA CONDIZIONI
          bool start_CdC = false;
          // The load-case table starts at the title line "Casi di carico". Blank lines after it
          // are skipped, so the header test below sees the first non-blank line.
          if (strLine.Trim() == "Casi di carico")
          {
            start_CdC = true;
            do 
            {
              strLine = sr.ReadLine();
            } while (strLine != null && strLine.Trim() == "");
            if (strLine == null)
              break;
          }

          // start_CdC is reset on every pass, so the header must be the first non-blank line after
          // the title, or the table is not read.
          if (start_CdC && strLine.Contains("Nome") && strLine.Contains("Gruppo") && strLine.Contains("Tipo gruppo"))
          {
            splitStr = strLine.Split('\t');
            xmlCases = root.SelectSingleNode("CONDIZIONI_CARICO");
            if (xmlCases == null)
            {
              xmlCases = xmlSwGenDoc.CreateElement("CONDIZIONI_CARICO");
              root.AppendChild(xmlCases);
            }
            //Nome Gruppo Tipo gruppo eX	Mx	My	Mz
            //Peso (GC1)  Peso proprio	-1.0	
            //Perm Integrativo(GC3)   Permanente   	
            //Neve (GC3)  Neve	
            //Neve (GC4)  Neve	
            //Vento X (GC5)  Vento	
            //Vento X (GC6)  Vento	
            //Vento Y (GC7)  Vento	
            //Vento Y (GC8)  Vento	


            i = 0;
            npos = 0;
            while (startDati)
            {
              strLine = sr.ReadLine();
              // Load-case rows end on end of file, on a line shorter than 4 characters, or on
              // fewer than 5 tab fields.
              if (strLine == null || strLine.Length<4)
                break;
              splitStr = strLine.Split('\t');
              if (splitStr.Length < 5)
                break;
              xmlAnaNode = xmlSwGenDoc.CreateElement("condizione");
              xmlCases.AppendChild(xmlAnaNode);
              try
              {
                str = splitStr[npos].Trim();
                i = clFunctionsGen.func_converti_string_to_int(str);
                if (str=="")
                continue;
                ((XmlElement)xmlAnaNode).SetAttribute("numero", str);
                s1 = splitStr[npos + 1].Trim();
                ((XmlElement)xmlAnaNode).SetAttribute("descrizione", s1);
                ((XmlElement)xmlAnaNode).SetAttribute("nome_breve", s1);
                // The lowercased group (third column) and group type (fourth column) are stored as
                // read. The group type alone drives the duration rules below.
                utMat = splitStr[npos + 2].Trim().ToLower();
                utMat2 = splitStr[npos + 3].Trim().ToLower();
                ((XmlElement)xmlAnaNode).SetAttribute("gruppo", utMat);
                ((XmlElement)xmlAnaNode).SetAttribute("tipo_gruppo", utMat2);
                // The duration starts as "permanente", and each later rule overrides the earlier
                // ones. For example, type "neve" takes loadCase_gcNeve, which is "media" unless
                // ndurata_neve_default is above 0; in that case it takes Arr_durate_carico at that
                // index. Types containing "sism" become "istantanea".
                str = "permanente";
                sisma = "0";
                loadCase_gcNeve = "media";
                loadCase_gcVento = "istantaneo";
                if (ndurata_neve_default > 0)
                  loadCase_gcNeve = loadCase.Arr_durate_carico[ndurata_neve_default];
                if (ndurata_vento_default > 0)
                  loadCase_gcVento = loadCase.Arr_durate_carico[ndurata_vento_default];


                if (utMat2.Contains("neve"))
                  str = loadCase_gcNeve;
                if (utMat2.Contains("vento"))
                  str = loadCase_gcVento;
                if (utMat2.Contains("sism"))
                  str = "istantanea";
                // Rows with group type "--" and a name starting with "SM" are treated as seismic.
                // "accidentale" rows named exactly "neve" or "vento" take the snow or wind
                // duration.
                if (utMat2.StartsWith("--") && s1.StartsWith("SM"))
                {
                  sisma = "1";
                  str = "istantanea";
                }
                if (utMat2.StartsWith("acciden") && s1.ToLower() == "neve")
                  str = loadCase_gcNeve;
                if (utMat2.StartsWith("acciden") && s1.ToLower() == "vento")
                  str = loadCase_gcVento;

                ((XmlElement)xmlAnaNode).SetAttribute("durata", str);
                
                if (utMat2.Contains("sism"))
                  sisma = "1";
                ((XmlElement)xmlAnaNode).SetAttribute("sisma", sisma);

                // Each condition gets a fresh clCarico. Its descrizione joins the name and the
                // group, for example "Neve - neve".
                loadCase = new clCarico();
                try
                {
                  loadCase.numero = i;
                  loadCase.descrizione = s1 + " - " + utMat;
                  loadCase.durata = 0;
                  loadCase.nome = s1;

                  // The duration index is the first entry of Arr_durate_carico whose first three
                  // characters equal those of str; for example, "media" matches on "med". A string
                  // shorter than three characters throws, and the empty catch moves on. With no
                  // match, durata stays 0 and no ndurata attribute is written, so the combination
                  // step later falls back to the text durata.
                  for (int ix = 0; ix < loadCase.Arr_durate_carico.Length; ix++)
                  {
                    try
                    {
                      if (str.Substring(0, 3) == loadCase.Arr_durate_carico[ix].Substring(0, 3))

                      {
                        loadCase.durata = ix;
                        ((XmlElement)xmlAnaNode).SetAttribute("ndurata", ix.ToString());
                        break;
                      }
                    }
                    catch { ;}
                  }
                  // A seismic condition always takes the last duration index and combinazione_tipo
                  // 2, overriding any text match.
                  if (sisma == "1")
                  {
                    loadCase.durata = loadCase.Arr_durate_carico.Length - 1;
                    loadCase.combinazione_tipo = 2;
                  }
                  // Conditions are appended to CondizioniCarico, which is not cleared by this
                  // method.
                  CondizioniCarico.Add(loadCase);
                }
                catch { ;}
              }
              catch (Exception err_cond)
              {
                MessageBox.Show("Impossibile leggere la condizioni di carico correttamente: \n\n"+err_cond.Message);
              }
            }

            // The summary lists each condition with its duration index spelled out: 0 permanente,
            // 1 lunga, 2 media, 3 breve, 4 istantaneo.
            str = "Attenzione! Non è stato possibile leggere la durata minima delle singole condizioni di carico statiche.\n";
            str += "I valori della durata del carico minimo sono stati dedotti dalla descrizione della condizione di carico elementare:\n\n";
            foreach (clCarico cs in CondizioniCarico)
            {
              str += cs.numero + ". " + cs.descrizione + " \t : ";
              if (cs.durata==0)
                  str += "permanente";
              if (cs.durata == 1)
                str += "lunga durata";
              if (cs.durata == 2)
                str += "media durata";
              if (cs.durata == 3)
                str += "breve durata";
              if (cs.durata == 4)
                str += "istantaneo";
              str += "\n";
            }
            str += "\n La durata delle combinazioni legate alle CdC potranno essere modificate manualmente nella gestione delle combinazioni di carico";
          }
          #endregion STRUTTURA CONDIZIONI

          if (strLine == null)
            break;

          #region STRUTTURA COMBINAZIONI
          bool start_Comb = false;
          // Combination rows start after the exact title "Combinazioni critiche calcolate per casi
          // di carico" and a header containing "Combinazione critica".
          if (strLine.Trim() == "Combinazioni critiche calcolate per casi di carico")
          {
            start_Comb = true;
            do
            {
              strLine = sr.ReadLine();
            } while (strLine != null && strLine.Trim() == "");
            if (strLine == null)
              break;
          }
          if (start_Comb && strLine.Contains("Combinazione critica"))
          {
            // ListCoeffCombinazioni is replaced with an empty list every time a combination table
            // is met.
            ListCoeffCombinazioni = new List<clCombinazioneCarico>();
            xmlCombinazioni = root.SelectSingleNode("COMBINAZIONI_CALCOLO");
            if (xmlCombinazioni == null)
            {
              xmlCombinazioni = xmlSwGenDoc.CreateElement(xCombinazioni_name);
              root.AppendChild(xmlCombinazioni);
            }
            // Combinazione critica	
            xmlCases = root.SelectSingleNode("CONDIZIONI_CARICO");
            // Without CONDIZIONI_CARICO, every combination gets duration index 0 and an empty
            // sisma value.
            if (xmlCases==null)
            {
              str = "Attenzione! non è stato possibile ricavare la durata minima dei carichi per le combinazioni SLU:\ncasi di carico non trovati.\n\n";
              str += "I valori della durata del carico minimo dovranno essere verificati manualmente";
              MessageBox.Show(str, "WARNING", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            s1 = "";
            while (true)
            {
              strLine = sr.ReadLine();
              if (strLine == null)
                break;
              splitStr = strLine.Split('\t');
              // Rows end on fewer than 2 fields. Rows with a blank description are skipped. Field
              // 0 is the combination number and field 1 its description.
              if (splitStr.Length < 2)
                break;
              if (splitStr[1].Trim() == "")
                continue;
              xmlCombinazione=xmlSwGenDoc.CreateElement("combinazione");
              loadCase = new clCarico();
              ((XmlElement)xmlCombinazione).SetAttribute("numero", splitStr[0].Trim());
              str = "comb. " + splitStr[0].Trim();
              s1 = splitStr[1].Trim();
              int ui;
              int ul;
              string um;
              string im;
              string isi;

              //SLE I_Sisma Nz SLD A1 1
              //SLE I_Vento Nz SLD A1 1
              //SLU Nx SLD A1 1
              //SLU Peso proprio + Perm Integrativo SLD A1 1
              //SLU Peso proprio + Perm Integrativo SLD A1 1
              //SLU Peso proprio + Perm Integrativo SLD A1 1
              //SLU Peso proprio SLD A1 1
              //SLU Peso proprio SLD A1 1
              //SLU Neve SLD A1 1
              //SLU Neve + Peso proprio + Perm Integrativo SLD A1 1
              //SLU Neve+Vento + Peso proprio + Perm Integrativo SLD A1 1
              //SLU Vento SLD A1 1
              //SLU Vento + Neve SLD A1 1
              //SLU Vento + Peso proprio + Perm Integrativo SLD A1 1

              ui = 0;
              um = "";
              ul = 1;
              isi = "";
              // The combination duration is the largest duration index among the conditions whose
              // short name appears in the description. For example, "Neve + Peso proprio" matches
              // "Neve" (index 2) and "Peso proprio" (index 0), so ui = 2. A matching seismic
              // condition sets 4 and stops the search. Matching is by substring, so a short name
              // contained inside a longer one matches too.
              if (xmlCases != null)
              {
                foreach (XmlNode xmlComb in xmlCases.SelectNodes("condizione"))
                {
                  if (xmlComb.Attributes.GetNamedItem("nome_breve") != null)
                  {
                    um = xmlComb.Attributes.GetNamedItem("nome_breve").Value;
                    if (s1.Contains(um))
                    {
                      if (xmlComb.Attributes.GetNamedItem("sisma") != null)
                      {
                        isi = xmlComb.Attributes.GetNamedItem("sisma").Value;
                        if (isi == "1")
                        {
                          ui = 4;
                          break;
                        }
                      }
                      ul = 0;
                      // The numeric ndurata is preferred. Without it, the duration text is mapped
                      // by keyword: lung gives 1, med 2, brev 3, istan 4; anything else gives 0.
                      if (xmlComb.Attributes.GetNamedItem("ndurata") != null)
                      {
                        ul = clFunctionsGen.func_converti_string_to_int(xmlComb.Attributes.GetNamedItem("ndurata").Value);
                      }
                      else
                      if (xmlComb.Attributes.GetNamedItem("durata") != null)
                      {
                        str = xmlComb.Attributes.GetNamedItem("durata").Value;
                        if (str.Contains("lung"))
                          ul = 1;
                        if (str.Contains("med"))
                          ul = 2;
                        if (str.Contains("brev"))
                          ul = 3;
                        if (str.Contains("istan"))
                          ul = 4;

                      }
                      ui = Math.Max(ui, ul);
                      isi = "0";
                    }
                  }

                }
              }
              ((XmlElement)xmlCombinazione).SetAttribute("durata", loadCase.Arr_durate_carico[ui]);
              ((XmlElement)xmlCombinazione).SetAttribute("ndurata", ui.ToString());
              ((XmlElement)xmlCombinazione).SetAttribute("sisma", isi.ToString());
              // Each combination element is appended only after its durata, ndurata and sisma are
              // set, in the order of the file rows.
              xmlCombinazioni.AppendChild(xmlCombinazione);
            }
            if (strLine == null)
              break;
          }

          if (strLine == null)
            break;

          // After the combination rows, blank lines are skipped. The next line is trimmed, and
          // only a line exactly "Tipo" opens the combination-type table.
          if (start_Comb)
          {
            do
            {
              strLine = sr.ReadLine();
            } while (strLine != null && strLine.Trim() == "");
            if (strLine == null)
              break;
            strLine = strLine.Trim();
          }
          // Rows whose type is exactly "SLU" are left as they are. Types containing both "SLU" and
          // "sismic" are forced to duration index 4 and sisma 1. Every other type, such as SLE,
          // has its combination removed, so end forces for those combinations are dropped later
          // because their lookup fails.
          if (start_Comb && strLine == "Tipo")
          {
            xmlCombinazioni = root.SelectSingleNode("COMBINAZIONI_CALCOLO");
            if (xmlCombinazioni != null)
            {
              while (true)
              {
                strLine = sr.ReadLine();
                if (strLine == null)
                  break;
                splitStr = strLine.Split('\t');
                if (splitStr.Length < 2)
                  break;
                if (splitStr[1].Trim() == "")
                  continue;

                str = splitStr[0].Trim();
                xmlCombinazione = xmlCombinazioni.SelectSingleNode("combinazione[@numero='" + str + "']");
                if (xmlCombinazione != null)
                {
                  str = splitStr[1].Trim();
                  if (str=="SLU")
                    continue;
                  if (loadCase == null)
                  { loadCase = new clCarico(); }

                  if (str.Contains("SLU") && str.Contains("sismic"))
                  {
                    ((XmlElement)xmlCombinazione).SetAttribute("durata", loadCase.Arr_durate_carico[4]);
                    ((XmlElement)xmlCombinazione).SetAttribute("ndurata", "4");
                    ((XmlElement)xmlCombinazione).SetAttribute("sisma", "1");
                  }
                  else
                  {
                      xmlCombinazioni.RemoveChild(xmlCombinazione);
                  }
                }

              }
              if (strLine == null)
                break;
            }
          }
          #endregion STRUTTURA COMBINAZIONI

          if (strLine == null)
            break;

          #region SOLLECITAZIONI D'ESTREMITA TRAVE
          //"Sollecitazioni di estremità trave (Tutte le combinazioni)"
          //	Tipo	Combinazione	daxis	Se.	Nome sezione	Fondo\Nodo	Nodo	Caso di carico	
          //	Nx[daN] 	Vy[daN] 	Vz[daN] 	Mx[daNm] 	My[daNm] 	Mz[daNm]	eta				
          bool start_cc = false;
          bool start_case = false;
          string[] HForza = new string[1];

          // The end-force table starts at its title line. The first non-blank line after it is
          // kept in HForza as the header.
          if (strLine.Contains("Sollecitazioni di estremità trave (Tutte le combinazioni"))
          {
            start_cc = true;
            do
            {
              strLine = sr.ReadLine();
            } while (strLine != null && strLine.Trim() == "");
            if (strLine == null)
              break;

            HForza = strLine.Split('\t');
          }
          // The header must have exactly 13 tab fields, with "Se.", "Nome sezione", "Nodo", "Caso
          // di carico", "Nx" and "Vy" at fields 1, 2, 4, 5, 6 and 7. Otherwise the table is not
          // read.
          if (start_cc && HForza.Length == 13 && HForza[1].Trim() == "Se." && HForza[2].Contains("Nome sezione")
              && HForza[4].Trim() == "Nodo" && HForza[5].Trim() == "Caso di carico"
              && HForza[6].Contains("Nx") && HForza[7].Trim().Contains("Vy")
            )
          {
            start_case = true;
          }


          if (start_case)
          {
            splitStr = strLine.Split('\t');
            xmlAna = root.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
            if (xmlAna == null)
            {
              xmlAna = xmlSwGenDoc.CreateElement("CARATTERISTICHE_COMBINATE_ASTE");
              root.AppendChild(xmlAna);
            }

            xmlNodes = xmlAna.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE");
            if (xmlNodes == null)
            {
              xmlNodes = xmlSwGenDoc.CreateElement("CARATTERISTICHE_ASTE_COMBINAZIONE");
              xmlAna.AppendChild(xmlNodes);
            }


            d2 = 0.0;
            d1 = 0.0;
            // The force unit label is taken from field 6 and the moment unit label from field 10.
            // Their second space-separated token, without brackets, is stored as UM_orig and
            // UMm_orig.
            splitStr2 = splitStr[6].Split(' ');
            string[] splitStr_m = splitStr[10].Split(' ');
            double sc = 1;
            s1 = strLine.ToLower();
            // Each unit tag found in the lowercased header sets a factor to kN or kNm, and later
            // tests override earlier ones. For example, [dan] gives 0.01, so 250 daN becomes 2.5
            // kN, and [danm] gives 0.01, so 400 daNm becomes 4 kNm. A header with no known tag
            // leaves the factor at 0, which turns every value into zero.
            if (s1.Contains("[kg]"))//kg
            {
              d1 = sc / 100.0;
            }
            if (s1.Contains("[t]"))//t
            {
              d1 = 1.0 * 10;
            }
            if (s1.Contains("[kn]"))//kN
            {
              d1 = 1.0;
            }
            if (s1.Contains("[dan]"))//kg
            {
              d1 = sc / 100.0;
            }
            if (s1.Contains("[n]"))//N
            {
              d1 = sc / 1000.0;
            }
            if (s1.Contains("[kgm]"))
            {
              d2 = sc / 100.0;
            }
            if (s1.Contains("[kgmm]"))
            {
              d2 = sc / (100.0 * 1000.0);
            }
            if (s1.Contains("[kgcm]"))
            {
              d2 = sc / (10 * 1000.0);
            }
            if (s1.Contains("[danm]"))
            {
              d2 = sc / 100.0;
            }
            if (s1.Contains("[danmm]"))
            {
              d2 = sc / 100000.0;
            }
            if (s1.Contains("[dancm]"))
            {
              d2 = sc / (10 * 1000.0);
            }
            if (s1.Contains("[nm]"))
            {
              d2 = sc / 1000.0;
            }
            if (s1.Contains("[nmm]"))
            {
              d2 = sc / 1000000.0;
            }
            if (s1.Contains("[ncm]"))
            {
              d2 = sc / 100000.0;
            }
            if (s1.Contains("[knm]"))
            {
              d2 = 1.0;
            }
            if (s1.Contains("[knmm]"))
            {
              d2 = sc / 1000.0;
            }
            if (s1.Contains("[kncm]"))
            {
              d2 = sc / 100.0;
            }
            scalaF = d1;
            scalaM = d2;
            ((XmlElement)xmlNodes).SetAttribute("scalaM_orig", d2.ToString());
            ((XmlElement)xmlNodes).SetAttribute("scalaF_orig", d1.ToString());
            ((XmlElement)xmlNodes).SetAttribute("UM", "kN");
            ((XmlElement)xmlNodes).SetAttribute("UMm", "kNm");
            ((XmlElement)xmlNodes).SetAttribute("UM_orig", splitStr2[1].Replace("[", "").Replace("]", ""));
            ((XmlElement)xmlNodes).SetAttribute("UMm_orig", splitStr_m[1].Replace("[", "").Replace("]", ""));

            startDati = true;
            i = 0;
            string iSx = "";
            int n_comb = CombinazioniCarichi.Count;
            string asta_comb_orig = "";
            asta_numero = "";
            string iSxNom = "";
            asta_comb = "";
            npos = 0;
            if (splitStr[0].Trim() == "")
              npos = 1;

            xmlAsta = xmlSwGenDoc.CreateElement("asta");

            // Column indices: field 4 is read into iSxNom, field 5 holds the combination label,
            // field 0 the member number, and field 3 the marker of the j end.
            int iSxSt = 4; int iSxEnd = 5; int iSxAsta = 0;

            string xNom = "";
            while (startDati)
            {
              strLine = sr.ReadLine();
              if (strLine == null)
                break;
              splitStr = strLine.Split('\t');
              if (splitStr.Length < HForza.Length)
                break;
              // Rows where both the first field and field 10 are blank carry no data and are
              // skipped.
              if (splitStr[0].Trim() == "" && splitStr[10].Trim() == "")
                continue;

              xmlAsta = xmlSwGenDoc.CreateElement("asta");

              // A non-blank first field starts a new member. Its number is kept, and the following
              // line becomes the data row. "—", or a number that parses to 0, ends the table. All
              // earlier results for this member number are removed, so a re-import replaces them
              // instead of duplicating them.
              if (splitStr[0].Trim() != "")
              {
                iSx = "in";
                iSxAsta = 0;
                asta_numero = splitStr[0].Trim();
                strLine = sr.ReadLine();
                if (strLine == null)
                  break;
                if (asta_numero == "—")
                  break;
                i = clFunctionsGen.func_converti_string_to_int(asta_numero);
                if (i == 0)
                  break;
                splitStr = strLine.Split('\t');
                if (splitStr.Length < HForza.Length)
                  break;

                if (splitStr[0].Trim() == "" && splitStr[10].Trim() == "")
                  continue;

                iSxNom = "";
                xNom = "";
                xRetList = xmlNodes.SelectNodes("asta[@numero='" + asta_numero + "']");
                i = xRetList.Count;
                try
                {
                  if (i > 0)
                  {
                    while (true)
                    {
                      xRetNode = xmlNodes.SelectSingleNode("asta[@numero='" + asta_numero + "']");
                      if (xRetNode == null)
                        break;
                      xmlNodes.RemoveChild(xRetNode);
                    }
                  }
                }
                catch (Exception E) { MessageBox.Show(E.Message); }

              }
              iSxNom = splitStr[iSxSt].Replace("(", "").Replace(")", "").Trim();
              if (xNom == "")
                xNom = iSxNom;

              // A non-blank, non-zero field 3 switches to the j end and restarts the row counter.
              // The following rows belong to the j end until the next member number.
              if (splitStr[3].Trim() != "" && splitStr[3].Trim() != "0")
              {
                iSx = "fin";
                iSxAsta = 0;
              }

              // The first row after each start or end switch always maps to combination "1". Other
              // rows take field 5 lowercased with "co" and "#" removed; for example, "Co#12" gives
              // "12".
              iSxAsta++;
              asta_comb = "";
              string csPeriodico = "MASSE";
              asta_comb_orig = splitStr[iSxEnd].Trim().ToLower();
              asta_comb = asta_comb_orig.Replace("co", "").Replace("#", "").Trim();
              if (asta_comb_orig == csPeriodico || iSxAsta == 1)
                asta_comb = "1";


              xmlAnaElements = root.SelectSingleNode(xCombinazioni_name);
              // Without a combinations node there is nothing to link the forces to, and the whole
              // table is abandoned.
              if (xmlAnaElements == null)
                break;


              xmlCombinazione = xmlAnaElements.SelectSingleNode("combinazione[@numero='" + asta_comb + "']");

              // A row is stored only when its combination exists with both sisma and durata. Rows
              // of removed combinations fall through without creating anything.
              if (xmlCombinazione != null && xmlCombinazione.Attributes.GetNamedItem("sisma") != null
   && xmlCombinazione.Attributes.GetNamedItem("durata") != null)
              {
                // A j-end row fills the element already created by the i-end row with the same
                // member and combination, so both ends share one element. If none exists, a new
                // element holding only j-end values is appended.
                if (iSx == "fin")
                {
                  xmlAsta = xmlNodes.SelectSingleNode("asta[@numero='" + asta_numero + "' and @comb='" + asta_comb + "']");
                  if (xmlAsta == null)
                  {
                    xmlAsta = xmlSwGenDoc.CreateElement("asta");
                    xmlNodes.AppendChild(xmlAsta);
                    ((XmlElement)xmlAsta).SetAttribute("numero", asta_numero);

                  }
                }
                if (iSx == "in")
                {
                  // An i-end row appends the fresh element created for this row and becomes the
                  // element the matching j-end row fills later.
                  xmlNodes.AppendChild(xmlAsta);
                  ((XmlElement)xmlAsta).SetAttribute("numero", asta_numero);
                }

                ((XmlElement)xmlAsta).SetAttribute("comb", asta_comb);

                // ndurata is first set to the duration text, then overwritten with the numeric
                // index when the combination has one.
                str = xmlCombinazione.Attributes.GetNamedItem("durata").Value;
                ((XmlElement)xmlAsta).SetAttribute("durata", str);
                ((XmlElement)xmlAsta).SetAttribute("ndurata", str);
                ((XmlElement)xmlAsta).SetAttribute("sisma", xmlCombinazione.Attributes.GetNamedItem("sisma").Value);

                if (xmlCombinazione.Attributes.GetNamedItem("ndurata") != null)
                {
                  str = xmlCombinazione.Attributes.GetNamedItem("ndurata").Value;
                  ((XmlElement)xmlAsta).SetAttribute("ndurata", str);
                }
                try
                {
                  // Columns map as follows: 6 to N, 7 to Vx, 8 to Vy, 9 to Mz, 10 to Mx, 11 to My.
                  // Forces are multiplied by scalaF and moments by scalaM. Vy changes sign at the
                  // i end; Mx and My change sign at the j end. For example, Mx "-400" daNm at the
                  // j end gives -4, stored as 4.
                  i = 6;
                  str = splitStr[i++].Trim(); d1 = clFunctionsGen.func_converti_string_to_db(str) * scalaF;
                  ((XmlElement)xmlAsta).SetAttribute("N_" + iSx, d1.ToString());
                  str = splitStr[i++].Trim(); d1 = clFunctionsGen.func_converti_string_to_db(str) * scalaF;
                  ((XmlElement)xmlAsta).SetAttribute("Vx_" + iSx, d1.ToString());
                  str = splitStr[i++].Trim(); d1 = clFunctionsGen.func_converti_string_to_db(str) * scalaF;
                  if (iSx == "in")
                    d1 = -d1;
                  ((XmlElement)xmlAsta).SetAttribute("Vy_" + iSx, d1.ToString());
                  str = splitStr[i++].Trim(); d1 = clFunctionsGen.func_converti_string_to_db(str) * scalaM;
                  ((XmlElement)xmlAsta).SetAttribute("Mz_" + iSx, d1.ToString());
                  str = splitStr[i++].Trim(); d1 = clFunctionsGen.func_converti_string_to_db(str) * scalaM;
                  if (iSx == "fin")
                    d1 = -d1;
                  ((XmlElement)xmlAsta).SetAttribute("Mx_" + iSx, d1.ToString());
                  str = splitStr[i++].Trim(); d1 = clFunctionsGen.func_converti_string_to_db(str) * scalaM;
                  if (iSx == "fin")
                    d1 = -d1;
                  ((XmlElement)xmlAsta).SetAttribute("My_" + iSx, d1.ToString());

                }
                catch (Exception ee)
                {
                  MessageBox.Show("impossibile leggere le sollecitazioni dell'asta " + asta_numero + " : \n" + ee.Message);
                }


              }
            }
          }
          #endregion SOLLECITAZIONI D'ESTREMITA TRAVE

          if (strLine == null)
            break;

          // This read is the only step that advances past a line no block matched, so every pass
          // of the loop moves forward at least one line.
          strLine = sr.ReadLine();
          if (strLine == null)
            break;

          // DoEvents lets the form repaint and respond during a long parse.
          Application.DoEvents();
        }
        xmlAnaNode = root.SelectSingleNode("REAZIONI_VINCOLARI");
      }
      catch (Exception errg)
      {
        MessageBox.Show("Errore nella lettura dei dati dei tabulati Axis. \n " + errg.Message);
      }
      finally
      {
          // The reader is closed whether parsing ended normally or through the outer catch. In
          // both cases the code continues and saves whatever was built.
          sr.Close();
        sr.Dispose();
      }
      try
      {
        // When the flag is true, the whole XML, including tables filled only partly before an
        // error, is saved over fileXmlSwg. The else path writes "asta;name=value;..." lines to
        // fileSollecitazioni instead.
        if (modSollecit_su_xmlAxis)
          xmlSwGenDoc.Save(fileXmlSwg);
        else
        {
          System.IO.StreamWriter w = new StreamWriter(fileSollecitazioni);
          try
          {
            xmlCombinazioni = root.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE/CARATTERISTICHE_ASTE_COMBINAZIONE");
            if (xmlCombinazioni != null)
            {
              foreach (XmlNode xn in xmlCombinazioni.SelectSingleNode("asta"))
              {
                strLine = "asta;";
                foreach (XmlAttribute att in xn.Attributes)
                {
                  str = att.Name + "=" + att.Value;
                  strLine += str + ";";
                }
                w.WriteLine(strLine);
              }
            }
          }
          finally
          { w.Close(); }

        }

      }
      catch (Exception errg)
      {
        MessageBox.Show("Impossibile salvare il file dati Axis\n" + errg.Message);
      }

      using (sr = new StreamReader(fileDatSwg))
      {
        sr.Close();
        sr.Dispose();
      }
      try
      {
        // The temporary text is deleted, and any failure is ignored, so the file may remain on
        // disk.
        System.IO.File.Delete(fileDatSwg);
        System.IO.File.Delete(fileDatTemp); 
      }
      catch { }



      // The form is reset to the member view and refilled. saved is cleared so that the imported
      // data counts as unsaved changes.
      imposta_form("asta");
      PG1_compila("", "");
      saved = false;
      str="";



      // The prompt is built when the combined-forces node is empty, or when it is missing outside
      // sollecitazioni mode. A forces import that produced no node therefore does not ask again.
      xAna_sections = root.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
      if (xAna_sections == null)
      {
        if (modo!="sollecitazioni")
          str = "Nella relazione non sono presenti le sollecitazioni delle aste per combinazioni di carico.\n Vuoi procedere adesso con la lettura dei carichi aste?";
      }
      if (xAna_sections != null)
      {
        if (xAna_sections.ChildNodes.Count == 0)
          str = "Nella relazione non sono presenti le sollecitazioni delle aste per combinazioni di carico.\n Vuoi procedere adesso con la lettura dei carichi aste?";
      }
      if (str != "")
      {
        DialogResult drs = MessageBox.Show(str, "import dati sollecitazioni Axis", MessageBoxButtons.YesNo);
        if (drs == DialogResult.Yes)
        {
          // Answering Yes starts the forces import through carica_dati_SwGen with mode
          // "sollecitazioni" and source "axis".
          carica_dati_SwGen("", "sollecitazioni", "axis");
        }
      }
    }
#endregion Lettura SGen dall'exe SoftGen Default

  }
}
