/*
 * Writes message nodes into an XML messages container, copies a clStaffaAlu description from XML
 * nodes into an object, and starts an external solver process and waits for it. When the plate
 * block already has a clStaffaAlu, the XML reader parses over that same object. It carries earlier
 * choices forward only when the parsed type matches the old one. The solver launcher passes the
 * name of a system event on the command line, and the solver uses that event to signal that it has
 * finished. Static fields at the end hold culture and lookup values shared across the partial
 * class.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ixraVel {
    partial class clFunctionsGen {
        /// <summary>
        /// Appends, or with prepend inserts ahead of the existing children, a "table" element
        /// followed by a "br". The table has a bold centred title row and one row per usable string
        /// array in ListMsgColors. In each row the first item is the text, and the second item, if
        /// present, is the colour converted by color_RGB_to_HEX.
        /// </summary>
        public static void xml_add_msg_legenda(System.Xml.XmlNode xMessaggi, List<string[]> ListMsgColors, string tag, string categoria, string titolo, string extra, bool marked, bool prepend, bool deletefirst) {

            // A null container or a null or empty list leaves the XML unchanged.
            if (xMessaggi == null) return;
            if (ListMsgColors == null) return;
            if (ListMsgColors.Count == 0) return;

            // With deletefirst, every direct child whose tag attribute equals tag is removed
            // before anything is added.
            if (deletefirst) {
                System.Xml.XmlNodeList xDel = xMessaggi.SelectNodes("*[@tag='" + tag + "']");
                if (xDel != null) {
                    foreach (System.Xml.XmlNode xx in xDel) {
                        xMessaggi.RemoveChild(xx);
                    }
                }
            }

            System.Xml.XmlNode xr = xMessaggi.OwnerDocument.CreateElement("messaggio");
            // xAft is read once, before any insertion. With prepend, the table and then the br
            // both go in front of the former first child, so the result is table, br, then the old
            // content.
            System.Xml.XmlNode xAft = xMessaggi.LastChild;
            if (prepend) xAft = xMessaggi.ChildNodes[0];
            xr.InnerText = titolo;
            ((System.Xml.XmlElement)xr).SetAttribute("categoria", categoria);
            ((System.Xml.XmlElement)xr).SetAttribute("report", titolo);
            ((System.Xml.XmlElement)xr).SetAttribute("titolo", titolo);
            ((System.Xml.XmlElement)xr).SetAttribute("tag", tag);
            string smessaggiRichiesta = "0";
            if (marked) smessaggiRichiesta = "1";

            if (marked) ((System.Xml.XmlElement)xr).SetAttribute("marked", smessaggiRichiesta);

            // rows counts every list entry, including null or empty arrays that the loop skips,
            // and does not count the title row. Example: three entries with one null give rows
            // "3", one title row and two data rows.
            int nrows = ListMsgColors.Count;
            System.Xml.XmlNode xTable = xMessaggi.OwnerDocument.CreateElement("table");
            if (prepend) xMessaggi.InsertBefore(xTable, xAft);
            else xMessaggi.AppendChild(xTable);
            ((System.Xml.XmlElement)xTable).SetAttribute("rows", nrows.ToString());
            ((System.Xml.XmlElement)xTable).SetAttribute("cols", "1");
            string style = "width:100%;border-bottom:1px solid #4d5a93;margin-bottom:10px";
            ((System.Xml.XmlElement)xTable).SetAttribute("style", style);

            System.Xml.XmlNode xTr = xMessaggi.OwnerDocument.CreateElement("tr");
            xTable.AppendChild(xTr);
            System.Xml.XmlNode xTd = xMessaggi.OwnerDocument.CreateElement("td");
            ((System.Xml.XmlElement)xTd).SetAttribute("colspan", "1");
            ((System.Xml.XmlElement)xTd).SetAttribute("style", "font-weight:bold;text-align:center;font-size:12px");
            xTr.AppendChild(xTd);
            xTd.InnerText = titolo ?? "";

            string rGB = "";
            string h = style;
            // Entries with no items are skipped. An entry with only one item gets a fixed default
            // colour name instead of ss[1].
            foreach (string[] ss in ListMsgColors) {
                if (ss == null) continue;
                if (ss.Length < 1) continue;
                rGB = "balck";
                if (ss.Length > 1) rGB = ss[1];
                xTr = xMessaggi.OwnerDocument.CreateElement("tr");
                xTable.AppendChild(xTr);
                ((System.Xml.XmlElement)xTr).SetAttribute("style", "border-bottom:1px solid black;");

                xTd = xMessaggi.OwnerDocument.CreateElement("td");
                ((System.Xml.XmlElement)xTd).SetAttribute("width", "90%");
                xTr.AppendChild(xTd);
                xTd.InnerText = ss[0];
                h = color_RGB_to_HEX(rGB);
                ((System.Xml.XmlElement)xTd).SetAttribute("style", "border-bottom:1px dashed #99b0b7;font-weight:bold;color:" + h);
            }
            ((System.Xml.XmlElement)xTd).SetAttribute("style", "border-bottom:1px solid #99b0b7;marging-bottom:10px;font-weight:bold;color:" + h);
            ((System.Xml.XmlElement)xTr).SetAttribute("style", "border-bottom:1px solid #99b0b7;padding-bottom:10px;font-weight:bold;color:" + h);
            xr = xMessaggi.OwnerDocument.CreateElement("br");
            if (prepend) xMessaggi.InsertBefore(xr, xAft);
            else xMessaggi.AppendChild(xr);
        }

        /// <summary>
        /// Adds a "messaggio" element as the first child of xMessaggi, with msg as both its text
        /// and its report attribute. A null container adds nothing.
        /// </summary>
        public static void xml_add_msg_marked_prepend(System.Xml.XmlNode xMessaggi, string msg, string categoria, string titolo, string extra, bool marked) {
            if (xMessaggi == null) return;
            System.Xml.XmlNode xr = xMessaggi.OwnerDocument.CreateElement("messaggio");
            xMessaggi.PrependChild(xr);
            xr.InnerText = msg;
            ((System.Xml.XmlElement)xr).SetAttribute("categoria", categoria);
            ((System.Xml.XmlElement)xr).SetAttribute("report", msg);
            ((System.Xml.XmlElement)xr).SetAttribute("titolo", titolo);
            string smessaggiRichiesta = "0";
            if (marked) smessaggiRichiesta = "1";
            // The marked attribute exists only when marked is true, and it is then "1"; otherwise
            // the attribute is absent rather than "0".
            if (marked) ((System.Xml.XmlElement)xr).SetAttribute("marked", smessaggiRichiesta);
        }

        /// <summary>
        /// Copies a clStaffaAlu description from xStaffa, and optionally hole layout from xFori,
        /// into an object. Any missing required node makes it return null. When bloccoP already has
        /// a StaffaAlu, that same object is filled, so an early null return leaves it partly
        /// overwritten.
        /// </summary>
        public static clStaffaAlu xml_get_staffaAlu_from_xnode(System.Xml.XmlNode xStaffa, System.Xml.XmlNode xFori, clBloccoPiastre bloccoP) {
            var sa = bloccoP.StaffaAlu;
            if (sa == null) sa = new clStaffaAlu();

            if (xStaffa == null) return null;
            string s = "";

            if (bloccoP != null) sa.tipo_collegamento = bloccoP.angolare_legno_cemento;

            // The previous selections are captured before parsing because sa may be
            // bloccoP.StaffaAlu itself, whose fields are about to be overwritten. -1 marks that
            // there is no previous value.
            int connettore_ala_numero = -1;
            if (bloccoP.StaffaAlu != null)
                connettore_ala_numero = bloccoP.StaffaAlu.connettore_ala.numero;
            int ancorante_numero = -1;
            if (bloccoP.StaffaAlu != null)
                ancorante_numero = bloccoP.StaffaAlu.ancorante.numero;
            int chiodatura = -1;
            if (bloccoP.StaffaAlu != null)
                chiodatura = bloccoP.StaffaAlu.chiodatura;
            int bloccoPtipo = -1;
            if (bloccoP.StaffaAlu != null)
                bloccoPtipo = bloccoP.StaffaAlu.ntipo;

            System.Xml.XmlNode xr = xStaffa.SelectSingleNode("*/nome");
            if (xr == null) return null;
            sa.nome = xr.InnerText.Trim();

            xr = xStaffa.SelectSingleNode("*/descrizione");
            if (xr == null) return null;
            sa.descrizione = xr.InnerText.Trim();

            xr = xStaffa.SelectSingleNode("*/tipo");
            if (xr == null) return null;
            sa.tipo = xr.InnerText.Trim();
            sa.con_fori = 1;
            // The "senza" test is case-sensitive, unlike the ntipo tests below.
            if (xr.InnerText.Contains("senza")) sa.con_fori = 0;

            // The tests run in order and a later match wins, so text containing both "mini" and
            // "bi-alu" gives 3; text matching none leaves -1.
            sa.ntipo = -1;
            if (xr.InnerText.ToLower().Contains("mini")) sa.ntipo = 0;
            if (xr.InnerText.ToLower().Contains("midi")) sa.ntipo = 1;
            if (xr.InnerText.ToLower().Contains("maxi")) sa.ntipo = 2;
            if (xr.InnerText.ToLower().Contains("bi-alu")) sa.ntipo = 3;

            xr = xStaffa.SelectSingleNode("*/produttore");
            if (xr == null) return null;
            sa.produttore = xr.InnerText.Trim();

            xr = xStaffa.SelectSingleNode("*/produttore_codice");
            if (xr == null) return null;
            sa.produttore_codice = xr.InnerText.Trim();

            xr = xStaffa.SelectSingleNode("*/sigla");
            if (xr == null) return null;
            sa.sigla = xr.InnerText.Trim();

            xr = xStaffa.SelectSingleNode("geometria/H");
            if (xr == null) return null;
            sa.H = func_converti_string_to_db(xr.InnerText.Trim());

            xr = xStaffa.SelectSingleNode("geometria/La");
            if (xr == null) return null;
            sa.La = func_converti_string_to_db(xr.InnerText.Trim());

            xr = xStaffa.SelectSingleNode("geometria/Lb");
            if (xr == null) return null;
            sa.Lb = func_converti_string_to_db(xr.InnerText.Trim());

            xr = xStaffa.SelectSingleNode("geometria/s");
            if (xr == null) return null;
            sa.s = func_converti_string_to_db(xr.InnerText.Trim());

            xr = xStaffa.SelectSingleNode("geometria/Ht_min");
            if (xr == null) return null;
            sa.Ht_min = func_converti_string_to_db(xr.InnerText.Trim());

            xr = xStaffa.SelectSingleNode("geometria/Bnt_min");
            if (xr == null) return null;
            sa.Bnt_min = func_converti_string_to_db(xr.InnerText.Trim());

            // SPINOTTI
            xr = xStaffa.SelectSingleNode("spinotto/spinotto_descrizione");
            if (xr == null) return null;
            sa.spinotto.descrizione = xr.InnerText.Trim();

            xr = xStaffa.SelectSingleNode("spinotto/spinotto_d");
            if (xr == null) return null;
            sa.spinotto.d = func_converti_string_to_db(xr.InnerText.Trim());

            xr = xStaffa.SelectSingleNode("spinotto/spinotto_L");
            if (xr == null) return null;
            // The spinotto_L node must still exist, but its value is used only when con_fori is 0
            // or spinotto.tv is 1; otherwise L keeps whatever the object already held.
            if (sa.con_fori == 0 || sa.spinotto.tv == 1) sa.spinotto.L = func_converti_string_to_db(xr.InnerText.Trim());

            // A fresh array means counts from a reused object start again at 0, and a conversion
            // that throws below leaves its entry at 0.
            sa.spinotto_num = new int[2];

            xr = xStaffa.SelectSingleNode("spinotto/spinotto_num_0");
            if (xr == null) return null;
            s = xr.InnerText.Trim();
            if (s == "") s = "0";
            try {
                sa.spinotto_num[0] = func_converti_string_to_int(s);
            }
            catch { }

            xr = xStaffa.SelectSingleNode("spinotto/spinotto_num_1");
            if (xr == null) return null;
            s = xr.InnerText.Trim();
            if (s == "") s = "0";
            try {
                sa.spinotto_num[1] = func_converti_string_to_int(s);
            }
            catch { }

            // For tipo_collegamento 1, an optional spinotto_num_ca count replaces both entries of
            // spinotto_num with the same value.
            if (sa.tipo_collegamento == 1) { //con cemento armato
                xr = xStaffa.SelectSingleNode("spinotto/spinotto_num_ca");
                if (xr != null) {
                    s = xr.InnerText.Trim();
                    if (s == "") s = "0";
                    try {
                        sa.spinotto_num[0] = func_converti_string_to_int(s);
                        sa.spinotto_num[1] = sa.spinotto_num[0];
                    }
                    catch { }
                }
            }

            xr = xStaffa.SelectSingleNode("spinotto/spinotto_foratura_d");
            if (xr == null) return null;
            sa.spinotto.foratura.d = func_converti_string_to_db(xr.InnerText.Trim());

            // ALA

            xr = xStaffa.SelectSingleNode("connettore_ala/connettore_ala_descrizione");
            if (xr == null) return null;
            sa.connettore_ala.descrizione = xr.InnerText.Trim();

            xr = xStaffa.SelectSingleNode("connettore_ala/connettore_ala_d");
            if (xr == null) return null;
            sa.connettore_ala.d = func_converti_string_to_db(xr.InnerText.Trim());

            xr = xStaffa.SelectSingleNode("connettore_ala/connettore_ala_L");
            if (xr == null) return null;
            sa.connettore_ala.L = func_converti_string_to_db(xr.InnerText.Trim());

            sa.connettore_ala_num = new int[2];

            xr = xStaffa.SelectSingleNode("connettore_ala/connettore_ala_num_0");
            if (xr == null) return null;
            s = xr.InnerText.Trim();
            if (s == "") s = "0";
            try {
                sa.connettore_ala_num[0] = func_converti_string_to_int(s);
            }
            catch { }

            xr = xStaffa.SelectSingleNode("connettore_ala/connettore_ala_num_1");
            if (xr == null) return null;
            s = xr.InnerText.Trim();
            if (s == "") s = "0";
            try {
                sa.connettore_ala_num[1] = func_converti_string_to_int(s);
            }
            catch { }

            xr = xStaffa.SelectSingleNode("connettore_ala/connettore_ala_foratura_d");
            if (xr == null) return null;
            sa.connettore_ala.foratura.d = func_converti_string_to_db(xr.InnerText.Trim());
            // The earlier connettore_ala choice is restored only if it indexes the two-entry count
            // array (0 or 1) and the previous ntipo equals the new one. Example: an old numero 1
            // with ntipo 2 is kept when the new tipo contains "maxi".
            if (connettore_ala_numero >= 0 && sa.connettore_ala_num.Length > connettore_ala_numero) {
                if (bloccoPtipo == sa.ntipo) sa.connettore_ala.numero = connettore_ala_numero;
            }

            // ANCORANTI / TASSELLI 
            xr = xStaffa.SelectSingleNode("ancoranti_tasselli");
            if (xr == null) return null;
            // An empty ancoranti_tasselli element clears both descriptions and zeroes both counts.
            // Otherwise each value is read only when its node exists, and the others keep their
            // prior contents.
            if (xr.ChildNodes.Count == 0) {
                sa.ancoranti_descr[0] = "";
                sa.ancoranti_descr[1] = "";
                sa.ancoranti_num = new int[] { 0, 0 };
            } else {
                xr = xStaffa.SelectSingleNode("ancoranti_tasselli/ancoranti/ancorante_0_descr");
                if (xr != null) sa.ancoranti_descr[0] = xr.InnerText.Trim();

                xr = xStaffa.SelectSingleNode("ancoranti_tasselli/tasselli/ancorante_1_descr");
                if (xr != null) sa.ancoranti_descr[1] = xr.InnerText.Trim();

                xr = xStaffa.SelectSingleNode("ancoranti_tasselli/ancoranti/ancorante_0_d");
                if (xr != null) sa.ancoranti_d[0] = func_converti_string_to_db(xr.InnerText.Trim());

                xr = xStaffa.SelectSingleNode("ancoranti_tasselli/ancoranti/ancorante_0_L");
                if (xr != null) sa.ancoranti_L[0] = func_converti_string_to_db(xr.InnerText.Trim());

                xr = xStaffa.SelectSingleNode("ancoranti_tasselli/ancoranti/ancorante_0_num");
                if (xr != null) sa.ancoranti_num[0] = func_converti_string_to_int(xr.InnerText.Trim());

                xr = xStaffa.SelectSingleNode("ancoranti_tasselli/tasselli/ancorante_1_d");
                if (xr != null) sa.ancoranti_d[1] = func_converti_string_to_db(xr.InnerText.Trim());

                xr = xStaffa.SelectSingleNode("ancoranti_tasselli/tasselli/ancorante_1_L");
                if (xr != null) sa.ancoranti_L[1] = func_converti_string_to_db(xr.InnerText.Trim());

                xr = xStaffa.SelectSingleNode("ancoranti_tasselli/tasselli/ancorante_1_num");
                if (xr != null) sa.ancoranti_num[1] = func_converti_string_to_int(xr.InnerText.Trim());
            }
            // The same carry-over rule as for connettore_ala applies here, with the index bound
            // taken from ancoranti_d.
            if (ancorante_numero >= 0 && sa.ancoranti_d.Length > ancorante_numero) {
                if (bloccoPtipo == sa.ntipo) sa.ancorante.numero = ancorante_numero;
            }

            // CHIODATURA 

            if (chiodatura >= 0 && chiodatura < 2) {
                // Only a previous chiodatura of 0 or 1 is carried over, and only when ntipo is
                // unchanged.
                if (bloccoPtipo == sa.ntipo) sa.chiodatura = chiodatura;
            }


            //RESISTENZE
            sa.Rk_arr = new double[2, 2]; // [0-1-parziale  totale] [0-1-legs cemento/calcestz]
            // Both arrays are reallocated, so any resistance node that is absent reads as 0.
            sa.Rk_ca = new double[2];

            xr = xStaffa.SelectSingleNode("resistenze/Rk_parz");
            if (xr != null) {
                sa.Rk_arr[0, 0] = func_converti_string_to_db(xr.InnerText.Trim());
            }

            xr = xStaffa.SelectSingleNode("resistenze/Rk_tot");
            if (xr != null) {
                sa.Rk_arr[0, 1] = func_converti_string_to_db(xr.InnerText.Trim());
            }

            xr = xStaffa.SelectSingleNode("resistenze/Rk_ca_0");
            if (xr != null) {
                sa.Rk_ca[0] = func_converti_string_to_db(xr.InnerText.Trim());
            }

            // The predicate picks Rk_tot only from a resistenze element that also has Rk_ca_0.
            // Rk_ca[1] therefore takes the total only when a concrete value is present.
            xr = xStaffa.SelectSingleNode("resistenze[Rk_ca_0]/Rk_tot");
            if (xr != null) {
                sa.Rk_ca[1] = func_converti_string_to_db(xr.InnerText.Trim());
            }

            //PRESCRIZIONI
            xr = xStaffa.SelectSingleNode("prescrizioni/prescrizioni");
            if (xr != null) {
                sa.prescrizioni = xr.InnerText.Trim();
            }

            // Hole data is optional: without xFori, the object is returned with the values read
            // from xStaffa alone.
            if (xFori == null) return sa;
            System.Xml.XmlNode xx = null;

            // The hole block is chosen by substring of tipo, and a later match wins. A tipo
            // matching none of the three, such as "bi-alu", returns without hole data.
            if (sa.tipo.ToLower().Contains("mini")) xx = xFori.SelectSingleNode("alumini");
            if (sa.tipo.ToLower().Contains("midi")) xx = xFori.SelectSingleNode("alumidi");
            if (sa.tipo.ToLower().Contains("maxi")) xx = xFori.SelectSingleNode("alumaxi");

            if (xx == null) return sa;

            xr = xx.SelectSingleNode("fori_piccoli_ala_d");
            if (xr != null) {
                // When this node is present it overrides the connettore_ala hole diameter read
                // from xStaffa earlier.
                sa.connettore_ala.foratura.d = func_converti_string_to_db(xr.InnerText.Trim());
            }

            xr = xx.SelectSingleNode("fori_piccoli_ala_p1");
            if (xr != null) {
                sa.connettore_ala.foratura.passo_long = func_converti_string_to_db(xr.InnerText.Trim());
            }
            xr = xx.SelectSingleNode("fori_piccoli_ala_p2");
            if (xr != null) {
                sa.connettore_ala.foratura.passo_trasv = func_converti_string_to_db(xr.InnerText.Trim());
            }
            xr = xx.SelectSingleNode("fori_piccoli_ala_nfile");
            if (xr != null) {
                sa.connettore_ala.foratura.numero_file_long = func_converti_string_to_int(xr.InnerText.Trim());
            }
            xr = xx.SelectSingleNode("fori_piccoli_e1");
            if (xr != null) {
                // The edge distances go through the integer converter, unlike the pitches above,
                // which use the double converter.
                sa.connettore_ala.foratura.dist_lato_long = func_converti_string_to_int(xr.InnerText.Trim());
            }
            xr = xx.SelectSingleNode("fori_piccoli_e2");
            if (xr != null) {
                sa.connettore_ala.foratura.dist_lato_trasv = func_converti_string_to_int(xr.InnerText.Trim());
            }
            if (bloccoP == null) return sa;

            return sa;
        }

        /// <summary>
        /// Runs velroVia.exe from the application folder and blocks until the solver signals the
        /// named system event or ends (closeafter 1 makes it end after its run). The result is
        /// empty on success and also after an error box. "File solver not found!" is returned only
        /// when the executable is missing.
        /// </summary>
        public static string BriefSolver_call(string fileread, string fileout, string evento, int closeafter) {
            string result = "";
            string exe = "velroVia.exe";
            string spath;

            // The program's own folder: that of ixraVel.exe also when another process hosts it.
            spath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe);
            if (!System.IO.File.Exists(spath)) {
                System.Windows.Forms.MessageBox.Show("Impossibile lanciare il solutore FEM:\n " +
                      "applicazione non installata", "FEM Solver", System.Windows.Forms.MessageBoxButtons.OK,
                      System.Windows.Forms.MessageBoxIcon.Exclamation);

                return "File solver not found!";
            }
            System.Diagnostics.Process call = new System.Diagnostics.Process();

            try {
                // An empty event name falls back to a fixed name. The name is passed in the
                // arguments so the solver can signal that same event.
                if (evento == "") evento = "velroViaSolverCompleted";
                // The named auto-reset event starts unsignalled. The using block disposes it once
                // the wait ends.
                using (System.Threading.WaitHandle clearCounta = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.AutoReset, evento)) {
                    string scloseAfter = closeafter.ToString();
                    // closeafter 1 is sent as "close", and any other value is sent as its number.
                    if (closeafter == 1) scloseAfter = "close";

                    call.StartInfo.FileName = spath;
                    // The arguments are key:value pairs separated by "|", ending with bopenout:0
                    // and singlefiles:1.
                    call.StartInfo.Arguments = "fileread:" + fileread + "|fileout:" + fileout + "|evento:" + evento + "|closeafter:" + scloseAfter + "|";
                    call.StartInfo.Arguments += "bopenout:0|singlefiles:1";

                    // UseShellExecute must be false for RedirectStandardOutput to be allowed.
                    call.StartInfo.UseShellExecute = false;
                    call.StartInfo.RedirectStandardOutput = true;
                    call.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
                    call.StartInfo.CreateNoWindow = false;

                    // The loop below checks the event every 200 ms and stops at the first signal
                    // or at process exit. If neither happens, the caller stays blocked.
                    call.Start();
                    // Under Mono a named event is not shared between processes, so the solver's
                    // exit also ends the wait.
                    while (!clearCounta.WaitOne(200) && !call.HasExited) { }
                }
            }
            catch (Exception ex) {
                // Any exception from creating the event, starting the process or waiting is shown
                // here, and the method still returns an empty result.
                System.Windows.Forms.MessageBox.Show("Impossibile eseguire l'applicazione 'kipSolver'':\n" + ex.Message,
                      "errore", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            return result;
        }

        private static System.Threading.EventWaitHandle clearCount = new System.Threading.EventWaitHandle(false,
              System.Threading.EventResetMode.AutoReset);
        public static double g = 10d;
        /// <summary>
        /// Read once at type initialization, so a later change of the current culture does not
        /// update it.
        /// </summary>
        public static string Virgoladecimale = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        /// <summary>
        /// Eight load type names with "Default" at index 0; callers can use the position as the
        /// type's index.
        /// </summary>
        public static string[] LoadTypes = new []{ "Default", "Dead", "Live", "Snow", "Wind", "Quake", "Crane", "Other" };
        public static string[] VisRender_array = new[] { "SHADEON", "SHADE", "WIRE", "HIDE", "RENDER" };

    }
}
