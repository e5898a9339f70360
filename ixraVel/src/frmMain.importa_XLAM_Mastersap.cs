/*
 * Imports X-Lam walls from the XML export of a Mastersap project into the form's platform-frame
 * structure, rebuilding storeys, 3D nodes, grid lines (fili), walls with their segments and
 * openings, a wall-type archive, load combinations and combined forces per wall segment. The
 * method first checks the Auth level and asks whether to re-read the data. It then asks whether to
 * clear and reinitialize the existing structure. If NODI3D or PIANI is missing, it lays
 * PARETI_XLAM walls side by side on one storey; otherwise it builds each wall from node
 * coordinates, setto geometry and verification forces. The storey, node and wall stages each reset
 * the structure and return false on failure. Unless action is "sollecitazioni", it writes the
 * annotated XML back and redraws the 3D view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;

using System.Data.OleDb;
using System.Web;
using System.Text;
using System.Xml;
using System.Drawing.Printing;
using System.Drawing.Imaging;


namespace ixraVel
{
    public partial class frmMain : Form
    {

        /// <summary>
        /// Returns true after a full import, or right after the opening prompts when action is
        /// "sollecitazioni", since that action skips the whole reading block. Returns false when
        /// the Auth check fails, the user cancels a prompt, the XML root is missing, the simplified
        /// path finds no PARETI_XLAM, or a storey, node or wall stage throws. Any action text other
        /// than "sollecitazioni" runs the full import.
        /// </summary>
        private Boolean importa_substruttura_XLAM_Mastersap(string action)
        {
            string msg, errore;

            // The test lets through Auth values 1, 2, 3 and anything greater than 3. Any other
            // value shows the prompt and ends the import with false, whatever the user answers.
            if (Auth != 1 && Auth != 2 && Auth != 3 && Auth <= 3)
            {
                msg = "Attenzione! la funzione di caricamento dati da un progetto Mastersap è attiva solo nelle versioni full ";
                msg += " o nelle versioni di test demo. \n Vuoi eseguire il login per attivare la versione full o demo test?";
                DialogResult dr5 = MessageBox.Show(msg, "warning", MessageBoxButtons.YesNo);
                if (dr5 == DialogResult.Yes)
                {
                    // The login form opens modelessly with its CommunicateEvent wired to
                    // ComminicateFrm, and the method returns false straight after, so this call
                    // does not continue the import.
                    frmLogin f1 = new frmLogin();
                    f1.CommunicateEvent += new frmLogin.Communicate(this.ComminicateFrm);
                    f1.Show();
                }
                return false;
            }

            // Stays true only when both NODI3D and PIANI are present in the root. When false, the
            // import takes the simplified single-storey layout built from PARETI_XLAM alone, and
            // the dialog choice for base moments comes into play.
            bool fl_ok = true;

            String pathfile;
            // The same path is saved back at the end of a full import, and the rebuilt
            // verification document is then written to fileXML_DatiImportXLAM.
            pathfile = fileXML_DatiImportXLAM;
            String numero, tipo;
            int num, num_letti;
            int i;
            double spess;
            // pareti
            double px, py, dz, s, sc, sx, h, h1, d, amp;
            double altezza;
            double[] pA, pB, p0;
            int num_setti;
            int azi;
            clFilo filo_in = new clFilo();
            clFilo filo_fin = new clFilo();
            clMaterialeLegno mat;
            clParete_PlatformFrame parete_PF = null;
            clParete_PlatformFrame parete_PF_tipo = null;
            clPiano piano = null;
            String file;
            XmlDocument doc = new XmlDocument();
            XmlNode radice = null;
            XmlNode pareti_c = null;
            XmlNode impalcati;

            imposta_menu_importa_Xlam();

            imposta_opt_disegna3D_struttura(true, true);

            errore = "";

            if (!File.Exists(pathfile))
            {
                errore = "Attenzione! non è stato caricato il file dei dati del progetto Mastersap";
            }
            else
            {
                // Load throws on a malformed file, and nothing in this method catches that
                // exception, so it leaves the method.
                doc.Load(pathfile);
                if (doc.ChildNodes.Count < 1 && errore == "")
                {
                    errore = "Attenzione! Non sono stati letti i dati di input del progetto Mastersap. ";
                }
                else
                {
                    // The last top-level child is used as the root, so a leading XML declaration
                    // or comment is passed over when present.
                    radice = doc.ChildNodes[doc.ChildNodes.Count - 1];
                    string stato2 = "";
                    string stato1 = "";
                    XmlNode arch_mat = radice.SelectSingleNode("ARCHIVIO_MATERIALI");
                    impalcati = radice.SelectSingleNode("IMPALCATI");
                    XmlNode nodi3D = radice.SelectSingleNode("NODI3D");
                    XmlNode pareti = radice.SelectSingleNode("PARETI_XLAM");
                    pareti_c = radice.SelectSingleNode("VERIFICHE_PARETI_XLAM");
                    XmlNode condizioni_carico = radice.SelectSingleNode("CONDIZIONI_CARICO");
                    XmlNode combinazioni = radice.SelectSingleNode("COMBINAZIONI_CALCOLO");
                    // Only a missing PARETI_XLAM is reported to the user here; a missing NODI3D or
                    // PIANI just clears fl_ok and switches the later path. The stato2 text is
                    // never filled, so the message lists only what stato1 collected.
                    if (pareti == null)
                    {
                        stato1 += " - pareti\n";
                    }
                    if (nodi3D == null)
                    {
                        fl_ok = false;
                    }
                    if (radice.SelectSingleNode("PIANI") == null)
                    {
                        fl_ok = false;
                    }
                    if (stato1 != "")
                    {
                        errore = "Nelle stampe del progetto Mastersap non sono stati trovati i seguenti dati :\n" + stato1 + stato2;
                        errore += "\n\n Non è possibile importare la sottostruttura X-Lam, verificare i dati presenti nelle stampe e riprovare.";
                        RTB_verifica.Text = "Dati stampe mancanti :\n\n" + stato1;
                        MessageBox.Show(errore, "import X-Lam", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                }
            }


            // This method sets stampe_import_tipo to 6 at the end of a full import, so a first
            // import, or any error found above, shows this question. Choosing OK continues even
            // when the file was missing. In that case radice stays null, and the reading block
            // later returns false.
            if (Progetto.stampe_import_tipo != 6 || errore != "")
            {
                msg = "Per importare le pareti X-Lam da un progetto Mastersap";
                msg += " occorre prima effettuare la lettura dei dati del progetto.\n";

                // With no earlier error the generic text becomes the message; otherwise the
                // earlier error is shown and the question is appended to it.
                if (errore == "")
                {
                    errore = msg;
                }
                errore += "\n Vuoi procedere con la lettura dei dati dalle stampe del progetto Mastersap?";
                DialogResult dr5 = MessageBox.Show(errore, "import dati Mastersap", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (dr5 == DialogResult.Cancel)
                {
                    return false;
                }

            }

            errore = "";
            // Defaults to "all", which reinitializes the structure below. It becomes "pareti" only
            // when the user answers No and the existing structure already has tipo 2, so answering
            // No on any other tipo still reinitializes everything.
            string flg_import = "all";
            if (struttura_platformframe == null)
            {
                struttura_platformframe = new clStruttura_platform_frame();
            }
            // Runs only when walls already exist and the action is not "sollecitazioni". With an
            // empty wall list the prompt is skipped, no lists are cleared here, and flg_import
            // stays "all".
            if (struttura_platformframe.Pareti.Count > 0 && action != "sollecitazioni")
            {
                errore = "Attenzione! Tutte le pareti già presenti nel progetto verranno eliminate. ";
                errore += "Vuoi proseguire con l'import delle pareti X-Lam dal progetto Mastersap?";

                errore = "Attenzione! Le pareti già presenti verranno eliminate e saranno rigenerate con la lettura dei dati.\n\n";
                errore += "Vuoi inzializzare la struttura (tutti gli archivi, i dati di progetto e le pareti tipo verranno reimpostati con i dati di default)?\n\n";
                errore += "NO = importa solo la geometria delle pareti\n";
                errore += "SI = inizializza tutta la struttura, gli archivi e i dati del progetto\n";
                errore += "CANCELLA = annulla la procedura \n";
                DialogResult dr_axis = MessageBox.Show(errore, "warning", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                if (dr_axis == DialogResult.Cancel)
                {
                    return false;
                }

                // After these two lines parete_PF_glob is null.
                parete_PF_glob = new clParete_PlatformFrame();
                parete_PF_glob = null;

                // Walls, grid lines, load combinations and 3D nodes are emptied before the Yes or
                // No answer is applied, so both answers lose the current walls. Storeys and the
                // wall-type archive are not cleared at this point.
                struttura_platformframe.Pareti.Clear();
                struttura_platformframe.Fili.Clear();
                struttura_platformframe.Combinazioni_Carico.Clear();
                struttura_platformframe.Nodi3D.Clear();


                clear_VD1();
                clear_VD2();
                imposta_RTB("", "wb", true);
                if (dr_axis == DialogResult.Yes)
                {
                    flg_import = "all";
                }

                if (dr_axis == DialogResult.No)
                {
                    if (struttura_platformframe.tipo == 2)
                    {
                        flg_import = "pareti";
                    }
                }
            }


            bool err = true;
            // Full reinitialization never runs for "sollecitazioni", and it is skipped when
            // flg_import is "pareti", which keeps the current storeys and archive.
            if (flg_import == "all" && action != "sollecitazioni")
            {
                struttura_platformframe.tipo = 2;
                // Service class is forced to 1 when it falls outside 1 to 3, so 0 or 4 both become
                // 1, before inizializza receives the project by reference.
                if (Progetto.ParametriCalcolo.classe_servizio <= 0 || Progetto.ParametriCalcolo.classe_servizio > 3)
                {
                    Progetto.ParametriCalcolo.classe_servizio = 1;
                }

                struttura_platformframe.inizializza(ref Progetto);
                // The wall-type archive restarts empty, so every X-Lam wall type met later in this
                // run is created fresh rather than matched against older entries.
                struttura_platformframe.archivio_pareti = new List<clParete_PlatformFrame>();
            }


            // Pareti_PF is replaced with a new empty list for every action, including
            // "sollecitazioni".
            Pareti_PF = new List<clParete_PlatformFrame>();
            if (action != "sollecitazioni")
            {
                if (action != "sollecitazioni")
                {
                    List<clParete_PlatformFrame> pareti2 = new List<clParete_PlatformFrame>();
                    // Walls are copied into a new list keeping every non-null wall whose tipo is
                    // not X-Lam. Earlier X-Lam walls are dropped, so a re-import replaces them
                    // without touching other wall kinds.
                    foreach (clParete_PlatformFrame par in struttura_platformframe.Pareti)
                    {
                        if (par != null && par.tipo != clParete_PlatformFrame.ptipo_Xlam)
                        {
                            pareti2.Add(par);
                        }

                    }
                    struttura_platformframe.Pareti = new List<clParete_PlatformFrame>();
                    foreach (clParete_PlatformFrame par in pareti2)
                    {
                        struttura_platformframe.Pareti.Add(par);
                    }

                }



                // The root is null here when the file was missing or had no child nodes and the
                // user still chose OK at the question above.
                if (radice == null)
                {
                    return false;
                }
                pareti_c = radice.SelectSingleNode("VERIFICHE_PARETI_XLAM");
                // Holds 0, 1 or 2 from the dialog below. It is read only by the simplified path,
                // where fl_ok is false, when base moments are taken from the
                // sollecitazioni_combinate entries.
                int carica_My_numerico = 0;
                errore = "Ai fini della verifica a ribaltamento della parete è possibile considerare il momento My alla base della parete come riportato nel tabulato alla sezione 0 ";
                errore += " o considerando il taglio in testa alla parete (My = V,testa * h,parete - taglio in testa * altezza della parete).\n\n";
                errore += "Scegli l'opzione :\n\n- SI : valore massimo tra i due \n\n- NO : M = V,testa * h, parete\n\n - ANNULLA : sollecitazione M = My al piede da tabulato";
                //SI metodo considera il max tra i 2 valori 
                //NO : considera My = V,testa * altezza,parete - taglio in testa * altezza della parete
                //annulla per leggere dai tabulati M = My al piede 
                DialogResult drM3;
                drM3 = MessageBox.Show(errore, "Import sollecitazioni M", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (drM3 == DialogResult.Yes)
                {
                    carica_My_numerico = 2;
                }
                if (drM3 == DialogResult.No)
                {
                    carica_My_numerico = 1;
                }


                // Simplified path: no node or storey data, so each PARETI_XLAM wall is placed from
                // its own width and height on a single generated storey.
                if (!fl_ok)//leggo solo pareti XLam
                {
                    XmlNode pareti = radice.SelectSingleNode("PARETI_XLAM");
                    if (pareti == null)
                    {
                        errore = "Non sono presenti pareti XLam nei dati importati dai tabulati MasterSap";

                        MessageBox.Show(errore, "import pareti X-Lam da progetto MasterSAP", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        return false;
                    }
                    double ypar = 0;
                    double dY = 1000;

                    // The generated storey starts with h_campagna and h_interpiano both 3000, so
                    // the floor level h_campagna - h_interpiano used for Pin[2] is 0. Both heights
                    // are replaced after the loop by the lowest wall height.
                    piano = new clPiano();
                    piano.h_campagna = 3000;
                    piano.h_interpiano = 3000;
                    piano.numero = 1;
                    struttura_platformframe.Piani.Add(piano);
                    foreach (XmlNode nodo in pareti.SelectNodes("parete"))
                    {
                        // Walls without b or h are skipped, and so are walls whose b or h parses
                        // to zero or less.
                        if (nodo.Attributes.GetNamedItem("b") != null && nodo.Attributes.GetNamedItem("h") != null)
                        {
                            parete_PF = new clParete_PlatformFrame();
                            parete_PF.tipo = clParete_PlatformFrame.ptipo_Xlam;
                            parete_PF.inizializza_default(clParete_PlatformFrame.ptipo_Xlam);
                            parete_PF.trave = new clTrave();
                            parete_PF.b = clFunctionsGen.func_converti_string_to_db(nodo.Attributes.GetNamedItem("b").Value);
                            if (parete_PF.b <= 0)
                            {
                                continue;
                            }
                            parete_PF.h = clFunctionsGen.func_converti_string_to_db(nodo.Attributes.GetNamedItem("h").Value);
                            if (parete_PF.h <= 0)
                            {
                                continue;
                            }
                            parete_PF.piano = piano.numero;

                            // Without a numero attribute the next free number comes from
                            // get_numero_parete_new. The chosen number also labels the wall's beam
                            // through CDS_asta2D_num.
                            if (nodo.Attributes.GetNamedItem("numero") == null)
                            {
                                parete_PF.numero = struttura_platformframe.get_numero_parete_new("");
                            }
                            else
                            {
                                parete_PF.numero = clFunctionsGen.func_converti_string_to_int(nodo.Attributes.GetNamedItem("numero").Value);
                            }
                            parete_PF.trave.CDS_asta2D_num = parete_PF.numero.ToString();

                            // Thickness starts from the default panel's spessore() and is replaced
                            // by spess_tot when present. The layer count starts from the default
                            // strati count and is replaced by nstrati, with any value below 1
                            // raised to 1.
                            spess = parete_PF.XLam.spessore();

                            if (nodo.Attributes.GetNamedItem("spess_tot") != null)
                            {
                                file = nodo.Attributes.GetNamedItem("spess_tot").Value;
                                spess = clFunctionsGen.func_converti_string_to_db(file);
                            }
                            num_setti = parete_PF.XLam.strati.Count;
                            if (nodo.Attributes.GetNamedItem("nstrati") != null)
                            {
                                file = nodo.Attributes.GetNamedItem("nstrati").Value;
                                num_setti = clFunctionsGen.func_converti_string_to_int(file);
                            }
                            if (num_setti <= 1)
                            {
                                num_setti = 1;
                            }
                            // Every layer gets the same thickness rounded to 0.1. For example,
                            // spess_tot 100 with nstrati 3 gives three layers of 33.3 each,
                            // totalling 99.9, and with nstrati 5 gives five layers of 20.0.
                            sc = Math.Round(spess / num_setti, 1);
                            if (num_setti > 0)
                            {
                                parete_PF.XLam.strati = new List<double>();
                                for (int set = 0; set < num_setti; set++)
                                {
                                    parete_PF.XLam.strati.Add(sc);
                                }
                            }


                            // Wood class and panel description are copied as plain strings; they
                            // take part in the type matching below.
                            if (nodo.Attributes.GetNamedItem("legno_classe") != null)
                            {
                                parete_PF.XLam.legno_classe = nodo.Attributes.GetNamedItem("legno_classe").Value;
                            }
                            if (nodo.Attributes.GetNamedItem("descrizione_pannello") != null)
                            {
                                parete_PF.XLam.descrizione = nodo.Attributes.GetNamedItem("descrizione_pannello").Value;
                            }

                            clFilo filo_in_p = new clFilo();
                            filo_in_p.numero = struttura_platformframe.get_numero_filo_new();
                            filo_in_p.x = 0;
                            filo_in_p.y = ypar;
                            struttura_platformframe.Fili.Add(filo_in_p);
                            clFilo filo_fin_p = new clFilo();
                            filo_fin_p.numero = struttura_platformframe.get_numero_filo_new();
                            filo_fin_p.x = parete_PF.b;
                            filo_fin_p.y = ypar;
                            ypar += dY;
                            struttura_platformframe.Fili.Add(filo_fin_p);

                            parete_PF.filo_in = filo_in_p;
                            parete_PF.filo_fin = filo_fin_p;


                            // func_geometria_da_fili runs only after both fili are assigned.
                            // Pin[2] is then set to the storey floor level plus the wall's first
                            // lower offset, which is 0 plus that offset for the generated storey.
                            parete_PF.func_geometria_da_fili();
                            parete_PF.Pin[2] = piano.h_campagna - piano.h_interpiano + parete_PF.scostamenti_z_inf[0];


                            // Segment and under-window lists start empty in this path, since no
                            // setto geometry is read here.
                            parete_PF.XLam.ListTratti = new List<double[]>();
                            parete_PF.XLam.ListTratti_sottofinestre = new List<double[]>();

                            struttura_platformframe.Pareti.Add(parete_PF);

                            parete_PF_tipo = null;
                            // When exactly one wall has been added and the archive holds one
                            // entry, that entry is reused without comparison. Otherwise an archive
                            // type matches only when descrizione, spessore(), layer count, each
                            // layer thickness and sez_num all agree, and the first match wins.
                            if (struttura_platformframe.Pareti.Count == 1 && struttura_platformframe.archivio_pareti.Count == 1)
                            {
                                parete_PF_tipo = struttura_platformframe.archivio_pareti[0];
                            }
                            else
                            {
                                foreach (clParete_PlatformFrame parete_PF_tipo2 in struttura_platformframe.archivio_pareti)
                                {
                                    i = clFunctionsGen.xlam_controlla_dati(ref parete_PF_tipo2.XLam);
                                    if (parete_PF_tipo2.XLam.descrizione != parete_PF.XLam.descrizione)
                                    {
                                        continue;
                                    }
                                    if (parete_PF_tipo2.XLam.spessore() != parete_PF.XLam.spessore())
                                    {
                                        continue;
                                    }
                                    if (parete_PF_tipo2.XLam.strati.Count != parete_PF.XLam.strati.Count)
                                    {
                                        continue;
                                    }
                                    // sx works as a flag: it becomes 1.0 at the first layer whose
                                    // thickness differs, which rejects this archive type.
                                    sx = 0;
                                    for (i = 0; i < parete_PF_tipo2.XLam.strati.Count; i++)
                                    {
                                        if (parete_PF_tipo2.XLam.strati[i] != parete_PF.XLam.strati[i])
                                        {
                                            sx = 1.0;
                                            break;
                                        }
                                    }
                                    if (sx > 0)
                                    {
                                        continue;
                                    }
                                    if (parete_PF_tipo2.XLam.sez_num != parete_PF.XLam.sez_num)
                                    {
                                        continue;
                                    }
                                    parete_PF_tipo = parete_PF_tipo2;
                                    break;
                                }
                            }
                            if (parete_PF_tipo != null)
                            {
                                parete_PF.num_archivio_std = parete_PF_tipo.numero;
                            }
                            // When nothing matches, a new "std" type is built from the wall and
                            // appended to the archive. It is numbered by get_numero_paretePF_new
                            // over the updated archive, and its geometry is checked against VD1.
                            if (parete_PF_tipo == null)
                            {
                                parete_PF_tipo = new clParete_PlatformFrame();
                                parete_PF_tipo.tipo = clParete_PlatformFrame.ptipo_Xlam;
                                parete_PF_tipo.inizializza_default(clParete_PlatformFrame.ptipo_Xlam);
                                parete_PF_tipo.tag = "std";
                                parete_PF_tipo.XLam.sez_num = parete_PF.XLam.sez_num;
                                parete_PF_tipo.XLam.copia_da_parete(ref parete_PF, false);
                                struttura_platformframe.archivio_pareti.Add(parete_PF_tipo);
                                parete_PF_tipo.numero = clFunctionsGen.get_numero_paretePF_new(ref struttura_platformframe.archivio_pareti);
                                parete_PF.num_archivio_std = parete_PF_tipo.numero;

                                verifica_geometria_parete_PF(parete_PF_tipo, ref VD1, true);

                            }

                            // Matched and new types alike get copia_da_parete from the current
                            // wall, so with several walls sharing one type the last one copied is
                            // what the type holds. The wall then records the type number in
                            // num_archivio_std.
                            if (parete_PF_tipo != null)
                            {
                                parete_PF_tipo.XLam.copia_da_parete(ref parete_PF, false);
                            }
                            parete_PF.num_archivio_std = parete_PF_tipo.numero;

                            //imposta le sollecitazioni //
                            try
                            {
                                // A failure while reading forces is reported with the wall's
                                // number. The wall stays in Pareti with the forces read so far,
                                // and the loop moves on to the next wall.
                                foreach (XmlNode sollecitazione in nodo.SelectNodes("sollecitazioni_combinate/sollecitazione"))
                                {
                                    numero = "";
                                    if (sollecitazione.Attributes.GetNamedItem("sez") != null)
                                    {
                                        numero = sollecitazione.Attributes.GetNamedItem("sez").Value;
                                    }
                                    // Section "1" entries are never stored directly. They are read
                                    // only below, as the head values paired with a section "0"
                                    // entry of the same numero.
                                    if (numero == "1")
                                    {
                                        continue;
                                    }

                                    clSollecitazione sollecit_PL = new clSollecitazione();
                                    sollecit_PL.xml_read(sollecitazione);
                                    // Only section "0" entries are added to the wall. For other
                                    // sections the moment adjustment below still runs, but the
                                    // object is not kept.
                                    if (numero == "0")
                                    {
                                        parete_PF.Sollecitazioni_combinate.Add(sollecit_PL);
                                    }
                                    if (carica_My_numerico == 0)
                                    {
                                        continue;
                                    }

                                    // The head entry is found by XPath: a sollecitazione with sez
                                    // 1 and the same numero as the base entry just read. A missing
                                    // head entry leaves M[0] as read.
                                    XmlNode sollX_2 = nodo.SelectSingleNode("sollecitazioni_combinate/sollecitazione[@sez='1' and @numero='" + sollecit_PL.numero.ToString() + "']");
                                    if (sollX_2 == null)
                                    {
                                        continue;
                                    }

                                    clSollecitazione sollecit_PL2 = new clSollecitazione();
                                    sollecit_PL2.xml_read(sollX_2);
                                    // Head shear V[0] times wall height h, divided by 1000. With V
                                    // 12 and h 3000 this gives My_vert 36. Option 1 always
                                    // replaces M[0]. Option 2 replaces it only when |My_vert| is
                                    // larger, so an M[0] of -40 stays against 36, while -20
                                    // becomes 36.
                                    double My_vert = sollecit_PL2.V[0] * parete_PF.h / 1000.0;
                                    if (carica_My_numerico == 1)
                                    {
                                        sollecit_PL.M[0] = My_vert;
                                    }
                                    if (carica_My_numerico == 2)
                                    {
                                        if (Math.Abs(My_vert) > Math.Abs(sollecit_PL.M[0]))
                                        {
                                            sollecit_PL.M[0] = My_vert;
                                        }
                                    }

                                }
                            }
                            catch (Exception err4)
                            {
                                MessageBox.Show("Impossibile caricare correttamente le sollecitazioni della parete " + parete_PF.numero.ToString() + ":\n\n" + err4.Message, "import sollecitazioni", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }

                    //imposta altezza e cordolo minimi 
                    h = 0;
                    if (struttura_platformframe.Pareti.Count > 0)
                    {
                        // h starts at the first wall's height and drops to the lowest height among
                        // all walls; it stays 0 when no wall was read. Walls of 2700 and 3000 give
                        // 2700.
                        h = struttura_platformframe.Pareti[0].h;
                    }
                    foreach (clParete_PlatformFrame par1 in struttura_platformframe.Pareti)
                    {
                        h = Math.Min(h, par1.h);
                    }

                    // All three storey heights equal the lowest wall height, which keeps the floor
                    // level at 0. Each wall's two upper offsets become its height minus that
                    // value, so the 3000 wall in the example gets 300 at both ends and the 2700
                    // wall gets 0.
                    piano.h_campagna = h;
                    piano.h_fond = h;
                    piano.h_interpiano = h;
                    foreach (clParete_PlatformFrame par1 in struttura_platformframe.Pareti)
                    {
                        par1.scostamenti_z_sup[0] = par1.h - piano.h_interpiano;
                        par1.scostamenti_z_sup[1] = par1.h - piano.h_interpiano;
                    }



                }
                else
                {
                    // 1.0) carico piani
                    try
                    {
                        // Storey quotas use the unit named by UM, defaulting to m. dz scales them
                        // to millimetres (m 1000, cm 10, mm 1), so a quota of 3.2 in m becomes
                        // 3200. A missing IMPALCATI section throws here and fails the storey
                        // stage.
                        impalcati = radice.SelectSingleNode("IMPALCATI");
                        tipo = "m";
                        if (impalcati.Attributes.GetNamedItem("UM") != null)
                        {
                            tipo = impalcati.Attributes.GetNamedItem("UM").Value.ToLower();
                        }
                        dz = 1000;
                        if (tipo == "mm")
                        {
                            dz = 1;
                        }
                        if (tipo == "cm")
                        {
                            dz = 10;
                        }

                        // Entries with quota 0 or below, or numero 0, are skipped. An entry
                        // missing numero or quota throws on .Value and aborts the whole storey
                        // stage.
                        foreach (XmlNode nodo in impalcati.SelectNodes("impalcato"))
                        {
                            num = clFunctionsGen.func_converti_string_to_int(nodo.Attributes.GetNamedItem("numero").Value);
                            h = clFunctionsGen.func_converti_string_to_db(nodo.Attributes.GetNamedItem("quota").Value);
                            if (h <= 0)
                            {
                                continue;
                            }
                            if (num == 0)
                            {
                                continue;
                            }
                            // An existing storey with the same number is updated in place;
                            // otherwise a new one is created. Contains guards the add, so each
                            // storey object enters the list only once.
                            piano = clFunctionsGen.func_Find_piano("", num, ref struttura_platformframe.Piani);
                            if (piano == null)
                            {
                                piano = new clPiano();
                            }
                            piano.numero = num;
                            piano.h_campagna = h * dz;
                            piano.h_fond = h * dz;
                            // Only rigido "no", in any case, sets sismico to 0. Any other value,
                            // or a missing attribute, leaves the storey's existing setting.
                            if (nodo.Attributes.GetNamedItem("rigido") != null)
                            {
                                file = nodo.Attributes.GetNamedItem("rigido").Value.ToLower();
                                {
                                    if (file == "no")
                                    {
                                        piano.sismico = 0;
                                    }
                                }
                            }


                            if (!struttura_platformframe.Piani.Contains(piano))
                            {
                                struttura_platformframe.Piani.Add(piano);
                            }
                        }
                        // Storeys are sorted before calcola_h_interpiani runs on them. err turns
                        // false only when the whole storey block completes without throwing.
                        clFunctionsGen.piani_ordina(ref struttura_platformframe.Piani, false);
                        struttura_platformframe.calcola_h_interpiani();
                        err = false;
                    }
                    catch (Exception err4)
                    {
                        MessageBox.Show("Impossibile importare correttamente i dati dei piani:\n" + err4.Message);
                    }
                    // A failed storey stage discards the whole structure, replacing it with a new
                    // empty one, and ends the import with false.
                    if (err)
                    {
                        struttura_platformframe = new clStruttura_platform_frame();
                        return false;
                    }

                    // Each X-Lam material becomes a string[8]: 0 numero, 1 classe, 2 tipo, 3
                    // descrizione, 4 first-layer direction, 5 matched wood class, 6 and 7 pieces
                    // of the description, with 7 replaced by the layer count when layers are
                    // listed. Unset slots stay null.
                    List<string[]> arch_legno_xlam = new List<string[]>();
                    try
                    {
                        foreach (XmlNode archivio_materiali in radice.SelectNodes("ARCHIVIO_MATERIALI"))
                        {
                            foreach (XmlNode materiale in archivio_materiali.SelectNodes("materiale"))
                            {
                                if (materiale.Attributes.GetNamedItem("tipo") != null)
                                {
                                    // Only materials whose tipo is "xlam" in any case, and which
                                    // have numero, classe and descrizione, are kept.
                                    if (materiale.Attributes.GetNamedItem("tipo").Value.ToLower() == "xlam")
                                    {
                                        mat = new clMaterialeLegno();
                                        if (materiale.Attributes.GetNamedItem("numero") != null && materiale.Attributes.GetNamedItem("classe") != null && materiale.Attributes.GetNamedItem("descrizione") != null)
                                        {
                                            var data = new string[8];
                                            data[0] = materiale.Attributes.GetNamedItem("numero").Value.Trim();
                                            data[1] = materiale.Attributes.GetNamedItem("classe").Value.Trim();
                                            data[2] = materiale.Attributes.GetNamedItem("tipo").Value.Trim();
                                            data[3] = materiale.Attributes.GetNamedItem("descrizione").Value.Trim();
                                            var strato = materiale.SelectSingleNode("strato");
                                            if (strato != null)
                                            {
                                                if (strato.Attributes.GetNamedItem("dir") != null)
                                                {
                                                    // The first strato's dir loses its degree sign, so
                                                    // "90°" becomes "90", the exact value tested later
                                                    // for primo_strato_verticale.
                                                    file = strato.Attributes.GetNamedItem("dir").Value.Replace("°", "");
                                                    data[4] = file;
                                                }
                                                if (strato.Attributes.GetNamedItem("nome") != null)
                                                {
                                                    // The first layer's nome is upper-cased and stripped
                                                    // of underscores and "XLAM", then compared with
                                                    // ArchivioMaterialeLegno classes ignoring case and
                                                    // spaces. "xlam_AB1" becomes "AB1" and matches a
                                                    // class "AB 1". Without a match data[5] stays null.
                                                    file = strato.Attributes.GetNamedItem("nome").Value.ToUpper().Replace("_", "").Replace("XLAM", "");
                                                    foreach (clMaterialeLegno mat2 in ArchivioMaterialeLegno)
                                                    {
                                                        if (mat2 != null && mat2.classe.ToLower().Replace(" ", "") == file.ToLower().Replace(" ", ""))
                                                        {
                                                            data[5] = mat2.classe;
                                                            break;
                                                        }
                                                    }

                                                }
                                            }
                                            // The description is lower-cased, stripped of "xlam"
                                            // and split on every 's'. "XLAM 120s3" becomes
                                            // "120s3", which puts "120" in data[7] and "3" in
                                            // data[6]. When the material has strato children,
                                            // data[7] is replaced by their count.
                                            file = materiale.Attributes.GetNamedItem("descrizione").Value.Trim().ToLower();
                                            file = file.Replace("xlam", "").Trim();
                                            var data2 = file.Split('s');
                                            data[7] = data2[0];
                                            if (data2.Length > 1)
                                            {
                                                data[6] = data2[1];
                                            }
                                            num = materiale.SelectNodes("strato").Count;
                                            if (num > 0)
                                            {
                                                data[7] = num.ToString();
                                            }
                                            arch_legno_xlam.Add(data);
                                        }

                                    }
                                }
                            }
                        }
                    }
                    catch (Exception err4)
                    {
                        // A failure in the material stage only shows a message. err is not
                        // changed, and the import continues with whatever materials were
                        // collected.
                        MessageBox.Show("Impossibile importare correttamente i dati dell'archivio materiali XLam:\n" + err4.Message);
                    }

                    err = true;
                    try
                    {
                        // Node coordinates use the NODI3D unit with the same factors as the
                        // storeys, defaulting to m. The existing node list is cleared first, so
                        // only this section's nodes remain.
                        impalcati = radice.SelectSingleNode("NODI3D");
                        tipo = "m";
                        if (impalcati.Attributes.GetNamedItem("UM") != null)
                        {
                            tipo = impalcati.Attributes.GetNamedItem("UM").Value.ToLower();
                        }
                        dz = 1000;
                        if (tipo == "mm")
                        {
                            dz = 1;
                        }
                        if (tipo == "cm")
                        {
                            dz = 10;
                        }
                        struttura_platformframe.Nodi3D.Clear();

                        foreach (XmlNode nodo in impalcati.SelectNodes("nodo"))
                        {
                            // Nodes missing numero, X, Y or Z are skipped. A node with z above 0
                            // is tied to a storey only when exactly one storey exists; with
                            // several storeys piano_num keeps its default.
                            if (nodo.Attributes.GetNamedItem("numero") != null && nodo.Attributes.GetNamedItem("X") != null && nodo.Attributes.GetNamedItem("Y") != null && nodo.Attributes.GetNamedItem("Z") != null)
                            {
                                num = clFunctionsGen.func_converti_string_to_int(nodo.Attributes.GetNamedItem("numero").Value);
                                px = dz * clFunctionsGen.func_converti_string_to_db(nodo.Attributes.GetNamedItem("X").Value);
                                py = dz * clFunctionsGen.func_converti_string_to_db(nodo.Attributes.GetNamedItem("Y").Value);
                                h = dz * clFunctionsGen.func_converti_string_to_db(nodo.Attributes.GetNamedItem("Z").Value);

                                clNodo3D nodo_3d = new clNodo3D();
                                nodo_3d.numero = num;
                                nodo_3d.x = px;
                                nodo_3d.y = py;
                                nodo_3d.z = h;
                                if (h > 0)
                                {
                                    if (struttura_platformframe.Piani.Count == 1)
                                    {
                                        nodo_3d.piano_num = struttura_platformframe.Piani[0].numero;
                                    }
                                }
                                struttura_platformframe.Nodi3D.Add(nodo_3d);

                            }
                        }
                        err = false;
                    }
                    catch (Exception err4)
                    {
                        MessageBox.Show("Impossibile importare correttamente i dati dei nodi 3D:\n" + err4.Message);
                    }
                    if (err)
                    {
                        struttura_platformframe = new clStruttura_platform_frame();
                        return false;
                    }

                    // 1.2) carico fili pareti
                    err = true;
                    try
                    {
                        // Unlike the storey and node sections, PARETI defaults to cm (dz 10), and
                        // its UM comparison is case-sensitive, so "M" keeps dz at 10. A missing
                        // PARETI section throws here and fails the wall stage.
                        dz = 10;
                        tipo = "cm";
                        if (radice.SelectSingleNode("PARETI").Attributes.GetNamedItem("UM") != null)
                        {
                            tipo = radice.SelectSingleNode("PARETI").Attributes.GetNamedItem("UM").Value;
                        }

                        if (tipo == "m")
                        {
                            dz = 1000;
                        }
                        if (tipo == "mm")
                        {
                            dz = 1;
                        }

                        //carico i fili partendo dalla punti dei nodi

                        foreach (XmlNode nodo in radice.SelectNodes("PARETI/parete"))
                        {
                            // Only walls with xlam "1" and a nodi attribute are imported. nodi is
                            // a '-'-separated list of node numbers, and its first entry is taken
                            // as the bottom start corner.
                            if (nodo.Attributes.GetNamedItem("xlam") == null || nodo.Attributes.GetNamedItem("xlam").Value != "1")
                            {
                                continue;
                            }
                            if (nodo.Attributes.GetNamedItem("nodi") == null)
                            {
                                continue;
                            }

                            parete_PF = new clParete_PlatformFrame();
                            parete_PF.tipo = clParete_PlatformFrame.ptipo_Xlam;
                            parete_PF.inizializza_default(clParete_PlatformFrame.ptipo_Xlam);
                            parete_PF.trave = new clTrave();
                            // Numbering follows the simplified path: the numero attribute when
                            // present, otherwise the next free wall number.
                            if (nodo.Attributes.GetNamedItem("numero") == null)
                            {
                                parete_PF.numero = struttura_platformframe.get_numero_parete_new("");
                            }
                            else
                            {
                                parete_PF.numero = clFunctionsGen.func_converti_string_to_int(nodo.Attributes.GetNamedItem("numero").Value);
                            }
                            parete_PF.trave.CDS_asta2D_num = parete_PF.numero.ToString();

                            file = nodo.Attributes.GetNamedItem("nodi").Value;
                            var nodi = file.Split('-');
                            num = clFunctionsGen.func_converti_string_to_int(nodi[0]);
                            // A first node that is not found in Nodi3D skips the wall.
                            clNodo3D nodoFil_0 = clFunctionsGen.func_Find_nodo3D(num, 0, 0, "", ref struttura_platformframe.Nodi3D);
                            if (nodoFil_0 == null)
                            {
                                continue;
                            }
                            clPiano piano_c = null;
                            parete_PF.piano = 0;
                            // The wall's storey is the first one, in sorted list order, whose
                            // h_campagna is above the base node's z. With storeys at 3000 and
                            // 6000, a node at z 3000 falls in the 6000 storey. When no storey
                            // qualifies, the wall is skipped.
                            foreach (clPiano piano_a in struttura_platformframe.Piani)
                            {
                                if (piano_a.h_campagna <= nodoFil_0.z)
                                {
                                    continue;
                                }
                                parete_PF.piano = piano_a.numero;
                                piano_c = piano_a;
                                break;
                            }
                            if (parete_PF.piano == 0 || piano_c == null)
                            {
                                continue;
                            }
                            clNodo3D nodoFil_1 = null;
                            azi = 0;
                            // The end corner is the last node after the first that exists and lies
                            // no higher than the base node. For nodi "1-2-3-4", with 2 and 3 at
                            // base level and 4 above, node 3 is chosen. When none qualifies, the
                            // wall is skipped.
                            for (int ni = 1; ni < nodi.Length; ni++)
                            {
                                int numNodo2 = clFunctionsGen.func_converti_string_to_int(nodi[ni]);
                                clNodo3D nodo2 = clFunctionsGen.func_Find_nodo3D(numNodo2, 0, 0, "", ref struttura_platformframe.Nodi3D);
                                if (nodo2 == null)
                                {
                                    continue;
                                }

                                if (nodo2.z > nodoFil_0.z)
                                {
                                    continue;
                                }
                                nodoFil_1 = clFunctionsGen.func_Find_nodo3D(numNodo2, 0, 0, "", ref struttura_platformframe.Nodi3D);
                                azi = ni;
                            }
                            if (nodoFil_1 == null)
                            {
                                continue;
                            }
                            filo_in = null;
                            filo_fin = null;
                            pA = new double[] { nodoFil_0.x, nodoFil_0.y };
                            pB = new double[] { nodoFil_1.x, nodoFil_1.y };
                            // An existing grid line within plan distance 10 of a corner is reused,
                            // so walls meeting at a corner share one filo. Each corner without a
                            // match gets a new filo numbered by get_numero_filo_new and added to
                            // Fili.
                            foreach (clFilo filo in struttura_platformframe.Fili)
                            {
                                if (filo_in == null)
                                {
                                    p0 = new double[] { filo.x, filo.y };
                                    d = clFunctionsGen.geomDistance(p0, pA);
                                    if (d < 10)
                                    {
                                        filo_in = filo;
                                    }
                                }
                                if (filo_fin == null)
                                {
                                    p0 = new double[] { filo.x, filo.y };
                                    d = clFunctionsGen.geomDistance(p0, pB);
                                    if (d < 10)
                                    {
                                        filo_fin = filo;
                                    }
                                }

                                if (filo_in != null && filo_fin != null)
                                {
                                    break;
                                }
                            }
                            if (filo_in == null)
                            {
                                filo_in = new clFilo();
                                filo_in.numero = struttura_platformframe.get_numero_filo_new();
                                filo_in.x = nodoFil_0.x;
                                filo_in.y = nodoFil_0.y;
                                struttura_platformframe.Fili.Add(filo_in);
                            }
                            if (filo_fin == null)
                            {
                                filo_fin = new clFilo();
                                filo_fin.numero = struttura_platformframe.get_numero_filo_new();
                                filo_fin.x = nodoFil_1.x;
                                filo_fin.y = nodoFil_1.y;
                                struttura_platformframe.Fili.Add(filo_fin);
                            }
                            parete_PF.filo_fin = filo_fin;
                            parete_PF.filo_in = filo_in;
                            // Width b is the plan distance between the two corners: corners at
                            // (0,0) and (3000,4000) give 5000.
                            parete_PF.b = clFunctionsGen.geomDistance(pA, pB);
                            int numNodo_Top0 = -1;
                            int numNodo_Top1 = -1;

                            // Setting azi to -1 makes the scan start at index 0, so every listed
                            // node is checked when looking for the top corners.
                            azi = -1;
                            for (int ni = (azi + 1); ni < nodi.Length; ni++)
                            {
                                int numNodoi = clFunctionsGen.func_converti_string_to_int(nodi[ni]);
                                clNodo3D nodoI = clFunctionsGen.func_Find_nodo3D(numNodoi, 0, 0, "", ref struttura_platformframe.Nodi3D);
                                if (nodoI != null)
                                {
                                    // A top corner is a node at a different z whose plan position
                                    // lies within |dx|+|dy| below 1 of a base corner. Top0 keeps
                                    // the first such node found above the start corner; Top1 keeps
                                    // the last one found above the end corner.
                                    if (nodoI.z != nodoFil_0.z)
                                    {
                                        if (Math.Abs(nodoFil_0.x - nodoI.x) + Math.Abs(nodoFil_0.y - nodoI.y) < 1 && numNodo_Top0 < 0)
                                        {
                                            numNodo_Top0 = numNodoi;
                                        }
                                        if (Math.Abs(nodoFil_1.x - nodoI.x) + Math.Abs(nodoFil_1.y - nodoI.y) < 1)
                                        {
                                            numNodo_Top1 = numNodoi;
                                        }
                                    }
                                }
                            }
                            // The product is positive when both numbers have the same sign. Each
                            // upper offset is the top node's z minus the storey's h_campagna, so z
                            // 3200 in a storey at 3000 gives 200.
                            if (numNodo_Top1 * numNodo_Top0 > 0)
                            {
                                clNodo3D nodoTop0 = clFunctionsGen.func_Find_nodo3D(numNodo_Top0, 0, 0, "", ref struttura_platformframe.Nodi3D);
                                clNodo3D nodoTop1 = clFunctionsGen.func_Find_nodo3D(numNodo_Top1, 0, 0, "", ref struttura_platformframe.Nodi3D);
                                if (nodoTop0 != null)
                                {
                                    parete_PF.scostamenti_z_sup[0] = nodoTop0.z - piano_c.h_campagna;
                                }
                                if (nodoTop1 != null)
                                {
                                    parete_PF.scostamenti_z_sup[1] = nodoTop1.z - piano_c.h_campagna;
                                }

                                // This branch looks up the nodes numbered one below Top0 and one
                                // above Top1. It maps them, with the two top nodes, to points of
                                // (horizontal distance from the plan origin, z) that are passed to
                                // geomInters.
                                if (nodoTop0 != null && nodoTop1 != null && numNodo_Top0 > 0 && numNodo_Top1 < (nodi.Length - 1))
                                {
                                    clNodo3D nodoTop0_p = clFunctionsGen.func_Find_nodo3D(numNodo_Top0 - 1, 0, 0, "", ref struttura_platformframe.Nodi3D);
                                    clNodo3D nodoTop1_s = clFunctionsGen.func_Find_nodo3D(numNodo_Top1 + 1, 0, 0, "", ref struttura_platformframe.Nodi3D);
                                    if (nodoTop0_p != null && nodoTop1_s != null)
                                    {
                                        d = Math.Sqrt(nodoTop0.x * nodoTop0.x + nodoTop0.y * nodoTop0.y);
                                        var P = new double[] { d, nodoTop0.z };
                                        d = Math.Sqrt(nodoTop0_p.x * nodoTop0_p.x + nodoTop0_p.y * nodoTop0_p.y);
                                        var Pp = new double[] { d, nodoTop0_p.z };
                                        d = Math.Sqrt(nodoTop1.x * nodoTop1.x + nodoTop1.y * nodoTop1.y);
                                        var Pd = new double[] { d, nodoTop1.z };
                                        d = Math.Sqrt(nodoTop1_s.x * nodoTop1_s.x + nodoTop1_s.y * nodoTop1_s.y);
                                        var Ps = new double[] { d, nodoTop1_s.z };
                                        var geom = clFunctionsGen.geomInters(0, Pp, P, Pd, Ps);
                                    }
                                }
                            }
                            // h is the storey floor level, h_campagna - h_interpiano. A base node
                            // off that level sets both lower offsets to the gap, so a floor at
                            // 3000 and a node at z 3100 give 100.
                            h = piano_c.h_campagna - piano_c.h_interpiano;
                            if (nodoFil_0.z != h)
                            {
                                parete_PF.scostamenti_z_inf[0] = nodoFil_0.z - h;
                                parete_PF.scostamenti_z_inf[1] = nodoFil_0.z - h;
                            }

                            // The upper-offset term is multiplied by 0, so the height is
                            // h_interpiano minus the lower offset. In the example above that is
                            // 3000 - 100 = 2900. The floor ring beam is switched off.
                            parete_PF.h = piano_c.h_interpiano + 0 * parete_PF.scostamenti_z_sup[0] - parete_PF.scostamenti_z_inf[0];
                            parete_PF.cordolo_solaio.esiste = 0;

                            numero = "";
                            // The materiale number becomes sez_num. In this path it is both the
                            // key into the material archive and the only criterion for matching
                            // wall types.
                            if (nodo.Attributes.GetNamedItem("materiale") != null)
                            {
                                numero = nodo.Attributes.GetNamedItem("materiale").Value;
                            }
                            parete_PF.XLam.sez_num = numero;

                            num_setti = parete_PF.XLam.strati.Count;
                            // The first archive entry whose numero equals the material number sets
                            // legno_classe and marks the first layer vertical unless dir is "90".
                            // It sets the layer count from data[7] only when that parses above 1.
                            foreach (string[] data in arch_legno_xlam)
                            {
                                if (data[0] == numero.Trim())
                                {
                                    parete_PF.XLam.legno_classe = data[5];
                                    parete_PF.XLam.primo_strato_verticale = 1;
                                    if (data[4] == "90")
                                    {
                                        parete_PF.XLam.primo_strato_verticale = 0;
                                    }
                                    num = clFunctionsGen.func_converti_string_to_int(data[7]);
                                    if (num <= 1)
                                    {
                                        break;
                                    }
                                    num_setti = num;
                                    break;
                                }
                            }
                            // spessore is in the PARETI unit and is scaled by dz. Without it the
                            // default thickness stays. Layers are then made equal and rounded to
                            // 0.1, as in the simplified path.
                            spess = parete_PF.XLam.spessore();
                            if (nodo.Attributes.GetNamedItem("spessore") != null)
                            {
                                file = nodo.Attributes.GetNamedItem("spessore").Value;
                                spess = dz * clFunctionsGen.func_converti_string_to_db(file);
                            }


                            sc = Math.Round(spess / num_setti, 1);
                            if (num_setti > 0)
                            {
                                parete_PF.XLam.strati = new List<double>();
                                for (int set = 0; set < num_setti; set++)
                                {
                                    parete_PF.XLam.strati.Add(sc);
                                }
                            }

                            // Pin[2] becomes floor level plus lower offset, which equals the base
                            // node's z: 3100 in the earlier example.
                            parete_PF.func_geometria_da_fili();
                            parete_PF.Pin[2] = piano_c.h_campagna - piano_c.h_interpiano + parete_PF.scostamenti_z_inf[0];

                            parete_PF.XLam.ListTratti = new List<double[]>();
                            parete_PF.XLam.ListTratti_sottofinestre = new List<double[]>();


                            // numero is reset here and then carries the last setto number read;
                            // the default full-width segment below uses it.
                            numero = "";
                            // Setto geometry comes from VERIFICHE_PARETI_XLAM. The matching PARETI
                            // wall's geometria_setti, pareteX, only supplies L90 when the
                            // verification value is 0, and it receives the xprog, tipo and origine
                            // annotations.
                            if (pareti_c != null)
                            {
                                XmlNode pareteX = null;
                                XmlNode nodo2 = radice.SelectSingleNode("PARETI/parete[@numero='" + parete_PF.numero.ToString() + "']");
                                if (nodo2 != null)
                                {
                                    pareteX = nodo2.SelectSingleNode("geometria_setti");
                                }
                                nodo2 = pareti_c.SelectSingleNode("parete[@numero='" + parete_PF.numero.ToString() + "']");
                                if (nodo2 != null)
                                {
                                    impalcati = nodo2.SelectSingleNode("geometria_setti");
                                    if (impalcati != null)
                                    {


                                        // geometria_setti has its own unit, defaulting to cm. The
                                        // comparison is case-sensitive, as for PARETI.
                                        dz = 10;
                                        if (impalcati.Attributes.GetNamedItem("UM") != null)
                                        {
                                            file = impalcati.Attributes.GetNamedItem("UM").Value;
                                            if (file == "m")
                                            {
                                                dz = 1000;
                                            }
                                            if (file == "mm")
                                            {
                                                dz = 1.0;
                                            }
                                        }
                                        px = 0;
                                        // p0 is the wall's start point in plan after
                                        // func_geometria_da_fili. px tracks the largest start
                                        // abscissa met so far along the wall.
                                        p0 = new double[] { parete_PF.Pin[0], parete_PF.Pin[1] };

                                        foreach (XmlNode setto in impalcati.SelectNodes("setto"))
                                        {
                                            // Each setto needs numero, origine, L and L90. origine
                                            // must hold at least three comma-separated values, x,
                                            // y and z, and each of them is scaled by dz.
                                            if (setto.Attributes.GetNamedItem("numero") != null && setto.Attributes.GetNamedItem("origine") != null && setto.Attributes.GetNamedItem("L") != null && setto.Attributes.GetNamedItem("L90") != null)
                                            {

                                                file = setto.Attributes.GetNamedItem("numero").Value;
                                                numero = file;
                                                file = setto.Attributes.GetNamedItem("origine").Value;
                                                var coord = file.Split(',');
                                                if (coord.Length >= 3)
                                                {
                                                    tipo = "";
                                                    h1 = dz * clFunctionsGen.func_converti_string_to_db(coord[2]);
                                                    amp = dz * clFunctionsGen.func_converti_string_to_db(setto.Attributes.GetNamedItem("L").Value);
                                                    // A setto of zero width is skipped before any of its
                                                    // data is used.
                                                    if (amp == 0)
                                                    {
                                                        continue;
                                                    }
                                                    altezza = dz * clFunctionsGen.func_converti_string_to_db(setto.Attributes.GetNamedItem("L90").Value);
                                                    // A zero L90 in the verification data falls back to
                                                    // the L90 of the setto with the same numero under
                                                    // the PARETI wall, when that wall has
                                                    // geometria_setti.
                                                    if (altezza == 0 && pareteX != null)
                                                    {
                                                        nodo2 = pareteX.SelectSingleNode("setto[@numero='" + numero + "']");
                                                        if (nodo2 != null)
                                                        {
                                                            if (nodo2.Attributes.GetNamedItem("L90") != null)
                                                            {
                                                                altezza = dz * clFunctionsGen.func_converti_string_to_db(nodo2.Attributes.GetNamedItem("L90").Value);
                                                            }
                                                        }
                                                    }
                                                    pB = new double[] { dz * clFunctionsGen.func_converti_string_to_db(coord[0]), dz * clFunctionsGen.func_converti_string_to_db(coord[1]) };
                                                    // The formula treats origine as the setto's centre:
                                                    // start abscissa d is its plan distance from p0
                                                    // minus half of L. An origin 1500 from the wall
                                                    // start with L 1000 gives d 1000, spanning 1000 to
                                                    // 2000. A d between -20 and 0 snaps to 0; lower
                                                    // values skip the setto.
                                                    d = clFunctionsGen.geomDistance(pB, p0) - amp / 2;
                                                    if (d < 0 && d > -20)
                                                    {
                                                        d = 0;
                                                    }
                                                    if (d < 0)
                                                    {
                                                        continue;
                                                    }
                                                    // px is raised before the width check, so a setto
                                                    // later skipped for running past b still raises px.
                                                    px = Math.Max(px, d);

                                                    parete_PF.h_x(d);
                                                    parete_PF.h_x(d + amp);
                                                    // A setto that ends past b is skipped: on a 5000
                                                    // wall, d 4500 with L 1000 ends at 5500.
                                                    if (d + amp > parete_PF.b)
                                                    {
                                                        continue;
                                                    }

                                                    // Classification: a setto at the wall's base level
                                                    // that starts before an earlier one (d < px) is
                                                    // logged as an under-window piece "SF". One whose
                                                    // origin is above the base is "AT". Either case
                                                    // feeds an opening, and every other setto becomes a
                                                    // full segment.
                                                    if (h1 == parete_PF.Pin[2] && d < px)
                                                    {
                                                        parete_PF.XLam.ListTratti_sottofinestre.Add(new double[] { d, amp, 0, 0, 0, clFunctionsGen.func_converti_string_to_db(numero) });
                                                        tipo = "SF";
                                                    }
                                                    if (h1 > parete_PF.Pin[2])
                                                    {
                                                        tipo = "AT";
                                                    }
                                                    if (h1 > parete_PF.Pin[2] || d < px)
                                                    {
                                                        clApertura apertura_x = null;
                                                        int z = -1;
                                                        // An opening whose x lies within 20 of d is reused,
                                                        // so an "SF" piece and the "AT" piece above it at
                                                        // the same abscissa build one opening. Otherwise a
                                                        // new numbered opening with y and h at 0 is
                                                        // appended.
                                                        for (int i0 = 0; i0 < parete_PF.Aperture.Count; i0++)
                                                        {
                                                            if (Math.Abs(parete_PF.Aperture[i0].x - d) < 20)
                                                            {
                                                                z = i0;
                                                                break;
                                                            }
                                                        }
                                                        if (z >= 0)
                                                        {
                                                            apertura_x = parete_PF.Aperture[z];
                                                        }
                                                        if (apertura_x == null)
                                                        {
                                                            apertura_x = new clApertura();
                                                            apertura_x.nome = "";
                                                            apertura_x.numero = parete_PF.get_numero_apertura_new();
                                                            parete_PF.Aperture.Add(apertura_x);
                                                            apertura_x.y = 0;
                                                            apertura_x.h = 0;
                                                        }
                                                        apertura_x.x = d;
                                                        apertura_x.b = amp;
                                                        // A setto within 20 of the base sets the sill y to
                                                        // its L90, lowers an already set h by that sill, and
                                                        // names the opening after the setto. A higher setto
                                                        // sets h to its origin z minus sill minus Pin[2].
                                                        // For sill 900 and origin 2100 over base 0, either
                                                        // order gives h 1200: AT first sets h 2100, then SF
                                                        // lowers it.
                                                        if (Math.Abs(h1 - parete_PF.Pin[2]) < 20)
                                                        {
                                                            apertura_x.y = altezza;
                                                            if (apertura_x.h > apertura_x.y)
                                                            {
                                                                apertura_x.h -= apertura_x.y;
                                                            }
                                                            apertura_x.nome = numero;
                                                        }
                                                        else
                                                        {
                                                            apertura_x.h = (h1 - apertura_x.y - parete_PF.Pin[2]);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Full segments store [start, end, ...], while
                                                        // under-window pieces store [start, width, ...].
                                                        // Slot 5 holds the setto number in both, and it is
                                                        // used later to fetch that setto's forces.
                                                        parete_PF.XLam.ListTratti.Add(new double[] { d, d + amp, 0, 0, 0, clFunctionsGen.func_converti_string_to_db(numero) });
                                                    }


                                                    ((XmlElement)setto).SetAttribute("xprog", Math.Round(d, 0).ToString());
                                                    ((XmlElement)setto).SetAttribute("tipo", tipo);

                                                    // The xprog and tipo set on the setto just above,
                                                    // and those set on pareteX here, go into the loaded
                                                    // document, which is saved at the end. pareteX's
                                                    // attributes are overwritten for each setto, so the
                                                    // last one processed remains.
                                                    if (pareteX != null)
                                                    {
                                                        ((XmlElement)pareteX).SetAttribute("xprog", Math.Round(d, 0).ToString());
                                                        ((XmlElement)pareteX).SetAttribute("tipo", tipo);
                                                        if (setto.Attributes.GetNamedItem("origine") != null)
                                                        {
                                                            ((XmlElement)pareteX).SetAttribute("origine", setto.Attributes.GetNamedItem("origine").Value);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // A wall with no full segment gets one spanning 0 to b, tagged with
                            // numero, the last setto number read when there was one.
                            if (parete_PF.XLam.ListTratti.Count == 0)
                            {
                                parete_PF.XLam.ListTratti.Add(new double[] { 0, parete_PF.b, 0, 0, 0, clFunctionsGen.func_converti_string_to_db(numero) });
                            }

                            struttura_platformframe.Pareti.Add(parete_PF);
                            //gestire pareti tipo 
                            parete_PF_tipo = null;
                            // In this path an archive type matches on sez_num alone, so all walls
                            // made of one material share a single type.
                            foreach (clParete_PlatformFrame parete_PF_tipo2 in struttura_platformframe.archivio_pareti)
                            {
                                i = clFunctionsGen.xlam_controlla_dati(ref parete_PF_tipo2.XLam);
                                if (parete_PF_tipo2.XLam.sez_num != parete_PF.XLam.sez_num)
                                {
                                    continue;
                                }

                                parete_PF_tipo = parete_PF_tipo2;
                                break;
                            }
                            // A new "std" type is created exactly as in the simplified path: built
                            // from the wall, appended, numbered over the updated archive and
                            // checked against VD1.
                            if (parete_PF_tipo == null)
                            {
                                parete_PF_tipo = new clParete_PlatformFrame();
                                parete_PF_tipo.tipo = clParete_PlatformFrame.ptipo_Xlam;
                                parete_PF_tipo.inizializza_default(clParete_PlatformFrame.ptipo_Xlam);
                                parete_PF_tipo.tag = "std";
                                parete_PF_tipo.XLam.sez_num = parete_PF.XLam.sez_num;
                                parete_PF_tipo.XLam.copia_da_parete(ref parete_PF, false);
                                struttura_platformframe.archivio_pareti.Add(parete_PF_tipo);
                                parete_PF_tipo.numero = clFunctionsGen.get_numero_paretePF_new(ref struttura_platformframe.archivio_pareti);

                                verifica_geometria_parete_PF(parete_PF_tipo, ref VD1, true);

                            }
                            if (parete_PF_tipo != null)
                            {
                                parete_PF_tipo.XLam.copia_da_parete(ref parete_PF, false);
                            }
                            parete_PF.num_archivio_std = parete_PF_tipo.numero;

                        }
                        // err turns false only after every PARETI wall has been processed without
                        // an exception.
                        err = false;
                    }
                    catch (Exception err4)
                    {
                        MessageBox.Show("Impossibile importare correttamente i dati delle pareti Xlam :\n" + err4.Message);
                    }
                    // A failed wall stage discards the structure, including storeys and nodes
                    // already read, and ends the import.
                    if (err)
                    {
                        struttura_platformframe = new clStruttura_platform_frame();
                        return false;
                    }

                    // When no wall produced a type, a default "std" type numbered 1 is added. This
                    // keeps the archive non-empty before parete_std takes its first entry.
                    if (struttura_platformframe.archivio_pareti.Count == 0)
                    {
                        parete_PF_tipo = new clParete_PlatformFrame();
                        parete_PF_tipo.tipo = clParete_PlatformFrame.ptipo_Xlam;
                        parete_PF_tipo.inizializza_default(clParete_PlatformFrame.ptipo_Xlam);
                        parete_PF_tipo.tag = "std";
                        parete_PF_tipo.numero = 1;
                        struttura_platformframe.archivio_pareti.Add(parete_PF_tipo);
                    }

                    struttura_platformframe.parete_std = new clParete_PlatformFrame();
                    struttura_platformframe.parete_std = struttura_platformframe.archivio_pareti[0];

                    // Combinations are rebuilt from scratch. Entries missing any of durata, nome,
                    // sisma or index are skipped.
                    struttura_platformframe.Combinazioni_Carico = new List<clCombinazioneCarico>();
                    try
                    {
                        foreach (XmlNode combinazione in radice.SelectNodes("COMBINAZIONI_CALCOLO/combinazione"))
                        {
                            if (combinazione.Attributes.GetNamedItem("durata") == null)
                            {
                                continue;
                            }
                            if (combinazione.Attributes.GetNamedItem("nome") == null)
                            {
                                continue;
                            }
                            if (combinazione.Attributes.GetNamedItem("sisma") == null)
                            {
                                continue;
                            }
                            if (combinazione.Attributes.GetNamedItem("index") == null)
                            {
                                continue;
                            }
                            clCombinazioneCarico combX = new clCombinazioneCarico();
                            // numero is index plus 1, so index 0 gives combination 1, described as
                            // "comb. 1 " followed by the name. sisma gives tipo, and durata gives
                            // the minimum load duration through carico_durata_get_from_str.
                            combX.numero = 1 + clFunctionsGen.func_converti_string_to_int(combinazione.Attributes.GetNamedItem("index").Value);
                            combX.descrizione = "comb. " + combX.numero.ToString() + " " + combinazione.Attributes.GetNamedItem("nome").Value;
                            file = combinazione.Attributes.GetNamedItem("sisma").Value;
                            combX.tipo = clFunctionsGen.func_converti_string_to_int(file);
                            combX.idurata_car_min = clFunctionsGen.carico_durata_get_from_str(combinazione.Attributes.GetNamedItem("durata").Value);


                            struttura_platformframe.Combinazioni_Carico.Add(combX);
                        }
                    }
                    catch (Exception err4)
                    {
                        MessageBox.Show("Impossibile importare correttamente le combinazioni di calcolo:\n" + err4.Message);
                    }
                    // err still holds the wall stage's result here, because the combination loop
                    // does not set it.
                    if (err)
                    {
                        struttura_platformframe = new clStruttura_platform_frame();
                        return false;
                    }

                    if (pareti_c != null)
                    {
                        // Counts the sollecitazione entries in each block. The first non-empty
                        // block sets the reference, any block with a different count adds a
                        // warning (only the first one is shown), and num_letti ends at the largest
                        // count.
                        num_letti = 0;
                        List<string> err_lista = new List<string>();
                        foreach (XmlNode parete_sollecitazioni_legno in pareti_c.SelectNodes("parete/sollecitazioni_combinate"))
                        {

                            num = parete_sollecitazioni_legno.SelectNodes("sollecitazione").Count;
                            if (num_letti == 0)
                            {
                                num_letti = num;
                            }
                            if (num_letti != num)
                            {
                                err_lista.Add("Attenzione! Le pareti hanno tutte lo stesso numero di sollecitazioni combinate");
                            }
                            if (num > num_letti)
                            {
                                num_letti = num;
                            }
                        }
                        if (err_lista.Count > 0)
                        {
                            MessageBox.Show(err_lista[0], "sollecitazioni combinate", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        // Scale factor for every force value below: kN gives 1, daN or kg give
                        // 0.01, t gives 10, and any other or missing unit keeps 0.001. A Tx of 250
                        // with UM "daN" becomes 2.5. Only the first wall's block unit is read.
                        s = 0.001;
                        impalcati = pareti_c.SelectSingleNode("parete/sollecitazioni_combinate");
                        if (impalcati != null)
                        {
                            if (impalcati.Attributes.GetNamedItem("UM") != null)
                            {
                                file = impalcati.Attributes.GetNamedItem("UM").Value.ToLower();
                                if (file == "kn")
                                {
                                    s = 1.0;
                                }
                                if (file == "dan" || file == "kg")
                                {
                                    s = 0.01;
                                }
                                if (file == "t")
                                {
                                    s = 10.0;
                                }
                            }
                        }

                        // Forces are attached per wall. For each full segment c, the
                        // sollecitazioni_combinate block whose setto equals the segment's setto
                        // number supplies one value per combination, stored at index c. Walls
                        // without a verification entry keep no forces.
                        foreach (clParete_PlatformFrame pareteX in struttura_platformframe.Pareti)
                        {
                            XmlNode pareteX2 = pareti_c.SelectSingleNode("parete[@numero='" + pareteX.numero.ToString() + "']");
                            if (pareteX2 == null)
                            {
                                continue;
                            }
                            num = pareteX.XLam.ListTratti.Count;
                            if (num == 0)
                            {
                                continue;
                            }
                            for (int c = 0; c < num; c++)
                            {
                                // Segments whose setto number is 0 or below, and setti without
                                // their own block, contribute no forces.
                                int settoX = (int)pareteX.XLam.ListTratti[c][5];
                                if (settoX <= 0)
                                {
                                    continue;
                                }

                                XmlNode parete_sollecitazioni_legno = pareteX2.SelectSingleNode("sollecitazioni_combinate[@setto='" + settoX.ToString() + "']");
                                if (parete_sollecitazioni_legno == null)
                                {
                                    continue;
                                }
                                foreach (XmlNode sollX in parete_sollecitazioni_legno.SelectNodes("sollecitazione"))
                                {
                                    if (sollX.Attributes.GetNamedItem("comb") == null)
                                    {
                                        continue;
                                    }

                                    file = sollX.Attributes.GetNamedItem("comb").Value;
                                    // A combination not yet on the wall creates a new force object
                                    // numbered after the existing ones, tagged with the
                                    // combination name and sized by inizializza(num), one slot per
                                    // full segment.
                                    clSollecitazione sollX_2 = clFunctionsGen.func_find_sollecitazione("tag-" + file, 0, ref pareteX.Sollecitazioni_combinate);
                                    if (sollX_2 == null)
                                    {
                                        sollX_2 = new clSollecitazione();
                                        sollX_2.numero = pareteX.Sollecitazioni_combinate.Count + 1;
                                        pareteX.Sollecitazioni_combinate.Add(sollX_2);
                                        sollX_2.tag = file;
                                        sollX_2.descrizione = file;
                                        sollX_2.inizializza(num);
                                        sollX_2.idurata_carico_min = 0;
                                        sollX_2.tipo = 0;
                                        clCombinazioneCarico combC1 = null;
                                        // The matching load combination is found by tag or by its
                                        // number as text. With none found, a name containing "("
                                        // or "-" gets tipo 2 and minimum duration 4; otherwise
                                        // tipo and duration stay 0.
                                        foreach (clCombinazioneCarico combC in struttura_platformframe.Combinazioni_Carico)
                                        {
                                            if (combC.tag == file || combC.numero.ToString() == file)
                                            {
                                                combC1 = combC; break;

                                            }
                                        }
                                        if (combC1 == null)
                                        {
                                            if (file.Contains("(") || file.Contains("-"))
                                            {
                                                sollX_2.tipo = 2;
                                                sollX_2.idurata_carico_min = 4;
                                            }

                                        }
                                        else
                                        {
                                            // Combination tipo 2 maps to force tipo 1 and tipo 1
                                            // maps to 2; any other value is copied unchanged,
                                            // along with the minimum duration.
                                            sollX_2.tipo = combC1.tipo;
                                            if (combC1.tipo == 2)
                                            {
                                                sollX_2.tipo = 1;
                                            }
                                            if (combC1.tipo == 1)
                                            {
                                                sollX_2.tipo = 2;
                                            }
                                            sollX_2.idurata_carico_min = combC1.idurata_car_min;
                                        }
                                    }
                                    // Each force attribute is parsed with
                                    // func_converti_stringE_to_db and scaled by s. N, My, Tx and
                                    // Ty go to N, M, V and Vort at slot c, and a missing attribute
                                    // leaves that slot as initialized.
                                    if (sollX.Attributes.GetNamedItem("N") != null)
                                    {
                                        px = s * clFunctionsGen.func_converti_stringE_to_db(sollX.Attributes.GetNamedItem("N").Value);
                                        sollX_2.N[c] = px;
                                    }
                                    if (sollX.Attributes.GetNamedItem("My") != null)
                                    {
                                        px = s * clFunctionsGen.func_converti_stringE_to_db(sollX.Attributes.GetNamedItem("My").Value);
                                        sollX_2.M[c] = px;
                                    }
                                    if (sollX.Attributes.GetNamedItem("Tx") != null)
                                    {
                                        px = s * clFunctionsGen.func_converti_stringE_to_db(sollX.Attributes.GetNamedItem("Tx").Value);
                                        sollX_2.V[c] = px;
                                    }
                                    if (sollX.Attributes.GetNamedItem("Ty") != null)
                                    {
                                        px = s * clFunctionsGen.func_converti_stringE_to_db(sollX.Attributes.GetNamedItem("Ty").Value);
                                        sollX_2.Vort[c] = px;
                                    }
                                }
                            }
                            // Under-window pieces repeat the same reading into
                            // Sollecitazioni_combinate_aperture_sbalzi, with num now their count.
                            // Their force objects are sized and indexed separately from the full
                            // segments.
                            num = pareteX.XLam.ListTratti_sottofinestre.Count;
                            if (num == 0)
                            {
                                continue;
                            }
                            for (int c = 0; c < num; c++)
                            {
                                int settoX = (int)pareteX.XLam.ListTratti_sottofinestre[c][5];
                                if (settoX <= 0)
                                {
                                    continue;
                                }

                                XmlNode parete_sollecitazioni_legno = pareteX2.SelectSingleNode("sollecitazioni_combinate[@setto='" + settoX.ToString() + "']");
                                if (parete_sollecitazioni_legno == null)
                                {
                                    continue;
                                }
                                foreach (XmlNode sollX in parete_sollecitazioni_legno.SelectNodes("sollecitazione"))
                                {
                                    if (sollX.Attributes.GetNamedItem("comb") == null)
                                    {
                                        continue;
                                    }


                                    file = sollX.Attributes.GetNamedItem("comb").Value;
                                    // The lookup and creation work as for full segments, but
                                    // against the under-window list, so the same combination name
                                    // can exist once in each list.
                                    clSollecitazione sollX_2 = clFunctionsGen.func_find_sollecitazione("tag-" + file, 0, ref pareteX.Sollecitazioni_combinate_aperture_sbalzi);
                                    if (sollX_2 == null)
                                    {
                                        sollX_2 = new clSollecitazione();
                                        sollX_2.numero = pareteX.Sollecitazioni_combinate_aperture_sbalzi.Count + 1;
                                        pareteX.Sollecitazioni_combinate_aperture_sbalzi.Add(sollX_2);
                                        sollX_2.tag = file;
                                        sollX_2.descrizione = file;
                                        sollX_2.inizializza(num);
                                        sollX_2.idurata_carico_min = 0;
                                        sollX_2.tipo = 0;
                                        clCombinazioneCarico combC1 = null;
                                        foreach (clCombinazioneCarico combC in struttura_platformframe.Combinazioni_Carico)
                                        {
                                            if (combC.tag == file || combC.numero.ToString() == file)
                                            {
                                                combC1 = combC; break;

                                            }
                                        }
                                        if (combC1 == null)
                                        {
                                            if (file.Contains("(") || file.Contains("-"))
                                            {
                                                sollX_2.tipo = 2;
                                                sollX_2.idurata_carico_min = 4;
                                            }

                                        }
                                        else
                                        {
                                            sollX_2.tipo = combC1.tipo;
                                            if (combC1.tipo == 2)
                                            {
                                                sollX_2.tipo = 1;
                                            }
                                            if (combC1.tipo == 1)
                                            {
                                                sollX_2.tipo = 2;
                                            }
                                            sollX_2.idurata_carico_min = combC1.idurata_car_min;
                                        }
                                    }
                                    if (sollX.Attributes.GetNamedItem("N") != null)
                                    {
                                        px = s * clFunctionsGen.func_converti_stringE_to_db(sollX.Attributes.GetNamedItem("N").Value);
                                        sollX_2.N[c] = px;
                                    }
                                    if (sollX.Attributes.GetNamedItem("My") != null)
                                    {
                                        px = s * clFunctionsGen.func_converti_stringE_to_db(sollX.Attributes.GetNamedItem("My").Value);
                                        sollX_2.M[c] = px;
                                    }
                                    if (sollX.Attributes.GetNamedItem("Tx") != null)
                                    {
                                        px = s * clFunctionsGen.func_converti_stringE_to_db(sollX.Attributes.GetNamedItem("Tx").Value);
                                        sollX_2.V[c] = px;
                                    }
                                    if (sollX.Attributes.GetNamedItem("Ty") != null)
                                    {
                                        px = s * clFunctionsGen.func_converti_stringE_to_db(sollX.Attributes.GetNamedItem("Ty").Value);
                                        sollX_2.Vort[c] = px;
                                    }
                                }
                            }
                        }
                    }
                }

            }

            // "sollecitazioni" ends here with true, without saving the XML, rebuilding the tree or
            // redrawing.
            if (action == "sollecitazioni")
            {
                return true;
            }

            try
            {
                // The loaded document, now carrying the xprog, tipo and origine annotations, is
                // saved first. A second document with a DATI_VERIFICA_PARETI_XLAM root is then
                // built from it.
                doc.Save(pathfile);
                XmlDocument doc_verifiche = new XmlDocument();
                XmlDeclaration dichiarazione = doc_verifiche.CreateXmlDeclaration("1.0", Encoding.UTF8.WebName, null);
                doc_verifiche.AppendChild(dichiarazione);
                XmlElement radice_verifiche = doc_verifiche.CreateElement("DATI_VERIFICA_PARETI_XLAM");
                doc_verifiche.AppendChild(radice_verifiche);
                // The new root receives a copy of the old root's children through InnerXml and is
                // marked sw_imported Mastersap. xml_copia_dati_nodo then copies data from the old
                // root using its three flags.
                radice_verifiche.InnerXml = radice.InnerXml;
                radice_verifiche.SetAttribute("sw_imported", "Mastersap");
                clFunctionsGen.xml_copia_dati_nodo(radice_verifiche, radice, true, false, false);
                // This writes to the path that pathfile was read from, so it replaces the file
                // saved just above. Any save error is only reported, and the import still finishes
                // with true.
                doc_verifiche.Save(fileXML_DatiImportXLAM);
            }
            catch (Exception err4)
            {
                MessageBox.Show("Impossibile salvare i dati delle verifiche aste in legno:\n" + err4.Message);
            }

            // The first storey in the sorted list becomes the active one.
            if (struttura_platformframe.Piani.Count > 0)
            {
                struttura_platformframe.piano_attivo = struttura_platformframe.Piani[0].numero;
            }
            compila_TV("struttura_XLAM");
            Glob_mode = "struttura_PF";
            Glob_mode2 = "XLAM";
            struttura_platformframe.tag = "Mastersap";
            // Setting 6 lets the next import skip the re-read question at the start of this
            // method.
            Progetto.stampe_import_tipo = 6;
            disegna_struttura_platform_frame(ref struttura_platformframe, ref VD2, true);

            // A VROT 3D mode is replaced by VISW before the view, render and zoom commands run on
            // VD2.
            if (Vis3D == "VROT")
            {
                Vis3D = "VISW";
            }
            VD2.CommandAction.View3D(Vis3D);
            VD2.CommandAction.View3D(VisRender);
            VD2.CommandAction.Zoom(VisZoom, null, null);
            tsb_strutturaPF_VD2_3D_1piano.Checked = false;
            // The tree is filled first with "struttura_XLAM" and then again with an empty argument
            // after drawing and view setup.
            compila_TV("");

            return true;
        }

    }

}
