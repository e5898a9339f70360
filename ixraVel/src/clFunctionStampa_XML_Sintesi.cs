/*
 * Builds two summary tables of ultimate-limit-state checks on timber beams and appends them to an
 * XML print node, with an optional heading and legend. The first table covers bending with axial
 * force (PF) and the second covers shear-torsion (VT). The method first counts the beams that
 * exist and carry a non-negative first SLU coefficient. It then scans the results file once,
 * storing each beam's envelope entries in a dictionary keyed by entry name and beam number. Both
 * table passes walk the beam list with the same filter, take forces and factors from that
 * dictionary and safety coefficients from the beam itself, and fill a string grid handed to
 * stampa_xml_crea_tabella. Any exception ends the whole print with a message box and a false
 * result.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ixraVel
{
    partial class clFunctionStampa
    {
        /// <summary>
        /// Stampa i risultati sintetici delle verifiche SLU travi su elemento xml di stampa
        /// </summary>
        /// <param name="Travi">Array di travi con le informazioni sulle verifiche effettuate</param>
        /// <param name="filedata">nome del file .out contenente i risultati dele calcolo</param>
        /// <param name="titolo">Titolo del paragrafo contenente la tabella</param>
        /// <param name="cap_par">Capitolo/paragrafo da inserire in caso di titolo di livello H1</param>
        /// <param name="tab_singoli">[0]=tabelle singole (attiva|disattiva)</param>
        /// <param name="blegenda">0=no legenda, 1=stampa legenda</param>
        /// <param name="Progetto">Informazioni generiche di progetto</param>
        /// <param name="xStampa">Elemento xml di stampa in cui aggiungere le informazioni</param>
        /// <param name="align">allineamento della tabella in stampa</param>
        /// <param name="border">visibilità de lbordo della tabella in stampa</param>
        /// <param name="styleH1">tipo di carattere per la tabella in caso di link a indice</param>
        /// <returns>true/false --> procedura completata in modo corretto/errato</returns>
        public static bool stampa_xml_tabulati_verifica_travi_SLU_sintesi(List<clTrave> Travi, string filedata, string titolo, string cap_par, int tab_singoli, bool blegenda, ref clProgetto Progetto, ref System.Xml.XmlNode xStampa, string align, string border, string styleH1, String voci)
        {

            // File reading and XML building both run inside this try, so a failure partway leaves
            // any nodes already appended to xStampa in place and returns false.
            try
            {


                // These guards return false before anything is written to the print node, so a
                // missing node, beam list or results file produces no output at all.
                if (xStampa == null) { return false; }
                if (Travi == null) { return false; }
                if (!File.Exists(filedata)) { return false; }


                // conteggia solo le travi esistenti
                int ntravi = 0;
                // ntravi is the number of data rows each table reserves. The same three filters
                // are repeated in both table loops, so a change to one filter has to be made in
                // all three places to keep row counts aligned.
                foreach (clTrave trave in Travi)
                {
                    if (trave == null) { continue; }
                    if (trave.esiste == 0) { continue; }
                    // Index 0 of coeff_sicurezza_SLU acts as the "has an SLU check" flag. Indexes
                    // 1 and 2 hold the bending and shear-torsion coefficients that are read later.
                    if (trave.coeff_sicurezza_SLU[0] < 0) { continue; } // traviche non hanno una verifica SLU associata
                    ntravi++;
                }
                // With no qualifying beam the method returns false without opening the file or
                // writing a heading.
                if (ntravi == 0) { return false; }



                System.Xml.XmlNode xNodoTabella = null;
                System.Xml.XmlNode xNodoTag = null;
                // Every new element must come from the document that owns xStampa, so the tables
                // are created through xdoc.
                System.Xml.XmlDocument xdoc = xStampa.OwnerDocument;
                string nometabella = "";
                string conteggio = "";
                string titolo2 = "";
                string stringa = "";
                string ss = "";
                string sr = "";
                string sv = "";
                // sr prefixes the H1 heading: for example, cap_par "4.2" with the default title
                // gives "4.2 - Verifiche SLU travi".
                if (cap_par != "") { sr = cap_par + " - "; }


                //iniiziallizaizo i parti di stampa
                List<string[]> datistampa = new List<string[]>();

                // caricamento dati da file 
                string[] txt = new string[10];
                string[] testo2 = new string[10];
                string[] testo3 = new string[10];
                int i;
                int int1 = 0;
                string[] tsplit;
                // Keys look like "PF-12" or "VT-12": the envelope entry name, a dash, and the beam
                // number parsed from the block header. Values are the text after the first colon,
                // a list of name=value pairs separated by ';'.
                Dictionary<string, string> datitrave = new Dictionary<string, string>();
                // caricamento delle varie informazioni in lista chiave/valore
                // chiave = (SLU|0-PF|VT)_numero_trave
                // valore = stringa testo contenente i dati della verifica singola

                using (StreamReader filein = new StreamReader(filedata))
                {
                    // At this level only lines starting with the block marker matter. All other
                    // lines, including those of skipped duplicate blocks, are read and ignored.
                    while ((txt[0] = filein.ReadLine()) != null)
                    {
                        if (txt[0].StartsWith("DATA VERIFICA TRAVE:"))
                        {
                            txt[0] = txt[0].Replace("DATA VERIFICA TRAVE:", "");

                            // The number after the marker becomes the key suffix, so it must match
                            // trave.numero as printed by ToString for the later lookups to find
                            // it.
                            int int2 = clFunctionsGen.func_converti_string_to_int(txt[0]);

                            // se la lista esiste non devo proseguire!
                            if (datitrave.ContainsKey("PF-" + int2)) { continue; }

                            while ((txt[1] = filein.ReadLine()) != null)
                            {

                                // A block without an INVILUPPO section ends here and adds no
                                // entries.
                                if (txt[1] == "]dvt") { break; }


                                // Inside an "INVILUPPO[" section each line has the form
                                // "name:values" and the section ends at the first line starting
                                // with "]", which is the block's own "]dvt": the block ends there.
                                if (txt[1].StartsWith("INVILUPPO["))
                                {

                                    while ((testo2[0] = filein.ReadLine()) != null)
                                    {

                                        if (testo2[0].StartsWith("]")) { break; }

                                        // Only the first two colon-separated pieces are used, so
                                        // any text after a second ':' on the line is not stored.
                                        testo3 = testo2[0].Split(new char[] { ':' });
                                        if (testo3.Length >= 2)
                                        {
                                            if (testo3[0].Trim() != "")
                                            {

                                                // txt[0] is reused as the key buffer, since the
                                                // marker line read by the outer loop is no longer
                                                // needed here.
                                                txt[0] = testo3[0].Trim() + "-" + int2;

                                                // If a name repeats inside one section, its first
                                                // value is kept.
                                                if (!datitrave.ContainsKey(txt[0]))
                                                {
                                                    datitrave.Add(txt[0], testo3[1]);
                                                }

                                            }
                                        }
                                    }
                                    // Leaving the block loop right after the section hands control
                                    // back to the outer loop, which looks for the next block
                                    // marker.
                                    break;
                                }
                            } // while(txt[1]) calcolo !
                        }
                    }
                }
            
            
                // prima stampo le info in init stampa
                stringa = "\n";
                // stampa_xml_addText returns the node it creates. The heading and legend code
                // below uses that return value to mark its paragraphs with an empty "insertafter"
                // attribute.
                stampa_xml_addText(stringa, ref xStampa, "", "p", 0, "", "l", "", null);


            // A title of "-" asks for the default heading text, while an empty title prints no
            // heading at all.
            if (titolo != "")
            {


                // titolo2 is used only as the replacement text for "-".
                titolo2 = "Verifiche SLU travi";

                if (titolo == "-")
                {
                    titolo = titolo2;
                }
            }

            if (titolo != "")
                {
                    ss = sr + titolo;
                    // The H1 text is sr plus the title, so the chapter prefix appears only when
                    // cap_par is non-empty.
                    xNodoTag = stampa_xml_addText(ss, ref xStampa, "", "H1", 0, "", "l", "", null);
                    ((System.Xml.XmlElement)xNodoTag).SetAttribute("insertafter", "");
                }


                // RELAZIONE DI CALCOLO
                // legenda almeno sempre sulla relazione di calcolo!!
                if (blegenda)
                    {
                        // The legend is printed as a bold caption followed by a plain paragraph of
                        // tab-indented entries; both get the same "insertafter" marker as the
                        // heading.
                        ss = "\nLegenda verifiche di resistenza SLU delle membrature in legno:";
                        xNodoTag = stampa_xml_addText(ss, ref xStampa, "", "p", 0, "b", "l", "", null);
                        ((System.Xml.XmlElement)xNodoTag).SetAttribute("insertafter", "");

                    ss = "\n\t- cmb. crit : combinazione di calcolo di inviluppo della verifica ";
                    ss += "\n\t- kmod : fattore di modifica per la verifica del legno ";
                    ss += "\n\t- gm : coeff. parziale sicurezza del materiale ";
                    ss += "\t- km,x/y : fattore di instabilità flessionale di trave (sez. rid.) \n";
                    ss += "\t- kc,x/y : fattore di instabilità a carico di punta di colonna (sez. rid.) \n";
                    ss += "\t- xpos : progressiva riferita al punto per cui si ha la condizione di verifica peggiore \n";
                    ss += "\t- c.sic PF : coeff. di sicurezza per le verifiche a presso-flessione \n";
                    ss += "\t- c.sic VT : coeff. di sicurezza per le verifiche a taglio-torsione \n";
                    ss += "\t- status verifica : 'NA' indica che la verifica per quell'elemento non è stata effettuata\n";


                    xNodoTag = stampa_xml_addText(ss, ref xStampa, "", "p", 0, "", "l", "", null);
                        ((System.Xml.XmlElement)xNodoTag).SetAttribute("insertafter", "");

                }




                // PRESSO FLESSIONE
                // premetto che la tabella sia già nata, completo i dati per sboronare nell'xml !
                // aggiungere oggetto tabella
                sv = "tab_verifiche_SLU_sintesi_PF";
                // The table element is appended to xStampa before it is filled, so in document
                // order it comes after the heading and legend.
                xNodoTabella = xdoc.CreateElement("tabella");
                xStampa.AppendChild(xNodoTabella);
                ((System.Xml.XmlElement)xNodoTabella).SetAttribute("nome", sv);
                ((System.Xml.XmlElement)xNodoTabella).SetAttribute("align", align);
                ((System.Xml.XmlElement)xNodoTabella).SetAttribute("border", border);

                // Row 0 is the title, rows 1 and 2 hold column names and units, and each row from
                // 3 onward holds one beam; for example, 5 qualifying beams give 8 rows by 15
                // columns.
                int rows = 3 + ntravi, cols = 1 + 14; // 1=txt 14==info
                string[,] cT = new string[rows, cols];
                // This title is completed after the data loop with the overall verdict and the
                // minimum coefficient.
                cT[0, 0] = "Verifiche SLU a PRESSO-FLESSIONE delle travi in legno";

                // 1° riga descrittiva
                i = 1;
                // j walks the columns left to right. The order of these headers must match the
                // order in which data cells are written in the loop below.
                int j = 0;

                cT[i, j] = "trave";
                j++;
                cT[i, j] = "L";
                j++;
                cT[i, j] = "b";
                j++;
                cT[i, j] = "h";
                j++;
                cT[i, j] = "km,x";
                j++;
                cT[i, j] = "km,y";
                j++;
                cT[i, j] = "cmb";
                j++;
                cT[i, j] = "kmod";
                j++;
                cT[i, j] = "gM";
                j++;
                cT[i, j] = "xpos";
                j++;
                cT[i, j] = "N,sd";
                j++;
                cT[i, j] = "Mx,sd";
                j++;
                cT[i, j] = "My,sd";
                j++;
                cT[i, j] = "coef.";
                j++;
                cT[i, j] = "status";

                // 2° riga descrittiva
                i++;
                j = 0;

                // The second header row holds units and the second word of split labels, such as
                // "cmb"/"crit", "coef."/"sic." and "status"/"verif".
                cT[i, j] = "";
                j++;
                cT[i, j] = "[cm]";
                j++;
                cT[i, j] = "[mm]";
                j++;
                cT[i, j] = "[mm]";
                j++;
                cT[i, j] = "";
                j++;
                cT[i, j] = "";
                j++;
                cT[i, j] = "crit";
                j++;
                cT[i, j] = "";
                j++;
                cT[i, j] = "";
                j++;
                cT[i, j] = "[cm]";
                j++;
                cT[i, j] = "[kN]";
                j++;
                cT[i, j] = "[kNm]";
                j++;
                cT[i, j] = "[kNm]";
                j++;
                cT[i, j] = "sic.";
                j++;
                cT[i, j] = "verif";


                // dati specifici
                double c_min = 999;
                foreach (clTrave trave in Travi)
                {
                    if (trave == null) { continue; }
                    if (trave.esiste == 0) { continue; }
                    if (trave.coeff_sicurezza_SLU[0] < 0) { continue; } // traviche non hanno una verifica SLU associata

                    // verifico presso-flessione
                    txt[0] = "";
                    txt[1] = "";
                    // The lookup key is built from the beam number's ToString, matching the
                    // "name-number" form stored while reading the file.
                    if ((datitrave.ContainsKey("PF-" + trave.numero.ToString())))
                    {
                        txt[0] = datitrave["PF-" + trave.numero];
                    }
                    if ((datitrave.ContainsKey("VT-" + trave.numero.ToString())))
                    {
                        txt[1] = datitrave["VT-" + trave.numero];
                    }
                    // testo2 is reset for each beam so that pieces split for the previous beam
                    // cannot carry over to this one.
                    testo2 = new string[10];
                    // Each checked beam's block in the file gives its "PF" entry. A beam missing
                    // from the file would keep the placeholder array of length 10, which passes the
                    // length check, but its null items would make the next split throw, which ends
                    // the whole print in the catch block.
                    if (txt[0] != "") { testo2 = txt[0].Split(new char[] { ';' }); }

                    if (testo2.Length >= 2)
                    {
                        testo3 = new string[10];
                        // The VT entry is split the same way, and both arrays must pass their
                        // length checks before a row is written.
                        if (txt[1] != "") { testo3 = txt[1].Split(new char[] { ';' }); }

                        if (testo3.Length >= 2)
                        {
                            // ok trave con presso-flessione e taglio torsione, vai!

                            // variabili da inviluppo PF
                            double Mx_sd = 0;
                            double My_sd = 0;
                            double N_sd = 0;
                            // The safety coefficients come from the beam object, not the file; the
                            // file supplies only forces, factors, combination number and position.
                            double c_fles = trave.coeff_sicurezza_SLU[1];
                            double c_tors = trave.coeff_sicurezza_SLU[2]; // -1 = calcolo non previsto
                            double xpos = 0;
                            double kmod = 0;
                            double gm = 0;
                            int incrMax = 0;
                            // Each ';' piece is split on '='. Pieces without '=' are ignored, and
                            // a repeated name keeps its last value; for example, "N=12.5;Mx=8.1"
                            // sets N_sd to 12.5 and Mx_sd to 8.1.
                            for (int k = 0; k < testo2.Length; k++)
                            {
                                tsplit = testo2[k].Split(new char[] { '=' });
                                if (tsplit.Length >= 2)
                                {

                                    if (tsplit[0] == "ncomb") { incrMax = clFunctionsGen.func_converti_string_to_int(tsplit[1]); }
                                    if (tsplit[0] == "gM") { gm = clFunctionsGen.func_converti_string_to_db(tsplit[1]); }
                                    if (tsplit[0] == "kmod") { kmod = clFunctionsGen.func_converti_string_to_db(tsplit[1]); }
                                    if (tsplit[0] == "N") { N_sd = clFunctionsGen.func_converti_string_to_db(tsplit[1]); }
                                    if (tsplit[0] == "Mx") { Mx_sd = clFunctionsGen.func_converti_string_to_db(tsplit[1]); }
                                    if (tsplit[0] == "My") { My_sd = clFunctionsGen.func_converti_string_to_db(tsplit[1]); }
                                    if (tsplit[0] == "xpos") { xpos = clFunctionsGen.func_converti_string_to_db(tsplit[1]); }
                                }
                            }

                            // variabili da invilupppo VT
                            double Vx_sd = 0;
                            double Vy_sd = 0;
                            double Mz_sd = 0;
                            for (int k = 0; k < testo3.Length; k++)
                            {
                                tsplit = testo3[k].Split(new char[] { '=' });
                                if (tsplit.Length >= 2)
                                {

                                    // In the bending table the VT entry supplies only Vx, Vy and
                                    // Mz; its other conversions are discarded. So cmb, kmod, gM
                                    // and xpos here come from the PF entry.
                                    if (tsplit[0] == "ncomb") { clFunctionsGen.func_converti_string_to_int(tsplit[1]); }
                                    if (tsplit[0] == "gM") { clFunctionsGen.func_converti_string_to_db(tsplit[1]); }
                                    if (tsplit[0] == "kmod") { clFunctionsGen.func_converti_string_to_db(tsplit[1]); }
                                    if (tsplit[0] == "Vx") { Vx_sd = clFunctionsGen.func_converti_string_to_db(tsplit[1]); }
                                    if (tsplit[0] == "Vy") { Vy_sd = clFunctionsGen.func_converti_string_to_db(tsplit[1]); }
                                    if (tsplit[0] == "Mz") { Mz_sd = clFunctionsGen.func_converti_string_to_db(tsplit[1]); }
                                    if (tsplit[0] == "xpos") { clFunctionsGen.func_converti_string_to_db(tsplit[1]); }
                                }
                            }

                            // stampo!

                            i = i + 1;
                            j = 0;


                            // allineamento descrizione testuale utilizzando le tre informazioni
                            txt[0] = trave.descrizione;
                            // The label falls back from descrizione to nome to tag, with
                            // underscores turned into spaces; for example, nome "T_01" gives "T
                            // 01".
                            if (txt[0] == "") { txt[0] = trave.nome.Replace("_", " "); }
                            if (txt[0] == "") { txt[0] = trave.tag.Replace("_", " "); }
                            cT[i, j] = txt[0];
                            j++;

                            // i dati da file vengono TUTTI salvati in centimetri ( variazione rispetto alle vecchie stampe diskv !)
                            cT[i, j] = (System.Math.Round((trave.L) / 10, 0)).ToString();
                            j++;
                            // b and h are printed as stored, with no conversion, under the [mm]
                            // units.
                            cT[i, j] = trave.b.ToString();
                            j++;
                            cT[i, j] = trave.h.ToString();
                            j++;
                            cT[i, j] = (System.Math.Round(trave.inst_Kmx, 2)).ToString("0.00");
                            j++;
                            cT[i, j] = (System.Math.Round(trave.inst_Kmy, 2)).ToString("0.00");
                            j++;
                            cT[i, j] = incrMax.ToString();
                            j++;
                            // kmod and gM use plain ToString without a fixed format, so 0.8 prints
                            // as "0.8" while the forces always show two decimals.
                            cT[i, j] = kmod.ToString();
                            j++;
                            cT[i, j] = gm.ToString();
                            j++;
                            // xpos is divided by 10 and kept to one decimal; for example, 1234
                            // becomes "123.4".
                            cT[i, j] = (System.Math.Round((xpos) / 10, 1)).ToString("0.0");
                            j++;
                            cT[i, j] = (System.Math.Round(N_sd, 2)).ToString("0.00");
                            j++;
                            cT[i, j] = (System.Math.Round(Mx_sd, 2)).ToString("0.00");
                            j++;
                            cT[i, j] = (System.Math.Round(My_sd, 2)).ToString("0.00");
                            j++;
                            cT[i, j] = (System.Math.Round(c_fles, 2)).ToString("0.00");
                            j++;
                            txt[0] = "OK";
                            // The order of these checks matters. A coefficient of 0.85 gives
                            // "NoVer", -1 first becomes "NoVer" and then "NA", and 1.00 or more
                            // stays "OK".
                            if ((c_fles) < 1) { txt[0] = "NoVer"; }
                            if ((c_fles) < 0) { txt[0] = "NA"; }
                            cT[i, j] = txt[0];
                            j++;

                            // Negative coefficients mean no check was made, so they are left out
                            // of the minimum.
                            if (c_fles >= 0)
                            {
                                c_min = System.Math.Min(c_min, c_fles);
                            }

                        }
                    }
                }


                txt[0] = "VERIFICATO";
                // Any coefficient below 1 drops the word, leaving " -  (csic.min=0.85)"; otherwise
                // the suffix reads, for example, " - VERIFICATO (csic.min=1.32)".
                if (c_min < 1) { txt[0] = ""; }
                txt[0] = " - " + txt[0] + " (csic.min=" + (System.Math.Round(c_min, 2)).ToString("0.00") + ")";
                cT[0, 0] = cT[0, 0] + txt[0];



                // inserimento tabella su documento
                string colsw_ = "70";
                // Widths start at 70 for the label column and add 35 for each other column, so 15
                // columns give "70" followed by fourteen "|35".
                for (i = 1; i < cols; i++)
                {
                    colsw_ += "|35";
                }
                ((System.Xml.XmlElement)xNodoTabella).SetAttribute("colsw", colsw_);
                // The filled grid, its size and the widths are passed to stampa_xml_crea_tabella,
                // which writes the cells into xNodoTabella.
                clFunctionsGen.stampa_xml_crea_tabella(ref xdoc, ref xNodoTabella, rows, cols, sv, colsw_, "c", border, "geometria", "", cT);


                // header centrato rispetto all'intera tabella
                xNodoTag = xNodoTabella.ChildNodes[0].ChildNodes[0];
                ((System.Xml.XmlElement)xNodoTag).SetAttribute("merge", cols.ToString() + "|1");
                ((System.Xml.XmlElement)xNodoTag).SetAttribute("style", "bold");
                ((System.Xml.XmlElement)xNodoTag).SetAttribute("align", "center");
                ((System.Xml.XmlElement)xNodoTag).SetAttribute("size", "12");

                // spazio dopo tabella
                stringa = "\n";
                // An empty paragraph separates this table from the shear-torsion one.
                stampa_xml_addText(stringa, ref xStampa, "", "p", 0, "", "l", "", null);






                // TAGLIO TORSIONE
                // premetto che la tabella sia già nata, completo i dati per sboronare nell'xml !
                // aggiungere oggetto tabella
                sv = "tab_verifiche_SLU_sintesi_VT";
                xNodoTabella = xdoc.CreateElement("tabella");
                xStampa.AppendChild(xNodoTabella);
                ((System.Xml.XmlElement)xNodoTabella).SetAttribute("nome", sv);
                ((System.Xml.XmlElement)xNodoTabella).SetAttribute("align", align);
                ((System.Xml.XmlElement)xNodoTabella).SetAttribute("border", border);

                // rows is the same as for the first table because ntravi is unchanged, but this
                // grid is new and has 12 columns.
                rows = 3 + ntravi; cols = 1 + 11; // 1=txt 11==info
                cT = new string[rows, cols];
                cT[0, 0] = "Verifiche SLU a TAGLIO-TORSIONE delle travi in legno";

                // 1° riga descrittiva
                i = 1;
                j = 0;

                // These headers drop L and the km factors used in the bending table.
                cT[i, j] = "trave";
                j++;
                cT[i, j] = "b";
                j++;
                cT[i, j] = "h";
                j++;
                cT[i, j] = "cmb";
                j++;
                cT[i, j] = "kmod";
                j++;
                cT[i, j] = "gM";
                j++;
                cT[i, j] = "xpos";
                j++;
                cT[i, j] = "Vx,sd";
                j++;
                cT[i, j] = "Vy,sd";
                j++;
                cT[i, j] = "Mt,sd";
                j++;
                cT[i, j] = "coef.";
                j++;
                cT[i, j] = "status";

                // 2° riga descrittiva
                i++;
                j = 0;

                cT[i, j] = "";
                j++;
                cT[i, j] = "[mm]";
                j++;
                cT[i, j] = "[mm]";
                j++;
                cT[i, j] = "crit";
                j++;
                cT[i, j] = "";
                j++;
                cT[i, j] = "";
                j++;
                cT[i, j] = "[cm]";
                j++;
                cT[i, j] = "[kN]";
                j++;
                cT[i, j] = "[kN]";
                j++;
                cT[i, j] = "[kNm]";
                j++;
                cT[i, j] = "sic.";
                j++;
                cT[i, j] = "verif";


                // dati specifici
                c_min = 999;
                // The same three filters as in the count and the bending loop keep row positions
                // consistent.
                foreach (clTrave trave in Travi)
                {
                    if (trave == null) { continue; }
                    if (trave.esiste == 0) { continue; }
                    if (trave.coeff_sicurezza_SLU[0] < 0) { continue; } // traviche non hanno una verifica SLU associata

                    // verifico presso-flessione
                    txt[0] = "";
                    txt[1] = "";
                    if ((datitrave.ContainsKey("PF-" + trave.numero.ToString())))
                    {
                        txt[0] = datitrave["PF-" + trave.numero];
                    }
                    if ((datitrave.ContainsKey("VT-" + trave.numero.ToString())))
                    {
                        txt[1] = datitrave["VT-" + trave.numero];
                    }
                    testo2 = new string[10];
                    if (txt[0] != "") { testo2 = txt[0].Split(new char[] { ';' }); }

                    if (testo2.Length >= 2)
                    {
                        testo3 = new string[10];
                        if (txt[1] != "") { testo3 = txt[1].Split(new char[] { ';' }); }

                        if (testo3.Length >= 2)
                        {
                            // ok trave con presso-flessione e taglio torsione, vai!

                            // variabili da inviluppo PF
                            double Mx_sd = 0;
                            double My_sd = 0;
                            double N_sd = 0;
                            double c_fles = trave.coeff_sicurezza_SLU[1];
                            double c_tors = trave.coeff_sicurezza_SLU[2];
                            double xpos = 0;
                            double kmod = 0;
                            double gm = 0;
                            int incrMax = 0;
                            // Here the roles are reversed: the PF entry must still exist and be
                            // split, but none of its values are kept. ncomb, gM, kmod and xpos
                            // come from the VT entry together with the forces.
                            for (int k = 0; k < testo2.Length; k++)
                            {
                                tsplit = testo2[k].Split(new char[] { '=' });
                                if (tsplit.Length >= 2)
                                {

                                    if (tsplit[0] == "ncomb") { clFunctionsGen.func_converti_string_to_int(tsplit[1]); }
                                    if (tsplit[0] == "gM") { clFunctionsGen.func_converti_string_to_db(tsplit[1]); }
                                    if (tsplit[0] == "kmod") { clFunctionsGen.func_converti_string_to_db(tsplit[1]); }
                                    if (tsplit[0] == "N") { clFunctionsGen.func_converti_string_to_db(tsplit[1]); }
                                    if (tsplit[0] == "Mx") { clFunctionsGen.func_converti_string_to_db(tsplit[1]); }
                                    if (tsplit[0] == "My") { clFunctionsGen.func_converti_string_to_db(tsplit[1]); }
                                    if (tsplit[0] == "xpos") { clFunctionsGen.func_converti_string_to_db(tsplit[1]); }
                                }
                            }

                            // variabili da invilupppo VT
                            double Vx_sd = 0;
                            double Vy_sd = 0;
                            double Mz_sd = 0;
                            for (int k = 0; k < testo3.Length; k++)
                            {
                                tsplit = testo3[k].Split(new char[] { '=' });
                                if (tsplit.Length >= 2)
                                {

                                    if (tsplit[0] == "ncomb") { incrMax = clFunctionsGen.func_converti_string_to_int(tsplit[1]); }
                                    if (tsplit[0] == "gM") { gm = clFunctionsGen.func_converti_string_to_db(tsplit[1]); }
                                    if (tsplit[0] == "kmod") { kmod = clFunctionsGen.func_converti_string_to_db(tsplit[1]); }
                                    if (tsplit[0] == "Vx") { Vx_sd = clFunctionsGen.func_converti_string_to_db(tsplit[1]); }
                                    if (tsplit[0] == "Vy") { Vy_sd = clFunctionsGen.func_converti_string_to_db(tsplit[1]); }
                                    if (tsplit[0] == "Mz") { Mz_sd = clFunctionsGen.func_converti_string_to_db(tsplit[1]); }
                                    if (tsplit[0] == "xpos") { xpos = clFunctionsGen.func_converti_string_to_db(tsplit[1]); }
                                }
                            }

                            // stampo!

                            i = i + 1;
                            j = 0;


                            // allineamento descrizione testuale utilizzando le tre informazioni
                            txt[0] = trave.descrizione;
                            if (txt[0] == "") { txt[0] = trave.nome.Replace("_", " "); }
                            if (txt[0] == "") { txt[0] = trave.tag.Replace("_", " "); }
                            cT[i, j] = txt[0];
                            j++;

                            // i dati da file vengono TUTTI salvati in centimetri ( variazione rispetto alle vecchie stampe diskv !)
                            cT[i, j] = trave.b.ToString();
                            j++;
                            cT[i, j] = trave.h.ToString();
                            j++;
                            // The "cmb" column shows ncomb as an integer; if the VT entry has no
                            // ncomb pair, it prints 0.
                            cT[i, j] = incrMax.ToString();
                            j++;
                            cT[i, j] = kmod.ToString();
                            j++;
                            cT[i, j] = gm.ToString();
                            j++;
                            cT[i, j] = (System.Math.Round((xpos) / 10, 1)).ToString("0.0");
                            j++;
                            cT[i, j] = (System.Math.Round(Vx_sd, 2)).ToString("0.00");
                            j++;
                            cT[i, j] = (System.Math.Round(Vy_sd, 2)).ToString("0.00");
                            j++;
                            cT[i, j] = (System.Math.Round(Mz_sd, 2)).ToString("0.00");
                            j++;
                            // c_tors, index 2 of the beam's coefficients, drives the value, the
                            // status and the minimum, with the same thresholds as the bending
                            // table.
                            cT[i, j] = (System.Math.Round(c_tors, 2)).ToString("0.00");
                            j++;
                            txt[0] = "OK";
                            if ((c_tors) < 1) { txt[0] = "NoVer"; }
                            if ((c_tors) < 0) { txt[0] = "NA"; }
                            cT[i, j] = txt[0];
                            j++;

                            if (c_tors >= 0)
                            {
                                c_min = System.Math.Min(c_min, c_tors);
                            }

                        } // if (testo3.Length >= 2) 
                    } // if (testo2.Length >= 2)
                } // foreach


                txt[0] = "VERIFICATO";
                if (c_min < 1) { txt[0] = ""; }
                // This table's verdict uses its own c_min, which was reset to 999 before the loop.
                txt[0] = " - " + txt[0] + " (csic.min=" + (System.Math.Round(c_min, 2)).ToString("0.00") + ")";
                cT[0, 0] = cT[0, 0] + txt[0];



                // inserimento tabella su documento
                colsw_ = "70";
                // With 12 columns the widths are "70" followed by eleven "|35".
                for (i = 1; i < cols; i++)
                {
                    colsw_ += "|35";
                }
                ((System.Xml.XmlElement)xNodoTabella).SetAttribute("colsw", colsw_);
                clFunctionsGen.stampa_xml_crea_tabella(ref xdoc, ref xNodoTabella, rows, cols, sv, colsw_, "c", border, "geometria", "", cT);


                // header centrato rispetto all'intera tabella
                xNodoTag = xNodoTabella.ChildNodes[0].ChildNodes[0];
                ((System.Xml.XmlElement)xNodoTag).SetAttribute("merge", cols.ToString() + "|1");
                ((System.Xml.XmlElement)xNodoTag).SetAttribute("style", "bold");
                ((System.Xml.XmlElement)xNodoTag).SetAttribute("align", "center");
                ((System.Xml.XmlElement)xNodoTag).SetAttribute("size", "12");

                // spazio dopo tabella
                stringa = "\n";
                stampa_xml_addText(stringa, ref xStampa, "", "p", 0, "", "l", "", null);






                // scarico info caricate da file
                datitrave = null;


                // true is returned only after both tables and their trailing paragraphs have been
                // appended.
                return true;





            }
            catch (Exception ecc) { System.Windows.Forms.MessageBox.Show("Errore in fase di stampa :\n\n" + ecc.Message); return false; }


        }


    }
}
