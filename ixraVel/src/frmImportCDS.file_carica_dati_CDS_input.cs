/*
 * Reads a CDS input print, first converted by file_RTF_txt into a tab-separated text file, and
 * rebuilds the ROOT/INPUT part of the XML data file from it. A single scanning loop tests each
 * line against a fixed sequence of section headings. A matching region reads that table's heading,
 * header and unit rows, then turns each data row into a child element whose attributes are named
 * from the header cells, until a short row or end of file. Method-level locals carry the reader,
 * the document, the INPUT node and the ctrl_* accumulators from one region to the next. After the
 * scan, an SLV combination table is expanded into the CondizioniCarico list, the condition nodes
 * and the Matr_Comb_carichi array. The XML is then saved, the follow-up form methods run and the
 * text file is deleted.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace ixraVel
{
  public partial class frmImportCDS : Form
  {
    /// <summary>
    /// mode picks the source and how much is replaced. With "" the INPUT node is rebuilt and
    /// CondizioniCarico, CombinazioniCarichi and their XML nodes are cleared. With "spaziale" the
    /// text comes from the project's spatial input print, an existing INPUT node is kept and added
    /// to, and every section whose test requires mode != "spaziale" is skipped. Any other value
    /// rebuilds INPUT but leaves the two lists untouched.
    /// </summary>
    private void file_carica_dati_CDS_input(string mode)
    {
      // ChangeExtension with null drops the extension. For fileDat "progetto.dat" and mode
      // "spaziale" the text file is "progetto_inputspaziale.dat"; with mode "" it is
      // "progetto_input.dat". The same name is checked, read and finally deleted at the end of the
      // method.
      var fileInput = Path.ChangeExtension(fileDat, null) + "_input" + mode + ".dat";
      var fileStampeCDS = fileRTFInput;
      // Only mode "spaziale" switches the source to the project's CDS_Stampe_Input_spaziale print;
      // any other mode converts fileRTFInput.
      if (mode == "spaziale") fileStampeCDS = frmMain.Progetto.CDS_Stampe_Input_spaziale;

      statuslabel.Text = "lettura dati dalle stampe di input CDS - " + fileStampeCDS + " in corso....";
      // file_RTF_txt writes the text version of the print into fileInput. A negative result is
      // taken as failure and ends the method with only a status-bar message, before any XML is
      // touched.
      var esito = file_RTF_txt(fileStampeCDS, fileInput);
      if (esito < 0)
      {
        statuslabel.Text = "impossibile caricare il file di stampe di input";
        return;
      }
      // ret stays 0 until the scan finishes without an exception; it is the only exit test of the
      // surrounding loop.
      var ret = 0;
      string line, nomesez, parname, parameter, ctrl_archivio, nome;
      var pos = 0;
      var opend = false;
      var ctrl = false;
      // filename, the XML document, its file name and the ROOT, INPUT and condition nodes are
      // declared outside the loop because the post-processing after the loop and the final
      // deletion of the text file use them.
      string filename = null;
      XmlDocument myXmlSrc = null;
      string filenameXml = null;
      XmlNode nodeRoot0 = null;
      XmlNode nodeInput0 = null;
      XmlNode xcondizioni = null;
      XmlNode xnode = null;

      // This loop runs its body only once: a full read sets ret (ret++ inside the try) and the
      // test at the bottom breaks out, while a read error returns from the catch.
      while (true)
      {
        filename = fileInput;
        // The text file is checked again even though file_RTF_txt has just produced it; a missing
        // file ends the method with a warning box.
        if (!File.Exists(filename))
        {
          MessageBox.Show("Impossibile leggere il file " + filename, "warning");
          return;
        }
        // Opens and closes the text file once without reading it, before the reader used for
        // parsing is created in its own try.
        using (var fileVDP = new StreamReader(filename))
        {
          fileVDP.Close();
          fileVDP.Dispose();
        }
        StreamReader myFile = null;
        try
        {
          // myFile stays open for the whole scan; the finally block of the parsing try closes it,
          // also when the outer catch ends the import.
          myFile = new StreamReader(filename);
        }
        catch (Exception ex) {
          MessageBox.Show("impossibile aprire il file di testo per dati input CDS. \n" + ex.Message);
          return;
        }

        line = "";
        var nn31 = 0;
        var numCombPrec = 0;
        var ncolonne = 0;
        pos = 0;
        // opend is set true here and never reset in this method, so every while (opend) loop below
        // ends only through its break statements.
        opend = true;
        statuslabel.Visible = true;
        //--leggo file xml di output CDS------------------------
        myXmlSrc = new XmlDocument();
        filenameXml = fileXml;
        // When fileXml does not exist, crea_xmlDatiCDS is called and the existence test is
        // repeated; if the file is still missing the method stops.
        if (!File.Exists(filenameXml)) crea_xmlDatiCDS();
        if (!File.Exists(filenameXml))
        {
          MessageBox.Show("Impossibile creare il file di dati CDS");
          return;
        }
        myXmlSrc.Load(filenameXml);
        nodeRoot0 = myXmlSrc.SelectSingleNode("ROOT");
        // Without a ROOT element the spatial mode returns with no message, while the other modes
        // close the reader and report the problem.
        if (nodeRoot0 == null && mode == "spaziale") return;
        if (nodeRoot0 == null)
        {
          myFile.Close();
          MessageBox.Show("Impossibile leggere il file di dati CDS");
          return;
        }
        nodeInput0 = nodeRoot0.SelectSingleNode("INPUT");
        // Outside spatial mode an existing INPUT node is removed and replaced by an empty one, so
        // nothing from a previous import stays under it. In spatial mode the existing INPUT is
        // kept and the spatial sections are appended to it. A missing INPUT is created in both
        // cases.
        if (nodeInput0 != null && mode != "spaziale")
        {
          nodeRoot0.RemoveChild(nodeInput0);
          nodeInput0 = myXmlSrc.CreateElement("INPUT");
          nodeRoot0.AppendChild(nodeInput0);
        }
        if (nodeInput0 == null)
        {
          nodeInput0 = myXmlSrc.CreateElement("INPUT");
          nodeRoot0.AppendChild(nodeInput0);
        }
        ((XmlElement)nodeInput0).SetAttribute("fileRTF", fileRTFInput);
        parameter = "";
        var mycar = 0;
        // ctrl is false here and is not changed later, so each if (ctrl) MessageBox.Show(line)
        // below is skipped.
        ctrl = false;
        // These strings collect "|"-terminated keys as rows are read: ctrl_collegati from wall
        // rows, ctrl_fond from plate rows, ctrl_acciaio and ctrl_legno/ctrl_legno2 from section
        // numbers. A key is added only when the string does not already contain it as a substring.
        var ctrl_collegati = "";
        var ctrl_fond = "";
        var ctrl_acciaio = "";
        var ctrl_legno = "";
        var ctrl_legno2 = "";
        this.Cursor = Cursors.WaitCursor;
        xcondizioni = nodeInput0.SelectSingleNode(xCondizioni_name);
        // With mode "" the stored load conditions are dropped from the list and from INPUT.
        // Otherwise any condition node already under INPUT stays in xcondizioni, where the SLV
        // post-processing reuses it.
        if (mode == "")
        {
          CondizioniCarico.Clear();
          if (xcondizioni != null) nodeInput0.RemoveChild(xcondizioni);
          xcondizioni = null;
        }
        var xcomb_carichi = nodeInput0.SelectSingleNode(xCombinazioni_name);
        if (mode == "")
        {
          CombinazioniCarichi.Clear();
          if (xcomb_carichi != null) nodeInput0.RemoveChild(xcomb_carichi);
          xcomb_carichi = null;
        }
        //--inizio lettura file--------
        var fasefile = "";
        try
        {
          // Scanning rule: each pass of this loop tests the current line against every section
          // heading in the order of the regions below. A region consumes its rows and leaves line
          // on the row that ended its table, so later regions in the same pass test that row and
          // earlier ones do not. The read at the bottom of the loop then skips that row if nothing
          // matched. A break inside a region's try or if, but outside its inner loops, ends this
          // whole scan.
          line = myFile.ReadLine();
          while (line != null)
          {
            #region //---lettura aste TIPOLOGIE DI SEZIONI UTILIZZATE------

            // Each occurrence of this heading appends a new Archivio_Sezioni_CAO element, one per
            // section type. The row after the heading gives the type name from cell 0, or from
            // cell 1 when cell 0 is empty, with "Tipologia" removed.
            if (line.Contains("ARCHIVIO SEZIONI ASTE IN C.A.O.") && mode != "spaziale")
            {
              try
              {
                fasefile = "archivio sezioni aste";
                XmlNode xns;
                xns = myXmlSrc.CreateElement("Archivio_Sezioni_CAO");
                nodeInput0.AppendChild(xns);
                line = myFile.ReadLine();
                ctrl_archivio = line;
                var words = ctrl_archivio.Split(new[]
                {'\t'
                });
                nomesez = words[0].Trim();
                if (nomesez == "") nomesez = words[1].Trim();
                nomesez = nomesez.Replace("Tipologia", "").Trim();
                ((XmlElement) xns).SetAttribute("tipologia", nomesez);
                // ncolonne counts the sections side by side in each data row: more than three
                // cells in the type row gives 2, and a type name containing "circolare" gives 3.
                ncolonne = 1;
                if (words.Length > 3) ncolonne = 2;
                if (nomesez.ToLower().Contains("circolare")) ncolonne = 3;
                line = myFile.ReadLine();
                // words2 is the header row that names the attributes. The data starts on the
                // second row below it, or on the third for types whose name contains none of
                // "rettangolare", "poligonale" and "circolare".
                var words2 = line.Split('\t');
                line = myFile.ReadLine();
                line = myFile.ReadLine();
                if (!nomesez.ToLower().Contains("rettangolare") && !nomesez.ToLower().Contains("poligonale") &&
                    !nomesez.ToLower().Contains("circolare")) line = myFile.ReadLine();
                var wordsctrl = line.Split('\t');
                pos = 0;
                // pos is 1 when the first cell of the first data row is empty, and both data and
                // header cells are then read from index pos.
                if (wordsctrl[0].Trim() == "") pos = 1;
                while (opend)
                {
                  nn31 = pos;
                  XmlNode xnsj;
                  xnsj = myXmlSrc.CreateElement("sezione");
                  xns.AppendChild(xnsj);
                  // nn1 is the width of one section block. With a 13-cell row and pos 1, one
                  // column uses cells 1–12; two columns give nn1 = 6 and blocks 1–6 and 7–12;
                  // three give nn1 = 4 and blocks 1–4, 5–8 and 9–12. A second or third block is
                  // stored only when its first cell is not empty.
                  var nn1 = wordsctrl.Length - pos;
                  if (ncolonne == 2) nn1 = (wordsctrl.Length - 1) / 2;
                  if (ncolonne == 3) nn1 = (wordsctrl.Length - 1) / 3;
                  for (var k = pos; k < nn1 + pos; k++)
                  {
                    var parmy = words2[k].Trim();
                    // Attribute names come from the header cell with dots removed, spaces turned
                    // into underscores and slashes removed, so "Sez. B/H" becomes "Sez_BH". An
                    // empty result sets no attribute.
                    parmy = parmy.Replace(".", "");
                    parmy = parmy.Replace(" ", "_");
                    parmy = parmy.Replace("/", "");
                    if (parmy != "")
                      ((XmlElement) xnsj).SetAttribute(parmy, wordsctrl[k].Trim());
                  }
                  if (ncolonne > 1)
                  {
                    nn31 = (wordsctrl.Length - 1) / ncolonne + pos;
                    if (wordsctrl[nn1 + pos].Trim() != "")
                    {
                      xnsj = myXmlSrc.CreateElement("sezione");
                      xns.AppendChild(xnsj);
                      for (var k = nn1 + pos; k < 2 * nn1 + pos; k++)
                      {
                        var parmy = words2[k].Trim();
                        parmy = parmy.Replace(".", "");
                        parmy = parmy.Replace(" ", "_");
                        parmy = parmy.Replace("/", "");
                        if (parmy != "")
                          ((XmlElement) xnsj).SetAttribute(parmy, wordsctrl[k].Trim());
                      }
                    }
                  }
                  if (ncolonne > 2)
                  {
                    nn31 = (wordsctrl.Length - 1) / (ncolonne - 1) + pos;
                    if (wordsctrl[2 * nn1 + pos].Trim() != "")
                    {
                      xnsj = myXmlSrc.CreateElement("sezione");
                      xns.AppendChild(xnsj);
                      for (var k = 2 * nn1 + pos; k < wordsctrl.Length; k++)
                      {
                        var parmy = words2[k].Trim();
                        parmy = parmy.Replace(".", "");
                        parmy = parmy.Replace(" ", "_");
                        parmy = parmy.Replace("/", "");
                        if (parmy != "")
                          ((XmlElement) xnsj).SetAttribute(parmy, wordsctrl[k].Trim());
                      }
                    }
                  }
                  line = myFile.ReadLine();
                  if (line == null) break;
                  wordsctrl = line.Split('\t');
                  // A row with fewer than four cells ends the table and stays in line for the
                  // later heading tests in this pass.
                  if (wordsctrl == null || wordsctrl.Length < 4) break;
                }
              }

              catch (Exception ex)
              {
                // A failure inside this table is reported and the scan goes on with whatever line
                // holds.
                MessageBox.Show("Errore in fase di lettura dei dati di input : \n" +
                                " ARCHIVIO SEZIONI ASTE IN C.A.O.");
              }
            }

            #endregion

            if (line == null) break;

            #region SHELL

            // Unlike the C.A.O. archive, an existing Archivio_Sezioni_Shells node is removed
            // first, so only the last shell archive in the print is kept. The row after the
            // heading is not used for names; the next row supplies pos and the UM attribute from
            // cell pos+1.
            if (line.Contains("ARCHIVIO SEZIONI SHELLS") && mode != "spaziale")
            {
              try
              {
                fasefile = "archivio sezioni shell";
                var xns = nodeInput0.SelectSingleNode("Archivio_Sezioni_Shells");
                if (xns != null) nodeInput0.RemoveChild(xns);
                xns = myXmlSrc.CreateElement("Archivio_Sezioni_Shells");
                nodeInput0.AppendChild(xns);
                line = myFile.ReadLine();
                var words = line.Split('\t');
                line = myFile.ReadLine();
                var wctrl = line.Split('\t');
                pos = 0;
                if (wctrl[0].Trim() == "") pos = 1;
                var myUM = wctrl[1 + pos].Trim();
                ((XmlElement) xns).SetAttribute("UM", myUM);
                while (true)
                {
                  line = myFile.ReadLine();
                  if (line == null) break;
                  var words3 = line.Split('\t');
                  if (words3.Length < 4) break;
                  XmlNode xnsj;
                  xnsj = myXmlSrc.CreateElement("sezione");
                  xns.AppendChild(xnsj);
                  pos = 0;
                  if (words3[0].Trim() == "") pos = 1;
                  ((XmlElement) xnsj).SetAttribute("numero", words3[pos].Trim());
                  ((XmlElement) xnsj).SetAttribute("spessore", words3[1 + pos].Trim());
                  ((XmlElement) xnsj).SetAttribute("tipo_mat", words3[2 + pos].Trim());
                  var colTipo = 3 + pos;
                  // Each data row gives numero, spessore and tipo_mat from cells pos to pos+2 and
                  // tipo_elem from pos+3. tipo_elem moves one cell right when the row has at least
                  // two more cells than the units row, e.g. a 6-cell units row and an 8-cell data
                  // row read it from pos+4.
                  if (wctrl.Length < words3.Length - 1) ++colTipo;
                  ((XmlElement) xnsj).SetAttribute("tipo_elem", words3[colTipo].Trim());
                }
                // End of file inside the shell table ends the whole scan.
                if (line == null) break;
              }

              catch (Exception ex)
              {
                MessageBox.Show("Errore in fase di lettura dei dati di input : \n" +
                                " ARCHIVIO SEZIONI ASTE IN C.A.O.");
              }
            }

            #endregion

            if (line == null) break;

            #region XLAM


            // The XLAM region runs as a loop, so a new "MATERIALI SHELL XLAM" heading met while
            // reading a type-1 table starts the next pass directly. The line after the heading
            // chooses the table: one containing "CARATTERISTICHE DEL MATERIALE" gives type 2
            // (Materiali_Shell_Xlam_2), any other gives type 1, and the chosen node is replaced
            // each time. Every other path leaves the loop with break, and the null test after it
            // ends the scan on end of file.
            if (line.Contains("MATERIALI SHELL XLAM") && mode != "spaziale")
              while (true)
            {
              if (ctrl) MessageBox.Show(line);
              line = myFile.ReadLine();
              var pasxlam = "1";
                  if (line.ToUpper().Contains("CARATTERISTICHE DEL MATERIALE")) pasxlam = "2";

              XmlNode xnsy;
              xnsy = nodeInput0.SelectSingleNode("Materiali_Shell_Xlam_" + pasxlam);
              if (xnsy != null) nodeInput0.RemoveChild(xnsy);
              xnsy = myXmlSrc.CreateElement("Materiali_Shell_Xlam_" + pasxlam);
              nodeInput0.AppendChild(xnsy);
              line = myFile.ReadLine();
              if (line == null) break;
              // A type-2 table has one more row before its first header row.
              if (pasxlam == "2")
              {
                line = myFile.ReadLine();
                if (line == null) break;
              }
              var words = line.Split('\t');
              line = myFile.ReadLine();
              if (line == null) break;
              // The second header row has commas and dots removed and slashes turned into dashes
              // before columns are matched, so a cell "E0,05" is matched as "E005".
              line = line.Replace(",", "").Replace(".", "").Replace("/", "-");
              var words2 = line.Split('\t');
              if (pasxlam == "2")
              {
                line = myFile.ReadLine();
                if (line == null) break;
                var ctrlw2 = line.Split('\t');
                // The units row of a type-2 table gives UM_resist, UM_modE and UM_gamma from cells
                // 2, 3 and 4, with dashes removed.
                parameter = ctrlw2[2].Replace("-", "").Trim();
                ((XmlElement) xnsy).SetAttribute("UM_resist", parameter);
                parameter = ctrlw2[3].Replace("-", "").Trim();
                ((XmlElement) xnsy).SetAttribute("UM_modE", parameter);
                parameter = ctrlw2[4].Replace("-", "").Trim();
                ((XmlElement) xnsy).SetAttribute("UM_gamma", parameter);
                while (true)
                {
                  line = myFile.ReadLine();
                  if (line == null) break;
                  var wordsctrl = line.Split('\t');
                  // Rows continue while they have at least words.Length - 1 cells; a shorter row
                  // ends the table.
                  if (wordsctrl.Length < words.Length - 1) break;
                  XmlNode xnsj;
                  xnsj = myXmlSrc.CreateElement("materiale");
                  xnsy.AppendChild(xnsj);
                  XmlNode xmat1 = null;
                  // xmat1 is the type-1 material at the same position as the row just added, when
                  // the type-1 node already has that many materials. Every value mapped below is
                  // copied onto it as well, so the copy happens only when the type-1 table was
                  // read first.
                  if (nodeInput0.SelectNodes("Materiali_Shell_Xlam_1/materiale").Count >= xnsy.ChildNodes.Count)
                    xmat1 = nodeInput0.SelectNodes("Materiali_Shell_Xlam_1/materiale")[xnsy.ChildNodes.Count - 1];
                  pos = 0;
                  if (words[0].Trim() == "") pos = 1;
                  for (var j = pos; j < Math.Min(wordsctrl.Length, words2.Length); j++)
                  {
                    var s2 = wordsctrl[j].Trim();
                    string mynomecell = "";
                    // Columns are recognised by matching both header rows, and later tests
                    // overwrite earlier ones. A second header "E005" first matches "e0" and is
                    // then renamed by the "e005" test, so it is stored as E005. A cell whose names
                    // match nothing sets no attribute, except the first data cell, which is always
                    // stored as num.
                    if (j == pos) ((XmlElement) xnsj).SetAttribute("num", s2);
                    if (words[j].ToLower().Contains("class") && words2[j].ToLower().Contains("fica"))
                      mynomecell = "classe_legno";
                    if (words[j].ToLower().Contains("fless") && words2[j].ToLower().Contains("fmk"))
                      mynomecell = "fmk";
                    if (words[j].ToLower().Contains("traz") && words2[j].ToLower().Contains("ft0k"))
                      mynomecell = "ft0k";
                    if (words2[j].ToLower().Contains("fc0k"))
                      mynomecell = "fc0k";
                    if (words2[j].ToLower().Contains("fvk"))
                      mynomecell = "fvk";
                    if (words2[j].ToLower().Contains("e0"))
                      mynomecell = "E0";
                    if (words2[j].ToLower().Contains("e005"))
                      mynomecell = "E005";
                    if (words[j].ToLower().Contains("tagl") && words2[j].ToLower().Contains("g"))
                      mynomecell = "G";
                    if (words2[j].ToLower().Contains("gamma"))
                      mynomecell = "gamma";
                    if (words[j].ToLower().Contains("classe") && words2[j].ToLower().Trim() == "di")
                      mynomecell = "classe_servizio";
                    if (words[j].ToLower().Contains("coeff") && words2[j].ToLower().Contains("kdef"))
                      mynomecell = "kdef_SLE";
                    if (words[j].ToLower().Contains("rapp") && words2[j].ToLower().Contains("lung"))
                      mynomecell = "RLsplim";
                    if (mynomecell != "")
                    {
                      ((XmlElement) xnsj).SetAttribute(mynomecell, s2);
                      if (mynomecell == "num") mynomecell = "num2";
                      if (xmat1 != null)
                        ((XmlElement) xmat1).SetAttribute(mynomecell, s2);
                    }
                  }
                }
                if (line == null) break;
              }

              var restartXlam = false;
              if (pasxlam == "1")
              {
                // A type-1 table takes its UM attribute from cell 8 of the second header row.
                nomesez = words2[8].Trim();
                ((XmlElement) xnsy).SetAttribute("UM", nomesez);
                while (opend)
                {
                  line = myFile.ReadLine();
                  if (line == null) break;
                  // Meeting the heading again sets restartXlam; the continue below then reads the
                  // next table's type line, so that table is not lost.
                  if (line.Contains("MATERIALI SHELL XLAM"))
                  {
                    restartXlam = true;
                    break;
                  }
                  var wordsctrl = line.Split('\t');
                  if (wordsctrl.Length < words.Length - 1) break;
                  pos = 0;
                  if (words2[0].Trim() == "") pos = 1;
                  var xnsj = myXmlSrc.CreateElement("materiale");
                  xnsy.AppendChild(xnsj);
                  for (var j = pos; j < Math.Min(wordsctrl.Length, words2.Length); j++)
                  {
                    var s2 = wordsctrl[j].Trim();
                    if (j == pos) ((XmlElement) xnsj).SetAttribute("num", s2);
                    if (words[j].ToLower().Contains("arch") && words2[j].ToLower().Contains("legn"))
                      ((XmlElement) xnsj).SetAttribute("arch_legno", s2);
                    if (words[j].ToLower().Contains("coef") && words2[j].ToLower().Contains("pois"))
                      ((XmlElement) xnsj).SetAttribute("coef_pois", s2);
                    if (words[j].ToLower().Contains("direz") && words2[j].ToLower().Contains("strat"))
                      ((XmlElement) xnsj).SetAttribute("dir_strato_1", s2.ToLower());
                    // larg, ftk and the "sp." thickness columns are stored as the text of the
                    // number returned by clFunctionsGen.func_converti_string_to_db. A thickness
                    // column named "Sp.1" becomes the attribute "sp_1" and is set only when its
                    // cell is not empty.
                    if (words[j].ToLower().Contains("larg"))
                      ((XmlElement) xnsj).SetAttribute("larg", clFunctionsGen.func_converti_string_to_db(s2).ToString());
                    if (words[j].ToLower().Contains("ftk"))
                      ((XmlElement) xnsj).SetAttribute("ftk", clFunctionsGen.func_converti_string_to_db(s2).ToString());
                    if (words[j].ToLower().Contains("sp.") && s2 != "")
                      ((XmlElement) xnsj).SetAttribute(words[j].ToLower().Replace(".", "_").Trim(),
                        clFunctionsGen.func_converti_string_to_db(s2).ToString());
                  }
                  if (wordsctrl.Length < words.Length - 1) break;
                }
                if (restartXlam) continue;
                if (line == null) break;
              }
              // A type-2 pass, or a type-1 table that ended without a new heading, leaves the XLAM
              // loop here.
              break;
            }

            if (line == null) break;

            #endregion


            #region //---lettura ARCHIVIO SEZIONI IN ACCIAIO------

            // Each occurrence appends a new Archivio_Sezioni_Acciaio element. The line after the
            // heading decides how the table is read. A "CARATTERISTICHE STATICHE DEI PROFILI"
            // table renames existing sections. Lines containing "DATI PER VERIFICHE EUROCODICE" or
            // "CARATTERISTICHE MATERIALE" stay in line for the later heading tests, so a
            // "CARATTERISTICHE MATERIALE LEGNO" line is handled by the next region. Any other line
            // is taken as the type row of a section table.
            if (line.Contains("ARCHIVIO SEZIONI IN ACCIAIO") && mode != "spaziale")
            {
              try
              {
                if (ctrl)
                  MessageBox.Show(line);
                xnode = myXmlSrc.CreateElement("Archivio_Sezioni_Acciaio");
                nodeInput0.AppendChild(xnode);
                line = myFile.ReadLine();
                if (line == null) break;
                var prnam = line;
                if (prnam.Contains("CARATTERISTICHE STATICHE DEI PROFILI"))
                {
                  parameter = myFile.ReadLine();
                  var mywords = parameter.Split('\t');
                  nn31 = -1;
                  for (var k = 0; k < mywords.Length; k++)
                  {
                    // nn31 becomes the first column whose header starts with "sez". If none does
                    // it stays -1, the indexing below throws and this region's catch reports the
                    // error.
                    if (mywords[k].Trim().ToLower().StartsWith("sez"))
                    {
                      nn31 = k;
                      break;
                    }
                  }

                  parameter = myFile.ReadLine();
                  while (opend)
                  {
                    line = myFile.ReadLine();
                    if (line == null) break;
                    var ctrlw = line.Split('\t');
                    if (ctrlw == null || ctrlw.Length < 4) break;

                    parameter = ctrlw[nn31].Trim();
                    // A row whose section number is not yet stored renames existing sezione
                    // elements. An element's Sez becomes the row value when its stored value has
                    // three characters contained in the four-character row value, or when the two
                    // convert to numbers exactly 1000 apart. Stored "120" and row "1120" pass both
                    // tests, so that Sez becomes "1120". The row itself adds no element.
                    xnode = nodeInput0.SelectSingleNode("Archivio_Sezioni_Acciaio/sezione" + "[@Sez='" +
                                                        parameter + "']");
                    if (xnode == null)
                    {
                      foreach (XmlNode xnj in nodeInput0.SelectNodes("Archivio_Sezioni_Acciaio/sezione"))
                      {
                        if (xnj.Attributes.GetNamedItem("Sez") == null) continue;
                        var sez1 = xnj.Attributes.GetNamedItem("Sez").Value.Trim();
                        var isez2 = clFunctionsGen.func_converti_string_to_int(parameter.Trim());
                        var isez1 = clFunctionsGen.func_converti_string_to_int(sez1.Trim());
                        if ((sez1.Length == 3 && parameter.Length == 4 && parameter.Contains(sez1)) ||
                            isez2 - isez1 == 1000)
                          ((XmlElement) xnj).SetAttribute("Sez", parameter);
                      }
                    }
                  }
                }
                else if (!prnam.Contains("DATI PER VERIFICHE EUROCODICE") &&
                         !prnam.Contains("CARATTERISTICHE MATERIALE"))
                {
                  var words = line.Split('\t');
                  nomesez = words[0].Trim();
                  if (nomesez == "") nomesez = words[1].Trim();
                  ((XmlElement) xnode).SetAttribute("tipologia", nomesez);
                  ncolonne = 1;
                  if (words.Length > 3) ncolonne = 2;
                  line = myFile.ReadLine();
                  if (line == null) break;
                  var wordsctrl = line.Split('\t');
                  pos = 0;
                  if (wordsctrl[0].Trim() == "") pos = 1;
                  // With a type name containing "materiale" in any case, header cell pos+4 is
                  // renamed classe_Fe. The element name below instead tests for "MATERIALE" in
                  // capitals, choosing materiale, otherwise sezione.
                  if (nomesez.ToLower().Contains("materiale"))
                    wordsctrl[pos + 4] = "classe_Fe";
                  line = myFile.ReadLine();
                  if (line == null) break;
                  line = myFile.ReadLine();
                  if (line == null) break;
                  // The first data row is the second row below the header, and pos is recomputed
                  // from it.
                  var wordsctrl2 = line.Split('\t');
                  pos = 0;
                  if (wordsctrl2[0].Trim() == "") pos = 1;
                  var bval = "sezione";
                  if (nomesez.Contains("MATERIALE")) bval = "materiale";
                  nomesez = bval;
                  while (opend)
                  {
                    nn31 = pos;
                    XmlNode xnsj;
                    xnsj = myXmlSrc.CreateElement(nomesez);
                    xnode.AppendChild(xnsj);
                    var nn1 = wordsctrl2.Length;
                    // With two sections per row nn1 = (cells - 1) / 2. For a 13-cell row and pos 1
                    // the first element takes cells 1–5 and the second cells 6–12, and the second
                    // is created only when cell 6 or 7 is not empty. With one section per row
                    // every cell from pos is used. Names come from the header row, cleaned as in
                    // the other archives.
                    if (ncolonne == 2) nn1 = (wordsctrl2.Length - 1) / 2;
                    for (var k = pos; k < nn1; k++)
                    {
                      var parmy = wordsctrl[k].Trim();
                      parmy = parmy.Replace(".", "");
                      parmy = parmy.Replace(" ", "_");
                      parmy = parmy.Replace("/", "");
                      if (parmy != "")
                        ((XmlElement) xnsj).SetAttribute(parmy, wordsctrl2[k].Trim());
                    }
                    if (ncolonne > 1)
                    {
                      nn31 = (wordsctrl2.Length - 1) / 2;
                      if (wordsctrl2[nn1].Trim() != "" || wordsctrl2[nn1 + 1].Trim() != "")
                      {
                        xnsj = myXmlSrc.CreateElement(nomesez);
                        xnode.AppendChild(xnsj);
                        for (var k = nn1; k < wordsctrl2.Length; k++)
                        {
                          var parmy = wordsctrl[k].Trim();
                          parmy = parmy.Replace(".", "");
                          parmy = parmy.Replace(" ", "_");
                          parmy = parmy.Replace("/", "");
                          if (parmy != "")
                            ((XmlElement) xnsj).SetAttribute(parmy, wordsctrl2[k].Trim());
                        }
                      }
                    }
                    line = myFile.ReadLine();
                    if (line == null) break;
                    wordsctrl2 = line.Split('\t');
                    if (wordsctrl2 == null || wordsctrl2.Length < 4) break;
                  }
                }
              }
              catch (Exception ex)
              {
                MessageBox.Show(
                  "Errore in fase di lettura dei dati di input : \n ARCHIVIO SEZIONI ACCIAIO");
              }
            }

            #endregion

            #region //---lettura CARATTERISTICHE MATERIALE LEGNO------

            // The header is the fourth row after the heading and the units row the fifth.
            // UM_resist is "N/mmq" when the units row contains "N/mmq" or "MPa", otherwise empty;
            // UM_gamma is "kg/mc" only when that text is present. The first data row follows, and
            // its first cell sets pos.
            if (line.Contains("CARATTERISTICHE MATERIALE LEGNO") && mode != "spaziale")
            {
              try
              {
                if (ctrl)
                  MessageBox.Show(line);
                xnode = myXmlSrc.CreateElement("Caratteristiche_Materiale_Legno");
                nodeInput0.AppendChild(xnode);
                line = myFile.ReadLine();
                if (line == null) break;
                line = myFile.ReadLine();
                if (line == null) break;
                line = myFile.ReadLine();
                if (line == null) break;
                line = myFile.ReadLine();
                if (line == null) break;
                var words2 = line.Split('\t');
                line = myFile.ReadLine();
                if (line == null) break;
                parameter = "N/mmq";
                if (!line.Contains("N/mmq") && !line.Contains("MPa")) parameter = "";
                ((XmlElement) xnode).SetAttribute("UM_resist", parameter);
                parameter = "kg/mc";
                if (!line.Contains("kg/mc")) parameter = "";
                ((XmlElement) xnode).SetAttribute("UM_gamma", parameter);
                line = myFile.ReadLine();
                if (line == null) break;
                var ctrlw = line.Split('\t');
                pos = 0;
                if (ctrlw[0].Trim() == "") pos = 1;
                while (opend)
                {
                  nn31 = pos;
                  XmlNode xnsj;
                  xnsj = myXmlSrc.CreateElement("materiale");
                  xnode.AppendChild(xnsj);
                  for (var k = pos; k < ctrlw.Length; k++)
                  {
                    var parmy = words2[k].Trim();
                    parmy = parmy.Replace(".", "");
                    parmy = parmy.Replace(" ", "_");
                    parmy = parmy.Replace("/", "");
                    parmy = parmy.Replace(",", "");
                    // Header fragments are renamed to fixed names: "ficaz" and "zione_del" to
                    // classe, "di" to classe_serv, "Lung" to R_L_spl. A classe value keeps only
                    // the text before the first "/", so a cell "A/B" is stored as "A".
                    if (parmy == "ficaz" || parmy == "zione_del") parmy = "classe";
                    if (parmy == "di") parmy = "classe_serv";
                    if (parmy == "Lung") parmy = "R_L_spl";
                    if (parmy != "")
                      ((XmlElement) xnsj).SetAttribute(parmy, ctrlw[k].Trim());
                    if (parmy == "classe")
                    {
                      var word3 = ctrlw[k].Trim().Split('/')[0];
                      ((XmlElement) xnsj).SetAttribute(parmy, word3);
                    }
                  }
                  // Reads the Mat attribute of the new element. For a table without a Mat column
                  // GetNamedItem returns null, the Value access throws and this region's catch
                  // reports the error.
                  var parval = xnsj.Attributes.GetNamedItem("Mat").Value;
                  line = myFile.ReadLine();
                  if (ctrlw == null) break;
                  ctrlw = line.Split('\t');
                  if (ctrlw.Length < 4) break;
                }
              }
              catch (Exception ex)
              {
                MessageBox.Show(
                  "Errore in fase di lettura dei dati di input : \n CARATTERISTICHE MATERIALE LEGNO");
              }
            }

            #endregion

            #region //---lettura aste TIPOLOGIE DI CARICO------

            if (line.Contains("ARCHIVIO TIPOLOGIE DI CARICO") && mode != "spaziale")
            {
              try
              {
                if (ctrl)
                  MessageBox.Show(line);
                xnode = myXmlSrc.CreateElement("Archivio_Tipologie_Carico");
                nodeInput0.AppendChild(xnode);
                // The header is the second row after the heading, the units row the third, giving
                // UM from cell 3, and the first data row the fourth. Each row becomes one carico
                // element.
                line = myFile.ReadLine();
                if (line == null) break;
                line = myFile.ReadLine();
                if (line == null) break;
                var words = line.Split('\t');
                line = myFile.ReadLine();
                if (line == null) break;
                var words3 = line.Split('\t');
                parameter = words3[3];
                ((XmlElement) xnode).SetAttribute("UM", parameter.Trim());
                line = myFile.ReadLine();
                if (line == null) break;
                var wordsctrl = line.Split('\t');
                pos = 0;
                if (wordsctrl[0].Trim() == "") pos = 1;
                while (opend)
                {
                  nn31 = pos;
                  XmlNode xnsj;
                  xnsj = myXmlSrc.CreateElement("carico");
                  xnode.AppendChild(xnsj);
                  mycar = 0;
                  for (var k = pos; k < wordsctrl.Length; k++)
                  {
                    mycar = 0;
                    var parmy = words[k - mycar].Trim();
                    // Header text is renamed after cleaning. "Car." becomes numero, or An_car past
                    // column 8. "Strut." gives peso_p, "NonStru." permanente, "bile" variabile,
                    // "Destinaz" dest_uso, and anything containing "descr" gives descrizione.
                    // Empty cells set no attribute.
                    if (words[k].Trim() == "Car." && k > 8) parmy = "An_car";
                    parmy = parmy.Replace(".", "");
                    parmy = parmy.Replace(" ", "_");
                    parmy = parmy.Replace("/", "");
                    parmy = parmy.Replace(",", "");
                    parmy = parmy.Replace("'", "");
                    parmy = parmy.Replace("*", "");
                    if (parmy.ToLower() == "car") parmy = "numero";
                    if (parmy.ToLower() == "strut") parmy = "peso_p";
                    if (parmy.ToLower() == "nonstru") parmy = "permanente";
                    if (parmy.ToLower() == "bile") parmy = "variabile";
                    if (parmy.ToLower() == "destinaz") parmy = "dest_uso";
                    if (parmy.ToLower() == "car") parmy = "anal_car_num";
                    if (parmy.ToLower().Contains("descr")) parmy = "descrizione";
                    if (parmy != "" && wordsctrl[k].Trim() != "")
                      ((XmlElement) xnsj).SetAttribute(parmy, wordsctrl[k].Trim());
                    // A column whose name contains "psi" also sets descrizione from the next cell.
                    // That overwrites a descrizione set by an earlier column, and a later
                    // descrizione column can overwrite it in turn.
                    if (parmy.ToLower().Contains("psi"))
                      ((XmlElement) xnsj).SetAttribute("descrizione", wordsctrl[k + 1].Trim());
                  }
                  line = myFile.ReadLine();
                  if (wordsctrl == null) break;
                  wordsctrl = line.Split('\t');
                  if (wordsctrl.Length < 4) break;
                }
              }
              catch (Exception ex)
              {
                MessageBox.Show("Errore in fase di lettura dei dati di input : \n ARCHIVIO TIPOLOGIE DI CARICO");
              }
            }

            #endregion


            #region //--lettura p.ti fili fissi------------------

            // This test has no mode check, so fixed points are read in every mode. The first data
            // row is the third after the heading. Each row holds up to two points side by side,
            // each as numero, X, Y and one ignored cell; with pos 1, cells 1–3 and 5–7 give the
            // points. When the first point's cell is empty the index does not advance, the second
            // test looks at the same empty cell, and the row adds nothing.
            if (line.Contains("COORDINATE E TIPOLOGIA FILI FISSI"))
            {
              try
              {
                fasefile = "fili fissi";
                if (ctrl)
                  MessageBox.Show(line);
                xnode = myXmlSrc.CreateElement("FILI_FISSI");
                nodeInput0.AppendChild(xnode);
                pos = 2;
                line = myFile.ReadLine();
                line = myFile.ReadLine();
                line = myFile.ReadLine();
                var wordsctrl2 = line.Split('\t');
                pos = 0;
                if (wordsctrl2[0].Trim() == "") pos = 1;
                while (opend)
                {
                  nn31 = pos;
                  if (wordsctrl2[nn31].Trim() != "")
                  {
                    var xnsj = myXmlSrc.CreateElement("filofisso");
                    xnode.AppendChild(xnsj);
                    ((XmlElement) xnsj).SetAttribute("numero", wordsctrl2[nn31++].Trim());
                    ((XmlElement) xnsj).SetAttribute("X", wordsctrl2[nn31++].Trim());
                    ((XmlElement) xnsj).SetAttribute("Y", wordsctrl2[nn31++].Trim());
                    ++nn31;
                  }
                  if (wordsctrl2[nn31].Trim() != "")
                  {
                    var xnsj = myXmlSrc.CreateElement("filofisso");
                    xnode.AppendChild(xnsj);
                    ((XmlElement) xnsj).SetAttribute("numero", wordsctrl2[nn31++].Trim());
                    ((XmlElement) xnsj).SetAttribute("X", wordsctrl2[nn31++].Trim());
                    ((XmlElement) xnsj).SetAttribute("Y", wordsctrl2[nn31++].Trim());
                    ++nn31;
                  }
                  line = myFile.ReadLine();
                  if (wordsctrl2 == null) break;
                  wordsctrl2 = line.Split('\t');
                  if (wordsctrl2 == null || wordsctrl2.Length < 4) break;
                }
              }
              catch (Exception ex)
              {
                MessageBox.Show("Errore in fase di lettura dei dati di input : \n COORDINATE E TIPOLOGIA FILI FISSI");
              }
            }

            #endregion


            #region //--lettura fili nodi------------------

            if (line.Contains("NODI ALLA QUOTA"))
            {
              try
              {
                fasefile = "nodi";
                if (ctrl)
                  MessageBox.Show(line);
                xnode = myXmlSrc.CreateElement("QUOTE_NODI");
                nodeInput0.AppendChild(xnode);
                // quota is the heading with "NODI ALLA QUOTA" and every "m" removed, and UM is
                // fixed to "cm". pos comes from the second row after the heading and the first
                // data row is the third. If that row has fewer than four cells, the break leaves
                // the whole scan, not just this table.
                parameter = line.Replace("NODI ALLA QUOTA", "").Replace("m", "").Trim();
                ((XmlElement) xnode).SetAttribute("quota", parameter);
                ((XmlElement) xnode).SetAttribute("UM", "cm");
                line = myFile.ReadLine();
                line = myFile.ReadLine();
                var wordsctrl2 = line.Split('\t');
                pos = 0;
                line = myFile.ReadLine();
                var ctrlw = line.Split('\t');
                if (ctrlw.Length < 4) break;
                if (wordsctrl2[0].Trim() == "") pos = 1;
                while (opend)
                {
                  // Each row gives one nodo from cells pos, pos+1 and pos+2 (filo, piano, Dquota).
                  // A row with an empty first cell is skipped but does not end the table.
                  nn31 = pos;
                  var wordsctrl = ctrlw;
                  if (wordsctrl[nn31].Trim() != "")
                  {
                    var xnsj = myXmlSrc.CreateElement("nodo");
                    xnode.AppendChild(xnsj);
                    ((XmlElement) xnsj).SetAttribute("filo", wordsctrl[nn31++].Trim());
                    ((XmlElement) xnsj).SetAttribute("piano", wordsctrl[nn31++].Trim());
                    ((XmlElement) xnsj).SetAttribute("Dquota", wordsctrl[nn31++].Trim());
                    ++nn31;
                  }
                  line = myFile.ReadLine();
                  if (line == null) break;
                  ctrlw = line.Split('\t');
                  if (ctrlw.Length < 4) break;
                }
              }
              catch (Exception ex)
              {
                MessageBox.Show("Errore in fase di lettura dei dati di input : \n COORDINATE E TIPOLOGIA FILI FISSI");
              }
            }

            #endregion

            #region //--lettura nodi spaziali------------------

            // Read in every mode. The data starts on the fourth row after the heading. Each row
            // with a non-empty first cell becomes a nodo with numero, X, Y, Z, filo, piano_sism
            // and peso, taken from seven consecutive cells starting at pos.
            if (line.Contains("COORDINATE DEI NODI"))
            {
              try
              {
                fasefile = "nodi 3D";
                if (ctrl)
                  MessageBox.Show(line);
                xnode = myXmlSrc.CreateElement("NODI_SPAZIALE");
                nodeInput0.AppendChild(xnode);
                pos = 2;
                line = myFile.ReadLine();
                line = myFile.ReadLine();
                var wordsctrl2 = line.Split('\t');
                nn31 = 0;
                while (nn31 < wordsctrl2.Length)
                {
                  wordsctrl2[nn31] = wordsctrl2[nn31].Replace(".", "").Trim();
                  wordsctrl2[nn31] = wordsctrl2[nn31].Replace("Piano", "Piano_sism").Trim();
                  ++nn31;
                }

                line = myFile.ReadLine();
                line = myFile.ReadLine();
                var ctrlw = line.Split('\t');
                pos = 0;
                if (ctrlw[0].Trim() == "") pos = 1;
                while (opend)
                {
                  nn31 = pos;
                  if (ctrlw[nn31].Trim() != "")
                  {
                    var xnsj = myXmlSrc.CreateElement("nodo");
                    xnode.AppendChild(xnsj);
                    ((XmlElement) xnsj).SetAttribute("numero", ctrlw[nn31++].Trim());
                    ((XmlElement) xnsj).SetAttribute("X", ctrlw[nn31++].Trim());
                    ((XmlElement) xnsj).SetAttribute("Y", ctrlw[nn31++].Trim());
                    ((XmlElement) xnsj).SetAttribute("Z", ctrlw[nn31++].Trim());
                    ((XmlElement) xnsj).SetAttribute("filo", ctrlw[nn31++].Trim());
                    ((XmlElement) xnsj).SetAttribute("piano_sism", ctrlw[nn31++].Trim());
                    ((XmlElement) xnsj).SetAttribute("peso", ctrlw[nn31++].Trim());
                    ++nn31;
                  }
                  line = myFile.ReadLine();
                  if (ctrlw == null) break;
                  ctrlw = line.Split('\t');
                  if (ctrlw.Length < 4) break;
                }
              }
              catch (Exception ex)
              {
                MessageBox.Show("Errore in fase di lettura dei dati di input : \n COORDINATE NODI");
              }
            }

            #endregion

            #region //--lettura quote e piani------------------

            nome = "";
            // The first data row is the third after the heading. Each row holds up to two levels:
            // numero, h and tipo, plus irreg_tamp_XY and Irreg_tamp_alt when the row has more than
            // nine cells, then one ignored cell. A 12-cell row with pos 1 uses cells 1–5 and 7–11;
            // a 9-cell row uses cells 1–3 and 5–7. The wall regions later look up these h values
            // to set piano_num.
            if (line.Contains("QUOTE PIANI SISMICI ED INTERPIANI") && mode != "spaziale")
            {
              try
              {
                if (ctrl)
                  MessageBox.Show(line);
                xnode = myXmlSrc.CreateElement("QUOTE_PIANI");
                nodeInput0.AppendChild(xnode);
                pos = 2;
                line = myFile.ReadLine();
                line = myFile.ReadLine();
                line = myFile.ReadLine();
                var wordsctrl2 = line.Split('\t');
                pos = 0;
                if (wordsctrl2[0].Trim() == "") pos = 1;
                while (opend)
                {
                  nn31 = pos;
                  if (wordsctrl2[nn31].Trim() != "")
                  {
                    var xnsj = myXmlSrc.CreateElement("quota");
                    xnode.AppendChild(xnsj);
                    ((XmlElement) xnsj).SetAttribute("numero", wordsctrl2[nn31++].Trim());
                    ((XmlElement) xnsj).SetAttribute("h", wordsctrl2[nn31++].Trim());
                    ((XmlElement) xnsj).SetAttribute("tipo", wordsctrl2[nn31++].Trim());
                    if (wordsctrl2.Length > 9)
                    {
                      ((XmlElement) xnsj).SetAttribute("irreg_tamp_XY", wordsctrl2[nn31++].Trim());
                      ((XmlElement) xnsj).SetAttribute("Irreg_tamp_alt", wordsctrl2[nn31++].Trim());
                    }
                    ++nn31;
                  }
                  if (wordsctrl2[nn31].Trim() != "")
                  {
                    var xnsj = myXmlSrc.CreateElement("quota");
                    xnode.AppendChild(xnsj);
                    ((XmlElement) xnsj).SetAttribute("numero", wordsctrl2[nn31++].Trim());
                    ((XmlElement) xnsj).SetAttribute("h", wordsctrl2[nn31++].Trim());
                    ((XmlElement) xnsj).SetAttribute("tipo", wordsctrl2[nn31++].Trim());
                    if (wordsctrl2.Length > 9)
                    {
                      ((XmlElement) xnsj).SetAttribute("irreg_tamp_XY", wordsctrl2[nn31++].Trim());
                      ((XmlElement) xnsj).SetAttribute("Irreg_tamp_alt", wordsctrl2[nn31++].Trim());
                    }
                    ++nn31;
                  }
                  line = myFile.ReadLine();
                  if (wordsctrl2 == null) break;
                  wordsctrl2 = line.Split('\t');
                  if (wordsctrl2 == null || wordsctrl2.Length < 4) break;
                }
              }
              catch (Exception ex)
              {
                MessageBox.Show("Errore in fase di lettura dei dati di input : \n QUOTE E PIANI");
              }
            }

            #endregion

            #region //--lettura pilastri c.a.------------------

            nome = "";
            // The PILASTRI_CA, PILASTRI_ACCIAIO, TRAVI_CA, TRAVI_ACCIAIO_IMPALCATI,
            // CARICHI_ASTE_SPAZIALI, wall, hole and plate regions have no try of their own, so a
            // malformed row there goes to the outer catch and ends the whole import. quota is the
            // heading cell without "PILASTRI IN C.A. QUOTA", and the first data row is the third
            // after the heading.
            if (line.Contains("PILASTRI IN C.A.") && mode != "spaziale")
            {
              if (ctrl)
                MessageBox.Show(line);
              xnode = myXmlSrc.CreateElement("PILASTRI_CA");
              nodeInput0.AppendChild(xnode);
              var mywords = line.Split('\t');
              nome = mywords[0].Trim();
              if (nome == "") nome = mywords[1].Trim();
              nome = nome.Replace("PILASTRI IN C.A. QUOTA", "").Trim();
              ((XmlElement) xnode).SetAttribute("quota", nome);
              pos = 1;
              line = myFile.ReadLine();
              line = myFile.ReadLine();
              line = myFile.ReadLine();
              var wordsctrl2 = line.Split('\t');
              pos = 0;
              if (wordsctrl2[0].Trim() == "") pos = 1;
              while (opend)
              {
                nn31 = pos;
                if (wordsctrl2[nn31].Trim() != "")
                {
                  var xnsj = myXmlSrc.CreateElement("pilastro");
                  xnode.AppendChild(xnsj);
                  ((XmlElement) xnsj).SetAttribute("filo", wordsctrl2[nn31++].Trim());
                  ((XmlElement) xnsj).SetAttribute("sez_n", wordsctrl2[nn31++].Trim());
                  // tipologia joins four cells: the first, a space, then the next three with no
                  // separator. C# evaluates the nn31++ operands left to right, so with pos 0 cells
                  // 2, 3, 4 and 5 give "c2 c3c4c5". The remaining fields follow in order, so a
                  // full row needs pos + 13 cells.
                  nome = wordsctrl2[nn31++].Trim() + " " + wordsctrl2[nn31++].Trim() +
                         wordsctrl2[nn31++].Trim() + wordsctrl2[nn31++].Trim();
                  ((XmlElement) xnsj).SetAttribute("tipologia", nome.Trim());
                  ((XmlElement) xnsj).SetAttribute("magrone", wordsctrl2[nn31++].Trim());
                  ((XmlElement) xnsj).SetAttribute("ang", wordsctrl2[nn31++].Trim());
                  ((XmlElement) xnsj).SetAttribute("cod", wordsctrl2[nn31++].Trim());
                  ((XmlElement) xnsj).SetAttribute("dx", wordsctrl2[nn31++].Trim());
                  ((XmlElement) xnsj).SetAttribute("dy", wordsctrl2[nn31++].Trim());
                  nome = wordsctrl2[nn31].Trim();
                  ((XmlElement) xnsj).SetAttribute("crit", wordsctrl2[nn31++].Trim());
                  ((XmlElement) xnsj).SetAttribute("tipo_elemento", wordsctrl2[nn31++].Trim());
                  ++nn31;
                }
                line = myFile.ReadLine();
                if (wordsctrl2 == null) break;
                wordsctrl2 = line.Split('\t');
                if (wordsctrl2 == null || wordsctrl2.Length < 4) break;
              }
            }

            #endregion

            #region //-- lettura pilastri acciaio--------------------

            nome = "";
            // Same layout as the concrete columns, but tipologia is one cell and there is no
            // magrone, so each row uses cells pos to pos+8.
            if (line.Contains("PILASTRI IN ACCIAIO QUOTA") && mode != "spaziale")
            {
              if (ctrl)
                MessageBox.Show(line);
              xnode = myXmlSrc.CreateElement("PILASTRI_ACCIAIO");
              nodeInput0.AppendChild(xnode);
              var mywords = line.Split('\t');
              nome = mywords[0].Trim();
              if (nome == "") nome = mywords[1].Trim();
              nome = nome.Replace("PILASTRI IN ACCIAIO QUOTA", "").Trim();
              ((XmlElement) xnode).SetAttribute("quota", nome);
              pos = 1;
              line = myFile.ReadLine();
              line = myFile.ReadLine();
              line = myFile.ReadLine();
              var wordsctrl2 = line.Split('\t');
              pos = 0;
              if (wordsctrl2[0].Trim() == "") pos = 1;
              while (opend)
              {
                nn31 = pos;
                if (wordsctrl2[nn31].Trim() != "")
                {
                  var xnsj = myXmlSrc.CreateElement("pilastro");
                  xnode.AppendChild(xnsj);
                  ((XmlElement) xnsj).SetAttribute("filo", wordsctrl2[nn31++].Trim());
                  ((XmlElement) xnsj).SetAttribute("sez_n", wordsctrl2[nn31++].Trim());
                  nome = wordsctrl2[nn31++].Trim();
                  ((XmlElement) xnsj).SetAttribute("tipologia", nome);
                  ((XmlElement) xnsj).SetAttribute("ang", wordsctrl2[nn31++].Trim());
                  ((XmlElement) xnsj).SetAttribute("cod", wordsctrl2[nn31++].Trim());
                  ((XmlElement) xnsj).SetAttribute("dx", wordsctrl2[nn31++].Trim());
                  ((XmlElement) xnsj).SetAttribute("dy", wordsctrl2[nn31++].Trim());
                  nome = wordsctrl2[nn31].Trim();
                  ((XmlElement) xnsj).SetAttribute("crit", wordsctrl2[nn31++].Trim());
                  ((XmlElement) xnsj).SetAttribute("tipo_elemento", wordsctrl2[nn31++].Trim());
                  ++nn31;
                  nome = xnsj.Attributes.GetNamedItem("sez_n").Value;

                  var isez = 0;
                  try
                  {
                    isez = clFunctionsGen.func_converti_string_to_int(nome.Trim());
                  }
                  catch
                  {
                    ;
                  }
                  // A section number from 1001 to 9999 is added to ctrl_legno and ctrl_legno2. If
                  // the conversion throws, isez stays 0 and nothing is recorded.
                  if (isez > 1000 && isez < 10000)
                  {
                    if (!ctrl_legno.Contains(nome)) ctrl_legno = ctrl_legno + nome + "|";
                    if (!ctrl_legno2.Contains(nome)) ctrl_legno2 = ctrl_legno2 + nome + "|";
                  }
                }
                line = myFile.ReadLine();
                if (wordsctrl2 == null) break;
                wordsctrl2 = line.Split('\t');
                if (wordsctrl2 == null || wordsctrl2.Length < 4) break;
              }
            }

            #endregion

            #region // lettura travi calcestruzzo-----
            nome = "";
            // quota is the heading cell without "TRAVI IN C.A. ALLA QUOTA" and without any "m".
            // The header is the second row after the heading and the units row the third, which
            // gives UM from cell 16 and pos. Header cells pos+4 and pos+5 are renamed fil_in and
            // fil_fin before all header cells are cleaned. The data starts on the fourth row.
            if (line.Contains("TRAVI IN C.A.") && mode != "spaziale")
            {
              if (ctrl)
                MessageBox.Show(line);
              xnode = myXmlSrc.CreateElement("TRAVI_CA");
              nodeInput0.AppendChild(xnode);
              var mywords = line.Split('\t');                                    
              nome = mywords[0].Trim();
              if (nome == "") nome = mywords[1].Trim();
              nome = nome.Replace("TRAVI IN C.A. ALLA QUOTA", "").Trim();
              nome = nome.Replace("m", "");
              nome = nome.Trim();
              ((XmlElement) xnode).SetAttribute("quota", nome);
              pos = 1;
              line = myFile.ReadLine();
              line = myFile.ReadLine();
              var words = line.Split('\t');
              line = myFile.ReadLine();
              var mymateriale = line.Split('\t');
              parameter = mymateriale[16];
              ((XmlElement) xnode).SetAttribute("UM", parameter);
              pos = 0;
              if (mymateriale[0].Trim() == "") pos = 1;
              words[4 + pos] = "fil_in";
              words[5 + pos] = "fil_fin";
              for (var k = 0; k < words.Length; ++k)
              {
                var parmy = words[k].Trim();
                parmy = parmy.Replace(".", "");
                parmy = parmy.Replace(" ", "_");
                parmy = parmy.Replace("/", "");
                words[k] = parmy;
              }

              line = myFile.ReadLine();
              var wordsctrl = line.Split('\t');
              while (opend)
              {
                nn31 = pos;
                XmlNode xnsj;
                xnsj = myXmlSrc.CreateElement("trave");
                xnode.AppendChild(xnsj);
                // Each row becomes one trave, with an attribute for every non-empty header cell
                // from pos up to the row's length. The table ends at a row of fewer than four
                // cells or at end of file.
                for (var k = pos; k < wordsctrl.Length; k++)
                  if (words[k].Trim() != "")
                    ((XmlElement) xnsj).SetAttribute(words[k].Trim(), wordsctrl[k].Trim());
                line = myFile.ReadLine();
                if (line == null) break;
                wordsctrl = line.Split('\t');
                if (wordsctrl == null || wordsctrl.Length < 4) break;
              }
            }
            #endregion

            #region //-- lettura travi acciaio impalcati-------
            nome = "";
            // Read in every mode, with the same layout as the concrete beams. Any column whose
            // cleaned header contains "sez" and holds a value from 1001 to 9999 is also recorded
            // in ctrl_acciaio and ctrl_legno2.
            if (line.Contains("TRAVI IN ACCIAIO ALLA QUOTA"))
            {
              fasefile = "travi acciaio";
              if (ctrl)
                MessageBox.Show(line);
              xnode = myXmlSrc.CreateElement("TRAVI_ACCIAIO_IMPALCATI");
              nodeInput0.AppendChild(xnode);
              var mywords = line.Split('\t');
              nome = mywords[0].Trim();
              if (nome == "") nome = mywords[1].Trim();
              nome = nome.Replace("TRAVI IN ACCIAIO ALLA QUOTA", "").Trim();
              nome = nome.Replace("m", "").Trim();
              ((XmlElement) xnode).SetAttribute("quota", nome);
              pos = 1;
              line = myFile.ReadLine();
              line = myFile.ReadLine();
              var words = line.Split('\t');
              line = myFile.ReadLine();
              var mymateriale = line.Split('\t');
              parameter = mymateriale[16];
              ((XmlElement) xnode).SetAttribute("UM", parameter);
              pos = 0;
              if (mymateriale[0].Trim() == "") pos = 1;
              words[4 + pos] = "fil_in";
              words[5 + pos] = "fil_fin";
              for (var k = 0; k < words.Length; ++k)
              {
                var parmy = words[k].Trim();
                parmy = parmy.Replace(".", "");
                parmy = parmy.Replace(" ", "_");
                parmy = parmy.Replace("/", "");
                words[k] = parmy;
              }

              line = myFile.ReadLine();
              var wordsctrl = line.Split('\t');
              while (opend)
              {
                nn31 = pos;
                XmlNode xnsj;
                xnsj = myXmlSrc.CreateElement("trave");
                xnode.AppendChild(xnsj);
                for (var k = pos; k < wordsctrl.Length; k++)
                {
                  if (words[k].Trim() != "")
                    ((XmlElement) xnsj).SetAttribute(words[k].Trim(), wordsctrl[k].Trim());
                  if (words[k].ToLower().Contains("sez"))
                  {
                    var isez = 0;
                    try
                    {
                      isez = clFunctionsGen.func_converti_string_to_int(wordsctrl[k]);
                    }
                    catch
                    {
                      ;
                    }
                    if (isez > 1000 && isez < 10000)
                    {
                      if (!ctrl_acciaio.Contains(wordsctrl[k])) ctrl_acciaio = ctrl_acciaio + wordsctrl[k].Trim() + "|";
                      if (!ctrl_legno2.Contains(wordsctrl[k])) ctrl_legno2 = ctrl_legno2 + wordsctrl[k].Trim() + "|";
                    }
                  }
                }
                line = myFile.ReadLine();
                if (line == null) break;
                wordsctrl = line.Split('\t');
                if (wordsctrl == null || wordsctrl.Length < 4) break;
              }
            }
            #endregion



            #region //-- lettura aste 3D-------
            nome = "";
            // Read in every mode. The header is the second row after the heading and the first
            // data row the fourth, and pos comes from the data row. Fixed names overwrite header
            // cells pos to pos+2 (numero, filo_in, filo_fin), pos+5 to pos+7 (nodo_in, nodo_fin,
            // crit_prog) and pos+12 to pos+18 (dx_in through crit_geo). Cells pos+3, pos+4 and
            // pos+8 to pos+11 keep their cleaned header text. A header shorter than pos + 19 cells
            // throws and is reported by the catch below.
            if (line.Contains("DATI ASTE SPAZIALI"))
              try
              {
                fasefile = "aste spaziale";
                if (ctrl)
                  MessageBox.Show(line);
                xnode = myXmlSrc.CreateElement("DATI_ASTE_SPAZIALI");
                nodeInput0.AppendChild(xnode);
                pos = 1;
                line = myFile.ReadLine();
                line = myFile.ReadLine();
                var words2 = line.Split('\t');
                line = myFile.ReadLine();
                line = myFile.ReadLine();
                var ctrlw = line.Split('\t');
                pos = 0;
                if (ctrlw[0].Trim() == "") pos = 1;
                nn31 = pos;
                words2[nn31++] = "numero";
                words2[nn31++] = "filo_in";
                words2[nn31++] = "filo_fin";
                ++nn31;
                ++nn31;
                words2[nn31++] = "nodo_in";
                words2[nn31++] = "nodo_fin";
                words2[nn31++] = "crit_prog";
                ++nn31;
                ++nn31;
                ++nn31;
                ++nn31;
                words2[nn31++] = "dx_in";
                words2[nn31++] = "dy_in";
                words2[nn31++] = "dz_in";
                words2[nn31++] = "dx_fin";
                words2[nn31++] = "dy_fin";
                words2[nn31++] = "dz_fin";
                words2[nn31++] = "crit_geo";

                for (nn31 = 0; nn31 < words2.Length; ++nn31)
                {
                  var parmy = words2[nn31].Trim();
                  parmy = parmy.Replace(".", "");
                  parmy = parmy.Replace(" ", "_");
                  parmy = parmy.Replace("/", "");
                  words2[nn31] = parmy;
                }

                while (opend)
                {
                  nn31 = pos;
                  XmlNode xnsj;
                  xnsj = myXmlSrc.CreateElement("asta");
                  xnode.AppendChild(xnsj);
                  for (nn31 = pos; nn31 < ctrlw.Length; ++nn31)
                  {
                    if (words2[nn31].Trim() != "")
                      ((XmlElement) xnsj).SetAttribute(words2[nn31].Trim(), ctrlw[nn31].Trim());
                    if (words2[nn31].ToLower().Contains("sez") && !words2[nn31].ToLower().Contains("sigla"))
                    {
                      var isez = 0;
                      try
                      {
                        isez = clFunctionsGen.func_converti_string_to_int(ctrlw[nn31].Trim());
                      }
                      catch
                      {
                        ;
                      }
                      // Each section column, whose header contains "sez" but not "sigla", sets
                      // materiale. A number above 200 gives "acciaio" and is added to ctrl_acciaio
                      // and ctrl_legno2; 1 to 200 gives "c.a."; anything else, including a failed
                      // conversion, gives "err". So 150 gives "c.a." and 201 gives "acciaio". With
                      // several such columns the last one decides.
                      parameter = "err";
                      if (isez > 200)
                      {
                        if (!ctrl_acciaio.Contains(ctrlw[nn31].Trim()))
                        {
                          ctrl_acciaio = ctrl_acciaio + ctrlw[nn31].Trim() + "|";
                          ctrl_legno2 = ctrl_legno2 + ctrlw[nn31].Trim() + "|";
                        }

                        parameter = "acciaio";
                      }

                      if (isez > 0 && isez < 201) parameter = "c.a.";
                      ((XmlElement) xnsj).SetAttribute("materiale", parameter);
                    }
                  }
                  line = myFile.ReadLine();
                  if (ctrlw == null || line == null) break;
                  ctrlw = line.Split('\t');
                  if (ctrlw.Length < 4) break;
                }
              }
              catch (Exception ex)
              {
                MessageBox.Show("Errore in fase di lettura dei dati di input : \n ASTE 3D" + "\n\n" + ex.Message);
              }

            if (line == null) break;

            #endregion

            #region aste spaziale carichi 3D
            nome = "";
            // Read in every mode, and each occurrence adds its own CARICHI_ASTE_SPAZIALI element.
            // The next line, with tabs removed, is split on ":". The first word after the first
            // colon becomes condizione_carico and the whole text after the second colon becomes
            // aliquota_sismica, stored untrimmed, so "A: 3 x: 0,3" gives "3" and " 0,3". A line
            // with fewer than two colons throws into the outer catch.
            if (line.Contains("CARICHI DISTRIBUITI ASTE"))
            {
              fasefile = "carichi distribuiti aste";
              if (ctrl) MessageBox.Show(line);
              xnode = myXmlSrc.CreateElement("CARICHI_ASTE_SPAZIALI");
              nodeInput0.AppendChild(xnode);
              pos = 1;
              line = myFile.ReadLine();
              var ctrltxt = line.Replace("\t", "").Trim();
              var mywords = ctrltxt.Split(':');
              var cond_carico = mywords[1].Trim().Split(' ')[0];
              var aliquota_sism = mywords[2];
              ((XmlElement)xnode).SetAttribute("condizione_carico", cond_carico);
              ((XmlElement)xnode).SetAttribute("aliquota_sismica", aliquota_sism);

              line = myFile.ReadLine();
              line = myFile.ReadLine();
              var words2 = line.Split('\t');
              line = myFile.ReadLine();
              var ctrlw = line.Split('\t');
              // The header is the second row after the load line and the units row the third,
              // giving UM from cell 4 and pos. Header cells pos to pos+9 are renamed asta,
              // riferimento, the six Qx/Qy/Qz start and end values, Mt and Pretens.
              var myPar = ctrlw[4].Trim();
              ((XmlElement)xnode).SetAttribute("UM", myPar);
              pos = 0;
              if (ctrlw[0].Trim() == "") pos = 1;
              nn31 = pos;
              words2[nn31++] = "asta";
              words2[nn31++] = "riferimento";
              words2[nn31++] = "Qx_in";
              words2[nn31++] = "Qy_in";
              words2[nn31++] = "Qz_in";
              words2[nn31++] = "Qx_fin";
              words2[nn31++] = "Qy_fin";
              words2[nn31++] = "Qz_fin";
              words2[nn31++] = "Mt";
              words2[nn31++] = "Pretens";

              for (nn31 = 0; nn31 < words2.Length; ++nn31)
              {
                var parmy = words2[nn31].Trim();
                parmy = parmy.Replace(".", "");
                parmy = parmy.Replace(" ", "_");
                parmy = parmy.Replace("/", "");
                words2[nn31] = parmy;
              }
              line = myFile.ReadLine();
              if (line == null) break;
              ctrlw = line.Split('\t');
              // An empty table here ends the whole scan, since this break is outside any inner
              // loop.
              if (ctrlw.Length < 4) break;
              while (opend)
              {
                nn31 = pos;
                XmlNode xnsj;
                xnsj = myXmlSrc.CreateElement("asta");
                xnode.AppendChild(xnsj);
                for (nn31 = pos; nn31 < ctrlw.Length; ++nn31)
                  if (words2[nn31].Trim() != "")
                    ((XmlElement) xnsj).SetAttribute(words2[nn31].Trim(), ctrlw[nn31].Trim());
                line = myFile.ReadLine();
                if (line == null) break;
                ctrlw = line.Split('\t');
                if (ctrlw.Length < 4) break;
              }

              if (line == null) break;
            }
            #endregion

            nome = "";


            #region //-- lettura setti impalcati-------

            // Walls only, not the "FORI" table that shares the heading text. quota is the heading
            // cell without "SETTI ALLA QUOTA ". piano_num is copied from the QUOTE_PIANI level
            // whose h converts to the same number as the quota with "m" and spaces removed, so a
            // quota "3 m" is compared as "3". With several matches the last wins, and without a
            // QUOTE_PIANI node read earlier no piano_num is set.
            if (line.Contains("SETTI ALLA QUOTA") && !line.Contains("FORI") && mode != "spaziale")
            {
              fasefile = "setti";
              if (ctrl)
                MessageBox.Show(line);
              xnode = myXmlSrc.CreateElement("SETTI_IMPALCATI");
              nodeInput0.AppendChild(xnode);
              var mywords = line.Split('\t');
              nome = mywords[0].Trim();
              if (nome == "") nome = mywords[1].Trim();
              nome = nome.Replace("SETTI ALLA QUOTA ", "").Trim();
              ((XmlElement) xnode).SetAttribute("quota", nome);
              var xqp = nodeInput0.SelectSingleNode("QUOTE_PIANI");
              if (xqp != null)
                foreach (XmlNode xnj in xqp)
                  if (xnj.Attributes.GetNamedItem("h") != null && xnj.Attributes.GetNamedItem("numero") != null)
                    if (clFunctionsGen.func_converti_string_to_db(nome.Replace("m", "").Replace(" ", "")) ==
                        clFunctionsGen.func_converti_string_to_db(xnj.Attributes.GetNamedItem("h").Value))
                      ((XmlElement) xnode).SetAttribute("piano_num", xnj.Attributes.GetNamedItem("numero").Value);
              pos = 1;
              line = myFile.ReadLine();
              line = myFile.ReadLine();
              var words2 = line.Split('\t');
              line = myFile.ReadLine();
              var ctrlw = line.Split('\t');
              // The units row, third after the heading, gives UM from cell 10 and pos. Header
              // cells pos, pos+3 and pos+4 become numero, fil_in and fil_fin. A header cell "Mat"
              // and the two after it become Mat_rinf_mur, Mat_rinf_mur_In and Mat_rinf_mur_Fin, so
              // "Mat" must have two cells after it.
              var myPar = ctrlw[10];
              ((XmlElement) xnode).SetAttribute("UM", myPar);
              pos = 0;
              if (ctrlw[0].Trim() == "") pos = 1;
              words2[pos] = "numero";
              words2[3 + pos] = "fil_in";
              words2[4 + pos] = "fil_fin";
              for (var k = 0; k < words2.Length; ++k)
              {
                if (words2[k].Trim() == "Mat")
                {
                  words2[k] = "Mat_rinf_mur";
                  words2[k + 1] = "Mat_rinf_mur_In";
                  words2[k + 2] = "Mat_rinf_mur_Fin";
                }

                var parmy = words2[k].Trim();
                parmy = parmy.Replace(".", "");
                parmy = parmy.Replace(" ", "_");
                parmy = parmy.Replace("/", "");
                words2[k] = parmy;
              }

              line = myFile.ReadLine();
              var wordsctrl = line.Split('\t');
              while (opend)
              {
                nn31 = pos;
                XmlNode xnsj;
                xnsj = myXmlSrc.CreateElement("setto");
                xnode.AppendChild(xnsj);
                for (var k = pos; k < wordsctrl.Length; k++)
                  if (words2[k].Trim() != "")
                    ((XmlElement) xnsj).SetAttribute(words2[k].Trim(), wordsctrl[k].Trim());
                // The cell after the wall number in each row is added to ctrl_collegati unless the
                // string already contains it.
                var linecoll = wordsctrl[pos + 1].Trim();
                if (!ctrl_collegati.Contains(linecoll))
                  ctrl_collegati = ctrl_collegati + linecoll + "|";

                line = myFile.ReadLine();
                if (wordsctrl == null) break;
                wordsctrl = line.Split('\t');
                if (wordsctrl == null || wordsctrl.Length < 4) break;
              }

              if (line == null) break;
            }
            #endregion

            #region //-- lettura fori setti impalcati-------

            if (line.Contains("SETTI ALLA QUOTA") && line.Contains("FORI") && mode != "spaziale")
            {
              if (ctrl)
                MessageBox.Show(line);
              xnode = myXmlSrc.CreateElement("FORI_SETTI_IMPALCATI");
              nodeInput0.AppendChild(xnode);
              var mywords = line.Split('\t');
              nome = mywords[0].Trim();
              if (nome == "") nome = mywords[1].Trim();
              nome = nome.Replace("FORI SETTI ALLA QUOTA ", "").Trim();
              ((XmlElement) xnode).SetAttribute("quota", nome);
              // quota is the heading cell without "FORI SETTI ALLA QUOTA ", and piano_num is found
              // as for the walls. The header is the row after the heading, the units row the next
              // one with UM from cell 3, and the data rows are then read inside the loop.
              var xqp = nodeInput0.SelectSingleNode("QUOTE_PIANI");
              if (xqp != null)
                foreach (XmlNode xnj in xqp)
                  if (xnj.Attributes.GetNamedItem("h") != null && xnj.Attributes.GetNamedItem("numero") != null)
                    if (clFunctionsGen.func_converti_string_to_db(nome.Replace("m", "").Replace(" ", "")) ==
                        clFunctionsGen.func_converti_string_to_db(xnj.Attributes.GetNamedItem("h").Value))
                      ((XmlElement) xnode).SetAttribute("piano_num", xnj.Attributes.GetNamedItem("numero").Value);
              pos = 1;
              line = myFile.ReadLine();
              var words2 = line.Split('\t');
              line = myFile.ReadLine();
              var words = line.Split('\t');
              parameter = words[3].Trim();
              ((XmlElement) xnode).SetAttribute("UM", parameter);
              var linecoll = "";
              pos = -1;
              while (opend)
              {
                nn31 = pos;
                line = myFile.ReadLine();
                if (line == null) break;
                if (line.Trim() == "\t \t") continue;
                // A line with a single cell ends the table, lines with fewer than ten cells are
                // skipped, and the first accepted row fixes pos. Each accepted row adds a
                // foro_setto from cells pos to pos+6. An empty wall cell repeats the previous
                // row's setto_num, so rows "5" then "" both store setto_num "5".
                var wordsctrl = line.Split('\t');
                if (wordsctrl.Length == 1) break;
                if (wordsctrl.Length < 3 || wordsctrl.Length < 10) continue;
                if (pos == -1)
                {
                  if (wordsctrl[0].Trim() == "")
                    pos = 1;
                  else
                    pos = 0;
                }

                var xnsj = myXmlSrc.CreateElement("foro_setto");
                xnode.AppendChild(xnsj);
                var col = pos;
                if (wordsctrl[col].Trim() != "")
                  linecoll = wordsctrl[col].Trim();
                ((XmlElement) xnsj).SetAttribute("setto_num", linecoll);
                ++col;
                ((XmlElement) xnsj).SetAttribute("foro_num", wordsctrl[col++].Trim());
                ((XmlElement) xnsj).SetAttribute("b", wordsctrl[col++].Trim());
                ((XmlElement) xnsj).SetAttribute("h", wordsctrl[col++].Trim());
                ((XmlElement) xnsj).SetAttribute("cod", wordsctrl[col++].Trim());
                ((XmlElement) xnsj).SetAttribute("x", wordsctrl[col++].Trim());
                ((XmlElement) xnsj).SetAttribute("y", wordsctrl[col++].Trim());
              }

              if (line == null) break;
            }

            #endregion

            #region //-- lettura mega piastre -------

            nome = "";
            // The heading test includes a trailing space, and "GEOMETRIA PIASTRE", the next
            // region's test, does not occur in this heading. The header row follows the heading
            // directly; its cells pos to pos+5 are renamed numero, tipo_carico, tipo_sez,
            // spessore, Kwinkler and Mat. The units row below it gives UM from the Kwinkler
            // column.
            if (line.Contains("GEOMETRIA MEGA-PIASTRE ") && mode != "spaziale")
            {
              if (ctrl)
                MessageBox.Show(line);
              xnode = myXmlSrc.CreateElement("GEOMETRIA_MEGA_PIASTRE");
              nodeInput0.AppendChild(xnode);
              var mydedges2 = line.Split('\t');
              nome = mydedges2[0].Trim();
              if (nome == "") nome = mydedges2[1].Trim();
              nome = nome.Replace("GEOMETRIA MEGA-PIASTRE ALLA QUOTA", "").Trim();
              nome = nome.Replace("m", "").Trim();
              ((XmlElement) xnode).SetAttribute("quota", nome);
              pos = 1;
              line = myFile.ReadLine();
              var wordsctrl2 = line.Split('\t');
              pos = 0;
              if (wordsctrl2[0].Trim() == "") pos = 1;
              wordsctrl2[pos] = "numero";
              wordsctrl2[pos + 1] = "tipo_carico";
              wordsctrl2[pos + 2] = "tipo_sez";
              wordsctrl2[pos + 3] = "spessore";
              wordsctrl2[pos + 4] = "Kwinkler";
              wordsctrl2[pos + 5] = "Mat";
              for (var k = 0; k < wordsctrl2.Length; ++k)
              {
                var parmy = wordsctrl2[k].Trim();
                parmy = parmy.Replace(".", "");
                parmy = parmy.Replace(" ", "_");
                parmy = parmy.Replace("/", "");
                wordsctrl2[k] = parmy;
              }

              line = myFile.ReadLine();
              var words2 = line.Split('\t');
              parameter = words2[pos + 4];
              ((XmlElement) xnode).SetAttribute("UM", parameter);
              line = myFile.ReadLine();
              var wordsctrl = line.Split('\t');
              pos = 0;
              if (wordsctrl[0].Trim() == "") pos = 1;
              while (opend)
              {
                nn31 = pos;
                if (wordsctrl[pos].Trim() != "")
                {
                  var xnsj = myXmlSrc.CreateElement("megapiastra");
                  xnode.AppendChild(xnsj);
                  for (var k = pos; k < wordsctrl.Length; k++)
                    if (wordsctrl2[k].Trim() != "")
                      ((XmlElement) xnsj).SetAttribute(wordsctrl2[k].Trim(), wordsctrl[k].Trim());
                  nome = "elevazione";
                  // A plate counts as fondazione when its Kwinkler cell, converted by the form's
                  // func_converti_string_to_db, is above 0 or reads exactly "0,0"; otherwise it
                  // counts as elevazione. The key tipo_sez_class_Mat, e.g. "3_fondazione_1", is
                  // added to ctrl_fond unless already contained. Rows with an empty first cell add
                  // nothing.
                  if (func_converti_string_to_db(wordsctrl[pos + 4]) > 0 || wordsctrl[pos + 4] == "0,0")
                    nome = "fondazione";
                  var ctrlstr = wordsctrl[pos + 2].Trim() + "_" + nome + "_" + wordsctrl[pos + 5].Trim();
                  if (!ctrl_fond.Contains(ctrlstr))
                    ctrl_fond = ctrl_fond + ctrlstr + "|";
                }
                line = myFile.ReadLine();
                if (words2 == null) break;
                wordsctrl = line.Split('\t');
                if (wordsctrl == null || wordsctrl.Length < 4) break;
              }
              if (line == null) break;
            }
            #endregion

            #region //-- lettura piastre -------

            nome = "";
            // Two header rows are joined into one name per column: header, "_", sub-header, then
            // cleaned, so "Spess." over "cm" gives "Spess_cm". The Kwinkler column keeps its
            // header name alone, and its sub-header becomes the node's UM. pos comes from the
            // first header row and is taken again from the first data row.
            if (line.Contains("GEOMETRIA PIASTRE") && mode != "spaziale")
            {
              if (ctrl)
                MessageBox.Show(line);
              xnode = myXmlSrc.CreateElement("GEOMETRIA_PIASTRE");
              nodeInput0.AppendChild(xnode);
              var mydedges2 = line.Split('\t');
              nome = mydedges2[0].Trim();
              if (nome == "") nome = mydedges2[1].Trim();
              nome = nome.Replace("GEOMETRIA PIASTRE ALLA QUOTA", "").Trim();
              nome = nome.Replace("m", "").Trim();
              ((XmlElement) xnode).SetAttribute("quota", nome);
              pos = 1;
              line = myFile.ReadLine();
              var wordsctrl2 = line.Split('\t');
              pos = 0;
              if (wordsctrl2[0].Trim() == "") pos = 1;
              line = myFile.ReadLine();
              var words2 = line.Split('\t');
              for (var k = 0; k < wordsctrl2.Length; k++)
              {
                if (wordsctrl2[k].Contains("Kwinkl"))
                  ((XmlElement) xnode).SetAttribute("UM", words2[k].Trim());
                else wordsctrl2[k] = wordsctrl2[k].Trim() + "_" + words2[k].Trim();
                var parmy = wordsctrl2[k].Trim();
                parmy = parmy.Replace(".", "");
                parmy = parmy.Replace(" ", "_");
                parmy = parmy.Replace("/", "");
                wordsctrl2[k] = parmy;
              }

              line = myFile.ReadLine();
              var wordsctrl = line.Split('\t');
              pos = 0;
              if (wordsctrl[0].Trim() == "") pos = 1;
              while (opend)
              {
                nn31 = pos;
                var xnsj = myXmlSrc.CreateElement("piastra");
                xnode.AppendChild(xnsj);
                for (var k = pos; k < wordsctrl2.Length; k++)
                {
                  // When a row has more cells than the header, each cell after pos is replaced by
                  // its right neighbour before use, shifting the row one cell left; with pos 1,
                  // cell 2 takes cell 3's text. The shift runs in place from left to right, so
                  // each cell reads a neighbour that has not yet moved.
                  if (wordsctrl.Length > wordsctrl2.Length && k > pos)
                    wordsctrl[k] = wordsctrl[k + 1].Trim();
                  if (wordsctrl2[k].Trim() != "")
                    ((XmlElement) xnsj).SetAttribute(wordsctrl2[k].Trim(), wordsctrl[k].Trim());
                }
                nome = "elevazione";
                // Cell pos+12 above 0 marks a fondazione plate, and the key built from cells
                // pos+10 and pos+13 goes into ctrl_fond as for mega-plates. Each row adds a
                // piastra, whatever its first cell.
                if (func_converti_string_to_db(wordsctrl[pos + 12]) > 0) nome = "fondazione";
                var ctrlstr = wordsctrl[pos + 10].Trim() + "_" + nome + "_" + wordsctrl[pos + 13];
                if (!ctrl_fond.Contains(ctrlstr))
                  ctrl_fond = ctrl_fond + ctrlstr + "|";
                line = myFile.ReadLine();
                if (wordsctrl == null) break;
                wordsctrl = line.Split('\t');
                if (wordsctrl == null || wordsctrl.Length < 4) break;
              }
              if (line == null) break;
            }
            #endregion


            #region //-- lettura shell 3D-------
            nome = "";
            // Read in every mode. The header is the second row after the heading and a sub-header
            // row follows, from which pos is taken. Header cells containing "Filo" or "Nodo3d" get
            // "_" and their sub-header appended; a cell containing "Shell" becomes numero and one
            // containing "Tipo" becomes Mat; then all are cleaned. This header part has no try, so
            // a failure there goes to the outer catch.
            if (line.Contains("DATI SHELL SPAZIALI"))
            {
                fasefile = "shell 3D";
                if (ctrl)
                  MessageBox.Show(line);
                xnode = myXmlSrc.CreateElement("SHELL_SPAZIALI");
                nodeInput0.AppendChild(xnode);
                pos = 1;
                line = myFile.ReadLine();
                line = myFile.ReadLine();
                var words2 = line.Split('\t');
                line = myFile.ReadLine();
                var words4 = line.Split('\t');
                var words3 = line.Split('\t');
                parameter = words3[16];
                pos = 0;
                if (words3[0].Trim() == "") pos = 1;
                words2[pos] = "numero";
                for (nn31 = 0; nn31 < words2.Length; ++nn31)
                {
                    if (words2[nn31].Contains("Filo") || words2[nn31].Contains("Nodo3d"))
                        words2[nn31] = words2[nn31].Trim()+"_"+words3[nn31].Trim();
                    if(words2[nn31].Contains("Shell"))
                        words2[nn31]="numero";
                    if (words2[nn31].Contains("Tipo"))
                        words2[nn31]= "Mat";

                    var parmy = words2[nn31].Trim();
                    parmy = parmy.Replace(".", "");
                    parmy = parmy.Replace(" ", "_");
                    parmy = parmy.Replace("/", "");
                    words2[nn31] = parmy;
                }
                line = myFile.ReadLine();
                var words = line.Split('\t');
                try
                {
                    while (opend)
                    {
                        nn31 = pos;
                        XmlNode xnsj;
                        xnsj = myXmlSrc.CreateElement("shell");
                        xnode.AppendChild(xnsj);
                        for (nn31 = pos; nn31 < words.Length; ++nn31)
                        {
                            var myname = words2[nn31]; 
                            if (!words2[nn31].Trim().Equals(string.Empty))
                            {
                                // A header that is exactly "Nod3d" gets its sub-header appended
                                // here, so a sub-header "1" gives the attribute "Nod3d_1".
                                if (myname == "Nod3d" && words4[nn31].Trim() != "")
                                {
                                    myname += "_" + words4[nn31].Trim();
                                }

                                ((XmlElement)xnsj).SetAttribute(myname.Trim(), words[nn31].Trim());
                            }
                        }

                        var k33 = pos + 15;
                        nome = "elevazione";
                        if (func_converti_string_to_db(words[k33++]) > 0) nome = "fondazione";

                        line = myFile.ReadLine();
                        if (line == null) break;
                        words = line.Split('\t');
                        // The data table ends at a row of fewer than four cells; end of file also
                        // ends the whole scan.
                        if (words.Length < 4) break;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(
                        "Errore nella lettura dei dati di input SHELL. \n " 
                        + ex.Message);

                }
                if (line == null) break;
            }
            #endregion

            #region lettura combinazioni


            //--lettura dati carichi per combinazioni SLU
            nome = "";
            // The SL name comes from the heading cell with "COMBINAZIONI CARICHI" and dots
            // removed, and any name then containing "SLV" becomes exactly "SLV"; so "COMBINAZIONI
            // CARICHI S.L.V. …" gives "SLV".
            if (line.Contains("COMBINAZIONI CARICHI") && mode != "spaziale")
            {
              try
              {
                if (ctrl)
                  MessageBox.Show(line);
                var mycombxml = new clCarico();
                numCombPrec = 0;
                xnode = myXmlSrc.CreateElement("COMBINAZIONI_CARICHI");
                var words = line.Split('\t');
                parameter = words[0];
                if (words[0].Trim() == "") parameter = words[1];
                parameter = parameter.Replace("COMBINAZIONI CARICHI", "").Trim();
                parameter = parameter.Replace("COMBINAZIONI CARICHI", "").Trim();
                parameter = parameter.Replace(".", "");
                if (parameter.Contains("S.L.V") || parameter.Contains("SLV")) parameter = "SLV";
                // When a node with this SL already exists, as when the same heading appears again,
                // the table continues it. numCombPrec takes the stored num_comb so new columns are
                // counted on top of it: 10 stored plus 6 new gives 16. Otherwise a new node with
                // SL is appended.
                if (nodeInput0.SelectSingleNode("COMBINAZIONI_CARICHI[@SL='" + parameter + "']") != null)
                {
                  xnode = nodeInput0.SelectSingleNode("COMBINAZIONI_CARICHI[@SL='" + parameter + "']");
                  parameter = "";
                  if (xnode.Attributes.GetNamedItem("num_comb") != null)
                  {
                    parameter = xnode.Attributes.GetNamedItem("num_comb").Value;
                    numCombPrec = 0;
                    try
                    {
                      if (parameter != "") numCombPrec = clFunctionsGen.func_converti_string_to_int(parameter);
                    }
                    catch
                    {
                      ;
                    }
                  }
                }
                else
                {
                  ((XmlElement) xnode).SetAttribute("SL", parameter);
                  nodeInput0.AppendChild(xnode);
                }
                pos = 1;
                line = myFile.ReadLine();
                var words2 = line.Split('\t');
                var wordsctrl = line.Split('\t');
                pos = 0;
                if (wordsctrl[0].Trim() == "") pos = 1;
                // The first header cell is renamed numero, and each column whose cleaned name
                // starts with a digit gets a "c" prefix, since XML attribute names cannot start
                // with a digit; "12" becomes "c12".
                words2[pos] = "numero";
                var numComb = 0;
                for (var k = 0; k < words2.Length; ++k)
                {
                  var parmy = words2[k].Trim();
                  parmy = parmy.Replace(".", "");
                  parmy = parmy.Replace(" ", "_");
                  parmy = parmy.Replace("/", "");
                  words2[k] = parmy;
                  // A header cell counts as a combination column only if it is non-empty and,
                  // after cleaning, shorter than 3 characters or starting with a digit.
                  // Combination numbers pass this test; label columns such as "numero" do not.
                  if (words2[k].Trim() != "" && (words2[k].Trim().Length < 3 || char.IsDigit(words2[k].Trim()[0]))) ++numComb;
                  if (words2[k].StartsWith("1") || words2[k].StartsWith("2") || words2[k].StartsWith("3") ||
                      words2[k].StartsWith("4") || words2[k].StartsWith("5"))
                    words2[k] = "c" + words2[k];
                  if (words2[k].StartsWith("6") || words2[k].StartsWith("7") || words2[k].StartsWith("8") ||
                      words2[k].StartsWith("9") || words2[k].StartsWith("0"))
                    words2[k] = "c" + words2[k];
                }
                numComb = numComb + numCombPrec;
                ((XmlElement) xnode).SetAttribute("num_comb", numComb.ToString());
                line = myFile.ReadLine();
                var ctrlw = line.Split('\t');
                // nn31 is how many more cells the first data row has than the header. When it is
                // positive, values for columns past index 1 are read one cell further right, and
                // the loop stops nn31 cells earlier. A 13-cell row under a 12-cell header reads
                // column 2 from cell 3 and column 11 from cell 12.
                nn31 = ctrlw.Length - words2.Length;
                nn31 = nn31;
                while (opend)
                {
                  parname = ctrlw[pos].Trim();
                  XmlNode xnsj;
                  // Rows are matched to existing carico elements by their first cell, so a
                  // continued table adds its columns to the loads already stored. The numero
                  // attribute itself is written only when the table is new (numCombPrec 0).
                  xnsj = xnode.SelectSingleNode("carico[" + "@numero='" + parname + "']");
                  if (xnsj == null)
                  {
                    xnsj = myXmlSrc.CreateElement("carico");
                    xnode.AppendChild(xnsj);
                  }
                  for (var k = pos; k < ctrlw.Length - nn31; k++)
                  {
                    parameter = ctrlw[k];
                    if (nn31 > 0 && k > 1) parameter = ctrlw[k + 1];
                    if (words2[k].Trim() != "")
                      if (k > pos || numCombPrec == 0)
                        ((XmlElement) xnsj).SetAttribute(words2[k].Trim(), parameter.Trim());
                  }

                  line = myFile.ReadLine();
                  if (ctrlw == null) break;
                  ctrlw = line.Split('\t');
                  if (ctrlw.Length < 4) break;
                }
              }
              catch (Exception ex)
              {
                MessageBox.Show("Errore in fase di lettura dei dati di input : \n COMBINAZIONI SLU");
              }

              if (line == null) break;
            }

            //--lettura dati carichi per combinazioni SLE
            if (line.Contains("COMBINAZIONI") && !line.Contains("CARICHI") && mode != "spaziale")
            {
              // A heading with "COMBINAZIONI" but not "CARICHI" creates a new COMBINAZIONI_SLE
              // node each time, with SL taken from the heading without "COMBINAZIONI " and dots.
              // Columns are counted only when the cleaned name is shorter than three characters,
              // so a header "100" is not counted here although it gets the "c" prefix. Each row
              // adds a new carico.
              try
              {
                if (ctrl)
                  MessageBox.Show(line);
                xnode = myXmlSrc.CreateElement("COMBINAZIONI_SLE");
                nodeInput0.AppendChild(xnode);
                var words = line.Split('\t');
                parameter = words[0];
                if (words[0].Trim() == "") parameter = words[1];
                parameter = parameter.Replace("COMBINAZIONI ", "").Trim();
                parameter = parameter.Replace("COMBINAZIONI ", "").Trim();
                parameter = parameter.Replace(".", "");
                parname = parameter;
                ((XmlElement) xnode).SetAttribute("SL", parname);
                pos = 1;
                line = myFile.ReadLine();
                var words2 = line.Split('\t');
                var wordsctrl = line.Split('\t');
                pos = 0;
                if (wordsctrl[0].Trim() == "") pos = 1;
                words2[pos] = "numero";
                var numComb = 0;
                for (var k = 0; k < words2.Length; ++k)
                {
                  var parmy = words2[k].Trim();
                  parmy = parmy.Replace(".", "");
                  parmy = parmy.Replace(" ", "_");
                  parmy = parmy.Replace("/", "");
                  words2[k] = parmy;
                  if (words2[k].Trim() != "" && words2[k].Trim().Length < 3) ++numComb;
                  if (words2[k].StartsWith("1") || words2[k].StartsWith("2") || words2[k].StartsWith("3") ||
                      words2[k].StartsWith("4") || words2[k].StartsWith("5"))
                    words2[k] = "c" + words2[k];
                  if (words2[k].StartsWith("6") || words2[k].StartsWith("7") || words2[k].StartsWith("8") ||
                      words2[k].StartsWith("9") || words2[k].StartsWith("0"))
                    words2[k] = "c" + words2[k];
                }
                ((XmlElement) xnode).SetAttribute("num_comb", numComb.ToString());
                line = myFile.ReadLine();
                var ctrlw = line.Split('\t');
                nn31 = ctrlw.Length - words2.Length;
                while (opend)
                {
                  XmlNode xnsj;
                  xnsj = myXmlSrc.CreateElement("carico");
                  xnode.AppendChild(xnsj);
                  for (var k = pos; k < ctrlw.Length - nn31; k++)
                  {
                    parameter = ctrlw[k];
                    if (nn31 > 0 && k > 1) parameter = ctrlw[k + 1];
                    if (words2[k].Trim() != "")
                      ((XmlElement) xnsj).SetAttribute(words2[k].Trim(), parameter.Trim());
                  }

                  line = myFile.ReadLine();
                  if (line == null) break;
                  ctrlw = line.Split('\t');
                  if (ctrlw == null || ctrlw.Length < 4) break;
                }
              }
              catch (Exception ex)
              {
                MessageBox.Show("Errore in fase di lettura dei dati di input : \n COMBINAZIONI SLE");
              }

              if (line == null) break;
            }

            #endregion
            // Advances the scan; a row left by a region and matched by no later region is skipped
            // here.
            line = myFile.ReadLine();
            if (line == null) break;
          }
          // Reached only when the scan ends by end of file or break, without an exception escaping
          // to the catch below.
          ret++;
        }
        catch (Exception ex) {
          // A failure outside the per-section catches ends the method here, before the XML is
          // saved and before the text file is deleted. The message names the last fasefile.
          MessageBox.Show("Errore nella lettura dei dati CDS. \n " + ex.Message + "\n" + fasefile);
          this.Cursor = Cursors.Default;
          return;
        }
        finally
        {
          // The reader is closed both when the scan completes and when the catch returns.
          myFile.Close();
          myFile.Dispose();
        }
        // After a successful pass, ret is non-zero, so the loop ends.
        if (ret != 0) break;
        ret++;
      }

      #region "genera matrici dati combinazioni e cond_carico"
      // Post-processing uses the first COMBINAZIONI_CARICHI node under INPUT; in spatial mode that
      // node comes from the content kept in INPUT.
      xnode = nodeInput0.SelectSingleNode("COMBINAZIONI_CARICHI");
      var ncomb = 0;
      if (xnode != null)
      {
        var xnode2 = nodeRoot0.SelectSingleNode("OUTPUT/DURATA_CARICO_COMBINAZIONI/combinazione");
        if (xnode2 == null && !File.Exists(fileRTFOutput))
        {
          parameter = "Attenzione! non è stato possibile ricavare dalle la durata dei carichi dalle stampe di input.\n";
          parameter += "I valori sono stati assegnati in automatico.\n Procedere con la lettura dei dati di output (Stampa2) ";
          parameter += "per la definizione della durata dei carichi (è necessario aver stampato il tabulati di verifica aste)";
        }

        parameter = "";
        if (xnode.Attributes.GetNamedItem("num_comb") != null)
          parameter = xnode.Attributes.GetNamedItem("num_comb").Value;
        try
        {
          // ncomb is the stored num_comb; if the conversion throws, ncomb stays 0.
          ncomb = clFunctionsGen.func_converti_string_to_int(parameter);
        } catch { }

        parameter = "";
        if (xnode.Attributes.GetNamedItem("SL") != null)
          parameter = xnode.Attributes.GetNamedItem("SL").Value;
        // Only an SLV table is expanded. Matr_Comb_carichi gets one row per carico and ncomb + 1
        // columns: column 0 holds the load name, the rest its combination values. The condition
        // node is created if missing and emptied, and CondizioniCarico is rebuilt from scratch.
        if (parameter.Contains("SLV"))
        {
          Matr_Comb_carichi = new string[xnode.SelectNodes("carico").Count, ncomb + 1];
          var j = 0;
          var k = 0;
          if (xcondizioni == null)
          {
            xcondizioni = myXmlSrc.CreateElement(xCondizioni_name);
            nodeInput0.AppendChild(xcondizioni);
          }

          // RemoveAll clears both children and attributes of the condition node before the
          // conditions are appended again.
          xcondizioni.RemoveAll();
          CondizioniCarico.Clear();
          var mycond = new clCarico();
          foreach (XmlNode xns in xnode.SelectNodes("carico"))
          {
            mycond = new clCarico();
            parameter = "";
            if (xns.Attributes.GetNamedItem("numero") != null)
              parameter = xns.Attributes.GetNamedItem("numero").Value;
            parameter = parameter.ToLower();

            Matr_Comb_carichi[k, 0] = parameter;
            // The lowercased load name sets combinazione_tipo and durata through tests run in
            // order, later matches overwriting earlier ones; durata counts back from L, the length
            // of Arr_durate_carico. "sisma direz.", "corr. tors. dir." and "masse conc." give type
            // 2 and L-1; "vento" type 0 and L-1; "neve" L-3; "var.coperture" L-2. "var.neve
            // q<1000" matches "var.neve" and "neve" (L-3), then "var.nev" with "q<" (L-2), so it
            // ends at L-2. Names matching nothing keep clCarico's own values.
            if (parameter.ToLower().Contains("sisma direz.") ||
                parameter.ToLower().Contains("corr. tors. dir.") ||
                parameter.Contains("masse conc."))
            {
              mycond.combinazione_tipo = 2;
              mycond.durata = mycond.Arr_durate_carico.Length - 1;
            }
            if (parameter.ToLower().Contains("var.vento") ||
                parameter.ToLower().Contains("vento"))
            {
              mycond.combinazione_tipo = 0;
              mycond.durata = mycond.Arr_durate_carico.Length - 1;
            }

            if (parameter.ToLower().Contains("var.neve"))
            {
              mycond.combinazione_tipo = 0;
              mycond.durata = mycond.Arr_durate_carico.Length - 3;
            }
            if (parameter.ToLower().Contains("neve"))
            {
              mycond.combinazione_tipo = 0;
              mycond.durata = mycond.Arr_durate_carico.Length - 3;
            }

            if (parameter.ToLower().Contains("var.coperture"))
            {
              mycond.combinazione_tipo = 0;
              mycond.durata = mycond.Arr_durate_carico.Length - 2;
            }
            if (parameter.ToLower().Contains("var.nev") && parameter.Contains("q<"))
            {
              mycond.combinazione_tipo = 0;
              mycond.durata = mycond.Arr_durate_carico.Length - 2;
            }

            if (parameter.ToLower().Contains("var.nev") && parameter.Contains(">"))
            {
              mycond.combinazione_tipo = 0;
              mycond.durata = mycond.Arr_durate_carico.Length - 3;
            }
            mycond.descrizione = parameter;
            CondizioniCarico.Add(mycond);
            // numero is the condition's 1-based position in CondizioniCarico, assigned after Add.
            mycond.numero = CondizioniCarico.Count;
            var xnsj = myXmlSrc.CreateElement("condizione");
            xcondizioni.AppendChild(xnsj);
            ((XmlElement) xnsj).SetAttribute("numero", mycond.numero.ToString());
            ((XmlElement) xnsj).SetAttribute("descrizione", mycond.descrizione);
            ((XmlElement) xnsj).SetAttribute("durata", mycond.durata.ToString());
            ((XmlElement) xnsj).SetAttribute("combinazione_tipo", mycond.combinazione_tipo.ToString());
            // sisma is "1" only for type-2 conditions.
            parameter = "0";
            if (mycond.combinazione_tipo == 2)
              parameter = "1";
            ((XmlElement) xnsj).SetAttribute("sisma", parameter);
            j = 1;
            // Each attribute whose name starts with "c" fills the next column in attribute order,
            // which covers the "c"-prefixed combination columns. More such attributes than ncomb
            // would index past the array and throw, with no catch in this block.
            foreach (XmlAttribute xat in xns.Attributes)
            {
              if (xat.Name.StartsWith("c"))
                Matr_Comb_carichi[k, j++] = xat.Value;
            }
            ++k;
          }
        }
      }
      xnode = nodeInput0.SelectSingleNode("COMBINAZIONI");
      // Outside spatial mode any COMBINAZIONI node is removed before
      // crea_nodo_combinazioni_carichi_CDS is called with nodeInput0.
      if (xnode != null && mode != "spaziale") xnode.ParentNode.RemoveChild(xnode);
      if (mode != "spaziale") crea_nodo_combinazioni_carichi_CDS(nodeInput0, null);
      try
      {
        // A save failure is only reported; the method goes on to the follow-up calls with the data
        // held in memory.
        myXmlSrc.Save(filenameXml);
      }
      catch (Exception exc) {
        MessageBox.Show("Impossibile salvare il file Output CDS\n" + exc.Message);
      }
      this.Cursor = Cursors.Default;
      // In non-spatial mode genera_combinazioni_calcolo and imposta_form("asta") run after the
      // save; PG1_compila runs in every mode, and saved is cleared.
      if (mode != "spaziale") genera_combinazioni_calcolo();
      if (mode != "spaziale") imposta_form("asta");
      #endregion
      PG1_compila("", "");
      saved = false;

      statuslabel.Text = "lettura dati di input CDS terminata";
      // The text file is opened and closed once more, then deleted; a failed delete is ignored and
      // leaves the file in place.
      using (var fileVDP = new StreamReader(filename))
      {
        fileVDP.Close();
        fileVDP.Dispose();
      }
      try {File.Delete(filename); } catch { ; }
    }

  }
}
