/*
 * Imports one table from a semicolon-separated SAP 2000 text export into the form's XML data file,
 * replacing or updating the matching part of that file. The first non-blank line is the table
 * title and the next line is its column header; together they choose one of eight table kinds, and
 * the line after that supplies the unit labels used to scale lengths, forces and moments. Only one
 * table is read per call, so a full model needs one call per exported table, and each call adds to
 * the same XML file on disk. Sections, materials, joints, load cases, combinations and member
 * forces replace their earlier content, while member connectivity and section assignments merge
 * into existing member nodes. The returned list holds messages only when the data file cannot be
 * created or the export cannot be found or opened.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Xml;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data.OleDb;

namespace ixraVel
  {
#pragma warning disable 0219

  public partial class frmImportCDS : System.Windows.Forms.Form
    {
      /// <summary>
      /// A message is added to the returned list only when the XML file cannot be created, the
      /// export is missing at the second check, or the export cannot be opened. A missing export at
      /// the first check, an unrecognised table and a completed import all return an empty list.
      /// </summary>
      List<String> file_carica_dati_SAP_2000_csv(String filecsv, String modo)
      {
        List<string> liSAP_COMBI_SCALA = new List<string>();

        XmlDocument xdoc = new XmlDocument();
        // The status bar is shown before any checks, so it stays visible even when the method
        // returns early.
        statusStrip1.Visible = true;
        // A missing export returns an empty list with no message, unlike the later check on the
        // same path.
        if (!File.Exists(filecsv))
          return liSAP_COMBI_SCALA;

        String line;
        String[] intesta;
        String tipo, rowfilter;
        String xfile = filecsv;
        XmlNode xroot, xor, xorig, xnodo;
        String xtext;
        String text;
        String xcaso;
        String fileXmlSwGen = fileXmlSwGen_temp;
        // When the working XML file does not exist yet, crea_xmlDatiCDS is asked to produce it.
        // Existence is then checked again, because the import cannot go on without a file to load.
        if (!File.Exists(fileXmlSwGen))
          crea_xmlDatiCDS();
        if (!File.Exists(fileXmlSwGen))
          {
            liSAP_COMBI_SCALA.Add("Impossibile creare il file di dati SAP 2000 ");
            return liSAP_COMBI_SCALA;
          }

        // Load throws if the file is not well-formed XML, and this call is outside every try
        // block, so such an exception leaves the method.
        xdoc.Load(fileXmlSwGen);
        // A missing ROOT element is created, and the sw attribute set just after marks the file as
        // holding SAP 2000 data.
        XmlNode rootxml = xdoc.SelectSingleNode("ROOT");
        if (rootxml == null)
          { rootxml = xdoc.CreateElement("ROOT"); xdoc.AppendChild(rootxml); }
        ((XmlElement)rootxml).SetAttribute("sw", "sap2000");
        text = "";
        int i = 0;
        int j;

        // Reazioni_Vincolari_Max is recreated as an empty 8 by 3 array and Reazione_Vincolare_Max
        // as a new clCarico on each call. This happens before the table kind is known, so any
        // import discards their earlier values.
        Reazioni_Vincolari_Max = new String[8, 3];
        Reazione_Vincolare_Max = new clCarico();
        double x1 = 0;
        double fCorrM = 0;
        Cursor = Cursors.Default;


        // CombinazioniCarichi is emptied in place, while the other two lists are replaced by new
        // instances. Code holding a reference to the old CombinazioniCarichi object therefore sees
        // it empty.
        CombinazioniCarichi.Clear();
        CondizioniCarico = new List<clCarico>();
        ListCoeffCombinazioni = new List<clCombinazioneCarico>();

        // Each container is looked up under ROOT and created if absent, so every branch below can
        // write into it without null checks. CARATTERISTICHE_ASTE_COMBINAZIONE is nested one level
        // deeper, inside CARATTERISTICHE_COMBINATE_ASTE.
        XmlNode SottoSettori_xml = rootxml.SelectSingleNode("NODI3D");
        if (SottoSettori_xml == null)
          { SottoSettori_xml = xdoc.CreateElement("NODI3D"); rootxml.AppendChild(SottoSettori_xml); }

        XmlNode MagazzinoPezzi_xml = rootxml.SelectSingleNode("ASTE");
        if (MagazzinoPezzi_xml == null)
          { MagazzinoPezzi_xml = xdoc.CreateElement("ASTE"); rootxml.AppendChild(MagazzinoPezzi_xml); }

        XmlNode ArchivioSezioni_xml = rootxml.SelectSingleNode("ARCHIVIO_SEZIONI");
        if (ArchivioSezioni_xml == null)
          { ArchivioSezioni_xml = xdoc.CreateElement("ARCHIVIO_SEZIONI"); rootxml.AppendChild(ArchivioSezioni_xml); }

        XmlNode ArchivioMateriali_xml = rootxml.SelectSingleNode("ARCHIVIO_MATERIALI");
        if (ArchivioMateriali_xml == null)
          { ArchivioMateriali_xml = xdoc.CreateElement("ARCHIVIO_MATERIALI"); rootxml.AppendChild(ArchivioMateriali_xml); }

        XmlNode ArchivioCondizioni_xml = rootxml.SelectSingleNode(xCondizioni_name);
        if (ArchivioCondizioni_xml == null)
          { ArchivioCondizioni_xml = xdoc.CreateElement(xCondizioni_name); rootxml.AppendChild(ArchivioCondizioni_xml); }

        XmlNode ArchivioCombinazioni_xml = rootxml.SelectSingleNode(xCombinazioni_name);
        if (ArchivioCombinazioni_xml == null)
          { ArchivioCombinazioni_xml = xdoc.CreateElement(xCombinazioni_name); rootxml.AppendChild(ArchivioCombinazioni_xml); }

        XmlNode Lista_xml = rootxml.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
        if (Lista_xml == null)
          { Lista_xml = xdoc.CreateElement("CARATTERISTICHE_COMBINATE_ASTE"); rootxml.AppendChild(Lista_xml); }

        XmlNode Aste_xml = Lista_xml.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE");
        if (Aste_xml == null)
          { Aste_xml = xdoc.CreateElement("CARATTERISTICHE_ASTE_COMBINAZIONE"); Lista_xml.AppendChild(Aste_xml); }

        // The export path is checked again after the containers are built; failing here adds a
        // message, while the first check returned silently.
        if (!File.Exists(xfile))
          {
            liSAP_COMBI_SCALA.Add("Impossibile leggere il file di dati SAP 2000");
            return liSAP_COMBI_SCALA;
          }

        System.IO.StreamReader file = new System.IO.StreamReader(xfile);
        file.Close();
        file.Dispose();

        // Opening is wrapped so that an unreadable or locked file gives a message box and an error
        // entry instead of an exception. bi stays true only when the constructor threw.
        bool bi;
        bi = true;
        try
          {
            file = new System.IO.StreamReader(xfile); bi = false;
          }
        catch (Exception ex)
          {
            MessageBox.Show("impossibile aprire il file di testo per dati SAP 2000. \n" + ex.Message);
          }
        if (bi)
          {
            liSAP_COMBI_SCALA.Add("Impossibile aprire il file di dati SAP 2000 ");
            return liSAP_COMBI_SCALA;
          }

        line = ""; String xtipo; String UM, UM_orig;
        String[] xx;
        try
          {
            // Leading blank lines are skipped, and a file holding only blank lines returns an
            // empty list.
            while (line.Trim() == "")
              {
                line = file.ReadLine();
                if (line == null)
                  return liSAP_COMBI_SCALA;
              }

            // The title line is split on semicolons and only its first cell is tested. The header
            // line is kept whole and matched with Contains, so extra columns after the expected
            // ones still match.
            String[] vi = line.Split(';'); line = file.ReadLine();
            if (line == null) { return liSAP_COMBI_SCALA; }
            intesta = vi;
            text = line;
            rowfilter = "";
            xroot = null;
            xorig = null;
            xnodo = null;
            xtipo = "";
            tipo = "";
            // A table kind is chosen only when both the title and the header match; a known title
            // with a different header leaves tipo empty.
            if (intesta[0].Contains("Frame Section Properties") || intesta[0].Contains("Frame Props 01"))
              {
                if (text.Contains("SectionName;Material;Shape;t3;t2"))
                  { tipo = "archivio_sezioni"; }
              }
            if (intesta[0].Contains("Objects And Elements - Joints"))
              {
                if (text.Contains("JointElem;JointObject;GlobalX;GlobalY;GlobalZ"))
                { tipo = "nodi3D"; }
              }

            if (intesta[0].Contains("Objects And Elements - Frames"))
              {
                if (text.Contains("FrameElem;FrameObject;ElemJtI;ElemJtJ"))
                { tipo = "aste_nodi"; }
              }
             if (intesta[0].Contains("Frame Section Assignments"))
              {
                if (text.Contains("Frame;SectionType;AutoSelect;AnalSect;DesignSect;MatProp"))
                { tipo = "aste_sezioni"; }
              }
            if (intesta[0].Contains("Combination Definitions"))
              {
                if (text.Contains("ComboName;ComboType;AutoDesign;CaseType;CaseName;ScaleFactor;SteelDesign;ConcDesign;AlumDesign;ColdDesign;GUID;Notes"))
                { tipo = "combinazioni"; }
              }
            if (intesta[0].Contains("Load Case Definitions"))
              {
                if (text.Contains("Case;Type;InitialCond;ModalCase;BaseCase;MassSource;DesTypeOpt;DesignType;DesActOpt;DesignAct;AutoType;RunCase;CaseStatus;GUID;Notes"))
                { tipo = "condizioni"; }
              }

            // The two force layouts differ only by the StepNum column. A header containing
            // StepType;StepNum;P cannot contain StepType;P, so at most one of the two matches, and
            // their force columns start at index 6 and 5 respectively.
            if (intesta[0].Contains("Element Forces - Frames"))
              {
                if (text.Contains("Frame;Station;OutputCase;CaseType;StepType;StepNum;P;V2;V3;T;M2;M3;FrameElem;ElemStation"))
                  { tipo = "sollecitazioni"; }
              }
            if (intesta[0].Contains("Element Forces - Frames"))
              {
                if (text.Contains("Frame;Station;OutputCase;CaseType;StepType;P;V2;V3;T;M2;M3;FrameElem;ElemStation"))
                  { tipo = "sollecitazioni2"; }
              }

            // An unrecognised table returns here, before the save at the end, so the sw attribute
            // and any containers created above are not written to disk.
            if (tipo == "")
              return liSAP_COMBI_SCALA;

            // The third line is split into vt and used as the unit row. Each branch reads unit
            // labels from fixed cells of it, and refuses to import when it has fewer cells than
            // that table needs.
            line = file.ReadLine();
            if (line == null)
              return liSAP_COMBI_SCALA;
            String[] vt = line.Split(';');
            if (vt.Length < 2)
              return liSAP_COMBI_SCALA;

            fCorrM = 0;
            // Every branch ends with break, so the body runs once and exactly one table is
            // imported. Each branch reads data rows until end of file, a row with too few cells,
            // or, where checked, a row with a blank first cell.
            while (line != null)
              {
                if (tipo == "archivio_sezioni")
                  {
                    if (vt.Length < 5)
                      break;

                    // Section sizes are stored in millimetres. The default factor of 1000 assumes
                    // metres in unit cell 3, cm gives 10 and mm gives 1, so 0.3 under m and 30
                    // under cm both become 300.
                    UM_orig = "mm";
                    fCorrM = 1000;
                    xtext = vt[3].Trim();
                    if (xtext == "cm")
                      fCorrM = 10;
                    if (xtext == "mm")
                      fCorrM = 1;

                    // XmlNode.RemoveAll drops attributes as well as children, so sections and
                    // materials from any earlier import are discarded before reading.
                    ArchivioSezioni_xml.RemoveAll();
                    ArchivioMateriali_xml.RemoveAll();
                    while (true)
                      {
                        line = file.ReadLine();
                        if (line == null)
                          break;
                        xx = line.Split(';');
                        if (xx[0].Trim() == "" || xx.Length < 5)
                          break;
                        try
                          {
                            // The section is appended before its attributes are set, so its numero
                            // is its 1-based position. If a later step throws, the empty catch
                            // keeps the node with only the attributes set so far.
                            xor = xdoc.CreateElement("sezione");
                            ArchivioSezioni_xml.AppendChild(xor);
                            i = ArchivioSezioni_xml.ChildNodes.Count;
                            text = i.ToString();
                            ((XmlElement)xor).SetAttribute("numero", text);
                            xtext = xx[0].Trim();
                            ((XmlElement)xor).SetAttribute("descrizione", xtext);
                            // Only shapes whose name contains rectang get a type; any other shape
                            // is stored with an empty tipo.
                            String xtipo2 = "";
                            xtext = xx[2].Trim();
                            if (xtext.ToLower().Contains("rectang"))
                              { xtipo2 = "rettangolare"; }
                            ((XmlElement)xor).SetAttribute("tipo", xtipo2);
                            xtext = xx[1].Trim();
                            ((XmlElement)xor).SetAttribute("mat", xtext);
                            // Materials are deduplicated by description through an XPath lookup,
                            // and each new one is numbered by its position. A material name
                            // containing an apostrophe makes the expression invalid, and the
                            // exception ends work on that row.
                            xnodo = ArchivioMateriali_xml.SelectSingleNode("*[@descrizione='" + xtext + "']");
                            if (xnodo == null)
                              {
                                xnodo = xdoc.CreateElement("materiale");
                                ArchivioMateriali_xml.AppendChild(xnodo);
                                ((XmlElement)xnodo).SetAttribute("numero", ArchivioMateriali_xml.ChildNodes.Count.ToString());
                                ((XmlElement)xnodo).SetAttribute("descrizione", xtext);
                              }
                            // Column 3 (t3) becomes h and column 4 (t2) becomes b, both scaled by
                            // the same factor.
                            xtext = xx[3].Trim();
                            x1 = clFunctionsGen.func_converti_string_to_db(xtext);
                            x1 = fCorrM * x1;
                            ((XmlElement)xor).SetAttribute("h", x1.ToString());
                            xtext = xx[4].Trim();
                            x1 = clFunctionsGen.func_converti_string_to_db(xtext);
                            x1 = fCorrM * x1;
                            ((XmlElement)xor).SetAttribute("b", x1.ToString());


                          }
                        catch { }
                      }
                    break;

                  }
                if (tipo == "aste_nodi")
                  {
                    if (vt.Length < 4)
                      break;

                    String xcopri_posa = "";
                    while (true)
                      {
                        line = file.ReadLine();
                        if (line == null)
                          break;
                        xx = line.Split(';');
                        if (xx.Length < 4)
                          break;

                        try
                          {
                            // Column 1 is the frame object and names the asta node; column 0 is
                            // the element label.
                            xcopri_posa = xx[1].Trim();
                            rowfilter = "asta[@numero='" + xcopri_posa.Replace(";", "") + "']";
                            xroot = MagazzinoPezzi_xml.SelectSingleNode(rowfilter);
                            // This branch does not clear ASTE, so nodes already created by the
                            // section-assignment table are found and updated rather than
                            // duplicated.
                            if (xroot == null)
                              {
                                xroot = xdoc.CreateElement("asta");
                                MagazzinoPezzi_xml.AppendChild(xroot);
                                ((XmlElement)xroot).SetAttribute("numero", xcopri_posa);
                              }
                            // The object name and hyphens are removed from the element label, and
                            // only a remainder of exactly 1 sets the start node, while every row
                            // overwrites Nodo_fin. For object 12 with rows 12-1 (I=5, J=20) then
                            // 12-2 (I=20, J=7), this leaves Nodo_in=5 and Nodo_fin=7. A label with
                            // nothing left, such as 12 alone, sets only Nodo_fin.
                            xtext = xx[0].Replace(xcopri_posa, "").Replace("-", "").Trim();
                            if (xtext == "1")
                              ((XmlElement)xroot).SetAttribute("Nodo_in", xx[2].Trim());
                            ((XmlElement)xroot).SetAttribute("Nodo_fin", xx[3].Trim());

                          }
                        catch { }
                      }
                    break;
                  }
                if (tipo == "aste_sezioni")
                  {
                    if (vt.Length < 6)
                      break;
                    String xcopri_posa = "";
                    while (true)
                      {
                        line = file.ReadLine();
                        if (line == null)
                          break;
                        xx = line.Split(';');
                        if (xx.Length < 6)
                          break;

                        try
                          {
                            // Rows are matched to asta nodes by the frame name in column 0, and
                            // missing nodes are created, so this table and the connectivity table
                            // can be imported in either order.
                            xcopri_posa = xx[0].Trim();
                            rowfilter = "asta[@numero='" + xcopri_posa.Replace(";", "") + "']";
                            xroot = MagazzinoPezzi_xml.SelectSingleNode(rowfilter);
                            if (xroot == null)
                              {
                                xroot = xdoc.CreateElement("asta");
                                MagazzinoPezzi_xml.AppendChild(xroot);
                                ((XmlElement)xroot).SetAttribute("numero", xcopri_posa);
                              }
                            // Section types starting with rectan are renamed rettangolare, the
                            // same label the section archive uses. Column 3 (AnalSect) is stored
                            // as sezione, the same text the section archive stores as descrizione.
                            xtext = xx[1].Trim();
                            if (xtext.ToLower().StartsWith("rectan"))
                                xtext="rettangolare";
                            ((XmlElement)xroot).SetAttribute("tiposez", xtext);
                            xtext = xx[3].Trim();
                            ((XmlElement)xroot).SetAttribute("sezione", xtext);

                          }
                        catch { }
                      }
                    break;
                  }
                if (tipo == "nodi3D")
                  {
                    if (vt.Length < 5)
                      break;

                    // Joint coordinates are stored in metres. A unit cell of m, or anything
                    // unrecognised, keeps factor 1, cm gives 0.01 and mm gives 0.001, so GlobalX
                    // 2500 under mm becomes X=2.5.
                    UM_orig = "m";
                    fCorrM = 1;
                    xtext = vt[3].Trim();
                    if (xtext == "cm")
                      fCorrM = .01;
                    if (xtext == "mm")
                      fCorrM = .001;

                    // RemoveAll also strips attributes, so UM is written back after clearing.
                    SottoSettori_xml.RemoveAll();
                    ((XmlElement)SottoSettori_xml).SetAttribute("UM", "m");
                    while (true)
                      {
                        line = file.ReadLine();
                        if (line == null)
                          break;
                        xx = line.Split(';');
                        if (xx[0].Trim() == "" || xx.Length < 5)
                          break;
                        try
                          {
                            xnodo = xdoc.CreateElement("nodo");
                            SottoSettori_xml.AppendChild(xnodo);
                            // The joint label in column 0 becomes numero as text; coordinates come
                            // from columns 2 to 4.
                            xtext = xx[0].Trim();
                            ((XmlElement)xnodo).SetAttribute("numero", xtext);

                            xtext = xx[2].Trim();
                            x1 = clFunctionsGen.func_converti_string_to_db(xtext);
                            x1 = fCorrM * x1;
                            ((XmlElement)xnodo).SetAttribute("X", x1.ToString());
                            xtext = xx[3].Trim();
                            x1 = clFunctionsGen.func_converti_string_to_db(xtext);
                            x1 = fCorrM * x1;
                            ((XmlElement)xnodo).SetAttribute("Y", x1.ToString());
                            xtext = xx[4].Trim();
                            x1 = clFunctionsGen.func_converti_string_to_db(xtext);
                            x1 = fCorrM * x1;
                            ((XmlElement)xnodo).SetAttribute("Z", x1.ToString());

                          }
                        catch { }

                      }
                    break;
                  }
                if (tipo == "condizioni")
                  {
                    // Conditions are cleared before the unit-row length check, so a short unit row
                    // still empties the archive even though nothing is read.
                    ArchivioCondizioni_xml.RemoveAll();

                    if (vt.Length < 13)
                      break;
                    while (true)
                      {
                        line = file.ReadLine();
                        if (line == null)
                          break;
                        xx = line.Split(';');
                        if (xx[0].Trim() == "" || xx.Length < 13)
                          break;
                        try
                          {
                            xnodo = xdoc.CreateElement("condizione");
                            ArchivioCondizioni_xml.AppendChild(xnodo);
                            // numero is the 1-based position, while descrizione and nome_breve
                            // both take the case name.
                            i = ArchivioCondizioni_xml.ChildNodes.Count;
                            xtext = i.ToString();
                            ((XmlElement)xnodo).SetAttribute("numero", xtext);
                            xtext = xx[0].Trim();
                            ((XmlElement)xnodo).SetAttribute("descrizione", xtext);
                            ((XmlElement)xnodo).SetAttribute("nome_breve", xtext);
                            // Column 7 is the DesignType cell of this header and column 1 is the
                            // case Type. The tests run in order and a later match wins: snow sets
                            // durata 2, wind sets 4, and a quake design type or a
                            // response-spectrum case type sets durata 4 with sisma 1. A case
                            // matching none keeps durata 0 and sisma 0.
                            xtext = xx[7].Trim();
                            xtipo = xx[1];
                            String xdurata = "0";
                            String xsisma = "0";
                            if (xtext.ToLower().Contains("snow"))
                              { xdurata = "2"; }
                            if (xtext.ToLower().Contains("wind"))
                              { xdurata = "4"; }
                            if (xtext.ToLower().Contains("quake") || xtipo.ToLower().Contains("respspec"))
                              { xdurata = "4"; xsisma = "1"; }
                            ((XmlElement)xnodo).SetAttribute("durata", xdurata);
                            ((XmlElement)xnodo).SetAttribute("sisma", xsisma);

                            // Seismic cases get combinazione_tipo 2 and all others get 0; every
                            // imported condition is marked active.
                            String ctipo = "0";
                            if (xsisma == "1")
                              { ctipo = "2"; }
                            ((XmlElement)xnodo).SetAttribute("combinazione_tipo", ctipo);

                            ((XmlElement)xnodo).SetAttribute("attiva", "1");


                          }
                        catch { }

                      }
                    break;

                  }
                if (tipo == "combinazioni")
                  {
                    ArchivioCombinazioni_xml.RemoveAll();

                    if (vt.Length < 12)
                      break;

                    // Rows are first collected into xli so that the second pass can group them.
                    // Collection stops at the first row with a blank name or fewer than 12 cells.
                    List<String[]> xli = new List<string[]>();
                    while (true)
                      {
                        line = file.ReadLine();
                        if (line == null)
                          break;
                        xx = line.Split(';');
                        if (xx[0].Trim() == "" || xx.Length < 12)
                          break;

                        xli.Add(xx);
                        xtext = xx[4].Trim();

                      }
                    for (i = 0; i < xli.Count; i++)
                      {
                        try
                          {
                            xx = xli[i] as String[];
                            // Rows whose type is envelope, in any letter case, are skipped.
                            if (xx[1].ToLower() == "envelope")
                              continue;

                            UM = xx[0].Trim();
                            // A row with a non-empty type starts a new combinazione, numbered by
                            // position and described by its name. A row with an empty type adds to
                            // the previous one, and the count test makes sure one exists. Because
                            // collection needs a name in column 0, continuation rows repeat the
                            // name: C1;Linear Add;No;Linear Static;DEAD;1.3 followed by
                            // C1;;No;Linear Static;LIVE;1.5 gives one combinazione C1 with two
                            // load cases.
                            if (xx[1] != "" || ArchivioCombinazioni_xml.ChildNodes.Count == 0)
                              {
                                xnodo = xdoc.CreateElement("combinazione");
                                ArchivioCombinazioni_xml.AppendChild(xnodo);
                                j = ArchivioCombinazioni_xml.ChildNodes.Count;
                                xtext = j.ToString();
                                ((XmlElement)xnodo).SetAttribute("numero", xtext);
                                UM = xx[0].Trim();
                                ((XmlElement)xnodo).SetAttribute("descrizione", UM);
                              }
                            // LastChild is either the combination just created or the one being
                            // continued.
                            xnodo = ArchivioCombinazioni_xml.LastChild;
                            // Column 4 is the case name and column 5 the scale factor. A row with
                            // no case name, or with a factor that converts to 0, adds nothing, and
                            // cf keeps the factor's original text rather than the converted
                            // number.
                            xtext = xx[4].Trim();
                            if (xtext == "")
                              continue;

                            UM_orig = xx[5].Trim();
                            if (clFunctionsGen.func_converti_string_to_db(UM_orig) == 0)
                              continue;
                            xorig = xdoc.CreateElement("load_case");
                            xnodo.AppendChild(xorig);
                            xorig.InnerText = xtext;
                            ((XmlElement)xorig).SetAttribute("cf", UM_orig);
                          }
                        catch { }
                      }
                    break;

                  }

                if (tipo == "sollecitazioni")
                  {
                    if (vt.Length < 13)
                      break;

                    String xfilter;
                    // All member forces from an earlier import are cleared, including the unit
                    // attributes, which are written again below.
                    Aste_xml.RemoveAll();

                    Object obj;

                    String xposi = "";
                    String xm3 = "";
                    double ffM = 1;
                    double ffT = 1;
                    UM_orig = "kN";
                    fCorrM = 1000;

                    // In this layout, unit cell 7 belongs to V2 and unit cell 10 to M2; their
                    // lowercase text gives the force unit and the moment unit.
                    UM_orig = vt[7].Trim().ToLower();
                    xm3 = vt[10].Trim().ToLower();
                    ((XmlElement)Aste_xml).SetAttribute("UM", "kN");
                    ((XmlElement)Aste_xml).SetAttribute("UMm", "kNm");
                    ((XmlElement)Aste_xml).SetAttribute("UM_orig", UM_orig);
                    ((XmlElement)Aste_xml).SetAttribute("UMm_orig", xm3);
                    // Forces are stored in kN: dan and kg give 0.01, t gives 10, kn gives 1, n
                    // gives 0.001, and any other unit keeps 1.
                    if (UM_orig.ToLower() == "dan" || UM_orig.ToLower() == "kg")
                      ffM = .01;
                    if (UM_orig.ToLower() == "t")
                      ffM = 10;
                    if (UM_orig.ToLower() == "kn")
                      ffM = 1;
                    if (UM_orig.ToLower() == "n")
                      ffM = .001;


                    // The length part of the moment unit is found by removing the force unit and
                    // hyphens, or by taking the second word when the unit contains a space. kn-m
                    // leaves m. n-mm leaves mm, so ffT becomes 0.001 × 0.001 = 0.000001 and
                    // moments end up in kNm.
                    xtext = xm3.Replace(UM_orig, "").Replace("-", "").Trim();
                    if (xm3.Trim().Split(' ').Length > 1)
                      xtext = xm3.Trim().Split(' ')[1].Trim();
                    // If nothing is left, the text is computed again with only the force unit
                    // removed.
                    if (xtext.Trim() == "")
                      {
                        xtext = xm3.Replace(UM_orig, "").Trim();
                      }
                    if (xtext == "cm")
                      ffT = .01;
                    if (xtext == "mm")
                      ffT = .001;
                    if (xtext == "m")
                      ffT = 1;
                    // ffT becomes the combined moment factor. Both factors are recorded on the
                    // container next to the original unit labels.
                    ffT = ffM * ffT;
                    ((XmlElement)Aste_xml).SetAttribute("scalaM_orig", ffT.ToString());
                    ((XmlElement)Aste_xml).SetAttribute("scalaF_orig", ffM.ToString());

                    xposi = "";
                    while (true)
                      {
                        line = file.ReadLine();
                        if (line == null)
                          break;

                        xx = line.Split(';');
                        if (xx[0].Trim() == "" || xx.Length < 13)
                          break;

                        // Only rows whose case type starts with combination, and whose output case
                        // does not start with envelope, are imported. Other rows are passed over
                        // without ending the loop.
                        if (xx[3].Trim().ToLower().StartsWith("combination"))
                          if (!xx[2].Trim().ToLower().StartsWith("envelope"))
                            {
                              try
                                {

                                  UM = xx[0].Trim();
                                  xcaso = xx[2].Trim();
                                  // One asta node is kept for each pair of frame and output case,
                                  // created the first time the pair appears. A frame or
                                  // combination name containing an apostrophe breaks the XPath,
                                  // and the empty catch drops that row.
                                  xfilter = "asta[@numero='" + UM + "' and @comb='" + xcaso + "']";
                                  xnodo = Aste_xml.SelectSingleNode(xfilter);
                                  if (xnodo == null)
                                    {
                                      xnodo = xdoc.CreateElement("asta");
                                      Aste_xml.AppendChild(xnodo);
                                      ((XmlElement)(xnodo)).SetAttribute("numero", UM);
                                      ((XmlElement)(xnodo)).SetAttribute("comb", xcaso);
                                    }
                                  // A station of 0 or below writes the _in attributes, and any
                                  // positive station writes _fin. With stations 0, 1.5 and 3 read
                                  // in that order, _fin ends with the values at 3. When several
                                  // rows share an end, such as maximum and minimum steps, the last
                                  // row read wins.
                                  UM = xx[1].Trim();
                                  obj = clFunctionsGen.func_converti_string_to_db(UM);
                                  xposi = "in";
                                  if (((double)obj) > 0)
                                    xposi = "fin";

                                  // Force columns start at index 6 in this layout: P becomes N, V2
                                  // becomes Vy, V3 becomes Vx, then T, M2 as My and M3 as Mx.
                                  // Axial and shear values are scaled by ffM, torsion and moments
                                  // by ffT.
                                  j = 6;


                                  UM = xx[j++].Trim();
                                  obj = clFunctionsGen.func_converti_string_to_db(UM);
                                  obj = ffM * ((double)obj);
                                  ((XmlElement)xnodo).SetAttribute("N_" + xposi, obj.ToString());

                                  UM = xx[j++].Trim();
                                  obj = clFunctionsGen.func_converti_string_to_db(UM);
                                  obj = ffM * ((double)obj);
                                  // V2 is negated only at the start end, so a file value of 12 kN
                                  // there is stored as Vy_in=-12, while the same value at a
                                  // positive station is stored unchanged.
                                  if (xposi == "in")
                                    obj = -((double)obj);
                                  ((XmlElement)xnodo).SetAttribute("Vy_" + xposi, obj.ToString());

                                  UM = xx[j++].Trim();
                                  obj = clFunctionsGen.func_converti_string_to_db(UM);
                                  obj = ffM * ((double)obj);
                                  ((XmlElement)xnodo).SetAttribute("Vx_" + xposi, obj.ToString());

                                  UM = xx[j++].Trim();
                                  obj = clFunctionsGen.func_converti_string_to_db(UM);
                                  obj = ffT * ((double)obj);
                                  ((XmlElement)xnodo).SetAttribute("T_" + xposi, obj.ToString());

                                  UM = xx[j++].Trim();
                                  obj = clFunctionsGen.func_converti_string_to_db(UM);
                                  obj = ffT * ((double)obj);
                                  ((XmlElement)xnodo).SetAttribute("My_" + xposi, obj.ToString());

                                  UM = xx[j++].Trim();
                                  obj = clFunctionsGen.func_converti_string_to_db(UM);
                                  obj = ffT * ((double)obj);
                                  ((XmlElement)xnodo).SetAttribute("Mx_" + xposi, obj.ToString());


                                }
                              catch { }
                            }

                      }
                    break;

                  }
                if (tipo == "sollecitazioni2")
                  {
                    // Same processing as the previous branch, for the layout without StepNum: at
                    // least 12 cells are needed, and the force columns begin one index earlier.
                    if (vt.Length < 12)
                      break;

                    String xfilter;
                    Aste_xml.RemoveAll();

                    Object obj;

                    String xposi = "";
                    String xm3 = "";
                    double ffM = 1;
                    double ffT = 1;
                    UM_orig = "kN";
                    fCorrM = 1000;

                    // Without StepNum, cells 7 and 10 fall on V3 and M3 instead of V2 and M2; they
                    // are still one force unit and one moment unit.
                    UM_orig = vt[7].Trim().ToLower();
                    xm3 = vt[10].Trim().ToLower();
                    ((XmlElement)Aste_xml).SetAttribute("UM", "kN");
                    ((XmlElement)Aste_xml).SetAttribute("UMm", "kNm");
                    ((XmlElement)Aste_xml).SetAttribute("UM_orig", UM_orig);
                    ((XmlElement)Aste_xml).SetAttribute("UMm_orig", xm3);
                    if (UM_orig.ToLower() == "dan" || UM_orig.ToLower() == "kg")
                      ffM = .01;
                    if (UM_orig.ToLower() == "t")
                      ffM = 10;
                    if (UM_orig.ToLower() == "kn")
                      ffM = 1;
                    if (UM_orig.ToLower() == "n")
                      ffM = .001;


                    xtext = xm3.Replace(UM_orig, "").Replace("-", "").Trim();
                    if (xm3.Trim().Split(' ').Length > 1)
                      xtext = xm3.Trim().Split(' ')[1].Trim();
                    if (xtext.Trim() == "")
                      {
                        xtext = xm3.Replace(UM_orig, "").Trim();
                      }
                    if (xtext == "cm")
                      ffT = .01;
                    if (xtext == "mm")
                      ffT = .001;
                    if (xtext == "m")
                      ffT = 1;
                    ffT = ffM * ffT;
                    ((XmlElement)Aste_xml).SetAttribute("scalaM_orig", ffT.ToString());
                    ((XmlElement)Aste_xml).SetAttribute("scalaF_orig", ffM.ToString());

                    xposi = "";
                    while (true)
                      {
                        line = file.ReadLine();
                        if (line == null)
                          break;

                        xx = line.Split(';');
                        if (xx[0].Trim() == "" || xx.Length < 12)
                          break;

                        if (xx[3].Trim().ToLower().StartsWith("combination"))
                          if (!xx[2].Trim().ToLower().StartsWith("envelope"))
                            {
                              try
                                {

                                  UM = xx[0].Trim();
                                  xcaso = xx[2].Trim();
                                  xfilter = "asta[@numero='" + UM + "' and @comb='" + xcaso + "']";
                                  xnodo = Aste_xml.SelectSingleNode(xfilter);
                                  if (xnodo == null)
                                    {
                                      xnodo = xdoc.CreateElement("asta");
                                      Aste_xml.AppendChild(xnodo);
                                      ((XmlElement)(xnodo)).SetAttribute("numero", UM);
                                      ((XmlElement)(xnodo)).SetAttribute("comb", xcaso);
                                    }
                                  UM = xx[1].Trim();
                                  obj = clFunctionsGen.func_converti_string_to_db(UM);
                                  xposi = "in";
                                  if (((double)obj) > 0)
                                    xposi = "fin";

                                  // P sits at index 5 here; the order of the six values read, and
                                  // their scaling, match the StepNum layout.
                                  j = 5;


                                  UM = xx[j++].Trim();
                                  obj = clFunctionsGen.func_converti_string_to_db(UM);
                                  obj = ffM * ((double)obj);
                                  ((XmlElement)xnodo).SetAttribute("N_" + xposi, obj.ToString());

                                  UM = xx[j++].Trim();
                                  obj = clFunctionsGen.func_converti_string_to_db(UM);
                                  obj = ffM * ((double)obj);
                                  if (xposi == "in")
                                    obj = -((double)obj);
                                  ((XmlElement)xnodo).SetAttribute("Vy_" + xposi, obj.ToString());

                                  UM = xx[j++].Trim();
                                  obj = clFunctionsGen.func_converti_string_to_db(UM);
                                  obj = ffM * ((double)obj);
                                  ((XmlElement)xnodo).SetAttribute("Vx_" + xposi, obj.ToString());

                                  UM = xx[j++].Trim();
                                  obj = clFunctionsGen.func_converti_string_to_db(UM);
                                  obj = ffT * ((double)obj);
                                  ((XmlElement)xnodo).SetAttribute("T_" + xposi, obj.ToString());

                                  UM = xx[j++].Trim();
                                  obj = clFunctionsGen.func_converti_string_to_db(UM);
                                  obj = ffT * ((double)obj);
                                  ((XmlElement)xnodo).SetAttribute("My_" + xposi, obj.ToString());

                                  UM = xx[j++].Trim();
                                  obj = clFunctionsGen.func_converti_string_to_db(UM);
                                  obj = ffT * ((double)obj);
                                  ((XmlElement)xnodo).SetAttribute("Mx_" + xposi, obj.ToString());


                                }
                              catch { }
                            }

                      }
                    break;
                  }

                line = file.ReadLine();

              }
            // Closing is guarded on its own, so a failure here is reported with its own message.
            try
              {
                file.Close();
                file.Dispose();
              }
            catch (Exception ex)
              {
                MessageBox.Show("impossibile chiudere il file di testo per dati SAP 2000. \n" + ex.Message);
              }
          }

        catch (Exception ex)
          {
            // Errors outside the per-row handlers end the reading with a message, and the method
            // still goes on to save.
            MessageBox.Show("Errore nella lettura dei dati SAP 2000. \n " + ex.Message);
          }

        try
          {
            // The XML is saved whenever reading got past table detection, even after an error, so
            // a container already cleared or partly filled is written in that state.
            xdoc.Save(fileXmlSwGen);
          }
        catch (Exception ex)
          {
            MessageBox.Show("Impossibile salvare il file dati SAP 2000\n" + ex.Message);
          }

        file = new System.IO.StreamReader(xfile);
        file.Close();
        file.Dispose();

        // The cursor is set back to the default before returning, as at the start.
        Cursor = Cursors.Default;
        return liSAP_COMBI_SCALA;
      }
  }
}
