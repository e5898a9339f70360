/*
 * Wires the import form's menu and toolbar commands and its background worker to the loading and
 * PDF-reading routines. Most handlers first write a numeric import type into
 * frmMain.Progetto.stampe_import_tipo, then call carica_dati_SwGen with an empty first argument, a
 * format variant and a source mode string. The worker-completed handler sets the form's final
 * state and, in automatic mode, reports OK or KO and closes the form. Two PDF routines built on
 * PdfSharpCore share RTB1, statuslabel and readpdf.txt in the startup folder. ExtractTextFromPDF
 * turns decoded content streams into pipe-separated table rows. file_test_leggi_pdf then dumps
 * each page's text-showing operators into the same file.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using PdfSharpCore.Pdf;
using PdfSharpCore.Pdf.IO;
using PdfSharpCore.Pdf.Content;
using PdfSharpCore.Pdf.Content.Objects;

namespace ixraVel
{
    public partial class frmImportCDS : Form
    {
        /// <summary>
        /// Signature of an action name, a tag and any object, the same shape as the comunica calls
        /// below, e.g. ("auto_import_stru3D", "OK", CombinazioniCarichi).
        /// </summary>
        public delegate void Communicate(string action, string tag, Object obj);


        #region backgroundWorker_import
        /// <summary>
        /// Runs on the UI thread after the background import ends. On success it refreshes the form
        /// in "asta" mode. In "auto_stru3D" mode it also copies the temporary XML over the final
        /// file, reports OK or KO through comunica, and always closes the form.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Cursor and stop button are reset before the outcome branches, so they are restored
            // after cancellation, error and success alike.
            this.Cursor = Cursors.Default;
            tsb_stop.Visible = false;
            // Cancellation is tested before Error, so a cancelled run shows the cancel message
            // even if the worker also recorded an exception.
            if (e.Cancelled)
            {
                statuslabel.Text = "Import dati annullato";
            }
            else if (e.Error != null)
            {
                statuslabel.Text = "Import dati interrotto: " + e.Error.Message;
            }
            else
            {
                statuslabel.Text = "Import dati terminato";
                // Only a successful run switches the form to the "asta" layout and refills PG1,
                // with both arguments empty.
                imposta_form("asta");
                PG1_compila("", "");
            }
            progressbar.Visible = false;
            // This test sits outside the outcome branches, so it also runs after a cancelled run;
            // such a run has e.Error null and takes the OK branch whenever the temporary file
            // exists.
            if (GlobalMode == "auto_stru3D")
            {
                try
                {
                    // A failed import or a missing temporary file means no data, and this is
                    // reported as KO rather than as an exception.
                    if (e.Error == null && File.Exists(fileXmlSwGen_temp))
                    {
                        // The third argument true lets the copy overwrite an existing final file
                        // instead of throwing.
                        File.Copy(fileXmlSwGen_temp, fileXmlSwGen, true);
                        comunica("auto_import_stru3D", "OK", CombinazioniCarichi);
                        // saved is set only after both the copy and the OK report succeed; if the
                        // copy throws, control jumps to the catch, no report is sent and saved
                        // keeps its old value.
                        saved = true;
                    }
                    else
                    {
                        comunica("auto_import_stru3D", "KO", CombinazioniCarichi);
                    }
                }
                catch(Exception e1)
                {
                    MessageBox.Show("Impossibile salvare i dati!\n\n" + e1.Message);
                }
                Close();
            }
        }

        private void backgroundWorker1_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // The percentage goes straight into ProgressBar.Value, which throws
            // ArgumentOutOfRangeException for values outside the bar's Minimum..Maximum range.
            progressbar.Value = e.ProgressPercentage;
        }
        #endregion

        #region devImport_swGen
        private void sTRU3DToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each handler in this region writes the type code to the shared project object before
            // starting the load with its mode string. The pair 10 with this mode belongs to this
            // menu item only.
            frmMain.Progetto.stampe_import_tipo = 10;
            carica_dati_SwGen("", "", "stru3d");
        }

        private void enExSysWinStrandToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmMain.Progetto.stampe_import_tipo = 11;
            carica_dati_SwGen("", "", "winstrand");
        }

        private void importaDatiESollecitazioniElementiInLegnoPerVerificaUnioniToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // These three menu items are hidden before the user is asked, so they stay hidden even
            // when the answer is No.
            reazVincolareToolStripMenuItem.Visible = false;
            ricaricaDatiCDSToolStripMenuItem.Visible = false;
            condizioniDiCaricoToolStripMenuItem.Visible = false;

            // The Italian prompt lists the printouts the report must contain before the import can
            // read it.
            string message = "Per l'import dei dati da relazione Sismicad occorre aver stampato i seguenti tabulati : \n\n";
            message += " - Materiali legno\n  - Sezioni rettangolari in legno \n  - Condizioni elementari di carico \n  - Combinazioni di carico \n  - Caratteristiche meccaniche aste \n  - Definizioni aste \n  - Sollecitazioni aste in combinazioni di carico";
            message += "\n\nVuoi procedere con la lettura dei dati?";

            DialogResult ret = MessageBox.Show(message, "stampe", MessageBoxButtons.YesNo);

            // The type is stored before the answer is checked, so answering No still leaves
            // stampe_import_tipo at 3 without loading anything.
            frmMain.Progetto.stampe_import_tipo = 3; // sismicad
            if (ret == DialogResult.No)
            {
                return;
            }

            carica_dati_SwGen("", "", "sismicad");

        }

        private void importaDatiProfiliPiattiInAcciaioPerVerificaAsteEProgettaizoniUnioniToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
        #endregion

        #region fuzioni base
        // salva
        private void salvaToolStripButton_Click(object sender, EventArgs e)
        {
            salva_dati(false);
        }

        private void tsmMidas_Click(object sender, EventArgs e)
        {
            // Type 12 and its mode string are set together, as in the other source handlers.
            frmMain.Progetto.stampe_import_tipo = 12;
            carica_dati_SwGen("", "", "midas");
        }

        private void daFilePdfToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The same routine is also reached from importDaPdfToolStripMenuItem_Click.
            file_test_leggi_pdf();
        }

        /// <summary>
        /// Asks for a PDF and runs two passes that both write readpdf.txt. ExtractTextFromPDF
        /// writes table rows to it and starts a process on it. This method then walks every page's
        /// content operators, shows their text in RTB1 and saves RTB1 over the same file, so the
        /// file ends up holding the second pass.
        /// </summary>
        private void file_test_leggi_pdf()
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.Filter = "PDF|*.pdf";
            this.openFileDialog1.FileName = "";
            openFileDialog1.ShowDialog();
            // A dialog closed without a choice leaves FileName empty, which ends the routine here.
            if (openFileDialog1.FileName == "")
                return;

            string filePDF = openFileDialog1.FileName;
            if (!File.Exists(filePDF))
                return;

            string outputText_file = Application.StartupPath + "//readpdf.txt";

            // The return value (1 or 0) is not used; the routine clears RTB1 and writes its own
            // output before the second pass below.
            ExtractTextFromPDF(filePDF, outputText_file);
            RTB1.Text = "";
            try
            {
                using (PdfDocument document = PdfReader.Open(filePDF, PdfDocumentOpenMode.ReadOnly))
                {
                    StringBuilder sb = new StringBuilder();
                    // sb is replaced for each page, so each page's text reaches RTB1 as a separate
                    // block preceded by a newline.
                    foreach (PdfPage page in document.Pages)
                    {
                        sb = new StringBuilder();
                        // ContentReader.ReadContent parses the page's content into a CSequence of
                        // operators and operands. The ExtractText overloads then walk it
                        // recursively.
                        ExtractText(ContentReader.ReadContent(page), sb);
                        sb.AppendLine();
                        RTB1.Text += "\n" + sb.ToString();
                    }
                    // PlainText saves the box's text without RTF markup, overwriting the file
                    // written by ExtractTextFromPDF.
                    RTB1.SaveFile(outputText_file, RichTextBoxStreamType.PlainText);
                    System.Diagnostics.Process.Start(outputText_file);
                }
            }
            catch (Exception ex)
            {
                // Any failure while opening or reading the PDF in this second pass ends up here
                // and is shown with the file path.
                MessageBox.Show("Errore in fase di lettura del file \n" + filePDF + "\n\n" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Returns 1 when the PDF was opened and fully scanned, 0 when any exception was thrown,
        /// because the catch swallows it. Each page's content streams are decoded through PDFParser
        /// and skipped until one contains "CARATTERISTICHE ASTE COMBINAZIONE". From then on bd
        /// stays true, and every stream is split on '|' after space conversion and parsed token by
        /// token into titles, column headers and numeric rows written to outputText_file.
        /// </summary>
        public int ExtractTextFromPDF(string filePDF, string outputText_file)
        {
            int ret = 0;
            RTB1.Text = "";
            string outText = "";
            string tr = "";
            // bd turns true at the first stream holding the table title and is never reset; before
            // that, streams only feed header detection and the raw dump of blank streams.
            bool bd = false;
            int pagina = 0;
            string intestazione_pag = "";
            string intestazione_pag_sep = "";
            string[] riga_v;
            // fine is set by a "SPOSTAM" token or by an unexpected non-numeric token after a row;
            // it stops the token loops and, at the next page, the page loop.
            bool fine = false;
            int ncar = 17;
            int is_negative = -1;
            // These two strings hold the two column-header lines once first seen; n1 and n2 count
            // their tokens, and n1 > 0 marks the headers as known, after which repeats are skipped
            // by jumping n1 + n2 tokens.
            string intestazione_tra_1 = "";
            string intestazione_tra_2 = "";
            int n1 = 0;
            int n2 = 0;
            // With debug false, rows and headers go to the writer and RTB1 only receives the start
            // message and one progress line per page.
            bool debug = false;

            try
            {
                using (PdfDocument document = PdfReader.Open(filePDF, PdfDocumentOpenMode.ReadOnly))
                {
                    string estratto = "";
                    // append false truncates any previous readpdf.txt before writing.
                    using (StreamWriter writer = new StreamWriter(outputText_file, false))
                    {
                        RTB1.Text = "";
                        if (!debug)
                        {
                            RTB1.Text = "LETTURA DATI FILE PDF " + filePDF + " IN CORSO ....Attendere la fine della procedura\n\n";
                        }
                        int pagine = document.PageCount;
                        int temp;
                        foreach (PdfPage page in document.Pages)
                        {
                            pagina++;
                            if (fine)
                                break;
                            statuslabel.Text = "Lettura file PDF pag." + pagina.ToString() + " / " + document.Pages.Count.ToString();
                            statuslabel.Invalidate();
                            if (!debug)
                            {
                                RTB1.Text += "pag. " + pagina.ToString() + " di " + pagine.ToString() + "......\n";
                            }
                            // A page's Contents can hold several streams; each element is taken as
                            // a dictionary and its stream decoded separately.
                            for (int k = 0; k < page.Contents.Elements.Count; k++)
                            {
                                PdfDictionary.PdfStream stream = page.Contents.Elements.GetDictionary(k).Stream;

                                // testo
                                outText = new PDFParser().ExtractTextFromPDFBytes(stream.Value);
                                // This break leaves only the stream loop of the current page;
                                // later pages are still read.
                                if (outText.Contains("TABULATI DI CALCOLO"))
                                    break;
                                // The stream is skipped only when it holds both '\n' and '\r' and
                                // nothing else but whitespace. Spaces alone are not skipped here;
                                // they fall through to the blank-text branch below.
                                if (outText.Contains("\n") && outText.Contains("\r") && outText.Replace("\n", "").Replace("\r", "").Trim() == "")
                                {
                                    continue;
                                }
                                // On the first title, text before it is taken as the page header.
                                // "Pag. " becomes "Pag. |" and the split keeps part 0. For
                                // example, "C.D.S. ... Pag. 7" yields "C.D.S. ... Pag.".
                                if (!bd && outText.Contains("CARATTERISTICHE ASTE COMBINAZIONE"))
                                {
                                    bd = true;
                                    int pos_ini = outText.IndexOf("CARATTERISTICHE ASTE COMBINAZIONE");
                                    if (intestazione_pag == "" && pos_ini > 0)
                                    {
                                        tr = outText.Substring(0, pos_ini);
                                        tr = tr.Replace("Pag. ", "Pag. |").Trim();
                                        riga_v = tr.Split(new char[] { '|' });
                                        intestazione_pag = riga_v[0].Trim();
                                        // The header goes through the same
                                        // string_replace_char_continuos(…, ' ', '|') call applied
                                        // later to the stream text, so the two can be compared
                                        // with StartsWith.
                                        intestazione_pag_sep = clFunctionsGen.string_replace_char_continuos(intestazione_pag, ' ', '|');
                                    }
                                    if (pos_ini > 0)
                                    {
                                        try
                                        {
                                            // Keeps the text from the title on but drops the final
                                            // character. With length 100 and the title at 20, the
                                            // 79 characters at indexes 20 to 98 remain; a failure
                                            // leaves outText unchanged.
                                            outText = outText.Substring(pos_ini, outText.Length - pos_ini - 1);
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                // When the header was not on the title page, a stream starting
                                // with "C.D.S." supplies it, up to and including "Pag." (pos_1 +
                                // 4).
                                if (intestazione_pag == "" && outText.Trim() != "" && outText.Trim().StartsWith("C.D.S."))
                                { // intestazione in altra pagina
                                    // recuperto solo la prima riga
                                    intestazione_pag = "";
                                    int pos_1 = outText.IndexOf("Pag.");
                                    if (pos_1 > 0)
                                    {
                                        intestazione_pag = outText.Substring(0, pos_1 + 4);
                                        intestazione_pag_sep = clFunctionsGen.string_replace_char_continuos(intestazione_pag, ' ', '|');
                                    }
                                }

                                if (outText.Trim() == "")
                                {
                                    // Each raw byte is written as one char with code 0–255. Blank
                                    // streams are therefore dumped byte by byte into the output,
                                    // before or after the table starts.
                                    for (int i = 0; i < stream.Value.Length; i++)
                                    {
                                        temp = stream.Value[i];
                                        // uo la funzione più bassa perchè mi garantisce la conversione corretta di tutti i caratteri
                                        // (MA METTE ANCHE QUELLI INUTILI)
                                        tr = char.ConvertFromUtf32(temp); // perde \n
                                        tr = ((char)temp).ToString(); // perde alcuni segni/caratteri
                                        writer.Write(tr);
                                    }
                                }

                                if (bd)
                                {
                                    // Joining the title words with '_' and '-' keeps the title and
                                    // its combination number as one token once spaces become '|'.
                                    // For example, "CARATTERISTICHE ASTE COMBINAZIONE 3" becomes
                                    // "CARATTERISTICHE_ASTE_COMBINAZIONE-3".
                                    outText = outText.Trim().Replace("CARATTERISTICHE ASTE COMBINAZIONE ", "CARATTERISTICHE_ASTE_COMBINAZIONE-");
                                    outText = clFunctionsGen.string_replace_char_continuos(outText, ' ', '|');

                                    int inizio = 0;
                                    // A repeated page header is removed, and Replace removes every
                                    // occurrence, not only the leading one. When the header
                                    // contains "|Pag.", parsing starts at token 2 instead of 0.
                                    if (intestazione_pag_sep != "" && outText.StartsWith(intestazione_pag_sep))
                                    {
                                        outText = outText.Replace(intestazione_pag_sep, "").Trim();
                                        if (intestazione_pag_sep.Contains("|Pag."))
                                        {
                                            inizio = 2;
                                        }
                                    }
                                    riga_v = outText.Trim().Split(new char[] { '|' });
                                    // i is also advanced inside the nested loops, so every jump is
                                    // followed by a bounds check before riga_v[i] is read.
                                    for (int n_el = riga_v.Length, i = inizio; i < n_el; i++)
                                    {
                                        if (fine)
                                            break;
                                        tr = riga_v[i];
                                        if (tr == "")
                                            continue;
                                        // Only "Tra", "tto", a title, or a number can start
                                        // processing; any other token is skipped one at a time.
                                        if (!(tr == "Tra" || tr.StartsWith("CARATT") || tr == "tto" || clFunctionsGen.string_is_number(tr)))
                                            continue;
                                        // With known headers these jumps skip over a repeated
                                        // header. With n1 = n2 = 0 the jump is zero and the token
                                        // is handled below, where the headers are collected.
                                        if (tr == "Tra")
                                        {
                                            i = i + n1 + n2;
                                            if (i >= n_el)
                                                break;
                                            tr = riga_v[i];
                                        }
                                        if (tr == "tto")
                                        {
                                            i = i + n2;
                                            if (i >= n_el)
                                                break;
                                            tr = riga_v[i];
                                        }
                                        // A "SPOSTAM" token ends the whole extraction, across
                                        // pages too.
                                        if (tr.Contains("SPOSTAM"))
                                        {
                                            fine = true;
                                            break;
                                        }
                                        // ricomincia lets the row loop hand a newly met title or
                                        // header token back to this dispatch without the outer for
                                        // advancing i.
                                        bool ricomincia = true;
                                        while (ricomincia)
                                        {
                                            ricomincia = false;
                                            // A title is written after a blank line with its
                                            // spaces restored. If both headers are already known,
                                            // they are written again and the n1 + n2 tokens
                                            // assumed to follow the title are skipped.
                                            if (tr.StartsWith("CARATTERISTICHE_ASTE_COMBINAZIONE-"))
                                            {
                                                if (debug)
                                                {
                                                    RTB1.Text += "\n";
                                                    RTB1.Text += tr.Replace("CARATTERISTICHE_ASTE_COMBINAZIONE-", "CARATTERISTICHE ASTE COMBINAZIONE ");
                                                }
                                                else
                                                {
                                                    writer.WriteLine("");

                                                    estratto = tr.Replace("CARATTERISTICHE_ASTE_COMBINAZIONE-", "CARATTERISTICHE ASTE COMBINAZIONE ");
                                                    writer.WriteLine(estratto);
                                                    if (n1 > 0 && n2 > 0 && intestazione_tra_1 != "" && intestazione_tra_2 != "")
                                                    {
                                                        writer.WriteLine(intestazione_tra_1);
                                                        writer.WriteLine(intestazione_tra_2);

                                                        i = i + n1 + n2;
                                                    }
                                                }
                                                i++;
                                                if (i >= n_el)
                                                    break;
                                                tr = riga_v[i];
                                            }
                                            // For the first "Tra" header, up to 50 tokens starting
                                            // with "Tra" itself are collected. Collection stops at
                                            // an "Mt" that is the 14th token or later (k1 > 12).
                                            // If "Mt" is 16th, n1 = 16, then exactly 16 more
                                            // tokens form the second line, and later repeats skip
                                            // 32.
                                            if (tr.Trim().ToLower() == "tra")
                                            {
                                                if (n1 == 0)
                                                {
                                                    intestazione_tra_1 = "";
                                                    intestazione_tra_2 = "";
                                                    for (int k1 = 0; k1 < 50; k1++)
                                                    {
                                                        if (i >= n_el)
                                                            break;
                                                        tr = riga_v[i];
                                                        intestazione_tra_1 += tr + "|";
                                                        n1++;
                                                        if (tr == "Mt" && k1 > 12)
                                                            break;
                                                        // i is not advanced on the "Mt" break, so the i++ at
                                                        // the start of the next loop moves past it.
                                                        i++;
                                                    }
                                                    if (debug)
                                                        RTB1.Text += intestazione_tra_1 + "\n";
                                                    writer.WriteLine(intestazione_tra_1);
                                                    if (i >= n_el)
                                                        break;
                                                    for (temp = 0; temp < n1; temp++)
                                                    {
                                                        i++;
                                                        if (i >= n_el)
                                                            break;
                                                        tr = riga_v[i];
                                                        intestazione_tra_2 += tr + "|";
                                                        n2++;
                                                    }
                                                    if (debug)
                                                        RTB1.Text += intestazione_tra_2 + "\n";
                                                    writer.WriteLine(intestazione_tra_2);
                                                    // Steps past the last token of the second header
                                                    // line.
                                                    i++;
                                                    if (i >= n_el)
                                                        break;
                                                    tr = riga_v[i];
                                                }
                                                else
                                                {
                                                    if (debug)
                                                        RTB1.Text += intestazione_tra_1 + "\n";
                                                    if (debug)
                                                        RTB1.Text += intestazione_tra_2 + "\n";
                                                    // Known headers are jumped over without writing them
                                                    // to the file.
                                                    i = i + n1 + n2;
                                                }
                                                if (i >= n_el)
                                                    break;
                                                tr = riga_v[i];
                                            }
                                            // For a "tto" header seen before any "Tra", tokens go
                                            // only to the second line. Collection stops at the
                                            // sixth token containing '*', or after 50. Each token
                                            // counts in both n1 and n2; if the sixth '*' is the
                                            // 20th token, n1 = n2 = 20.
                                            if (tr.Trim().ToLower() == "tto")
                                            {
                                                if (n1 == 0)
                                                {
                                                    intestazione_tra_2 = "";
                                                    int n_eq = 0;
                                                    for (int k1 = 0; k1 < 50; k1++)
                                                    {
                                                        if (i >= n_el)
                                                            break;
                                                        // ok è la seconda, prendo solo quella
                                                        tr = riga_v[i];
                                                        intestazione_tra_2 += tr + "|";
                                                        n2++;
                                                        n1++;
                                                        if (tr.Contains("*"))
                                                        {
                                                            n_eq++;
                                                        }
                                                        if (n_eq > 5)
                                                            break;
                                                        i++;
                                                    }
                                                    if (debug)
                                                        RTB1.Text += intestazione_tra_2 + "\n";
                                                    writer.WriteLine(intestazione_tra_2);
                                                    i++;
                                                    if (i >= n_el)
                                                        break;
                                                    tr = riga_v[i];
                                                }
                                                else
                                                {
                                                    if (debug)
                                                        RTB1.Text += intestazione_tra_2 + "\n";
                                                    // A repeated "tto" line is skipped by n2 tokens
                                                    // only.
                                                    i = i + n2;
                                                    if (i >= n_el)
                                                        break;
                                                    tr = riga_v[i];
                                                }
                                                // continuo normalmente (è la 2 tto)
                                            }
                                            // After titles and headers a row must start with a
                                            // number; otherwise control returns to the outer loop
                                            // at the same i.
                                            if (!clFunctionsGen.string_is_number(tr))
                                                break;
                                            // The row loop reads the token after the first one. If
                                            // it has no '.' or ',', the row is taken as 17 tokens;
                                            // otherwise "0|" is prepended and 16 are taken. A full
                                            // row thus ends with 17 fields, e.g. "12","0.25",… →
                                            // "0|12 | 0.25 | …".
                                            while (i < n_el)
                                            {
                                                tr = riga_v[i].Trim();
                                                ncar = 16;
                                                if (tr.StartsWith("CARATTERISTICHE_ASTE_COMBINAZIONE") || tr == "Tra" || tr == "tto")
                                                {
                                                    ricomincia = true;
                                                    break;
                                                }
                                                if (fine)
                                                    break;
                                                is_negative = 0;
                                                // A lone last token cannot be tested against a
                                                // following one, so row parsing stops.
                                                if (i >= n_el - 1)
                                                    break;
                                                tr = riga_v[i + 1];
                                                if (!tr.Contains(".") && !tr.Contains(",")) // è un numero negativo
                                                    is_negative = 1;
                                                ncar = ncar + is_negative;
                                                if (ncar == 0)
                                                    break;
                                                estratto = "";
                                                if (is_negative == 0)
                                                    estratto += "0|";
                                                for (temp = 0; temp < ncar; temp++)
                                                {
                                                    if (i >= n_el)
                                                        break;
                                                    // The post-increment leaves i on the token after the
                                                    // row when the loop ends.
                                                    tr = riga_v[i++];
                                                    estratto += tr + " | ";
                                                }
                                                if (debug)
                                                    RTB1.Text += estratto + "\n";
                                                writer.WriteLine(estratto);
                                                if (i >= n_el)
                                                    break;
                                                tr = riga_v[i];
                                                if (tr == "")
                                                    continue;
                                                // A title right after a row is handed back through
                                                // ricomincia so it is written on its own lines.
                                                if (tr.StartsWith("CARATT"))// devo metterlo in una riga  nuova
                                                {
                                                    ricomincia = true;
                                                    break;
                                                }
                                                // A non-numeric token after a row steps i back so
                                                // the outer loop's i++ lands on it again. A title,
                                                // "Tra" or "tto" prefix resumes parsing; anything
                                                // else ends the extraction.
                                                if (!clFunctionsGen.string_is_number(tr))
                                                {
                                                    i--;
                                                    if (tr.StartsWith("CARATT") || tr.StartsWith("Tra") || tr.StartsWith("tto"))
                                                        break;
                                                    fine = true;
                                                    break;
                                                }
                                            }
                                        }
                                        if (i >= n_el || fine)
                                            break;
                                    }
                                }
                            }
                        }
                        // The writer is closed before the file is opened so all written lines are
                        // flushed to disk.
                        writer.Close();
                        writer.Dispose();
                        System.Diagnostics.Process.Start(outputText_file);
                    }

                    // Reached only when opening and scanning finished without an exception.
                    ret = 1;
                }
            }
            catch (Exception)
            {
                new PDFParser();
            }

            return ret;
        }

        /// <summary>
        /// Dispatches on the runtime type. Text comes only from strings reached through Tj/TJ
        /// operators; the comment, integer, name, number and real overloads add nothing, so it does
        /// not matter which of those branches catches an object.
        /// </summary>
        private static void ExtractText(CObject obj, StringBuilder target)
        {
            if (obj is CArray)
                ExtractText((CArray)obj, target);
            else if (obj is CComment)
                ExtractText((CComment)obj, target);
            else if (obj is CInteger)
                ExtractText((CInteger)obj, target);
            else if (obj is CName)
                ExtractText((CName)obj, target);
            else if (obj is CNumber)
                ExtractText((CNumber)obj, target);
            else if (obj is COperator)
                ExtractText((COperator)obj, target);
            else if (obj is CReal)
                ExtractText((CReal)obj, target);
            else if (obj is CSequence)
                ExtractText((CSequence)obj, target);
            else if (obj is CString)
                ExtractText((CString)obj, target);
        }

        private static void ExtractText(CArray obj, StringBuilder target)
        {
            // The array is enumerated through its CSequence cast, recursing into each element.
            foreach (CObject elem in (CSequence)obj)
            {
                ExtractText(elem, target);
            }
        }

        private static void ExtractText(CComment obj, StringBuilder target) { }
        private static void ExtractText(CInteger obj, StringBuilder target) {

        }
        private static void ExtractText(CName obj, StringBuilder target)
        {
        }
        private static void ExtractText(CNumber obj, StringBuilder target) { }

        private static void ExtractText(COperator obj, StringBuilder target)
        {
            // Tj shows one string and TJ an array of strings and spacing numbers. Operands are
            // walked and one space is appended per operator; the numbers in TJ reach the empty
            // overloads and add nothing.
            if (obj.OpCode.OpCodeName == OpCodeName.Tj || obj.OpCode.OpCodeName == OpCodeName.TJ)
            {
                foreach (CObject elem in obj.Operands)
                    ExtractText(elem, target);
                target.Append(" ");
            }
        }

        private static void ExtractText(CReal obj, StringBuilder target) { }

        private static void ExtractText(CSequence obj, StringBuilder target)
        {
            foreach (CObject elem in obj)
            {
                ExtractText(elem, target);
            }
        }

        /// <summary>
        /// A string consisting of a single NUL character is dropped. Any other string is appended
        /// as its Value followed by "; s=" and its ToString form, before the operator's trailing
        /// space.
        /// </summary>
        private static void ExtractText(CString obj, StringBuilder target)
        {
            string x = obj.Value;
            if (x == "\0")
                return;
            x = obj.ToString();
            target.Append(obj.Value);
            target.Append("; s=" + obj.ToString());
        }
        #endregion

        #region legge da stampe cds
        private void ricaricaSollecitazioniDaStampeDiServizioPDFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Delegates to the service-printout PDF loader with no arguments.
            file_carica_dati_CDS_servizio_PDF();
        }
        #endregion

        private void importDaPdfToolStripMenuItem_Click(object sender, EventArgs e)
        {
            file_test_leggi_pdf();
        }

        private void sAP2000ToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// This handler and the next two share the same type 3 and mode string and hide the same
        /// three menu items. Only the format variant passed in the second argument differs: "csv",
        /// "xlsx" or "rtf".
        /// </summary>
        private void daMultifilesCsvToolStripMenuItem_Click(object sender, EventArgs e)
        {
            reazVincolareToolStripMenuItem.Visible = false;
            ricaricaDatiCDSToolStripMenuItem.Visible = false;
            condizioniDiCaricoToolStripMenuItem.Visible = false;

            frmMain.Progetto.stampe_import_tipo = 3;
            carica_dati_SwGen("", "csv", "sap2000");
        }

        private void leggiDaFileExcelxlsxToolStripMenuItem_Click(object sender, EventArgs e)
        {
            reazVincolareToolStripMenuItem.Visible = false;
            ricaricaDatiCDSToolStripMenuItem.Visible = false;
            condizioniDiCaricoToolStripMenuItem.Visible = false;

            frmMain.Progetto.stampe_import_tipo = 3;
            carica_dati_SwGen("", "xlsx", "sap2000");
        }

        private void leggiDaFileRTFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            reazVincolareToolStripMenuItem.Visible = false;
            ricaricaDatiCDSToolStripMenuItem.Visible = false;
            condizioniDiCaricoToolStripMenuItem.Visible = false;

            frmMain.Progetto.stampe_import_tipo = 3;
            carica_dati_SwGen("", "rtf", "sap2000");
        }

        #region test importoEnergo
        private void convertiFilePdfStampeWINInFileTxtStampa4pdfToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Builds a web address carrying the value from clFunctionsGen.fingerprint as its fg
            // parameter, then starts a process on it.
            string fg = clFunctionsGen.fingerprint();
            string url = "https://www.pdfservice.example/sw/app/pdfreader.php?fg=" + fg ;
            System.Diagnostics.Process.Start(url);
        }

        private void caricaSollecitazioniCombinateDaFileTXTstampa4txtToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // An empty argument is passed to the service-printout text loader.
            file_carica_dati_CDS_servizio_txt("");
        }
        #endregion

        private void faTAeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Type 14 pairs with its own mode string, as in the other source handlers.
            frmMain.Progetto.stampe_import_tipo = 14;
            carica_dati_SwGen("", "", "fata-e");
        }

        private void versioniRecentiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // These two menu items use different type codes, 9 and 15, with different mode strings
            // and format variants "txt_new" and "txt_old".
            frmMain.Progetto.stampe_import_tipo = 9;
            carica_dati_SwGen("", "txt_new", "dolmen");
        }

        private void versioniPrecedentiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmMain.Progetto.stampe_import_tipo = 15;
            carica_dati_SwGen("", "txt_old", "dolmen_old");
        }

        private void daFileProgettoToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // This handler and the next share type 4 but pass different mode strings.
            frmMain.Progetto.stampe_import_tipo = 4;
            carica_dati_SwGen("", "", "iperspacexml");
        }

        private void daRelaizoneDiCalcolortfToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmMain.Progetto.stampe_import_tipo = 4;
            carica_dati_SwGen("", "", "iperspace");
        }

        private void relazioneRtfrtfToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This handler and the next three all use type 9 and the same mode string. Only the
            // format variant changes: "rtf", "autom", "input_txt" or "completoVerAste_txt".
            frmMain.Progetto.stampe_import_tipo = 9;
            carica_dati_SwGen("", "rtf", "dolmen");
        }

        private void fileTxtprocAutoimaticaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmMain.Progetto.stampe_import_tipo = 9;
            carica_dati_SwGen("", "autom", "dolmen");
        }

        private void soloDatiInputVerAstLegnotxtToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmMain.Progetto.stampe_import_tipo = 9;
            carica_dati_SwGen("", "input_txt", "dolmen");
        }

        private void completoDaFileUnicoVerAsteLegnotxtToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmMain.Progetto.stampe_import_tipo = 9;
            carica_dati_SwGen("", "completoVerAste_txt", "dolmen");
        }

        private void ordinaSollecitazioniFileCsvPerCombinazioniToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            // xlam
            carica_RTF_CDS("xlam");
        }

        private void cMPToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void relazioniCompletaOSoloInputToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Type 16 with an empty variant; the next handler passes "sollecitazioni" for the same
            // mode.
            frmMain.Progetto.stampe_import_tipo = 16;
            carica_dati_SwGen("", "", "cmp");

        }

        private void soloSollecitazioniCombinateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmMain.Progetto.stampe_import_tipo = 16;
            carica_dati_SwGen("", "sollecitazioni", "cmp");
        }

        private void axisVMSTADATAToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void relazioneCompletaOSoloInputToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Type 17 with an empty variant; the next handler passes "sollecitazioni" for the same
            // mode.
            frmMain.Progetto.stampe_import_tipo = 17;
            carica_dati_SwGen("", "", "axis");
        }

        private void soloSollecitazioniCombinateToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            frmMain.Progetto.stampe_import_tipo = 17;
            carica_dati_SwGen("", "sollecitazioni", "axis");
        }

        private void nolianToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmMain.Progetto.stampe_import_tipo = 18;
            // This is the only handler that also sets stampe_import_riferimenti_assi, here to 2,
            // before loading.
            frmMain.Progetto.stampe_import_riferimenti_assi = 2;
            carica_dati_SwGen("", "", "nolian");
        }
    }
}
