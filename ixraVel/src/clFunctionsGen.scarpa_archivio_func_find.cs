/*
 * Reads a semicolon-separated scarpa archive file and looks up items of the model in lists.
 * scarpa_get_list_in_archivio scans the DATA CALC section and returns the rows whose B equals
 * b_trave and whose H fits h_trave. scarpa_imposta_da_archivio finds one DATA CALC row by its
 * archive number. It then finds the matching GEOMETRY row and, when present, the nails row, and
 * stores all three as XML in scarpa.xData before updating the object's type, thickness, tirafondo
 * diameter and code. The remaining find methods pick one item, or a list of nodes, by number, tag,
 * code or description; where several criteria apply, later checks overwrite earlier results.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Form = System.Windows.Forms.Form;
using System.IO;
using System.Xml;
using System.Windows.Forms;

namespace ixraVel
{
    partial class clFunctionsGen
    {
        /// <summary>
        /// Returns null when the file is missing or cannot be opened, otherwise a list, possibly
        /// empty, of five-string arrays. A row qualifies when its B equals b_trave exactly and its
        /// H lies between h_trave / 1.5 and h_trave - 20. For example, with h_trave = 200 an H of
        /// 140 passes (140 &lt;= 180 and 210 &gt;= 200), while H = 190 and H = 120 fail. An empty
        /// tipo accepts every type; any other tipo must equal the block type, ignoring case.
        /// </summary>
        public static List<string[]> scarpa_get_list_in_archivio(string tipo, int ali_esterne, string file_archivio, double b_trave, double h_trave)
        {
            List<string[]> out_list = new List<string[]>();


            if (!File.Exists(file_archivio))
            {
                // A missing file gives null rather than an empty list, so callers can tell it
                // apart from "no matching rows".
                return null;
            }

            StreamReader _file;
            // _bx stays true until the last open succeeds; while it is true the method gives up
            // with null.
            bool _bx = true;


            try
            {
                // The archive is opened and closed once, then opened twice more, and reading goes
                // on only after the last open succeeds. A failure on that last open shows a
                // message and returns null; an exception from an earlier open reaches the outer
                // handler, which also returns null.
                using (_file = new StreamReader(file_archivio))
                {
                    _file.Close();
                    _file.Dispose();
                }
                _file = new StreamReader(file_archivio);
                try
                {
                    _file.Dispose();
                    _file = new StreamReader(file_archivio);
                    _bx = false;
                }
                catch (Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("impossibile aprire il file di archivio delle scarpe. \n" + e.Message);
                }
                if (_bx)
                {
                    _file.Close();
                    _file.Dispose();
                    return null;
                }


                string sLetto = "";
                string[] sSplit;
                string[] sDataSplit;
                string sCodice = "";
                string _ext_or_int = "";
                double dx, dy;
                int ixx;

                string[] arStr;

                try
                {
                    sLetto = _file.ReadLine();

                    // Lines before DATA CALC are passed over one at a time by this loop, while the
                    // whole DATA CALC section is consumed by the inner loop below.
                    while (sLetto != null)
                    {
                        sSplit = sLetto.Split(';');

                        if (sSplit[0].Trim() == "DATA CALC")
                        {
                            while (true)
                            {
                                sLetto = _file.ReadLine();
                                if (sLetto == null)
                                {
                                    break;
                                }
                                // Rows beginning with seven semicolons and blank lines are skipped
                                // before a line is treated as a block header.
                                while ((sLetto != null && sLetto.StartsWith(";;;;;;;")) || sLetto.Trim() == "")
                                {
                                    sLetto = _file.ReadLine();
                                }

                                sSplit = sLetto.Split(';');
                                // "end" in the first field closes the DATA CALC section.
                                if (sSplit[0].Trim() == "end")
                                {
                                    break;
                                }

                                // The header type is trimmed and lower-cased, and tipo is
                                // lower-cased before the comparison, so "X" and "x" match.
                                sCodice = sSplit[0].Trim().ToLower();

                                // When the header type differs from tipo, reading resumes at the
                                // next line, which is again treated as a candidate header. The
                                // lines of a skipped block are therefore passed one by one until a
                                // matching header or "end".
                                if (tipo != "")
                                {
                                    if (tipo.ToLower() != sCodice)
                                    {
                                        continue;
                                    }
                                }

                                // The line after the header holds the column names; its field
                                // count is the width every data row of the block must have.
                                sLetto = _file.ReadLine();

                                if (sLetto == null || sLetto.Trim() == "end")  //EOF
                                {
                                    break;
                                }

                                sDataSplit = sLetto.Split(';');

                                // The flange side comes from the type read from the file: " i" in
                                // the name means internal flanges, except for "unifix" types.
                                _ext_or_int = "ext";
                                if (sCodice.Contains(" i") && !sCodice.Contains("unifix"))
                                {
                                    _ext_or_int = "int";
                                }

                                // Reads the data rows of the block. When ReadLine gives null, the
                                // continue falls through to the loop test, which ends the loop.
                                while (sLetto != null)
                                {
                                    sLetto = _file.ReadLine();

                                    if (sLetto == null)
                                    {
                                        continue;
                                    }

                                    if (sLetto.Trim() == "")
                                    {
                                        break;
                                    }


                                    sSplit = sLetto.Split(';');

                                    // A blank line, a different field count, fewer than four
                                    // fields or an empty first field ends the block, and the next
                                    // line is read as a new header.
                                    if (sSplit.Length != sDataSplit.Length
                                        || sSplit.Length < 4
                                        || sSplit[0] == "")
                                    {
                                        break;
                                    }

                                    dx = func_converti_string_to_db(sSplit[1].Trim());
                                    dy = func_converti_string_to_db(sSplit[2].Trim());

                                    // Field 1 is taken as B and field 2 as H, both converted by
                                    // func_converti_string_to_db. B is compared with b_trave as
                                    // doubles for exact equality, with no tolerance.
                                    if (dx == b_trave)
                                    {
                                        // H must leave at least 20 below h_trave and be at least
                                        // two thirds of it (1.5 * H >= h_trave).
                                        if (dy <= h_trave - 20)
                                        {
                                            if (1.5 * dy >= h_trave)
                                            {
                                                ixx = 0;
                                                // Result layout: row code, lower-cased type, B text,
                                                // H text, then "ext" or "int". The text fields keep
                                                // the file's spelling, trimmed.
                                                arStr = new string[5];

                                                arStr[ixx++] = sSplit[0].Trim();
                                                arStr[ixx++] = sCodice;
                                                arStr[ixx++] = sSplit[1].Trim();
                                                arStr[ixx++] = sSplit[2].Trim();
                                                arStr[ixx++] = _ext_or_int;

                                                out_list.Add(arStr);
                                            }
                                        }
                                    }
                                }                     //molti codice
                            }
                        }                     //fine scarpa




                        // After the DATA CALC section, the outer loop moves on to the next line
                        // and stops at end of file.
                        if (sLetto == null)
                        {
                            break;
                        }
                        sLetto = _file.ReadLine();
                        if (sLetto == null)
                        {
                            break;                         //----- FINE FILE ----
                        }
                    }                     //molte scarpe
                }
                catch (Exception er)
                {

                }

                // A read error inside the loop is swallowed, so the rows collected up to that
                // point are still returned.
                _file.Close();
                _file.Dispose();
            }
            catch (Exception rr)
            {
                // Any exception outside the inner handler, including one from opening the file,
                // gives null.
                return null;
            }

            return out_list;

        }


        /// <summary>
        /// Loads archive entry num_archivio into scarpa. It returns false with a message when the
        /// file is missing, the row is not found or its geometry is missing, and returns false
        /// without a message on other exceptions. On success it runs the connector and resistance
        /// checks when asked.
        /// </summary>
        public static bool scarpa_imposta_da_archivio(clScarpa scarpa, string num_archivio, string file_archivio,
                                               bool b_verconn, bool b_verresist)
        {

            // Type index 0 clears the archive code and leaves the geometry to
            // parametri_geometrici_custom; no file is read.
            if (scarpa.tipon == 0)
            {
                scarpa.archivio_cod = "";
                scarpa.parametri_geometrici_custom();
                return true;
            }

            // A missing file is reported and gives false before any reader is created.
            if (!File.Exists(file_archivio))
            {
                System.Windows.Forms.MessageBox.Show("Impossibile leggere i dati della scarpa dall'archivio:\n"
                                  + "il file " + file_archivio + " non esiste");
                return false;
            }

            StreamReader _file = null;
            bool _bx;


            _bx = true;
            try
            {
                // Same open, close and reopen sequence as in scarpa_get_list_in_archivio; a failed
                // last open shows a message and returns false.
                using (_file = new StreamReader(file_archivio))
                {
                    _file.Close();
                    _file.Dispose();
                }
                _file = new StreamReader(file_archivio);
                try
                {
                    _file.Dispose();
                    _file = new StreamReader(file_archivio);
                    _bx = false;
                }
                catch (Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("impossibile aprire il file di archivio delle scarpe. \n" + e.Message);
                }
                if (_bx)
                {

                    _file.Close();
                    _file.Dispose();

                    return false;



                }


                string sLetto = "";
                string[] sSplit, sDataSplit;
                string sCodice = "";
                string sCodiceFind = "";
                string sAttributo = "", sValore = "";
                string _ext_or_int = "";
                int ii;

                // Dom_scarpe only creates the nodes. They are appended to toolRoot, which becomes
                // scarpa.xData, with children Data_calc, geometry and nails in that order.
                XmlDocument Dom_scarpe = new XmlDocument();
                XmlNode toolRoot = Dom_scarpe.CreateElement("Data_Archivio");

                XmlNode nodoAtt, nodoGeometry, toolNodenails;


                // _bx1 is set once the DATA CALC row is found, _b_geometria once the geometry row
                // is found, and _b_data_calc once the DATA CALC line has been seen.
                bool _bx1 = false, _b_geometria = false, _b_data_calc = false, _b_riga_trovata, _b_fine_geometria, _b_nails;
                string[] _stringheSplit;
                // _bSc and _hSc hold B and H of the found row. _LungSc = B + 2 * H is the key for
                // geometry "blank" rows and for nails rows.
                double _bSc, _hSc, _LungSc;

                _stringheSplit = new string[5];
                sCodiceFind = "";



                _bSc = _hSc = _LungSc = 0;



                try
                {
                    _bx1 = false;
                    _b_geometria = false;

                    sLetto = _file.ReadLine();

                    while (sLetto != null)
                    {
                        sSplit = sLetto.Split(';');

                        if (sSplit[0].Trim() == "DATA CALC")
                        {
                            _b_data_calc = true;
                            while (true)
                            {
                                //stringa intestazione
                                sLetto = _file.ReadLine();
                                if (sLetto == null)
                                {
                                    break;
                                }
                                // Separator rows starting with seven semicolons and blank lines
                                // are skipped before looking for a block header.
                                while ((sLetto != null && sLetto.StartsWith(";;;;;;;")) || sLetto.Trim() == "")
                                {
                                    sLetto = _file.ReadLine();
                                }

                                //cerco scarpa
                                sSplit = sLetto.Split(';');
                                // "end" closes the DATA CALC section without a match.
                                if (sSplit[0].Trim() == "end")
                                {
                                    break;
                                }

                                // A header is recognised in three ways: a line with one non-empty
                                // field; a line whose second field is empty and whose third is
                                // "ali"; or a line whose second field is empty and whose first
                                // field names a type in scarpa.arrTipi, ignoring case. In every
                                // case the trimmed, lower-cased first field becomes sCodiceFind.
                                sCodiceFind = "";
                                _ext_or_int = "";

                                if (sSplit.Length == 1 && sSplit[0].Trim() != "")
                                {
                                    sCodiceFind = sSplit[0].Trim().ToLower();
                                }
                                if (sSplit.Length > 2 && sSplit[1].Trim() == "" && sSplit[2].Trim() == "ali")
                                {
                                    sCodiceFind = sSplit[0].Trim().ToLower();
                                }
                                if (sSplit.Length > 1)
                                {
                                    if (sSplit[1].Trim() == "" || sSplit[2] == "ali")
                                    {

                                        _stringheSplit = sLetto.Split(';');
                                        for (ii = 0; ii < scarpa.arrTipi.GetLength(0); ii++)
                                        {
                                            if (scarpa.arrTipi[ii, 0].ToLower() == sSplit[0].Trim().ToLower())
                                            {
                                                sCodiceFind = sSplit[0].Trim().ToLower();
                                                break;
                                            }
                                        }
                                        // "ali" in field 2 gives the flange side in field 3, and
                                        // "eta" in field 4 gives the number in field 5, stored
                                        // with an "ETA-" prefix. For example, "x;;ali;int;eta;123"
                                        // gives side "int" and ETA "ETA-123".
                                        if (sSplit.Length > 3 && sSplit[2] == "ali")
                                        {
                                            _ext_or_int = sSplit[3].Trim();
                                        }

                                        if (sSplit.Length > 5 && sSplit[4] == "eta")
                                        {
                                            scarpa.ETA = "ETA-" + sSplit[5].Trim();
                                        }
                                    }                             //trovata scarpa
                                }


                                // For a recognised header the next line is read and separators are
                                // skipped. For any other line only the skipping applies, and the
                                // loop then reads the next candidate header.
                                if (sCodiceFind != "")
                                {                                  //letture successive
                                    sLetto = _file.ReadLine();
                                    if (sLetto == null)
                                    {
                                        break;
                                    }
                                }
                                while (sLetto != null && (sLetto.StartsWith(";;;;;;;") || sLetto.Trim() == ""))
                                {
                                    sLetto = _file.ReadLine();
                                }


                                if (sCodiceFind != "")
                                {                                  //letture successive

                                    // Commas are stripped from the column names before splitting,
                                    // because these names become XML element names.
                                    sDataSplit = sLetto.Replace(",", "").Split(';');

                                    // The line after the column names is read here and not used as
                                    // data; rows start with the next read.
                                    sLetto = _file.ReadLine();   //riga con dati
                                    if (sLetto == null || sLetto.Trim() == "end") //EOF
                                    {
                                        break;
                                    }

                                    // Without an "ali" field, the side comes from the type name: "
                                    // i" in it gives "int", otherwise "ext".
                                    if (_ext_or_int == "")
                                    {
                                        _ext_or_int = "ext";  //ali esternamente aperte
                                        if (sCodiceFind.Contains(" i"))
                                        {
                                            _ext_or_int = "int";
                                        }
                                    }

                                    // Scans the rows of the recognised block. Blank lines and
                                    // lines with an empty first field are passed over, and "end"
                                    // or "GEOMETRY" ends the search.
                                    while (sLetto != null)
                                    {
                                        sLetto = _file.ReadLine();

                                        if (sLetto == null)
                                        {
                                            continue;
                                        }

                                        if (sLetto.Trim() == "")
                                        {
                                            continue;
                                        }


                                        sSplit = sLetto.Split(';');

                                        if (sSplit[0] == "")
                                        {
                                            continue;
                                        }

                                        if (sSplit[0].Trim() == "end" || sSplit[0].Trim() == "GEOMETRY")
                                        {
                                            break;
                                        }

                                        // A row whose second field is empty and whose first field
                                        // names a type in arrTipi switches sCodiceFind to that
                                        // type. Here the name is not lower-cased. Its fields are
                                        // kept in _stringheSplit, so the rows that follow belong
                                        // to that type.
                                        if (sSplit.Length > 2 && sSplit[1].Trim() == "")
                                        {
                                            for (ii = 0; ii < scarpa.arrTipi.GetLength(0); ii++)
                                            {
                                                if (scarpa.arrTipi[ii, 0].ToLower() == sSplit[0].Trim().ToLower())
                                                {
                                                    sCodiceFind = sSplit[0].Trim();
                                                    _stringheSplit = sLetto.Split(';');
                                                    break;
                                                }
                                            }
                                        }
                                        // The archive number is compared with the trimmed first
                                        // field as text, so "12" does not match "012". Only the
                                        // first matching row is used, because _bx1 blocks any
                                        // later one.
                                        if (sSplit[0].Trim() == num_archivio)
                                        {
                                            if (!_bx1)
                                            {
                                                _bx1 = true;
                                                // The header fields are used only when the header
                                                // had more than four fields. Index 5 is read only
                                                // when there are at least six fields.
                                                if (_stringheSplit.Length > 4)
                                                {
                                                    if (_stringheSplit[3].Trim() != "")
                                                    {
                                                        _ext_or_int = _stringheSplit[3];
                                                    }
                                                    if (_stringheSplit.Length > 5 && _stringheSplit[5].Trim() != "")
                                                    {
                                                        scarpa.ETA = "ETA-" + _stringheSplit[5];
                                                    }
                                                }

                                                scarpa.codice = sCodiceFind;
                                                sCodice = sCodiceFind;

                                                // Each non-empty column name becomes a child element
                                                // of Data_calc holding the trimmed row value. The
                                                // columns named "B" and "H" also set _bSc and _hSc.
                                                nodoAtt = Dom_scarpe.CreateElement("Data_calc");
                                                toolRoot.AppendChild(nodoAtt);

                                                try
                                                {
                                                    // The loop runs over the row's fields and reads the
                                                    // column name at the same index. An error here is
                                                    // shown in a message, and the row still counts as
                                                    // found.
                                                    for (ii = 0; ii < sSplit.Length; ii++)
                                                    {
                                                        sAttributo = sDataSplit[ii].Trim();
                                                        sValore = sSplit[ii].Trim();
                                                        if (sAttributo != "")
                                                        {
                                                            XmlNode att = Dom_scarpe.CreateElement(sAttributo);
                                                            att.InnerText = sValore;
                                                            nodoAtt.AppendChild(att);

                                                            if (sAttributo == "B")
                                                            {
                                                                _bSc = func_converti_string_to_db(sValore);
                                                            }
                                                            if (sAttributo == "H")
                                                            {
                                                                _hSc = func_converti_string_to_db(sValore);
                                                            }
                                                        }
                                                    }

                                                }
                                                catch (Exception err)
                                                {
                                                    System.Windows.Forms.MessageBox.Show("Errore in fase di lettura dei dati di calcolo "
                                                                      + "della scarpa dall'archivio:\n" + err.Message);
                                                }

                                                // Example: B = 100 and H = 200 give _LungSc = 100 +
                                                // 400 = 500.
                                                _LungSc = _bSc + 2 * _hSc;
                                            }  //trovata riga


                                        }         //fine scarpa
                                    }          //fine ricerca riga

                                    // Only the first recognised block is scanned. After it the
                                    // DATA CALC loop ends, whether or not the row was found.
                                    break;
                                }                 //trovata scarpa (dati calc)
                            }
                        }


                        // Lines before the DATA CALC section are skipped.
                        if (!_bx1 && !_b_data_calc)
                        {
                            sLetto = _file.ReadLine();
                            if (sLetto != null)
                            {
                                continue;
                            }
                        }

                        // Once the DATA CALC section has been seen without a match, the load fails
                        // with a message and the file is closed.
                        if (!_bx1)
                        {
                            System.Windows.Forms.MessageBox.Show("Scarpa " + num_archivio + " non trovata in archivio",
                                                            "Archivio scarpe", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                            _file.Close();
                            _file.Dispose();
                            return false;
                        }

                        // From here on, the type of the matched row is the key for the GEOMETRY
                        // and nails blocks.
                        sCodiceFind = sCodice;


                        if (sLetto == null)
                        {
                            break; //EOF
                        }
                        sSplit = sLetto.Split(';');


                        // Lines up to the GEOMETRY marker are skipped. If the file ends first, the
                        // outer loop ends and the missing geometry is reported further down.
                        while (sSplit[0].Trim() != "GEOMETRY")
                        {
                            sLetto = _file.ReadLine();
                            if (sLetto == null) { break; };
                            sSplit = sLetto.Split(';');
                        }
                        if (sLetto == null) { break; };

                        if (sSplit[0].Trim() == "GEOMETRY")
                        {
                            while (true)
                            {
                                sLetto = _file.ReadLine();   //riga con coordinate
                                if (sLetto == null)
                                {
                                    break;
                                }
                                //riga vuota iniziale
                                while (sLetto != null && (sLetto.StartsWith(";;;;;;;") || sLetto.Trim() == ""))
                                {
                                    sLetto = _file.ReadLine();
                                }

                                if (sLetto == null) { break; };
                                sSplit = sLetto.Split(';');
                                if (sSplit[0].Trim() == "end")
                                {
                                    break;
                                }

                                // Geometry blocks are matched by type name in the first field,
                                // ignoring case; other lines are read past one at a time.
                                if (sSplit[0].Trim().ToLower() == sCodiceFind.ToLower())
                                {

                                    if (sCodiceFind != "")
                                    {
                                        while ((sLetto != null && sLetto.StartsWith(";;;;;;;")) || sLetto.Trim() == "")
                                        {
                                            sLetto = _file.ReadLine();
                                            if (sLetto == null) { break; };
                                        }
                                        if (sLetto == null) { break; };
                                        // The line after the block header holds the column names.
                                        // It needs at least five fields, or the geometry search
                                        // ends.
                                        sLetto = _file.ReadLine();   //riga con dati
                                        if (sLetto == null) { break; } //EOF

                                        sDataSplit = sLetto.Split(';');
                                        if (sLetto == null || sDataSplit.Length < 5) { break; }

                                        _b_riga_trovata = false;
                                        _b_fine_geometria = false;

                                        while (true)
                                        {
                                            sLetto = _file.ReadLine();
                                            if (sLetto == null)
                                            {
                                                break;
                                            }

                                            if (sLetto.Trim() == "")
                                            {
                                                continue;
                                            }


                                            sSplit = sLetto.Split(';');
                                            // A row with a different field count ends the block,
                                            // and the loop goes on to look for the next header.
                                            if (sSplit.Length != sDataSplit.Length)
                                            {
                                                break;
                                            }

                                            if (_b_geometria)
                                            {
                                                continue;
                                            }

                                            // The nails marker ends the geometry section without a
                                            // match.
                                            if (sSplit[0].Trim() == "number of nails in the joist")
                                            {
                                                _b_fine_geometria = true;
                                                break;
                                            }

                                            // The key column depends on the first column name:
                                            // "blank" rows are matched against _LungSc and "h"
                                            // rows against _hSc. The comparison is on text, so the
                                            // file must write the value as double.ToString would;
                                            // with _LungSc = 500 the field must read "500".
                                            if (sSplit[0].Trim() == _LungSc.ToString() && sDataSplit[0].Trim().ToLower() == "blank")
                                            {
                                                _b_riga_trovata = true;
                                                break;
                                            }
                                            else if (sSplit[0].Trim() == _hSc.ToString() && sDataSplit[0].Trim().ToLower() == "h")
                                            {
                                                _b_riga_trovata = true;
                                                break;
                                            }

                                        }


                                        // The matched row becomes the geometry element, with one
                                        // child per named column, and the GEOMETRY loop ends.
                                        if (_b_riga_trovata)
                                        {
                                            _b_geometria = true;


                                            nodoGeometry = Dom_scarpe.CreateElement("geometry");
                                            toolRoot.AppendChild(nodoGeometry);

                                            for (ii = 0; ii < sSplit.Length; ii++)
                                            {
                                                sAttributo = sDataSplit[ii].Trim();
                                                sValore = sSplit[ii].Trim();
                                                if (sAttributo != "")
                                                {
                                                    XmlNode att = Dom_scarpe.CreateElement(sAttributo);
                                                    att.InnerText = sValore;
                                                    nodoGeometry.AppendChild(att);
                                                }
                                            }

                                            break;
                                        }

                                        if (_b_fine_geometria || sLetto == null)
                                        {
                                            break;
                                        }

                                    }            //fine scarpa

                                }                 //fine ricerca riga
                            }
                        }            //geometrys


                        // Without a geometry row the load fails with a message after the file is
                        // closed.
                        if (!_b_geometria)
                        {
                            System.Windows.Forms.MessageBox.Show("Scarpa " + num_archivio + " non trovata in archivio (dati geometrici mancanti)",
                           "Archivio scarpe", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                            _file.Close();
                            _file.Dispose();

                            return false;


                        }

                        if (sLetto == null)
                        {
                            break;
                        }
                        sSplit = sLetto.Split(';');


                        // Lines up to the nails marker are skipped. If the file ends first, the
                        // outer loop ends and no nails element is added.
                        while (sSplit[0].Trim() != "number of nails in the joist")  //geometria
                        {
                            sLetto = _file.ReadLine();
                            if (sLetto == null) { break; };
                            sSplit = sLetto.Split(';');
                        }
                        if (sLetto == null) { break; };

                        if (sSplit[0].Trim() == "number of nails in the joist")
                        {
                            while (true)
                            {
                                sLetto = _file.ReadLine();   //riga inizio dati
                                if (sLetto == null)
                                {
                                    break;
                                }
                                //riga vuota iniziale
                                while (sLetto != null && (sLetto.StartsWith(";;;;;;;") || sLetto.Trim() == ""))
                                {
                                    sLetto = _file.ReadLine();
                                }

                                if (sLetto == null) { break; };
                                sSplit = sLetto.Split(';');
                                // "end" closes the nails section without a match.
                                if (sSplit[0].Trim() == "end")
                                {
                                    break;
                                }

                                // Nails blocks are matched by type name in the first field,
                                // ignoring case, as the geometry blocks.
                                if (sSplit[0].Trim().ToLower() == sCodiceFind.ToLower())
                                {

                                    if (sCodiceFind != "")
                                    {
                                        while ((sLetto != null && sLetto.StartsWith(";;;;;;;")) || sLetto.Trim() == "")
                                        {
                                            sLetto = _file.ReadLine();
                                            if (sLetto == null) { break; };
                                        }
                                        if (sLetto == null) { break; };
                                        // The line after the block header holds the nails column
                                        // names and needs at least five fields.
                                        sLetto = _file.ReadLine();   //riga con dati
                                        if (sLetto == null) { break; } //EOF

                                        sDataSplit = sLetto.Split(';');
                                        if (sLetto == null || sDataSplit.Length < 5) { break; }

                                        _b_nails = false;

                                        while (true)
                                        {
                                            sLetto = _file.ReadLine();
                                            if (sLetto == null)
                                            {
                                                break;
                                            }

                                            if (sLetto.Trim() == "")
                                            {
                                                continue;
                                            }


                                            sSplit = sLetto.Split(';');
                                            // A nails row with a different field count ends the
                                            // block.
                                            if (sSplit.Length != sDataSplit.Length)
                                            {
                                                break;
                                            }


                                            // Nails rows are matched only in a "blank" column,
                                            // against _LungSc. A missing nails row is not an
                                            // error.
                                            if (sSplit[0].Trim() == _LungSc.ToString() && sDataSplit[0].Trim().ToLower() == "blank")
                                            {

                                                _b_nails = true;


                                                toolNodenails = Dom_scarpe.CreateElement("nails");
                                                toolRoot.AppendChild(toolNodenails);

                                                for (ii = 0; ii < sSplit.Length; ii++)
                                                {
                                                    sAttributo = sDataSplit[ii].Trim();
                                                    sValore = sSplit[ii].Trim();
                                                    if (sAttributo != "")
                                                    {
                                                        XmlNode att = Dom_scarpe.CreateElement(sAttributo);
                                                        att.InnerText = sValore;
                                                        toolNodenails.AppendChild(att);
                                                    }
                                                }

                                                break;
                                            }

                                        }


                                        if (_b_nails || sLetto == null)
                                        {
                                            break;
                                        }
                                    }          //fine scarpa
                                }                 //fine ricerca riga 
                            }
                        }     //nails


                        // The next line, if any, sends control round the outer loop again; end of
                        // file ends it.
                        sLetto = _file.ReadLine();  //successiva


                        if (sLetto == null)
                        {
                            break;
                        }

                    }                     //molte scarpe
                }
                catch (Exception er)
                {
                    // A read error before both the row and the geometry are found fails the load.
                    // After that point the error is ignored and whatever was collected is kept.
                    if (!_bx1 || !_b_geometria)
                    {
                        _file.Close();
                        _file.Dispose();
                        return false;
                    }
                }


                // xData is replaced even when a read error left the nails part empty.
                scarpa.xData = toolRoot;

                // The old type index is kept so that the thickness is reset when the type changes.
                int ii_tipo_old=scarpa.tipon;

                // tipon becomes the index of the first arrTipi entry whose name matches the found
                // type, ignoring case. With no match it keeps its old value.
                for (ii=0;ii<scarpa.arrTipi.GetLength(0);ii++)
                {
                    if (sCodiceFind.ToLower() == scarpa.arrTipi[ii, 0].ToLower())
                    {
                        scarpa.tipon = ii;
                        break;
                    }
                }

                scarpa.archivio_cod = num_archivio;

                // The default thickness is 2, or 2.5 for types whose name starts with "05". The
                // current s is kept when it lies in 2..4 and the type is unchanged: s = 3
                // survives, while s = 5 or a type change is replaced.
                double _s = 2;
                if(sCodiceFind.StartsWith("05"))
                {
                    _s = 2.5;
                }

                if (scarpa.s < 2 || scarpa.s > 4 || ii_tipo_old != scarpa.tipon)
                {
                    scarpa.s = _s;
                }

                // The code joins the type with the B and H the object holds at this point, before
                // read_from_xData runs, for example "x 100x200".
                scarpa.codice = sCodiceFind+" "+scarpa.B.ToString()+"x"+scarpa.H.ToString();

                // This one code gets thickness 1.5, whatever the rule above gave.
                if(string.Equals(sCodiceFind, "BB08-08-0184", StringComparison.OrdinalIgnoreCase))
                {
                    scarpa.s = 1.5;
                }

                // Types starting with "05" take a tirafondo diameter of 12. Other types take 10
                // unless the diameter is already 8.
                if (sCodiceFind.StartsWith("05"))
                {
                    scarpa.ancoraggio.tirafondo.d = 12;
                }
                if (!sCodiceFind.StartsWith("05") && scarpa.ancoraggio.tirafondo.d != 8 && scarpa.ancoraggio.tirafondo.d != 8)
                {
                    scarpa.ancoraggio.tirafondo.d = 10;
                }




                // xData must be assigned before these calls: read_from_xData loads the stored
                // elements into the object, and write_attributes_xData runs after it.
                scarpa.read_from_xData();
                scarpa.write_attributes_xData();

                _file.Close();
                _file.Dispose();

            }
            catch (Exception r)
            {
                // Any exception from the open onward disposes the reader, if one exists, and gives
                // false, so the checks below are skipped.
                if (_file != null)
                {
                    _file.Dispose();
                }
                return false;
            }

            // The checks run only when the steps above completed.
            if (b_verconn)
            {
                scarpa.verifica_connettori();
            }

            if (b_verresist)
            {

                scarpa.calcola_resistenza(null, null);
            }
            return true;

        }



        /// <summary>
        /// Looks up by numero first. If voce contains "tag-", the result is replaced by the first
        /// item whose tag starts with voce with every "tag-" removed. Example: "tag-A1" also
        /// matches tag "A12", and when no tag matches the result is null even if a number matched.
        /// </summary>
        public static clScarpa func_find_scarpa(string voce, int numero, ref List<clScarpa> scarpe)
        {
            clScarpa sc = scarpe.Find(p => p.numero == numero);
            if (voce.Contains("tag-"))
            {
                string sTag = voce.Replace("tag-", "");
                sc = scarpe.Find(p => p.tag.StartsWith(sTag));
            }

            return sc;

        }


        /// <summary>
        /// Same rules as func_find_scarpa, applied to a clSherpa list.
        /// </summary>
        public static clSherpa func_find_sherpa(string voce, int numero, ref List<clSherpa> sherpas)
        {
            clSherpa sc = sherpas.Find(p => p.numero == numero);
            if (voce.Contains("tag-"))
            {
                string sTag = voce.Replace("tag-", "");
                sc = sherpas.Find(p => p.tag.StartsWith(sTag));
            }

            return sc;

        }

        /// <summary>
        /// Same rules as func_find_scarpa, applied to a clPiastra list.
        /// </summary>
        public static clPiastra func_find_piastra(string voce, int numero, ref List<clPiastra> listx)
        {
            clPiastra sc = listx.Find(p => p.numero == numero);
            if (voce.Contains("tag-"))
            {
                string sTag = voce.Replace("tag-", "");
                sc = listx.Find(p => p.tag.StartsWith(sTag));
            }

            return sc;

        }


        /// <summary>
        /// Applies the criteria in turn, each overwriting the previous result: numero, then piano
        /// with filo when filo &gt; 0, then num_descr when voce is non-empty. A non-empty voce
        /// therefore decides alone, and no match there gives null. A voce without the "num_descr-"
        /// prefix is compared as it is.
        /// </summary>
        public static clNodo3D func_Find_nodo3D(int numero, int piano, int filo,string voce, ref List<clNodo3D> Nodi3D)
        {
            clNodo3D nod;
            string _descrizione = "";



            nod = Nodi3D.Find(p => p.numero == numero);
            if(filo > 0)
            {
                nod = Nodi3D.Find(p => p.piano_num == piano && p.filo_num==filo);
            }
            if (voce != "")
            {
                _descrizione = voce.Replace("num_descr-", "");
                nod = Nodi3D.Find(p => p.num_descr == _descrizione);
            }

            return nod;
        }

        /// <summary>
        /// Returns every match and never null. An empty voce with numero &gt;= 0 and filo &lt;= 0
        /// selects by numero. "duplicato" under the same limits selects by numero among nodes
        /// described "duplicato" and returns at once. A positive filo with an empty voce selects by
        /// piano and filo, and any other non-empty voce selects by description. Example: voce ""
        /// with numero -1 and filo 0 gives an empty list.
        /// </summary>
        public static List<clNodo3D> func_FindAll_nodi3D(int numero, int piano, int filo, string voce, ref List<clNodo3D> Nodi3D)
        {
            List<clNodo3D> nods;
            string _descrizione = "";


            
            nods = new List<clNodo3D>();
            if (voce == "" && numero >= 0 && filo <= 0)
            {
                nods = Nodi3D.FindAll(p => p.numero == numero);
            }
            else if (voce == "duplicato" && numero >= 0 && filo <= 0)
            {
                nods = Nodi3D.FindAll(p => p.numero == numero && p.num_descr=="duplicato");
                return nods;
            }
            if (filo > 0 && voce == "")
            {
                nods = Nodi3D.FindAll(p => p.piano_num == piano && p.filo_num == filo);
            }
            if (voce != "")
            {
                _descrizione = voce.Replace("num_descr-", "");
                nods = Nodi3D.FindAll(p => p.num_descr == _descrizione);
            }

            return nods;
        }


        /// <summary>
        /// Looks up by numero. When voce starts with "num_descr-", the result is replaced by an
        /// exact num_descr match, or null.
        /// </summary>
        public static clFilo func_Find_filofisso(string voce, int numero, ref List<clFilo> Fili)
        {
            clFilo fil;
            string _descrizione = "";



            fil = Fili.Find(p => p.numero == numero);
            if (voce.StartsWith("num_descr-"))
            {
                _descrizione = voce.Replace("num_descr-", "");
                fil = Fili.Find(p => p.num_descr == _descrizione);
            }

            return fil;
        }


        /// <summary>
        /// First item with the given numero, or null.
        /// </summary>
        public static clForatura func_Find_foratura(string voce, int numero, ref List<clForatura> List)
        {
            clForatura sc;

            sc = List.Find(p => p.numero == numero);

            return sc;
        }

        /// <summary>
        /// First item with the given numero, or null.
        /// </summary>
        public static clPiano func_Find_piano(string voce, int numero, ref List<clPiano> List)
        {
            clPiano sc;

            sc = List.Find(p => p.numero == numero);

            return sc;
        }

        /// <summary>
        /// Either one criterion or the other: a voce containing "tag-" selects by tag prefix only,
        /// and any other voce by numero only.
        /// </summary>
        public static clConnettore func_find_connettore(string voce, int numero, ref List<clConnettore> listx)
        {
            clConnettore sc=null;
            


            if (voce.Contains("tag-"))
            {
                string sTag = voce.Replace("tag-", "");
                sc = listx.Find(p => p.tag.StartsWith(sTag));
            }
            else
            {
                sc = listx.Find(p => p.numero == numero);
            }
            return sc;

        }

        /// <summary>
        /// Either one criterion or the other, as in func_find_connettore: tag prefix for a voce
        /// containing "tag-", otherwise numero.
        /// </summary>
        public static clSovraccarico func_find_sovraccarico(string voce, int numero, ref List<clSovraccarico> listx)
        {
            clSovraccarico sc = null;



            if (voce.Contains("tag-"))
            {
                string sTag = voce.Replace("tag-", "");
                sc = listx.Find(p => p.tag.StartsWith(sTag));
            }
            else
            {
                sc = listx.Find(p => p.numero == numero);
            }
            return sc;

        }


        /// <summary>
        /// A voce starting with "tag-" decides alone by exact tag and returns at once, even with
        /// null. Otherwise, a positive piano with filoin + filofin &gt; 0 returns the first item
        /// whose piano and start and end filo numbers all match. If none matches, the numero lookup
        /// is returned, which is null when numero &lt;= 0. Example: piano 1, filoin 3, filofin 4
        /// finds the 3-to-4 item on piano 1 but not a 4-to-3 one.
        /// </summary>
        public static clTrave func_Find_asta(string voce, int numero, int piano, int filoin, int filofin, int tipo, ref List<clTrave> List)
        {
            clTrave asta;
            string _descrizione = "";

            asta = null;

            if (voce.StartsWith("tag-"))
            {
                _descrizione = voce.Replace("tag-", "");
                asta = List.Find(p => p.tag == _descrizione);
                return asta;
            }

            if (numero > 0)
            {
                asta = List.Find(p => p.numero == numero);
            }

            if (piano > 0 && (filofin + filoin) > 0)
            {
                foreach (clTrave _asta in List)
                {
                    if (_asta.filo_fin.numero == filofin && _asta.filo_in.numero == filoin
                        && piano == _asta.piano)
                    {
                        return (_asta);
                    }
                }
            }
            return asta;

        }


        /// <summary>
        /// Selects by numero; first match or null.
        /// </summary>
        public static clBloccoAncoraggio func_Find_bloccoAncoraggio(string voce, int numero, ref List<clBloccoAncoraggio> List)
        {
            clBloccoAncoraggio asta = null;

            if (voce.StartsWith("tag-"))
            {
                string _descrizione = voce.Replace("tag-", "");
            }

            asta = List.Find(p => p.numero == numero);

            return asta;

        }


        /// <summary>
        /// A "codice-" prefix with text after it selects by exact angolare_codice and returns that
        /// result even when null. Otherwise the numero lookup is used.
        /// </summary>
        public static clBloccoPiastre func_Find_bloccoPiastre(string voce, int numero, ref List<clBloccoPiastre> List)
        {
            clBloccoPiastre asta = null;

            string _cod = "";

            if (voce.StartsWith("tag-"))
            {
                _cod = voce.Replace("tag-", "");

            }
            if (voce.StartsWith("codice-"))
            {
                _cod = voce.Replace("codice-", "");
                if (_cod !="")
                {
                    asta = List.Find(p => p.angolare_codice == _cod);
                    return asta;
                }
            }

            asta = List.Find(p => p.numero == numero);

            return asta;

        }


        /// <summary>
        /// Selects by numero; first match or null.
        /// </summary>
        public static clPiano func_Find_piano2(string voce, int numero, ref List<clPiano> List)
        {
            if (voce.StartsWith("tag-"))
            {
                string _descrizione = voce.Replace("tag-", "");
            }

            clPiano asta = List.Find(p => p.numero == numero);

            return asta;
        }



        /// <summary>
        /// A positive numero selects by number, then a non-empty classe overrides with an exact
        /// classe match. With neither, the result is null.
        /// </summary>
        public static clMaterialeLegno func_find_MaterialeLegno(string classe, int numero, ref List<clMaterialeLegno> Legni)
        {
            clMaterialeLegno Legno = null;


            if(numero > 0)
            {
                Legno = Legni.Find(l => l.numero == numero);
            }
            if (classe != "")
            {
                Legno = Legni.Find(l => l.classe == classe);
            }

            return Legno;
        }



        /// <summary>
        /// Looks up by numero first. A voce containing "tag-" replaces that with a tag-prefix
        /// match. Otherwise "codice-" with text after it selects by codice prefix and returns at
        /// once, while "codice-" alone keeps the numero result.
        /// </summary>
        public static clTirafondo func_find_tirafondo(string voce, int numero, ref List<clTirafondo> listx)
        {
            clTirafondo sc = listx.Find(p => p.numero == numero);
            if (voce.Contains("tag-"))
            {
                string sTag = voce.Replace("tag-", "");
                sc = listx.Find(p => p.tag.StartsWith(sTag));
            }
            else if (voce.Contains("codice-"))
            {
                string sTag = voce.Replace("codice-", "");
                if (sTag != "")
                {
                    sc = listx.Find(p => p.codice.StartsWith(sTag));
                    return sc;
                }
            }
            return sc;

        }


        /// <summary>
        /// A non-empty voce is compared with tag exactly, prefix included; an empty voce selects by
        /// numero.
        /// </summary>
        public static clAstaAcciaio func_Find_astaAcciaio(string voce, int numero, ref List<clAstaAcciaio> Aste)
        {
            clAstaAcciaio asta = null;

            if (voce != "")
            {
                asta = Aste.Find(p => p.tag == voce);
            }
            else
            {
                asta = Aste.Find(p => p.numero == numero);
            }

            return asta;
        }


        /// <summary>
        /// Same rules as func_Find_astaAcciaio: exact tag for a non-empty voce, numero otherwise.
        /// </summary>
        public static clAstaCA func_Find_astaCA(string voce, int numero, ref List<clAstaCA> Aste)
        {
            clAstaCA asta = null;

            if (voce != "")
            {
                asta = Aste.Find(p => p.tag == voce);
            }
            else
            {
                asta = Aste.Find(p => p.numero == numero);
            }

            return asta;
        }


        /// <summary>
        /// Looks up by numero. Only when numero is 0 does a voce starting with "tag-" replace that
        /// by an exact tag match after the prefix is removed.
        /// </summary>
        public static clTrave func_Find_trave_legno(string voce, int numero, ref List<clTrave> Travi)
        {
            clTrave trave;

            trave = Travi.Find(p => p.numero == numero);

            if(numero == 0 && voce !="" && voce.StartsWith("tag-"))
            {
                trave = Travi.Find(p => p.tag == voce.Replace("tag-",""));
            }    
            
            return trave;

        }

        /// <summary>
        /// Same rules as func_find_scarpa: numero first, replaced by a tag-prefix match when voce
        /// contains "tag-".
        /// </summary>
        public static clSezione func_find_sezione(string voce, int numero, ref List<clSezione> listx)
        {
            clSezione sc = listx.Find(p => p.numero == numero);

            if (voce.Contains("tag-"))
            {
                string sTag = voce.Replace("tag-", "");
                sc = listx.Find(p => p.tag.StartsWith(sTag));
            }

            return sc;

        }
        /// <summary>
        /// Exact tag match; null when none.
        /// </summary>
        public static clParametro func_Find_parametro(string voce, ref List<clParametro> Parametri)
        {
            clParametro parametro = Parametri.Find(p => p.tag == voce);

            return parametro;

        }

        /// <summary>
        /// Matches on the num field, not numero.
        /// </summary>
        public static clParametro func_Find_parametro_num(int numero, ref List<clParametro> Parametri)
        {
            clParametro parametro = Parametri.Find(p => p.num == numero);

            return parametro;

        }

        /// <summary>
        /// Looks up by numero. For a "tag-" voce this is replaced by an exact tag match or, failing
        /// that, by the first tag starting with the text; null when neither is found.
        /// </summary>
        public static clParete_PlatformFrame func_find_paretePF(string voce, int numero, ref List<clParete_PlatformFrame> listx)
        {
            clParete_PlatformFrame sc = listx.Find(p => p.numero == numero);
            if (voce.Contains("tag-"))
            {
                string sTag = voce.Replace("tag-", "");
                sc = listx.Find(p => p.tag == sTag);
                if (sc == null)
                {
                    sc = listx.Find(p => p.tag.StartsWith(sTag));
                }
            }

            return sc;

        }
    }
}
