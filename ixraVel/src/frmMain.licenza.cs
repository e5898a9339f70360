/*
 * Handles the licence workflow of the main form and a set of menu and toolbar handlers.
 * licenza_leggi copies a chosen licence file into the application folder and decodes it with
 * clCripta.leggi_licenza into an int array. It maps that array onto the Auth* module flags,
 * NoLimits, LicDataScad and Auth_lic_num, which licenza_info later reads to build its summary. A
 * result of -2 sends control to licenza_msg_FP, which reads and deletes a temp file holding the
 * previous machine code and can pass that code to licenza_richiedi_attivazione. The other handlers
 * export DXF plans, switch colour maps of the structure view, find timber members from
 * property-grid input and run a 3D line-plane intersection test.
 */
using NorvaVio;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;



namespace ixraVel
{
    public partial class frmMain : Form
    {
     
            /// <summary>
            /// Shows the machine code used for offline activation in the status box and in a
            /// dialog, and can copy it to the clipboard.
            /// </summary>
            private void licenza_codice()
            {
                string fp = "N/A";
                // If computing the fingerprint throws, the exception is swallowed and fp keeps
                // "N/A", so the status box and the dialog still show a value.
                try
                {
                    fp = clFunctionsGen.fingerprint();
                }
                catch
                {
                }
                RTB_verifica.Text = "Codice attivazione licenza : " + fp;

                string msg = "Il codice per l'attivazione della licenza è :\n\n" + fp + "\n\n Comunica questo codice per ottenere l'attivazione della licenza OFF-LINE.";
                msg += " \n\nVuoi copiare il codice negli appunti per averlo disponibile in memoria?";
                DialogResult ris = MessageBox.Show(msg, "codice attivazione licenza", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                if (ris == DialogResult.Yes)
                {
                    // The clipboard gets the code with a label in front, not the bare code, so
                    // whoever receives it must strip the prefix.
                    Clipboard.SetDataObject("codice macchina : " + fp);
                }
            }
            /// <summary>
            /// Builds a summary from the fields that licenza_leggi fills in: the licence number,
            /// the licence type, a formatted expiry date and the list of active modules.
            /// </summary>
            private void licenza_info()
            {
                string ds = "";
                string titolo = "Legno - info licenza in uso";
                string datascad_f = "non disponibile";
                // LicDataScad is read as an eight-digit yyyymmdd integer. Values at or below
                // 20000000 leave "non disponibile". For example, 20251231 becomes "31/12/2025".
                // Anything above 20500000, which covers every date from year 2050 on, shows "No
                // Limits" instead.
                if (LicDataScad > 20000000)
                {
                    ds = LicDataScad.ToString();


                    // The substrings take the day from positions 6-7, the month from 4-5 and the
                    // year from 0-3, so the value must have at least eight digits.
                    datascad_f = ds.Substring(6, 2) + "/" + ds.Substring(4, 2) + "/" + ds.Substring(0, 4);
                    if (LicDataScad > 20500000)
                    {
                        datascad_f = "No Limits";
                    }
                }

                string tipomod = "";
                //TUTTI                
                if (Auth_U == 1)
                    tipomod += "  - UNIONI\n";
                // The 3D joints entry is listed only when the base joints module is also active.
                if (Auth_U == 1 && Auth_U3D == 1)
                    tipomod += "  - UNIONI 3D\n";
                if (Auth_CP == 1)
                    tipomod += "  - CAPRIATE\n";
                if (Auth_PF == 1)
                    tipomod += "  - Strutture PLATFORM-FRAME\n";
                if (Auth_BH == 1)
                    tipomod += "  - Strutture BLOCKHAUS\n";
                if (Auth_XLam == 1)
                    tipomod += "  - conness.pareti XLam\n";

                string ds_msg = "SOFTWARE LEGNO - INFO LICENZA\n\n ";

                // The licence number line appears only when licenza_leggi built a number;
                // otherwise the field stays empty.
                if (Auth_lic_num != "")
                    ds_msg += "licenza num. : " + Auth_lic_num + "\n\n";

                ds_msg += "Licenza tipo : ";

                // The type text is written only for NoLimits values of 0 or 1; any other value
                // leaves "Licenza tipo :" blank.
                if (NoLimits == 0)
                    ds_msg += " ABBONAMENTO \n";
                if (NoLimits == 1)
                    ds_msg += " NO LIMITS \n";

                ds_msg += "\n scadenza     : " + datascad_f;

                // The asterisk after the expiry date refers to the note added below, which
                // explains that offline NO LIMITS licences expire after 12 months and can be
                // renewed.
                if (NoLimits == 1)
                    ds_msg += "*";
                ds_msg += "\n\n";

                // For NO LIMITS licences the dialog becomes Yes/No/Cancel. Yes starts an offline
                // renewal request with no previous machine code, No runs the login check, and
                // Cancel closes the dialog with no further action.
                if(NoLimits == 1)                                          
                {
                        //Offferta di rinnovo
                        ds = " NOTA licenza NO Limits : \n";
                        ds += "  - le licenze OFF-LINE hanno scadenza max 12 mesi, al termine dei quali potrà essere richiesto il rinnovo (gratuito)\n";
                        ds += "    (menu 'Licnza' -> 'richiedi attivazione licenza OFF-LINE'.\n\n";
                        ds += "  - le licenze ON-LINE sono invece sempre attive e senza scadenza\n";
                        ds += "    (menu '?' -> 'login').\n\n";
                        ds += "Scegli l'opzione per procedere:\n\n";
                        ds += "- SI : procedi con la richiesta di rinnovo della licenza OFF-LINE per questo computer\n\n";
                        ds += "- NO : procedi con il login (licenza ON-LINE)\n";
                        ds_msg += ds;
                        DialogResult ris = MessageBox.Show(ds_msg, titolo, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Asterisk);

                        if (ris == DialogResult.Yes)
                            licenza_richiedi_attivazione("");
                        if (ris == DialogResult.No)                        
                            check_login("login");

                        // Returning here keeps the plain OK-only box below from also appearing.
                        return;                    
                }
                else
                    MessageBox.Show(ds_msg, titolo, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            /// <summary>
            /// Passes apri_formErb a pipe-separated command made of the request tag, the previous
            /// machine code and SwRel. The code may be empty or may carry the "NO_disatt_" prefix
            /// added by licenza_msg_FP.
            /// </summary>
            private void licenza_richiedi_attivazione(string old_fp)
            {
                apri_formErb("reqAttLicoffline|" + old_fp + "|" + SwRel);                                
            }
            /// <summary>
            /// Runs when a licence does not match this computer. It does nothing if Auth is already
            /// above zero, and it clears the licence number before offering a new offline
            /// activation.
            /// </summary>
            private void licenza_msg_FP()
            {
                if (Auth > 0) return;
                Auth_lic_num = "";

                //LEGGI OLD FP DA FILE
                string old_fp = "";
                // Reads temp/datacip.kap from the startup folder. The first line holds the
                // previous machine code after an "oldfp:" prefix. The remaining lines are joined
                // into msg, with empty lines and "<br>" turned into newlines.
                try
                {
                    string os = Path.Combine(Application.StartupPath, "temp");
                    os = Path.Combine(os, "datacip.kap");
                    if (File.Exists(os))
                    {
                        string line = "";
                        string msg = "";
                        string ss = "";
                        StreamReader f;
                        using (f = new StreamReader(os))
                        {
                            line = f.ReadLine();
                            while (true)
                            {
                                ss = f.ReadLine();
                                if (ss == null) break;
                                if (ss == "") ss = "\n";
                                ss = ss.Replace("<br>", "\n");
                                msg += ss;
                            }
                        }
                        f.Close();

                        //leggi old_fp
                        old_fp = line.Replace("oldfp:", "").Trim();

                        if (msg != null)
                            msg.Replace("msg:", "");

                        // The file is deleted once read, so the previous code is offered only on
                        // this run. Any failure while reading or deleting is swallowed, and old_fp
                        // keeps whatever value it had reached.
                        File.Delete(os);
                    }

                }
                catch (Exception ex)
                {
                }
                string ds = "";
                ds = "Attenzione! La licenza non corrisponde a questo computer.\n ";

                ds += "\nNOTA:\n";
                ds +=
                    "- le licenze OFF-LINE sono valide SOLO sul computer dal computer dal quale sono state richieste e non " +
                    "possono essere spostate e utilizzate su un altro computer.\n\n";
                ds +=
                    "- se il messaggio è conseguente a un aggiornamento del sistema operativo (Windows) richiedere l'attivazione di una nuova licenza e la disattivazione di quella attualmente presente.\n\n";
                ds +=
                    "(NB : è possibile attivare una sessione full temporanea effettuando il login dal menu -> 'Licenza' -> 'LicenzaON-LINE - login')\n\n";
                ds +=
                    "Se non si è in uno dei casi precedenti contattare il servizio di assistenza per risolvere il problema:\n - info@supporto.example \n- tel 00 0000 0000 \n\n";
                ds += "SCEGLI L'OPZIONE PER PROCEDERE:\n\n";
                // The choices depend on whether a previous code was found. With one, No becomes a
                // separate "request without deactivation" option; without one, No and Cancel both
                // mean demo mode.
                if (old_fp != "")
                {
                    ds += "- SI: richiedi nuova licenza e disattivazione di quella attualmente presente\n\n";
                    ds += "- NO: richiedi nuova licenza senza disattivazione della precedente (*)\n\n";
                    ds += "- Annulla: verrà attivata la versione demo";
                }
                else
                {
                    ds += "- SI: richiedi nuova licenza\n\n";
                    ds += "- NO/Annulla: verrà attivata la versione demo";
                }
                ds += "\n\n(*) è possibile attivare contemporaneamente un massimo di 2 computer con licenze OFF-LINE.\n";
                var result =
                    MessageBox.Show(ds, "attivazione licenza OFF-LINE", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                // Cancel returns with no request, which leaves the program in demo mode as the
                // dialog text says.
                if (result == DialogResult.Cancel) return;

                if (result == DialogResult.Yes)
                {
                    // Yes sends the previous code, or an empty string when none was found, so the
                    // request can ask for the old activation to be deactivated.
                    licenza_richiedi_attivazione(old_fp);
                }

                if (result == DialogResult.No)
                {
                    // No with a previous code adds the "NO_disatt_" prefix, so the request carries
                    // the old code but asks for no deactivation. Without a previous code, No does
                    // nothing, like Cancel.
                    if (old_fp != "") licenza_richiedi_attivazione("NO_disatt_" + old_fp);
                }
            }
            /// <summary>
            /// Imports a licence file chosen by the user, decodes it, sets the module flags and
            /// expiry fields, checks the machine code and reports the result. Every path that ends
            /// normally refreshes the header through imposta_header.
            /// </summary>
            private void licenza_leggi()
            {
                string fileName_dest = @"licenzakip_legno.lic";
                string filter_msg = "file licenza kipendoff(*.lic)|*.lic";

                // The dialog starts with the expected licence file name and a *.lic filter so the
                // user lands on the right file.
                this.openFileDialog1.DefaultExt = "*.lic";
                openFileDialog1.FileName = fileName_dest;
                openFileDialog1.Filter = filter_msg;
                openFileDialog1.RestoreDirectory = true;
                openFileDialog1.Multiselect = false;
                openFileDialog1.Title = "Leggi la licenza";

                var msg = "ATTENZIONE!\n\n";
                msg += "Prima di procedere con l'attivazione della licenza assicurarsi che il file ricevuto via mail non sia BLOCCATO, ";
                msg += "altrimenti l'attivazione potrebbe non essere eseguita correttamente.\n\n";
                msg += "Per verificare lo status del file :\n\n";
                msg += "  1. selezionare il file (anche durante la procedura di attivazione seguente)\n\n";
                msg += "  2. tasto destro -> proprietà\n\n";
                msg += "  3. se compare l'opzione di blocco confermare su 'annulla blocco' \n\n";
                msg += "  4. proseguire con la selezione nuovamente del file \n";
                // The warning about blocked downloaded files is shown before the picker opens, so
                // the user can unblock the file while choosing it.
                MessageBox.Show(msg, "controllo blocco file", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                DialogResult res = openFileDialog1.ShowDialog();
                if (res == DialogResult.Cancel) return;

                if (!File.Exists(openFileDialog1.FileName)) return;

                //verifica il file '.lic'
                if (!openFileDialog1.FileName.Contains(fileName_dest))
                {
                    // When the full path does not contain the exact expected name, the file is
                    // still accepted if its extension is exactly ".lic" and its name contains
                    // "licenzakip_legno", such as "licenzakip_legno (1).lic". The extension test
                    // is case-sensitive, so ".LIC" is rejected.
                    System.IO.FileInfo fi = new FileInfo(openFileDialog1.FileName);
                    string estensione = fi.Extension;
                    if (estensione != ".lic" || !fi.Name.Contains("licenzakip_legno"))
                    {
                        MessageBox.Show("Il file selezionato non è un file di licenza valido");
                        return;
                    }
                }
                // The file is copied under the fixed expected name into the startup folder. Copy
                // errors are swallowed, and decoding goes ahead anyway.
                fileName_dest = Path.Combine(Application.StartupPath, fileName_dest);
                try
                {
                    clFunctionsGen.file_copy(openFileDialog1.FileName, fileName_dest, 1);
                }
                catch (Exception ex)
                {
                }

                NorvaVio.clCripta cripta = new clCripta();
                int ris = 0;
                int[] dati = null;
                try
                {
                    //ris = 1 ok

                    //dati[0] ris
                    //dati[1] datascad
                    //dati[2] nolimits, 
                    //dati[3] auth_mod1,
                    //dati[4] auth_mod2
                    //dati[5] auth_mod3

                    //dati[6] auth_anno;
                    //dati[7] auth_num

                    dati = cripta.leggi_licenza("", "legno");
                    // dati[0] is the result code: a positive value means a valid licence, and -2
                    // is the machine-mismatch case handled below.
                    ris = dati[0];
                    if (ris > 0)
                    {
                        Auth_U = dati[3];
                        Auth_PF = dati[4];
                        Auth_BH = dati[5];
                        Auth_U3D = dati[13];
                        // The 3D joints module is forced off whenever the base joints module is
                        // off.
                        if (Auth_U == 0) Auth_U3D = 0;

                        Auth = 1;
                        Auth_lic_num = "";
                        // The licence number is built as "dati[6]-dati[7]" only when index 7
                        // exists and the product of the two is positive. For example, 24 and 105
                        // give "24-105", while a zero in either gives no number.
                        if ((dati.Length > 7) && ((dati[6] * dati[7]) > 0))
                            Auth_lic_num = dati[6].ToString() + "-" + dati[7].ToString();

                        // Optional entries are read only when the array is long enough; otherwise
                        // those fields keep their earlier values.
                        if (dati.Length > 8) Auth_XLam = dati[8];

                        if (dati.Length > 10) Auth_CP = dati[10];
                        if (dati.Length > 14) Auth_extra_TA = dati[14];

                        if (dati.Length > 12) Auth_user_id = dati[12];

                        string cod_macchina = clFunctionsGen.fingerprint();
                        // After a valid decode, the current machine code is checked again. A
                        // return of 0 revokes every module flag and sets ris to 0, so the mismatch
                        // branch is skipped. The flow then reaches the zero-module test below and
                        // shows the free-version message.
                        int ret = clFunctionsGen.licenza_check_codicemacchina(cod_macchina);                        
                        if (ret == 0)
                        {
                            MessageBox.Show("Attenzione! La licenza OFF-LINE non è più attiva su questo computer.\n\n Per informazioni contattare il servizio di assistenza tecnica allo 00 0000 0000 o assistenza@supporto.example", "licenza OFF-LINE", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            Auth_U = 0;
                            Auth_U3D = 0;
                            Auth_CP = 0;
                            Auth_extra_TA = 0;
                            Auth_PF = 0;
                            Auth_BH = 0;
                            Auth = 0;                            
                            ris = 0;
                            Auth_XLam = 0;
                            Auth_lic_num = "";
                        }
                    }

                    // For a mismatch, licenza_msg_FP offers a new activation, the header is
                    // refreshed, and none of the remaining fields are read.
                    if (ris == -2)
                    {
                        licenza_msg_FP();
                        imposta_header("");
                        return;
                    }


                    //dati[9] azzera_conn
                    if (dati.Length > 9)
                    {
                        // When dati[9] is 1, licenza_check_online_disattivate is called with an
                        // empty argument before the summary is built.
                        int azzera_conn = dati[9];
                        if (azzera_conn == 1)
                            licenza_check_online_disattivate("");
                    }


                    msg = "Licenza attivata correttamente!\n\n moduli attivi:\n";
                    //TUTTI
                    if (Auth_U == 1)
                        msg += "  - UNIONI\n";
                    if (Auth_U3D == 1)
                        msg += "  - UNIONI mod. avanzate (3D)\n";
                    if (Auth_CP == 1)
                        msg += "  - Mod. EXTRA (capriate,...)\n";
                    if (Auth_PF == 1)
                        msg += "  - Strutture PLATFORM-FRAME\n";
                    if (Auth_BH == 1)
                        msg += "  - Strutture BLOCKHAUS\n";
                    if (Auth_XLam == 1)
                        msg += "  - conness.pareti XLam\n";
                    // The T.Appoggi line is added only when the extra module is on and CP is off,
                    // because the CP line already covers the extra modules.
                    if ((Auth_extra_TA == 1) && (Auth_CP == 0))
                        msg += "  - T.Appoggi\n";

                    // The sum leaves out Auth_U3D and Auth_extra_TA, so a licence with only those
                    // flags set is still reported as the FREE version, and the method returns
                    // before reading the expiry date.
                    if ((Auth_U + Auth_PF + Auth_CP + Auth_BH + Auth_XLam) == 0)
                    {
                        msg =
                            "ATTENZIONE!\n\n Nessun modulo Legno attivo, software in versione FREE.\n\n Contattare il servizio di assistenza tecnica per informazioni:\n\n-tel 00 0000 0000\n\n -email assistenza@supporto.example";
                        MessageBox.Show(msg, "licenza OFF-LINE", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        imposta_header("");
                        return;
                    }


                    // NoLimits and LicDataScad are both updated only when the array has more than
                    // two entries.
                    if (dati.Length > 2) NoLimits = dati[2];
                    if (dati.Length > 2) LicDataScad = dati[1];

                    if (NoLimits == 1)
                    {
                        msg += "\n versione : NO LIMITS\n";
                    }
                    else
                    {
                        msg += "\n versione : abbonamento 12 mesi\n";
                    }
                    // Uses the same yyyymmdd-to-dd/mm/yyyy conversion as licenza_info. A value
                    // with fewer than eight digits makes Substring throw, and the catch below
                    // reports it as Err 0125.
                    string scad = LicDataScad.ToString().Substring(6, 2) + "/" + LicDataScad.ToString().Substring(4, 2) + "/" + LicDataScad.ToString().Substring(0, 4);
                    msg = msg + "scadenza attivazione OFF-LINE su questo computer : " + scad;


                    if (NoLimits == 1)
                        msg += "*";
                    if (Auth_lic_num != "")
                        msg = msg + "\n\n licenza num. : " + Auth_lic_num;

                    MessageBox.Show(msg, "Attivazione licenza software", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                }
                catch (Exception ex)
                {
                    // Any exception from decoding onward, including an index beyond the end of
                    // dati, ends in this message, and the header is still refreshed afterwards.
                    MessageBox.Show("Impossibile leggere il file della licenza. \n Err 0125: " + ex.Message);
                }
                imposta_header("");
            }

            private void tsm_licenza_login_Click(object sender, EventArgs e)
            {
                check_login("login");
            }
            private void tsm_licenza_info_Click(object sender, EventArgs e)
            {
                licenza_info();
            }
            private void tsm_licenza_codice_Click(object sender, EventArgs e)
            {
                licenza_codice();
            }
            private void richiediOffertaOnlineToolStripMenuItem_Click(object sender, EventArgs e)
            {
                string fp = "";
                // The quote request is sent with an empty machine code after the pipe.
                apri_formErb("reqprev|"+fp);
            }
            private void listinoOfferteEModuloDordineToolStripMenuItem_Click(object sender, EventArgs e)
            {
                offerte_apri_listino();
            }


            private void StampaDisegniSingoli_Click(object sender, EventArgs e)
            {
                // Printing single drawings goes through check_login with an action tag rather than
                // being called directly.
                check_login("stampa_esecutivi_singoli");
            }
            private void tsbPF_ShowTabComponenti_CheckStateChanged(object sender, EventArgs e)
            {
                // Redraws the current platform-frame wall in 2D whenever the components-table
                // button is toggled.
                disegna_parete_PF_2D(parete_PF_glob, ref VD1,  true, true);
            }
            /// <summary>
            /// Exports the fixed-line plan to a DXF file in the project's work folder, shows
            /// progress in the status box and opens the output folder.
            /// </summary>
            private void esec_piantafili_tsm_Click(object sender, EventArgs e)
            {
            //STAMPA PIANTE DXF
            try
            {
                clear_VD1();

                string ret = "STAMPA PIANTA FILI FISSI IN CORSO....attendere";
                RTB_verifica.Text = ret;
                Cursor = Cursors.WaitCursor;

                // The scale defaults to 1, and the project setting is used only when it is
                // positive.
                double scala = 1;
                if (Progetto.settings.tavole_dxf_scala_piante > 0)
                {
                    scala = Progetto.settings.tavole_dxf_scala_piante;                    
                }                
                string nf = disegna_pianta_fili_fissi(ref VD1, "full", scala);
                // An empty file name from the drawing step ends the handler before any folder is
                // created.
                if (nf == "") return;


            int passo = 1;
            // Output goes to DirWork/tavole_dxf/esecutivi_pareti, and both folder levels are
            // created when missing.
            string dirtav = Path.Combine(Progetto.DirWork, "tavole_dxf");
            string dir = Path.Combine(dirtav, "esecutivi_pareti");
            if (!System.IO.Directory.Exists(dirtav)) System.IO.Directory.CreateDirectory(dirtav);
            if (!System.IO.Directory.Exists(dir)) System.IO.Directory.CreateDirectory(dir);

            if (passo == 1)
            {
                //STAMPA PIANTE DXF
                //creazione file dxf tavole
                nf = Path.Combine(dir, nf + ".dxf");
                try
                {
                    // A failure in DXF export is reported here, but the handler goes on to zoom,
                    // report completion and open the folder.
                    stampa_dxf(nf, ref VD1);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile stampare la pianta dei fili fissi.\n\n Verificare di aver insixsania correttamente il converter DXF.\n\n" + ex.Message);
                }
                VD1.CommandAction.Zoom("E");
            }

            if ((nf != "") && (passo == 0))
            {
                //STAMPA PIANTE DXF
                //creazione file dxf tavole
                nf = Path.Combine(dir, nf + ".dxf");
                try
                {
                    stampa_dxf(nf, ref VD1);
                }
                catch (Exception ex)
                {
                        MessageBox.Show("Impossibile stampare la pianta dei fili fissi.\n\n Verificare di aver insixsania correttamente il converter DXF.\n\n" + ex.Message);
                    }
                VD1.CommandAction.Zoom("E");
                if (Directory.Exists(dir))
                {
                    System.Diagnostics.Process.Start(dir);
                }
            }

            ret = "STAMPA PIANTA FILI FISSI ESEGUITA\n\nIl file dxf è disponibile della directory " + dir;
            RTB_verifica.Text = ret;
            Cursor = Cursors.Default;
            if (Directory.Exists(dir))
            {
                // Opens the output folder through the shell so the user can reach the new file.
                System.Diagnostics.Process.Start(dir);
            }
        }
        catch (Exception ex)
        {
            // Any other exception, including folder creation errors, ends in this message. The
            // status box text is not reset on this path.
            MessageBox.Show("Errore in fase di stampa dxf della pianta:\n" + ex.Message, "stampa pianta fili", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
        private void dxf_piantepiani_tsm_Click(object sender, EventArgs e)
        {
            try
            {
                string ret = "STAMPA PIANTE PIANI IN CORSO....attendere";
                RTB_verifica.Text = ret;
                Cursor = Cursors.WaitCursor;

                string dirtav = Path.Combine(Progetto.DirWork, "tavole_dxf");
                string dir = Path.Combine(dirtav, "esecutivi_pareti");
                if (!Directory.Exists(dirtav)) System.IO.Directory.CreateDirectory(dirtav);
                if (!Directory.Exists(dir)) System.IO.Directory.CreateDirectory(dir);

                // Storey plan DXF files are produced through stampa_esecutivi_singoli with the
                // "piante_piani" mode, into the same esecutivi_pareti folder created above.
                List<string[]> ris = stampa_esecutivi_singoli("piante_piani", false, true, true);

                RTB_verifica.Text = ret;
                double scala = 1;
                if (Progetto.settings.tavole_dxf_scala_piante > 0)
                {
                    scala = Progetto.settings.tavole_dxf_scala_piante;
                }

                scala = 1;
                if (Progetto.settings.tavole_dxf_scala_piante > 0)
                {
                    scala = 1 / Progetto.settings.tavole_dxf_scala_piante;	//1 / scala_utente;
                }

                ret = "STAMPA PIANTE PIANI IN CORSO....attendere\n\n";
                RTB_verifica.Text = ret;

                ret = "STAMPA PIANTE PIANI ESEGUITA\n\nI file dxf sono disponibili della directory " + dir;
                RTB_verifica.Text = ret;
                Cursor = Cursors.Default;
                if (Directory.Exists(dir))
                {
                    // Once the run finishes, the output folder is opened in the shell.
                    System.Diagnostics.Process.Start(dir);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore in fase di stampa dxf delle piante:\n" + ex.Message, "stampa piante piani", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void dxf_nodi_singoli_tsm_Click(object sender, EventArgs e)
        {
            check_login("stampa_esecutivi_singoli");
        }
        private void stampa_computo_tsm_Click(object sender, EventArgs e)
        {
            stampa_computo("");
        }
        private void apriDxfToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            string filter_msg = "file DXF(*.dxf)|*.dxf";
            openFileDialog1.FileName = "";
            openFileDialog1.Filter = filter_msg;
            openFileDialog1.Multiselect = false;
            // The dialog result is not checked; the existence test below handles Cancel, because
            // the file name then stays empty.
            openFileDialog1.ShowDialog();

            if (!File.Exists(openFileDialog1.FileName)) return;
            // The viewer is cleared before the chosen DXF is opened, then zoomed to its extents.
            clear_VD1();
            VD1.ActiveDocument.Open(openFileDialog1.FileName);

            VD1.CommandAction.Zoom("E");
        }       
        private void elencoUnioniDisponibiliToolStripMenuItem_Click(object sender, EventArgs e)
        {
            remote_help("ListUnioni_PDF");
        }
        private void guidaImportDatiUnioniDaProgettoIperspaceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            remote_help("BrochureBH_PDF");
        }
        private void checkStampeDemoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Auth != 3) return;
            if (Auth_user_id == 0) return;
        }
        private void cboNorma_Click_1(object sender, EventArgs e)
        {

        }
        private void pdfReaderToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void chkRiquadroNodi_Click(object sender, EventArgs e)
        {
        }
        private void chkRiquadroNodi_CheckedChanged(object sender, EventArgs e)
        {
            // Switches the checkbox icon between image-list entries 9 and 10, then redraws the
            // current joint so the change shows.
            if (chkRiquadroNodi.Checked)
                chkRiquadroNodi.Image = imageListIco.Images[9];
            else
                chkRiquadroNodi.Image = imageListIco.Images[10];

            disegna_unione(UnioneGlob);
        }
        private void buttonPG1_Click(object sender, EventArgs e)
        {

            string ret = "";

            if (buttonPG1.Tag == null) return;
            if (buttonPG1.Tag == "") return;
            // The button Tag holds an action string, and only the text before the first '-'
            // selects the action.
            string[] aa = buttonPG1.Tag.ToString().Split('-');
            string tipo = aa[0];

            switch (tipo)
            {
                case "filifissi_trasla":
                    //filifissi trasla
                    {
                        XtremePropertyGrid.PropertyGridItem it;

                        double dx,
                            dy
                            ;

                        it = PG1.FindItem(7755991);
                        if (it == null) return;
                        // Each offset is converted from the grid text and multiplied by 10, so an
                        // entry of 2.5 becomes a shift of 25. A missing grid item aborts with no
                        // change.
                        dx = clFunctionsGen.func_converti_string_to_db(it.Value.ToString()) * 10D;

                        it = PG1.FindItem(7755992);
                        if (it == null) return;
                        dy = clFunctionsGen.func_converti_string_to_db(it.Value.ToString()) * 10D;

                        // Every line in the platform-frame structure is shifted by the same dx and
                        // dy before the whole structure is redrawn in VD2.
                        foreach (clFilo f in struttura_platformframe.Fili)
                        {
                            f.x = f.x + dx;
                            f.y = f.y + dy;

                        }

                        

                        disegna_struttura_platform_frame(ref struttura_platformframe, ref VD2, false);
                    }
                    return;


                case "cerca_asta_jasp":
                    //cerca asta
                    {
                        XtremePropertyGrid.PropertyGridItem it;
                        XtremePropertyGrid.PropertyGridItem it_piano;
                        XtremePropertyGrid.PropertyGridItem it_num;
                        XtremePropertyGrid.PropertyGridItem it_tipo;

                        int piano,
                            num,
                            tipo_asta;


                        it_piano = PG1.FindItem(814681);
                        it_tipo = PG1.FindItem(814682);
                        it_num = PG1.FindItem(814683);
                        // All three grid items must exist; if any is missing, the search stops
                        // with an error message.
                        if ((it_piano == null) || (it_num == null) || (it_tipo == null))
                        {
                            MessageBox.Show("Impossibile cercare l'asta con i dati inseriti", "warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        piano = clFunctionsGen.func_converti_string_to_int(it_piano.Value.ToString());
                        num = clFunctionsGen.func_converti_string_to_int(it_num.Value.ToString());
                        tipo_asta = clFunctionsGen.func_converti_string_to_int(it_tipo.Value.ToString());

                        int inum = -1;
                        // The loop keeps the last match. It needs the same storey, the same member
                        // type, and a non-blank CDS_asta2D_num exactly equal to the number's text,
                        // so 12 matches "12" but not "012".
                        foreach (clTrave a in aste_legno)
                        {
                            if ((a.piano == piano) && (a.tipo == tipo_asta) && ((a.CDS_asta2D_num.Trim() != "") && (a.CDS_asta2D_num == num.ToString())))
                            {
                                inum = a.numero;
                            }
                        }

                        // The not-found text is built before the test so both failure paths below
                        // can reuse it. Type 1 is shown as "Pilastro" and any other type as
                        // "Trave".
                        ret = "Trave";
                        if (tipo_asta == 1) ret = "Pilastro";
                        ret += " n. " + num.ToString() + " - piano " + piano.ToString() + " non trovato";
                        if (inum < 0)
                        {
                            MessageBox.Show(ret, "cerca asta", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }

                        if (asta_legno_glob != null)
                            disegna_asta_3D(asta_legno_glob, ref VD2, false);
                        // The match is looked up again by number. If that returns null, the same
                        // not-found message is shown.
                        asta_legno_glob = clFunctionsGen.func_Find_asta("",inum, 0, 0, 0, 0,ref aste_legno);
                        if (asta_legno_glob == null)
                        {
                            MessageBox.Show(ret, "cerca asta", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }

                        List<clTrave> aste_legno_ignora = null;
                        // Verification runs on the found member with a null ignore list, before
                        // the grid is filled and the member is drawn highlighted.
                        verifica_aste_legno(ref aste_legno_ignora, ref asta_legno_glob, true, false
                            , 0, 0);
                            
                        compila_PG1_asta_legno(ref asta_legno_glob, 0);
                        disegna_asta_3D(asta_legno_glob, ref VD2, false, false, true);

                        //aggiorna indicazione asta in PG1
                        it = PG1.FindItem(814680);
                        // The member number shown in the grid is updated to the found member, if
                        // that grid item exists.
                        if (it != null) it.Value = asta_legno_glob.numero;

                        return;
                    }
            }           
        }
        private void tsDropDownVD2_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e == null) return;
            if (e.ClickedItem == null) return;
            if (e.ClickedItem.Tag == null) return;
            string ss = e.ClickedItem.Tag.ToString();
            // The clicked item's tag is stored on the dropdown before dispatch, and only the
            // "pareti_colormap_paretetipo" tag triggers a redraw and a report refresh.
            colormap_DropDownVD2.Tag = ss;
            switch (ss)
            {
                case "pareti_colormap_paretetipo":
                    {
                        visualizza_colormap_struttura("pareti_colormap_paretetipo");
                        show_report_WB_Controlli(null, true, ref RTB_report);

                        break;
                    }

            }
        }
        private void cmbColormapVD2_SelectedIndexChanged(object sender, EventArgs e)
        {
                string s = cmbColormapVD2.SelectedText;
        cmbColormapVD2.Tag = s;
        // If nothing is selected, the index is -1, Items[i] throws, and the empty catch below
        // ignores the event.
        int i = cmbColormapVD2.SelectedIndex;
            try
            {
                string s2 = cmbColormapVD2.Items[i].ToString();
                // Wind entries produce keys of the form "vento_cp-<number>-<case>". The number
                // comes from the first wind condition whose description starts the item text. For
                // example, description "Vento dir. 1" with number 1 and item "Vento dir. 1 falda
                // fin" gives "vento_cp-1-falda_fin". If no condition matches, the key is
                // "vento_cp-" followed by the case only.
                if (s2.ToLower().StartsWith("vento"))
                {
                    string tipo_carico = "vento_cp-";
                    foreach (clVentoCondizione a in Progetto.ParametriCalcolo.vento_condizioni)
                    {
                        if (s2.StartsWith(a.descrizione))
                        {
                            tipo_carico = tipo_carico + a.numero.ToString() + "-";
                            break;
                        }
                    }
                    if (s2.Contains("falda fin")) tipo_carico = tipo_carico + "falda_fin";
                    if (s2.Contains("falda in")) tipo_carico = tipo_carico + "falda_in";
                    if (s2.Contains("diretto")) tipo_carico = tipo_carico + "diretto";
                    visualizza_colormap_struttura(tipo_carico);
                    show_report_WB_Controlli(null, true, ref RTB_report);
                    return;
                }

                // "coeff. cp vento" does not start with "vento", so it reaches this test. The grid
                // is filled first, then the map is shown with the key "vento_cp-0-0".
                if (s2 == "coeff. cp vento")
                {
                    //04-2022 visualizza prima PG1 per improtare dati
                    compila_PG1("vento_cp",0, 0);
                    visualizza_colormap_struttura("vento_cp-0-0");
                    show_report_WB_Controlli(null, true, ref RTB_report);
                    return;
                }

                if (s2 == "giunz.estremità")
                {
                    visualizza_colormap_struttura("giunz.estremità");
                    show_report_WB_Controlli(null, true, ref RTB_report);
                    return;
                }

                if (s2 == "giunz.pannelli")
                {
                    visualizza_colormap_struttura("giunz.pannelli");
                    show_report_WB_Controlli(null, true, ref RTB_report);
                    return;
                }

                if (s2 == "tipo appoggio")
                {
                    visualizza_colormap_struttura("tipo appoggio");
                    show_report_WB_Controlli(null, true, ref RTB_report);
                    return;
                }

                // Any item not matched by text is handled by its position in the list. Index 0 and
                // any index above 6 clear the colour map with an empty key.
                switch (i)
                {

                    case 1:
                        visualizza_colormap_struttura("pareti_colormap_paretetipo");
                        break;
                    case 2:
                        visualizza_colormap_struttura("classe_servizio");
                        break;
                    case 3:
                        visualizza_colormap_struttura("carico_vento_dir");
                        break;
                    case 4:
                        visualizza_colormap_struttura("carico_vento_falda");
                        break;
                    case 5:
                        visualizza_colormap_struttura("carico_solaio");
                        break;
                    case 6:
                        visualizza_colormap_struttura("esterne_interne");
                        break;

                    default:
                        visualizza_colormap_struttura("");
                        break;
                }
                show_report_WB_Controlli(null, true, ref RTB_report);

            }
            catch
            {
            }
        }
        /// <summary>
        /// Tests the 3D line-plane intersection. It draws a segment and a closed triangle turned
        /// into a polyface, with axis lines from P0 in colours 2, 3 and 4, then marks the
        /// intersection with a circle of radius 10. The triangle lies in the plane y = 0, and the
        /// segment crosses it halfway, so the geometric intersection is (0, 0, 5).
        /// </summary>
        private void intesectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //ESEGUE INTERSEZIONE PIANO COORDINATE 2D
            //PROVA FUNZIONE DI INTERSEZIONE 3D on 2D

        clear_VD2();
            double[] p0 = { 0, -100, -20 }; //coord xyz estremi retta
            double[] p1 = { 0, 100, 30 };

            double[] psp0 = { 0, 0, -20 }; //coord xyz pline 
            double[] psp1 = { 0, 0, 100 };
            double[] psp2 = { 100, 0, -20 };

            VDProLib5.vdLine VDL;
            VDL = VD2.ActiveDocument.Entities.AddLine(p0, p1);
            //INTERSEZIONE CON POLILINEA SPAZIO
            VDProLib5.vdPolyline VDPline;
            VDPline = VD2.ActiveDocument.Entities.AddPolyLine(psp0);
            VDPline.Thickness = 1;
            VDPline.AppendVertex(psp1);
            VDPline.AppendVertex(psp2);
            // Appending the first point again closes the triangle before it is turned into a
            // polyface.
            VDPline.AppendVertex(psp0);
            VDProLib5.vdPolyface faccie;
            faccie = VDPline.GetPolyFace(0);
            VD2.ActiveDocument.Entities.AddItem(faccie);
            VD2.ActiveDocument.Entities.AddLine(P0, new double[] { 200, 0, 0 }).PenColor.ColorIndex = 2;
            VD2.ActiveDocument.Entities.AddLine(P0, new double[] { 0, 200, 0 }).PenColor.ColorIndex = 3;
            VD2.ActiveDocument.Entities.AddLine(P0, new double[] { 0, 0, 200 }).PenColor.ColorIndex = 4;

            double[] ip;
            ip = clFunctionsGen.geom_inters_retta_piano_3D(p0, p1, psp0, psp1, psp2, 0);
            // A null result from the 3D routine shows "Err 02" and skips the 2D test.
            if (ip == null) { MessageBox.Show("Err 02");
                return;
            }
            VD2.ActiveDocument.Entities.AddCircle(ip, 10);
            VD2.CommandAction.Zoom("E");


            //PROVA FUNZIONE 2D
            clear_VD1();
            double[] int2d;
            // The 2D version takes the same inputs but draws into VD1. A null result shows "Err
            // 03".
            int2d = clFunctionsGen.geom_inters_retta_piano_VD(p0, p1, psp0, psp1, psp2, 0, ref VD1);
            if (int2d == null) { MessageBox.Show("Err 03"); return; }

        }

        private void apriArchivioElementiToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // The archive form opens non-modal, and its CommunicateEvent is wired to
            // ComminicateFrm so it can send data back to this form.
            frmArchivio frmah = new frmArchivio(null, "");
            frmah.CommunicateEvent += new frmArchivio.Communicate(this.ComminicateFrm);
            frmah.Show();
        }
    }

}
