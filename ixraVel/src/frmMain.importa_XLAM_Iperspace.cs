/*
 * Imports an X-Lam wall substructure into struttura_platformframe from the XML file at
 * fileXML_DatiImportXLAM. After an Auth check, a file load, a check for seven required sections
 * and a confirmation, it reads floors, X-Lam materials, 3D nodes, walls with their segments and
 * openings, and load combinations, in that order, each stage looking up what the earlier ones
 * built. Combined stresses are then attached to each wall segment. With action "sollecitazioni"
 * only the stresses are read into the walls already present and nothing is saved; otherwise the
 * file is rewritten, the model is redrawn and Progetto.stampe_import_tipo is set to 4.
 */
#region Using Directives
using System;
using System.Xml;
using System.Text;
using System.IO;
using System.Net.NetworkInformation;
using System.Management;
using System.Collections.Generic;




using System.Drawing.Printing;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Security.Cryptography;
using System.Resources;

#endregion

//  Kiplegno project
//  form principale

namespace ixraVel
{
    /// <summary>
    /// Description of frmMain.
    /// </summary>
    public partial class frmMain : Form
    {
        //   importa sottostruttura Xlam da Iperspace
        #region IMPORTA_SOTTOSTRUTTURA_XLAM
        private bool importa_substruttura_XLAM_Iperspace(string action) 
        {
            // msg doubles as a problem flag: any non-empty text left after the file checks forces
            // the confirmation prompt further down, and it is reset to empty once the data root is
            // known.
            string msg;
            DialogResult dr;


            // Auth values of 1, 2, 3 and anything above 3 pass this gate; any other value not
            // above 3 is stopped with the login offer.
            if (Auth != 1 && Auth != 2 && Auth !=3 && Auth <= 3)
            {
                msg = "Attenzione! la funzione di caricamento dati da un progetto Iperspace è attiva solo nelle versioni full ";
                msg += " o nelle versioni di test demo. \n Vuoi eseguire il login per attivare la versione full o demo test?";
                dr = MessageBox.Show(msg, "warning", MessageBoxButtons.YesNo);
                if (dr == DialogResult.Yes)
                {
                    // The login form is shown modeless with ComminicateFrm subscribed to its
                    // CommunicateEvent, so any result arrives later through that handler; this
                    // call still returns false and the import has to be started again after
                    // logging in.
                    frmLogin FL = new frmLogin();
                    FL.CommunicateEvent += ComminicateFrm;
                    FL.Show();
                }
                return false;
            }

            DialogResult rVal;
            // filename is both the input read here and the path written by both save steps at the
            // end, so a successful run rewrites the same file it loaded.
            string filename = fileXML_DatiImportXLAM;
            XmlDocument XMLDoc = new XmlDocument();  
            // With XmlResolver set to null, external resources referenced by the document, such as
            // a DTD, are not fetched while it loads.
            XMLDoc.XmlResolver = null;
            // xDatiProg stays null unless the file exists and has at least one child node; the
            // check after the prompt returns false in that case, so every later stage can rely on
            // it being set.
            XmlNode xDatiProg = null;
            XmlNode nodo;
            XmlNode xVerificheXLAM = null;
            // x, y and q are scratch values reused by every stage; q is the factor that turns a
            // section's unit into millimetres (or, for stresses, into kN) and is reset before each
            // use.
            double x, y, q;
            // numImpalcato is reused as a generic integer: a floor number, a 3D node number, a
            // node token from a wall's list and a layer count.
            int numImpalcato;

            clPiano piano = null;
            imposta_menu_importa_Xlam();
            msg = "";

            string R1, R2;
            XmlNode xNode;



            //importa dati dallo xml
            //____________________________________________________________________
            if (!File.Exists(filename))
            {
                // A missing file only records the message; the method still reaches the prompt
                // below, where xDatiProg is null and the run ends with false whatever the answer.
                msg = "Attenzione! non è stato caricato il file dei dati del progetto Iperspace";
            }
            else
            {
                XMLDoc.Load(filename);
                if (XMLDoc.ChildNodes.Count < 1 && msg == "")
                {
                    msg = "Attenzione! Non sono stati letti i dati di input del progetto Iperspace. ";
                }
                else
                {
                    // The last child of the document is taken as the data root so that an XML
                    // declaration in front of it is passed over; e.g. a declaration plus one root
                    // element gives ChildNodes.Count 2, and index 1 picks the root.
                    xDatiProg = XMLDoc.ChildNodes[XMLDoc.ChildNodes.Count - 1];
                    R1 = "";
                    R2 = "";

                    // Each required section that is absent adds one line to R1; R2 stays empty
                    // here and only pads the message. An empty R1 means all seven sections were
                    // found.
                    xNode = xDatiProg.SelectSingleNode("ARCHIVIO_MATERIALI");

                    if (xNode == null) R1 += " - archivio materiali \n";
                    if (xDatiProg.SelectSingleNode("IMPALCATI") == null) R1 += " - impalcati/piani\n";
                    if (xDatiProg.SelectSingleNode("NODI3D") == null) R1 += " - tabella nodi 3D\n";
                    if (xDatiProg.SelectSingleNode("PARETI") == null) R1 += " - pareti\n";
                    if (xDatiProg.SelectSingleNode("VERIFICHE_PARETI_XLAM") == null) R1 += " - tabulati verifiche XLAM \n";
                    if (xDatiProg.SelectSingleNode("CONDIZIONI_CARICO") == null) R1 += " - condizioni di carico \n";
                    if (xDatiProg.SelectSingleNode("COMBINAZIONI_CALCOLO") == null) R1 += " - combinazioni di calcolo \n";
                    // When sections are missing the list is shown in RTB_verifica and in a warning
                    // box, and msg keeps the text so the next prompt repeats it; since xDatiProg
                    // is already set, an OK on that prompt lets the import go on with the partial
                    // data.
                    if (R1 != "")
                    {
                        msg = "Nelle stampe del progetto Iperspace non sono stati trovati i seguenti dati :\n" + R1 + R2;
                        msg += "\n\n Non è possibile importare la sottostruttura X-Lam, verificare i dati presenti nelle stampe e riprovare.";
                        RTB_verifica.Text = "Dati stampe mancanti :\n\n" + R1;
                        MessageBox.Show(msg, "import X-Lam", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }

            //leggi i dati iperspace dalle stampe e salva i dati in filename
            if (Progetto.stampe_import_tipo != 4 || msg != "")
            {
                // The prompt appears when the previous import type is not 4 or a problem was
                // found; with no problem the default explanation becomes the message. Cancel stops
                // with false and OK continues.
                string msgLettura = "Per importare le pareti X-Lam da un progetto Iperspace";
                msgLettura += " occorre prima effettuare la lettura dei dati del progetto.\n";
                if (msg == "") msg = msgLettura;
                msg += "\n Vuoi procedere con la lettura dei dati dalle stampe del progetto Iperspace?";
                rVal = MessageBox.Show(msg, "import dati Iperspace", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (rVal == DialogResult.Cancel) return false;
            }
            // A null root here only follows a missing or empty file; returning keeps every later
            // stage from dereferencing it.
            if (xDatiProg == null) return false;
            // msg is cleared so the wall-deletion question below starts from empty text.
            msg = "";
            


            /////////////////////////////
            //inizializza la struttura //
            /////////////////////////////
            #region MESSAGGIO_UTENTE
            string cod = "all";
            // cod decides how much is reset: it starts as "all", so a model without walls is fully
            // initialised; once that choice is made, cod is reused as a unit code and attribute
            // text holder.
            if (struttura_platformframe == null) struttura_platformframe = new clStruttura_platform_frame();
            // The wipe-and-ask step runs only when walls exist and geometry is being imported; a
            // "sollecitazioni" run leaves the model untouched.
            if (struttura_platformframe.Pareti.Count > 0 && action != "sollecitazioni")
            {
                msg = "Attenzione! Tutte le pareti già presenti nel progetto verranno eliminate. ";
                msg += "Vuoi proseguire con l'import delle pareti X-Lam dal progetto Iperspace?";

                msg = "Attenzione! Le pareti già presenti verranno eliminate e saranno rigenerate con la lettura dei dati.\n\n";
                msg += "Vuoi inzializzare la struttura (tutti gli archivi, i dati di progetto e le pareti tipo verranno reimpostati con i dati di default)?\n\n";
                msg += "NO = importa solo la geometria delle pareti\n";
                msg += "SI = inizializza tutta la struttura, gli archivi e i dati del progetto\n";
                msg += "CANCELLA = annulla la procedura \n";
                rVal = MessageBox.Show(msg, "warning", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                // Cancel is the only answer that keeps the existing model; both Yes and No clear
                // walls, floors, grid lines, combinations and 3D nodes before anything is read.
                if (rVal == DialogResult.Cancel) return false;

                parete_PF_glob = new clParete_PlatformFrame();
                parete_PF_glob = null;
                struttura_platformframe.Pareti.Clear();
                struttura_platformframe.Piani.Clear();
                struttura_platformframe.Fili.Clear();
                struttura_platformframe.Combinazioni_Carico.Clear();
                struttura_platformframe.Nodi3D.Clear();


                // Display state is emptied together with the data through the clear and fill
                // helpers, with an empty code passed to the tree.
                clear_VD1(); //svuota VD1 struttura
                clear_VD2();
                imposta_RTB("", "wb", true);
                compila_TV("");//svuota il tree View

                if (rVal == DialogResult.Yes)
                {
                    cod = "all";
                }
                // No keeps the archives only when the structure is already of tipo 2; for any
                // other tipo cod stays "all" and the full initialisation still runs, as it does
                // for Yes.
                if (rVal == DialogResult.No && struttura_platformframe.tipo == 2) cod = "pareti";
            }
            #endregion

            #region INIZIALIZZA_DATI
            // error starts true and is cleared only when the floor stage finishes without an
            // exception, so a floor failure discards the structure and returns false.
            bool error = true;
            //iniziallizza i dati di progetto 
            if (cod == "all" && action != "sollecitazioni")
            {
                // Full initialisation marks the structure as tipo 2, forces a service class
                // outside 1 to 3 back to 1 before Progetto is passed to inizializza, and starts an
                // empty standard-wall archive that the wall stage fills.
                struttura_platformframe.tipo = 2;
                if (Progetto.ParametriCalcolo.classe_servizio <= 0 || Progetto.ParametriCalcolo.classe_servizio > 3) Progetto.ParametriCalcolo.classe_servizio = 1;
                struttura_platformframe.inizializza(ref Progetto);
                struttura_platformframe.archivio_pareti = new List<clParete_PlatformFrame>();
            }
            #endregion

            #region IMPORTA_DATI_ARCHIVIO
            // Pareti_PF is replaced by an empty list on every run, stress-only runs included.
            Pareti_PF = new List<clParete_PlatformFrame>();
            if (action != "sollecitazioni")
            {
                if (action != "sollecitazioni")
                {
                    // Existing walls are copied into a new list that drops null entries and every
                    // tipo 2 wall, the type this import creates, while other types are kept;
                    // re-importing therefore replaces only those walls.
                    List<clParete_PlatformFrame> pareti = new List<clParete_PlatformFrame>();
                    foreach (clParete_PlatformFrame par in struttura_platformframe.Pareti)
                    {
                        if (par == null) continue;
                        if (par.tipo == 2)
                            continue;
                        pareti.Add(par);
                    }
                    struttura_platformframe.Pareti = new List<clParete_PlatformFrame>();
                    foreach (clParete_PlatformFrame par in pareti)
                    {
                        struttura_platformframe.Pareti.Add(par);
                    }
                }

                //xVerificheXLAM
                xVerificheXLAM = xDatiProg.SelectSingleNode("VERIFICHE_PARETI_XLAM");



                //leggi piani
                #region LETTURA_PIANI
                try
                {
                    // A missing IMPALCATI section leaves nodo null and the attribute read throws;
                    // the catch reports it and, with error still true, the structure is discarded.
                    nodo = xDatiProg.SelectSingleNode("IMPALCATI");
                    cod = "m";
                    if (nodo.Attributes.GetNamedItem("UM") != null)
                    {
                        cod = nodo.Attributes.GetNamedItem("UM").Value.ToLower();
                    }
                    // Floor levels default to metres: q is 1000 unless UM says "mm" (1) or "cm"
                    // (10), so a quota of "3.2" with no UM becomes 3200.
                    q = 1000;
                    if (cod == "mm") q = 1;
                    if (cod == "cm") q = 10;

                    foreach (XmlNode XN in nodo.SelectNodes("impalcato"))
                    {
                        // Entries with a level of 0 or less or a floor number of 0 are skipped; a
                        // missing numero or quota attribute throws and ends the whole floor stage.
                        numImpalcato = clFunctionsGen.func_converti_string_to_int(XN.Attributes.GetNamedItem("numero").Value);
                        y = clFunctionsGen.func_converti_string_to_db(XN.Attributes.GetNamedItem("quota").Value);
                        if (y <= 0 || numImpalcato == 0) continue;

                        // A floor already present with the same number, as found by
                        // func_Find_piano, is updated in place instead of duplicated; h_campagna
                        // and h_fond both get the same scaled level.
                        piano = clFunctionsGen.func_Find_piano("", numImpalcato, ref struttura_platformframe.Piani);
                        if (piano == null)
                        {
                            piano = new clPiano();
                            struttura_platformframe.Piani.Add(piano);
                        }
                        piano.numero = numImpalcato;
                        piano.h_campagna = y * q;
                        piano.h_fond = y * q;
                        if (XN.Attributes.GetNamedItem("rigido") != null)
                        {
                            // Only an explicit rigido "no" (any case) changes the floor, setting
                            // sismico to 0; any other value leaves sismico as it was.
                            R1 = XN.Attributes.GetNamedItem("rigido").Value.ToLower();
                            if (R1 == "no") piano.sismico = 0;
                        }

                    }

                    // Floors are sorted before calcola_h_interpiani runs; the wall stage relies on
                    // the resulting h_interpiano to find each floor's base level as h_campagna
                    // minus h_interpiano.
                    clFunctionsGen.piani_ordina(ref struttura_platformframe.Piani, false);
                    struttura_platformframe.calcola_h_interpiani();

                    error = false;
                }
                catch (Exception exc1)
                {
                    MessageBox.Show("Impossibile importare correttamente i dati dei piani:\n" + exc1.Message);
                }
                if (error)
                {
                    struttura_platformframe = new clStruttura_platform_frame();
                    return false;
                }
                #endregion

                //archivio materiali
                #region IMPORT_ARCHIVIO_MAT_LEGNO
                List<string[]> materiali = new List<string[]>();
                // Each X-Lam material becomes a string array: [0] number, [1] class, [2] type, [3]
                // description, [4] first-layer direction without the degree sign, [5] matching
                // class from ArchivioMaterialeLegno, [6] text after the first 's' of the
                // description, [7] layer count. The wall stage matches walls on [0] and reads [4],
                // [5] and [7].
                string[] parametri;
                try
                {
                    foreach (XmlNode xnodo in xDatiProg.SelectNodes("ARCHIVIO_MATERIALI"))
                    {
                        foreach (XmlNode xnodo2 in xnodo.SelectNodes("materiale"))
                        {
                            // Only materials whose tipo is "xlam" in any case are kept, and
                            // numero, classe and descrizione must all be present or the material
                            // is skipped.
                            if (xnodo2.Attributes.GetNamedItem("tipo") == null) continue;
                            if (xnodo2.Attributes.GetNamedItem("tipo").Value.ToLower() != "xlam") continue;
                            clMaterialeLegno mat = new clMaterialeLegno();
                            if (xnodo2.Attributes.GetNamedItem("numero") == null || xnodo2.Attributes.GetNamedItem("classe") == null || xnodo2.Attributes.GetNamedItem("descrizione") == null) continue;
                            parametri = new string[8];
                            parametri[0] = xnodo2.Attributes.GetNamedItem("numero").Value.Trim();
                            parametri[1] = xnodo2.Attributes.GetNamedItem("classe").Value.Trim();
                            parametri[2] = xnodo2.Attributes.GetNamedItem("tipo").Value.Trim();
                            parametri[3] = xnodo2.Attributes.GetNamedItem("descrizione").Value.Trim();
                            XmlNode strato = xnodo2.SelectSingleNode("strato");
                            if (strato != null)
                            {
                                if (strato.Attributes.GetNamedItem("dir") != null)
                                {
                                    // Only the first strato element supplies direction and class;
                                    // a direction of "90" later makes the wall's first layer
                                    // horizontal.
                                    R1 = strato.Attributes.GetNamedItem("dir").Value.Replace("°", "");
                                    parametri[4] = R1;
                                }
                                if (strato.Attributes.GetNamedItem("nome") != null)
                                {
                                    // The layer name is uppercased and stripped of underscores and
                                    // "XLAM", then compared with each archive class ignoring case
                                    // and spaces; e.g. "XLAM_C24" becomes "C24" and matches an
                                    // archive class "C 24". With no match [5] stays null.
                                    R1 = strato.Attributes.GetNamedItem("nome").Value.ToUpper().Replace("_", "").Replace("XLAM", "");
                                    foreach (clMaterialeLegno M in ArchivioMaterialeLegno)
                                    {
                                        if (M == null) continue;
                                        if (M.classe.ToLower().Replace(" ", "") == R1.ToLower().Replace(" ", ""))
                                        {
                                            parametri[5] = M.classe;
                                            break;
                                        }
                                    }
                                }
                            }
                            // The description is lowered, "xlam" removed and the rest split on
                            // every 's'; e.g. "XLAM 100s5" gives "100s5", so [7] = "100" and [6] =
                            // "5". When the material has strato children, [7] is replaced by their
                            // count.
                            R2 = xnodo2.Attributes.GetNamedItem("descrizione").Value.Trim().ToLower();
                            R2 = R2.Replace("xlam", "").Trim();
                            string[] parti = R2.Split('s');
                            parametri[7] = parti[0];
                            if (parti.Length > 1) parametri[6] = parti[1];

                            int nn = xnodo2.SelectNodes("strato").Count;
                            if (nn > 0) parametri[7] = nn.ToString();

                            materiali.Add(parametri);
                        }
                    }
                }
                catch (Exception exc)
                {
                    // A material failure only shows a message; the list keeps the entries read so
                    // far and the import goes on, so walls whose material was not read keep their
                    // default layers and class.
                    MessageBox.Show("Impossibile importare correttamente i dati dell'archivio materiali XLam:\n" + exc.Message);
                }
                #endregion

                #region LETTURA_NODI3D
                // pareti_alert collects walls whose node list is not a regular vertical plane; it
                // is filled in the wall stage and shown once after all walls are read.
                List<string> pareti_alert = new List<string>();
                //leggi tabella nodi 3D
                try
                {
                    nodo = xDatiProg.SelectSingleNode("NODI3D");
                    // NODI3D, like IMPALCATI, defaults to metres (q = 1000), so node coordinates
                    // end up in the same millimetre scale as the floor levels.
                    cod = "m";
                    if (nodo.Attributes.GetNamedItem("UM") != null)
                    {
                        cod = nodo.Attributes.GetNamedItem("UM").Value.ToLower();
                    }
                    q = 1000;
                    if (cod == "mm") q = 1;
                    if (cod == "cm") q = 10;


                    // The node table is emptied before reading so a repeated import does not stack
                    // nodes.
                    struttura_platformframe.Nodi3D.Clear();
                    clNodo3D nodo3D;
                    clNodo3D nodo3Dold;
                    foreach (XmlNode XN in nodo.SelectNodes("nodo"))
                    {
                        // A node is read only when numero, X, Y and Z are all present; other
                        // entries are skipped without a message.
                        if (XN.Attributes.GetNamedItem("numero") != null && XN.Attributes.GetNamedItem("X") != null && XN.Attributes.GetNamedItem("Y") != null && XN.Attributes.GetNamedItem("Z") != null)
                        {
                            numImpalcato = clFunctionsGen.func_converti_string_to_int(XN.Attributes.GetNamedItem("numero").Value);
                            x = q * clFunctionsGen.func_converti_string_to_db(XN.Attributes.GetNamedItem("X").Value);
                            y = q * clFunctionsGen.func_converti_string_to_db(XN.Attributes.GetNamedItem("Y").Value);
                            double z = q * clFunctionsGen.func_converti_string_to_db(XN.Attributes.GetNamedItem("Z").Value);
                            nodo3D = new clNodo3D();
                            nodo3D.numero = numImpalcato;
                            nodo3D.x = x; nodo3D.y = y; nodo3D.z = z;
                            // A floor number is attached only when the model has exactly one floor
                            // and the node lies above zero; otherwise piano_num keeps its default.
                            if(z > 0 && struttura_platformframe.Piani.Count == 1) nodo3D.piano_num = struttura_platformframe.Piani[0].numero;

                            // When func_Find_nodo3D returns a node for the same number and floor
                            // value, the earlier one is marked "copia1" and the new one
                            // "duplicato", and both stay in Nodi3D.
                            nodo3Dold = clFunctionsGen.func_Find_nodo3D(nodo3D.numero, nodo3D.piano_num, 0, "", ref struttura_platformframe.Nodi3D);

                            if (nodo3Dold != null)
                            {
                                nodo3Dold.num_descr = "copia1";
                                nodo3D.num_descr = "duplicato";
                            }
                            struttura_platformframe.Nodi3D.Add(nodo3D);
                        }
                    }

                    error = false;
                }
                catch (Exception exc)
                {
                    MessageBox.Show("Impossibile importare correttamente i dati dei nodi 3D:\n" + exc.Message);
                }
                if (error)
                {
                    struttura_platformframe = new clStruttura_platform_frame();
                    return false;
                }
                #endregion

                #region LETTURA_PARETI
                //leggi pareti
                double hParete = 0;
                // These values carry segment geometry between steps: x0P is a segment's start
                // along the wall, aut_H and aress_H its bottom and top level, aress_L its length
                // along the wall, and aut_L is reused for the wall height at the segment's end.
                string tagT = "";
                double x0 = 0;
                double x0P = 0;
                double x1P = 0;
                double aut_H = 0;
                double aress_H = 0;
                double aut_L = 0;
                double aress_L = 0;
                double xprog_stampe = 0;
                bool apertura_trovata = false;
                clApertura fin = null;
                try
                {
                    // PARETI, unlike floors and nodes, defaults to centimetres: q is 10, or 1000
                    // for "m" and 1 for "mm", compared without case folding. qPareti keeps this
                    // factor because q is reused for the segment data.
                    cod = "cm";
                    if (xDatiProg.SelectSingleNode("PARETI").Attributes.GetNamedItem("UM") != null)
                    {
                        cod = xDatiProg.SelectSingleNode("PARETI").Attributes.GetNamedItem("UM").Value;
                    }
                    q = 10;
                    if (cod == "m") q = 1000;
                    if (cod == "mm") q = 1;
                    double qPareti = q;

                    foreach (XmlNode XN in xDatiProg.SelectNodes("PARETI/parete"))
                    {
                        // A wall is imported only when xlam is "1", nodi and materiale_descr exist
                        // and the description does not contain "solaio" in any case.
                        if (XN.Attributes.GetNamedItem("xlam") == null || XN.Attributes.GetNamedItem("xlam").Value != "1") continue;
                        if (XN.Attributes.GetNamedItem("nodi") == null || XN.Attributes.GetNamedItem("materiale_descr") == null) continue;
                        tagT = XN.Attributes.GetNamedItem("materiale_descr").Value;
                        if (tagT.ToLower().Contains("solaio")) continue;

                        //creazione parete
                        clParete_PlatformFrame par = new clParete_PlatformFrame();
                        // Each new wall is tipo 2 with defaults applied before any imported value,
                        // and gets a new clTrave whose CDS_asta2D_num mirrors the wall number;
                        // without a numero attribute the number comes from get_numero_parete_new.
                        par.tipo = 2;
                        par.inizializza_default(2);
                        par.trave = new clTrave();
                        if (XN.Attributes.GetNamedItem("numero") == null)
                            par.numero = struttura_platformframe.get_numero_parete_new("");
                        else
                            par.numero = clFunctionsGen.func_converti_string_to_int(XN.Attributes.GetNamedItem("numero").Value);

                        par.trave.CDS_asta2D_num = par.numero.ToString();

                        //cerca i nodi
                        tagT = XN.Attributes.GetNamedItem("nodi").Value;
                        //creazione nodi
                        string[] t = tagT.Split('-');
                        // nodi is a dash-separated list of node numbers such as "12-13-14-15"; the
                        // first token must name a node found in Nodi3D, or the wall is dropped
                        // without a message.
                        numImpalcato = clFunctionsGen.func_converti_string_to_int(t[0]);
                        clNodo3D nodoIni = clFunctionsGen.func_Find_nodo3D(numImpalcato, 0, 0, "", ref struttura_platformframe.Nodi3D);
                        if (nodoIni != null)
                        {
                            clNodo3D nodoFin = null;
                            int indexFin = 0;
                            List<clNodo3D> ListPunti = new List<clNodo3D>();
                            // Every token that resolves to a node is collected in list order;
                            // unknown numbers are skipped, and fewer than four resolved nodes
                            // drops the wall.
                            for (int i = 0; i < t.Length; i++)
                            {
                                numImpalcato = clFunctionsGen.func_converti_string_to_int(t[i]);
                                clNodo3D nodoFind = clFunctionsGen.func_Find_nodo3D(numImpalcato,0,0,"", ref struttura_platformframe.Nodi3D);
                                if (nodoFind != null) ListPunti.Add(nodoFind);
                            }
                            if (ListPunti.Count >= 4)
                            {
                                //verifica geometria verticale della parete
                                int gg = clFunctionsGen.geom_giacitura_ListPunti3D_vert_orizz(ListPunti);
                                // geom_giacitura_ListPunti3D_vert_orizz must return 1 for the wall
                                // to be taken as regular; any other result records the wall for
                                // the warning and switches to the par_up reconstruction.
                                bool par_up = false;
                                if (gg != 1)
                                {
                                    pareti_alert.Add("parete n. " + par.numero.ToString());
                                    par_up = true;
                                }

                                //genera risolve anomalie di inserimento
                                ListPunti = clFunctionsGen.correggi_ListNodi_su_allineamento_all(ListPunti, 10, ref struttura_platformframe.Nodi3D);
                                // After correggi_ListNodi_su_allineamento_all with a tolerance of
                                // 10, a list reduced to exactly four nodes is treated as regular
                                // again, though the wall stays in the warning list.
                                if (ListPunti.Count == 4)
                                    par_up = false;
                                if (par_up)
                                {
                                    double fi1 = -1;
                                    double fi0 = -1;
                                    double dMax = 0;
                                    int npMax = 0;
                                    for (int i = 1; i < ListPunti.Count; i++)
                                    {
                                        clNodo3D np = ListPunti[i];
                                        if (np.z != nodoIni.z)
                                        {
                                            double d = clFunctionsGen.geomDistance(new double[] { nodoIni.x, nodoIni.y }, new double[] { ListPunti[i].x, ListPunti[i].y });
                                            if (d < 10) continue;
                                            double fi = clFunctionsGen.geomAngle(new double[] { nodoIni.x, nodoIni.y }, new double[] { ListPunti[i].x, ListPunti[i].y });
                                            //cerca l'angolo dominate 
                                            if (fi1 == -1)
                                            {
                                                fi1 = fi;
                                            }
                                            //cerca i nodi su più di 2 allineamenti
                                            //nel caso viene scelto il primo ( criterio di scelta basato sulla prima lettura )
                                            else if (Math.Abs(fi - fi1) > 0.05)
                                            {
                                                npMax++;
                                                fi0 = fi;
                                            }
                                        }
                                    }
                                    //se esce più di un allineamento sceglie il secondo
                                    if (npMax > 1 && fi0 >= 0) fi1 = fi0;

                                    //correzione nodi su allineamento
                                    ListPunti = clFunctionsGen.correggi_ListNodi_su_allineamento(ListPunti, 10, ref struttura_platformframe.Nodi3D);
                                    // For an irregular wall the end node is the node at the start
                                    // node's level that lies farthest from it in plan; with base
                                    // nodes at 0, 2500 and 4000 along the wall, the 4000 one wins.
                                    // np2 stays -1 when no other node shares that level, leaving
                                    // nodoFin null and the wall dropped.
                                    int np2 = -1;
                                    //ricerca del nodo distanza massima
                                    for (int i = 1; i < ListPunti.Count; i++)
                                    {
                                        clNodo3D np = ListPunti[i];
                                        if (np.z == nodoIni.z)
                                        {
                                            double d = clFunctionsGen.geomDistance(new double[] { nodoIni.x, nodoIni.y }, new double[] { ListPunti[i].x, ListPunti[i].y });
                                            if (d > dMax)
                                            {
                                                np2 = i;
                                                dMax = d;
                                            }
                                        }
                                    }
                                    if (np2 > 0)
                                    {
                                        nodoFin = new clNodo3D();
                                        nodoFin = ListPunti[np2];
                                        if (nodoFin.z != nodoIni.z)
                                        {
                                            x0 = nodoFin.x;
                                            x1P = nodoFin.y;
                                            nodoFin = new clNodo3D();
                                            nodoFin.x = x0; nodoFin.y = x1P; nodoFin.z = nodoIni.z;

                                        }
                                        
                                        indexFin = np2;
                                    }
                                    // The start node is then taken from the corrected list, which
                                    // need not be the node the distances above were measured from.
                                    nodoIni = new clNodo3D();
                                    nodoIni = ListPunti[0];
                                }
                                else
                                {
                                    // For a regular wall the end node is the last node after the
                                    // first whose z is not above the start's; e.g. nodes with z 0,
                                    // 0, 3000, 3000 give index 1, while z 0, 3000, 3000, 0 give
                                    // index 3.
                                    for (int i = 1; i < ListPunti.Count ; i++)
                                    {
                                        clNodo3D np = ListPunti[i];
                                        if (np == null || np.z > nodoIni.z) continue;
                                        nodoFin = new clNodo3D();
                                        nodoFin = np;
                                        indexFin = i;
                                    }
                                }
                                if (nodoFin != null)
                                {
                                    clPiano altezza = null;
                                    par.piano = 0;
                                    // The wall belongs to the first floor in Piani order whose
                                    // level is above its base z; e.g. floors listed at 3000 and
                                    // 6000 with a base at 3000 give the 6000 floor. A wall at or
                                    // above every floor level keeps piano 0 and is dropped.
                                    foreach (clPiano altezza2 in struttura_platformframe.Piani)
                                    {
                                        if (altezza2.h_campagna > nodoIni.z)
                                        {
                                            //appartenenza parete a un piano
                                            par.piano = altezza2.numero;
                                            altezza = altezza2;
                                            break;
                                        }
                                    }
                                    if (par.piano != 0 && altezza != null)
                                    {
                                        // Grid lines within 10 of a wall end in plan are reused,
                                        // so walls meeting at a corner share one clFilo; otherwise
                                        // a new line numbered by get_numero_filo_new is added to
                                        // Fili.
                                        clFilo filoIni = null;
                                        clFilo filoFin = null;
                                        double[] pIni = new double[] { nodoIni.x, nodoIni.y };
                                        double[] pFin = new double[] { nodoFin.x, nodoFin.y };

                                        //cerca o genera i fili
                                        foreach (clFilo filo2 in struttura_platformframe.Fili)
                                        {
                                            if (filoIni == null)
                                            {
                                                if (clFunctionsGen.geomDistance(new double[] { filo2.x, filo2.y }, pIni) < 10) filoIni = filo2;
                                            }
                                            if (filoFin == null)
                                            {
                                                if (clFunctionsGen.geomDistance(new double[] { filo2.x, filo2.y }, pFin) < 10) filoFin = filo2;
                                            }
                                            if (filoIni != null && filoFin != null) break;
                                        }
                                        if (filoIni == null)
                                        {
                                            filoIni = new clFilo();
                                            filoIni.numero = struttura_platformframe.get_numero_filo_new();
                                            filoIni.x = nodoIni.x; filoIni.y = nodoIni.y;
                                            struttura_platformframe.Fili.Add(filoIni);
                                        }
                                        if (filoFin == null)
                                        {
                                            filoFin = new clFilo();
                                            filoFin.numero = struttura_platformframe.get_numero_filo_new();
                                            filoFin.x = nodoFin.x; filoFin.y = nodoFin.y;
                                            struttura_platformframe.Fili.Add(filoFin);
                                        }

                                        par.filo_fin = filoFin; par.filo_in = filoIni;
                                        // b is the plan length between the two ends; e.g. ends at
                                        // (0, 0) and (3000, 4000) give 5000.
                                        par.b = clFunctionsGen.geomDistance(pIni, pFin);
                                        int inh0 = -1, inh1 = -1;
                                        tagT = "parete : " + par.numero.ToString() + "\n Nodi 3D :<br>";
                                        // Setting indexFin to -1 makes the loop below scan every
                                        // token of the node list from the first.
                                        indexFin = -1;
                                        for (int i = indexFin +1; i < t.Length; i++)
                                        {
                                            numImpalcato = clFunctionsGen.func_converti_string_to_int(t[i]);
                                            clNodo3D nodo3 = clFunctionsGen.func_Find_nodo3D(numImpalcato, 0, 0, "", ref struttura_platformframe.Nodi3D);
                                            if (nodo3 != null)
                                            {
                                                tagT += "\n nodo " + nodo3.numero.ToString() + " : " + nodo3.x.ToString() + " ; " + nodo3.y.ToString() + " ; " + nodo3.z.ToString() + " ; ";
                                                // Among nodes off the base level, inh0 is the first
                                                // whose plan position is within 1 (sum of x and y
                                                // differences) of the start and inh1 the last over
                                                // the end; both hold node numbers, not list indexes.
                                                if (nodo3.z != nodoIni.z) 
                                                {
                                                    if (Math.Abs(nodoIni.x - nodo3.x) + Math.Abs(nodoIni.y - nodo3.y) < 1 && inh0 < 0)
                                                        inh0 = numImpalcato;
                                                    if (Math.Abs(nodoFin.x - nodo3.x) + Math.Abs(nodoFin.y - nodo3.y) < 1)
                                                        inh1 = numImpalcato;
                                                }
                                            }
                                        }

                                        tagT += "\n inh1 : " + inh1.ToString() + "  , inh0 : " + inh0.ToString();
                                        tagT += " nodo0: " + nodoIni.numero.ToString() + "  -  nodoF : " + nodoFin.numero.ToString();
                                        tagT += "\n arr " + XN.Attributes.GetNamedItem("nodi").Value;

                                        // When top nodes over both ends were found, each top
                                        // offset is that node's z minus the floor level; e.g.
                                        // floor level 3000 and a top node at 3120 give +120.
                                        if (inh1 * inh0 > 0)
                                        {
                                            //aggiornamento scostamenti parete
                                            clNodo3D nodo0 = clFunctionsGen.func_Find_nodo3D(inh0, 0, 0, "", ref struttura_platformframe.Nodi3D);
                                            clNodo3D nodoF = clFunctionsGen.func_Find_nodo3D(inh1, 0, 0, "", ref struttura_platformframe.Nodi3D);
                                            if (nodo0 != null) par.scostamenti_z_sup[0] = nodo0.z - altezza.h_campagna;
                                            if (nodoF != null) par.scostamenti_z_sup[1] = nodoF.z - altezza.h_campagna;
                                            if(nodo0 != null && nodoF != null && inh0 > 0 && inh1 < t.Length -1)
                                            {
                                                clNodo3D nodo1 = clFunctionsGen.func_Find_nodo3D(inh0 - 1, 0, 0, "", ref struttura_platformframe.Nodi3D);
                                                clNodo3D nodoF2 = clFunctionsGen.func_Find_nodo3D(inh1 + 1, 0, 0, "", ref struttura_platformframe.Nodi3D);
                                                if (nodo1 != null && nodoF2 != null)
                                                {
                                                    double a0 = Math.Sqrt(nodo0.x * nodo0.x + nodo0.y * nodo0.y);
                                                    double[] Ap = new double[] { a0, nodo0.z };
                                                    a0 = Math.Sqrt(nodo1.x * nodo1.x + nodo1.y * nodo1.y);
                                                    double[] Bp = new double[] { a0, nodo1.z };
                                                    a0 = Math.Sqrt(nodoF.x * nodoF.x + nodoF.y * nodoF.y);
                                                    double[] Cp = new double[] { a0, nodoF.z };
                                                    a0 = Math.Sqrt(nodoF2.x * nodoF2.x + nodoF2.y * nodoF2.y);
                                                    double[] Dp = new double[] { a0, nodoF2.z };
                                                    double[] Inter = clFunctionsGen.geomInters(0, Ap, Bp, Cp, Dp);
                                                }

                                            }
                                        }

                                        // x0 becomes the floor's base level, h_campagna minus
                                        // h_interpiano; a wall starting elsewhere gets the same
                                        // bottom offset at both ends, e.g. base level 3000 and
                                        // start z 3050 give 50 each.
                                        x0 = altezza.h_campagna - altezza.h_interpiano;
                                        if (nodoIni.z != x0)
                                        {
                                            par.scostamenti_z_inf[0] = nodoIni.z - x0;
                                            par.scostamenti_z_inf[1] = nodoIni.z - x0;
                                        }

                                        // With the zero factor the height is h_interpiano minus
                                        // scostamenti_z_inf[0]; continuing the example, 3000 − 50
                                        // = 2950. cordolo_solaio.esiste is switched off for every
                                        // imported wall.
                                        par.h = altezza.h_interpiano + 0 * par.scostamenti_z_sup[0] - par.scostamenti_z_inf[0];
                                        par.cordolo_solaio.esiste = 0;
                                        cod = "";
                                        if (XN.Attributes.GetNamedItem("materiale") != null) cod = XN.Attributes.GetNamedItem("materiale").Value;
                                        par.XLam.sez_num = cod;
                                        // The wall's materiale attribute becomes sez_num and is
                                        // matched against entry [0] of each material; a match sets
                                        // the class, makes the first layer horizontal for a "90"
                                        // direction and replaces the layer count when [7] parses
                                        // above 1. Without a match the layer count left by
                                        // inizializza_default stays.
                                        int num_Strati = par.XLam.strati.Count;
                                        foreach (string[] param in materiali)
                                        {
                                            if (param[0] == cod.Trim())
                                            {
                                                //materiale trovato
                                                par.XLam.legno_classe = param[5];
                                                par.XLam.primo_strato_verticale = 1;
                                                if (param[4] == "90") par.XLam.primo_strato_verticale = 0;
                                                numImpalcato = clFunctionsGen.func_converti_string_to_int(param[7]);
                                                if (numImpalcato > 1)
                                                {
                                                    num_Strati = numImpalcato;
                                                }
                                                break;
                                            }
                                        }


                                        /////////////////////////////////////
                                        //cerca un nuovo spessore della parete se esiste nei dati importa
                                        double spe_Parete = par.XLam.spessore();
                                        // A spessore attribute overrides the default thickness and
                                        // is scaled with the PARETI unit; e.g. "10" in cm gives
                                        // 100.
                                        if(XN.Attributes.GetNamedItem("spessore") != null)
                                        {
                                            cod = XN.Attributes.GetNamedItem("spessore").Value;
                                            spe_Parete = qPareti * clFunctionsGen.func_converti_string_to_db(cod);
                                        }

                                        /////////////////////////////////////
                                        //corregge anomalie di import Iperspace - creazione strati parete
                                        x = Math.Round(spe_Parete / num_Strati, 1);
                                        // Every layer gets the same thickness rounded to 0.1: 100
                                        // over 3 layers gives three layers of 33.3. With a count
                                        // of zero the existing layer list is kept.
                                        if (num_Strati > 0)
                                        {
                                            //genera gli strati della parete
                                            par.XLam.strati = new List<double>();
                                            for (int i = 0; i < num_Strati; i++ ) par.XLam.strati.Add(x);
                                        }


                                        // func_geometria_da_fili is called once both grid lines
                                        // and b are set; Pin[2] is then overwritten with the base
                                        // level plus the bottom offset, the level every segment
                                        // test below compares against.
                                        par.func_geometria_da_fili();
                                        par.Pin[2] = altezza.h_campagna - altezza.h_interpiano + par.scostamenti_z_inf[0];

                                        //creazione e import tratti setti
                                        par.XLam.ListTratti = new List<double[]>();
                                        // Segments come from the wall's entry in
                                        // VERIFICHE_PARETI_XLAM; the wall's own geometria_setti
                                        // under PARETI is used only as a fallback for L90 and as a
                                        // place to copy the computed tags to.
                                        par.XLam.ListTratti_sottofinestre = new List<double[]>();
                                        string xtag = "";
                                        if (xVerificheXLAM != null)
                                        {
                                            XmlNode xnodo2 = null;
                                            xNode = xDatiProg.SelectSingleNode("PARETI/parete[@numero='" + par.numero.ToString() + "']");
                                            if (xNode != null)
                                            {
                                                xnodo2 = xNode.SelectSingleNode("geometria_setti");
                                            }
                                            xNode = xVerificheXLAM.SelectSingleNode("parete[@numero='" + par.numero.ToString() + "']");
                                            if (xNode != null)
                                            {

                                                nodo = xNode.SelectSingleNode("geometria_setti");
                                                if (nodo != null)
                                                {
                                                    // geometria_setti defaults to centimetres with the
                                                    // same case-sensitive unit codes as PARETI.
                                                    q = 10;
                                                    if (nodo.Attributes.GetNamedItem("UM") != null)
                                                    {
                                                        cod = nodo.Attributes.GetNamedItem("UM").Value;
                                                        if (cod == "m") q = 1000;
                                                        if (cod == "mm") q = 1;
                                                    }
                                                    xprog_stampe = 0;
                                                    // xt0 is the wall start in plan, and each segment's
                                                    // plan distance from it gives its start along the
                                                    // wall; xprog_stampe restarts at 0 for each wall and
                                                    // tracks the farthest start seen so far.
                                                    double[] xt0 = new double[] { par.Pin[0], par.Pin[1] };

                                                    foreach (XmlNode xSetto in nodo.SelectNodes("setto"))
                                                    {
                                                        // A setto needs numero, origine, L and L90; origine
                                                        // is split on commas and must have at least three
                                                        // parts, read as two plan coordinates and a level
                                                        // used as the segment's mid height.
                                                        if (xSetto.Attributes.GetNamedItem("numero") != null && xSetto.Attributes.GetNamedItem("origine") != null && xSetto.Attributes.GetNamedItem("L") != null && xSetto.Attributes.GetNamedItem("L90") != null)
                                                        {
                                                            xtag = xSetto.Attributes.GetNamedItem("numero").Value;
                                                            cod = xSetto.Attributes.GetNamedItem("origine").Value;
                                                            string[] param2 = cod.Split(',');
                                                            if (param2.Length >= 3)
                                                            {
                                                                //trovato tratto 
                                                                tagT = "";
                                                                x = q * clFunctionsGen.func_converti_string_to_db(param2[2]);   // <- orizzontale
                                                                y = q * clFunctionsGen.func_converti_string_to_db(xSetto.Attributes.GetNamedItem("L").Value);
                                                                // A segment with zero L is ignored. L90 is the
                                                                // segment's length along the wall; a zero L90 falls
                                                                // back to the setto with the same numero in the
                                                                // wall's PARETI geometry, when that exists.
                                                                if (y != 0)
                                                                {
                                                                    aress_L = q * clFunctionsGen.func_converti_string_to_db(xSetto.Attributes.GetNamedItem("L90").Value);
                                                                    if (aress_L == 0 && xnodo2 != null)
                                                                    {
                                                                        XmlNode xnodo3 = xnodo2.SelectSingleNode("setto[@numero='" + xtag + "']");
                                                                        if (xnodo3 != null && xnodo3.Attributes.GetNamedItem("L90") != null)
                                                                        {
                                                                            aress_L = q * clFunctionsGen.func_converti_string_to_db(xnodo3.Attributes.GetNamedItem("L90").Value);
                                                                        }
                                                                    }

                                                                    double[] xt = new double[] { q * clFunctionsGen.func_converti_string_to_db(param2[0]), q * clFunctionsGen.func_converti_string_to_db(param2[1]) };
                                                                    // x0P is the plan distance of the segment's origin
                                                                    // from the wall start, so it is the segment's start
                                                                    // position along the wall.
                                                                    x0P = clFunctionsGen.geomDistance(xt, xt0);
                                                                    x1P = x;
                                                                    // Worked example in cm with Pin[2] = 0: origine
                                                                    // "0,0,150" and L "300" give mid height 1500, bottom
                                                                    // aut_H = 0 and top aress_H = 3000. A bottom within
                                                                    // 2 of Pin[2] also sets x to 0.
                                                                    x = Math.Round(x1P - y / 2, 0);
                                                                    aut_H = Math.Round(x1P - y / 2, 0);
                                                                    if (Math.Abs(aut_H - par.Pin[2]) < 2) x = 0;
                                                                    aress_H = Math.Round(x1P + y / 2, 0);
                                                                    // Small negative starts down to −20 are snapped to
                                                                    // 0; a start still negative skips the segment.
                                                                    if (x0P < 0 && x0P > -20)
                                                                    {
                                                                        x0P = 0;
                                                                    }

                                                                    if (x0P >= 0)
                                                                    {
                                                                        xprog_stampe = Math.Max(xprog_stampe, x0P);
                                                                        // hParete and aut_L are the wall heights from h_x at
                                                                        // the segment's start and end, and a segment must
                                                                        // end within b + 10 to be used; e.g. b = 5000 allows
                                                                        // an end up to 5010.
                                                                        hParete = par.h_x(x0P);
                                                                        aut_L = par.h_x(x0P + aress_L);
                                                                        if (x0P + aress_L <= par.b + 10)
                                                                        {
                                                                            //imposta tratto
                                                                            if (x == par.Pin[2] && x0P < xprog_stampe)
                                                                            {
                                                                                // A segment starting on the base line but before a
                                                                                // start already seen goes to the under-window list
                                                                                // tagged "SF"; index 5 of every segment entry holds
                                                                                // the setto number used to fetch stresses later.
                                                                                par.XLam.ListTratti_sottofinestre.Add(new double[] { x0P, y, 0, 0, 0, clFunctionsGen.func_converti_string_to_db(xtag) });
                                                                                tagT = "SF";
                                                                            }
                                                                            // A segment whose bottom lies above Pin[2] is tagged
                                                                            // "AT"; the tag only ends up in the XML attributes
                                                                            // written below.
                                                                            if (x > par.Pin[2])
                                                                            {
                                                                                tagT = "AT";
                                                                            }
                                                                            // A segment borders an opening when its top is more
                                                                            // than 1 below the lower wall height at its two
                                                                            // ends, or its height L is more than 10 short of
                                                                            // that; e.g. a 900 segment from the base of a 3000
                                                                            // wall has top 900 < 2999, so an opening is found.
                                                                            apertura_trovata = false;
                                                                            if (aut_H == par.Pin[2] && aress_H < Math.Min(hParete, aut_L) - 1)
                                                                            {
                                                                                apertura_trovata = true;
                                                                            }
                                                                            if (aress_H < Math.Min(hParete, aut_L) - 1)
                                                                            {
                                                                                apertura_trovata = true;
                                                                            }
                                                                            if (y < Math.Min(hParete, aut_L) - 10)
                                                                            {
                                                                                apertura_trovata = true;
                                                                            }

                                                                            // Without an opening the segment is stored in
                                                                            // ListTratti as [start, start + L90, 0, 0, 0, setto
                                                                            // number], a constant-height piece.
                                                                            if (apertura_trovata)
                                                                            {

                                                                                //aggiungi apertura
                                                                                fin = new clApertura();
                                                                                fin = null;
                                                                                //controlla se apertura difinita 
                                                                                int d_fin = -1;
                                                                                // An opening already on the wall whose x is within
                                                                                // 20 of this segment's start is reused, so a sill
                                                                                // piece and a lintel piece at the same position
                                                                                // shape a single opening.
                                                                                for (int i = 0; i < par.Aperture.Count; i++)
                                                                                {
                                                                                    if (Math.Abs(par.Aperture[i].x - x0P) < 20)
                                                                                    {
                                                                                        d_fin = i; break;
                                                                                    }
                                                                                }
                                                                                if (d_fin >= 0) fin = par.Aperture[d_fin];
                                                                                if (fin == null)
                                                                                {
                                                                                    fin = new clApertura();
                                                                                    fin.nome = "";
                                                                                    fin.numero = par.get_numero_apertura_new();
                                                                                    par.Aperture.Add(fin);
                                                                                    // A new opening is sized from this segment: if the
                                                                                    // segment starts at the base (bottom within 10 of
                                                                                    // Pin[2]) the opening sits above it up to the lower
                                                                                    // wall height, e.g. sill top 900 in a 3000 wall
                                                                                    // gives y 900, h 2100; otherwise it runs from the
                                                                                    // base up to the segment's bottom and is named after
                                                                                    // the setto.
                                                                                    fin.y = 0; fin.h = y;
                                                                                    if (aut_H - par.Pin[2] < 10)
                                                                                    {
                                                                                        fin.y = aress_H - par.Pin[2];
                                                                                        fin.h = Math.Min(hParete, aut_L) - fin.y;
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        fin.y = 0;
                                                                                        fin.h = aut_H - par.Pin[2];
                                                                                        fin.nome = xtag;
                                                                                    }
                                                                                    
                                                                                }
                                                                                // Position and width always follow the latest
                                                                                // segment, also for a reused opening.
                                                                                fin.x = x0P;
                                                                                fin.b = aress_L;
                                                                                // Merging into an existing opening: a lintel segment
                                                                                // sets h to its bottom level minus the opening's y,
                                                                                // e.g. y 900 and lintel bottom 2000 give h 1100; a
                                                                                // base segment reduces h by the old y less its own
                                                                                // bottom offset and lifts y to its top.
                                                                                if(d_fin >= 0)
                                                                                {
                                                                                    if (aut_H - par.Pin[2] < 10)
                                                                                    {
                                                                                        fin.h = fin.h - (fin.y - (aut_H - par.Pin[2]));
                                                                                        fin.y = aress_H - par.Pin[2];
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        fin.h = aut_H - par.Pin[2] - fin.y;
                                                                                        fin.nome = xtag;
                                                                                    }
                                                                                    
                                                                                }
                                                                                x1P = Math.Abs(aut_H - par.Pin[2]);

                                                                            }
                                                                            else
                                                                            {
                                                                                //tratto ad altezza costante
                                                                                par.XLam.ListTratti.Add(new double[] { x0P, x0P + aress_L, 0, 0, 0, clFunctionsGen.func_converti_string_to_db(xtag) });
                                                                            }
                                                                            ((XmlElement)xSetto).SetAttribute("xprog", Math.Round(x0P, 0).ToString());
                                                                            ((XmlElement)xSetto).SetAttribute("tipo", tagT);
                                                                            // The rounded start and the tag are written onto the
                                                                            // setto element and onto the wall's PARETI
                                                                            // geometria_setti element, together with origine;
                                                                            // these edits live in XMLDoc and reach disk when it
                                                                            // is saved at the end.
                                                                            if(xnodo2 != null)
                                                                            {
                                                                                ((XmlElement)xnodo2).SetAttribute("xprog", Math.Round(x0P, 0).ToString());
                                                                                ((XmlElement)xnodo2).SetAttribute("tipo", tagT);
                                                                                if (xSetto.Attributes.GetNamedItem("origine") != null)
                                                                                    ((XmlElement)xnodo2).SetAttribute("origine", xSetto.Attributes.GetNamedItem("origine").Value);
                                                                            }
                                                                            
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // A wall with no constant-height segment still gets one
                                        // spanning 0 to b, tagged with the last setto number read,
                                        // so stress reading finds at least one entry.
                                        if (par.XLam.ListTratti.Count == 0)
                                        {
                                            par.XLam.ListTratti.Add(new double[] { 0, par.b, 0, 0, 0, clFunctionsGen.func_converti_string_to_db(xtag) });
                                        }
                                        // Walls dropped earlier (unknown first node, fewer than
                                        // four nodes, no end node, no floor) never reach this line
                                        // and produce no message.
                                        struttura_platformframe.Pareti.Add(par);





                                        //verifica corrispondenza tipo
                                        clParete_PlatformFrame parStd = null;
                                        // Archive walls are matched on sez_num, that is on the
                                        // material number; xlam_controlla_dati runs on each
                                        // archive wall checked up to and including the match.
                                        foreach (clParete_PlatformFrame parX in struttura_platformframe.archivio_pareti)
                                        {
                                            x = clFunctionsGen.xlam_controlla_dati(ref parX.XLam);

                                            if (parX.XLam.sez_num == par.XLam.sez_num)
                                            {
                                                parStd = parX;
                                                break;
                                            }
                                        }
                                        // With no match a new standard wall tagged "std" is built
                                        // from this wall's X-Lam data, numbered by
                                        // get_numero_paretePF_new after being added, and passed to
                                        // verifica_geometria_parete_PF. The copy below runs for
                                        // matched and new types alike, so an archive type carries
                                        // the data of the last wall with that material.
                                        if (parStd == null)
                                        {
                                            parStd = new clParete_PlatformFrame();
                                            parStd.tipo = 2;
                                            parStd.inizializza_default(2);
                                            parStd.tag = "std";
                                            parStd.XLam.sez_num = par.XLam.sez_num;
                                            parStd.XLam.copia_da_parete(ref par, false);
                                            struttura_platformframe.archivio_pareti.Add(parStd);
                                            parStd.numero = clFunctionsGen.get_numero_paretePF_new(ref struttura_platformframe.archivio_pareti);
                                            verifica_geometria_parete_PF(parStd, ref VD1, true);
                                        }
                                        if (parStd != null)
                                        {
                                            parStd.XLam.copia_da_parete(ref par, false);
                                        }

                                        // num_archivio_std links the wall to its archive type by
                                        // number.
                                        par.num_archivio_std = parStd.numero;

                                    }
                                }
                            }
                        }


                    }

                    // All irregular walls are listed in one warning after the loop; their geometry
                    // has already been rebuilt by then.
                    if (pareti_alert.Count > 0)
                    {
                        msg = "Attenzione!\n Per alcune pareti sono state riscontrate delle incongruenze relativamente ai nodi 3D di compososizion:\n";
                        msg += "alcuni o più nodi non risultano nel piano della parete.\n\n";
                        msg += "Per queste pareti sono state apportate delle modifiche in automatico per correggere le incongruenze:\n\n";
                        foreach (string str in pareti_alert) msg += str + "\n";
                        MessageBox.Show(msg, "import pareti X-Lam", MessageBoxButtons.OK, MessageBoxIcon.Warning);                        
                    }
                }
                catch (Exception exc)
                {
                    // A failure in the wall stage shows the message and the import continues with
                    // the walls added so far.
                    MessageBox.Show("Impossibile importare correttamente i dati delle pareti Xlam :\n" + exc.Message);
                }
                if (error)
                {
                    struttura_platformframe = new clStruttura_platform_frame();
                    return false;
                }

                clParete_PlatformFrame parStandard;
                // An empty archive gets a default standard wall numbered 1, so archivio_pareti[0]
                // exists when parete_std is set to the first archive entry.
                if (struttura_platformframe.archivio_pareti.Count == 0)
                {
                    parStandard = new clParete_PlatformFrame();
                    parStandard.tipo = 2;
                    parStandard.inizializza_default(2);
                    parStandard.tag = "std";
                    parStandard.numero = 1;
                    struttura_platformframe.archivio_pareti.Add(parStandard);
                }
                struttura_platformframe.parete_std = new clParete_PlatformFrame();
                struttura_platformframe.parete_std = struttura_platformframe.archivio_pareti[0];

                #endregion

                #region LETTURA_COMBINAZIONI
                // The combination list is rebuilt on every geometry run, so the stress reading
                // below sees only combinations from this file.
                struttura_platformframe.Combinazioni_Carico = new List<clCombinazioneCarico>();
                try
                {
                    //leggi combinazioni di calcolo
                    foreach (XmlNode xnodo4 in xDatiProg.SelectNodes("COMBINAZIONI_CALCOLO/combinazione"))
                    {
                        // Each combination needs durata, nome, sisma and index, and its number is
                        // index + 1; e.g. index "0" and nome "SLU" give "comb. 1 SLU". sisma
                        // becomes tipo and durata is converted by carico_durata_get_from_str.
                        if (xnodo4.Attributes.GetNamedItem("durata") == null || xnodo4.Attributes.GetNamedItem("nome") == null || xnodo4.Attributes.GetNamedItem("sisma") == null || xnodo4.Attributes.GetNamedItem("index") == null) continue;
                        clCombinazioneCarico comb = new clCombinazioneCarico();
                        comb.numero = clFunctionsGen.func_converti_string_to_int(xnodo4.Attributes.GetNamedItem("index").Value) + 1;
                        comb.descrizione = "comb. " + comb.numero.ToString() + " " + xnodo4.Attributes.GetNamedItem("nome").Value;
                        cod = xnodo4.Attributes.GetNamedItem("sisma").Value;
                        comb.tipo = clFunctionsGen.func_converti_string_to_int(cod);
                        comb.idurata_car_min = clFunctionsGen.carico_durata_get_from_str(xnodo4.Attributes.GetNamedItem("durata").Value);
                        struttura_platformframe.Combinazioni_Carico.Add(comb);
                    }
                }
                catch (Exception exc)
                {
                    MessageBox.Show("Impossibile importare correttamente le combinazioni di calcolo:\n" + exc.Message);
                }
                if (error)
                {
                    struttura_platformframe = new clStruttura_platform_frame();
                    return false;
                }
                #endregion
            }

                #region LETTURA_SOLLECITAZIONI_XLAM
                //IMPOTAZIONE DELLE SOLLECITAZIONI
                if (action == "sollecitazioni") xVerificheXLAM = xDatiProg.SelectSingleNode("VERIFICHE_PARETI_XLAM");
                // Stresses are read for full imports and for "sollecitazioni" runs; in the latter
                // the walls, segments and combinations already in struttura_platformframe are used
                // as they stand.
                if (xVerificheXLAM != null)
                {
                    ///////////////////////////////
                    //SOLLECITAZIONI COMBINATE
                    double aN;
                    // miPrecedente first serves as a count check: the first wall's number of
                    // sollecitazione entries sets the reference, any different count raises a
                    // single warning, and a larger count raises the reference.
                    int miPrecedente = 0;

                    List<string> msgAlert = new List<string>();
                    foreach (XmlNode xnodo6 in xVerificheXLAM.SelectNodes("parete/sollecitazioni_combinate"))
                    {
                        int nSol = xnodo6.SelectNodes("sollecitazione").Count;
                        if (miPrecedente == 0) miPrecedente = nSol;
                        if (miPrecedente != nSol)
                            msgAlert.Add("Attenzione! Le pareti non hanno tutte lo stesso numero di sollecitazioni combinate");
                        if (nSol > miPrecedente)
                            miPrecedente = nSol;
                    }
                    if (msgAlert.Count > 0)
                    {
                        MessageBox.Show(msgAlert[0], "sollecitazioni combinate", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    // Forces default to q = 0.001 and end up in kN: "kn" gives 1, "dan" or "kg"
                    // 0.01, "t" 10, taken from the first sollecitazioni_combinate element for all
                    // walls. E.g. N "-12500" with no UM gives -12.5.
                    q = 0.001;
                    nodo = xVerificheXLAM.SelectSingleNode("parete/sollecitazioni_combinate");
                    if (nodo != null && nodo.Attributes.GetNamedItem("UM") != null)
                    {
                        cod = nodo.Attributes.GetNamedItem("UM").Value.ToLower();
                        if (cod == "kn") q = 1;
                        if (cod == "dan" || cod == "kg") q = 0.01;
                        if (cod == "t") q = 10;
                    }

                    foreach (clParete_PlatformFrame par in struttura_platformframe.Pareti)
                    {
                        xNode = xVerificheXLAM.SelectSingleNode("parete[@numero='" + par.numero.ToString() + "']");
                        if (xNode == null) continue;
                        // Stresses are read per constant-height segment: index i of ListTratti is
                        // also slot i of each stress array, and segments whose setto number is 0
                        // or less are skipped.
                        miPrecedente = par.XLam.ListTratti.Count;
                        if (miPrecedente == 0) continue;
                        for (int i = 0; i < miPrecedente; i++)
                        {
                            int num = (int)par.XLam.ListTratti[i][5];
                            if (num <= 0) continue;
                            XmlNode xnodo7 = xNode.SelectSingleNode("sollecitazioni_combinate[@setto='" + num.ToString() + "']");
                            if (xnodo7 != null)
                            {
                                //lettura sollecitazioni
                                foreach (XmlNode xnodo8 in xnodo7.SelectNodes("sollecitazione"))
                                {
                                    // A sollecitazione needs comb and X; when bsec is given, only
                                    // entries with "sec" are read.
                                    if (xnodo8.Attributes.GetNamedItem("comb") == null || xnodo8.Attributes.GetNamedItem("X") == null) continue;
                                    if (xnodo8.Attributes.GetNamedItem("bsec") != null && xnodo8.Attributes.GetNamedItem("bsec").Value != "sec") continue;
                                    cod = xnodo8.Attributes.GetNamedItem("comb").Value;
                                    x = clFunctionsGen.func_converti_string_to_db(xnodo8.Attributes.GetNamedItem("X").Value);

                                    // Each wall keeps one clSollecitazione per combination code,
                                    // looked up with the key "tag-" plus the code; a new one is
                                    // numbered in order and sized by inizializza to the segment
                                    // count so each segment fills its own index.
                                    clSollecitazione sol = clFunctionsGen.func_find_sollecitazione("tag-" + cod, 0, ref par.Sollecitazioni_combinate);
                                    if (sol == null)
                                    {
                                        sol = new clSollecitazione();
                                        sol.numero = par.Sollecitazioni_combinate.Count + 1;
                                        par.Sollecitazioni_combinate.Add(sol);
                                        sol.tag = cod; sol.descrizione = cod;
                                        sol.inizializza(miPrecedente);
                                        sol.idurata_carico_min = 0;
                                        sol.tipo = 0;
                                        //ricerco la combinazione
                                        clCombinazioneCarico cmb = null;
                                        // The code is matched to a combination by tag or by number
                                        // text; e.g. comb "3" matches the combination built from
                                        // index 2.
                                        foreach (clCombinazioneCarico comb in struttura_platformframe.Combinazioni_Carico)
                                        {
                                            if (comb.tag == cod || comb.numero.ToString() == cod)
                                            {
                                                cmb = comb;
                                                break;
                                            }
                                        }
                                        if (cmb == null)
                                        {
                                            //combinazione speciale
                                            if (cod.Contains("(") || cod.Contains("-"))
                                            {
                                                // An unmatched code containing "(" or "-" is taken
                                                // as a special combination with tipo 1 and durata
                                                // index 4; other unmatched codes keep tipo 0 and
                                                // durata 0.
                                                sol.tipo = 1;
                                                sol.idurata_carico_min = 4;
                                            }
                                        }
                                        else
                                        {
                                            // A matched combination passes its tipo and minimum
                                            // load duration to the stress.
                                            sol.tipo = cmb.tipo;
                                            if (cmb.tipo == 2)
                                                sol.tipo = 2;
                                            if (cmb.tipo == 1)
                                                sol.tipo = 1;
                                            sol.idurata_carico_min = cmb.idurata_car_min;
                                        }
                                    }
                                    if (xnodo8.Attributes.GetNamedItem("N") != null)
                                    {
                                        // Values are scaled by q and rounded to 2 decimals; an
                                        // absent attribute leaves the slot as inizializza set it.
                                        aN = q * clFunctionsGen.func_converti_stringE_to_db(xnodo8.Attributes.GetNamedItem("N").Value);
                                        sol.N[i] = Math.Round(aN, 2);
                                    }
                                    if (xnodo8.Attributes.GetNamedItem("Mx") != null && xnodo8.Attributes.GetNamedItem("My") != null)
                                    {
                                        // The test is on Mx and My, and the value read is My.
                                        aN = q * clFunctionsGen.func_converti_stringE_to_db(xnodo8.Attributes.GetNamedItem("My").Value);
                                        sol.M[i] = Math.Round(aN, 2);
                                    }
                                    // Tx is stored in V and Ty in Vort.
                                    if (xnodo8.Attributes.GetNamedItem("Tx") != null)
                                    {
                                        aN = q * clFunctionsGen.func_converti_stringE_to_db(xnodo8.Attributes.GetNamedItem("Tx").Value);
                                        sol.V[i] = Math.Round(aN, 2);
                                    }
                                    if (xnodo8.Attributes.GetNamedItem("Ty") != null)
                                    {
                                        aN = q * clFunctionsGen.func_converti_stringE_to_db(xnodo8.Attributes.GetNamedItem("Ty").Value);
                                        sol.Vort[i] = Math.Round(aN, 2);
                                    }
                                }
                            }
                        }

                        ///////////////////////////////
                        //IMPOSTA SOLLECITAZIONI APERTURE E SBALZI
                        miPrecedente = par.XLam.ListTratti_sottofinestre.Count;
                        // The same reading is repeated for the under-window segments into
                        // Sollecitazioni_combinate_aperture_sbalzi; a wall without them ends its
                        // stress reading here.
                        if (miPrecedente == 0) continue;
                        for (int i = 0; i < miPrecedente; i++)
                        {
                            int num = (int)par.XLam.ListTratti_sottofinestre[i][5];
                            if (num <= 0) continue;
                            XmlNode xnodo7 = xNode.SelectSingleNode("sollecitazioni_combinate[@setto='" + num.ToString() + "']");
                            if (xnodo7 != null)
                            {
                                //lettura sollecitazioni
                                foreach (XmlNode xnodo8 in xnodo7.SelectNodes("sollecitazione"))
                                {
                                    // Here only comb is required: X and bsec are not checked, and
                                    // values are stored without rounding.
                                    if (xnodo8.Attributes.GetNamedItem("comb") == null) continue;
                                    cod = xnodo8.Attributes.GetNamedItem("comb").Value;
                                    clSollecitazione sol = clFunctionsGen.func_find_sollecitazione("tag-" + cod, 0, ref par.Sollecitazioni_combinate_aperture_sbalzi);
                                    if (sol == null)
                                    {
                                        sol = new clSollecitazione();
                                        sol.numero = par.Sollecitazioni_combinate_aperture_sbalzi.Count + 1;
                                        par.Sollecitazioni_combinate_aperture_sbalzi.Add(sol);
                                        sol.tag = cod; sol.descrizione = cod;
                                        sol.inizializza(miPrecedente);
                                        sol.idurata_carico_min = 0;
                                        sol.tipo = 0;
                                        //ricerco la combinazione
                                        clCombinazioneCarico cmb = null;
                                        foreach (clCombinazioneCarico comb in struttura_platformframe.Combinazioni_Carico)
                                        {
                                            if (comb.tag == cod || comb.numero.ToString() == cod)
                                            {
                                                cmb = comb;
                                                break;
                                            }
                                        }
                                        if (cmb == null)
                                        {
                                            //combinazione speciale
                                            if (cod.Contains("(") || cod.Contains("-"))
                                            {
                                                // In this list tipo 1 and 2 are swapped relative to
                                                // the segment list: special codes get 2, a matched
                                                // combination of tipo 2 gives 1 and of tipo 1 gives
                                                // 2, and other tipo values are copied.
                                                sol.tipo = 2;
                                                sol.idurata_carico_min = 4;
                                            }
                                        }
                                        else
                                        {
                                            sol.tipo = cmb.tipo;
                                            if (cmb.tipo == 2)
                                                sol.tipo = 1;
                                            if (cmb.tipo == 1)
                                                sol.tipo = 2;
                                            sol.idurata_carico_min = cmb.idurata_car_min;
                                        }
                                    }
                                    if (xnodo8.Attributes.GetNamedItem("N") != null)
                                    {                                        
                                        x = q * clFunctionsGen.func_converti_stringE_to_db(xnodo8.Attributes.GetNamedItem("N").Value);
                                        sol.N[i] = x;
                                    }
                                    if (xnodo8.Attributes.GetNamedItem("My") != null)
                                    {
                                        x = q * clFunctionsGen.func_converti_stringE_to_db(xnodo8.Attributes.GetNamedItem("My").Value);
                                        sol.M[i] = x;
                                    }
                                    if (xnodo8.Attributes.GetNamedItem("Tx") != null)
                                    {
                                        x = q * clFunctionsGen.func_converti_stringE_to_db(xnodo8.Attributes.GetNamedItem("Tx").Value);
                                        sol.V[i] = x;
                                    }
                                    if (xnodo8.Attributes.GetNamedItem("Ty") != null)
                                    {
                                        x = q * clFunctionsGen.func_converti_stringE_to_db(xnodo8.Attributes.GetNamedItem("Ty").Value);
                                        sol.Vort[i] = x;
                                    }
                                }
                            }
                        }
                    }

                }
                #endregion
            #endregion

        #region SALVA_DATI
            // A stress-only run ends here with true, without saving the file or redrawing.
            if (action == "sollecitazioni")
            {
                return true;
            }
            else                
            {
                //salva dati file
                try
                {
                    // The loaded document is written back first, carrying the xprog, tipo and
                    // origine attributes added during the wall stage.
                    XMLDoc.Save(filename);
                    //salva i dati delle verifiche struttura
                    XmlDocument XMLDoc2 = new XmlDocument();
                    // A second document with a UTF-8 declaration and a DATI_VERIFICA_PARETI_XLAM
                    // root holding the data root's inner XML is then built, tagged sw_imported and
                    // passed through xml_copia_dati_nodo; it is saved to fileXML_DatiImportXLAM,
                    // the same path as filename, so it replaces the file just written.
                    XmlDeclaration xmldecl2 = XMLDoc2.CreateXmlDeclaration("1.0", Encoding.UTF8.WebName, null);
                    XMLDoc2.AppendChild(xmldecl2);
                    //salvataggio dati in xml
                    XmlNode nodo2 = XMLDoc2.CreateElement("DATI_VERIFICA_PARETI_XLAM");
                    XMLDoc2.AppendChild(nodo2);
                    nodo2.InnerXml = xDatiProg.InnerXml;
                    ((XmlElement)nodo2).SetAttribute("sw_imported", "Iperspace");

                    clFunctionsGen.xml_copia_dati_nodo(nodo2, xDatiProg, true, false, false);

                    XMLDoc2.Save(fileXML_DatiImportXLAM);
                }
                catch (Exception esc)
                {
                    // A save failure is only reported; the model already built is still shown
                    // below.
                    MessageBox.Show("Impossibile salvare i dati delle verifiche aste in legno:\n" + esc.Message);
                }

                compila_TV("struttura_XLAM");
                Glob_mode = "struttura_PF";
                Glob_mode2 = "XLAM";
                struttura_platformframe.tag = "Iperspace";
                // Setting stampe_import_tipo to 4 is what lets a later call skip the read-data
                // prompt when the file checks pass.
                Progetto.stampe_import_tipo = 4;
                disegna_struttura_platform_frame(ref struttura_platformframe, ref VD2, true);
                // A stored "VROT" view mode is replaced by "VISW" before the 3D view, render mode
                // and zoom are applied to the redrawn structure.
                if (Vis3D == "VROT") Vis3D = "VISW";
                VD2.CommandAction.View3D(Vis3D);
                VD2.CommandAction.View3D(VisRender);
                VD2.CommandAction.Zoom(VisZoom, null, null);
                // The single-floor 3D toolbar button is unchecked after drawing, and the tree is
                // filled again with an empty code.
                tsb_strutturaPF_VD2_3D_1piano.Checked = false;
                compila_TV("");

                return true;
            }
        }
        #endregion
        #endregion
    }
}
