/*
 * Static helpers of a partial class that copy anchor-bolt data between objects, merge chosen
 * joints from another project file, open an archive dialog, and fill geometry, hole patterns and
 * characteristic resistances for hold-down plates and angle brackets. The project import reads the
 * file, decrypts it into a temporary copy when flagged, checks the account or licence fields for
 * the current Auth mode, then adds each UNIONE node named in the selection string and renumbers
 * any clash. The plate helpers set a hole pattern's counts, pitches and edge distances, then pass
 * a base point Pin to foratura_calcola_fori to place the holes. angolare_controlla_dati both
 * validates a bracket and writes back edge distance, spacing and diameter, so it must run before
 * those fields are used.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows;
using System.Windows.Forms;
using System.IO;
using NorvaVio;

using System.Drawing;   //per i colori


namespace ixraVel
{
    partial class clFunctionsGen
    {

        /// <summary>
        /// Returns at once when either object is null. Option "" or "full" replaces the whole
        /// destination through an XML round-trip, and "ancoraggio" copies only the anchorage
        /// fields. Any other option leaves the destination unchanged.
        /// </summary>
        public static void tirafondo_copia_da_tirafondo(clTirafondo tirafondo_dest, clTirafondo tirafondo_origine, string option, bool bcopy_number)
        {
            if (tirafondo_dest == null) return;

            if (tirafondo_origine == null) return;

            // These are saved before the XML round-trip overwrites them, so that the number and
            // the threaded-bar names can be put back afterwards.
            int numero0 = tirafondo_dest.numero;
            string nome0 = tirafondo_dest.nome;
            string descr0 = tirafondo_dest.descrizione;

            if (option == "" || option == "full")
            {
                XmlDocument xdoc = new XmlDocument();
                // The source writes itself into xdoc and the destination reads the node back, so
                // every serialized field is replaced, numero, nome and descrizione included.
                tirafondo_dest.xml_read(tirafondo_origine.xml_write(ref xdoc));

                // Only numero is put back as it was. A name or description that already began with
                // "barra filettata" is rebuilt from the newly copied diameter and steel class; for
                // example d=16 gives "barra filettata M16-" followed by the class label. Any other
                // name or description keeps the source's value.
                if (bcopy_number == false)
                {
                    tirafondo_dest.numero = numero0;
                    if (descr0.StartsWith("barra filettata"))
                    {
                        // acciaio_classe is used as an index into acciaio_classi, so it must lie
                        // inside that array.
                        tirafondo_dest.descrizione = "barra filettata M" + tirafondo_dest.d.ToString() + "-" + tirafondo_dest.acciaio_classi[tirafondo_dest.acciaio_classe];
                    }
                    if (nome0.StartsWith("barra filettata"))
                    {
                        tirafondo_dest.nome = "barra filettata M" + tirafondo_dest.d.ToString() + "-" + tirafondo_dest.acciaio_classi[tirafondo_dest.acciaio_classe];
                    }
                }

                // This is set after the XML copy, so it overrides the copied value with the source
                // description followed by its anchor description in brackets, for example "A(B)".
                tirafondo_dest.ancorante_descr = tirafondo_origine.descrizione + "(" + tirafondo_origine.ancorante_descr + ")";

                return;

            }

            if (option == "ancoraggio")
            {

                // Only the anchor type, anchor resistances, bond or expansion resistance,
                // effective anchorage length and the two anchor XML fields are taken over.
                // Geometry, number and names stay as they were.
                tirafondo_dest.ancoraggio_tipo = tirafondo_origine.ancoraggio_tipo;

                tirafondo_dest.ancorante_descr = tirafondo_origine.descrizione + "(" + tirafondo_origine.ancorante_descr + ")";
                tirafondo_dest.ancorante_Mrk0 = tirafondo_origine.ancorante_Mrk0;
                tirafondo_dest.ancorante_Nrd = tirafondo_origine.ancorante_Nrd;
                tirafondo_dest.ancorante_tipo = tirafondo_origine.ancorante_tipo;
                tirafondo_dest.ancorante_Vrd = tirafondo_origine.ancorante_Vrd;
                tirafondo_dest.Ftrd_ader_espl = tirafondo_origine.Ftrd_ader_espl;
                tirafondo_dest.Ftrd_ader_espl_descr = tirafondo_origine.Ftrd_ader_espl_descr;
                tirafondo_dest.Leff_ancoraggio = tirafondo_origine.Leff_ancoraggio;
                tirafondo_dest.xmlAncorante = tirafondo_origine.xmlAncorante;
                tirafondo_dest.xResistenzaTassello = tirafondo_origine.xResistenzaTassello;

                return;

            }


        }

        /// <summary>
        /// Returns how many joints were added, 0 when the split list is empty, -1 for null
        /// arguments, a blocked or undecryptable file or an exception, and -2 when the file does
        /// not exist. str_list is pipe-separated, and with no fileOrig its first token is the file
        /// path, e.g. "C:\p.kleg|u3|u7|" imports joints 3 and 7 from p.kleg.
        /// </summary>
        public static int importa_unioni_da_progetto(
                                                            ref List<clUnione> ListUnioni,
                                                            ref clProgetto Progetto,
                                                            string str_list,
                                                            string fileOrig = "")
        {
            int iNum = 0;
            int Auth = frmMain.Auth;

            string str;
            string Au = "", Aui = "", Aln = "";

            try
            {
                if (Progetto == null) return -1;

                if (ListUnioni == null) return -1;

                // A joint is selected further down by searching str_list for "|u<numero>|", so
                // each number needs a pipe on both sides, including a trailing pipe after the last
                // one.
                string[] unioni_da_imp = str_list.Split('|');
                if (unioni_da_imp.Length <= 0) return 0;

                if (fileOrig == "")
                {
                    // The path token is blanked so that it can no longer stand for a joint entry.
                    fileOrig = unioni_da_imp[0];
                    unioni_da_imp[0] = "";
                }

                if (!File.Exists(fileOrig)) return -2;

                string dirOr = frmMain.DirTmp;

                bool bret = false;

                // Decrypted content goes to a fixed file name in the temporary folder, which is
                // deleted again as soon as the XML is loaded.
                string filetmp = Path.Combine(@dirOr, "tmpOFA.kleg");
                string fileor = fileOrig;
                string file00 = fileor;
                bool bcriptato = false;

                //provo ad aprire il file 

                StreamReader myFile = new StreamReader(@fileor);

                // The reader opened just above is closed at once because it only tests that the
                // file can be opened. If it cannot, the exception reaches the outer catch, which
                // reports it and returns -1.
                myFile.Close();
                myFile.Dispose();

                string check_if_encrypted = "";
                // A result of "1" is treated as an encrypted file, and any other value means the
                // file is loaded directly as XML.
                check_if_encrypted = file_check_if_encrypted(fileor, "", "<?xml", 0, 0);
                if ("1" == check_if_encrypted)
                {
                    // The flag is cleared only when DecryptFile reports success and the temporary
                    // file exists. Otherwise, including after an exception shown below, the method
                    // returns -1.
                    bcriptato = true;
                    try
                    {
                        if (File.Exists(filetmp)) File.Delete(@filetmp);

                        NorvaVio.clCripta Cripta = new NorvaVio.clCripta();


                        if (File.Exists(filetmp)) File.Delete(@filetmp);

                        bret = Cripta.DecryptFile(@fileor, @filetmp, @dirOr);

                        // Loading switches to the decrypted copy here, and the original path is
                        // restored right after loading.
                        fileor = filetmp;

                        if (bret && File.Exists(filetmp))
                        {
                            bcriptato = false;
                        }
                    }
                    catch (Exception err)
                    {
                        MessageBox.Show("Impossibile aprire il file (errore 8484):\n\n" + err.Message,
                            "apertura file",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }

                    if (bcriptato) return -1;

                }

                XmlDocument Docum = new XmlDocument();
                // A malformed document throws here and ends in the outer catch with -1.
                Docum.Load(@fileor);

                fileor = file00;

                // The temporary file is removed whether or not it was used, so a stale decrypted
                // copy does not stay behind.
                if (File.Exists(filetmp)) File.Delete(@filetmp);



                str = "";

                // The root element must be named "Progetto", otherwise import stops with error
                // 001.
                XmlNode xProgetto0 = Docum.SelectSingleNode("Progetto");
                if (xProgetto0 == null)
                {
                    MessageBox.Show("Impossibile aprire il progetto. \n Err 001");
                    return -1;
                }
                string atmp;
                XmlNode xProgettoDaut = xProgetto0.SelectSingleNode("daut");
                // With Auth 3 the project's daut/aui value must match the current user id. A
                // missing attribute or an empty value lets the file through.
                if (Auth == 3)
                {
                    if (xProgetto0.Attributes.GetNamedItem("rim") != null)
                        atmp = xProgetto0.Attributes.GetNamedItem("rim").Value;
                    if (xProgettoDaut != null)
                    {
                        if (xProgettoDaut.Attributes.GetNamedItem("aui") != null)
                        {
                            atmp = "";
                            atmp = xProgettoDaut.Attributes.GetNamedItem("aui").Value;

                            //gestione per la versione demo 48 h (vede solo progetti creati con lo stesso account)
                            if (atmp != "" && frmMain.Auth_user_id.ToString() != atmp)
                            {
                                str = "Attenzione!\nIl progetto che si sta cercando di aprire è stato creato con un account diverso.\n\n";
                                str += "Con la versione demo 48 h è possibile aprire solo progetti creati con lo stesso account.\n\n";
                                str += "Contattare il supporto tecnico per ulteriori informazioni:\ntel (+39) 00 0000 0000\n mail assistenza@supporto.example";
                                MessageBox.Show(str,
                                   "apertura progetto demo",
                                   MessageBoxButtons.OK,
                                   MessageBoxIcon.Warning);
                                return -1;
                            }
                        }
                    }
                }

                XmlNode xInfo = xProgetto0.SelectSingleNode("InfoGen");
                // With Auth 1 the file is blocked only when Au is non-empty and differs from Auth,
                // an Aln attribute is present, and Aln differs from the current licence number.
                // For example Au="2" with Aln "X" against licence "Y" is refused, while Au="1"
                // always passes.
                if (xInfo != null && Auth == 1)
                {
                    Au = "";
                    if (xInfo.Attributes.GetNamedItem("Au") != null)
                    {
                        Au = xInfo.Attributes.GetNamedItem("Au").Value.Trim();
                    }

                    Aui = "";
                    if (xInfo.Attributes.GetNamedItem("Aui") != null)
                    {
                        Aui = xInfo.Attributes.GetNamedItem("Aui").Value.Trim();
                    }

                    Aln = "";
                    if (xInfo.Attributes.GetNamedItem("Aln") != null)
                    {
                        Aln = xInfo.Attributes.GetNamedItem("Aln").Value.Trim();
                    }


                    //controllo chiave 
                    if (Au != "" && Au != Auth.ToString() && xInfo.Attributes.GetNamedItem("Aln") != null)
                    {
                        if (Aln != frmMain.Auth_lic_num)
                        {
                            str = "Attenzione!\nImpossibile aprire il progetto (file bloccato).\n\n";
                            str += "Contattare il supporto tecnico per ulteriori informazioni:\ntel (+39) 00 0000 0000\n mail assistenza@supporto.example";

                            str += "\n\nConsigliamo di inviare il file al servizio di supporto tecnico (assistenza@supporto.example) per risolvere il problema.\n\n";
                            MessageBox.Show(str,
                                "apertura progetto",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                            return -1;

                        }
                    }

                }

                //verifico tipo di progetto...
                string tipo = "";
                // A file without a tipo attribute is accepted only if it has an UNIONI child, and
                // it is then handled as "nodi". A file with tipo must carry one of the three
                // listed values.
                if (xProgetto0.Attributes.GetNamedItem("tipo") == null)
                {
                    if (xProgetto0.SelectSingleNode("UNIONI") == null)
                    {
                        MessageBox.Show("Impossibile aprire il progetto. \n Err 002");
                        return -1;
                    }
                    tipo = "nodi";
                }
                else
                {
                    tipo = xProgetto0.Attributes.GetNamedItem("tipo").Value;
                    if (tipo != "nodi" && tipo != "struttura_PF" && tipo != "saldatura")
                    {
                        MessageBox.Show("Impossibile aprire il progetto. \n Err 003");
                        return -1;
                    }

                }

                //apro xml
                XmlNode xUnioni = xProgetto0.SelectSingleNode("Unioni");
                // The joints container is looked up as "Unioni" first, then "UNIONI". If neither
                // exists, an empty element is added to the in-memory document, so the loop below
                // finds nothing and the method returns 0.
                if (xUnioni == null)
                {
                    xUnioni = xProgetto0.SelectSingleNode("UNIONI");
                    if (xUnioni == null)
                    {
                        xUnioni = xProgetto0.OwnerDocument.CreateElement("Unioni");
                        xProgetto0.AppendChild(xUnioni);
                    }
                }





                //aggiungo le unioni selezionate a quelle di Progetto, verificando che non ci siano delle unioni con gli stessi numeri
                iNum = ListUnioni.Count;
                clUnione Unionetmp;
                string unumero, utipo, utipo2;
                try
                {
                    // Each matching node becomes a new joint that is appended after the existing
                    // ones. The return value is the growth of the list measured against iNum.
                    foreach (XmlNode xFile1 in xUnioni.SelectNodes("UNIONE"))
                    {
                        // The joint is built and initialised for every node, but it is only kept
                        // when its number is in the selection.
                        Unionetmp = new clUnione();
                        Unionetmp.inizializza_unione();

                        unumero = ""; if (xFile1.Attributes.GetNamedItem("numero") != null) unumero = xFile1.Attributes.GetNamedItem("numero").Value;
                        // The pipe delimiters keep similar numbers apart, so "12" matches "|u12|"
                        // but not "|u120|". A node without numero searches for "|u|".
                        if (str_list.Contains("|u" + unumero + "|"))
                        {
                            utipo = ""; if (xFile1.Attributes.GetNamedItem("tipo") != null) utipo = xFile1.Attributes.GetNamedItem("tipo").Value;
                            utipo2 = ""; if (xFile1.Attributes.GetNamedItem("tipo2") != null) utipo2 = xFile1.Attributes.GetNamedItem("tipo2").Value;



                            // The type fields are assigned before xml_read, so they are already
                            // set while the node is read.
                            Unionetmp.tipo = utipo;
                            Unionetmp.tipo2 = utipo2;

                            Unionetmp.xml_read(xFile1);
                            // On a number clash only the imported joint is renumbered with
                            // get_numero_unione_new, and joints already in the list keep their
                            // numbers.
                            if (find_unione("", Unionetmp.numero, ref ListUnioni) != null)
                            {
                                //se esiste un'unione con lo stesso numero: assegno un nuovo numero a quella nuova
                                Unionetmp.numero = get_numero_unione_new(ref ListUnioni, 1);  //1=fonde da file
                            }

                            ListUnioni.Add(Unionetmp);
                        }
                    }



                    // The loaded document is emptied once the joints are copied. An exception
                    // inside this block is only reported and does not return -1, so joints added
                    // before it stay in the list and are counted.
                    Docum.RemoveAll();
                    Docum = null;


                }
                catch (Exception err)
                {
                    MessageBox.Show("Errore in fase copia unioni da altro progetto:\n\n" + err.Message, "apri progetto", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            catch (Exception err)
            {
                MessageBox.Show("Errore in fase copia unioni da altro progetto:\n\n" + err.Message, "apri progetto", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }

            // The result is the number of joints added; for example a list of 5 that grows to 7
            // returns 2.
            return ListUnioni.Count - iNum;



        }

        /// <summary>
        /// Returns silently when the element is null, the archive file does not exist, or the
        /// element is a platform-frame wall. Otherwise it shows the archive form modally in
        /// "insert_new" mode for that element and disposes of the form afterwards.
        /// </summary>
        public static void salva_elemento_in_archivio_utente(string mode, string id, System.Object o_elem, string archivio_file)
        {
            if (o_elem==null) return;

            if (!File.Exists(archivio_file)) return;
            
            if (o_elem is clParete_PlatformFrame) return;

            frmArchivio FrmArch = new frmArchivio(o_elem, "insert_new");
            FrmArch.ShowDialog();
            FrmArch.Dispose();
        }

        /// <summary>
        /// Returns 0 after an error message when HD or pf is null. Otherwise it shows the message
        /// that the check is incomplete and returns 1, with no calculation done.
        /// </summary>
        public static int piastra_trazione_HD_verifica(ref clBloccoPiastre HD, ref clParete_PlatformFrame pf, ref clStruttura_platform_frame struttura)
        {   
            string str = "";

            if (HD == null || pf == null)
            {
                str = "Impossibile verificare la piastra a trazione";
                MessageBox.Show(str, "piastra trazione (holdown)", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0;
            }

            string tipo = pf.tipo.ToString();

            MessageBox.Show("Verifica piastra trazione incompleta!", "piastra trazione (holdown)", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return 1;
        }

        /// <summary>
        /// Returns when the bracket has no plates. A missing first hole pattern is created, and
        /// diameter, stagger and both pitches are then reset to fixed values for every code.
        /// </summary>
        public static void angolare_HD_imposta_foratura(clBloccoPiastre angolare)  
        {
            if (angolare.piastre.Count < 1) return;
            if (angolare.piastre[0].Forature.Count < 1) angolare.piastre[0].Forature.Add(new clForatura());

            clForatura fori = angolare.piastre[0].Forature[0];
            
            //reimposto foratura piastra...
            fori.d = 5;
            fori.sfalsamento_file = 1;
            fori.passo_long = 40;
            fori.passo_trasv = 10;

            // The four HD codes keep the reset values and their current row count, and only WZU482
            // also sets 5 longitudinal rows. Any other code is handled like the HD codes.
            switch (angolare.angolare_codice)
            {
                case "199HD340":
                case "199HD440":
                case "199HD540":
                case "199HD620":
                break;
                case "WZU482":
                    fori.numero_file_long = 5;
                break;

            }

        }
        /// <summary>
        /// Shows a warning and returns 0 every time.
        /// </summary>
        public static double angolare_calcola_Mrk_max(clBloccoPiastre angolare)
        {
            double Mrk_max = 0;

            MessageBox.Show("Impossibile impostare correttamente Mrk angolare", "caratt. angolare", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            return Mrk_max;
        }
        /// <summary>
        /// Returns the list of problems found, and an empty list means the data passed. The bracket
        /// is also changed in place: the row count and connector index get defaults, the lateral
        /// edge distance is recomputed, and generic brackets get their edge distances, X spacing
        /// and diameter adjusted. With option 1 the list is shown in a dialog, even when it is
        /// empty.
        /// </summary>
        public static List<string> angolare_controlla_dati(clBloccoPiastre angolare, int option)
        {
            List<string> cDatiMancanti = new List<string>();
            string str = "";
            if (angolare == null)
            {
                cDatiMancanti.Add("Angolare non trovato");
            }
            else
            {


                // Defaults are filled in: at least one row in Y, and the bracket's anchor count in
                // X when none is set.
                if (angolare.Ancoraggio.tirafondi_numero_Y < 1) angolare.Ancoraggio.tirafondi_numero_Y = 1;
                if (angolare.Ancoraggio.tirafondi_numero_X < 1) angolare.Ancoraggio.tirafondi_numero_X = angolare.angolare_ancoraggi_numero;

                // The spacing and anchor count are checked only when angolare_legno_cemento is 1,
                // and the spacing check skips generic codes and single anchors.
                if (angolare.Ancoraggio.tirafondi_passo_X <= 0 && angolare.angolare_legno_cemento == 1 && angolare.Ancoraggio.tirafondi_numero_X > 1 && !angolare.angolare_codice.Contains("generic"))
                    cDatiMancanti.Add("interasse ancoraggi non corretto");

                if (angolare.angolare_legno_cemento == 1 && angolare.Ancoraggio.tirafondi_numero_X < 1)
                    cDatiMancanti.Add("numero ancoraggi < 1");

                if (angolare.angolare_legno_cemento == 1 && angolare.angolare_ancoraggi_numero < 1)
                    cDatiMancanti.Add("numero ancoraggi < 1");

                if (angolare.angolare_b < 10)
                    cDatiMancanti.Add("dimensione b dell'angolare non corretta : " + angolare.angolare_b.ToString() + " mm");
                if (angolare.angolare_L1 < 10)
                    cDatiMancanti.Add("dimensione L1 dell'angolare non corretta : " + angolare.angolare_L1.ToString() + " mm");
                if (angolare.angolare_L2 < 0)
                    cDatiMancanti.Add("dimensione L2 dell'angolare non corretta : " + angolare.angolare_L2.ToString() + " mm");

                if (angolare.angolare_s < 1)
                    cDatiMancanti.Add("spessore s dell'angolare non corretto : " + angolare.angolare_s.ToString() + " mm");


                // Index 0 of the connector counts is used for partial connection and index 2 for
                // total connection.
                if (angolare.angolare_connettori_numero[0] < 1)
                    cDatiMancanti.Add("numero di connettori lato parete per connessione parziale < 1");

                if (angolare.angolare_connettori_numero[2] < 1)
                    cDatiMancanti.Add("numero di connettori lato parete per connessione totale < 1");

                // The connector index is reset to 0 when out of range, so the lookup below cannot
                // fall outside the array.
                if (angolare.angolare_connettore < 0 || angolare.angolare_connettore >= angolare.angolare_connettori.Length) angolare.angolare_connettore = 0;
                if (angolare.angolare_connettori[angolare.angolare_connettore].Trim() == "")
                    cDatiMancanti.Add("indicare il tipo di connettore lato parete (legno)");


                //controllo inserimento ancoraggi nelle piastre   
                double dtmp = 0, interno;

                // The free distance to the inner fold is L2 minus the Y edge distance minus the
                // span of the Y rows. For example L2=120, dbordo_Y=30, passo_Y=40 and 2 rows give
                // 50, which is checked against s+d, e.g. 3+12=15. The check is skipped when L2 is
                // 0.
                dtmp = 0;
                if (angolare.Ancoraggio.tirafondi_numero_Y > 1)
                {
                    dtmp = angolare.Ancoraggio.tirafondi_passo_Y * (angolare.Ancoraggio.tirafondi_numero_Y - 1);
                }
                dtmp = angolare.angolare_L2 - angolare.Ancoraggio.tirafondi_dbordo_Y - dtmp;


                interno = angolare.angolare_s + angolare.Ancoraggio.tirafondo.d;

                if (dtmp < interno && angolare.angolare_L2 > 0)
                    cDatiMancanti.Add("distanza tra la fila di ancoraggi e bordo interno dell'angolare (piega) < minimo : " + dtmp.ToString() + " mm < " + interno.ToString() + " mm " +
                        "\n(diminuire la distanza tra le file, il numero di file o la distanza dal bordo Y");

                // The lateral edge distance is recomputed from the width left over by the anchor
                // group. For example b=100, passo_X=40, 2 anchors: 0.5*(100-40)=30 mm. It is
                // then compared with 1.5 times the anchor diameter.
                dtmp = angolare.Ancoraggio.tirafondi_passo_X * (angolare.Ancoraggio.tirafondi_numero_X - 1);
                dtmp = 0.5 * (angolare.angolare_b - dtmp);
                // The recomputed value is written back, so any edge distance stored earlier is
                // replaced.
                angolare.Ancoraggio.tirafondi_dbordo_X = dtmp;

                if (angolare.Ancoraggio.tirafondi_dbordo_X < 1.5 * angolare.angolare_ancoraggi_d)
                {
                    // Only generic codes are raised to the minimum, e.g. d=12 gives 18 mm, so the
                    // check below passes. Other codes keep the short distance and are reported.
                    if (angolare.angolare_codice.Contains("generic"))
                    {
                        //gli ancoraggi che fuoriescono dall'angolare devono essere impostati come ancoraggi generici... (dal 27/03/2019)
                        dtmp = 1.5 * angolare.angolare_ancoraggi_d;
                        angolare.Ancoraggio.tirafondi_dbordo_X = 1.5 * angolare.angolare_ancoraggi_d;
                    }
                }

                if (dtmp < 1.5 * angolare.angolare_ancoraggi_d)
                    cDatiMancanti.Add("gli ancoraggi fueriescono dall'angolare:\n" +
                        "distanza degli ancoraggi dal bordo laterale dell'angolare  < minimo : " + dtmp.ToString() + " mm < " + (1.5 * angolare.angolare_ancoraggi_d).ToString() + " mm \n (diminuire interasse X ancoraggi o il numero di ancoraggi per fila");

                // Same rule for the outer Y edge: generic codes are raised to 1.5·d, and the
                // others are reported when they fall short.
                if (angolare.Ancoraggio.tirafondi_dbordo_Y < 1.5 * angolare.angolare_ancoraggi_d)
                {
                    if (angolare.angolare_codice.Contains("generic"))
                    {
                        angolare.Ancoraggio.tirafondi_dbordo_Y = 1.5 * angolare.angolare_ancoraggi_d;
                    }
                }

                if (angolare.Ancoraggio.tirafondi_dbordo_Y < 1.5 * angolare.angolare_ancoraggi_d)
                    cDatiMancanti.Add("distanza ancoraggi dal bordo esterno dell'angolare dell'angolare < minimo : " + angolare.Ancoraggio.tirafondi_dbordo_Y.ToString() + " mm < " + (1.5 * angolare.angolare_ancoraggi_d).ToString() + " mm");


                // Generic brackets get their anchors spread evenly between the two lateral edge
                // distances. For example b=200, dbordo_X=30 and 3 anchors give (200-60)/2=70 mm. A
                // single anchor takes b as its spacing instead of the quotient.
                if (angolare.angolare_codice.Contains("generic"))
                {
                    //agli ancoraggi generici viene assegnato l'interasse ancoraggi e il numero di ancoraggi
                    dtmp = angolare.angolare_b - 2 * angolare.Ancoraggio.tirafondi_dbordo_X;
                    dtmp = dtmp / (angolare.angolare_ancoraggi_numero - 1);
                    if (angolare.angolare_ancoraggi_numero == 1) dtmp = angolare.angolare_b;

                    angolare.Ancoraggio.tirafondi_passo_X = dtmp;
                }

                // A generic bracket takes the bolt diameter, while other codes only get a message
                // when the diameters differ. The edge checks above have already used the diameter
                // from before this sync.
                if (angolare.Ancoraggio.tirafondo.d != angolare.angolare_ancoraggi_d)
                {
                    //verifico se possibile modificare... (ancoraggi generici..)
                    if (angolare.angolare_codice.Contains("generic"))
                    {
                        angolare.angolare_ancoraggi_d = angolare.Ancoraggio.tirafondo.d;
                    }
                }


                if (angolare.Ancoraggio.tirafondo.d != angolare.angolare_ancoraggi_d)
                    cDatiMancanti.Add("diametro tirafondo diverso dal tipo selezionato : " + angolare.Ancoraggio.tirafondo.descrizione);

                // Index 0 of the R2k totals is for partial nailing and index 1 for total nailing,
                // and each must be positive.
                if (angolare.angolare_R2k_tot[0] <= 0)
                    cDatiMancanti.Add("resistenza R2k per chiodatura parziale non assegnata (= 0)");

                if (angolare.angolare_R2k_tot[1] <= 0)
                    cDatiMancanti.Add("resistenza R2k per chiodatura totale non assegnata (= 0)");

            }

            // The dialog lists each message with a dash and leaves a blank line between entries.
            if (option == 1)
            {
                str += "Dati angolare non completi o errati:\n\n";
                foreach (string line in cDatiMancanti)
                {
                    str += "  - " + line + "\n\n";
                }

                MessageBox.Show(str, "controllo dati angolare", MessageBoxButtons.OK);

            }

            return cDatiMancanti;
        }
        /// <summary>
        /// Only "WHTPLATE440" is handled, and any other type returns the current values unchanged.
        /// A concrete width under 150 or cx_min under 130 gives zeros. Otherwise the values come
        /// from a table keyed on width 200 and up or below, seismic, cracked and cx_min. The later
        /// cx_min≥200 branch overwrites the ≥130 one, so b=250, non-seismic, uncracked, cx_min=210
        /// yields 32.3 for both entries.
        /// </summary>
        public static double[] piastra_HD_calcola_Rk_cls(ref clBloccoPiastre angolare, string tipo, double b_cls, double cx_min, int cracked, int seismic, int iXlam)
        {

            if (tipo == "WHTPLATE440")
            {

                if (b_cls < 150 || cx_min < 130)
                {
                    angolare.angolare_Rk_cls = new double[] { 0, 0 };
                }
                else
                {
                    // The anchor type is set to 1 for the wide case and to 0 below 200. With
                    // seismic or cracked values other than 0 or 1, no branch matches and the
                    // previous resistances are kept.
                    if (b_cls >= 200)
                    {
                        angolare.angolare_ancoraggi_tipo = 1;  //rothoblaas screws --> selezione catalogo tassello Rothoblaas

                        if (seismic == 1 && cx_min >= 130)
                            angolare.angolare_Rk_cls = new double[] { 16, 16 };

                        if (seismic == 1 && cx_min >= 200)
                            angolare.angolare_Rk_cls = new double[] { 22.9, 22.9 };


                        if (seismic == 0 && cracked == 0 && cx_min >= 130)
                            angolare.angolare_Rk_cls = new double[] { 22.6, 22.6 };

                        if (seismic == 0 && cracked == 0 && cx_min >= 200)
                            angolare.angolare_Rk_cls = new double[] { 32.3, 32.3 };


                        if (seismic == 0 && cracked == 1 && cx_min >= 130)
                            angolare.angolare_Rk_cls = new double[] { 16, 16 };

                        if (seismic == 0 && cracked == 1 && cx_min >= 200)
                            angolare.angolare_Rk_cls = new double[] { 22.9, 22.9 };
                    }

                    if (b_cls < 200)
                    {
                        angolare.angolare_ancoraggi_tipo = 0;   //ancoraggio generico
                        if (seismic == 1 && cx_min >= 130)
                            angolare.angolare_Rk_cls = new double[] { 12.9, 12.9 };

                        if (seismic == 1 && cx_min >= 200)
                            angolare.angolare_Rk_cls = new double[] { 18.4, 18.4 };


                        if (seismic == 0 && cracked == 0 && cx_min >= 130)
                            angolare.angolare_Rk_cls = new double[] { 18.2, 18.2 };

                        if (seismic == 0 && cracked == 0 && cx_min >= 200)
                            angolare.angolare_Rk_cls = new double[] { 26, 26 };


                        if (seismic == 0 && cracked == 1 && cx_min >= 130)
                            angolare.angolare_Rk_cls = new double[] { 12.9, 12.9 };

                        if (seismic == 0 && cracked == 1 && cx_min >= 200)
                            angolare.angolare_Rk_cls = new double[] { 18.4, 18.4 };

                    }
                }

            }

            return angolare.angolare_Rk_cls;
        }
        /// <summary>
        /// Only types starting with "WHTPT" are filled. The numeric suffix picks the size, e.g.
        /// "WHTPT820" gives 820, which exceeds 720, so b=145, h=826, s=5 with 5 by 8 holes. Two
        /// hole patterns are appended to the existing list without clearing it, and the two
        /// parameters are added only when missing.
        /// </summary>
        public static void piastra_compila_dati(ref clPiastra piastra, string tipo, int iXlam)
        {
            clForatura forTmp = new clForatura();
            double[] Pin = new double[2];

            if (iXlam != 2) iXlam = 0;

            if (tipo.StartsWith("WHTPT"))
            {

                string t = tipo.Replace("WHTPT", "");
                double b = func_converti_string_to_db(tipo.Replace("WHTPT", ""));

                piastra.descrizione = "WHT PLATE T " + b.ToString();
                piastra.b = 91;
                piastra.h = 594;
                piastra.s = 3;
                piastra.codice = tipo;

                // The size checks run in sequence, so a value above 720 passes through the 600
                // step and ends with the last one.
                if(b>600)
                {
                    piastra.b = 118;
                    piastra.h = 722;
                    piastra.s = 4;
                }

                if (b > 720)
                {
                    piastra.b = 145;
                    piastra.h = 826;
                    piastra.s = 5;
                }
                
                
                piastra.acciaio.classe = 2;
                piastra.acciaio.descrizione = "acciaio al carbonio S355 con zincatura galvanica";
                piastra.produttore = "Rothoblaas";
                piastra.esterna = 0;
                piastra.num_piastre = 1;


                // The upper pattern is built here; file_uguali and scost_fila are set on this
                // pattern only.
                forTmp = new clForatura();
                forTmp.fori_salva = 0;
                forTmp.d = 11;

                forTmp.numero_file_long = 3;
                forTmp.numero_file_trasv = 5;
                if (b > 600)
                {
                    forTmp.numero_file_long = 4;
                    forTmp.numero_file_trasv = 7;
                }
                if (b > 720)
                {
                    forTmp.numero_file_long = 5;
                    forTmp.numero_file_trasv = 8;
                }
                forTmp.file_uguali = 1;
                forTmp.sfalsamento_file = 1;
                forTmp.scost_fila = 5;//sfalsamento fori
                forTmp.numero = 1;
                forTmp.nome = "foratura superiore";

                forTmp.passo_long = 32;
                forTmp.passo_trasv = 25;

                piastra.Forature.Add(forTmp);

                //posiziono la foratura....

                double interasse = piastra.b - (forTmp.numero_file_long - 1) * forTmp.passo_trasv;

                // The rows are centred across the width. For example b=91 with 3 rows at a 25 mm
                // pitch leaves 91-50=41, so the pattern sits 20.5 mm from each side.
                forTmp.dist_lato_trasv = 15;
                forTmp.dist_lato_long = interasse / 2;

                interasse = (forTmp.numero_file_trasv - 1) * forTmp.passo_long;

                // The upper pattern starts so that its last hole lies 15 mm below the top edge.
                // For example h=594 with 5 holes at a 32 mm pitch gives y=594-15-128=451.
                Pin = new double[] { forTmp.dist_lato_long, piastra.h - forTmp.dist_lato_trasv - interasse };

                foratura_calcola_fori(forTmp, 10000, Pin, Math.PI / 2, 0, 0, 0);

                // The lower pattern takes only the diameter, the counts, the stagger and the
                // pitches from the upper one.
                clForatura forTmp2 = new clForatura();
                forTmp2.fori_salva = 0;
                forTmp2.d = forTmp.d;
                forTmp2.numero_file_long = forTmp.numero_file_long;
                forTmp2.numero_file_trasv = forTmp.numero_file_trasv;
                forTmp2.sfalsamento_file = forTmp.sfalsamento_file;
                forTmp2.numero = 2;
                forTmp2.nome = "foratura inferiore";

                forTmp2.passo_long = forTmp.passo_long;
                forTmp2.passo_trasv = forTmp.passo_trasv;

                piastra.Forature.Add(forTmp2);

                interasse = piastra.b - (forTmp2.numero_file_trasv - 1) * forTmp2.passo_long;

                forTmp2.dist_lato_trasv = forTmp.dist_lato_trasv;
                forTmp2.dist_lato_long = forTmp.dist_lato_long;

                // The lower pattern starts 15 mm above the bottom edge, on the same x as the upper
                // one.
                Pin = new double[] { forTmp2.dist_lato_long, forTmp2.dist_lato_trasv };

                foratura_calcola_fori(forTmp2, 10000, Pin, Math.PI / 2, 0, 0, 0);


                //verifico l'esistenza dei parametri per la piastra -->
                clParametro parametro_tmp = func_Find_parametro("connettori", ref piastra.Parametri);
                // The connector parameter is created only when the plate lacks it, with two
                // options and option 0 as the default.
                if (parametro_tmp == null)
                {
                    parametro_tmp = new clParametro();
                    // assegnamento parametri del prodotto
                    parametro_tmp.num = get_num_new_parametro(ref piastra.Parametri);
                    piastra.Parametri.Add(parametro_tmp);

                    parametro_tmp.opzioni = new string[2, 2] { { "0", "HBS PLATE M8x80" }, { "1", "HBS PLATE M8x100" } };
                    parametro_tmp.value = "0";
                    parametro_tmp.tag = "connettori";
                    parametro_tmp.titolo = "tipo dxL";
                    parametro_tmp.descrizione = "Tipo di connettore da utilizzare";
                    parametro_tmp.categoria = "connettori";

                }


                // The connector is always set to the first option here, whatever value the
                // parameter holds, and R1k_timber is reset to 0.
                piastra.connettore = new clConnettore();
                piastra.connettore = connettore_from_descrizione("HBS PLATE M8x80");
                piastra.R1k_timber = 0;

                parametro_tmp = func_Find_parametro("h_max_solaio", ref piastra.Parametri);
                if (parametro_tmp == null)
                {
                    parametro_tmp = new clParametro();
                    parametro_tmp.num = get_num_new_parametro(ref piastra.Parametri);
                    piastra.Parametri.Add(parametro_tmp);


                    parametro_tmp.tag = "h_max_solaio";
                    parametro_tmp.value = "212";
                    // The default maximum floor thickness is 252 mm when the type contains "820"
                    // and 212 mm otherwise. It is only set when the parameter is created.
                    if (tipo.Contains("820")) parametro_tmp.value = "252";

                    parametro_tmp.titolo = "h,max solaio";
                    parametro_tmp.UM = "mm";

                    parametro_tmp.descrizione = "massimo spessore complessivo del solaio ";
                    parametro_tmp.categoria = "limitazioni geometriche";


                }




            }

        }

        /// <summary>
        /// Returns when the plate is null or has no hole pattern. Otherwise it re-centres the first
        /// pattern from its own extents, places it against the top edge, and copies it into a
        /// second pattern near the bottom, adding that pattern when it is missing.
        /// </summary>
        public static void tie_down_calcola_forature(clPiastra hd)
        {
            if (hd == null) return;
            if (hd.Forature.Count == 0) return;

            clForatura forTmp = hd.Forature[0];

            // The pattern is centred across the width, e.g. b=91 with a 50 mm transverse extent
            // puts it 20.5 mm from each side.
            double interasse = 0.5 * (hd.b - forTmp.ingombro_max_trasv());

            forTmp.dist_lato_long = interasse;

            interasse = forTmp.ingombro_max_long();

            // The start point keeps the pattern's far end at dist_lato_trasv from the top edge,
            // and it is stored in Pin as well.
            double[] Pin = new double[] { forTmp.dist_lato_long, hd.h - forTmp.dist_lato_trasv - interasse };
            forTmp.Pin = Pin;

            foratura_calcola_fori(forTmp, 10000, Pin, Math.PI / 2, 0,0,0);

            // After this step at least two patterns exist, so the block below always runs.
            if (hd.Forature.Count < 2) hd.Forature.Add(new clForatura());

            if (hd.Forature.Count > 1)
            {
                clForatura forTmp2 = hd.Forature[1];
                forTmp2.copia_da_foratura(ref forTmp,false,1);

                double dtrasv = forTmp.dist_lato_trasv;
                // The second pattern uses the same x and starts dist_lato_trasv from the bottom
                // edge.
                forTmp2.Pin = new double[] { forTmp.dist_lato_long, dtrasv };

                foratura_calcola_fori(forTmp2, 10000, forTmp2.Pin, Math.PI / 2, 0,0,0);
            }

        }

        /// <summary>
        /// Sets paired concrete and steel characteristic resistances by WHT type and always returns
        /// 1. An unrecognised type leaves both arrays unchanged. A gap above 0 picks the
        /// alternative concrete pair for each type.
        /// </summary>
        public static int WHT_imposta_resistenze(ref clBloccoPiastre angolare, string tipo, int iXlam, double gap, int iwasher)
        {

            clParametro parametro_tmp;

            //impostazione params WHT both
            
            //controllo se c'è la configurazione del params washer_exist (plate+washer of 30mm (WHT 15 and WHT 20))
            parametro_tmp = func_Find_parametro("washer_exist", ref angolare.Parametri);

            // An iwasher outside 0..1 means the value is taken from the "washer_exist" parameter:
            // "1" gives 1, and anything else or a missing parameter gives 0.
            if(iwasher<0 || iwasher>1)
            {
                iwasher = 0;
                if(parametro_tmp != null) { if(parametro_tmp.value=="1") iwasher = 1; }
            }


            if(tipo == "WHT15" || tipo == "WHT20")
            {

                angolare.angolare_Rk_cls = new double[] { 40.3, 56.7 };
                if (gap > 0) angolare.angolare_Rk_cls = new double[] { 44, 61.8 };

                // A washer selects its own concrete pair, e.g. WHT20 with washer and no gap gives
                // 38.3 and 55.7.
                if (iwasher == 1)
                {
                    angolare.angolare_Rk_cls = new double[] { 38.3, 55.7 };
                    if (gap > 0) angolare.angolare_Rk_cls = new double[] { 41.8, 60.7 };
                }
                if (tipo == "WHT15")
                {
                    angolare.angolare_Rk_acciaio = new double[] { 30, 30 };
                    // Steel resistance rises only with total nailing and a washer together, e.g.
                    // WHT20 goes from 40 to 50.
                    if (angolare.angolare_chiodatura_totale == 1 && iwasher == 1)
                    {
                        angolare.angolare_Rk_acciaio = new double[] { 40, 40 };
                    }
                }

                if (tipo == "WHT20")
                {
                    angolare.angolare_Rk_acciaio = new double[] { 40, 40 };
                    if (angolare.angolare_chiodatura_totale == 1 && iwasher == 1)
                    {
                        angolare.angolare_Rk_acciaio = new double[] { 50, 50 };
                    }
                }

            }

            // WHT30 and WHT40 set the washer_exist parameter to "1" when it exists, whatever
            // iwasher was on entry.
            if (tipo == "WHT30" || tipo == "WHT40")
            {

                angolare.angolare_Rk_cls = new double[] { 64.6, 103.4 };
                if (gap > 0) angolare.angolare_Rk_cls = new double[] { 70.4, 112.7 };
                if (parametro_tmp!=null) parametro_tmp.value = "1";
                iwasher = 1;

                if (tipo == "WHT30")
                {
                    angolare.angolare_Rk_acciaio = new double[] { 70, 70 };
                }
                if (tipo == "WHT40")
                {
                    angolare.angolare_Rk_acciaio = new double[] { 90, 90 };
                }


            }


            // WHT55 takes fixed concrete values, with the larger pair when gap is above 0, and
            // steel 120 for both entries.
            if (tipo == "WHT55")
            {

                angolare.angolare_Rk_cls = new double[] { 64.6, 70.4 };
                if (gap > 0) angolare.angolare_Rk_cls = new double[] { 103.3, 112.6 };

                angolare.angolare_Rk_acciaio = new double[] { 120, 120 };

            }

            return 1;
        }



    }
}
