/*
 * Imports per-member internal forces for each load combination from a semicolon-separated text
 * listing into the form's XML data file, then records the combinations in the form's lists.
 * file_carica_dati_Jasp_sollcomb first makes sure the XML file and its ROOT sections exist, resets
 * the form's combination collections, and scans the listing once to find the unit header that sets
 * the force and moment scale factors. A second pass walks the listing line by line: ID:,
 * MATERIALE: and pilastro/trave lines set the current member, and each force table header starts a
 * block whose 0% and 100% rows become asta elements with _in and _fin values, plus matching
 * combinazione entries and clCarico objects. The XML file is saved even after a read error, and
 * the listing is deleted only when the returned list of error messages is empty.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.DirectoryServices;

namespace ixraVel
{
	public partial class frmImportCDS : System.Windows.Forms.Form
	{
        /// <summary>
        /// Returns the error messages met while importing fileSoll; an empty list means the data
        /// was read and saved and the listing was deleted. Failures are also shown in message
        /// boxes. The form fields fileRTF, fileXmlSwGen_temp, xCombinazioni_name,
        /// ndurata_vento_default and ndurata_neve_default are read here.
        /// </summary>
        private List<string> file_carica_dati_Jasp_sollcomb(string fileSoll)
		{
            // Each failure adds one message; the cleanup at the end uses the same Count == 0 test
            // to decide whether the listing is deleted.
            List<string> f_result = new List<string>();

            Random x_rnd = new Random();
			string xnameFileFromJasper = "";


			XmlDocument xDoc = new XmlDocument();
			statusStrip1.Visible = true;
			XmlElement xElem = null;
			XmlNode nBase = null;
			XmlNode xNode_comb;
			XmlNode xNode_caso;

			string xRadiceName = "";
			string xnome_carico;
			string[] parts;
			string[] parts_reaz;
			int k = 0;
			int i = 0;
			double xdb = 0;
			double xTempDb = 0;

			string scodice = "";
			// Scale factors applied to every force (x_coeff_sollecitazione) and moment
			// (x_coeff_dimensione) read; both stay 1 when the listing has no unit header.
			double x_coeff_sollecitazione = 1;
			double x_coeff_dimensione = 1;
            string unit;

            string xFileRTF = fileRTF;
            string xfiledatiXmlSwGen = fileXmlSwGen_temp;

			clCarico xCaso = new clCarico();

			XmlNode xnodeRootFile = null;
            xNode_comb = null;

            nBase = null;
            xNode_caso = null;
            xNode_comb = null;
            
            // When the XML data file is missing, crea_xmlDatiCDS is asked to create it; the second
            // existence check covers the case where it still does not exist, and the method
            // returns before the combination lists are reset.
            if (!File.Exists(xfiledatiXmlSwGen))
            {
                crea_xmlDatiCDS();
            }

            if (!File.Exists(xfiledatiXmlSwGen))
            {
                f_result.Add("Impossibile creare il file di dati Jasp per il tabulato :\n" + fileSoll);
                return f_result; 	//uscita
            }

            xDoc.Load(xfiledatiXmlSwGen);

            // If the loaded file has no ROOT element, one is created so that every later section
            // lookup has a parent.
            xnodeRootFile = xDoc.SelectSingleNode("ROOT");

            if (xnodeRootFile == null)
            {
                xnodeRootFile = xDoc.CreateElement("ROOT");
                xDoc.AppendChild(xnodeRootFile);
            }

			
			xElem = (XmlElement)(xnodeRootFile);
            if (xElem != null)
            {
                // The ROOT attributes record the report path and the source program, and they are
                // overwritten on each import.
                xElem.SetAttribute("fileRTF", xFileRTF);
                xElem.SetAttribute("sw", "Edilus");
            }

			xnameFileFromJasper = "";

            unit = "";

			//Reazioni Vincolari
			

			Reazioni_Vincolari_Max = new string[8, 3];
			// The form-level result collections are replaced or cleared here, so after the call
			// they describe only the combinations of this listing; CombinazioniCarichi is cleared
			// in place rather than replaced.
			Reazione_Vincolare_Max = new clCarico();

			this.Cursor = Cursors.Default;

			CombinazioniCarichi.Clear();
			CondizioniCarico = new List<clCarico>();
			ListCoeffCombinazioni = new List<clCombinazioneCarico>();
            
            //controllo che il nodo delle caratteristiche combinate esista
            nBase = xnodeRootFile.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
            // Each container below is looked up under ROOT and created when missing, so the
            // parsing loop can append to it without null checks and a re-import reuses the
            // existing entries.
            if (nBase == null)
            {
                nBase = xDoc.CreateElement("CARATTERISTICHE_COMBINATE_ASTE");
                xnodeRootFile.AppendChild(nBase);
            }


            //controllo che il nodo delle caratteristiche combinate esista
            xNode_comb = nBase.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE");
            if (xNode_comb == null)
            {
                xNode_comb = xDoc.CreateElement("CARATTERISTICHE_ASTE_COMBINAZIONE");
                nBase.AppendChild(xNode_comb);
            }

            //controllo che il nodo dei nodi 3D esista
            XmlNode xnodeNodi3D = xnodeRootFile.SelectSingleNode("NODI3D");
            // A new NODI3D section gets a single node numbered 0 at the origin; members created by
            // this import point both ends at it through Nodo_in and Nodo_fin = 0.
            if (xnodeNodi3D == null)
			{
                xnodeNodi3D = xDoc.CreateElement("NODI3D");
                xnodeRootFile.AppendChild(xnodeNodi3D);
                //metto subito un nodo a 0.0.0
                nBase = xDoc.CreateElement("nodo");
                xnodeNodi3D.AppendChild(nBase);
                ((XmlElement)(nBase)).SetAttribute("numero", "0");
                ((XmlElement)(nBase)).SetAttribute("X", "0");
                ((XmlElement)(nBase)).SetAttribute("Y", "0");
                ((XmlElement)(nBase)).SetAttribute("Z", "0");
	        }


            //controllo che il nodo delle caratteristiche delle aste esista
            XmlNode xnodeAste = xnodeRootFile.SelectSingleNode("ASTE");
            if (xnodeAste == null)
            {
                xnodeAste = xDoc.CreateElement("ASTE");
                xnodeRootFile.AppendChild(xnodeAste);
            }

            //controllo che il nodo degli archivi delle sezioni esista
            XmlNode xnodeArchivio_sezioni = xnodeRootFile.SelectSingleNode("ARCHIVIO_SEZIONI");
            if (xnodeArchivio_sezioni == null)
            {
                xnodeArchivio_sezioni = xDoc.CreateElement("ARCHIVIO_SEZIONI");
                xnodeRootFile.AppendChild(xnodeArchivio_sezioni);
            }

            //controllo che il nodo degli archivi dei materiali esista
            XmlNode xnodeArchivio_materiali = xnodeRootFile.SelectSingleNode("ARCHIVIO_MATERIALI");
            if (xnodeArchivio_materiali == null)
            {
                xnodeArchivio_materiali = xDoc.CreateElement("ARCHIVIO_MATERIALI");
                xnodeRootFile.AppendChild(xnodeArchivio_materiali);
            }

            //controllo che il nodo delle combinazioni esista
            XmlNode xnodeCombinazioni = xnodeRootFile.SelectSingleNode(xCombinazioni_name);
            // The combinations container takes its name from the xCombinazioni_name field;
            // combinazione entries inside it are keyed by their numero attribute.
            if (xnodeCombinazioni == null)
            {
                xnodeCombinazioni = xDoc.CreateElement(xCombinazioni_name);
                xnodeRootFile.AppendChild(xnodeCombinazioni);
            }
            xnameFileFromJasper = fileSoll;

            string lettura_file_nome = xnameFileFromJasper;

            // If the listing is not on disk, the method returns a single message, and the sections
            // just added in memory are not saved.
            if (!File.Exists(lettura_file_nome))
            {
	            f_result.Add("Impossibile leggere il file di dati Edilus :\n" + fileSoll);
                return f_result; 	//uscita
            }


            StreamReader xfile_test_open;

            // Opening and immediately disposing a reader checks that the listing can be opened; an
            // exception here is not caught and leaves the method.
            using (xfile_test_open = new System.IO.StreamReader(lettura_file_nome))
            {
                xfile_test_open.Close();
                xfile_test_open.Dispose();
            }

            xfile_test_open = new StreamReader(lettura_file_nome);


            // ok_apri stays true only when reopening the listing throws, in which case the message
            // box is followed by an error return.
            bool ok_apri = true;
            try
            {
                 xfile_test_open.Dispose();
                 xfile_test_open = new StreamReader(lettura_file_nome);
                 ok_apri = false;
            }
            catch (Exception exp)
            {
	            MessageBox.Show("impossibile aprire il file di testo per dati Edilus. \n" + exp.Message);
            }

            if (ok_apri)
            {
                f_result.Add("Impossibile aprire il file di dati Edilus per il tabulato :\n" + fileSoll);
                return f_result; 	//uscita
            }

            string sLine = "";

            string[] sTemp;

            bool sRepeat = true;

            try
            {
                sLine = xfile_test_open.ReadLine();

                // First pass: only the first unit header line is used. The loop breaks on it, and
                // with no such line both factors stay 1.
                x_coeff_sollecitazione = 1;
                x_coeff_dimensione = 1;

                while (sLine != null)
                {
                    if (sLine.Contains("Caratteristiche della sollecitazione relative al sistema di riferimento Locale X, Y, Z"))
                    {

                        // The force scale factor comes from the bracketed force unit: a header
                        // with [daN] gives 0.01 and one with [N] gives 0.001, while [kg] is
                        // treated like [daN].
                        if (sLine.Contains("[N]"))
                            x_coeff_sollecitazione = 0.001;

                        if (sLine.Contains("[daN]"))
                            x_coeff_sollecitazione = 0.01;

                        if (sLine.Contains("[kg]"))
                            x_coeff_sollecitazione = 0.01;

                        // The length unit is the text after the last '-' with its brackets
                        // removed. Moments are scaled by the force factor times the length factor,
                        // so a [daN] header ending in - [cm] gives 0.01 × 0.01 = 0.0001; any unit
                        // other than mm or cm leaves the length factor at 1.
                        sTemp = sLine.Split(new char[] { '-' });
                        unit = sTemp[sTemp.Length - 1].Replace ("]","").Replace ("[","").Trim();
                        x_coeff_dimensione = 1;

                        if (unit == "mm")
                            x_coeff_dimensione = 0.001;

                        if (unit == "cm")
                            x_coeff_dimensione = 0.01;

                        x_coeff_dimensione = x_coeff_sollecitazione * x_coeff_dimensione;

                        break;  //uscita
                    }

                    sLine = xfile_test_open.ReadLine();
                }

                try
                {
                    // The reader is reopened so that the second pass starts again from the first
                    // line, because the first pass may have stopped partway through the file.
                    xfile_test_open.Close();
                    xfile_test_open.Dispose();
                    xfile_test_open = new StreamReader(lettura_file_nome);
                }
                catch (Exception exp)
                {
                    MessageBox.Show("impossibile aprire il file di testo per dati Edilus. \n" + exp.Message);
                }

                sLine = xfile_test_open.ReadLine();

                //riga di partenza da analizzare per la comb_cliente
                string xriga_inizio_comb = "";

                // State carried between lines of the second pass: xtipo_asta_scritto holds the
                // seismic flag written for the current row and xdurata_comb holds its
                // load-duration value.
                string xtipo_asta_scritto = "0";
                int xdurata_comb = 0;
                string xcodice_casoCombinazione_String = "";
                string xcombinazione_descrizione = "";
                string xdescrizione_combinazione = "";

                while (sLine != null)
                {
                    // A line starting with pilastro or trave, in any case, sets the type used for
                    // the members and combination rows created after it.
                    if (sLine.ToLower().StartsWith("pilastro"))
                    {
                        xRadiceName = "pilastro";
                    }

                    if (sLine.ToLower().StartsWith("trave"))
                    {
                        xRadiceName = "trave";
                    }


                    // The member number is the last space-separated token of the ID: line with
                    // semicolons removed, so 'ID: 12;' gives '12'. It stays set until the next ID:
                    // line.
                    if (sLine.StartsWith("ID:"))
                    {
                        sTemp = sLine.Split(new char[] { ' ' });
                        xcodice_casoCombinazione_String = sTemp[sTemp.Length - 1].Trim();
                        xcodice_casoCombinazione_String = xcodice_casoCombinazione_String.Replace(";", "");
                    }

                    // The material class is the last token of the MATERIALE: line, cleaned the
                    // same way, and is used to find or create the archive entry.
                    if (sLine.StartsWith("MATERIALE:"))
                    {
                        sTemp = sLine.Split(new char[] { ' ' });
                        xcombinazione_descrizione = sTemp[sTemp.Length - 1].Trim();
                        xcombinazione_descrizione = xcombinazione_descrizione.Replace(";", "");
                    }

                    //verifica se si è fatta la combinazione
                    if (sLine.Trim().StartsWith("Sezione;") && sLine.Contains("Fz;Mx;My;Fx;Fy;Mz;Combinazione") && xcodice_casoCombinazione_String != "")
                    {
                        // A force table header starts a block only after an ID: line has set the
                        // member number. An existing member entry in ASTE is reused; a new one
                        // gets placeholder nodes and section 0, since no geometry is read from the
                        // listing.
                        XmlNode xnode_asta = null;
                        xnode_asta = xnodeAste.SelectSingleNode("asta[@numero='" + xcodice_casoCombinazione_String + "']");

                        if (xnode_asta == null)
                        {
                            xnode_asta = xDoc.CreateElement("asta");
                            xnodeAste.AppendChild(xnode_asta);
                            ((XmlElement)(xnode_asta)).SetAttribute("numero", xcodice_casoCombinazione_String);
                            ((XmlElement)(xnode_asta)).SetAttribute("tipo", xRadiceName);
                            ((XmlElement)(xnode_asta)).SetAttribute("Nodo_in", "0");
                            ((XmlElement)(xnode_asta)).SetAttribute("Nodo_fin", "0");
                            ((XmlElement)(xnode_asta)).SetAttribute("sezione", "0");
                            ((XmlElement)(xnode_asta)).SetAttribute("materiale_classe", xcombinazione_descrizione);
                        }

                        XmlNode xnode_materiale;
                        xnode_materiale = null;
                        //cerco il tipo di materiale
                        xnode_materiale = xnodeArchivio_materiali.SelectSingleNode("materiale[@classe='" + xcombinazione_descrizione + "']");
                        // A new material is numbered by the count of archive children after it is
                        // appended, so the third distinct class gets numero 3, and the member
                        // points to it through materiale. An existing class reuses its numero.
                        if (xnode_materiale == null)
                        {
                             xnode_materiale = xDoc.CreateElement("materiale");
                            
                            xnodeArchivio_materiali.AppendChild(xnode_materiale);
                            int xnum_materiale = xnodeArchivio_materiali.ChildNodes.Count;
                            ((XmlElement)(xnode_materiale)).SetAttribute("numero", xnum_materiale.ToString());
                            ((XmlElement)(xnode_asta)).SetAttribute("materiale", xnum_materiale.ToString());

                            ((XmlElement)(xnode_materiale)).SetAttribute("classe", xcombinazione_descrizione);
                            ((XmlElement)(xnode_materiale)).SetAttribute("tipo", "legno");
                            ((XmlElement)(xnode_materiale)).SetAttribute("descrizione", xcombinazione_descrizione);
                        }
                        else
                        {
                            if (xnode_materiale.Attributes.GetNamedItem("numero") != null)
                            {
                                ((XmlElement)(xnode_asta)).SetAttribute("materiale", xnode_materiale.Attributes.GetNamedItem("numero").Value);
                            }
                        }

                        // Members created elsewhere may lack a sezione attribute; defaulting it to
                        // 0 guarantees that the value read on the next line exists.
                        if (xnode_asta.Attributes.GetNamedItem("sezione") == null)
                        {
                            ((XmlElement)(xnode_asta)).SetAttribute("sezione", "0");
                        }

                        string xsezione_array = xnode_asta.Attributes.GetNamedItem("sezione").Value;


                        //cerco la sezione
                        XmlNode xnodeSezione_tipo;
                        xnodeSezione_tipo = xnodeArchivio_sezioni.SelectSingleNode("sezione[@numero='" + xsezione_array + "']");
                        // If the referenced section is not in the archive, a placeholder 200 × 200
                        // rectangular section is added under the same number, so the member always
                        // resolves to a section entry.
                        if (xnodeSezione_tipo == null)
                        {
                            xnodeSezione_tipo = xDoc.CreateElement("sezione");
                            xnodeArchivio_sezioni.AppendChild(xnodeSezione_tipo);
                            ((XmlElement)(xnodeSezione_tipo)).SetAttribute("numero", xsezione_array);
                            ((XmlElement)(xnodeSezione_tipo)).SetAttribute("tag", "fake");
                            ((XmlElement)(xnodeSezione_tipo)).SetAttribute("b", "200");
                            ((XmlElement)(xnodeSezione_tipo)).SetAttribute("h", "200");
                            ((XmlElement)(xnodeSezione_tipo)).SetAttribute("tipo", "rettangolare");
                            ((XmlElement)(xnodeSezione_tipo)).SetAttribute("descrizione", "sezione tipo");
                        }
                        else
                        {
                            if (xnodeSezione_tipo.Attributes.GetNamedItem("numero") != null)
                            {
                                ((XmlElement)(xnode_asta)).SetAttribute("sezione", xnodeSezione_tipo.Attributes.GetNamedItem("numero").Value);
                            }
                        }



                        //intercetto la verifica
                        sRepeat = true;
                        // Lines after the header are skipped until the first data row, recognised
                        // as having more than 6 ';'-separated fields and more than 4 non-separator
                        // characters. End of file ends the whole second pass.
                        while (sRepeat)
                        {
                            sLine = xfile_test_open.ReadLine();
                            if (sLine == null)
                            {
                                sRepeat = false;
                                break;
                            }
                            sTemp = sLine.Split(new char[] { ';' });


                            scodice = sLine.Replace(";", "").Trim();

                            if (sTemp.Length > 6 && scodice.Length > 4)
                                sRepeat = false;
                        }

                        // Both breaks leave the outer line loop, so a table without a usable first
                        // row (9 or more fields) stops reading the rest of the listing.
                        if (sLine == null)
                            break; //uscita

                        sTemp = sLine.Split(new char[] { ';' });
                        if (sTemp.Length < 9)
                            break; //uscita

                        //rimuovo eventuali sezioni a 100% nella trave
                        foreach (XmlNode xnode_del in xNode_comb.SelectNodes("asta[@numero='" + xcodice_casoCombinazione_String   + "']"))
                        {
                            // Earlier combination rows of this member are removed before the block
                            // is read, so importing the same listing again replaces them rather
                            // than duplicating them.
                            xNode_comb.RemoveChild(xnode_del);
                        }

                        
                        //ciclo di lettura gruppo di sezioni
                        sRepeat = true;
                        // k counts the rows in the block, and num_comb numbers this member's new
                        // combination entries from 1. posizione_percentuale is -1 before any 0%
                        // row, 0 while 0% rows are read, and 1 once the first 100% row follows
                        // them.
                        k = 1;
                        int posizione_percentuale = -1;
                        bool nuova_comb = false;
                        int num_comb = 0;

                        // At most 100 start rows are stored per member and later 0% rows are
                        // skipped. Once the 100% rows are being read, the loop ends after the
                        // counter passes 100.
                        int xnum_max_combinazioni = 100; 

                        

                        while (sRepeat)
                        {
                            //attenzione in xedilus ci sono limiti sul numero di combinazioni. 
                            //dimensiono la lettura alle prime 100
                            if (k == 100 && posizione_percentuale < 1)
                            {
                                // The warning appears when the counter reaches 100 while the 0%
                                // rows are still being read, once per block of that length.
                                MessageBox.Show("Attenzione! numero di combinazioni di calcolo > 100\n L'import verrà interrotto a 100 combinazioni");
                            }
                            if (k > 100 && posizione_percentuale == 1)
                                break; //uscita


                            //intercetto il passaggio alle pagine successive
                            if (sLine == null)
                            {
                                break; //uscita
                            }
                            if (sLine.Length < 5)
                            {
                                break; //uscita
                            }

                            
                            sLine.Trim();
                            // The trailing ';' is dropped so that the last field is the
                            // combination text rather than an empty string.
                            if (sLine.Trim().EndsWith(";"))
                            {
                                sLine = sLine.Substring(0, sLine.Length - 1);
                            }

                            scodice = sLine.Replace(";", "").Trim();
                            // A row made only of separators ends the block. The following line is
                            // read first, so the outer loop then reads one more line past it.
                            if (scodice == "")
                            {
                                sLine = xfile_test_open.ReadLine();
                                break; //uscita
                            }

                            sTemp = sLine.Split(new char[] { ';' });
                            if (sTemp.Length < 9)
                            {
                                break; //uscita
                            }

                          
                            //indivduo la percentuale
                            xriga_inizio_comb = "";
                            // The first field is the position along the member: '0' or '0%' marks
                            // a start row (suffix in), and anything beginning with 100 marks an
                            // end row (suffix fin). Intermediate positions are skipped but still
                            // counted in k.
                            if (sTemp[0].Replace("%", "").Trim() == "0")
                            {
                                xriga_inizio_comb = "in";
                            }

                            if (sTemp[0].StartsWith("100"))
                            {
                                xriga_inizio_comb = "fin";
                            }

                         
                            if (xriga_inizio_comb == "")
                            {
                                sLine = xfile_test_open.ReadLine();
                                k = k + 1;
                                continue;
                            }

                            if (xriga_inizio_comb == "in")
                            {
                                posizione_percentuale = 0;
                            }

                            if (xriga_inizio_comb == "fin")
                            {
                                // Only the first end row after the start rows resets k to 1, so
                                // end rows are counted afresh against the same 100 limit as start
                                // rows.
                                if (posizione_percentuale == 0)
                                {
                                    k = 1;
                                    posizione_percentuale = 1;
                                }
                            }


                            if (xriga_inizio_comb == "in" && k > xnum_max_combinazioni)
                            {
                                sLine = xfile_test_open.ReadLine();
                                k = k + 1;
                                continue;
                            }



                            // The last field is the combination text. '>' and '<' become '+' and
                            // '-', so the text can be split into coefficient*load terms below and
                            // compared between start and end rows.
                            xdescrizione_combinazione = sTemp[sTemp.Length - 1];
                            xdescrizione_combinazione = xdescrizione_combinazione.Replace(">", "+").Replace("<", "-");

                            nBase = null;

                            // A 100% row is paired with the node that the 0% row of the same
                            // member and combination text created. Start rows always create a new node.
                            if (xriga_inizio_comb == "fin")
                            {
                                // The XPath matches on the cleaned text. An end row with no
                                // matching start row gets a node of its own that holds only _fin
                                // values.
                                nBase = xNode_comb.SelectSingleNode("asta[@numero='" + xcodice_casoCombinazione_String + "' and @combinazione_descrizione='" + xdescrizione_combinazione + "']");
                            }

                            nuova_comb = false;
                            // New nodes take the next num_comb, so a member with three
                            // combinations gets comb 1, 2 and 3 from its start rows, and end rows
                            // matched by text reuse those numbers.
                            if (nBase == null)
                            {
                                nBase = xDoc.CreateElement("asta");
                                xNode_comb.AppendChild(nBase);
                                num_comb = num_comb + 1;
                                ((XmlElement)(nBase)).SetAttribute("tipo", xRadiceName);
                                ((XmlElement)(nBase)).SetAttribute("numero", xcodice_casoCombinazione_String);
                                ((XmlElement)(nBase)).SetAttribute("comb", num_comb.ToString());
                                nuova_comb = true;
                            }

                            k += 1;
                            // Values are read from field 2 onward in the order Fz, Mx, My, Fx, Fy,
                            // Mz and stored as N, Mx, My, Vx, Vy and T with the row's _in or _fin
                            // suffix. Field 1 is not read.
                            i = 2;
                            //N in Kg
                            xdb = clFunctionsGen.func_converti_string_to_db(sTemp[i++].Trim());
                            // Forces use only the force factor, so 1500 in an [N] listing is
                            // stored as 1.5.
                            xdb = xdb * x_coeff_sollecitazione;
                            ((XmlElement)(nBase)).SetAttribute("N_" + xriga_inizio_comb, xdb.ToString());

                            //M in Kgcm
                            xdb = clFunctionsGen.func_converti_string_to_db(sTemp[i++].Trim());
                            // Moments use the combined factor, so 2500 in a [daN] listing with cm
                            // lengths is stored as 0.25.
                            xdb = xdb * x_coeff_dimensione;
                            ((XmlElement)(nBase)).SetAttribute("Mx_" + xriga_inizio_comb, xdb.ToString());

                            //M in Kgcm
                            xdb = clFunctionsGen.func_converti_string_to_db(sTemp[i++].Trim());
                            xdb = xdb * x_coeff_dimensione;
                            ((XmlElement)(nBase)).SetAttribute("My_" + xriga_inizio_comb, xdb.ToString());

                            //V in Kg
                            xdb = clFunctionsGen.func_converti_string_to_db(sTemp[i++].Trim());
                            xdb = xdb * x_coeff_sollecitazione;
                            ((XmlElement)(nBase)).SetAttribute("Vx_" + xriga_inizio_comb, xdb.ToString());
                            //V in Kg
                            xdb = clFunctionsGen.func_converti_string_to_db(sTemp[i++].Trim());
                            xdb = xdb * x_coeff_sollecitazione;
                            ((XmlElement)(nBase)).SetAttribute("Vy_" + xriga_inizio_comb, xdb.ToString());


                            //M in Kgcm
                            xdb = clFunctionsGen.func_converti_string_to_db(sTemp[i++].Trim());
                            xdb = xdb * x_coeff_dimensione;
                            ((XmlElement)(nBase)).SetAttribute("T_" + xriga_inizio_comb, xdb.ToString());


                            ((XmlElement)(nBase)).SetAttribute("combinazione_descrizione", xdescrizione_combinazione);

                            //vedo se la combinazione è di tipo sismico
                            xtipo_asta_scritto = "0";
                            ((XmlElement)(nBase)).SetAttribute("carico_combinazione_tipo", "0");
                            ((XmlElement)(nBase)).SetAttribute("carico_durata", "0");


                            // A row whose text, separators removed, contains Sx, Sy, ECx or ECy is
                            // treated as seismic: it gets flag 2 and load duration 4, and the
                            // duration scan below is skipped.
                            if (scodice.Contains("Sy")||scodice.Contains("Sx") || scodice.Contains("ECx") || scodice.Contains("ECy"))
                            {
                                xtipo_asta_scritto = "2";
                                ((XmlElement)(nBase)).SetAttribute("carico_combinazione_tipo", "2");
                                ((XmlElement)(nBase)).SetAttribute("carico_durata", "4");
                                xdurata_comb = 4;
                            }

                            if (xtipo_asta_scritto == "0")
                            {
                                // For other rows the duration comes from the load names in the
                                // combination text. Terms are split on '+' and then on '*' into
                                // coefficient and name; terms with a zero coefficient or without
                                // '*' are ignored.
                                parts = xdescrizione_combinazione.Split(new char[] { '+' });
                                xdurata_comb = 0;
                                //ciclo sulla lista dei carichi
                                for (int z = 0; z < parts.Length; z++)
                                {
                                    parts_reaz = parts[z].Split(new char[] { '*' });

                                    //converte una certo numero di *
                                    xTempDb = clFunctionsGen.func_converti_string_to_db(parts_reaz[0].Trim());
                                    if (xTempDb == 0)
                                        continue;
                                    if (parts_reaz.Length == 1)
                                        continue;
                                    xnome_carico = parts_reaz[1].Trim();
                                    if (xnome_carico.ToLower().Contains("vento"))
                                    {
                                        // A wind term sets ndurata_vento_default whatever came
                                        // before, while a snow term sets ndurata_neve_default only
                                        // if the value so far is below 2. In '1.5*Carico da
                                        // neve+0.9*Vento' the wind value wins because it is
                                        // applied last.
                                        xdurata_comb = ndurata_vento_default;
                                    }
                                    if (xnome_carico.ToLower().Contains("carico da neve") && xdurata_comb < 2)
                                    {
                                        xdurata_comb = ndurata_neve_default;
                                    }
                                }

                                ((XmlElement)(nBase)).SetAttribute("carico_durata", xdurata_comb.ToString());
                            }



                            // A combinazione entry and a clCarico are written for every start row
                            // and for each end row that created its own node; end rows paired with
                            // a start row add nothing here. Entries are keyed by num_comb, so a
                            // later member with the same combination number overwrites the durata,
                            // sisma and tipo set by an earlier one.
                            if (xriga_inizio_comb == "in" || nuova_comb)
                            {
                                //creo/rimpiazzo il nodo delle combinazioni
                                xNode_caso = xnodeCombinazioni.SelectSingleNode("combinazione[@numero='" + num_comb.ToString() + "']");
                                if (xNode_caso == null)
                                {
                                    xNode_caso = xDoc.CreateElement("combinazione");
                                    xnodeCombinazioni.AppendChild(xNode_caso);
                                    ((XmlElement)(xNode_caso)).SetAttribute("numero", num_comb.ToString());
                                }
                                ((XmlElement)(xNode_caso)).SetAttribute("durata", xdurata_comb.ToString());
                                ((XmlElement)(xNode_caso)).SetAttribute("sisma", xtipo_asta_scritto);
                                ((XmlElement)(xNode_caso)).SetAttribute("tipo", "SLU");
                                // Seismic combinations are labelled SLV and all others SLU.
                                if (xtipo_asta_scritto != "0")
                                {
                                    ((XmlElement)(xNode_caso)).SetAttribute("tipo", "SLV");
                                }

                                // Each clCarico mirrors its XML entry: combinazione_tipo is 2 for
                                // seismic rows and 0 otherwise, with the duration found above and
                                // active flag 1. The list gets one item per such row across all
                                // members, so numbers can repeat between members.
                                xCaso = new clCarico();

                                xCaso.numero = num_comb;
                                xCaso.combinazione_tipo = 0;
                                if (xtipo_asta_scritto == "2" || xtipo_asta_scritto == "1")
                                {
                                    xCaso.combinazione_tipo = 2;
                                }
                                xCaso.durata = xdurata_comb;
                                xCaso.descrizione = "comb. " + num_comb.ToString();

                                xCaso.attiva = 1;
                                CombinazioniCarichi.Add(xCaso);


                            }



                            // The block ends at end of file or at a line shorter than 5
                            // characters; otherwise the loop continues with the next row.
                            sLine = xfile_test_open.ReadLine();
                            if (sLine == null || sLine.Length < 5)
                            {
                                break; //uscita
                            }


                        }//fine ciclo lettura gruppi di sezioni


                    }


                    //posizionamento riga su uno scospetto nuovo gruppo di sezioni
                    if (sLine == null)
                    {
                        break; //uscita
                    }
                    // The outer loop always reads the next line here, so the line that ended a
                    // force block is not itself checked for an ID:, MATERIALE: or header match.
                    sLine = xfile_test_open.ReadLine();
                    if (sLine == null)
                    {
                        break; //uscita
                    }


                }//fine ciclo lettura file verifiche c.a


            }
            catch (Exception exp)
			{
                // Any exception while parsing ends the read. Its message is shown and returned,
                // and the partly filled XML document is still saved below.
                MessageBox.Show("Errore nella lettura dei dati Edilus. \n " + exp.Message);
                f_result.Add("Errore nella lettura dei dati Edilus. \n " + exp.Message);
            }
            finally
            {
               xfile_test_open.Close();
               xfile_test_open.Dispose();
            }

			try
			{

                // The XML data file is written even when parsing failed, so the entries read
                // before the error are kept on disk.
                xDoc.Save(xfiledatiXmlSwGen);
			}
			catch (Exception exp)
			{
                MessageBox.Show("Impossibile salvare il file dati Edilus\n" + exp.Message);
                f_result.Add("Impossibile salvare il file dati Edilus\n" + exp.Message);
            }

            // Opening and disposing a reader once more throws if the listing cannot be opened,
            // before any attempt is made to delete it.
            using (xfile_test_open = new System.IO.StreamReader(lettura_file_nome))
            {
                xfile_test_open.Close();
                xfile_test_open.Dispose();
            }

            //pulizia
            try
            {
                // The export file is deleted once it has been imported without errors. A failed
                // delete is ignored.
                if (f_result.Count == 0)
                {
                    File.Delete(lettura_file_nome);
                    File.Delete(xnameFileFromJasper);
                }
            }
            catch
            {
            }

            
			this.Cursor = Cursors.Default;

            return f_result; //uscita
			

		}


	}




}
