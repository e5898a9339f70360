/*
 * Imports an X-Lam wall substructure into the form's platform-frame structure from an XML file of
 * an external structural project's printouts. With action "sollecitazioni" it only reloads the
 * combined internal forces onto the walls already present. The single method first checks the Auth
 * level and that the XML holds the needed sections, and opens the import form when data are
 * missing. A full import then rebuilds floors, grid lines, the material and section archives, and
 * the per-floor 2D segments with their openings. It next assembles 3D walls by chaining segments
 * along each wall line, attaches internal forces per load combination, writes the augmented XML
 * back to the same file and redraws. State is shared through form fields such as
 * struttura_platformframe, Pareti_PF, ArchivioSezioni and Progetto.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Security;
using System.Linq;
using System.Security.Cryptography;
using System.Management;
using System.Security.Principal;



namespace ixraVel
{
    public partial class frmMain : Form
    {
        //---------------------------

        private bool importa_substruttura_XLAM_CDS(string action = "")
        {
            // se action = "sollecitazioni" importa solo le sollecitazioni, altrimenti esegue l'importazione completa
            string msg; DialogResult res;
            // Access check: an Auth of 1, 2, 3 or any value above 3 passes. Any other value up to
            // 3, such as 0 or a negative number, stops the import here before the file is touched.
            if (Auth != 1 && Auth != 2 && Auth != 3 && Auth <= 3)
            {
                // The message asks whether to log in to enable the full or demo-test level that
                // this import needs.
                msg = "Attenzione! la funzione di caricamento dati da un progetto CDS è attiva solo nelle versioni full ";
                msg += " o nelle versioni di test demo. \n Vuoi eseguire il login per attivare la versione full o demo test?";
                // Answering No just ends the import; answering Yes opens the login form first.
                res = MessageBox.Show(msg, "warning", MessageBoxButtons.YesNo);
                if (res == DialogResult.Yes)
                {
                    // The login form is shown non-modally and reports back through ComminicateFrm,
                    // so this method does not wait for the login result.
                    frmLogin f1 = new frmLogin();
                    f1.CommunicateEvent += new frmLogin.Communicate(ComminicateFrm);
                    f1.Show();
                }
                // The method returns false even after opening the login form, so the user has to
                // start the import again once logged in.
                return false;
            }
            //
            string filename = fileXML_DatiImportXLAM;
            // myXML stays the working document for the whole import. The wall-assembly step
            // appends a DATI_PARETI_XLAM node to its root, and the save step copies that root into
            // the file written at the end.
            XmlDocument myXML = new XmlDocument();
            XmlNode nodoXml;
            XmlNode root = null;
            // These scratch variables are shared across every section below. In particular, c
            // first holds a unit factor and later a distance, so a value must never be carried
            // from one block to the next.
            XmlNode n1, n4;
            double a, b, c;
            int numfilo, numpiano, numsez;
            // piano and Filo are reused as the current floor and grid line in several loops; each
            // block reassigns them before reading them.
            clPiano piano = null;clFilo Filo = null;
            //
            imposta_menu_importa_Xlam();
            this.imposta_opt_disegna3D_struttura(true,true);
            // verifico che i dati di input siano stati caricati correttamente
            string stmp = "";
            // A missing file does not return at once: stmp is set, and the prompt further down
            // offers to open the import form to produce the file.
            if (!System.IO.File.Exists(filename))
            {
                stmp = "Attenzione! non è stato caricato il file dei dati di input del progetto CDS";
            }
            else
            { 
                // XmlDocument.Load throws on content that is not well-formed XML, and no try block
                // surrounds this call, so such an exception leaves the method.
                myXML.Load(filename);            
                // When the document has no nodes, stmp carries the message, which the same later
                // prompt uses to offer re-reading the printouts.
                if ((myXML.ChildNodes.Count < 1) & (stmp == ""))
                {
                    stmp = "Attenzione! Non sono stati letti i dati di input del progetto CDS. ";
                }
                else
                {
                    string soll = "";
                    // The last top-level node is taken as root. This skips a leading XML
                    // declaration, and every section path below is resolved relative to this node.
                    root = myXML.ChildNodes[(myXML.ChildNodes.Count - 1)];
                    // Two lists of missing sections are built: soll holds sections that the import
                    // cannot do without, and spaziale holds the 3D input sections, which may be
                    // supplied from a separate input printout.
                    soll = ""; string spaziale = "";
                    // Each SelectSingleNode below only tests whether a section is present; the
                    // contents are read later, in the order the import needs them.
                    n4 = root.SelectSingleNode("INPUT/Archivio_Sezioni_Shells");
                    if (n4 == null)
                    {
                        soll += " - archivio sezioni shells \n";
                    }
                    n1 = root.SelectSingleNode("INPUT/Materiali_Shell_Xlam_1");
                    if (n1 == null)
                    {
                        soll += " - archivio materiali shells (tab 1)\n";
                    }
                    n1 = root.SelectSingleNode("INPUT/Materiali_Shell_Xlam_2");
                    if (n1 == null)
                    {
                        soll += " - archivio materiali shells (tab 2)\n";
                    }
                    n1 = root.SelectSingleNode("INPUT/FILI_FISSI");
                    if (n1 == null)
                    {
                        soll += " - fili fissi \n";
                    }
                    // The 3D nodes and the 3D shells go into spaziale rather than soll, so their
                    // absence leads to the offer to import them from a separate printout.
                    n1 = root.SelectSingleNode("INPUT/NODI_SPAZIALE");
                    if (n1 == null)
                    {
                        spaziale += " - nodi 3D (da input spaziale) \n";
                    }
                    n1 = root.SelectSingleNode("INPUT/SHELL_SPAZIALI");
                    if (n1 == null)
                    {
                        spaziale += " - shell (da input spaziale) \n";
                    }
                    n1 = root.SelectSingleNode("INPUT/QUOTE_PIANI");
                    if (n1 == null)
                    {
                        soll += " - piani \n";
                    }
                    n1 = root.SelectSingleNode("INPUT/SETTI_IMPALCATI");
                    if (n1 == null)
                    {
                        soll += " - dati input (impalcati) setti X-LAM \n";
                    }
                    n1 = root.SelectSingleNode("INPUT/COMBINAZIONI_CARICHI");
                    if (n1 == null)
                    {
                        soll += " - combinazioni di calcolo \n";
                    }
                    // The combination durations sit under OUTPUT, while the X-Lam forces and
                    // geometry checked next sit under CARICHI. The paths must match the layout
                    // written by the import form.
                    n1 = root.SelectSingleNode("OUTPUT/DURATA_CARICO_COMBINAZIONI");
                    if (n1 == null)
                    {
                        soll += " - durate combinazioni di calcolo (stampe risultati => output CDS => verifica aste)\n";
                    }
                    n1 = root.SelectSingleNode("CARICHI/SOLLECITAZIONI_XLAM");
                    if (n1 == null)
                    {
                        soll += " - sollecitazioni pareti X-Lam (stampe risultati => verifiche X-LAM => caratter.combinate\n";
                    }
                    n1 = root.SelectSingleNode("CARICHI/GEOMETRIA_XLAM");
                    if (n1 == null)
                    {
                        soll += " - geometria pareti X-Lam (stampe risultati => verifiche X-LAM => Geom.Sez.Setti\n";
                    }
                    // Missing 3D data is handled before the other missing items. RTB_verifica
                    // lists both groups, and either answer to the prompt ends the method with
                    // false.
                    if (spaziale != "")
                    {
                        stmp = "Nelle stampe del progetto CDS non sono stati trovati i seguenti dati :\n" + spaziale;
                        stmp += "\n\n Se i dati sono presenti in un file di stampe di input diverso è possibile procedere ora con l'import";
                        stmp += "\n Vuoi procedere con la lettura dei dati dalle stampe di input da spaziale?";
                        RTB_verifica.Text = "Dati stampe mancanti :\n\n" + soll + spaziale;
                        res = MessageBox.Show(stmp, "import dati CDS", MessageBoxButtons.YesNo);
                        if (res != DialogResult.Yes)
                        {
                            msg = "L'operazione di import è stata annullata";
                            MessageBox.Show(msg, "import dati XLam da stampe CDS", MessageBoxButtons.OK);
                            return false;
                        }
                        else
                        {
                            // The import form is opened in the mode for the separate 3D input; the
                            // user reruns this import after it completes.
                            this.frmImportCDS_Show("import_xlam_CDS_input_spaziale");
                            return false;
                        }
                    }  
                    else if (soll != "")
                    {
                        // With the 3D data present but other sections missing, no import is
                        // possible. The missing list is shown as an error and in RTB_verifica.
                        stmp = "Nelle stampe del progetto CDS non sono stati trovati i seguenti dati :\n" + soll + spaziale;
                        stmp += "\n\n Non è possibile importare la sottostruttura X-Lam, verificare i dati presenti nelle stampe e riprovare.";
                        RTB_verifica.Text = "Dati stampe mancanti :\n\n" + soll;
                        MessageBox.Show(stmp, "import X-Lam", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
            }
            // This prompt is reached when the file is missing or empty, or when
            // Progetto.stampe_import_tipo is not 0. Otherwise the import proceeds to the else
            // branch.
            if ((Progetto.stampe_import_tipo != 0) || (stmp != ""))
            {
                msg = "Per importare le pareti X-Lam da un progetto CDS";
                msg += " occorre prima effettuare la lettura dei dati del progetto.";
                msg += "\n";
                // When stmp already holds the missing-file or empty-file text, that text becomes
                // the prompt; otherwise the generic request to read the project data is used.
                if (stmp == "") { stmp = msg; }
                stmp += "\n Vuoi procedere con la lettura dei dati dalle stampe del progetto CDS?";
                res = MessageBox.Show(stmp, "import dati CDS", MessageBoxButtons.OKCancel);
                if (res == DialogResult.Cancel)
                {
                    return false;
                }
                // OK opens the import form in the normal X-Lam mode, yet the method still returns
                // false, so the import runs again only when called again.
                this.frmImportCDS_Show("import_xlam_CDS");
                return false;
            }
            else
            {
                //
                stmp = "";
                // combinazioni chooses between a full re-initialisation ("all") and regenerating
                // only the walls ("pareti"). It starts as "all", so an empty structure or a first
                // import always re-initialises.
                string combinazioni = "all";
                //
                if (this.struttura_platformframe == null)
                {
                    // The structure object is created on first use, so the checks on its Pareti
                    // below never see null.
                    this.struttura_platformframe = new clStruttura_platform_frame();
                }
                // PareteStd_orig keeps the walls that existed before the import when the user asks
                // to keep the wall types. Their settings are reapplied to the new walls in the
                // last region.
                List<clParete_PlatformFrame> PareteStd_orig = new List<clParete_PlatformFrame>();
                // Existing walls trigger a three-way choice, but only for a full import: the
                // "sollecitazioni" action keeps the walls and replaces only their forces.
                if (this.struttura_platformframe.Pareti.Count > 0 && action != "sollecitazioni")
                {
                    stmp = "Attenzione! Tutte le pareti già presenti nel progetto verranno eliminate. ";
                    stmp += "Vuoi proseguire con l'import delle pareti X-Lam dal progetto CDS?";
                    //-----
                    stmp = "Attenzione! Le pareti già presenti verranno eliminate e saranno rigenerate con la lettura dei dati.\n\n";
                    stmp += "Vuoi inzializzare la struttura (tutti gli archivi, i dati di progetto e le pareti tipo verranno reimpostati con i dati di default)?\n\n";
                    stmp += "NO = importa solo la geometria delle pareti (mantiene parete tipo, appoggi)\n";
                    stmp += "SI = inizializza tutta la struttura, gli archivi e i dati del progetto\n";
                    stmp += "CANCELLA = annulla la procedura \n";
                    // Cancel aborts with nothing changed yet. Yes and No both clear the walls and
                    // the viewers; they differ only in whether the structure and its archives are
                    // re-initialised.
                    res = MessageBox.Show(stmp, "warning", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
                    if (res == DialogResult.Cancel)
                    {
                        return false;
                    }
                    //se cambio struttura, azzero il muro x disegno
                    parete_PF_glob = new clParete_PlatformFrame();
                    parete_PF_glob = null;
                    if (res == DialogResult.No && this.struttura_platformframe.tipo == 2)
                    {
                        // Wall references, not copies, are saved before Pareti is cleared; this
                        // happens only when the structure is already of type 2 and the user chose
                        // No.
                        foreach (clParete_PlatformFrame P1 in this.struttura_platformframe.Pareti)
                        {
                            PareteStd_orig.Add(P1);
                        }
                    }
                    // The wall list is emptied before the viewers are cleared, so the redraw at
                    // the end shows only imported walls.
                    this.struttura_platformframe.Pareti.Clear();
                    //pulisci anche i due viewer
                    this.clear_VD1();
                    this.clear_VD2();
                    this.imposta_RTB("", "wb", true); //pulisci il richTextView
                    // Yes keeps "all", which re-initialises the structure, the archives and the
                    // project data below.
                    if (res == DialogResult.Yes)
                    {
                        combinazioni = "all";
                    }
                    // Only No on a type-2 structure selects "pareti". No on any other type keeps
                    // "all" and therefore still re-initialises.
                    if (res == DialogResult.No && this.struttura_platformframe.tipo == 2)
                    {
                        combinazioni = "pareti";
                    }
                }
                //
                clSezione Sezione = null;
                // bln_editnodi acts as the failure flag. It starts true and is cleared once the
                // floors load, so each later "if (bln_editnodi)" check resets the structure only
                // while no floor data has loaded.
                bool bln_editnodi = true;
                //inizializzo la struttura platformframe
                if (combinazioni == "all" && action != "sollecitazioni")
                {
                    // A full initialisation marks the structure as type 2 and clamps the service
                    // class into 1 to 3. A value such as 0 or 4 becomes 1 before inizializza
                    // receives Progetto by reference.
                    this.struttura_platformframe.tipo = 2;
                    if (Progetto.ParametriCalcolo.classe_servizio <= 0 || Progetto.ParametriCalcolo.classe_servizio > 3)
                    {
                        Progetto.ParametriCalcolo.classe_servizio = 1;
                    }
                    this.struttura_platformframe.inizializza(ref Progetto);
                    this.struttura_platformframe.archivio_pareti = new List<clParete_PlatformFrame>();
                }
                //
                Pareti_PF = new List<clParete_PlatformFrame>();                    
                //se action = sollecitazioni importa solo le sollecitazioni
                if (action == "sollecitazioni")
                {
                    //nop
                }
                else
                {
                    // Walls of type 2 are dropped and every other type is kept, in its original
                    // order, in a fresh list. X-Lam walls are then rebuilt from the file, and
                    // Pareti_PF, created just above, collects the 2D segments for the later steps.
                    if (action != "sollecitazioni")
                    {
                        List<clParete_PlatformFrame> Pareti_standard = new List<clParete_PlatformFrame>();
                        foreach (clParete_PlatformFrame P1 in this.struttura_platformframe.Pareti)
                        {
                            if (P1 != null && P1.tipo != 2)
                            {
                                Pareti_standard.Add(P1);
                            }
                        }
                        this.struttura_platformframe.Pareti = new List<clParete_PlatformFrame>();
                        foreach (clParete_PlatformFrame P1 in Pareti_standard)
                        {
                            this.struttura_platformframe.Pareti.Add(P1);
                        }
                    }
                    //
                    #region CARICA QUOTE_PIANI && FILI_FISSI
                    try
                    {
                        // QUOTE_PIANI is read with its UM attribute, lower-cased. "m" or a missing
                        // or unknown unit gives factor 1000, "cm" gives 10 and "mm" gives 1, so
                        // elevations end up in millimetres.
                        nodoXml = root.SelectSingleNode("INPUT/QUOTE_PIANI");
                        // The default "m" applies when the UM attribute is absent; any unit text
                        // other than mm or cm also keeps factor 1000.
                        stmp = "m";
                        if (nodoXml.Attributes.GetNamedItem("UM") != null)
                        {
                            stmp = nodoXml.Attributes.GetNamedItem("UM").Value.ToLower();
                        }
                        // c is reset to 1000 before the unit tests, so a value left over from an
                        // earlier block cannot leak in here.
                        c = 1000;
                        if (stmp == "mm") { c = 1; }
                        if (stmp == "cm") { c = 10; }
                        //PIANI  
                        foreach (XmlNode Node1 in nodoXml.SelectNodes("quota"))
                        {
                            // Both numero and h must be present; a missing one throws, the catch
                            // below shows the message, and the flag stays true, which resets the
                            // structure and returns false.
                            numpiano = clFunctionsGen.func_converti_string_to_int(Node1.Attributes.GetNamedItem("numero").Value);
                            a = clFunctionsGen.func_converti_string_to_db(Node1.Attributes.GetNamedItem("h").Value);
                            // A floor with the same number is removed before the new one is added,
                            // so a duplicate quota entry in the file replaces the earlier one.
                            piano = clFunctionsGen.func_Find_piano("", numpiano, ref this.struttura_platformframe.Piani);
                            if (piano != null) { this.struttura_platformframe.Piani.Remove(piano); }
                            piano = new clPiano();
                            piano.numero = numpiano;
                            // The elevation is scaled into millimetres and stored both as
                            // h_campagna and as h_fond. For example, h="3.20" in metres gives
                            // 3200.
                            piano.h_campagna = a * c;
                            piano.h_fond = a * c;
                            //verifichiamo se la quota è sismica 
                            if (Node1.Attributes.GetNamedItem("tipo") != null)
                            {
                                // The floor is marked non-seismic only when a tipo attribute
                                // exists and lacks "sismico" (in any case). Without the attribute,
                                // sismico keeps the value a new clPiano has.
                                msg = Node1.Attributes.GetNamedItem("tipo").Value;
                                if (!msg.ToLower().Contains("sismico"))
                                {
                                    piano.sismico = 0;
                                }
                            }
                            // Floors are added in file order here; sorting follows once they are
                            // all in.
                            this.struttura_platformframe.Piani.Add(piano);
                        }
                        // Floors are sorted before the inter-storey heights are computed, because
                        // calcola_h_interpiani derives h_interpiano from this order. The setti
                        // block later uses h_interpiano to place each wall's base.
                        clFunctionsGen.piani_ordina(ref this.struttura_platformframe.Piani, false);
                        this.struttura_platformframe.calcola_h_interpiani();
                        // Clearing the flag here marks the floors as loaded; after this point the
                        // later flag checks in the full import do not reset the structure.
                        bln_editnodi = false;
                    }
                    catch (Exception EX)
                    {
                        // A floor error is reported with the exception text; the flag stays true,
                        // so the check below discards the whole structure.
                        MessageBox.Show("Impossibile importare correttamente i dati dei piani:\n" + EX.Message);
                    }
                    // The structure is replaced with a new empty object and the import stops, so
                    // no half-built floor list survives.
                    if (bln_editnodi)
                    {
                        this.struttura_platformframe = new clStruttura_platform_frame();
                        return false;
                    }
                    //*************************
                    //FILI FISSI
                    try
                    {
                        // Grid lines use the same unit rule as floors: factor 1000 for "m" or no
                        // UM, 10 for "cm", 1 for "mm".
                        nodoXml = root.SelectSingleNode("INPUT/FILI_FISSI");
                        stmp = "m";
                        if (nodoXml.Attributes.GetNamedItem("UM") != null)
                        {
                            stmp = nodoXml.Attributes.GetNamedItem("UM").Value.ToLower();
                        }
                        c = 1000;
                        if (stmp == "mm") { c = 1; }
                        if (stmp == "cm") { c = 10; }
                        // The grid list is emptied first, so only grid lines from the file remain;
                        // duplicates by number are still replaced inside the loop.
                        this.struttura_platformframe.Fili.Clear();
                        foreach (XmlNode Node1 in nodoXml.SelectNodes("filofisso"))
                        {
                            // A missing numero, X or Y attribute throws and ends the whole grid
                            // block through the catch below.
                            numfilo = clFunctionsGen.func_converti_string_to_int(Node1.Attributes.GetNamedItem("numero").Value);
                            a = clFunctionsGen.func_converti_string_to_db(Node1.Attributes.GetNamedItem("X").Value);
                            b = clFunctionsGen.func_converti_string_to_db(Node1.Attributes.GetNamedItem("Y").Value);
                            Filo = clFunctionsGen.func_Find_filofisso("", numfilo, ref this.struttura_platformframe.Fili);
                            if (Filo != null) { this.struttura_platformframe.Fili.Remove(Filo); }
                            Filo = new clFilo();
                            Filo.numero = numfilo;
                            // Coordinates are stored in millimetres. For example, X="4.5" with UM
                            // "m" gives x = 4500.
                            Filo.x = a * c;
                            Filo.y = b * c;
                            this.struttura_platformframe.Fili.Add(Filo);
                        }
                        // The flag is cleared again after the grid lines load; it was already
                        // cleared by the floor block.
                        bln_editnodi = false;
                    }
                    catch (Exception EX)
                    {
                        // A grid error is only reported; because the floor block already cleared
                        // the flag, the import carries on with whatever grid lines were read.
                        MessageBox.Show("Impossibile importare correttamente i dati dei fili fissi:\n" + EX.Message);
                    }
                    if (bln_editnodi)
                    {
                        this.struttura_platformframe = new clStruttura_platform_frame();
                        return false;
                    }
                    #endregion
                    //
                    //-------------------------------------------------------------------------
                    #region CARICA Materiali_Shell_Xlam_1 & ARCHIVIO SEZIONI
                    List<string[]> Archivio_Sezioni_materiali = new List<string[]>();  
                    // Material rows are gathered into Archivio_Sezioni_materiali as string[6]
                    // arrays. Each holds num, classe_legno, arch_legno, dir_strato_1,
                    // classe_servizio and larg, and the setti block looks them up by num.
                    try
                    {                                                       
                        // SelectNodes returns every Materiali_Shell_Xlam_1 node, so materials
                        // split over several tables are all collected.
                        foreach (XmlNode Node1 in root.SelectNodes("INPUT/Materiali_Shell_Xlam_1"))
                        {
                            foreach (XmlNode Node2 in Node1.SelectNodes("materiale"))
                            {                                    
                                clMaterialeLegno materiale = new clMaterialeLegno();

                                // A materiale that lacks any of the six attributes is skipped
                                // without a message.
                                if (Node2.Attributes.GetNamedItem("num") != null 
                                    && Node2.Attributes.GetNamedItem("classe_legno") != null 
                                    && Node2.Attributes.GetNamedItem("arch_legno") != null 
                                    && Node2.Attributes.GetNamedItem("dir_strato_1") != null 
                                    && Node2.Attributes.GetNamedItem("classe_servizio") != null 
                                    && Node2.Attributes.GetNamedItem("larg") != null)
                                {
                                    // Each value is trimmed, so the later comparison with the
                                    // section's tipo_mat (also trimmed) matches regardless of
                                    // padding.
                                    string[] daticds = new string[6];
                                    daticds[0] = Node2.Attributes.GetNamedItem("num").Value.Trim();
                                    daticds[1] = Node2.Attributes.GetNamedItem("classe_legno").Value.Trim();
                                    daticds[2] = Node2.Attributes.GetNamedItem("arch_legno").Value.Trim();
                                    daticds[3] = Node2.Attributes.GetNamedItem("dir_strato_1").Value.Trim();
                                    daticds[4] = Node2.Attributes.GetNamedItem("classe_servizio").Value.Trim();
                                    daticds[5] = Node2.Attributes.GetNamedItem("larg").Value.Trim();

                                    // The wood class is matched against ArchivioMaterialeLegno
                                    // ignoring case and spaces. For example, "gl 24h" and "GL24h"
                                    // both reduce to "gl24h", and the archive spelling replaces
                                    // the file text; an unmatched class keeps the file text.
                                    string classelegnos = Node2.Attributes.GetNamedItem("classe_legno").Value.Trim();
                                    foreach (clMaterialeLegno mater1 in ArchivioMaterialeLegno)
                                    {
                                        if (mater1 != null)
                                        {
                                            if (mater1.classe.ToLower().Replace(" ", "") == classelegnos.ToLower().Replace(" ",""))
                                            {
                                                daticds[1] = mater1.classe; break;
                                            }
                                        }
                                    }
                                    // Rows are appended in file order, and the setti lookup stops
                                    // at the first row with a matching num.
                                    Archivio_Sezioni_materiali.Add(daticds);
                                }
                            }
                        }
                    }
                    catch (Exception EX)
                    {
                        // A material error is reported but does not stop the import; setti whose
                        // material is not found simply get no class or layer data from it.
                        MessageBox.Show("Impossibile importare correttamente i dati dell'archivio sezioni shells:\n" + EX.Message);
                    }
                    // The section archive is rebuilt from scratch on each full import.
                    this.ArchivioSezioni = new List<clSezione>();
                    try
                    {
                        foreach (XmlNode Node1 in root.SelectNodes("INPUT/Archivio_Sezioni_Shells"))
                        {
                            foreach (XmlNode Node2 in Node1.SelectNodes("sezione"))
                            {
                                // A new clSezione is created for every sezione node, but only
                                // nodes with numero, spessore and tipo_mat are added to the
                                // archive.
                                Sezione = new clSezione();
                                if (Node2.Attributes.GetNamedItem("numero") != null 
                                    && Node2.Attributes.GetNamedItem("spessore") != null
                                    && Node2.Attributes.GetNamedItem("tipo_mat") != null)
                                {
                                    numsez = clFunctionsGen.func_converti_string_to_int(Node2.Attributes.GetNamedItem("numero").Value);
                                    Sezione.numero = numsez;
                                    a = clFunctionsGen.func_converti_string_to_db(Node2.Attributes.GetNamedItem("spessore").Value);
                                    // The thickness is scaled by a fixed 10 whatever unit the
                                    // table declares; for example, spessore="12" gives s = 120.
                                    Sezione.s = 10 * a;
                                    numsez = clFunctionsGen.func_converti_string_to_int(Node2.Attributes.GetNamedItem("tipo_mat").Value);
                                    // Only the material number is stored on the section; the wood
                                    // class itself is linked to each setto later through
                                    // Archivio_Sezioni_materiali.
                                    Sezione.materiale.numero = numsez;
                                    this.ArchivioSezioni.Add(Sezione);
                                }
                            }
                        }
                    }
                    catch (Exception EX)
                    {
                        // A section archive error is reported and the import continues with the
                        // sections read so far.
                        MessageBox.Show("Impossibile importare correttamente i dati dell'archivio sezioni shells:\n" + EX.Message);
                    }
                    #endregion
                    //
                    //-------------------------------------------------------------------------
                    #region setti
                    try
                    {
                        //carico prima i setti
                        double quota_piano;
                        // Each SETTI_IMPALCATI node is one storey level. Its quota is matched to a
                        // floor by exact equality with h_fond after scaling.
                        foreach (XmlNode Node1 in root.SelectNodes("INPUT/SETTI_IMPALCATI"))
                        {
                            //quota
                            if (Node1.Attributes.GetNamedItem("quota") != null)
                            {
                                // The quota text is stripped of "m" and spaces and then scaled by
                                // 1000. For example, "6.00 m" gives 6000, which must equal a
                                // floor's h_fond exactly.
                                stmp = Node1.Attributes.GetNamedItem("quota").Value;
                                stmp = stmp.Replace("m", "").Replace(" ", "");
                                // The fixed factor 1000 assumes metres here, independent of the UM
                                // used in QUOTE_PIANI.
                                quota_piano = 1000 * clFunctionsGen.func_converti_string_to_db(stmp);                                    
                                piano = new clPiano();
                                // piano is forced to null before the search, so a level with no
                                // matching floor leaves it null.
                                piano = null;
                                foreach (clPiano piano1 in this.struttura_platformframe.Piani)
                                {
                                    if (piano1.h_fond != 0)
                                    {
                                        if (piano1.h_fond == quota_piano)
                                        {
                                            piano = piano1; break;
                                        }
                                    }
                                }
                                // A level whose quota matches no floor, or matches only a floor at
                                // h_fond 0 (which the search skips), has all its setti ignored
                                // without a message.
                                if (piano != null)
                                {
                                    // verifica se dispone di setti
                                    foreach (XmlNode Node2 in Node1.SelectNodes("setto"))
                                    {
                                        // A setto lacking any of the listed attributes is skipped;
                                        // the other setti on the level are still read.
                                        if (Node2.Attributes.GetNamedItem("numero") != null 
                                            && Node2.Attributes.GetNamedItem("Sez") != null
                                            && Node2.Attributes.GetNamedItem("Sp") != null
                                            && Node2.Attributes.GetNamedItem("fil_in") != null
                                            && Node2.Attributes.GetNamedItem("fil_fin") != null
                                            && Node2.Attributes.GetNamedItem("Q_in") != null
                                            && Node2.Attributes.GetNamedItem("Qfin") != null
                                            && Node2.Attributes.GetNamedItem("Dxi") != null
                                            && Node2.Attributes.GetNamedItem("Dyi") != null
                                            && Node2.Attributes.GetNamedItem("Dzi") != null
                                            && Node2.Attributes.GetNamedItem("Dxf") != null
                                            && Node2.Attributes.GetNamedItem("Dyf") != null
                                            && Node2.Attributes.GetNamedItem("Dzf") != null)
                                        {
                                            //creo il nuovo setto
                                            clParete_PlatformFrame PF = new clParete_PlatformFrame();
                                            // Each setto becomes a type-2 platform-frame wall with
                                            // default values before any file data is applied.
                                            PF.tipo = 2;
                                            PF.inizializza_default(2);
                                            //importo la trave 
                                            PF.trave = new clTrave();
                                            //2D                 
                                            PF.trave.CDS_asta2D_num = Node2.Attributes.GetNamedItem("numero").Value;
                                            
                                            //cerco la sezione x vedere il materiale e le dimensioni
                                            stmp = Node2.Attributes.GetNamedItem("Sez").Value;
                                            // The section is looked up directly in the XML by its
                                            // numero text, so Sez must equal a numero value
                                            // character for character.
                                            XmlNode Nsez = root.SelectSingleNode("INPUT/Archivio_Sezioni_Shells/sezione[@numero='" + stmp + "']");
                                            if (Nsez != null)
                                            {
                                                if (Nsez.Attributes.GetNamedItem("tipo_mat") != null)
                                                {
                                                    // sez_num is set only when the section exists and
                                                    // has tipo_mat. It is the key that groups setti
                                                    // under one standard wall in archivio_pareti.
                                                    PF.XLam.sez_num = stmp;
                                                    //
                                                    stmp = Nsez.Attributes.GetNamedItem("tipo_mat").Value;
                                                    // The material node itself is needed for its sp_
                                                    // layer attributes; the row list above supplies the
                                                    // wood class and the other values.
                                                    XmlNode Nmat = root.SelectSingleNode("INPUT/Materiali_Shell_Xlam_1/materiale[@num='" + stmp + "']");
                                                    if (Nmat != null)
                                                    {
                                                        //cerco la classe del materiale
                                                        foreach (string[] datisez in Archivio_Sezioni_materiali)
                                                        {
                                                            // The first row whose num equals the trimmed
                                                            // tipo_mat sets the wood class, the service class,
                                                            // the board width and the first-layer direction, and
                                                            // then the search stops.
                                                            if (datisez[0] == stmp.Trim())
                                                            {
                                                                PF.XLam.legno_classe = datisez[1];
                                                                int izz = clFunctionsGen.func_converti_string_to_int(datisez[4]);
                                                                // The project service class keeps the lowest value
                                                                // seen. For example, a project at 2 and a material
                                                                // at 1 gives 1, while the wall itself stores its own
                                                                // material's class.
                                                                Progetto.ParametriCalcolo.classe_servizio = Math.Min(Progetto.ParametriCalcolo.classe_servizio, izz);
                                                                PF.classe_servizio = izz;
                                                                // larg is scaled by a fixed 10 and stored both as
                                                                // the beam height and as the board height; for
                                                                // example, 10 gives 100.
                                                                PF.trave.h = 10 * clFunctionsGen.func_converti_string_to_db(datisez[5]);
                                                                PF.XLam.tavola_h = 10 * clFunctionsGen.func_converti_string_to_db(datisez[5]);
                                                                PF.XLam.primo_strato_verticale =0;
                                                                // The first layer counts as vertical when the
                                                                // direction text contains "vert" in any case;
                                                                // otherwise it stays 0.
                                                                if (datisez[3].ToLower().Contains("vert")){PF.XLam.primo_strato_verticale = 1;}                                                                   
                                                                break;
                                                            }
                                                        }
                                                        //strati del materiale
                                                        stmp = "cm";
                                                        // Layer thicknesses default to centimetres. The
                                                        // table's UM attribute switches the factor to 1000
                                                        // for "m" or 1 for "mm", and this comparison is
                                                        // case-sensitive.
                                                        double mmcm = 10; // cm
                                                        if (root.SelectSingleNode("INPUT/Materiali_Shell_Xlam_1") != null
                                                            && root.SelectSingleNode("INPUT/Materiali_Shell_Xlam_1").Attributes.GetNamedItem("UM") != null)
                                                        {
                                                            stmp = root.SelectSingleNode("INPUT/Materiali_Shell_Xlam_1").Attributes.GetNamedItem("UM").Value;
                                                        }
                                                        if (stmp == "m"){mmcm = 1000;}
                                                        if (stmp == "mm"){mmcm = 1;}
                                                        // The layer list is replaced, not appended to, so
                                                        // the defaults from inizializza_default do not mix
                                                        // with the file's layers.
                                                        PF.XLam.strati = new List<double>();
                                                        // Every attribute whose name starts with "sp_" adds
                                                        // one layer, in the attribute order of the material
                                                        // node.
                                                        foreach (XmlAttribute attr1 in Nmat.Attributes)
                                                        {
                                                            if (attr1.Name.StartsWith("sp_"))
                                                            {
                                                                stmp = attr1.Value;
                                                                // The thickness is converted to millimetres and zero
                                                                // values are dropped. For example, sp_1="3" and
                                                                // sp_2="0" in centimetres give the single layer 30.
                                                                a = (mmcm * clFunctionsGen.func_converti_stringE_to_db(stmp));// SPESSORE MM
                                                                if (a != 0)
                                                                {
                                                                    PF.XLam.strati.Add(a);
                                                                }
                                                            }
                                                        }
                                                        // The setto is tied to the floor whose h_fond
                                                        // matched the level quota.
                                                        PF.piano = piano.numero;
                                                        
                                                        //filo in
                                                        stmp = Node2.Attributes.GetNamedItem("fil_in").Value;
                                                        numfilo = clFunctionsGen.func_converti_string_to_int(stmp);
                                                        // The setto is kept only when both grid lines exist
                                                        // in Fili. Otherwise it never reaches Pareti_PF, and
                                                        // every later step ignores it.
                                                        PF.filo_in = clFunctionsGen.func_Find_filofisso("", numfilo, ref this.struttura_platformframe.Fili);                                                            
                                                        if (PF.filo_in != null)
                                                        {
                                                            //filo fin
                                                            stmp = Node2.Attributes.GetNamedItem("fil_fin").Value;
                                                            numfilo = clFunctionsGen.func_converti_string_to_int(stmp);
                                                            // The end grid line is resolved only after the start
                                                            // one is found, so a missing start line skips the
                                                            // setto without further lookups.
                                                            PF.filo_fin = clFunctionsGen.func_Find_filofisso("", numfilo, ref this.struttura_platformframe.Fili);
                                                            if (PF.filo_fin != null)
                                                            {
                                                                //scost in.X                                                                
                                                                stmp = Node2.Attributes.GetNamedItem("Dxi").Value;
                                                                a = clFunctionsGen.func_converti_string_to_db(stmp);
                                                                // The four offsets are stored as read, with no unit
                                                                // scaling, in the order start X, start Y, end X, end
                                                                // Y.
                                                                PF.scostamenti_fili[0] = a;
                                                                //scost in.Y
                                                                stmp = Node2.Attributes.GetNamedItem("Dyi").Value;
                                                                a = clFunctionsGen.func_converti_string_to_db(stmp);
                                                                PF.scostamenti_fili[1] = a;
                                                                //scost fin.X                                                         
                                                                stmp = Node2.Attributes.GetNamedItem("Dxf").Value;
                                                                a = clFunctionsGen.func_converti_string_to_db(stmp);
                                                                PF.scostamenti_fili[2] = a;
                                                                //scost fin.Y
                                                                stmp = Node2.Attributes.GetNamedItem("Dyf").Value;
                                                                a = clFunctionsGen.func_converti_string_to_db(stmp);
                                                                PF.scostamenti_fili[3] = a;

                                                                //cambio la geometria del muro in funzione dei fili 
                                                                PF.numero = clFunctionsGen.get_numero_paretePF_new(ref Pareti_PF);
                                                                // After this Add, every entry of Pareti_PF has
                                                                // non-null filo_in and filo_fin, which the grid
                                                                // cleanup and the wall chaining below rely on.
                                                                Pareti_PF.Add(PF);
                                                                // -> parete standard importata + verifica geometria
                                                                clParete_PlatformFrame PareteStd = null;
                                                                // The standard-wall archive is scanned for a wall
                                                                // with the same section number; one standard wall is
                                                                // kept per section.
                                                                foreach (clParete_PlatformFrame P1 in this.struttura_platformframe.archivio_pareti)
                                                                {
                                                                    // xlam_controlla_dati runs on each archive wall
                                                                    // visited, by reference, before its section number
                                                                    // is compared, so walls before the match are also
                                                                    // passed through it.
                                                                    int esito = clFunctionsGen.xlam_controlla_dati(ref P1.XLam);
                                                                    if (P1.XLam.sez_num == PF.XLam.sez_num)
                                                                    {
                                                                        PareteStd = P1;break;
                                                                    }
                                                                }
                                                                // A new section number creates a new standard wall
                                                                // tagged "std", with layers copied from this setto
                                                                // and its geometry checked in VD1.
                                                                if (PareteStd == null)
                                                                {
                                                                    PareteStd = new clParete_PlatformFrame();
                                                                    PareteStd.tipo = 2;
                                                                    PareteStd.inizializza_default(2);
                                                                    PareteStd.tag = "std";
                                                                    PareteStd.XLam.sez_num = PF.XLam.sez_num;
                                                                    PareteStd.XLam.copia_da_parete(ref PF, false);
                                                                    this.struttura_platformframe.archivio_pareti.Add(PareteStd);
                                                                    // The number is assigned after the Add, so
                                                                    // get_numero_paretePF_new sees the archive with the
                                                                    // new wall already in it.
                                                                    PareteStd.numero = clFunctionsGen.get_numero_paretePF_new(ref this.struttura_platformframe.archivio_pareti);
                                                                    this.verifica_geometria_parete_PF(PareteStd, ref this.VD1, true);
                                                                }
                                                                //XLam - prendo lo spessore dei vari layer
                                                                if (PareteStd != null)
                                                                {
                                                                    // The layers are copied from the setto even when the
                                                                    // standard wall already existed, so it ends up with
                                                                    // the data of the last setto using that section.
                                                                    PareteStd.XLam.copia_da_parete(ref PF, false);
                                                                }
                                                                // num_archivio_std links the setto to its standard
                                                                // wall; the wall assembly later copies it to the 3D
                                                                // wall built from its first setto.
                                                                PF.num_archivio_std = PareteStd.numero;
                                                                // Geometry is first derived from the grid lines and
                                                                // offsets; then the base elevation and height are
                                                                // overwritten below.
                                                                PF.func_geometria_da_fili();
                                                                //NB - Devo sempre far partire la parete dalla quota del piano inferiore
                                                                PF.Pin[2] = piano.h_fond - piano.h_interpiano;
                                                                PF.Pfin[2] = piano.h_fond - piano.h_interpiano;
                                                                PF.h = piano.h_interpiano;
                                                               
                                                                //cerco gli scostamenti sopra per inizio e fine parete
                                                                stmp = "INPUT/QUOTE_NODI/nodo[" + "@filo='" + PF.filo_in.numero.ToString() + "' and @piano='" + piano.numero.ToString() + "']";
                                                                XmlNode Nq = root.SelectSingleNode(stmp);
                                                                if (Nq != null && Nq.Attributes.GetNamedItem("Dquota")!=null)
                                                                {                                                                        
                                                                    stmp = Nq.Attributes.GetNamedItem("Dquota").Value;
                                                                    // The end line follows the same rule into
                                                                    // scostamenti_z_sup[1]. The wall assembly copies
                                                                    // these offsets to the 3D walls that share the grid
                                                                    // lines.
                                                                    a = 10 * clFunctionsGen.func_converti_string_to_db(stmp);
                                                                    PF.scostamenti_z_sup[0] = a;
                                                                }

                                                                stmp = "INPUT/QUOTE_NODI/nodo[" + "@filo='" + PF.filo_fin.numero.ToString() + "' and @piano='" + piano.numero.ToString() + "']";
                                                                Nq = root.SelectSingleNode(stmp);
                                                                if (Nq != null && Nq.Attributes.GetNamedItem("Dquota") != null)
                                                                {
                                                                    stmp = Nq.Attributes.GetNamedItem("Dquota").Value;
                                                                    a = 10 * clFunctionsGen.func_converti_string_to_db(stmp);
                                                                    PF.scostamenti_z_sup[1] = a;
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
                        }
                    }
                    catch (Exception EX)
                    {
                        // A setti error ends the loop at the failing setto and is reported; the
                        // setti added before it stay in Pareti_PF.
                        MessageBox.Show("Impossibile importare correttamente i dati dei setti (impalcati):\n" + EX.Message);
                    }
                    if (bln_editnodi)
                    {
                        this.struttura_platformframe = new clStruttura_platform_frame();
                        return false;
                    }
                    #endregion
                    //
                    #region setti - aperture
                    //gestisce le aperture dei setti prima di importare i nodi e le travi
                    try
                    {
                        // Openings are attached to the 2D setti before the 3D walls are assembled,
                        // because the assembly copies each setto's openings onto the wall.
                        foreach (XmlNode Node1 in root.SelectNodes("INPUT/FORI_SETTI_IMPALCATI"))
                        {
                            double quota;
                            // A level needs both quota and UM to be read, and its quota is matched
                            // to a floor by the same exact rule as for setti.
                            if (Node1.Attributes.GetNamedItem("quota") != null 
                                && Node1.Attributes.GetNamedItem("UM") != null)
                            {
                                // The quota text is stripped and scaled by 1000 exactly as for
                                // setti, so both blocks find the same floor for the same quota
                                // string.
                                stmp = Node1.Attributes.GetNamedItem("quota").Value;
                                stmp = stmp.Replace("m", "").Replace(" ", "");
                                quota = 1000 * clFunctionsGen.func_converti_string_to_db(stmp);
                                piano = new clPiano();
                                piano = null;
                                foreach (clPiano piano1 in this.struttura_platformframe.Piani)
                                {
                                    if (piano1.h_fond != 0)
                                    {
                                        if (piano1.h_fond == quota)
                                        {
                                            piano = piano1; break;
                                        }
                                    }
                                }
                                // Openings on a level without a matching floor are dropped without
                                // a message.
                                if (piano != null)
                                {
                                    // A foro_setto is read only when it has all six attributes.
                                    foreach (XmlNode Node2 in Node1.SelectNodes("foro_setto"))
                                    {
                                        if (Node2.Attributes.GetNamedItem("setto_num") != null
                                            && Node2.Attributes.GetNamedItem("foro_num") != null
                                            && Node2.Attributes.GetNamedItem("b") != null
                                            && Node2.Attributes.GetNamedItem("h") != null
                                            && Node2.Attributes.GetNamedItem("x") != null
                                            && Node2.Attributes.GetNamedItem("y") != null)
                                        {
                                            // The opening is matched by 2D number and floor, and
                                            // it is added to every setto that matches both.
                                            string setto_num = Node2.Attributes.GetNamedItem("setto_num").Value;
                                            foreach (clParete_PlatformFrame P1 in Pareti_PF)
                                            {
                                                // CDS_asta2D_num holds the setto's numero text, so
                                                // setto_num must match it character for character.
                                                if (P1.trave.CDS_asta2D_num == setto_num && P1.piano == piano.numero)
                                                {
                                                    //aggiungo la singola apertura
                                                    clApertura asup = new clApertura();
                                                    stmp = Node2.Attributes.GetNamedItem("foro_num").Value;
                                                    asup.numero = clFunctionsGen.func_converti_string_to_int(stmp);
                                                    //
                                                    stmp = Node2.Attributes.GetNamedItem("b").Value;
                                                    a = clFunctionsGen.func_converti_string_to_db(stmp);
                                                    // The width, height and x, y position are each
                                                    // scaled by a fixed 10; for example, x="120" gives
                                                    // 1200.
                                                    asup.b = 10 * a;
                                                    //
                                                    stmp = Node2.Attributes.GetNamedItem("h").Value;
                                                    a = clFunctionsGen.func_converti_string_to_db(stmp);
                                                    asup.h = 10 * a;
                                                    //
                                                    stmp = Node2.Attributes.GetNamedItem("x").Value;
                                                    a = clFunctionsGen.func_converti_string_to_db(stmp);
                                                    asup.x = 10 * a;
                                                    //
                                                    stmp = Node2.Attributes.GetNamedItem("y").Value;
                                                    a = clFunctionsGen.func_converti_string_to_db(stmp);
                                                    asup.y = 10 * a;
                                                    // An opening that matches no setto is dropped
                                                    // without a message.
                                                    P1.Aperture.Add(asup);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception EX)
                    {
                        // An opening error is reported; setti already processed keep the openings
                        // added to them.
                        MessageBox.Show("Impossibile importare correttamente i dati dei fori setti (impalcati):\n" + EX.Message);
                    }
                    if (bln_editnodi)
                    {
                        this.struttura_platformframe = new clStruttura_platform_frame();
                        return false;
                    }
                    #endregion
                    //                        
                    #region cancella fili in eccesso
                    List<clFilo> listtmp = new List<clFilo>();
                    // Grid lines not used as the start or end of any setto are collected first and
                    // removed afterwards, because removing items from Fili inside this foreach
                    // would throw InvalidOperationException.
                    foreach(clFilo F1 in this.struttura_platformframe.Fili)
                    {
                        bool trovato = false;
                        foreach (clParete_PlatformFrame P1 in Pareti_PF)
                        {
                            // The wall assembly looks up shell corners only in Fili, so grid lines
                            // removed here can never become the ends of a 3D wall.
                            if ((P1.filo_in.numero == F1.numero) || (P1.filo_fin.numero == F1.numero))
                            {
                                trovato = true;break;
                            }
                        }
                        if (!trovato)
                        {
                            listtmp.Add(F1);
                        }
                    }
                    // Each collected grid line is removed from both lists until the temporary list
                    // is empty.
                    while (listtmp.Count !=0)
                    {
                        Filo = listtmp[0];
                        this.struttura_platformframe.Fili.Remove(Filo);
                        listtmp.Remove(Filo);
                    }
                    #endregion
                    //
                    #region shell, nodi spaziale, sollecitazioni
                    //prendo i nodi spaziali della shell            
                    XmlNode Nshells = root.SelectSingleNode("INPUT/SHELL_SPAZIALI");
                    // The shell table, the 3D node table and the X-Lam forces are all needed to
                    // assemble walls; if any of them is missing the whole assembly block is
                    // skipped.
                    XmlNode Nodispaziale = root.SelectSingleNode("INPUT/NODI_SPAZIALE");
                    XmlNode NSollecitazioni = root.SelectSingleNode("CARICHI/SOLLECITAZIONI_XLAM");
                    // Any DATI_PARETI_XLAM left by an earlier run is removed and a new one
                    // created, so repeated imports do not stack up records.
                    XmlNode Nparete_det = root.SelectSingleNode("DATI_PARETI_XLAM");
                    if (Nparete_det != null) { root.RemoveChild(Nparete_det); }
                    // The new node belongs to myXML, and its parete records are appended only for
                    // walls that are accepted.
                    Nparete_det = myXML.CreateElement("DATI_PARETI_XLAM");
                    root.AppendChild(Nparete_det);
                    //quota inizio e quota fine                   
                    clFunctionsGen.piani_ordina(ref this.struttura_platformframe.Piani, false);
                    // piano_max first holds the number of the last floor after sorting; inside the
                    // wall loop it is reused as a 1-based index into quote_piani.
                    int piano_max = this.struttura_platformframe.Piani[this.struttura_platformframe.Piani.Count - 1].numero;
                    // quote_piani holds one [start, end] pair per floor in sorted order. The end
                    // is h_fond; the start is the h_fond of the last seismic floor before it, or 0
                    // at first. For example, 3000 (seismic), 4500 (not seismic) and 6000 (seismic)
                    // give [0,3000], [3000,4500] and [3000,6000].
                    List<double[]> quote_piani = new List<double[]>();
                    // Starting at 0 makes the first floor's wall span from the bottom of the
                    // structure.
                    a = 0; // inizia dove comincia la struttura
                    // Only floors with sismico equal to 1 move the start, so walls above a
                    // non-seismic floor still begin at the last seismic level.
                    foreach (clPiano P1 in this.struttura_platformframe.Piani)
                    {
                        b = P1.h_fond;
                        quote_piani.Add(new double[] { a, b });
                        if (P1.sismico == 1)
                        {
                            a = b;
                        }
                    }
                    //
                    int num_parete = -1;
                    // Inside this block each parete node of GEOMETRIA_XLAM produces at most one 3D
                    // wall per floor.
                    if (Nshells != null && Nodispaziale != null && NSollecitazioni != null)
                    {
                        //carico singola parete
                        foreach (XmlNode Node1 in root.SelectNodes("CARICHI/GEOMETRIA_XLAM/parete"))
                        {
                            // Each parete has its own try, so an exception ends only that wall
                            // (with a message) and the next parete is still processed.
                            try
                            {
                                // The parete attribute is required: reading its Value when it is
                                // absent throws and skips this wall.
                                num_parete = 0;
                                if (Node1.Attributes.GetNamedItem("parete").Value != null)
                                {
                                    stmp = Node1.Attributes.GetNamedItem("parete").Value;
                                    num_parete = clFunctionsGen.func_converti_string_to_int(stmp);
                                }
                                //unità di misura
                                double mmcm = 1000;
                                // The wall's UM sets mmcm for plan coordinates and abscissae: 1000
                                // by default, 1 for "mm" and 10 for "cm". Section quotas are still
                                // scaled by a fixed 1000 below.
                                if (Node1.Attributes.GetNamedItem("UM").Value != null)
                                {
                                    stmp = Node1.Attributes.GetNamedItem("UM").Value;
                                    if (stmp == "mm") { mmcm = 1; }
                                    if (stmp == "cm") { mmcm = 10; }
                                }
                                //creo le pareti
                                double q_in = 0;
                                // The index restarts at 0 for each parete, so quote_piani is
                                // walked in step with the sorted floor list.
                                piano_max = 0;                                
                                foreach (clPiano piano1 in this.struttura_platformframe.Piani)
                                {
                                    piano_max++;
                                    q_in = quote_piani[piano_max - 1][0];
                                    // A floor whose end elevation is 0 builds no wall, so a floor
                                    // at elevation 0 contributes nothing.
                                    double q_fin = quote_piani[piano_max - 1][1];
                                    //verifica che non sia l'ultimo piano
                                    if (q_fin != 0)
                                    {
                                        // The start section is the first sezione whose quota
                                        // (times 1000) reaches the floor's start elevation q_in.
                                        XmlNode nsez1_pareteM = null;
                                        // conto counts the sezione nodes sharing that section
                                        // number, since one section can be split over several
                                        // nodes.
                                        int conto = 0;
                                        int numshellm = 0;
                                        //cerco la prima sezione che sta sopra la quota inferiore del piano
                                        foreach (XmlNode N1 in Node1.SelectNodes("sezione"))
                                        {
                                            // Sezione nodes lacking quota or num are passed over
                                            // in both searches.
                                            if (N1.Attributes.GetNamedItem("quota") != null && N1.Attributes.GetNamedItem("num") != null)
                                            {
                                                stmp = N1.Attributes.GetNamedItem("quota").Value;
                                                // For example, quota "3.00" gives 3000, which
                                                // qualifies when q_in is 3000.
                                                double quota_tmp = 1000 * clFunctionsGen.func_converti_string_to_db(stmp);
                                                if (quota_tmp >= q_in)
                                                {
                                                    nsez1_pareteM = N1;
                                                    stmp = N1.Attributes.GetNamedItem("num").Value;
                                                    numshellm = clFunctionsGen.func_converti_string_to_int(stmp);
                                                    // The count uses an XPath filter on num, so it finds
                                                    // every node with that exact number text anywhere
                                                    // among this wall's sezione children.
                                                    conto = Node1.SelectNodes("sezione[@num='" + numshellm + "']").Count;
                                                    break;
                                                }
                                            }
                                        }

                                        // Without a start section the wall is not built for this
                                        // floor.
                                        if (nsez1_pareteM != null && conto >= 1)
                                        {
                                            //cerco l'ultima sezione che non supera la quota superiore del piano
                                            XmlNode nsez1_pareteF = null;
                                            int numshellm_f = 0;
                                            // The end section is the last sezione with quota
                                            // between q_in and q_fin. The loop stops at the first
                                            // quota above q_fin, so it assumes sezione nodes come
                                            // in rising quota order.
                                            foreach (XmlNode N1 in Node1.SelectNodes("sezione"))
                                            {
                                                if (N1.Attributes.GetNamedItem("quota") != null && N1.Attributes.GetNamedItem("num") != null)
                                                {
                                                    stmp = N1.Attributes.GetNamedItem("quota").Value;
                                                    double quota_tmp = 1000 * clFunctionsGen.func_converti_string_to_db(stmp);
                                                    if (quota_tmp >= q_in)
                                                    {
                                                        // The break stops the search at the first section
                                                        // above the floor, leaving the last section that
                                                        // fits as the end section.
                                                        if (quota_tmp > q_fin) { break; }
                                                        nsez1_pareteF = N1;
                                                        stmp = N1.Attributes.GetNamedItem("num").Value;
                                                        numshellm_f = clFunctionsGen.func_converti_string_to_int(stmp);
                                                    }
                                                }
                                            }
                                            // Only these seven attributes are checked; asc_in and
                                            // asc_fin are read without a check, and if absent the
                                            // exception skips the wall.
                                            if (nsez1_pareteF != null
                                                && nsez1_pareteM.Attributes.GetNamedItem("quota") != null
                                                && nsez1_pareteM.Attributes.GetNamedItem("x3d") != null
                                                && nsez1_pareteM.Attributes.GetNamedItem("y3d") != null
                                                && nsez1_pareteF.Attributes.GetNamedItem("quota") != null
                                                && nsez1_pareteF.Attributes.GetNamedItem("x3d") != null
                                                && nsez1_pareteF.Attributes.GetNamedItem("y3d") != null)
                                            {
                                                //inizio parete standard
                                                double[] pin_3D = new double[2];
                                                // pin_3D is the plan position of the start section
                                                // in millimetres. The chaining loop uses it to check
                                                // that a setto's line passes within 20 of it.
                                                stmp = nsez1_pareteM.Attributes.GetNamedItem("x3d").Value;
                                                a = clFunctionsGen.func_converti_string_to_db(stmp);
                                                pin_3D[0] = mmcm * a;
                                                stmp = nsez1_pareteM.Attributes.GetNamedItem("y3d").Value;
                                                a = clFunctionsGen.func_converti_string_to_db(stmp);
                                                pin_3D[1] = mmcm * a;
                                                //
                                                stmp = nsez1_pareteM.Attributes.GetNamedItem("asc_in").Value;
                                                // The abscissae along the wall give its width: PF.b
                                                // = asc_fin − asc_in, for example 1.0 to 5.2 metres
                                                // gives 4200.
                                                double asc_in = mmcm * clFunctionsGen.func_converti_string_to_db(stmp);
                                                stmp = nsez1_pareteM.Attributes.GetNamedItem("asc_fin").Value;
                                                double asc_fin = mmcm * clFunctionsGen.func_converti_string_to_db(stmp);
                                                //
                                                int ntratti_in = nsez1_pareteM.SelectNodes("tratto").Count;
                                                // The start section's first tratto and the end
                                                // section's last tratto must both exist and name a
                                                // shell.
                                                int ntratti_fin = nsez1_pareteF.SelectNodes("tratto").Count;
                                                if (ntratti_in >= 1 && ntratti_fin >= 1)
                                                {
                                                    // SelectSingleNode returns the first tratto; the end
                                                    // section's last tratto is taken by index from its
                                                    // node list.
                                                    XmlNode Ntratto_in = nsez1_pareteM.SelectSingleNode("tratto");
                                                    XmlNode Ntratto_fin = nsez1_pareteF.SelectNodes("tratto")[ntratti_fin - 1];
                                                    if (Ntratto_fin != null
                                                        && Ntratto_fin.Attributes.GetNamedItem("shell") != null
                                                        && Ntratto_in.Attributes.GetNamedItem("shell") != null)
                                                    {
                                                        // shellnum_i and shellnum_f become the grid numbers
                                                        // of the wall's start and end. A value of 0 means
                                                        // not found and blocks the wall.
                                                        int shellnum_i = 0;
                                                        int shellnum_f = 0;
                                                        // Fili_shells collects the distinct grid lines
                                                        // touched by the shells of all sezione nodes with
                                                        // the start section number.
                                                        List<clFilo> Fili_shells = new List<clFilo>(); //lista fili
                                                        // The node list is re-queried on each pass, so the
                                                        // count and the item at sh1 come from the same XPath
                                                        // result.
                                                        for (int sh1 = 0; sh1 < Node1.SelectNodes("sezione[@num='" + numshellm.ToString() + "']").Count; sh1++)
                                                        {
                                                            //ciclo le sezioni che implicano la shell
                                                            XmlNode N4 = Node1.SelectNodes("sezione[@num='" + numshellm.ToString() + "']")[sh1];
                                                            //dalla shell ricavo i fili 3D corrispondenti
                                                            foreach (XmlNode N5 in N4.SelectNodes("tratto"))
                                                            {
                                                                // Each tratto's shell is looked up in SHELL_SPAZIALI
                                                                // by numero; a tratto whose shell is absent adds no
                                                                // grid lines.
                                                                stmp = N5.Attributes.GetNamedItem("shell").Value;
                                                                XmlNode Nshell = Nshells.SelectSingleNode("shell[@numero='" + stmp + "']");
                                                                if (Nshell != null)
                                                                {
                                                                    if (Nshell.Attributes.GetNamedItem("Filo_1") != null && Nshell.Attributes.GetNamedItem("Filo_2") != null)
                                                                    {
                                                                        string stmp1 = Nshell.Attributes.GetNamedItem("Filo_1").Value;
                                                                        string stmp2 = Nshell.Attributes.GetNamedItem("Filo_2").Value;
                                                                        // When Filo_1 equals Filo_2, the second corner falls
                                                                        // back to Filo_3 and then to Filo_4. For example,
                                                                        // Filo_1=5, Filo_2=5, Filo_3=8 gives the pair 5 and
                                                                        // 8.
                                                                        if (stmp1 == stmp2 && Nshell.Attributes.GetNamedItem("Filo_3") != null)
                                                                        {
                                                                            stmp2 = Nshell.Attributes.GetNamedItem("Filo_3").Value;
                                                                        }
                                                                        if (stmp1 == stmp2 && Nshell.Attributes.GetNamedItem("Filo_4") != null)
                                                                        {
                                                                            stmp2 = Nshell.Attributes.GetNamedItem("Filo_4").Value;
                                                                        }
                                                                        // Each corner is added only when it exists in Fili
                                                                        // and is not yet in Fili_shells, so the list holds
                                                                        // each grid line once.
                                                                        int filo1_num = clFunctionsGen.func_converti_string_to_int(stmp1);
                                                                        clFilo Filo_comparazione1 = clFunctionsGen.func_Find_filofisso("", filo1_num, ref this.struttura_platformframe.Fili);
                                                                        clFilo Filo1 = clFunctionsGen.func_Find_filofisso("", filo1_num, ref Fili_shells);
                                                                        if (Filo_comparazione1 != null && Filo1 == null)
                                                                        {
                                                                            Fili_shells.Add(Filo_comparazione1);
                                                                        }
                                                                        int filo2_num =clFunctionsGen.func_converti_string_to_int(stmp2);
                                                                        clFilo Filo_comparazione2 = clFunctionsGen.func_Find_filofisso("", filo2_num, ref this.struttura_platformframe.Fili);
                                                                        clFilo Filo2 = clFunctionsGen.func_Find_filofisso("", filo2_num, ref Fili_shells);
                                                                        if (Filo_comparazione2 != null && Filo2 == null)
                                                                        {
                                                                            Fili_shells.Add(Filo_comparazione2);
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        // With fewer than two distinct grid lines no wall
                                                        // can be defined for this floor.
                                                        if (Fili_shells.Count >= 2)
                                                        {
                                                            // With exactly two lines, the ends are taken in the
                                                            // order the shells were met.
                                                            if (Fili_shells.Count == 2)
                                                            {
                                                                shellnum_i = Fili_shells[0].numero;
                                                                shellnum_f = Fili_shells[1].numero;
                                                            }
                                                            else
                                                            {
                                                                // With more than two, each line gets the sum of its
                                                                // distances to all the others. The ends of a
                                                                // straight run have the largest sums: lines at x =
                                                                // 0, 2000 and 5000 give 7000, 5000 and 8000.
                                                                List<double[]> distanze = new List<double[]>();
                                                                foreach (clFilo F1 in Fili_shells)
                                                                {
                                                                    double totdist = 0;
                                                                    foreach (clFilo F2 in Fili_shells)
                                                                    {
                                                                        c = clFunctionsGen.geomDistance(
                                                                           new double[] { F1.x, F1.y },
                                                                           new double[] { F2.x, F2.y }
                                                                        );
                                                                        totdist = totdist + c;
                                                                    }
                                                                    distanze.Add(new double[] { totdist, F1.numero });
                                                                }
                                                                // The list is sorted on the distance column by the
                                                                // helper, and the first two distinct grid numbers
                                                                // are then taken in that order.
                                                                clFunctionsGen.func_ordina_List_array_double(distanze, 0, false);
                                                                shellnum_i = -1;
                                                                shellnum_f = -1;
                                                                // Each entry is checked against both picks so the
                                                                // same grid line cannot be chosen twice; the loop
                                                                // stops once both picks are set.
                                                                foreach (double[] di1 in distanze)
                                                                {
                                                                    int numfilo1 = (int)di1[1];
                                                                    if (numfilo1 != shellnum_i && numfilo1 != shellnum_f)
                                                                    {
                                                                        if (shellnum_i < 0)
                                                                        {
                                                                            shellnum_i = numfilo1;
                                                                        }
                                                                        else if (shellnum_f < 0)
                                                                        {
                                                                            shellnum_f = numfilo1;
                                                                        }
                                                                        else if (shellnum_f > 0 && shellnum_i > 0)
                                                                        {
                                                                            break;
                                                                        }
                                                                    }
                                                                }
                                                                // A pick still unset becomes 0, which fails the
                                                                // check just below, so no wall is built.
                                                                if (shellnum_i < 0) { shellnum_i = 0; }
                                                                if (shellnum_f < 0) { shellnum_f = 0; }
                                                            }
                                                            //
                                                            if (shellnum_i != 0 && shellnum_f != 0)
                                                            {
                                                                // If the first grid line collected was picked as the
                                                                // end, the two ends are swapped, so the wall starts
                                                                // at the line of the first shell.
                                                                if (Fili_shells[0].numero == shellnum_f)
                                                                {
                                                                    int tmp = shellnum_i;
                                                                    shellnum_i = shellnum_f;
                                                                    shellnum_f = tmp;
                                                                }

                                                                // The 3D wall starts from type-2 defaults; its
                                                                // floor, elevation, size and grid lines are set
                                                                // below.
                                                                clParete_PlatformFrame PF = new clParete_PlatformFrame();
                                                                PF.tipo = 2;
                                                                PF.inizializza_default(2);
                                                                // With more than two floors the number is piano×1000
                                                                // + num_parete, so floor 2 and wall 15 give 2015;
                                                                // the force import strips the thousands again.
                                                                PF.numero = num_parete; 
                                                                PF.trave.tag = numshellm.ToString() + "|" + numshellm_f.ToString(); //importante x caratt.combinate
                                                                // With two floors or fewer, the raw num_parete is
                                                                // kept, so it can repeat across floors.
                                                                if (this.struttura_platformframe.Piani.Count > 2)
                                                                {
                                                                    PF.numero = (piano1.numero * 1000) + num_parete;
                                                                }
                                                                PF.piano = piano1.numero;
                                                                // The wall base is the floor's start elevation,
                                                                // which may lie below the previous floor when that
                                                                // floor is not seismic.
                                                                PF.Pin[2] = q_in; //quota
                                                                // The height spans the whole range from q_in to
                                                                // q_fin; for example, [3000, 6000] gives 3000.
                                                                PF.h = q_fin - q_in;
                                                                PF.b = asc_fin - asc_in;
                                                                // Walls narrower than 50 are not built.
                                                                if (!(PF.b < 50))
                                                                {
                                                                    //conteggio spessore e aperture
                                                                    double totb = 0,
                                                                        Lastb = 0;
                                                                    // Both end grid lines are looked up again in Fili; a
                                                                    // missing one stops the wall.
                                                                    clFilo Filo_in_parete = clFunctionsGen.func_Find_filofisso("", shellnum_i, ref this.struttura_platformframe.Fili);
                                                                    if (Filo_in_parete != null)
                                                                    {
                                                                        clFilo Filo_fin_parete = clFunctionsGen.func_Find_filofisso("", shellnum_f, ref this.struttura_platformframe.Fili);
                                                                        if (Filo_fin_parete != null)
                                                                        {
                                                                            PF.filo_in = Filo_in_parete;
                                                                            // The plan coordinates come from the grid lines and
                                                                            // the elevation is kept; both ends share the base
                                                                            // elevation.
                                                                            PF.Pin = new double[] { Filo_in_parete.x, Filo_in_parete.y, PF.Pin[2] };
                                                                            PF.filo_fin = Filo_fin_parete;
                                                                            PF.Pfin = new double[] { Filo_fin_parete.x, Filo_fin_parete.y, PF.Pin[2] };
                                                                            // func_geometria_da_fili refreshes the geometry from
                                                                            // the grid lines before the angle and the chaining
                                                                            // tests use Pin and Pfin.
                                                                            PF.func_geometria_da_fili();
                                                                            int np = piano1.numero;
                                                                            // A floor numbered 0 builds no wall.
                                                                            if (np != 0)
                                                                            {
                                                                                // alfa is the plan angle from Pin to Pfin; the
                                                                                // chaining loop compares it with each setto's angle.
                                                                                PF.alfa = clFunctionsGen.geomAngle(PF.Pin, PF.Pfin);
                                                                                // InversoVett is reset for each candidate setto; it
                                                                                // marks a setto whose direction runs opposite to the
                                                                                // wall.
                                                                                bool InversoVett = false;// verifico che parta dalla direzione giusta
                                                                                // idxfili holds "-n-" tokens for the setti already
                                                                                // attached, so the Contains test stops a setto being
                                                                                // used twice in one wall.
                                                                                string idxfili = "-";
                                                                                // Nsetti_imp is a record of how this wall was built.
                                                                                // It is appended to DATI_PARETI_XLAM only if the
                                                                                // wall is accepted after its forces are read.
                                                                                XmlNode Nsetti_imp = myXML.CreateElement("parete");
                                                                                ((XmlElement)(Nsetti_imp)).SetAttribute("num_imported", num_parete.ToString());
                                                                                ((XmlElement)(Nsetti_imp)).SetAttribute("numero", PF.numero.ToString());
                                                                                ((XmlElement)(Nsetti_imp)).SetAttribute("piano", PF.piano.ToString());
                                                                                ((XmlElement)(Nsetti_imp)).SetAttribute("nsez0", numshellm.ToString());
                                                                                ((XmlElement)(Nsetti_imp)).SetAttribute("nsezF", numshellm_f.ToString());
                                                                                ((XmlElement)(Nsetti_imp)).SetAttribute("filoIn", shellnum_i.ToString());
                                                                                ((XmlElement)(Nsetti_imp)).SetAttribute("filoFin", shellnum_f.ToString());
                                                                                // The setti node receives one child per attached
                                                                                // setto with its 2D number, floor and 3D number.
                                                                                XmlNode Nsetti_imp1 = myXML.CreateElement("setti");
                                                                                Nsetti_imp.AppendChild(Nsetti_imp1);
                                                                                //(inizio parete,fine parete)                                                             
                                                                                double alfa1 = clFunctionsGen.geomAngle(PF.Pin, PF.Pfin);
                                                                                // pin_parete and pfin_parete are the plan ends of
                                                                                // the wall; the distance tests all work on these 2D
                                                                                // points.
                                                                                double[] pin_parete = new double[] { PF.Pin[0], PF.Pin[1] };
                                                                                double[] pfin_parete = new double[] { PF.Pfin[0], PF.Pfin[1] };
                                                                                double[] Pin_setto = new double[2];
                                                                                // Each pass of the do-while attaches at most one
                                                                                // setto, the first unused one on the floor that lies
                                                                                // along the wall. Passes repeat until one finds none
                                                                                // (Lastb stays 0) or the attached widths reach PF.b
                                                                                // − 50. For example, with b 6000, setti of 2500 and
                                                                                // 3000 reach 5500, so a third pass is tried.
                                                                                do
                                                                                {
                                                                                    // Lastb is reset each pass; it stays 0 unless a
                                                                                    // setto is attached.
                                                                                    Lastb = 0;
                                                                                    // Only setti of the same floor with both grid lines
                                                                                    // set, not yet attached, are candidates.
                                                                                    foreach (clParete_PlatformFrame P1 in Pareti_PF) //setti del piano
                                                                                    {
                                                                                        InversoVett = false;
                                                                                        // This test, built from idxfili, np and the grid
                                                                                        // lines, is the gate before any geometry is
                                                                                        // computed.
                                                                                        if (!(idxfili.Contains("-" + P1.numero.ToString() + "-"))
                                                                                            && P1.piano == np 
                                                                                            && P1.filo_in != null 
                                                                                            && P1.filo_fin != null)
                                                                                        {
                                                                                            // PF.piano was already set from piano1, so this
                                                                                            // assignment applies only if it is below 1.
                                                                                            if (PF.piano < 1) { PF.piano = np; }
                                                                                            double[] Pin_tmpsetto = new double[] { P1.Pin[0], P1.Pin[1] };
                                                                                            double[] Pfin_tmpsetto = new double[] { P1.Pfin[0], P1.Pfin[1] };
                                                                                            double[] Pmid_tmpsetto = clFunctionsGen.geomMidPoint(Pin_tmpsetto, Pfin_tmpsetto);
                                                                                            // The setto's midpoint, then its start and then its
                                                                                            // end must each lie within 20 of the wall's line; a
                                                                                            // setto that fails any of these is passed over.
                                                                                            double distinpf_i = clFunctionsGen.geomDistance_Pt_fromRetta2Pti(Pmid_tmpsetto, pin_parete, pfin_parete);
                                                                                            // Each test uses "not greater than", so a distance
                                                                                            // of exactly 20 still passes.
                                                                                            if (!(distinpf_i > 20)) // verifico che il setto non sia troppo distante
                                                                                            {
                                                                                                distinpf_i = clFunctionsGen.geomDistance_Pt_fromRetta2Pti(Pin_tmpsetto, pin_parete, pfin_parete);
                                                                                                if (!(distinpf_i > 20))
                                                                                                {
                                                                                                    distinpf_i = clFunctionsGen.geomDistance_Pt_fromRetta2Pti(Pfin_tmpsetto, pin_parete, pfin_parete);
                                                                                                    if (!(distinpf_i > 20))
                                                                                                    {
                                                                                                        // alfa2m is the setto's own plan angle, compared
                                                                                                        // with the wall's angle to detect a reversed setto.
                                                                                                        double alfa2m = clFunctionsGen.geomAngle(P1.Pin, P1.Pfin);
                                                                                                        // The wall's start section point must also lie
                                                                                                        // within 20 of the setto's line, which rejects
                                                                                                        // parallel setti that are offset from the wall.
                                                                                                        double disty1 = clFunctionsGen.geomDistance_Pt_fromRetta2Pti(pin_3D, Pin_tmpsetto, Pfin_tmpsetto);
                                                                                                        if (!(disty1 > 20))
                                                                                                        {
                                                                                                            // The midpoint's distances to the two wall ends must
                                                                                                            // add up to at most PF.b + 10. For a 4000-long wall,
                                                                                                            // a midpoint at 1000 gives 4000 and passes, while
                                                                                                            // one 200 past the end gives 4400 and fails.
                                                                                                            distinpf_i = clFunctionsGen.geomDistance(pin_parete, Pmid_tmpsetto); // distanza dai due punti di inizio fine della parete
                                                                                                            double distfinpf = clFunctionsGen.geomDistance(pfin_parete, Pmid_tmpsetto);
                                                                                                            double dist_parete = distinpf_i + distfinpf;
                                                                                                            if (!(dist_parete > (10 + PF.b)))
                                                                                                            {
                                                                                                                // The cosine of the angle difference is below −0.5
                                                                                                                // when the directions differ by more than 120
                                                                                                                // degrees; a setto drawn end-to-start gives cos = −1
                                                                                                                // and is treated as reversed.
                                                                                                                double angoloPF_alfa1 = Math.Cos(alfa2m - alfa1);
                                                                                                                if (angoloPF_alfa1 < -0.5)
                                                                                                                {
                                                                                                                    InversoVett = true;
                                                                                                                }
                                                                                                                // dist1 is the distance from the wall start to the
                                                                                                                // setto's nearer end; it shifts the setto's openings
                                                                                                                // into wall coordinates.
                                                                                                                double dist1 = Math.Min(clFunctionsGen.geomDistance(pin_parete, Pin_tmpsetto), clFunctionsGen.geomDistance(pin_parete, Pfin_tmpsetto));
                                                                                                                //le quote vanno prese agli estremi della parete se coincidono con quelli del setto
                                                                                                                //altrimenti si cerca il colmo
                                                                                                                if (P1.scostamenti_z_sup[0] != 0 && P1.scostamenti_z_sup[1] != 0)
                                                                                                                {
                                                                                                                    // Top offsets are taken from the setto only when
                                                                                                                    // both of its offsets are non-zero. contst records
                                                                                                                    // whether any wall end shares a grid line with the
                                                                                                                    // setto.
                                                                                                                    int contst = 0;
                                                                                                                    //estremità iniziale
                                                                                                                    if (PF.filo_in.numero == P1.filo_in.numero && P1.scostamenti_z_sup[0] != 0 && InversoVett == false)
                                                                                                                    {
                                                                                                                        PF.scostamenti_z_sup[0] = P1.scostamenti_z_sup[0];
                                                                                                                        contst = 1;
                                                                                                                    }
                                                                                                                    if (PF.filo_in.numero == P1.filo_fin.numero && P1.scostamenti_z_sup[1] != 0)
                                                                                                                    {
                                                                                                                        if (InversoVett == true)
                                                                                                                        {
                                                                                                                            PF.scostamenti_z_sup[0] = P1.scostamenti_z_sup[1];
                                                                                                                            contst = 1;
                                                                                                                        }
                                                                                                                    }
                                                                                                                    //estremità finale
                                                                                                                    if (PF.filo_fin.numero == P1.filo_in.numero && P1.scostamenti_z_sup[0] != 0)
                                                                                                                    {
                                                                                                                        if (InversoVett == true)
                                                                                                                        {
                                                                                                                            PF.scostamenti_z_sup[1] = P1.scostamenti_z_sup[0];
                                                                                                                            contst = 1;
                                                                                                                        }
                                                                                                                    }
                                                                                                                    if (PF.filo_fin.numero == P1.filo_fin.numero && P1.scostamenti_z_sup[1] != 0 && InversoVett == false)
                                                                                                                    {
                                                                                                                        PF.scostamenti_z_sup[1] = P1.scostamenti_z_sup[1];
                                                                                                                        contst = 1;
                                                                                                                    }

                                                                                                                    // When no end is shared, the setto's higher top
                                                                                                                    // offset becomes a ridge candidate, kept if it is
                                                                                                                    // higher than the best seen, which starts at 0. For
                                                                                                                    // example, offsets 300 and 800 with the high end
                                                                                                                    // 2000 from the start and a start offset of 300 give
                                                                                                                    // colmo_x 2000 and colmo_h 500.
                                                                                                                    if (contst == 0)
                                                                                                                    {
                                                                                                                        //cerco la quota massima del setto e la sua distanza dall'inizio parete
                                                                                                                        double valmax = P1.scostamenti_z_sup[0];
                                                                                                                        // dist_tmp starts as the distance to the setto's
                                                                                                                        // start and switches to its end when that end is
                                                                                                                        // higher.
                                                                                                                        double dist_tmp = clFunctionsGen.geomDistance(Pin_tmpsetto, pin_parete);
                                                                                                                        if (P1.scostamenti_z_sup[1] > valmax)
                                                                                                                        {
                                                                                                                            valmax = P1.scostamenti_z_sup[1];
                                                                                                                            dist_tmp = clFunctionsGen.geomDistance(Pfin_tmpsetto, pin_parete);
                                                                                                                        }
                                                                                                                        // Pin_setto[1] holds the highest ridge seen so far
                                                                                                                        // and Pin_setto[0] its distance, so later setti
                                                                                                                        // replace the ridge only when they are higher.
                                                                                                                        if (Pin_setto[1] < valmax)
                                                                                                                        {
                                                                                                                            Pin_setto[1] = valmax;
                                                                                                                            Pin_setto[0] = dist_tmp;
                                                                                                                            PF.colmo_x = dist_tmp;
                                                                                                                            PF.colmo_h = valmax - PF.scostamenti_z_sup[0];
                                                                                                                        }
                                                                                                                    }
                                                                                                                }
                                                                                                                // Each setto opening is copied onto the wall with
                                                                                                                // its x moved into wall coordinates and its width,
                                                                                                                // height and y kept.
                                                                                                                foreach (clApertura A1 in P1.Aperture)
                                                                                                                {
                                                                                                                    // Each opening has its own try, so one failing
                                                                                                                    // opening is reported and the others are still
                                                                                                                    // copied.
                                                                                                                    try
                                                                                                                    {
                                                                                                                        // The x is shifted by dist1; for a reversed setto it
                                                                                                                        // is mirrored within the setto. With dist1 3000,
                                                                                                                        // setto b 2500 and an opening at x 500 with b 1000,
                                                                                                                        // the normal result is 3500 and the reversed one is
                                                                                                                        // 3000 + 2500 − 1500 = 4000.
                                                                                                                        double xpunt = dist1 + A1.x;
                                                                                                                        // The mirror uses the setto's width, so an opening
                                                                                                                        // near the setto's start ends up near its far end in
                                                                                                                        // wall coordinates.
                                                                                                                        if (InversoVett) { xpunt = dist1 + P1.b - (A1.x + A1.b); }
                                                                                                                        clApertura asup = new clApertura();
                                                                                                                        PF.Aperture.Add(asup);
                                                                                                                        asup.numero = PF.Aperture.Count;
                                                                                                                        asup.x = xpunt;
                                                                                                                        asup.b = A1.b;
                                                                                                                        asup.y = A1.y;
                                                                                                                        asup.h = A1.h;
                                                                                                                    }
                                                                                                                    catch (Exception EX)
                                                                                                                    {
                                                                                                                        string ms1 = "Errore in fase di import dell'apertura " + A1.numero + " per la parete " + num_parete.ToString() + ":\n\n" + EX.Message;
                                                                                                                        MessageBox.Show(ms1, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                                                                                    }
                                                                                                                }
                                                                                                                // Lastb takes the setto's width, which tells the
                                                                                                                // do-while that something was attached; a setto of
                                                                                                                // width 0 ends the chaining.
                                                                                                                Lastb = P1.b;
                                                                                                                // totb is not yet updated here, so this branch runs
                                                                                                                // for the first setto attached.
                                                                                                                if (totb == 0)
                                                                                                                {
                                                                                                                    //il primo setto determina i parametri della parete
                                                                                                                    PF.num_archivio_std = P1.num_archivio_std;
                                                                                                                    // The first attached setto also sets the wall's
                                                                                                                    // floor.
                                                                                                                    PF.piano = np;
                                                                                                                }
                                                                                                                // totb adds the widths of the attached setti; the
                                                                                                                // do-while compares it with PF.b − 50.
                                                                                                                totb = totb + Lastb;
                                                                                                                // The token is appended after attachment so the next
                                                                                                                // pass skips this setto.
                                                                                                                idxfili = idxfili + "-" + P1.numero.ToString() + "-";
                                                                                                                // The record of the attached setto is added under
                                                                                                                // the wall's setti node.
                                                                                                                XmlNode Nsetto = myXML.CreateElement("setto");
                                                                                                                Nsetti_imp1.AppendChild(Nsetto);
                                                                                                                ((XmlElement)(Nsetto)).SetAttribute("num_2D", P1.trave.CDS_asta2D_num);
                                                                                                                ((XmlElement)(Nsetto)).SetAttribute("piano", P1.piano.ToString());
                                                                                                                ((XmlElement)(Nsetto)).SetAttribute("num_3D", P1.numero.ToString());
                                                                                                                // The break ends the scan after one attachment; the
                                                                                                                // do-while then starts a fresh scan of Pareti_PF.
                                                                                                                break;
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    } // for setto del piano               
                                                                                } while (Lastb != 0 && (!(totb >= (PF.b - 50))));
                                                                                #region quote di calata pareti
                                                                                //ricerca quota iniziale e finale
                                                                                XmlNode Nsoll_parete = NSollecitazioni.SelectSingleNode("SOLLECITAZIONI_PARETE_XLAM[@parete='" + num_parete.ToString() + "']");
                                                                                // A wall with no force record for its number is not
                                                                                // added to the structure.
                                                                                if (Nsoll_parete != null)
                                                                                {
                                                                                    int loopshell =0;
                                                                                    // Each force sezione with the start section number
                                                                                    // and both abscissae adds one tratto [asc_in,
                                                                                    // asc_fin, 0, 0, 0] in millimetres.
                                                                                    foreach (XmlNode N4 in Nsoll_parete.SelectNodes("sezione[@num='" + numshellm.ToString() + "']"))
                                                                                    {
                                                                                        // Nodes lacking either abscissa add no tratto.
                                                                                        if (N4.Attributes.GetNamedItem("asc_in") != null
                                                                                         && N4.Attributes.GetNamedItem("asc_fin") != null)
                                                                                        {
                                                                                            stmp = N4.Attributes.GetNamedItem("asc_in").Value;
                                                                                            a = mmcm * clFunctionsGen.func_converti_string_to_db(stmp);
                                                                                            stmp = N4.Attributes.GetNamedItem("asc_fin").Value;
                                                                                            b = mmcm * clFunctionsGen.func_converti_string_to_db(stmp);
                                                                                            loopshell++;
                                                                                            // This ListTratti is later cleared and rebuilt when
                                                                                            // the forces are read in the last import block.
                                                                                            PF.XLam.ListTratti.Add(new double[] { a, b, 0, 0, 0 });                                                                                
                                                                                        }
                                                                                    }
                                                                                    // loopshell is recounted from the list, so it also
                                                                                    // covers tratti already present on the wall.
                                                                                    loopshell = PF.XLam.ListTratti.Count;
                                                                                    if (loopshell >= 1)
                                                                                    {
                                                                                        // The span runs from the first tratto's start to the
                                                                                        // last tratto's end; a span of 0 means the wall is
                                                                                        // not added.
                                                                                        totb = PF.XLam.ListTratti[loopshell - 1][1] - PF.XLam.ListTratti[0][0];
                                                                                        // Both grid lines are checked once more before the
                                                                                        // wall becomes part of the structure.
                                                                                        if (totb != 0 && PF.filo_in != null && PF.filo_fin != null)
                                                                                        {
                                                                                            // The wall is added before its top offsets and ridge
                                                                                            // are worked out below; those steps change the same
                                                                                            // object.
                                                                                            this.struttura_platformframe.Pareti.Add(PF);
                                                                                            PF.func_geometria_da_fili();
                                                                                            //aggiungiamo i dati al file XML per debug
                                                                                            Nparete_det.AppendChild(Nsetti_imp);
                                                                                            // isez_verifica keeps the start section number.
                                                                                            PF.XLam.isez_verifica = numshellm;
                                                                                            // importa_scostamenti turns on when QUOTE_NODI
                                                                                            // exists. It then blocks the geometric estimate of
                                                                                            // the top offsets below.
                                                                                            bool importa_scostamenti = false;
                                                                                            XmlNode Nsez1;
                                                                                            XmlNode Nsez2;
                                                                                            
                                                                                            // With QUOTE_NODI present, both top offsets are set
                                                                                            // from the nodes on the wall's grid lines and floor,
                                                                                            // scaled by 10, or 0 if absent, replacing any values
                                                                                            // taken from setti.
                                                                                            if (root.SelectSingleNode("INPUT/QUOTE_NODI") != null)
                                                                                            {                                                                                        
                                                                                                // The XPath filter needs both the filo and the piano
                                                                                                // attributes to equal the numbers as text.
                                                                                                stmp = "@filo='" + PF.filo_in.numero.ToString() + "' and @piano='" + PF.piano.ToString() + "'";
                                                                                                Nsez1 = root.SelectSingleNode("INPUT/QUOTE_NODI/nodo[" + stmp + "]");
                                                                                                stmp = "@filo='" + PF.filo_fin.numero.ToString() + "' and @piano='" + PF.piano.ToString() + "'";
                                                                                                Nsez2 = root.SelectSingleNode("INPUT/QUOTE_NODI/nodo[" + stmp + "]");
                                                                                                //cerco scostamenti inizio fine
                                                                                                a = 0;
                                                                                                // Dquota is scaled by a fixed 10, as in the setti
                                                                                                // block; for example, 25 gives 250.
                                                                                                if (Nsez1 != null && Nsez1.Attributes.GetNamedItem("Dquota") != null)
                                                                                                {
                                                                                                    //NB gli scostamenti nel progetto sono in cm
                                                                                                    stmp = Nsez1.Attributes.GetNamedItem("Dquota").Value;
                                                                                                    a = 10 * clFunctionsGen.func_converti_string_to_db(stmp); 
                                                                                                }
                                                                                                // The start offset is written even when no node is
                                                                                                // found, so it becomes 0 in that case.
                                                                                                PF.scostamenti_z_sup[0] = a;                                                                                        
                                                                                                a = 0;
                                                                                                if (Nsez2 != null && Nsez2.Attributes.GetNamedItem("Dquota") != null)
                                                                                                {
                                                                                                    stmp = Nsez2.Attributes.GetNamedItem("Dquota").Value;
                                                                                                    a = 10 * clFunctionsGen.func_converti_string_to_db(stmp); 
                                                                                                }
                                                                                                PF.scostamenti_z_sup[1] = a;
                                                                                                // From here on the top-edge estimate below no longer
                                                                                                // changes the offsets.
                                                                                                importa_scostamenti = true;
                                                                                            }
                                                                                            
                                                                                            //cerco i tratti iniziale e finale della sezione superiore
                                                                                            Nsez1 = null;
                                                                                            // The top edge is taken from the end section: the
                                                                                            // first tratto of its first node and the last tratto
                                                                                            // of its last node.
                                                                                            XmlNode Nsez1_2 = Node1.SelectSingleNode("sezione[@num='" + numshellm_f.ToString() + "']");
                                                                                            if (Nsez1_2 != null)
                                                                                            {
                                                                                                Nsez1 = Nsez1_2.SelectSingleNode("tratto");
                                                                                            }
                                                                                            Nsez2 = null;
                                                                                            int  np1 = 0;
                                                                                            // The nodes are counted first so the last one can be
                                                                                            // taken by index.
                                                                                            np1 = Node1.SelectNodes("sezione[@num='" + numshellm_f.ToString() + "']").Count;
                                                                                            if (np1 > 0)
                                                                                            {
                                                                                                // The last node with the end section number supplies
                                                                                                // the final tratto.
                                                                                                XmlNode Nsez1_2_fin = Node1.SelectNodes("sezione[@num='" + numshellm_f.ToString() + "']")[np1 - 1];
                                                                                                int npu = Nsez1_2_fin.SelectNodes("tratto").Count;
                                                                                                if (npu > 0)
                                                                                                {
                                                                                                    Nsez2 = Nsez1_2_fin.SelectNodes("tratto")[npu - 1];
                                                                                                }
                                                                                            }

                                                                                            // The top-edge estimate runs only when both tratti
                                                                                            // exist and carry xin and xfin.
                                                                                            if (Nsez2 != null && Nsez1 != null)
                                                                                            {
                                                                                                // punt_in and punt_fin are points in the wall's
                                                                                                // elevation plane: x along the wall and y above the
                                                                                                // wall base.
                                                                                                double[] punt_in = new double[2];
                                                                                                double[] punt_fin = new double[2];
                                                                                                int conto1 = 0;
                                                                                                // All four attributes are required; without them the
                                                                                                // top offsets stay as they are.
                                                                                                if (Nsez1.Attributes.GetNamedItem("xin") != null
                                                                                                && Nsez1.Attributes.GetNamedItem("xfin") != null
                                                                                                && Nsez2.Attributes.GetNamedItem("xin") != null
                                                                                                && Nsez2.Attributes.GetNamedItem("xfin") != null)
                                                                                                {
                                                                                                    // Both points take the end section's quota relative
                                                                                                    // to the base. For example, quota 6.0 in metres with
                                                                                                    // a base of 3000 gives 3000; the x values are
                                                                                                    // rounded.
                                                                                                    stmp = Nsez1.Attributes.GetNamedItem("xin").Value;
                                                                                                    a = mmcm * clFunctionsGen.func_converti_string_to_db(stmp);
                                                                                                    stmp = nsez1_pareteF.Attributes.GetNamedItem("quota").Value;
                                                                                                    b = mmcm * clFunctionsGen.func_converti_string_to_db(stmp);
                                                                                                    // Subtracting the base puts the quota into
                                                                                                    // wall-relative height, so it can be compared with
                                                                                                    // PF.h.
                                                                                                    b = b - PF.Pin[2]; //le quote sismiche sono diverse                                                                                            
                                                                                                    punt_in[0] = Math.Round(a); punt_in[1] = b;
                                                                                                    punt_fin[1] = b;
                                                                                                    stmp = Nsez2.Attributes.GetNamedItem("xfin").Value;
                                                                                                    a = mmcm * clFunctionsGen.func_converti_string_to_db(stmp);
                                                                                                    punt_fin[0] = Math.Round(a);
                                                                                                    punt_fin[1] = b;
                                                                                                    //ascissa iniziale della parete
                                                                                                    double asc_parete = 0;
                                                                                                    // asc_parete is the rounded asc_in of the first
                                                                                                    // force sezione at or above the wall base; it is the
                                                                                                    // wall's origin along the abscissa.
                                                                                                    foreach (XmlNode N4 in Nsoll_parete.SelectNodes("sezione"))
                                                                                                    {
                                                                                                        if (N4.Attributes.GetNamedItem("asc_in") != null
                                                                                                         && N4.Attributes.GetNamedItem("asc_fin") != null
                                                                                                         && N4.Attributes.GetNamedItem("quota") != null)
                                                                                                        {
                                                                                                            stmp = N4.Attributes.GetNamedItem("quota").Value;
                                                                                                            double quota_sez = mmcm * clFunctionsGen.func_converti_string_to_db(stmp);
                                                                                                            // Sections below the wall base are skipped, so the
                                                                                                            // origin comes from this wall's storey.
                                                                                                            if (quota_sez >= PF.Pin[2])
                                                                                                            {
                                                                                                                stmp = N4.Attributes.GetNamedItem("asc_in").Value;
                                                                                                                a = mmcm * clFunctionsGen.func_converti_string_to_db(stmp);
                                                                                                                asc_parete = Math.Round(a);
                                                                                                                break;
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                    // The default top corners sit at the wall's two ends
                                                                                                    // at height PF.h plus the current offsets.
                                                                                                    double[] p_sup_in = new double[] { asc_parete, PF.h + PF.scostamenti_z_sup[0] };
                                                                                                    double[] p_sup_fin = new double[] { PF.b + asc_parete, PF.h + PF.scostamenti_z_sup[1] };
                                                                                                    // conto1 makes only the first matching row set the
                                                                                                    // start abscissa.
                                                                                                    conto1 = 0;
                                                                                                    // Without QUOTE_NODI, the top corners are replaced
                                                                                                    // by the end section rows: the first asc_in, the
                                                                                                    // last asc_fin and the last quota relative to the
                                                                                                    // base.
                                                                                                    if (!importa_scostamenti)
                                                                                                    {
                                                                                                        // Rows lacking any of the three attributes leave the
                                                                                                        // corners as they are.
                                                                                                        foreach (XmlNode N4 in Nsoll_parete.SelectNodes("sezione[@num='" + numshellm_f.ToString() + "']"))
                                                                                                        {
                                                                                                            if (N4.Attributes.GetNamedItem("asc_in") != null
                                                                                                             && N4.Attributes.GetNamedItem("asc_fin") != null
                                                                                                             && N4.Attributes.GetNamedItem("quota") != null)
                                                                                                            {
                                                                                                                stmp = N4.Attributes.GetNamedItem("asc_in").Value;
                                                                                                                a = mmcm * clFunctionsGen.func_converti_string_to_db(stmp);
                                                                                                                stmp = N4.Attributes.GetNamedItem("asc_fin").Value;
                                                                                                                b = mmcm * clFunctionsGen.func_converti_string_to_db(stmp);
                                                                                                                stmp = N4.Attributes.GetNamedItem("quota").Value;
                                                                                                                c = mmcm * clFunctionsGen.func_converti_string_to_db(stmp);
                                                                                                                c = c - PF.Pin[2]; //sisma
                                                                                                                // Later rows keep moving the end abscissa and the
                                                                                                                // height, so the last row sets both.
                                                                                                                if (conto1 == 0)
                                                                                                                {
                                                                                                                    p_sup_in[0] = a;
                                                                                                                }
                                                                                                                p_sup_in[1] = c;
                                                                                                                p_sup_fin[0] = b;
                                                                                                                p_sup_fin[1] = c;
                                                                                                                conto1++;
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                    // The points are swapped if needed, so punt_in is
                                                                                                    // the one with the smaller x.
                                                                                                    if (punt_fin[0] < punt_in[0])
                                                                                                    {
                                                                                                        a = punt_in[0];
                                                                                                        punt_in[0] = punt_fin[0];
                                                                                                        punt_fin[0] = a;
                                                                                                    }
                                                                                                    // When the top tratto is narrower than the wall, the
                                                                                                    // top is treated as sloped: each end's offset comes
                                                                                                    // from a line through the tratto point and the
                                                                                                    // corner, intersected with a vertical at that end.
                                                                                                    if (punt_fin[0] - punt_in[0] < PF.b)
                                                                                                    {
                                                                                                        //verticale all'inizio della parete
                                                                                                        double[] p_asse_in_inf = new double[] { asc_parete, 0 };
                                                                                                        // The vertical at the wall start runs from the base
                                                                                                        // to the current top corner; geomInters returns null
                                                                                                        // when no intersection is found.
                                                                                                        double[] p_asse_in_sup = new double[] { asc_parete, PF.h + PF.scostamenti_z_sup[0] };
                                                                                                        // The start intersection is computed from the
                                                                                                        // vertical at the wall start and the line through
                                                                                                        // punt_in and p_sup_in.
                                                                                                        double[] punt_inm = clFunctionsGen.geomInters(0, p_asse_in_inf, p_asse_in_sup, punt_in, p_sup_in);
                                                                                                        // The start offset changes only when the tratto
                                                                                                        // begins more than 50 from the origin and QUOTE_NODI
                                                                                                        // was absent; the result is rounded to whole units.
                                                                                                        if (punt_inm != null && punt_in[0] > 50 && !importa_scostamenti)
                                                                                                        {
                                                                                                            a = punt_inm[1] - PF.h;
                                                                                                            PF.scostamenti_z_sup[0] = Math.Round(a, 0);
                                                                                                        }
                                                                                                        //verticale alla fine della parete
                                                                                                        double[] p_asse_fin_inf = new double[] { PF.b + asc_parete, 0 };
                                                                                                        // The vertical at the wall end is built the same way
                                                                                                        // at PF.b + asc_parete.
                                                                                                        double[] p_asse_fin_sup = new double[] { PF.b + asc_parete, PF.h + PF.scostamenti_z_sup[1] };
                                                                                                        punt_inm = clFunctionsGen.geomInters(0, p_asse_fin_inf, p_asse_fin_sup, punt_fin, p_sup_fin);
                                                                                                        // The end offset changes only when the tratto ends
                                                                                                        // more than 10 short of PF.b and QUOTE_NODI was
                                                                                                        // absent.
                                                                                                        if (punt_inm != null && punt_fin[0] < PF.b - 10 && !importa_scostamenti)
                                                                                                        {
                                                                                                            a = punt_inm[1] - PF.h;
                                                                                                            PF.scostamenti_z_sup[1] = a;
                                                                                                        }
                                                                                                        //colmo
                                                                                                        if (punt_in[0] > 0 && punt_fin[0] < PF.b)
                                                                                                        {
                                                                                                            // When both tratto ends lie inside the wall, the two
                                                                                                            // slope lines are intersected to place the ridge.
                                                                                                            // colmo_h is measured above the start offset and
                                                                                                            // colmo_x from the wall origin.
                                                                                                            punt_inm = clFunctionsGen.geomInters(0, punt_in, p_sup_in, punt_fin, p_sup_fin);
                                                                                                            if (punt_inm != null)
                                                                                                            {
                                                                                                                // For example, an intersection at height 4000 with h
                                                                                                                // 3000 and a start offset of 200 gives colmo_h 800.
                                                                                                                PF.colmo_h = punt_inm[1] - PF.h - PF.scostamenti_z_sup[0];
                                                                                                                PF.colmo_x = punt_inm[0] - asc_parete;
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        // When the top tratto spans the whole wall, any
                                                                                                        // offset still 0 becomes the top height minus h plus
                                                                                                        // 50. For example, a relative top of 3000 with h
                                                                                                        // 3000 gives 50.
                                                                                                        a = punt_in[1] - PF.h + 50;
                                                                                                        // Offsets already set from QUOTE_NODI or from setti
                                                                                                        // are kept.
                                                                                                        if (PF.scostamenti_z_sup[0] == 0)
                                                                                                        {
                                                                                                            PF.scostamenti_z_sup[0] = a;
                                                                                                        }
                                                                                                        if (PF.scostamenti_z_sup[1] == 0)
                                                                                                        {
                                                                                                            PF.scostamenti_z_sup[1] = a;
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                                #endregion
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
                                    }
                                }
                            }
                            catch (Exception EX)
                            {
                                // A failure in one parete is reported and the loop moves on to the
                                // next parete.
                                MessageBox.Show("Impossibile importare correttamente i datidella parete:\n" + EX.Message);
                            }
                        }
                        // This check resets the structure only while the flag is still true; the
                        // floor block already cleared it.
                        if (bln_editnodi)
                        {
                            this.struttura_platformframe = new clStruttura_platform_frame();
                            return false;
                        }
                    }
                    #endregion
                    //
                    #region CARICO COMBINAZIONI
                    this.struttura_platformframe.Combinazioni_Carico = new List<clCombinazioneCarico>();
                    // The combinations are rebuilt from COMBINAZIONI_CALCOLO entries that have
                    // numero, combinazione_tipo and durata; other entries are skipped.
                    try
                    {                        
                        // The list was replaced just above, so combinations from an earlier import
                        // do not remain.
                        foreach (XmlNode Node1 in root.SelectNodes("INPUT/COMBINAZIONI_CALCOLO/combinazione"))
                        {
                            // An entry missing any of the three attributes is skipped without a
                            // message.
                            if (Node1.Attributes.GetNamedItem("numero") != null
                                && Node1.Attributes.GetNamedItem("combinazione_tipo") != null
                                && Node1.Attributes.GetNamedItem("durata") != null)
                            {
                                // Each combination keeps its number, type and minimum load
                                // duration; the force import copies these into every solicitation
                                // it creates.
                                clCombinazioneCarico C = new clCombinazioneCarico();
                                C.numero = clFunctionsGen.func_converti_string_to_int(Node1.Attributes.GetNamedItem("numero").Value); ;
                                // The description is always "comb. " plus the number; it becomes
                                // the solicitation description.
                                C.descrizione = "comb. " + C.numero.ToString() ;
                                stmp = Node1.Attributes.GetNamedItem("combinazione_tipo").Value;
                                C.tipo = clFunctionsGen.func_converti_string_to_int(stmp);                                                           
                                // The duration text is turned into a duration index by
                                // carico_durata_get_from_str.
                                C.idurata_car_min = clFunctionsGen.carico_durata_get_from_str(Node1.Attributes.GetNamedItem("durata").Value);
                                this.struttura_platformframe.Combinazioni_Carico.Add(C);
                            }
                        }                        
                    }
                    catch (Exception EX)
                    {
                        // A combination error is reported; with no combinations loaded, the force
                        // import below stops at its first wall.
                        MessageBox.Show("Impossibile importare correttamente le combinazioni di calcolo:\n" + EX.Message);
                    }
                    if (bln_editnodi)
                    {
                        this.struttura_platformframe = new clStruttura_platform_frame();
                        return false;
                    }
                    #endregion
                    //
                    #region REIMPOSTA PARETE DAL FILTRO
                    if(PareteStd_orig.Count > 0)
                    {
                        // Saved walls without a standard wall (num_archivio_std ≤ 0) are added
                        // back unchanged; if their number clashes with an imported wall they get a
                        // new one first.
                        foreach(clParete_PlatformFrame P1 in PareteStd_orig)
                        {
                            // Only these walls are carried over as extra walls; saved walls linked
                            // to a standard wall update the matching imported walls instead.
                            if(P1.num_archivio_std <= 0)
                            {
                                // func_find_paretePF searches the current walls by number; a hit
                                // means the saved number is taken.
                                clParete_PlatformFrame P0 = clFunctionsGen.func_find_paretePF("", P1.numero,ref this.struttura_platformframe.Pareti);
                                if (P0 != null)
                                {
                                    // The new number comes from the structure's own numbering, so
                                    // it does not clash with the imported walls.
                                    P1.numero = this.struttura_platformframe.get_numero_parete_new("");
                                }
                                this.struttura_platformframe.Pareti.Add(P1);
                            }
                            else
                            {                                
                                // For every other saved wall, each imported wall on the same floor
                                // whose two grid lines match it, in either order, takes back the
                                // saved settings.
                                foreach(clParete_PlatformFrame P0 in this.struttura_platformframe.Pareti)
                                {
                                    //cerco la parete nella struttura il pi eguale
                                    if (P1.piano == P0.piano)
                                    {
                                        // The two tests accept a match whether the imported wall
                                        // runs from start to end or the other way round.
                                        if (P0.filo_in.numero == P1.filo_in.numero || P0.filo_fin.numero == P1.filo_in.numero)
                                        {
                                            if (P0.filo_in.numero == P1.filo_fin.numero || P0.filo_fin.numero == P1.filo_fin.numero)
                                            {
                                                //se il tipo è diverso allora cerco se è modificato
                                                if (P0.num_archivio_std != P1.num_archivio_std)
                                                {
                                                    //verifica se il numero std è stato modificato (cioè esiste nell'attuale struttura)
                                                    clParete_PlatformFrame P2 = clFunctionsGen.func_find_paretePF("", P1.num_archivio_std,ref this.struttura_platformframe.archivio_pareti);
                                                    // The saved standard-wall number is restored only if
                                                    // that standard wall still exists in
                                                    // archivio_pareti.
                                                    if (P2 != null)
                                                    {
                                                        P0.num_archivio_std = P1.num_archivio_std;
                                                    }
                                                }
                                                
                                                // All support types are copied index by index, so
                                                // the imported wall's array must be at least as long
                                                // as the saved one.
                                                for (int j = 0; j < P1.appoggio_tipo.Length; j++)
                                                {
                                                    //appoggi
                                                    P0.appoggio_tipo[j] = P1.appoggio_tipo[j];
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }                        
                    }
                    #endregion
                }
                #region IMPORTO le SOLLECITAZIONI
                // This block also runs for the "sollecitazioni" action, where it replaces the
                // forces of the walls already in the structure.
                try
                {
                    //cerco le sollecitazioni per ciascuna parete
                    foreach (clParete_PlatformFrame P1 in this.struttura_platformframe.Pareti)
                    {
                        // Multiples of 1000 are stripped to find the number used in the file. For
                        // example, 2015 becomes 1015 and then 15.
                        int numparete = P1.numero; //se > 1000 riporto al numero della parete estraendo i multipli di 1000
                        if (P1.numero > 999)
                        {
                            // The empty loop body does the stripping: each pass subtracts 1000
                            // while the number is above 1000.
                            for (; numparete > 1000; numparete = numparete - 1000) ;
                        }
                        // The tratti and both solicitation lists are emptied, so forces from an
                        // earlier import do not remain.
                        P1.XLam.ListTratti = new List<double[]>();
                        P1.Sollecitazioni_combinate.Clear();
                        P1.Sollecitazioni_combinate_SLD.Clear();
                        //
                        //verifico se esitono le combinazioni di carico
                        if(this.struttura_platformframe.Combinazioni_Carico.Count == 0)
                        {
                            // With no combinations the break stops the whole loop, so no wall gets
                            // forces, although the flag below is still cleared.
                            MessageBox.Show("Mancano le combinazioni di calcolo della struttura.", "soll. pareti XLAM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            break;
                        }
                        // Each matching SOLLECITAZIONI_PARETE_XLAM node holds one combination's
                        // forces for this wall.
                        foreach (XmlNode Node1 in root.SelectNodes("CARICHI/SOLLECITAZIONI_XLAM" +
                            "/SOLLECITAZIONI_PARETE_XLAM[@parete='" + numparete.ToString() + "']"))
                        {
                            // Nodes without the parete or combinazione attribute are skipped.
                            if (Node1.Attributes.GetNamedItem("parete") != null&& Node1.Attributes.GetNamedItem("combinazione") != null)
                            {
                                stmp = Node1.Attributes.GetNamedItem("parete").Value;
                                int numcomb = clFunctionsGen.func_converti_string_to_int(stmp);
                                stmp = Node1.Attributes.GetNamedItem("combinazione").Value;
                                numcomb = clFunctionsGen.func_converti_string_to_int(stmp);                                
                                // The combination is looked up by number; an unknown one gives a
                                // warning for that node, and the node is skipped.
                                clCombinazioneCarico comb1 = clFunctionsGen.func_find_combinazione("", numcomb, ref this.struttura_platformframe.Combinazioni_Carico);
                                if (comb1 == null)
                                {
                                    MessageBox.Show("Impossibile trovare la combinazione di carico " + stmp, "soll. pareti XLAM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    continue;
                                }
                                // x_in and x_fin hold the abscissae of the selected section; N, T
                                // and M hold the current row's values.
                                double x_in = 0,
                                    x_fin = 0, N = 0, T = 0, M = 0;
                                // vmax keeps the largest absolute shear among the rows read so
                                // far.
                                double vmax = 0;
                                // sezione_selezionata stays "0" when no section reaches the wall
                                // base, so the node is skipped unless a section numbered 0 exists.
                                string sezione_selezionata = "0";
                                //cerca la prima sezione che parte dalla quota della parete
                                foreach (XmlNode N1 in Node1.SelectNodes("sezione"))
                                {
                                    // Only fully described sezione rows are considered, both here
                                    // and in the second pass.
                                    if (N1.Attributes.GetNamedItem("num") != null 
                                        && N1.Attributes.GetNamedItem("quota") != null
                                        && N1.Attributes.GetNamedItem("asc_in") != null
                                        && N1.Attributes.GetNamedItem("asc_fin") != null
                                        && N1.Attributes.GetNamedItem("N") != null
                                        && N1.Attributes.GetNamedItem("T") != null
                                        && N1.Attributes.GetNamedItem("M") != null) 
                                    {
                                        //
                                        string soll_num = N1.Attributes.GetNamedItem("num").Value;
                                        stmp = N1.Attributes.GetNamedItem("quota").Value;                                                                                        
                                        // Quotas are scaled by a fixed 1000 here, as in the wall
                                        // assembly, and compared with the wall base.
                                        double quota_tmp = 1000 * clFunctionsGen.func_converti_string_to_db(stmp);
                                        // The first complete row at or above the base names the
                                        // section whose rows become the stress columns.
                                        if (quota_tmp >= P1.Pin[2])
                                        {
                                            sezione_selezionata = soll_num;
                                            break;
                                        }
                                    }
                                }
                                // The number of rows in that section sets the length of both
                                // solicitation arrays.
                                int conto = Node1.SelectNodes("sezione[@num='" + sezione_selezionata + "']").Count;
                                // A node whose section has no rows adds no solicitation.
                                if (conto == 0) { continue; }
                                //creo le sollecitazioni con il numero corretto di conteggi
                                clSollecitazione sollecitazione_tmp = new clSollecitazione();                                
                                // The solicitation arrays are sized to the row count before they
                                // are filled by index.
                                sollecitazione_tmp.inizializza(conto);
                                sollecitazione_tmp.descrizione = comb1.descrizione;
                                sollecitazione_tmp.idurata_carico_min = comb1.idurata_car_min;
                                sollecitazione_tmp.numero = comb1.numero;
                                sollecitazione_tmp.tipo = comb1.tipo;
                                // A combination of type 2 is stored as type 1, both here and in
                                // the SLD twin.
                                if(comb1.tipo == 2) { sollecitazione_tmp.tipo = 1; }
                                P1.Sollecitazioni_combinate.Add(sollecitazione_tmp);
                                //aggiungo anche la colonna delle sollecitazioni SLD
                                //con la massima azione tagliante agente sulla parete
                                clSollecitazione Sold = new clSollecitazione();
                                // Sold is added before it is initialised; it is filled in place
                                // below.
                                P1.Sollecitazioni_combinate_SLD.Add(Sold);
                                Sold.inizializza(conto);                                
                                Sold.descrizione = comb1.descrizione;
                                Sold.idurata_carico_min = comb1.idurata_car_min;
                                Sold.numero = comb1.numero;
                                Sold.tipo = comb1.tipo;
                                if (comb1.tipo == 2) { Sold.tipo = 1; }
                                // j1 indexes the rows of the selected section and stays below the
                                // count used to size the arrays.
                                int j1 = 0;                   
                                // The second pass reads every complete row at or above the base.
                                // Rows of the selected section fill N, V and M in order; the other
                                // rows feed the SLD column.
                                foreach (XmlNode N1 in Node1.SelectNodes("sezione"))
                                {
                                    if (N1.Attributes.GetNamedItem("num") != null
                                        && N1.Attributes.GetNamedItem("quota") != null
                                        && N1.Attributes.GetNamedItem("asc_in") != null
                                        && N1.Attributes.GetNamedItem("asc_fin") != null
                                        && N1.Attributes.GetNamedItem("N") != null
                                        && N1.Attributes.GetNamedItem("T") != null
                                        && N1.Attributes.GetNamedItem("M") != null)
                                    {
                                        //
                                        string soll_num = N1.Attributes.GetNamedItem("num").Value;
                                        stmp = N1.Attributes.GetNamedItem("quota").Value;
                                        double quota_tmp = 1000 * clFunctionsGen.func_converti_string_to_db(stmp);                                        
                                        // Rows below the wall base are ignored in this pass too.
                                        if (quota_tmp >= P1.Pin[2])
                                        {
                                            N = clFunctionsGen.func_converti_string_to_db(N1.Attributes.GetNamedItem("N").Value);
                                            T = clFunctionsGen.func_converti_string_to_db(N1.Attributes.GetNamedItem("T").Value);
                                            M = clFunctionsGen.func_converti_string_to_db(N1.Attributes.GetNamedItem("M").Value);
                                            // vmax is updated before the branch, so the shears of
                                            // the selected rows also count. For example, T values
                                            // of −12, 30 and −45 give 45.
                                            vmax = Math.Max(vmax, Math.Abs(T));

                                            // Only rows of the selected section fill the indexed
                                            // arrays.
                                            if (soll_num == sezione_selezionata)
                                            {
                                                x_in = 1000 * clFunctionsGen.func_converti_string_to_db(N1.Attributes.GetNamedItem("asc_in").Value);
                                                x_fin = 1000 * clFunctionsGen.func_converti_string_to_db(N1.Attributes.GetNamedItem("asc_fin").Value);
                                                // The tratti are rebuilt only while this wall has
                                                // exactly one solicitation, that is, during its
                                                // first combination.
                                                if (P1.Sollecitazioni_combinate.Count == 1)
                                                {
                                                    P1.XLam.ListTratti.Add(new double[] { x_in, x_fin , quota_tmp, 0, 0 });
                                                }
                                                // The values are stored at index j1 in the order the
                                                // rows appear.
                                                sollecitazione_tmp.N[j1] = N;
                                                sollecitazione_tmp.V[j1] = T;
                                                sollecitazione_tmp.M[j1] = M;
                                                j1++;
                                            }
                                            else
                                            {
                                                //trovo il taglio al SLD
                                                stmp = N1.Attributes.GetNamedItem("quota").Value;
                                                quota_tmp = 1000 * clFunctionsGen.func_converti_string_to_db(stmp);
                                                // The scan stops at the first other row above the
                                                // wall top (base plus h).
                                                if (quota_tmp > P1.Pin[2] + P1.h)
                                                {
                                                    break;
                                                }
                                                // Slot 0 of the SLD column ends up holding the N and
                                                // M of the last qualifying row below the top, with
                                                // the running maximum shear.
                                                Sold.N[0] = N;
                                                Sold.V[0] = vmax;
                                                Sold.M[0] = M;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }                    
                    // Reaching here clears the flag, which matters for the "sollecitazioni"
                    // action, where no earlier block cleared it.
                    bln_editnodi = false;
                }
                catch (Exception EX)
                {
                    // A force error is reported; in the "sollecitazioni" action the check below
                    // then discards the whole structure.
                    MessageBox.Show("Impossibile importare correttamente le sollecitazioni delle pareti X-Lam:\n" + EX.Message);
                }
                // For a full import the flag is already clear, so a force error does not reset the
                // structure.
                if (bln_editnodi)
                {
                    this.struttura_platformframe = new clStruttura_platform_frame();
                    return false;
                }
                // The "sollecitazioni" action ends here, with no saving, tree refresh or redraw.
                if (action == "sollecitazioni")
                {
                    return true;
                }
                #endregion
                //
                #region SALVA FILE XML
                try
                {
                    // The saved document gets a UTF-8 declaration and a DATI_VERIFICA_PARETI_XLAM
                    // root holding the working root's content, including the new DATI_PARETI_XLAM
                    // records.
                    XmlDocument XMLdoc1 = new XmlDocument();
                    // The encoding name comes from Encoding.UTF8.WebName, which is "utf-8".
                    XmlDeclaration xmldeclaration = XMLdoc1.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null);
                    XMLdoc1.AppendChild(xmldeclaration);
                    // The root gets a new name, but the section paths above are read relative to
                    // the last top-level node, so the saved file can be read again.
                    XmlNode Nd1 = XMLdoc1.CreateElement("DATI_VERIFICA_PARETI_XLAM");                    
                    XMLdoc1.AppendChild(Nd1);
                    // Setting InnerXml parses the serialised children of the working root into the
                    // new root.
                    Nd1.InnerXml = root.InnerXml;
                    ((XmlElement)(Nd1)).SetAttribute("sw_imported", "Iperspace");
                    // xml_copia_dati_nodo then copies from the working root with the flags true,
                    // false, false, after the sw_imported marker is set.
                    clFunctionsGen.xml_copia_dati_nodo(Nd1, root, true, false, false);
                    // The file is overwritten in place, so the next run reads the saved version.
                    XMLdoc1.Save(fileXML_DatiImportXLAM);                    
                }
                catch (Exception EX)
                {
                    MessageBox.Show("Impossibile salvare i dati delle verifiche Xlam:\n" + EX.Message);
                }
                #endregion 
                //                
                #region IMPORTA PARETI
                //mostra struttura
                this.compila_TV("struttura_XLAM");                    
                //
                this.Glob_mode = "struttura_PF";
                // The form is switched to platform-frame X-Lam mode, which the drawing and the
                // tree view below depend on.
                this.Glob_mode2 = "XLAM";
                // The 3D view is set to show all floors and the single-floor view is unchecked.
                this.tsb_strutturaPF_VD2_3D_all.Checked = true;
                // The single-floor button is unchecked only if it was checked.
                if (this.tsb_strutturaPF_VD2_3D_1piano.Checked)
                {
                    this.tsb_strutturaPF_VD2_3D_1piano.Checked = false;
                }
                //piano attivo
                if (this.struttura_platformframe.piano_attivo == 0 && this.struttura_platformframe.Piani.Count > 0)
                {
                    // The active floor defaults to the first floor in the list when none is set.
                    this.struttura_platformframe.piano_attivo = this.struttura_platformframe.Piani[0].numero;
                }
                //disegna la struttura nell'apposito VD
                this.disegna_struttura_platform_frame(ref this.struttura_platformframe, ref this.VD2, true);
                //
                clFunctionsGen.file_Data_Xlam_clean(filename, ref this.struttura_platformframe);
                //
                //imposta la vista
                if (Vis3D == "VROT")
                {
                    // A rotating view is replaced with VISW before the view commands are applied.
                    Vis3D = "VISW";
                }
                // The 3D view, then the render mode and then the zoom are applied to VD2 in that
                // order.
                this.VD2.CommandAction.View3D(Vis3D);
                this.VD2.CommandAction.View3D(VisRender);
                this.VD2.CommandAction.Zoom(VisZoom, null, null);
                //                    
                this.compila_TV("");
                //                                        
                //mostra struttura
                msg = "PARETI (" + Pareti_PF.Count.ToString() + "):\n\n";
                // msg lists the 2D setti gathered in Pareti_PF with their number, floor, 2D number
                // and tag.
                foreach (clParete_PlatformFrame P1 in Pareti_PF)
                {
                    msg = msg + ". parete " + P1.numero.ToString() + " - piano " + P1.piano.ToString() +
                        " - 2D num : " + P1.trave.CDS_asta2D_num + " tag : " + P1.tag +
                        " \n";
                }
                // A full import that reaches this point returns true.
                return true;
                #endregion
            }
        }
        //
    }
}
