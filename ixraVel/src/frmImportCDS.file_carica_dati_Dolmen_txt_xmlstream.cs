/*
 * Imports a Dolmen text printout into the project's XML data file. A temporary copy of the source
 * is read line by line, and its units line, material, service class, duration class, load case,
 * rectangular section, member stress and verification sections become elements under ROOT. One
 * loop keeps the current line in strLine: a section block that stops on a row outside its table
 * leaves that row there, so the later tests in the same pass can still match it. The load case
 * table has to come before the stress blocks, because a stress block is kept only when its number
 * is listed as a combinazione element. After reading, the document is saved back and the copy
 * deleted. The returned list is empty after a full run and holds one message when the import stops
 * early.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Xml;
using System.IO;
using System.Collections.Generic;

namespace ixraVel
{
    public partial class frmImportCDS : System.Windows.Forms.Form
    {
        #region Dolmen

        /// <summary>
        /// legge il file in cui sono riportati dati per dolmen
        /// </summary>
        private List<string> file_carica_dati_Dolmen_txt_xmlstream(string filename_orig, string modo)
        {
            //
            List<string> result = new List<string>();
            //
            string filename = "";
            // The copy is placed beside fileDat, with fileDat's extension dropped and "_Dolmen_",
            // a random number from 0 to 99999 and ".dat" appended: "prog.dat" gives for example
            // "prog_Dolmen_4821.dat".
            Random r = new Random();
            tsb_stop.Visible = true;

            // fileSwGen is a form field, so the source path stays set after this call; the copy
            // below is made from it.
            fileSwGen = filename_orig;

            //
            // creazione copia
            filename = Path.ChangeExtension(fileDat, null) + "_Dolmen_" + r.Next(0, 100000).ToString() + ".dat";
            try
            {
                // The source is copied with overwrite allowed, and all reading works on this copy,
                // which is deleted at the end. If the copy fails only a dialog is shown; the
                // existence check on the copy further down then ends the import and returns its
                // path as the message.
                File.Copy(fileSwGen, filename, true);
            }
            catch (Exception ex2)
            {
                MessageBox.Show("Impossibile effettuare la copia del file " + fileSwGen + ":\n\n" + ex2.Message,
                    "lettura file Dolmen", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            //
            statuslabel.Visible = true;
            statuslabel.Text = "lettura dati dalle stampe Dolmen - " + fileSwGen + " in corso....";
            this.Cursor = Cursors.WaitCursor;
            //

            string strLine = "";
            string[] str, caratt;
            // um_l, um and um_m take the length, force and moment units of the general "Unità di
            // misura" line; um and um_m are cleared and set again by each stress block.
            string um = "";
            string um_l = "";
            string um_m = "";
            // riga is never set to false in this method, so every while (riga) and do...while
            // (riga) loop below ends only through a break.
            bool riga = true;
            int i = 0;
            XmlNode xnode_temp, xnode_temp2, xnode_provv;
            string sVal, s;
            // The XML target is the temporary file named by fileXmlSwGen_temp; the import adds to
            // whatever that file already holds.
            string xmlfilename = fileXmlSwGen_temp;

            //richiamato dalla pressione b_import
            //deve caricare i dati direttamente in xmlfile, 
            //eventualmente salvandolo sul file locale
            XmlDocument xdoc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities referenced by the
            // XML file.
            xdoc.XmlResolver = null;
            //richiamato manualmente. se non esiste il file dati dolmen
            //bisogna invitare a caricare i dati dalla relazione di calcolo per poter procedere
            if (!File.Exists(xmlfilename) && modo == "sollecitazioni")
            {
                // In "sollecitazioni" mode the XML must already exist, holding data loaded earlier
                // from the calculation report; no file is created and the import stops with a
                // warning and this message.
                sVal = "E' necessario caricare prima i dati di input dalla relazione di calcolo";
                MessageBox.Show(sVal, "import dati Dolmen", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                result.Add(sVal);
                return result;
            }
            //
            if (!File.Exists(xmlfilename))
            {
                // In any other mode a missing XML file is created by crea_xmlDatiCDS; the next
                // check stops the import when the file still does not exist.
                crea_xmlDatiCDS();
            }
            //
            if (!File.Exists(xmlfilename))
            {
                sVal = "Impossibile creare il file di dati Dolmen";
                MessageBox.Show(sVal, "import dati Dolmen", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                result.Add(sVal);
                return result;
            }
            //
            xdoc.Load(xmlfilename);

            // ROOT is added when missing, and its fileRTF and sw attributes are overwritten on
            // every run, so sw always reads "Dolmen" after this call.
            XmlNode nodo = xdoc.SelectSingleNode("ROOT");
            if (nodo == null)
            {
                nodo = xdoc.CreateElement("ROOT");
                xdoc.AppendChild(nodo);
            }
            ((XmlElement)nodo).SetAttribute("fileRTF", fileRTF);
            ((XmlElement)nodo).SetAttribute("sw", "Dolmen");
            //
            //
            s = "";
            int j = 0;
            double d_temp_0 = 0;
            // Both reaction fields get fresh objects on each import; nothing below fills them.
            Reazioni_Vincolari_Max = new string[8, 3];
            Reazione_Vincolare_Max = new clCarico();
            string[] strA, Ztemp;
            // Set once the "verifiche" line is seen and never cleared, so every later line goes
            // through the verification block.
            bool sollecitazioni_aste = false;
            // True when a stress block stopped on the next "CASO DI CARICO" header; the main loop
            // then handles that header without reading a new line.
            bool caso_successivo = false;
            // nroasta_old is reused for the position along a member in the stress rows;
            // asta_numero_old holds the member number of the current stress or verification rows.
            double nroasta_old = 0;
            string nome_asta_old = "";
            string asta_numero_old = "";
            clCarico carico_temp = new clCarico();
            //
            bool ok_um_n = true;
            // Rows are indexed by duration class 0 to 4; the columns hold the duration label, the
            // load case list and kmod as text.
            string[,] aDurata = new string[5, 3];
            StreamReader srd;

            string stampa_Dolmen_txt_filename = filename;
            // Checked on the copy, so a failed copy ends the import here, returning the message
            // without a second dialog and before anything is saved.
            if (!File.Exists(stampa_Dolmen_txt_filename))
            {
                result.Add("Impossibile leggere il file di dati Dolmen :\n" + stampa_Dolmen_txt_filename);
                return result;
            }

            var nodoCaratteristiche = nodo.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
            if (nodoCaratteristiche == null)
            {
                nodoCaratteristiche = xdoc.CreateElement("CARATTERISTICHE_COMBINATE_ASTE");
                nodo.AppendChild(nodoCaratteristiche);
            }


            // Stresses per member and combination go under CARATTERISTICHE_COMBINATE_ASTE /
            // CARATTERISTICHE_ASTE_COMBINAZIONE. Both are reused when present, so elements from
            // earlier imports stay, and a matching member and combination pair is updated rather
            // than added again.
            var nodoRaggruppamentoCaratteristiche = nodoCaratteristiche.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE");
            if (nodoRaggruppamentoCaratteristiche == null)
            {
                nodoRaggruppamentoCaratteristiche = xdoc.CreateElement("CARATTERISTICHE_ASTE_COMBINAZIONE");
                nodoCaratteristiche.AppendChild(nodoRaggruppamentoCaratteristiche);
            }

            //
            try
            {
                // All parsing runs inside this try: an exception not caught by a block ends the
                // read, shows a dialog and still lets the partly built document be saved below.
                using (srd = new StreamReader(stampa_Dolmen_txt_filename))
                {
                    //
                    double UM_sime_coeff_sollecitazioni_CDS = 1;
                    // Conversion coefficients toward kN, kNm and mm. They start at 1 and are set
                    // from the units line; the two stress coefficients are replaced again by each
                    // stress block.
                    double UM_sime_coeff_sollecitazioni_VC_SLE = 1;
                    double UM_sime_coeff_dimensioni = 1;
                    //UM_sime_coeff_dimensioni = Unità di misura Dimensione
                    //CDS; COMBINAZIONI; CASI_CARICO_DURATE; CASI_CARICO; SOLLECITAZIONI_PROGRESSIVE

                    //
                    #region creazione_nodi
                    XmlNode nodoCDS = nodo.SelectSingleNode("ASTE");
                    // ASTE receives one asta element for each member header of the stress blocks
                    // and one for each verification header.
                    if (nodoCDS == null)
                    {
                        nodoCDS = xdoc.CreateElement("ASTE");
                        nodo.AppendChild(nodoCDS);
                    }
                    //
                    XmlNode nodoCombinazioni, nodoCasiDurate, nodoCasiCarico, nodoSollProgressive;
                    // xCombinazioni_name is a field naming the combination list element; the CASI
                    // DI CARICO block fills this list and the stress blocks check case numbers
                    // against it.
                    nodoCombinazioni = nodo.SelectSingleNode(xCombinazioni_name);
                    if (nodoCombinazioni == null)
                    {
                        nodoCombinazioni = xdoc.CreateElement(xCombinazioni_name);
                        nodo.AppendChild(nodoCombinazioni);
                    }
                    nodoCasiDurate = nodo.SelectSingleNode("CASI_CARICO_DURATE");
                    if (nodoCasiDurate == null)
                    {
                        nodoCasiDurate = xdoc.CreateElement("CASI_CARICO_DURATE");
                        nodo.AppendChild(nodoCasiDurate);
                    }

                    nodoCasiCarico = nodo.SelectSingleNode("CASI_CARICO");
                    if (nodoCasiCarico == null)
                    {
                        nodoCasiCarico = xdoc.CreateElement("CASI_CARICO");
                        nodo.AppendChild(nodoCasiCarico);
                    }

                    nodoSollProgressive = nodo.SelectSingleNode("SOLLECITAZIONI_PROGRESSIVE");
                    if (nodoSollProgressive == null)
                    {
                        nodoSollProgressive = xdoc.CreateElement("SOLLECITAZIONI_PROGRESSIVE");
                        nodo.AppendChild(nodoSollProgressive);
                    }
                    //
                    ((XmlElement)nodoSollProgressive).SetAttribute("UM", "kN");
                    ((XmlElement)nodoSollProgressive).SetAttribute("UMm", "kNm");
                    //
                    ((XmlElement)nodoRaggruppamentoCaratteristiche).SetAttribute("UM", "kN");
                    ((XmlElement)nodoRaggruppamentoCaratteristiche).SetAttribute("UMm", "kNm");
                    ((XmlElement)nodoRaggruppamentoCaratteristiche).RemoveAttribute("UM_orig");
                    ((XmlElement)nodoRaggruppamentoCaratteristiche).RemoveAttribute("UMm_orig");
                    #endregion
                    //

                    double factor_um = 1E-04;
                    int _contatore_riga = 0;

                    bool saltalinea = false;

                    strLine = srd.ReadLine();
                    ///
                    while (strLine != null)
                    {
                        if (strLine == null) break;

                        // Blank lines are skipped with their own read, before any section test.
                        if (strLine.Trim() == "")
                        {
                            strLine = srd.ReadLine();
                            continue;
                        }

                        //
                        //
                        if (strLine.Trim().ToLower().StartsWith("unità di misura"))
                        {
                            // For a line such as "Unità di misura: cm; daN; ...; daNcm" the label,
                            // colons and all spaces are removed and the rest is split on ';':
                            // field 0 is the length unit, field 1 the force unit and field 3 the
                            // moment unit; field 2 is not read.
                            string[] stemp = strLine.Replace("Unità di misura", "").Replace(":", "").Replace(" ", "").Trim().Split(';');
                            // UM_orig under ROOT is reused, and each attribute is set only when
                            // its field is present, so a shorter units line keeps the earlier
                            // values of the missing fields.
                            xnode_temp = nodo.SelectSingleNode("UM_orig");
                            if (xnode_temp == null)
                            {
                                xnode_temp = xdoc.CreateElement("UM_orig");
                                nodo.AppendChild(xnode_temp);
                            }
                            //
                            if (stemp.Length > 0) { um_l = stemp[0]; ((XmlElement)xnode_temp).SetAttribute("UML", um_l); }
                            if (stemp.Length > 1) { um = stemp[1]; ((XmlElement)xnode_temp).SetAttribute("UM", um); }
                            if (stemp.Length > 3) { um_m = stemp[3]; ((XmlElement)xnode_temp).SetAttribute("UMm", um_m); }

                            // Only "cm" and "m", compared case-sensitively, change the length
                            // coefficient; "mm" or any other unit keeps the current value, 1 at
                            // the start. With "cm" a width of 12 is later stored as 120 mm.
                            if (um_l == "cm") { UM_sime_coeff_dimensioni = 10; }
                            if (um_l == "m") { UM_sime_coeff_dimensioni = 1000; }

                            // Force coefficient toward kN: "n" gives 0.001, "t" 10, "kg" or "dan"
                            // 0.01; any other unit, such as kN, keeps the current value.
                            if (um.ToLower() == "n") { UM_sime_coeff_sollecitazioni_CDS = 0.001; }
                            if (um.ToLower() == "t") { UM_sime_coeff_sollecitazioni_CDS = 10; }
                            if (um.ToLower() == "kg" || um.ToLower() == "dan") { UM_sime_coeff_sollecitazioni_CDS = 0.01; }

                            // The moment coefficient is a length part times a force part. The
                            // length part comes from "mm" or "cm" anywhere in the field, while the
                            // force part changes only when the whole field is a bare force unit;
                            // otherwise the current coefficient is kept and multiplied again. For
                            // "daNcm" the length part is 0.01 and no force test matches, so at the
                            // start the result is 0.01.
                            d_temp_0 = 1;
                            if (um_m.ToLower().Contains("mm")) { d_temp_0 = 1E-03; }
                            if (um_m.ToLower().Contains("cm")) { d_temp_0 = 1E-02; }

                            if (um_m.ToLower() == "n") { UM_sime_coeff_sollecitazioni_VC_SLE = 0.001; }
                            if (um_m.ToLower() == "t") { UM_sime_coeff_sollecitazioni_VC_SLE = 10; }
                            if (um_m.ToLower() == "kg" || um_m.ToLower() == "dan") { UM_sime_coeff_sollecitazioni_VC_SLE = 0.01; }

                            UM_sime_coeff_sollecitazioni_VC_SLE = d_temp_0 * UM_sime_coeff_sollecitazioni_VC_SLE;
                            //
                        }



                        if (strLine == null) break;
                        //
                        //
                        // materiale
                        //Materiale
                        //Tipo             Norma  Classe
                        //--------------   -----  -----
                        //Lamellare (GL)   UNI    GL 24 h
                        if (strLine.ToLower().Trim() == "materiale")
                        {
                            // The material block begins at a line reading exactly "materiale" and
                            // reads at most 100 further lines. ARCHIVIO_MATERIALI is reused, and
                            // new materials are appended after any already there.
                            xnode_temp = nodo.SelectSingleNode("ARCHIVIO_MATERIALI");
                            if (xnode_temp == null)
                            {
                                xnode_temp = xdoc.CreateElement("ARCHIVIO_MATERIALI");
                                nodo.AppendChild(xnode_temp);
                            }
                            ((XmlElement)xnode_temp).SetAttribute("UM", um);
                            //
                            string descrizione = "";
                            for (i = 0; i < 100; i++)
                            {
                                // Blank lines are skipped. The first line with neither ':' nor '='
                                // ends the block; that line stays in strLine and is checked by the
                                // later section tests in the same pass.
                                strLine = srd.ReadLine();
                                _contatore_riga += 1;
                                if (strLine == null) break;
                                //
                                //
                                if (strLine.Trim() == "") continue;

                                //interruzione per fine record dati su più pagine
                                if (!strLine.Contains(":") && !strLine.Contains("=")) break;

                                //
                                //
                                sVal = strLine.Replace(" ", "").ToLower();
                                try
                                {
                                    // Only a "Descrizione:" line sets the description. It is kept
                                    // for the following "Norma:...Classe:" line, which uses it
                                    // for the material it creates.
                                    if (strLine.Replace(" ", "").ToLower().StartsWith("descrizione:"))
                                    {
                                        // Only the text between the first and second colon is
                                        // kept; a parsing error here is swallowed by the empty
                                        // catch.
                                        descrizione = strLine.Trim().Split(':')[1].Trim();
                                    }
                                }
                                catch
                                {

                                }
                                // A material is created only from a line holding both "norma:" and
                                // "classe:" once spaces are removed and it is lower-cased. Its
                                // numero is the child count after appending, so numbering
                                // continues after the materials already in the archive: with 3
                                // there, the new one is 4.
                                if (sVal.Contains("norma:") && sVal.Contains("classe:"))
                                {
                                    xnode_temp2 = xdoc.CreateElement("materiale");
                                    xnode_temp.AppendChild(xnode_temp2);
                                    ((XmlElement)xnode_temp2).SetAttribute("numero", xnode_temp.ChildNodes.Count.ToString());
                                    ((XmlElement)xnode_temp2).SetAttribute("descrizione", descrizione);
                                    //
                                    //
                                    s = "";
                                    // Later tests override earlier ones: a description with both
                                    // "lamellare" and "conif" gets "conifera", and one with none
                                    // of the three words gets an empty desc_tipo.
                                    if (descrizione.ToLower().Contains("lamellare")) { s = "lamellare"; }
                                    if (descrizione.ToLower().Contains("conif")) { s = "conifera"; }
                                    if (descrizione.ToLower().Contains("latif")) { s = "latifoglie"; }
                                    ((XmlElement)xnode_temp2).SetAttribute("desc_tipo", s);
                                    ((XmlElement)xnode_temp2).SetAttribute("codice", ""); //valore di default

                                    string tipoMateriale = "legno";
                                    ((XmlElement)xnode_temp2).SetAttribute("tipo", tipoMateriale); //legno //valore di default

                                    // The class is the text after the last colon of the spaceless,
                                    // lower-cased line: "Norma: UNI  Classe: GL 24 h" gives
                                    // "gl24h".
                                    str = sVal.Split(':');
                                    string classeLegno = str[str.Length - 1].Trim();
                                    ok_um_n = false;
                                    // The lookup in frmMain.ArchivioMaterialeLegno ignores case
                                    // and takes the archive's own spelling of the class; with no
                                    // match a dialog is shown and "GL24h" is stored.
                                    foreach (clMaterialeLegno mLegno in frmMain.ArchivioMaterialeLegno)
                                    {
                                        if (mLegno.classe.ToLower() == classeLegno.ToLower())
                                        {
                                            classeLegno = mLegno.classe;
                                            ok_um_n = true;
                                            break;
                                        }
                                    }
                                    if (!ok_um_n)
                                    {
                                        MessageBox.Show("Dall'archivio materiali legno non è stato possibile ricavare la classe del legno per il materiale " +
                                            str[0].Trim() + ".\n Verrà assegnata di default la classe Gl24h." +
                                            "\nSarà possibile successivamente modificare la classe nella definizione della connessione");
                                        classeLegno = "GL24h";
                                    }
                                    ((XmlElement)xnode_temp2).SetAttribute("classe", classeLegno); //classe
                                    // After a material is made its description is cleared, so a
                                    // second Norma/Classe line with no Descrizione line of its own
                                    // gets an empty description.
                                    descrizione = "";
                                    //
                                }
                            }

                            //
                            if (strLine == null) break;
                        }

                        //
                        //Classe di servizio:1    Risorsa in UM:[daN/cmq]
                        //
                        if (strLine.ToLower().StartsWith("classe di servizio:"))
                        {
                            // Each ';'-separated part is split at its first ':' or '=' into a
                            // name, with spaces turned into underscores, and a value. "Classe di
                            // servizio:1; Risorsa in UM:[daN/cmq]" sets Classe_di_servizio="1" and
                            // Risorsa_in_UM="[daN/cmq]" on DATI. Text after a second separator is
                            // dropped, and parts with no separator are skipped.
                            str = strLine.Split(';');
                            xnode_temp = nodo.SelectSingleNode("DATI");
                            if (xnode_temp == null)
                            {
                                xnode_temp = xdoc.CreateElement("DATI");
                                nodo.AppendChild(xnode_temp);
                            }
                            ((XmlElement)xnode_temp).SetAttribute("UM", um);
                            for (i = 0; i < str.Length; i++)
                            {
                                sVal = str[i].Replace(":", "=");
                                strA = sVal.Split('=');
                                if (strA.Length > 1)
                                {
                                    ((XmlElement)xnode_temp).SetAttribute(strA[0].Trim().Replace(" ", "_"), strA[1].Trim());
                                }
                            }
                            //
                            if (strLine == null) break;
                        }

                        //Classi di durata
                        //|           |Kmod|Coeff. psi0     |Coeff. psi1     |Coeff. psi2     |
                        //| Categoria |    |Casi di carico  |Casi di carico  |Casi di carico  |      Casi di carico
                        //|-----------|----|----------------|----------------|----------------|--------------------------
                        //|Permanenti |0.56| --- --- --- ---| 1--- 2--- 6--- 7|1--- 2--- 6--- 7|1 2 3 5 6 9 10 11 20 31 41
                        if (strLine.Trim().ToLower().StartsWith("|classi di durata|"))
                        {
                            // The row after the title line is read here: it sets k, the field
                            // count that later rows must reach, and is itself parsed as the first
                            // class row.
                            strLine = srd.ReadLine();
                            _contatore_riga += 1;
                            if (strLine == null) break;
                            str = strLine.Split('|');

                            // If CASI_CARICO_DURATE already holds classe_carico elements, the
                            // table is not imported again. The continue restarts the main loop on
                            // the row just read, so that row goes through the section tests again
                            // before the next read.
                            xnode_temp = nodo.SelectSingleNode("CASI_CARICO_DURATE");
                            //
                            if (xnode_temp == null)
                            {
                                xnode_temp = xdoc.CreateElement("CASI_CARICO_DURATE");
                                nodo.AppendChild(xnode_temp);
                            }
                            //
                            if (xnode_temp.SelectNodes("classe_carico").Count > 0) continue;
                            //
                            //inizio
                            j = 0;
                            // A leading '|' leaves field 0 empty, so the name column is then field
                            // 1: j is the offset added to every column index.
                            if (str[0].Trim() == "") j = 1;
                            int k = str.Length;
                            //
                            while (riga)
                            {
                                // A row with fewer fields than the first one ends the table, and
                                // that row stays in strLine for the later tests.
                                if (str.Length < k) break;
                                //
                                xnode_temp2 = xdoc.CreateElement("classe_carico");
                                // The element is appended before parsing, so a row that throws
                                // leaves a classe_carico element holding only the attributes set
                                // before the error; the empty catch then moves on to the next row.
                                xnode_temp.AppendChild(xnode_temp2);
                                //
                                try
                                {
                                    carico_temp = new clCarico();
                                    //
                                    sVal = str[j].ToLower().Trim();
                                    // The first letters of the category give the duration class:
                                    // perm 0, lun 1, med 2, bre 3, ist 4. With none of these,
                                    // durata keeps the value carico_temp starts with.
                                    if (sVal.StartsWith("perm")) { carico_temp.durata = 0; }
                                    if (sVal.StartsWith("lun")) { carico_temp.durata = 1; }
                                    if (sVal.StartsWith("med")) { carico_temp.durata = 2; }
                                    if (sVal.StartsWith("bre")) { carico_temp.durata = 3; }
                                    if (sVal.StartsWith("ist")) { carico_temp.durata = 4; }
                                    //
                                    d_temp_0 = clFunctionsGen.func_converti_string_to_db(str[j + 1].Trim());
                                    ((XmlElement)xnode_temp2).SetAttribute("kmod", d_temp_0.ToString());
                                    // The last column holds the load case list. It is wrapped in commas,
                                    // for example ",1,2,3,", so a case can be found by searching
                                    // for ",n," without matching part of another number.
                                    sVal = "," + str[str.Length - 1].Replace(" ", "") + ",";
                                    ((XmlElement)xnode_temp2).SetAttribute("casi_carico", sVal);
                                    ((XmlElement)xnode_temp2).SetAttribute("durata", carico_temp.durata.ToString());
                                    // aDurata is indexed by duration class, so a later row of the
                                    // same class replaces an earlier one; the label comes from
                                    // carico_temp.Arr_durate_carico.
                                    aDurata[carico_temp.durata, 0] = carico_temp.Arr_durate_carico[carico_temp.durata];
                                    aDurata[carico_temp.durata, 1] = sVal;
                                    aDurata[carico_temp.durata, 2] = d_temp_0.ToString();
                                }
                                catch { }
                                //
                                strLine = srd.ReadLine();
                                _contatore_riga += 1;
                                if (strLine == null) break;
                                str = strLine.Split('|');
                            }
                        }

                        //
                        //Caso di carico|Descrizione
                        //
                        if (strLine == null) break;
                        //
                        //Casi di carico 
                        //
                        if (strLine.Trim() == "CASI DI CARICO")
                        {
                            // The title must match exactly, in upper case. This loop reads past up
                            // to 100 blank lines and stops on the first non-blank one, the column
                            // header, whose field count becomes k.
                            for (i = 0; i < 100; i++)
                            {
                                strLine = srd.ReadLine();
                                _contatore_riga += 1;
                                if (strLine == null || strLine.Trim() != "") break;
                            }
                            if (strLine == null) break;

                            str = strLine.Split('|');

                            xnode_temp = nodo.SelectSingleNode("CASI_CARICO");
                            //
                            if (xnode_temp == null)
                            {
                                xnode_temp = xdoc.CreateElement("CASI_CARICO");
                                nodo.AppendChild(xnode_temp);
                            }

                            nodoCombinazioni = nodo.SelectSingleNode(xCombinazioni_name);
                            //
                            if (nodoCombinazioni == null)
                            {
                                nodoCombinazioni = xdoc.CreateElement(xCombinazioni_name);
                                nodo.AppendChild(nodoCombinazioni);
                            }
                            // The in-memory list CombinazioniCarichi is rebuilt from this table,
                            // while the XML lists keep elements from earlier imports.
                            CombinazioniCarichi.Clear();
                            //

                            //inizio
                            j = 0;
                            if (str[0].Trim() == "") j = 1;
                            int k = str.Length;
                            string durata = "";
                            string sisma = "";
                            string combinazione_tipo = "";

                            int i_durata = 0;
                            //

                            while (riga)
                            {

                                // A row with fewer '|' fields than the header, or the end of the
                                // file, ends the table; that row stays in strLine for the later
                                // tests.
                                strLine = srd.ReadLine();
                                _contatore_riga += 1;
                                if (strLine == null) break;

                                //calcolo unico lettura presente su strLine
                                string[] strLine_split = strLine.Split('|');


                                // controllo se ci sono dati da leggere
                                if (strLine_split.Length < k) break;
                                //

                                xnode_temp2 = xdoc.CreateElement("caso");
                                //
                                XmlNode xnode_temp3 = xdoc.CreateElement("combinazione");
                                //

                                try
                                {
                                    // Field j is the case number. It is used both for caso under
                                    // CASI_CARICO and for combinazione in the combination list.
                                    sVal = strLine_split[j].ToLower().Trim();
                                    //
                                    ((XmlElement)xnode_temp2).SetAttribute("numero", sVal);
                                    //
                                    ((XmlElement)xnode_temp3).SetAttribute("numero", sVal);
                                    //

                                    //
                                    carico_temp = new clCarico();

                                    //
                                    if ((xnode_temp.SelectSingleNode("caso[@numero='" + sVal + "']") == null)) { xnode_temp.AppendChild(xnode_temp2); }
                                    //
                                    if ((nodoCombinazioni.SelectSingleNode("combinazione[@numero='" + sVal + "']") == null)) { nodoCombinazioni.AppendChild(xnode_temp3); }

                                    //per sicurezza qui va bene da copia file dolmen
                                    xnode_temp2 = xnode_temp.SelectSingleNode("caso[@numero='" + sVal + "']");
                                    // A new element is appended only when none with that numero
                                    // exists, and the lookup then returns the element that is
                                    // kept. A repeated import therefore overwrites the attributes
                                    // of existing cases instead of adding copies.
                                    xnode_temp3 = nodoCombinazioni.SelectSingleNode("combinazione[@numero='" + sVal + "']");

                                    //
                                    carico_temp.numero = clFunctionsGen.func_converti_string_to_int(sVal);
                                    //
                                    sVal = strLine_split[j + 1].Trim();
                                    //
                                    durata = "1"; sisma = "0"; combinazione_tipo = "0"; i_durata = 0;
                                    // The defaults are durata "1", ndurata 0, sisma 0 and
                                    // combinazione_tipo 0. The tests run in order and later ones
                                    // win. "neve" gives medium duration, 2, or short, 3, when
                                    // ndurata_neve_default is 3. "vento" takes
                                    // ndurata_vento_default as its number, with the label
                                    // "istantaneo", or "breve durata" for 3. "sisma" always ends
                                    // as instantaneous, 4, with sisma 1 and combinazione_tipo 2,
                                    // so "Neve e sisma" is stored as seismic.
                                    if (sVal.ToLower().Contains("neve")) { durata = "media durata"; i_durata = 2; if (ndurata_neve_default == 3) { durata = "breve durata"; i_durata = 3; } }
                                    if (sVal.ToLower().Contains("vento")) { durata = "istantaneo"; if (ndurata_vento_default == 3) { durata = "breve durata"; } i_durata = ndurata_vento_default; }
                                    if (sVal.ToLower().Contains("sisma")) { combinazione_tipo = "2"; durata = "istantaneo"; sisma = "1"; i_durata = 4; }

                                    //
                                    ((XmlElement)xnode_temp2).SetAttribute("descrizione", sVal);
                                    ((XmlElement)xnode_temp2).SetAttribute("num_soll", strLine_split[j + 2].Trim());
                                    carico_temp.descrizione = sVal;
                                    //
                                    ((XmlElement)xnode_temp2).SetAttribute("ndurata", i_durata.ToString());
                                    ((XmlElement)xnode_temp2).SetAttribute("durata", durata);
                                    ((XmlElement)xnode_temp2).SetAttribute("sisma", sisma);
                                    ((XmlElement)xnode_temp2).SetAttribute("combinazione_tipo", combinazione_tipo);
                                    //
                                    ((XmlElement)xnode_temp3).SetAttribute("descrizione", sVal);
                                    ((XmlElement)xnode_temp3).SetAttribute("num_soll", strLine_split[j + 2].Trim());
                                    //
                                    ((XmlElement)xnode_temp3).SetAttribute("ndurata", i_durata.ToString());
                                    ((XmlElement)xnode_temp3).SetAttribute("durata", durata);
                                    ((XmlElement)xnode_temp3).SetAttribute("sisma", sisma);
                                    ((XmlElement)xnode_temp3).SetAttribute("combinazione_tipo", combinazione_tipo);

                                    //
                                    carico_temp.durata = i_durata;
                                    // The Add is the last step inside the try, so a row that
                                    // throws after some XML updates leaves the XML changed but
                                    // adds nothing to CombinazioniCarichi.
                                    carico_temp.combinazione_tipo = clFunctionsGen.func_converti_string_to_int(combinazione_tipo);

                                    CombinazioniCarichi.Add(carico_temp);
                                }
                                catch
                                {
                                }
                            }
                        }

                        //
                        if (strLine == null) break;
                        //
                        //
                        //sezioni rettangolari
                        //
                        if (strLine.Trim().ToLower() == "sezioni rettangolari")
                        {
                            // The header is found as in the load case table, by skipping up to 100
                            // blank lines. It is split with its spaces removed, and its field
                            // count k is the minimum length of a data row.
                            for (i = 0; i < 100; i++)
                            {
                                strLine = srd.ReadLine();
                                _contatore_riga += 1;
                                if (strLine == null || strLine.Trim() != "") break;
                            }
                            if (strLine == null) break;

                            str = strLine.Replace(" ", "").Split('|');

                            //
                            bool flag_pos = false; bool flag_sh = false;
                            for (j = 0; j < str.Length; j++)
                            {
                                if (str[j].Trim().ToLower() == "b") flag_sh = true;
                                if (str[j].Trim().ToLower() == "h") flag_pos = true;
                            }
                            //
                            xnode_temp = nodo.SelectSingleNode("ARCHIVIO_SEZIONI");
                            //
                            if (xnode_temp == null)
                            {
                                xnode_temp = xdoc.CreateElement("ARCHIVIO_SEZIONI");
                                nodo.AppendChild(xnode_temp);
                            }
                            ((XmlElement)xnode_temp).SetAttribute("UM_orig", um);
                            ((XmlElement)xnode_temp).SetAttribute("UM", "mm");
                            //
                            //inizio
                            j = 0;
                            if (str[0].Trim() == "") j = 1;
                            int k = str.Length;
                            do
                            {
                                // First list: '|'-separated rows. A row with fewer fields than the
                                // header ends it and is dropped, because the second list starts
                                // with a fresh read.
                                strLine = srd.ReadLine();
                                _contatore_riga += 1;
                                if (strLine == null) break;
                                str = strLine.Split('|');
                                //
                                //
                                if (str.Length < k) break;
                                //
                                try
                                {
                                    // Columns relative to j are: 0 number, 1 b, 2 h, 8 km, 9 ksh.
                                    // Rows are appended with no check for an existing number.
                                    xnode_temp2 = xdoc.CreateElement("sezione");
                                    xnode_temp.AppendChild(xnode_temp2);
                                    ((XmlElement)xnode_temp2).SetAttribute("numero", str[j].Trim());
                                    //
                                    sVal = str[j + 8].Trim();
                                    ((XmlElement)xnode_temp2).SetAttribute("km", sVal);
                                    sVal = str[j + 9].Trim();
                                    ((XmlElement)xnode_temp2).SetAttribute("ksh", sVal);
                                    //
                                    s = "rettangolare"; ((XmlElement)xnode_temp2).SetAttribute("tipo", s);
                                    // b and h are scaled to mm by the length coefficient from the
                                    // units line: with "cm", b = 12 becomes 120. The description
                                    // uses the raw texts, for example "sez. 3 (12x24)".
                                    d_temp_0 = UM_sime_coeff_dimensioni;
                                    double bx = clFunctionsGen.func_converti_string_to_db(str[j + 1]) * d_temp_0;
                                    ((XmlElement)xnode_temp2).SetAttribute("b", bx.ToString());
                                    double hx = clFunctionsGen.func_converti_string_to_db(str[j + 2]) * d_temp_0;
                                    ((XmlElement)xnode_temp2).SetAttribute("h", hx.ToString());
                                    ((XmlElement)xnode_temp2).SetAttribute("UM", "mm");
                                    sVal = "sez. " + str[j].Trim() + " (" + str[j + 1] + "x" + str[j + 2] + ")";
                                    ((XmlElement)xnode_temp2).SetAttribute("descrizione", sVal);
                                }
                                catch (Exception ex2)
                                {
                                    // A failing row shows a dialog and leaves a sezione element
                                    // holding only the attributes set before the error; reading
                                    // goes on with the next row.
                                    MessageBox.Show("impossibile leggere l'archivio sezioni rettangolari\n" + ex2.Message);
                                }
                                //
                            }
                            while (riga);

                            riga = true;
                            // A second, ';'-separated section list may follow. It ends at the
                            // first row missing a description, b or h. Its unit comes from um_l,
                            // the length unit field.
                            while (riga)
                            {
                                // The row that ends this list stays in strLine for the later
                                // section tests. A row with an empty id in field 0 is skipped
                                // without ending the list.
                                strLine = srd.ReadLine();
                                _contatore_riga += 1;
                                if (strLine == null) break;
                                //
                                //
                                str = strLine.Split(';');
                                if (str.Length < 4 || str[1].Trim() == "" || str[2].Trim() == "" || str[3].Trim() == "") break;
                                //
                                if (str[0].Trim() != "")
                                {
                                    try
                                    {
                                        xnode_temp2 = xdoc.CreateElement("sezione");
                                        xnode_temp.AppendChild(xnode_temp2);
                                        ((XmlElement)xnode_temp2).SetAttribute("numero", str[0].Trim()); //idsez

                                        sVal = str[1].Trim();
                                        ((XmlElement)xnode_temp2).SetAttribute("descrizione", str[1].Trim());
                                        //
                                        s = "rettangolare";
                                        ((XmlElement)xnode_temp2).SetAttribute("tipo", s);
                                        //
                                        //
                                        d_temp_0 = 1;
                                        // This is the same factor as the length coefficient,
                                        // computed again from um_l: "cm" gives 10, "m" gives 1000,
                                        // otherwise 1.
                                        if (um_l == "cm") { d_temp_0 = 10; }
                                        if (um_l == "m") { d_temp_0 = 1000; }

                                        double b = clFunctionsGen.func_converti_string_to_db(str[2]) * d_temp_0;
                                        ((XmlElement)xnode_temp2).SetAttribute("b", b.ToString()); //b
                                        double h = clFunctionsGen.func_converti_string_to_db(str[3]) * d_temp_0;
                                        ((XmlElement)xnode_temp2).SetAttribute("h", h.ToString()); //h
                                        ((XmlElement)xnode_temp2).SetAttribute("UM", "mm");
                                    }
                                    catch (Exception ex2)
                                    {
                                        MessageBox.Show("impossibile leggere l'archivio sezioni rettangolari\n" + ex2.Message);
                                    }
                                }
                            }

                            ((XmlElement)xnode_temp).SetAttribute("UM", "mm");

                        }
                        //

                        if (strLine == null) break;
                        //
                        //
                        //
                        if (strLine.Trim().ToUpper() == "SOLLECITAZIONI ASTE" || caso_successivo)
                        {
                            // When caso_successivo is set, strLine already holds the next "CASO DI
                            // CARICO" header and nothing is read. Otherwise lines are read and
                            // trimmed until the first non-blank one after the title.
                            if (!caso_successivo)
                            do
                            {
                                strLine = srd.ReadLine();
                                if (strLine == null) break;
                                strLine = strLine.Trim();
                            }
                            while (!(strLine.Trim() != "")); //cerco il caso di carico o di combinazione
                            // Cleared at once; it is set again only when this block stops on
                            // another case header.
                            caso_successivo = false;
                            //
                            //
                            //
                            if (strLine.ToUpper().StartsWith("CASO DI CARICO"))
                            {
                                // Example header: "Caso di carico : 3  Combinazione : 25
                                // [daN;mmxdaN;mm]". As in the test above, the line is upper-cased
                                // before the Replace calls. A double space separates the case number in
                                // strA[0] from the rest.
                                sVal = strLine.ToUpper().Replace("CASO DI CARICO", "").Replace(":", "").Replace("COMBINAZIONE", "").Trim().Replace("  ", "|");
                                // For the header shown above these steps give
                                // "3||25|[DAN;MMXDAN;MM]", so strA holds "3", "", "25" and the
                                // unit text, and ncomb is "3".
                                strA = sVal.Split('|');
                                //caso carico e caso combinazione
                                s = "";
                                // ncomb is the key matched against the combinazione numbers, and
                                // it is stored as numcomb and comb on the stress element.
                                string ncomb = strA[0].Trim();
                                if (strA.Length > 1) sVal = strA[1].Trim();
                                //se non c'è il simbolo / separatore sarà un caso di carico
                                if (strA.Length < 2)
                                {
                                    // Only with a single field, when no double space follows the
                                    // number, are the words after the first joined into s; s is
                                    // set again before it is read.
                                    Ztemp = sVal.Split(' ');
                                    for (j = 1; j < Ztemp.Length; j++)
                                    {
                                        s += Ztemp[j];
                                    }
                                    s = s.Trim();
                                }
                                //
                                if ((nodoCombinazioni.SelectSingleNode("combinazione[@numero='" + ncomb + "']") == null))
                                {
                                    // A case with no matching combinazione, whether from this
                                    // run's load case table or from the loaded file, is skipped up
                                    // to the next "CASO DI CARICO" header or the "verifiche" line.
                                    // The continue restarts the main loop on that line without a
                                    // read: a header comes back here through caso_successivo,
                                    // "verifiche" reaches the verification test, and the end of
                                    // the file ends the read.
                                    do { strLine = srd.ReadLine(); } while (strLine != null && !strLine.Trim().ToUpper().StartsWith("CASO DI CARICO") && strLine.Trim().ToLower() != "verifiche");
                                    if (strLine == null) break;
                                    caso_successivo = strLine.Trim().ToUpper().StartsWith("CASO DI CARICO");
                                    strLine = strLine.Trim();
                                    continue;
                                }
                                //

                                //Caso di carico : 3  Combinazione : 25  [daN;mmxdaN;mm]
                                //Caso di carico : 3                           [daN;cmxdaN;m]
                                um = "";
                                // Clearing um and um_m keeps the units of the general units line
                                // out of the stress blocks.
                                um_m = "";

                                // The factors stay 0 for units the tests below do not know, and
                                // that stops the import. The units found for the first stress
                                // block are stored on nodoRaggruppamentoCaratteristiche and reused
                                // by every later block. They are removed when the import starts,
                                // so each run looks them up once from the printout.
                                double fattore_UM_1 = 0; double fattore_UM_m_1 = 0;
                                //
                                if (nodoRaggruppamentoCaratteristiche.Attributes.GetNamedItem("UM_orig") != null && nodoRaggruppamentoCaratteristiche.Attributes.GetNamedItem("UMm_orig") != null)
                                {
                                    um = nodoRaggruppamentoCaratteristiche.Attributes.GetNamedItem("UM_orig").Value;
                                    um_m = nodoRaggruppamentoCaratteristiche.Attributes.GetNamedItem("UMm_orig").Value;
                                }
                                //nuova modalita 2020 - ho  scoperto che a volte è su una diversa riga
                                else
                                {
                                    // Lines are read until one holds "unit", "di misura:" and
                                    // "prog e frecce"; the lines passed over are not examined. The
                                    // rest of that line is split on ';'. The part naming "NORM"
                                    // gives um and the part naming "MZZ,MYY,TORS" gives um_m, each
                                    // as the text after '[' with ']' removed: "Norm,Tyy,Tzz [daN]"
                                    // gives "daN". If the file ends first, both stay empty.
                                    do
                                    {
                                        strLine = srd.ReadLine(); if (strLine == null) break;
                                        if (strLine.ToLower().Contains("unit") && strLine.ToLower().Contains("di misura:") && strLine.ToLower().Contains("prog e frecce"))
                                        {
                                            s = strLine.Replace("Unità di misura:", "").Replace("Prog e frecce", "");
                                            //generalizzo tutte le possibili unità di misura delle sollecitazioni
                                            s = s.Trim();
                                            strA = s.Split(';');
                                            for (j = 0; j < strA.Length; j++)
                                            {
                                                //
                                                if (strA[j].ToUpper().Contains("NORM"))
                                                {
                                                    Ztemp = strA[j].Split('[');
                                                    if (Ztemp.Length > 1)
                                                    {
                                                        s = Ztemp[1].Replace("]", "");
                                                        um = s.Trim();
                                                    }
                                                }
                                                //
                                                if (strA[j].ToUpper().Contains("MZZ,MYY,TORS"))
                                                {
                                                    Ztemp = strA[j].Split('[');
                                                    if (Ztemp.Length > 1)
                                                    {
                                                        s = Ztemp[1].Replace("]", "");
                                                        um_m = s.Trim();
                                                    }
                                                }
                                                //
                                            }
                                            //
                                            if (um_m == "")
                                            {
                                                // When the moment unit is not on the same line, the
                                                // next line is read and used if it holds "MZZ" and a
                                                // '['.
                                                strLine = srd.ReadLine();
                                                if (strLine == null) break;
                                                if (strLine.ToUpper().Trim().Contains("MZZ") && strLine.Contains("["))
                                                {
                                                    s = strLine.Split('[')[1];
                                                    s = s.Replace("]", "");
                                                    s = s.Trim();
                                                    um_m = s;
                                                }
                                            }

                                            // The scan ends at the first unit line, whether or not
                                            // both units were found there.
                                            break;
                                        }
                                    } while (riga);

                                    //metto questi dati in seundario - servono in seguito
                                    ((XmlElement)nodoCaratteristiche).SetAttribute("UM_orig", um);
                                    ((XmlElement)nodoCaratteristiche).SetAttribute("UM", "kN");
                                    ((XmlElement)nodoCaratteristiche).SetAttribute("UMm_orig", um_m);
                                    ((XmlElement)nodoCaratteristiche).SetAttribute("UMm", "kNm");
                                    //
                                    ((XmlElement)nodoRaggruppamentoCaratteristiche).SetAttribute("UM_orig", um);
                                    ((XmlElement)nodoRaggruppamentoCaratteristiche).SetAttribute("UM", "kN");
                                    ((XmlElement)nodoRaggruppamentoCaratteristiche).SetAttribute("UMm_orig", um_m);
                                    ((XmlElement)nodoRaggruppamentoCaratteristiche).SetAttribute("UMm", "kNm");
                                }

                                if (um == "" || um_m == "")
                                {
                                    // This return also skips the save of the XML file and the
                                    // deletion of the copy at the end of the method.
                                    s = "Impossibile determinare l'unità di misura delle sollecitazioni.\n";
                                    s += "l'import dei dati verrà interrotto."; result.Add(s);
                                    MessageBox.Show(s,
                                        "importdati Dolmen",
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return result;
                                }

                                // Force factor toward kN, by exact unit: N 0.001, daN or kg 0.01,
                                // t 10, kN 1. With "daN" a value of 1850 is stored as 18.5.
                                if (um.ToUpper() == "KN") { fattore_UM_1 = 1; }
                                if (um.ToUpper() == "N") { fattore_UM_1 = 0.001; }
                                if (um.ToUpper() == "DAN") { fattore_UM_1 = 0.01; }
                                if (um.ToUpper() == "KG") { fattore_UM_1 = 0.01; }
                                if (um.ToUpper() == "T") { fattore_UM_1 = 10; }
                                if (um.ToUpper() == "KN") { fattore_UM_1 = 1; }

                                // Moment factor toward kNm. The length part is 0.001 for "MM" and
                                // 0.01 for "CM" anywhere in the unit, otherwise 1. The force tests
                                // use Contains and run in order, so later matches override: "DAN"
                                // first matches "N" and then "DAN". For "daNcm" this gives 0.01 *
                                // 0.01 = 1E-04, so 35509.40 is stored as 3.55094.
                                d_temp_0 = 1;
                                if (um_m.ToUpper().Contains("MM")) { d_temp_0 = 1E-03; }
                                if (um_m.ToUpper().Contains("CM")) { d_temp_0 = 1E-02; }
                                if (um_m.ToUpper().Contains("N")) { fattore_UM_m_1 = d_temp_0 * 1E-03; }
                                if (um_m.ToUpper().Contains("KG")) { fattore_UM_m_1 = d_temp_0 * 1E-02; }
                                if (um_m.ToUpper().Contains("DAN")) { fattore_UM_m_1 = d_temp_0 * 1E-02; }
                                if (um_m.ToUpper().Contains("KN")) { fattore_UM_m_1 = d_temp_0 * 1; }
                                if (um_m.ToUpper().Contains("T")) { fattore_UM_m_1 = d_temp_0 * 10; }

                                // A unit that matches none of the tests leaves its factor at 0,
                                // and this product check then stops the import.
                                if (fattore_UM_1 * fattore_UM_m_1 == 0)
                                {
                                    s = "Impossibile determinare l'unità di misura delle sollecitazioni.\n";
                                    s += "l'import dei dati verrà interrotto."; result.Add(s);
                                    MessageBox.Show(s,
                                        "importdati Dolmen",
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return result;
                                }

                                // These replace the coefficients from the general units line for
                                // the rows of this block.
                                UM_sime_coeff_sollecitazioni_CDS = fattore_UM_1;
                                UM_sime_coeff_sollecitazioni_VC_SLE = fattore_UM_m_1;
                                //
                                if (strLine == null) break;

                                // A new "CASO DI CARICO" header sets caso_successivo and ends the
                                // block, as does "verifiche". Other lines count only when,
                                // trimmed, they start with "Asta" and contain "nodi".
                                do
                                {
                                    strLine = srd.ReadLine();
                                    if (strLine == null) break;
                                    if (strLine.Trim().ToUpper().StartsWith("CASO DI CARICO")) { strLine = strLine.Trim(); caso_successivo = true; break; }
                                    if (strLine.Trim().ToLower() == "verifiche") break;

                                    if (!strLine.Trim().StartsWith("Asta")) continue;
                                    if (!strLine.Contains("nodi")) continue;

                                    // The line goes through
                                    // clFunctionsGen.string_replace_char_continuos with ' ' and
                                    // '|' and is then split on '|'. Fields 1, 3 and 4 are taken as
                                    // member number, start node and end node, and lines with fewer
                                    // than five fields are skipped.
                                    strLine = clFunctionsGen.string_replace_char_continuos(strLine.Trim(), ' ', '|');


                                    //Asta 1   nodi: 1 - 2   L= 99.990
                                    str = strLine.Split('|');
                                    if (str.Length < 5) continue;
                                    //
                                    nroasta_old = 0;
                                    nome_asta_old = "";
                                    asta_numero_old = str[1];


                                    // A new asta element is appended under ASTE for every member
                                    // header, so a member printed under several load cases gets
                                    // one element per case.
                                    xnode_temp2 = xdoc.CreateElement("asta");
                                    ((XmlElement)xnode_temp2).SetAttribute("numero", asta_numero_old);
                                    ((XmlElement)xnode_temp2).SetAttribute("Nodo_in", str[3]);
                                    ((XmlElement)xnode_temp2).SetAttribute("Nodo_fin", str[4]);
                                    nodoCDS.AppendChild(xnode_temp2);

                                    //         N        TYY      TZZ    TORS      MYY      MZZ
                                    strLine = srd.ReadLine();
                                    // The line after the member header is the column header. With
                                    // fewer than seven fields the member gets no stress values and
                                    // the scan goes on.
                                    if (strLine == null) break;

                                    strLine = clFunctionsGen.string_replace_char_continuos(strLine.Trim(), ' ', '|');
                                    //
                                    strA = strLine.Split('|');
                                    if (strA.Length < 7) continue;
                                    nroasta_old = -1;
                                    // Values start with the _in suffix for each member.
                                    s = "_in";

                                    //                      0.000     19.990  35509.40  .42088E+09  205443.  .25903E+09
                                    //                      0.000     19.990
                                    Ztemp = new string[strA.Length];
                                    // Ztemp maps header positions to attribute names: norm N, tyy
                                    // Vy, tzz Vx, tors Mt, myy My, mzz Mx. Header field 0 is not a
                                    // quantity, so the six values use Ztemp[1] to Ztemp[6]. A
                                    // header word outside these names leaves its slot null, and
                                    // the first value read under it throws, which ends the whole
                                    // read at the outer catch.
                                    for (j = 0; j < strA.Length; j++)
                                    {
                                        if (strA[j].ToLower().StartsWith("norm")) { Ztemp[j] = "N"; }
                                        if (strA[j].ToLower().StartsWith("tyy")) { Ztemp[j] = "Vy"; }
                                        if (strA[j].ToLower().StartsWith("tzz")) { Ztemp[j] = "Vx"; }
                                        if (strA[j].ToLower().StartsWith("tors")) { Ztemp[j] = "Mt"; }
                                        if (strA[j].ToLower().StartsWith("myy")) { Ztemp[j] = "My"; }
                                        if (strA[j].ToLower().StartsWith("mzz")) { Ztemp[j] = "Mx"; }
                                    }
                                    //
                                    while (riga)
                                    {
                                        // Value rows run to the first blank line or the end of the
                                        // file; a row with fewer than six fields also ends them.
                                        strLine = srd.ReadLine();
                                        if (strLine == null || strLine.Trim() == "") break;
                                        //
                                        //measurement    norm         tyy          tzz          tors         myy          mzz
                                        // 0.000     18.504   -.61654E-03  -.53149E-03  -.37022E-06  -.76962E-03  -.11826E-02
                                        //19.000     18.504   -.59516E-03  -.54654E-03  -.60311E-06  -.14093E-02  -.11254E-02
                                        //
                                        strLine = clFunctionsGen.string_replace_char_continuos(strLine.Trim(), ' ', '|');
                                        strA = strLine.Split('|');
                                        if (strA.Length < 6) break;

                                        j = 0;
                                        // A seven-field row starts with the position along the
                                        // member. Position 0 keeps the _in suffix, and any larger
                                        // position switches to _fin, which then holds for the
                                        // following rows. A six-field row has no position and
                                        // keeps the current suffix. With rows at 0.000 and 19.000
                                        // the first gives N_in, Mx_in and the rest, the second
                                        // N_fin, Mx_fin; with more rows, the last one's values
                                        // remain in _fin.
                                        if (strA.Length == 7)
                                        {
                                            j = 1;

                                            sVal = strA[0]; nroasta_old = clFunctionsGen.func_converti_string_to_db(sVal);
                                            if (nroasta_old > 0) { s = "_fin"; }
                                        }


                                        //carico sollecitazioni in <asta stepa:T_ID_ASTA_MAX="19" />
                                        xnode_provv = nodoRaggruppamentoCaratteristiche;
                                        //<caso descrizione="1" num_soll="1" ndurata="0" durata="30 anni 1/2" sisma="0" combinazione_tipo="0" />
                                        xnode_temp = xnode_provv.SelectSingleNode("asta[@numero='" + asta_numero_old + "' and @numcomb='" + ncomb + "']");
                                        // There is one element per member and ncomb under
                                        // CARATTERISTICHE_ASTE_COMBINAZIONE: it is found by numero
                                        // and numcomb, or created with tipo "asta" and comb equal
                                        // to ncomb.
                                        if (xnode_temp == null)
                                        {
                                            xnode_temp = xdoc.CreateElement("asta");
                                            nodoRaggruppamentoCaratteristiche.AppendChild(xnode_temp);
                                            ((XmlElement)xnode_temp).SetAttribute("numero", asta_numero_old);
                                            ((XmlElement)xnode_temp).SetAttribute("numcomb", ncomb);
                                            ((XmlElement)xnode_temp).SetAttribute("tipo", "asta");
                                            ((XmlElement)xnode_temp).SetAttribute("comb", ncomb);
                                        }
                                        //
                                        for (i = 0; i < 6; i++)
                                        {
                                            // Each value is multiplied by the force factor, or by
                                            // the moment factor when its name starts with "m" (Mt,
                                            // My, Mx). With daN, 18.504 is stored in N_in as
                                            // 0.18504.
                                            sVal = strA[i + j].Trim();
                                            d_temp_0 = clFunctionsGen.func_converti_string_to_db(sVal);
                                            //
                                            sVal = (d_temp_0 * UM_sime_coeff_sollecitazioni_CDS).ToString();
                                            string sValA = Ztemp[i + 1];
                                            if (sValA.ToLower().StartsWith("m")) sVal = (d_temp_0 * UM_sime_coeff_sollecitazioni_VC_SLE).ToString();
                                            ((XmlElement)xnode_temp).SetAttribute(sValA + s, sVal.Trim());
                                        }
                                    }
                                }
                                while (riga);
                                //
                                if (strLine == null) break;
                                // When the block stopped on a new case header, the main loop
                                // restarts on that line without reading, and caso_successivo sends
                                // it back into this block.
                                if (caso_successivo) continue;
                            }
                        }

                        //
                        if (strLine == null) break;


                        //ricerco le sollecitazioni per ogni asta
                        if (strLine.Trim().ToLower() == "verifiche")
                        {
                            // From the "verifiche" line on, every line of the file is examined by
                            // this block.
                            sollecitazioni_aste = true;
                        }
                        //
                        if (sollecitazioni_aste)
                        {
                            nroasta_old = 0;
                            nome_asta_old = "";
                            asta_numero_old = "";
                            sVal = strLine.Replace(" ", "").ToLower();
                            // A member header is recognised once its spaces are removed and it is
                            // lower-cased: it must hold "(sezionen." and "---asta(". The member
                            // number is the text after the last ')'.
                            if (sVal.Contains("(sezionen.") && sVal.Contains("---asta("))
                            {
                                str = strLine.Trim().Split(')');
                                asta_numero_old = str[str.Length - 1].Trim();
                                //
                                xnode_temp = nodo.SelectSingleNode("ASTE");
                                if (xnode_temp == null)
                                {
                                    xnode_temp = xdoc.CreateElement("ASTE");
                                    nodo.AppendChild(xnode_temp);
                                }
                                //
                                xnode_temp2 = xdoc.CreateElement("asta");
                                // Verification elements are appended to ASTE beside those from the
                                // stress blocks, with no check for an existing element of the same
                                // member.
                                xnode_temp.AppendChild(xnode_temp2);
                                ((XmlElement)xnode_temp2).SetAttribute("numero", asta_numero_old.ToString());
                                ((XmlElement)xnode_temp2).SetAttribute("asta_numero", asta_numero_old.ToString());
                                //
                                strA = strLine.Split('(');
                                // The text after the first '(' up to the first ';', with "sezione"
                                // and "n." removed, is the section id: "Sezione N. 5; ..." gives
                                // "5".
                                sVal = strA[1];
                                caratt = sVal.Split(';');
                                //
                                sVal = caratt[0].ToLower().Replace("sezione", "").Replace("n.", "").Trim();
                                ((XmlElement)xnode_temp2).SetAttribute("sezione", sVal); //idsez
                                //
                                //aggiunta importante perchè dovrebbe identificare il materiale quando è lo stesso per tutto lo scia
                                if (nodo.SelectSingleNode("ARCHIVIO_MATERIALI") != null && nodo.SelectSingleNode("ARCHIVIO_MATERIALI").SelectNodes("materiale").Count == 1)
                                {
                                    // The material is set only when the archive holds exactly one
                                    // material, whose numero is copied; otherwise the attribute is
                                    // absent.
                                    XmlNode xnode_temp3 = nodo.SelectSingleNode("ARCHIVIO_MATERIALI").SelectSingleNode("materiale");
                                    if (xnode_temp3 != null && xnode_temp3.Attributes.GetNamedItem("numero") != null)
                                    {
                                        ((XmlElement)xnode_temp2).SetAttribute("materiale", xnode_temp3.Attributes.GetNamedItem("numero").Value);
                                    }
                                }
                                //
                                ((XmlElement)xnode_temp2).SetAttribute("Nodo_in", "");
                                ((XmlElement)xnode_temp2).SetAttribute("Nodo_fin", "");
                                // The node attributes start empty. With a second '(', the text up
                                // to the next ')' is split on '-': "3-7" gives Nodo_in 3 and
                                // Nodo_fin 7, and text with no '-' sets only Nodo_in.
                                if (strA.Length > 2)
                                {
                                    //asta <- Sezione N.27; AUT08_IPE240+UPE200-95(33): IPE240_  ___  ___ _____: UPE200_  ___  ___ _____!>

                                    sVal = strA[2].Split(')')[0];
                                    strA = sVal.Split('-');
                                    ((XmlElement)xnode_temp2).SetAttribute("Nodo_in", strA[0].Trim());
                                    if (strA.Length > 1) ((XmlElement)xnode_temp2).SetAttribute("Nodo_fin", strA[1].Trim());
                                }
                                //
                                do
                                {
                                    // The member's detail lines are read past until one that,
                                    // spaceless and lower-cased, starts with "-----progr.("; that
                                    // line itself is never examined, because the main loop reads
                                    // again at its bottom.
                                    strLine = srd.ReadLine(); _contatore_riga += 1;
                                    if (strLine == null) break;
                                    sVal = strLine.Replace(" ", "").ToLower();

                                    //------progr.(lami),armatura, copricmin
                                    //--(lamini),ld1m=0.10m.,corr.=15
                                    //
                                } while (!(sVal.StartsWith("-----progr.(")));
                                //
                                if (strLine == null) break;
                            }
                            //
                            if (strLine == null) break;
                            //
                        }

                        //
                        strLine = srd.ReadLine();
                        // This is the main loop's own advance. A line that a block left in strLine
                        // reaches this read only after the remaining tests have seen it.
                        _contatore_riga += 1;
                        if (strLine == null) break;
                    }
                }

                //
                srd.Close();
            }
            catch (Exception ex)
            {
                // The dialog ends the read, and the code below still saves whatever was built
                // before the error.
                MessageBox.Show("Errore nella lettura dei dati Dolmen. \n " + ex.Message);
            }

            // saved is a form field: it stays false when the save throws, and becomes true only
            // after a successful write.
            saved = false;
            try
            {
                // The document is written back to the same temporary XML path it was loaded from.
                xdoc.Save(xmlfilename);
                saved = true;
            }
            catch (Exception ex3)
            {
                MessageBox.Show("Impossibile salvare il file dati Dolmen\n" + ex3.Message);
            }


            // The copy is deleted after the read and save, whether or not they succeeded; an error
            // while deleting is ignored.
            try
            {
                //cancellazione file
                File.Delete(stampa_Dolmen_txt_filename);
            }
            catch (Exception)
            {
            }
            //

            return result;
        }
        #endregion Dolmen
        //
    }
}
