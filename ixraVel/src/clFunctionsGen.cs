using System;

using System.Collections;

using System.Collections.Generic;

using System.Diagnostics;

using System.IO;




using System.Windows.Forms;



using System.Globalization;

namespace ixraVel
{
	partial class clFunctionsGen
	{

		//separatore_decimale e separatore_migliaia :-------------------------------

		//NON CANCELLARE

		public static string Separatore_decimale()

		{

			string separatore_virgola = "";

			// Formats 0.5 with the current culture's ToString, so the text holds either "," or "."
			// and that character is returned; if it held neither, the empty initial value would be
			// returned.
			double	d1 = 0.5;

			if (d1.ToString().Contains(","))

			{

				separatore_virgola =",";

			}

			if (d1.ToString().Contains("."))

			{

				separatore_virgola =".";

			}





			return separatore_virgola;

		}

		

		//NON CANCELLARE

		//NON CANCELLARE

		public static string string_format_decimale(int numdec)

		{

			// Zero or negative decimal counts give the integer pattern "0".
			if (numdec <= 0)

				return "0";

			string virgola = "";

			double	d1 = 3.14159265358979323846;

			string s1 = d1.ToString();

			

			if (s1.Contains(","))

			{

				virgola =",";

			}

			if (s1.Contains("."))

			{

				virgola =".";

			}



			System.Globalization.NumberFormatInfo myNFI = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;

			string s_decimale = myNFI.NumberDecimalSeparator;

			string s_migliaia = myNFI.NumberGroupSeparator;

			// The separator detected above is overwritten here, so the pattern is the same on
			// every machine: in a .NET custom format string "." is the decimal-point placeholder,
			// and ToString renders it with the current culture's separator anyway.
			virgola = ".";

			string str_format_decimale;

			str_format_decimale ="0"+ virgola;

			// Appends one "0" per decimal: numdec 3 gives "0.000", so 2.5 formats as 2.500, or
			// 2,500 on a comma culture.
			for (int i = 0; i < numdec; i++)

			{

				str_format_decimale += "0";

			}

			return str_format_decimale;

        }



		/// <summary>
		/// Parses text to a double, returning 0 for empty or unparseable input instead of throwing.
		/// </summary>
		public static double func_converti_string_to_db(string str)
		{
			if (str == "")
				return 0.0;

            // Any 'e' or 'E' hands the text to func_converti_stringE_to_db, so exponent notation
            // such as "1.5E-3" bypasses the separator handling below.
            if (str.ToLower().Contains("e"))
            {
                return func_converti_stringE_to_db(str);
            }

            // Parsing below uses the current culture's NumberFormat, so the text must use that
            // culture's separators once kf_format_str_number has processed it.
            System.Globalization.NumberFormatInfo myNFI = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
			double d0 = 0;
			string s_decimale = myNFI.NumberDecimalSeparator;
			string s_migliaia = myNFI.NumberGroupSeparator;

            if ((str.Contains(s_migliaia)) && (str.Contains(s_decimale)) && (s_migliaia != s_decimale))
			{
				try
				{
                    char char_migliaia = s_migliaia.ToCharArray()[0];
					char char_decimale = s_decimale.ToCharArray()[0];

					int i_migliaia = str.IndexOf(char_migliaia);
					int i_decimale = str.IndexOf(char_decimale);

				}

				catch
				{
				}
			}


			try
			{
                str = kf_format_str_number(str);

                d0 = Convert.ToDouble(str, myNFI); return d0;
			}
			catch
			{
            }

			return d0;
		}

        public static string string_get_message_assistenza(int UcFirst)
        {
            // UcFirst equal to 1 keeps the capital letter; any other value lowercases it so the
            // sentence can follow other text.
            string s = "C";
            if (UcFirst != 1 ) { s = "c"; }

            s = s + "ontattare il servizio di assistenza tecnica:\n";
            s += "- tel. +39 06 5550 0100 \n -email: assistenza@support.example \n";
            return s;
        }

        public static string string_get_message_info(int UcFirst)
        {
            string s = "Per informazioni:\n";
            s += "- tel. +39 06 5550 0200 \n -email: info@support.example \n";
            return s;
        }


		// Convert a string to a double if it is formatted as a double or throw exception
		public static double ConvertToDouble(string s)
		{
			// The first character of the current culture's currency decimal separator is the
			// target that both "." and "," are rewritten to in the comma branch.
			char decimalSeparator = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator[0];
			double result = 0;
			try
			{
				// A null s skips all parsing and returns 0 without throwing.
				if (s != null)
				{

					if (s.Contains(","))
					{
						result = Convert.ToDouble(s.Replace(".", decimalSeparator.ToString()).Replace(",", decimalSeparator.ToString()));

					}
					else
					{
						// Text without a comma is read in the invariant culture, so "2.75" is 2.75
						// whatever the machine settings.
						result = double.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
					}

				}

			}
			catch (Exception)
			{
				try
				{
					// First fallback: the raw text parsed in the current culture.
					result = Convert.ToDouble(s);
				}
				catch
				{
					try
					{
						// Last fallback swaps "," and "." using ";" as a temporary character, so
						// "1.234,5" becomes "1,234.5" before parsing; if this also fails the
						// caller gets a generic exception.
						result = Convert.ToDouble(s.Replace(",",";").Replace(".",",").Replace(";","."));
					}
					catch
					{
						throw new Exception("Wrong string-to-double format");
					}					
				}
			}
			return result;
		}

        public static int func_converti_string_to_int(string str)
        {
            // Empty text gives 0 directly.
            if (str == "")
                return 0;


            int i0 = 0;
            try
            {
                // Only the part before the first "." is kept, then the part before the first ",",
                // so "12.7" gives 12 and "3,9" gives 3; decimals are truncated, not rounded, and
                // "1.234" with a thousands dot gives 1.
                if (str.Contains("."))
                {
                    str = str.Split(new char[] { '.' })[0];
                }
                if (str.Contains(","))
                {
                    str = str.Split(new char[] { ',' })[0];
                }
                // Non-numeric or out-of-range Int32 text throws inside the try and the method
                // returns 0.
                i0 = Convert.ToInt32(str);
                return i0;
            }
            catch
            {
            }
            return i0;
        }

        public static int Date_get_mins_difference(DateTime start, DateTime end)
        {

            int mins = 0;
            // The cast truncates TotalMinutes toward zero: 90.9 minutes gives 90, and an end
            // earlier than start gives a negative count.
            mins = (int)end.Subtract(start).TotalMinutes;
            return mins;
        }


		public static int File_delete(string filename, int option = 0)
		{
			// An already absent file counts as success (1); 0 is returned only after Delete throws
			// and the message box has been shown.
			if (!(File.Exists (filename)) ) return 1;

			try
			{
				File.Delete( filename);
				return 1;
			}
			catch (Exception x)
			{
				System.Windows.Forms.MessageBox.Show("Impossibile eliminare il file \n" + filename + ":\n\n" + x.Message, "delete file", System.Windows.Forms.MessageBoxButtons.OK,  System.Windows.Forms.MessageBoxIcon.Hand,  System.Windows.Forms.MessageBoxDefaultButton.Button1);
			}
			return 0;
		}

		public static int Directory_create(string dirpath, int option = 0)
		{
			try
			{
                // CreateDirectory also succeeds when the folder exists and creates missing
                // parents, so 1 means the path is now present; 0 follows a displayed error.
                Directory.CreateDirectory(dirpath);
				return 1;
			}
			catch (Exception x)
			{
				System.Windows.Forms.MessageBox.Show("Impossibile creare la directory \n" + dirpath + ":\n\n" + x.Message, "crea directory", System.Windows.Forms.MessageBoxButtons.OK,  System.Windows.Forms.MessageBoxIcon.Hand,  System.Windows.Forms.MessageBoxDefaultButton.Button1);
			}
			return 0;
		}
            

            /// <summary>
            /// Reads load combinations from a semicolon-separated CSV into a temporary list, then
            /// appends them to asta.carichi. Returns the number imported, 0 for a null asta, and -1
            /// when the user cancels, no file is chosen, nothing is found or an exception occurs.
            /// </summary>
            public static int Importa_Carichi_asta_da_CSV(ref clTrave asta, string filename, int opt_msg)
            {
                if (asta == null)
                    return 0;

                

            string str = "";
            double d0 = 0;
                          


            // With opt_msg 0 and no existing file, the user first sees instructions: Yes continues
            // to the file picker, No opens the demo CSV in the startup folder's "demo" directory
            // with its associated program and ends, Cancel ends.
            if (opt_msg == 0)
            {

                if (!(File.Exists(filename)))
                {
                    str = "IMPORT CARICHI ASTA DA FILE CSV\n\n";
                    str += "Per importare i carichi da file csv : \n\n";
                    str += "1. creare un file con le sollecitazioni rispettando il formato standard.\n\n";
                    str += "2. salvare il file in una qualsiasi posizione e con qualsiasi nome (estensione csv)\n\n";
                    str += "3. selezionare il file quando richiesta in questa procedura\n\n";
                    str += "Scegli un'opzione per procedere:\n\n";
                    str += "  - SI : procedi con la procedura indicando il file csv\n\n";
                    str += "  - NO : visualizza un file csv di esempio per ripetere successivamente la procedura a file completato\n\n";
                    str += "  - Cancel : annulla la procedura\n\n";


                    System.Windows.Forms.DialogResult dr = System.Windows.Forms.MessageBox.Show(str, "Import sollecitazioni da file CSV",
                    System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question,
                    System.Windows.Forms.MessageBoxDefaultButton.Button1);

                    if (dr == System.Windows.Forms.DialogResult.Cancel)
                    {
                        return -1;
                    }
                    if (dr == System.Windows.Forms.DialogResult.No)
                    {
                        filename = Path.Combine(Application.StartupPath, "demo");
                        filename = Path.Combine(filename, "ImportCarichiAsta.csv");
                        if (!(File.Exists(filename)))
                        {
                            str = "Impossibile trovare il file " + filename + "\n\n";
                            str += "Contattare il servizio di assistenza allo 06 5550 0100 o assistenza@support.example";
                            MessageBox.Show(str, "apertura file csv demo", MessageBoxButtons.OK);
                            return -1;
                        }
                        Process.Start(filename);

                        return -1;
                    }
                }
            }


            try
            {

            // If filename still does not exist, an open dialog lets the user pick one; closing it
            // without a valid file returns -1.
            if (!(File.Exists(filename)))
            {
                System.Windows.Forms.OpenFileDialog openf1 = new System.Windows.Forms.OpenFileDialog();

                openf1.Filter = "csv(*.csv)|*.csv";
                openf1.ShowDialog();
                if (!(File.Exists(openf1.FileName)))
                {
                    return -1;
                }
                filename = openf1.FileName;
            }
                


            if (!(File.Exists(filename)))
            {
                return -1;
            }


            //parte la procedura vera e propria:

                string unit_misura_F = "";
                string unit_misura_M = "";
                string strh = "";
                int i1 = 0;
                string str_header = "";
                List<clCarico> lista_carichi = new List<clCarico>();
                // Every row, header and unit rows included, must have at least ten fields; a
                // shorter row stops the reading.
                int num_colonne = 10;

                clCarico cTmp;
                


                using (StreamReader tr = new StreamReader(filename))
                {

                    // fiso_to_kN stays 0 unless the force unit is recognised, which later makes
                    // the moment factor 0 and triggers the units error.
                    double fiso_to_kN = 0.0;
                    double miso_to_kNm = 1.0;

                    //indici di colonna
                    int index_fz = 0;
                    int index_mx = 0;
                    int index_my = 0;
                    int index_fx = 0;
                    int index_fy = 0;
                    int index_mz = 0;

                    // Line one holds the column names: "n"/"fz", "vx"/"fx", "vy"/"fy", "mx", "my"
                    // and "mz" are matched case-insensitively within the first ten fields, and a
                    // later duplicate overwrites an earlier index.
                    strh = tr.ReadLine();
                    if (strh != null)
                    {
                        string[] firstVals = strh.Split(new char[] { ';' });



                        if (firstVals.Length >= num_colonne)
                        {

                            for (i1 = 0; i1 < num_colonne; i1++)
                            {
                                str_header = firstVals[i1].Trim().ToLower();
                                if ((str_header == "n") || (str_header == "fz"))
                                    index_fz = i1;
                                if ((str_header == "vx") || (str_header == "fx"))
                                    index_fx = i1;
                                if ((str_header == "vy") || (str_header == "fy"))
                                    index_fy = i1;
                                if (str_header == "mx")
                                    index_mx = i1;
                                if (str_header == "my")
                                    index_my = i1;
                                if (str_header == "mz")
                                    index_mz = i1;
                            }

                            // The product is zero when any of the six columns is missing and also
                            // when one sits in column 0, so all six must be in columns 1 to 9;
                            // columns 0 to 2 are read below as number, name and type.
                            if ((index_fz * index_fx * index_fy * index_mx * index_my * index_mz) == 0)
                            {
                                System.Windows.Forms.MessageBox.Show("Impossibile determinare le sollecitazioni nel tabulato", "errore in fase di import",
                                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand,
                                    System.Windows.Forms.MessageBoxDefaultButton.Button1);
                            }
                            else
                            {
                                // Line two holds the units, read from the Fz column for forces and
                                // from the Mx column for moments.
                                strh = tr.ReadLine();
                                if (strh != null)
                                {
                                    firstVals = strh.Split(new char[] { ';' });
                                    if (firstVals.Length >= num_colonne)
                                    {
                                        str_header = firstVals[index_fz].Trim().Replace("(", "").Replace("[", "").Replace("]", "").ToLower();
                                        // Scale to kN: "kn" 1, "kg" and "dan" 0.01, "t" 10, "n"
                                        // 0.001; brackets and parentheses are stripped first, so
                                        // "[kN]" and "(kn)" both match.
                                        if (str_header == "kn")
                                        {
                                            fiso_to_kN = 1.0;
                                        }


                                        if (str_header == "kg")
                                        {
                                            fiso_to_kN = 0.01;
                                        }
                                        if (str_header == "dan")  // decanewton
                                        {
                                            fiso_to_kN = 0.01;
                                        }
                                        if (str_header == "t")
                                        {
                                            fiso_to_kN = 10.0;
                                        }
                                        if (str_header == "n")
                                        {
                                            fiso_to_kN = 0.001;
                                        }
                                        unit_misura_F = str_header;




                                        // Removing the force unit from the moment unit leaves the
                                        // length part: "kncm" leaves "cm" and a factor of 0.01,
                                        // "knmm" gives 0.001, and any other remainder such as "m"
                                        // keeps 1.
                                        unit_misura_M = firstVals[index_mx].Trim().Replace("(", "").Replace("[", "").Replace("]", "").ToLower();
                                        unit_misura_M = unit_misura_M.Replace(unit_misura_F, "").Trim();
                                        if (unit_misura_M == "mm")
                                        {
                                            miso_to_kNm = 0.001;
                                        }
                                        if (unit_misura_M == "cm")
                                        {
                                            miso_to_kNm = 0.01;
                                        }
                                        // The moment factor is the force factor times the length
                                        // factor, e.g. "t" with "tcm" gives 10 × 0.01 = 0.1.
                                        miso_to_kNm = fiso_to_kN * miso_to_kNm;

                                        if (miso_to_kNm == 0.0)
                                        {
                                            System.Windows.Forms.MessageBox.Show("Impossibile determinare le unità di misura delle sollecitazioni",
                                                "Import sollecitazioni da file csv",
                                                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand,
                                                System.Windows.Forms.MessageBoxDefaultButton.Button1);
                                        }
                                        else
                                        {
                                            int n_righe_bianche = 0;
                                            int max_righe_bianche_consecutive = 3;
                                            while (true)
                                            {
                                                strh = tr.ReadLine();
                                                if (strh == null)
                                                    break;
                                                firstVals = strh.Split(new char[] { ';' });
                                                if (firstVals.Length < num_colonne)
                                                    break;

                                                // A row with empty Fz and Mx counts as blank. The
                                                // loop stops at the third consecutive blank row.
                                                if ((firstVals[index_fz].Trim() == "") && (firstVals[index_mx].Trim() == ""))
                                                {
                                                    n_righe_bianche++;
                                                    if (n_righe_bianche < max_righe_bianche_consecutive)
                                                        continue;
                                                    else
                                                        break;
                                                }

                                                n_righe_bianche = 0;
                                                cTmp = new clCarico();
                                                // The number comes from column 0; a 0 (empty or
                                                // unparseable) or a number that func_find_carico
                                                // already finds in this import is replaced by
                                                // get_num_new_carico on the temporary list.
                                                int i_num_comb = func_converti_string_to_int(firstVals[0]);
                                                clCarico cTMPi = func_find_carico("", i_num_comb,ref lista_carichi);

                                                if ((i_num_comb == 0) || (cTMPi != null))
                                                {
                                                    i_num_comb = get_num_new_carico(ref lista_carichi); ;
                                                }

                                                cTmp.numero = i_num_comb;
                                                // Column 1 names the combination, defaulting to
                                                // "comb. " plus its number; the same text fills nome
                                                // and descrizione.
                                                str_header = firstVals[1].Trim();
                                                if (str_header == "")
                                                    str_header = "comb. " + cTmp.numero.ToString();
                                                cTmp.nome = str_header;
                                                cTmp.descrizione = str_header;

                                                // Column 2 sets combinazione_tipo: "slv", "sld",
                                                // "slo" or "slc" give 2 and also durata 4, "sle"
                                                // gives 1, anything else 0.
                                                str_header = firstVals[2].Trim().ToLower();
                                                cTmp.combinazione_tipo = 0;
                                                if ((str_header == "slv") || (str_header == "sld") || (str_header == "slo") || (str_header == "slc"))
                                                    cTmp.combinazione_tipo = 2;
                                                if ((str_header == "sle"))
                                                    cTmp.combinazione_tipo = 1;
                                                if (cTmp.combinazione_tipo == 2)
                                                    cTmp.durata = 4;

                                                // Each cell is parsed with
                                                // func_converti_string_to_db, so unparseable cells
                                                // become 0, then scaled, forces by fiso_to_kN and
                                                // moments by miso_to_kNm; e.g. "25" under a "t" unit
                                                // gives Fz 250.
                                                d0 = func_converti_string_to_db(firstVals[index_fz]);
                                                cTmp.Fz = fiso_to_kN * d0;

                                                d0 = func_converti_string_to_db(firstVals[index_fx]);
                                                cTmp.Fx = fiso_to_kN * d0;

                                                d0 = func_converti_string_to_db(firstVals[index_fy]);
                                                cTmp.Fy = fiso_to_kN * d0;

                                                d0 = func_converti_string_to_db(firstVals[index_mx]);
                                                cTmp.Mx = miso_to_kNm * d0;

                                                d0 = func_converti_string_to_db(firstVals[index_my]);
                                                cTmp.My = miso_to_kNm * d0;

                                                d0 = func_converti_string_to_db(firstVals[index_mz]);
                                                cTmp.Mz = miso_to_kNm * d0;

                                                lista_carichi.Add(cTmp);

                                            }

                                        }

                                    }

                                }
                            }





                        }

                    }

                    str_header = "";





                }



                // num_colonne is reused from here on as the count of combinations read.
                num_colonne = lista_carichi.Count;
                if (num_colonne == 0)
                {
                    System.Windows.Forms.MessageBox.Show("Non sono state trovate sollecitazioni nel file \n " + filename, "Import carichi da file csv",
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning,
                        System.Windows.Forms.MessageBoxDefaultButton.Button1);
                    return -1;
                }

                // The user is asked only when the beam already has loads: Yes clears them, No
                // keeps them and renumbers clashing imports, Cancel returns -1 before anything is
                // added.
                switch (asta.carichi.Count)
                {
                    case 0:
                        break;
                    default:
                        str = "Sono state caricate " + num_colonne.ToString() + " combinazioni di carico.\n\n";
                        if (num_colonne == 1)
                            str = "E' stata caricata 1 combinazione di carico.\n\n";
                        str = str + "L'asta ha già " + asta.carichi.Count.ToString() + " sollecitazioni assegnate, vuoi eliminarle?\n\n";
                        str = str + "- SI : elimina le sollecitazioni già presenti e importa le nuove\n\n";
                        str = str + "- NO : mantiene le sollecitazioni presenti e aggiunge le nuove rinumerandole automaticamente";

                        System.Windows.Forms.DialogResult dr = System.Windows.Forms.MessageBox.Show(str, "Import sollecitazioni da file CSV",
                       System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question,
                       System.Windows.Forms.MessageBoxDefaultButton.Button1);
                        if (dr == System.Windows.Forms.DialogResult.Cancel)
                        {
                            return -1;
                        }
                        if (dr == System.Windows.Forms.DialogResult.Yes)
                            asta.carichi.Clear();
                        break;
                }
                foreach (clCarico cImp in lista_carichi)
                {
                    int i_num_comb = cImp.numero;
                    // Numbers are checked again against asta.carichi; a 0 or a clash gets a fresh
                    // number, and every occurrence of the old number's text in nome and
                    // descrizione is replaced, so "comb. 3" renumbered to 7 becomes "comb. 7".
                    clCarico cTMPi = func_find_carico ("", i_num_comb, ref asta.carichi);
                    if ((i_num_comb == 0) || (cTMPi != null))
                    {
                        i_num_comb = get_num_new_carico(ref asta.carichi);
                        cImp.nome = cImp.nome.Replace(cImp.numero.ToString(), i_num_comb.ToString());
                        cImp.descrizione = cImp.descrizione.Replace(cImp.numero.ToString(), i_num_comb.ToString());
                    }
                    cImp.numero = i_num_comb;

                    asta.carichi.Add(cImp);

                }

                str = "Sono state importate " + num_colonne.ToString() + " combinazioni di sollecitazioni.";
                if (num_colonne == 1)
                {
                    str = "Sono state importate le sollecitazioni per 1 combinazione di carichi.";
                }
                str += "\n\nE' responsabilità dell'utente verificare la correttezza dei dati effettuando dei controlli sui carichi importati.";

                MessageBox.Show(str, "Import carichi da file csv", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                return num_colonne;

            }

            catch (Exception e1)
            {
                MessageBox.Show("Errore in fase di import delle sollecitazioni:\n\n" + e1.Message, "errore in fase di import", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                return -1;
            }



		//fine func..
		}


		public static string MappeSismicheExe_Path()
		{
            // search_software_installed_path returns "|"-separated text whose first field is used
            // as the folder; an empty folder or a missing MappeSismiche.exe inside it gives "".
            string path1 = search_software_installed_path("mappesismiche");
            path1 = path1.Split(new char[] { '|' })[0];
            if (path1 == "")
                return "";

            string strexe = "MappeSismiche.exe";
			string file1 = Path.Combine(path1, strexe);
			if (!(File.Exists (file1)))
			{
				return "";
			}
			return file1;
          
		}

        public static double MappeSismicheInstalledVersion()
        {
            // Returns -1 when the application's path is not found, 0 when upd.dat is missing or
            // lacks the key, otherwise the parsed value of the first "dataCurrdb_mappe" line.
            string path1 = search_software_installed_path("mappesismiche");
            if (path1 == "")
                return -1;

            string file1 = Path.Combine (frmMain.DirTmp,   "upd.dat");
            // The file read is upd.dat in frmMain.DirTmp, built by filename_update_data with an
            // empty folder argument.
            file1 = filename_update_data ("");

            if (!(File.Exists (file1)))
				return 0;

			double d0 = 0;
			using (StreamReader tr = new StreamReader(file1))
			{
                string strh = "";
                string[] str_items;
                while (true)
                {
                    strh = tr.ReadLine();
                    if (strh == null)
                         break;
                    // Lines are split on ":" and only the second field is parsed, so
                    // "dataCurrdb_mappe:123" gives 123; lines without ":" are skipped.
                    str_items = strh.Split(new char[] { ':' });
                    if (str_items.Length < 2)
                        continue;
                    if (str_items[0].Trim() != "dataCurrdb_mappe")
                        continue;
                    d0 = func_converti_string_to_db(str_items[1]);
                    break;
                }
				tr.Close();
			}
			return d0;
		}

        public static IDictionary<string, string> MappeSismicheInstalledVersion_readdata()
        {
            // Builds a dictionary from every "key:value" line of upd.dat in frmMain.DirTmp, or
            // returns null when the file is missing.
            IDictionary<string, string> dictini = new Dictionary<string, string>();

            
            string file1 = Path.Combine (frmMain.DirTmp,   "upd.dat");
            if (!(File.Exists (file1)))
                return null;

            using (StreamReader tr = new StreamReader(file1))
			{
                string strh = "";
                string[] str_items;
                while (true)
                {
                    strh = tr.ReadLine();
                    if (strh == null)
                         break;
                    str_items = strh.Split(new char[] { ':' });
                    if (str_items.Length < 2)
                        continue;
                    // Fields from index 1 onward are joined again with ":" through
                    // array_string_to_string, so values that contain colons themselves keep them.
                    string strval = array_string_to_string(str_items, 1,-1,":");
                    // Keys are not trimmed, and a repeated key makes Dictionary.Add throw
                    // ArgumentException, which this method does not catch.
                    dictini.Add(str_items[0],strval );
                    
                }
				tr.Close();
			}
			return dictini;
		}

        public static double Sa_721(double qx, double Wtot, clParCalcolo ParCalcolo)
        {
            // Returns the design spectrum value at ParCalcolo.T1 times Wtot, divided by qx; a null
            // ParCalcolo gives 0.
            if (ParCalcolo == null)
                return 0;
            // A negative qx means "take ParCalcolo.q", and the zero check comes after it, so a
            // zero q from ParCalcolo also becomes 1 and the division below never uses zero.
            if (qx < 0)
                qx = ParCalcolo.q;
            if (qx == 0)
                qx = 1;

            // The spectrum points are recomputed from ParCalcolo on every call before Sed is
            // evaluated.
            clSpettro spettro = new clSpettro();
            spettro.calcola_punti_spettro(ref ParCalcolo);
            double alpha = 1;

            // ks is applied only when qx is exactly 1.
            bool bapplica_ks = false;
            if (qx == 1)
                bapplica_ks = true;
            double sa721 = spettro.Sed(ParCalcolo.T1, 2, bapplica_ks,ref  ParCalcolo);
            // Non-positive weight becomes 1, so the result is then the spectral value over qx;
            // e.g. Sed 0.3, Wtot 100 and qx 2 give 15.
            if (Wtot <= 0)
                Wtot = 1;

            double fi = sa721 * alpha * Wtot / (qx);
            return fi;
        }

        public static double Sa_78152(double qx, double Wtot, double zH, clParCalcolo ParCalcolo)
        {
            if (ParCalcolo == null)
                return 0;
            if (qx < 0)
                qx = ParCalcolo.q;
            if (qx == 0)
                qx = 1;
            // A negative zH is taken from ParCalcolo.H, and any value still outside 0 to 1 becomes
            // 1.
            if (zH < 0)
                zH = ParCalcolo.H;
            if ((zH < 0) || (zH > 1))
                zH = 1;

            clSpettro spettro = new clSpettro();
            spettro.calcola_punti_spettro(ref ParCalcolo);


            bool bapplica_ks = true;
            // The spectrum is read at period 0 with ks applied.
            double sa78152 = spettro.Sed(0, 2, bapplica_ks,ref  ParCalcolo);
            if (Wtot <= 0)
                Wtot = 1;
            // Amplification is max(1, 1.5(1+zH) − 0.5): zH 0 gives 1, 0.5 gives 1.75, 1 gives 2.5;
            // the result is that times the spectral value times Wtot, over qx.
            double spettro_rid = sa78152 * Math.Max(1, 1.5 * (1 + zH) - 0.5);
            double fi = spettro_rid * Wtot / (qx);
            return fi;
        }


        public static bool MappeSismicheApp_is_running()
        {

            Process[] apps1 = Process.GetProcesses();

            bool bret = false;
            // Process names are matched case-insensitively by substring, and the first match ends
            // the scan with true.
            foreach (Process app in Process.GetProcesses() )

            {
                if (app.ProcessName.ToLower().Contains("mappesismiche"))
                {
                    bret = true;
                    break;
                }
            }
            return bret;
        }


        public static int MappeSismicheCheck_installed(int option)
		{
			try
			{
                int checksw = 0;
                // The check runs only when option is 1 or the sum of frmMain.Auth_BH, Auth_PF and
                // Auth_XLam is positive; otherwise it returns 1 at once. Overall it returns 0 when
                // upd.dat is missing or a download window was opened, and 1 in the other cases,
                // including any exception.
                if (option == 1)
                    checksw = 1;


                if ((frmMain.Auth_BH + frmMain.Auth_PF + frmMain.Auth_XLam) > 0)
                    checksw = 1;

                if (checksw == 0)
				{
					return 1;
				}

				string str1 = "";
				string link1="";
				string datastrup_mappe = "";

				double ddataCurr_mappe=0;

				double ddataUp=0;



                string strd = "";
                
                

                double dataCurrdb__mappe = MappeSismicheInstalledVersion();
                //dataCurrdb__mappe è:
                //-1 se il software non è insixsania
                // 0 se upd.dat non è disponibile
                // maggiore di 0 se l'applicazione è installata ed è stato fatto almeno 1 update
                IDictionary<string, string> dictini = MappeSismicheInstalledVersion_readdata();

                if (dictini == null)
                {
                    //esiste il database ma non upd.dat -> update non ancora fatto
                    return 0;
                }

                if (dictini.ContainsKey("dataCurr"))
                    strd = dictini["dataCurr"];

                if (dictini.ContainsKey("dataCurr"))
                    strd = dictini["dataCurr"];

                if (dictini.ContainsKey("datastrup_mappe"))
                    datastrup_mappe = dictini["datastrup_mappe"];


                if (dictini.ContainsKey("ires_mappe"))
                {
                    int iresponse=func_converti_string_to_int(dictini["ires_mappe"]);
                }

 
				if (dictini.ContainsKey("link") )
				{
						link1 = dictini["link"];
				}
              


                // ddataUp, parsed from the dataUp_Mappe entry, is compared below with the
                // installed value; a missing key leaves it 0, so no update is offered.
                if (dictini.ContainsKey("dataUp_Mappe"))
                    ddataUp = func_converti_string_to_db(dictini["dataUp_Mappe"]);

                if (dictini.ContainsKey("dataCurr_mappe"))
                    ddataCurr_mappe = func_converti_string_to_db(dictini["dataCurr_mappe"]);

                if (dictini.ContainsKey("iresponse"))
                {
                    int iresponse = func_converti_string_to_int(dictini["iresponse"]);
                }
                    
                

                    
				DialogResult dr;

				// When the application is not found, Yes opens frmWeb with modo set to
				// "downloadNew|" plus the link text; every answer returns 0.
				if (dataCurrdb__mappe  == -1)
				{
					str1 = "Impossibile trovare l'applicazione 'mappe sismiche 2.0'.\n\n";
	
					str1 = str1 + "Vuoi scaricare e installare ora l'applicazione?";
					dr = MessageBox.Show( str1,  "mappe sismiche 2.0", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning,  MessageBoxDefaultButton.Button1);
					if (dr == DialogResult.Yes)
					{
						frmWeb fm1 = new frmWeb();
						fm1.modo = "downloadNew"  + "|" + link1 ;

						fm1.Show() ;
						return 0;
					}
					return 0;
				}

				// An update is offered only when the installed value is positive, lower than
				// ddataUp and a link is present; an equal or higher value falls through to return
				// 1.
				if ((dataCurrdb__mappe  > 0) && (dataCurrdb__mappe  < ddataUp) && (link1 != ""))
				{
					str1 = "Sono disponibili aggiornamenti dell'applicazione 'MappeSismiche' basata su googlemap:\n\n";
					string str_data_up = "";
					// Eight or more characters in year-month-day digit order are rearranged as
					// day-month-year with dashes; shorter text leaves the date empty.
					if (datastrup_mappe.Length>=8)
						str_data_up = datastrup_mappe.Substring(6,2)+"-"+datastrup_mappe.Substring(4,2)+"-"+datastrup_mappe.Substring(0,4);

					string str_data_curr = "";
                   // The installed value is turned back into text with double.ToString, so the
                   // same eight-digit layout is expected from it.
                   string estr= dataCurrdb__mappe.ToString();
                    if (estr.Length >= 8)
                        str_data_curr = estr.Substring(6, 2) + "-" + estr.Substring(4, 2) + "-" + estr.Substring(0, 4);


						str1 = str1 + " - aggiornamento del " + str_data_up +  "\n\n";
					str1 = str1 + "(versione attualmente installata del " + str_data_curr +  ")\n\n";

					str1 = str1 + "Vuoi scaricare e installare ora gli aggiornamenti?";
					dr = MessageBox.Show( str1,  "aggiornamento software", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question,  MessageBoxDefaultButton.Button1);
					// Yes opens the download window and returns 0; No or Cancel return 1.
					if (dr == DialogResult.Yes)
					{
						frmWeb fm1 = new frmWeb();
						fm1.modo = "downloadNew"  + "|" + link1 ;

						fm1.Show() ;
						return 0;
					}
					return 1;
				}


            }

                catch (Exception ex1)
                {
                }
			return 1;

		}

     
        public static double interpola_param_sismici_NOOOO (double p1, double p2, double Tr1, double Tr2, double Tr)
        {
            //eliminando il termine 1/log(Tr2/Tr1) riotteniamo valore del delta ovviamente...
            //se utilizzato in frmMappeSismiche esso restituisce (nei casi analizzati) il medesimo risultato di quanto stimato dal sito INGV.
            double ret = 0;

            // Log-log interpolation: ln p varies linearly with ln Tr between (Tr1, p1) and (Tr2,
            // p2); e.g. p1 0.1, p2 0.2, Tr1 50, Tr2 100, Tr 70.71 gives 0.1·2^0.5 ≈ 0.141. Tr
            // equal to Tr1 returns p1 and Tr equal to Tr2 returns p2.
            ret = Math.Log(p1) + (Math.Log(p2 / p1)) / Math.Log(Tr2 / Tr1) * Math.Log(Tr / Tr1) ;
            ret = Math.Exp(ret);

            return ret;
        }

        public static List<string[]> INGV_get_4_closest_pt(double latitudine, double longitudine, string File_csv)
        {
            List<string[]> punti = new List<string[]> { };
            // An empty path selects files\INGV_allB.csv in the application startup folder; a
            // missing file shows a warning and returns null.
            if (File_csv == "")
                File_csv = Path.Combine (Path.Combine (Application.StartupPath, "files"), "INGV_allB.csv");
            
            string ls_msg_err = "";
            if (!(File.Exists(File_csv)))
            {
                ls_msg_err = "Impossibile aggiornare i parametri sismici:\n file mappe sismiche non trovato..";
                System.Windows.Forms.MessageBox.Show(ls_msg_err, "mappe sismiche", System.Windows.Forms.MessageBoxButtons.OK,
                System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);

                return null;

            }

            int i = 0;
            bool bErr = true;
            // dist_max starts at 1000 and ends as the smallest distance of any point that filled a
            // quadrant slot.
            double dist_max = 1000;
            try
            {
                string strLine = "";
                string[] rowvalues;
                string id_pt = "";
                double lat, lon;
                double d_dist;
                string[] values1;
                // Each quadrant keeps its own best distance, starting at 10000 so the first
                // candidate in it always wins.
                double dd_lat_lon_max = 10000;
                double dlatmax = dd_lat_lon_max, dlonmax = dd_lat_lon_max, dlatmin = dd_lat_lon_max, dlonmin = dd_lat_lon_max;
                using (StreamReader sr = new StreamReader (File_csv)) {
                strLine = "";
                string[] header = null;
                // Slot 0 holds the header and slots 1 to 4 the nearest point in each quadrant; an
                // unfilled slot keeps a one-element array holding an empty string.
                punti.Add(new string[] { "" });
                punti.Add(new string[] { "" });
                punti.Add(new string[] { "" });
                punti.Add(new string[] { "" });
                punti.Add(new string[] { "" });
                while ((strLine = sr.ReadLine() )!= null)
                {
                        // Double quotes are removed before splitting on ";".
                        strLine = strLine.Replace("\"","");
                    if (header == null)
                    {
                        header = strLine.Split(new char[] { ';' });
                        punti[0] = header;
                    } else
                    {

                   
                    i++;
                    id_pt = "";
                    rowvalues = strLine.Split(new char[] { ';' });
                    id_pt = rowvalues[0].Trim();
                    // A data row whose first field is "id" replaces the header in slot 0.
                    if ( (id_pt.ToLower() == "id"))		
                    {
                      values1 = strLine.Split(new char[] { ';' });
                        if (punti.Count > 0)
                         punti[0] = values1;
                        if ( punti.Count == 0)
                         punti.Add( values1) ;
                    }
                    else
                    {

                        // Longitude is column 1 and latitude column 2; a 0 in either, including
                        // unparseable text, aborts the search with null. A row with fewer than
                        // three fields throws, is caught, and also yields null.
                        lon = func_converti_string_to_db(rowvalues[1].Trim());
                        lat = func_converti_string_to_db(rowvalues[2].Trim());
                        if (lon == 0 || lat == 0)   //se non trova i punti lon e lat sono false (!) cioè 0 e torna null
                        {
                            return null;
                        }

                        // Distance is Euclidean in degrees, with no correction of longitude for
                        // latitude.
                        d_dist = Math.Sqrt(Math.Pow(lat - latitudine,2) + Math.Pow(lon - longitudine,2));
                         
                        // An exact coordinate match returns only the header and that row, two
                        // entries in all, so no quadrant neighbours are needed.
                        if ((lon == longitudine) && (lat == latitudine))
                        {
                            punti.RemoveAt(4);
                            punti.RemoveAt(3);
                            punti.RemoveAt(2);
                            punti.RemoveAt(1);
                            punti.Add(rowvalues);
                            return punti;
                        }

                        // Slot 1 takes points north-west of the target (greater lat, smaller lon),
                        // slot 2 north-east, slot 3 south-east, slot 4 south-west; a point sharing
                        // the target's exact lat or lon fits no quadrant.
                        if ((d_dist < dlatmax) && (lat > latitudine) && (lon < longitudine))
                        {
                            dlatmax = d_dist;
                            strLine.Split(new char[] { ';' });
                            punti[1] = rowvalues;
                            dist_max = Math.Min(dist_max, d_dist);
                        }
                        if ((d_dist < dlonmax) && (lat > latitudine) && (lon > longitudine))
                        {
                            dlonmax = d_dist;
                            strLine.Split(new char[] { ';' });
                            punti[2] = rowvalues;
                            dist_max = Math.Min(dist_max, d_dist);
                        }
                        if ((d_dist < dlonmin) && (lat < latitudine) && (lon > longitudine))
                        {
                            dlonmin = d_dist;
                            strLine.Split(new char[] { ';' });
                            punti[3] = rowvalues;
                            dist_max = Math.Min(dist_max, d_dist);
                        }
                        if ((d_dist < dlatmin) && (lat < latitudine)  && (lon < longitudine))
                        {
                            dlatmin = d_dist;
                            strLine.Split(new char[] { ';' });
                            punti[4] = rowvalues;
                            dist_max = Math.Min(dist_max, d_dist);
                        }

                    }
                }

                }
                sr.Close();
                // bErr is cleared only after the whole file has been read without an exception, so
                // any read or parse error leads to null below.
                bErr = false;
                }
            } catch (Exception ex)
            {

            }

            if (bErr) { return null; }
            // Unless the result is an exact match, when the nearest neighbour is more than 0.08
            // degrees away every slot must hold a row of at least 30 fields; an unfilled quadrant
            // then reports the point as outside the grid and returns null. Within 0.08, unfilled
            // slots are returned unchanged.
            if (punti.Count != 2 && dist_max > 0.08)  //in queste condizioni il punto è sicuramente fuori dal reticolo
            {
                foreach (string[] vv in punti)
                {
                    if (vv == null)
                        bErr = true;
                    if (vv.Length < 30)
                        bErr = true;
                    if (bErr)
                    {
                        ls_msg_err = "Attenzione! Il punto di coordinate :\n   - lat " + latitudine.ToString() + " N\n";
                        ls_msg_err = ls_msg_err + "   - lon " + longitudine.ToString() + " E\n è fuori dal reticolo delle mappe INGV.";
                        System.Windows.Forms.MessageBox.Show(ls_msg_err, "mappe sismiche", System.Windows.Forms.MessageBoxButtons.OK, 
                           System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                        return null;
                    }
                }
            }

            return punti;
        }

       

        public static double INGV_interpolazione_log(double p1, double p2, double Tr1, double Tr2, double Tr)
        {
            double delta;
            // Same form as interpola_param_sismici_NOOOO: ln p1 plus ln(p2/p1) scaled by
            // ln(Tr/Tr1)/ln(Tr2/Tr1), then exponentiated; p1 and p2 must be positive for the
            // logarithms, and Tr equal to Tr1 gives p1.
            delta = Math.Log(p1) + Math.Log(p2 / p1) * Math.Log(Tr / Tr1) / (Math.Log(Tr2 / Tr1) );

            _ = Math.Log(p1);
            _ = Math.Log(p2 / p1);
            _ = Math.Log(Tr / Tr1);
            _ = Math.Log(Tr2 / Tr1);

            delta = Math.Exp(delta);
            return delta;
        }

        // find maximum ascii code in string
        public static int Ascii_code_max(string str)
        {
            // Returns the highest UTF-16 code unit, so "Ab" gives 98; an empty string gives 0, and
            // a null throws inside the try, so it also gives 0.
            int max_code = 0;
            try
            {
                //https//stackoverflow.com/questions/3784477/c-sharp-string-to-char-array
                char[] charArray1 =  str.ToCharArray();
                for (int i = 0; i < charArray1.Length; i++)
                {
                    max_code = Math.Max(max_code, (int)charArray1[i]);    
                }                    
            } catch
            {
            }
            return max_code;
        }

		public static double[] constraints_from_descr(string descr)
		{
			// Six flags, where 1 marks a restrained component and 0 a free one; empty or
			// unrecognised codes give all zeros.
			double[] ret = new double[6];
			if (descr == "")
				return ret;
			// Codes are upper-cased and compared exactly, so at most one branch applies: "I" and
			// "F" restrain all six, "C" the first three, "CF" the first three and the last, "L"
			// none.
			descr = descr.ToUpper();
			if ((descr == "I") || (descr == "F"))
				ret = new double[] { 1, 1, 1, 1, 1,1 };
			if ((descr == "RX") || (descr == "FX"))
				ret = new double[]{1,1,1,0,1,1};
			if ((descr == "RY") || (descr == "FY"))
				ret = new double[]{1,1,1,1,0,1};
			if (descr == "RZ")
				ret = new double[] { 1, 1, 1, 1, 1, 0 };
			if (descr == "C")
				ret = new double[] {1,1,1,0,0,0};
			if (descr == "CF")
				ret = new double[] { 1, 1, 1, 0, 0, 1 };
			if (descr == "L")
				ret = new double[] {0,0,0,0,0,0};
			// TXB, TYB and TZB set a single flag on the all-zero array, e.g. "TYB" gives
			// {0,1,0,0,0,0}.
			if (descr == "TXB")
				ret[0] = 1;
			if (descr == "TYB")
				ret[1] = 1;
			if (descr == "TZB")
				ret[2] = 1;
			if (descr == "CCX")
				ret = new double[] {0,1,1,1,0,0};
			if (descr == "CCY")
				ret = new double[] {1,0,1,0,1,0};
			return ret;
		}

        //load types
        public static string Load_get_type(int index, string tag)
		{
			// The tag checks run in order and a later match wins: "variabile sismica" starts with
			// "var" (2) but also contains "sism", ending at 5; an unmatched tag keeps the caller's
			// index.
			tag = tag.ToLower();
			if (tag == "pp")
				index = 1;
			if (tag.StartsWith("perm") || tag.StartsWith("peso"))
				index = 1;
			if (tag.StartsWith("var"))
				index = 2;
			if (tag.StartsWith("neve") )
				index = 3;
			if (tag.StartsWith("vento"))
				index = 4;
			if (tag.Contains("sism"))
				index = 5;

			// Negative or past-the-end indices fall back to entry 0 of LoadTypes.
			if (index < 0) index = 0;
			if (index >= LoadTypes.Length)
				index = 0;
			return LoadTypes[index];
		}

        public static void inizializza_computo(ref clcomputo computo, string mode)
		{
			// computo is passed by ref so that a null argument is replaced by a new instance the
			// caller receives before inzializza runs.
			if (computo == null)
				computo = new clcomputo();
			computo.inzializza(mode);
        }

        public static string filename_update_data(string dirtemp)
        {
            // An empty folder defaults to frmMain.DirTmp.
            if (dirtemp == "")
                dirtemp = frmMain.DirTmp;
            string filename = Path.Combine(dirtemp, "upd.dat");
            return filename;
        }

        public static string filename_dativerifica_travi(string dirtemp,   string basename)
        {
            if (dirtemp == "")
                dirtemp = frmMain.DirTmp;
            // basename is prepended with no separator: "prj_" gives "prj_dataver_travi.dax" in the
            // chosen folder.
            string filename = basename;
            filename += "dataver_travi.dax";
            filename = Path.Combine(dirtemp, filename);
            return filename;
        }

        public static string filename_trave_dataverifica(string dirtemp,  string basename, int trave_numero  )
        {
            if (dirtemp == "")
                dirtemp = frmMain.DirTmp;

            string filename = basename;
            // trave_numero 7 with basename "prj_" gives "prj_dataver_trave_7.dax".
            filename = filename + "dataver_trave_" + trave_numero.ToString() +".dax";
            filename = Path.Combine(dirtemp, filename);
            return filename;
        }

        public static string filename_nodal_loadcases_forces (string dirtemp, string basename )
        {
            if (dirtemp == "")
                dirtemp = frmMain.DirTmp;
            string filename = basename;
            // Same prefix rule as above, with the suffix "nlcf.dax".
            filename += "nlcf.dax";
			filename = Path.Combine(dirtemp, filename);
			return filename;
		}


        public static string filename_nodal_combined_forces(string dirtemp, string basename)
        {
            if (dirtemp == "")
                dirtemp = frmMain.DirTmp;
            string filename = basename;
            // Same prefix rule, with the suffix "nccf.dax".
            filename += "nccf.dax";
            filename = Path.Combine(dirtemp, filename);
            return filename;
        }



    }

}
