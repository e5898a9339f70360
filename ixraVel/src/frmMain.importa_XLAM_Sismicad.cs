/*
 * Imports the X-Lam wall substructure of a Sismicad project from an XML export into the
 * platform-frame structure model, then redraws the model. The single method first checks the
 * licence level and that the export file holds the needed sections, and asks the user whether to
 * reset the whole structure or only replace the X-Lam walls. It then reads, in order, load
 * combinations, storeys, fixed nodes ("fili") and each wall with its layers, openings and combined
 * actions per pier. Each wall is linked to a matching standard wall in the archive, or a new one
 * is made. The storeys and nodes must be read before the walls, because wall placement looks them
 * up in struttura_platformframe.Piani and Fili.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;

namespace ixraVel
{
	public partial class frmMain : Form
    {
        /// <summary>
        /// Static list shared by every frmMain instance; this method never assigns or reads it.
        /// </summary>
        public static List<clFilo> fili;
        /// <summary>
        /// Static list shared by every frmMain instance; each call of the import replaces it with a
        /// new empty list.
        /// </summary>
        public static List<clParete_PlatformFrame> Pareti_PF = new List<clParete_PlatformFrame>();

        /// <summary>
        /// Returns false when the user cancels, when the licence check fails, when the file has no
        /// root node, or when PARETI_XLAM is absent; otherwise it returns true. With action
        /// "sollecitazioni" the existing walls are not cleared, the whole wall-reading block is
        /// skipped, and the method returns true before saving or redrawing.
        /// </summary>
        private bool importa_substruttura_XLAM_Sismicad(string action)
        {
            string Str_msg, sTmp, Str2, sMancanti;
            DialogResult risposta;

            // With integer codes, this test lets 1, 2, 3 and any value above 3 go on, and stops
            // everything else, e.g. 0 or a negative value. A refused user may open the login form,
            // but the import still returns false and must be started again.
            if (Auth != 1 && Auth != 2 && Auth != 3 && Auth <= 3)
            {
                Str_msg = "Attenzione! la funzione di caricamento dati da un progetto Sismicad è attiva solo nelle versioni full ";
                Str_msg += " o nelle versioni di test demo. \n Vuoi eseguire il login per attivare la versione full o demo test?";

                risposta = MessageBox.Show(Str_msg, "warning", MessageBoxButtons.YesNo);

                if (risposta == DialogResult.Yes)
                {
                    frmLogin frmL = new frmLogin();
                    frmL.CommunicateEvent += new frmLogin.Communicate(ComminicateFrm);
                    frmL.Show();
                }
                return false;
            }

            DialogResult DRisp;
            // The same path is read here and written back at the end of the method.
            string filename = fileXML_DatiImportXLAM;
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode nodo = null;
            XmlNode nodo1, nodo2;
            double tmp, yy, uml, xm;
            int I, J, num, num_corrente_arc_std;
            clPiano piano = null;
            clFilo filo = null;
            string sVal;

            imposta_menu_importa_Xlam();
            imposta_opt_disegna3D_struttura(true, true);

            Str_msg = "";

            if (File.Exists(filename) == false)
            {
                Str_msg = "Attenzione! non è stato caricato il file dei dati del progetto Sismicad";
            }
            else
            {
                // XmlDocument.Load throws on unreadable or malformed XML; no handler covers this
                // call, so the exception leaves the method.
                xmlDoc.Load(filename);
                if (xmlDoc.ChildNodes.Count < 1 && Str_msg == "")
                {
                    Str_msg = "Attenzione! Non sono stati letti i dati di input del progetto Sismicad. ";
                }
                else
                {
                    // The last child is taken as the data root, so any XML declaration or leading
                    // comment nodes before the root element are skipped.
                    nodo = xmlDoc.ChildNodes[xmlDoc.ChildNodes.Count - 1];

                    sMancanti = "";
                    Str2 = "";

                    // These three checks only build a message and fill RTB_verifica. A missing
                    // section does not stop the import, and each later read handles the absent
                    // node on its own.
                    if (nodo.SelectSingleNode("QUOTE") == null)
                    {
                        sMancanti += " - impalcati/piani\n";
                    }
                    if (nodo.SelectSingleNode("FILI_FISSI") == null)
                    {
                        sMancanti += " - tabella fili fissi\n";
                    }
                    if (nodo.SelectSingleNode("PARETI_XLAM") == null)
                    {
                        sMancanti += " - verifiche pareti Xlam \n";
                    }
                    if (sMancanti != "")
                    {
                        Str_msg = "Nelle stampe del progetto Sismicad non sono stati trovati i seguenti dati :\n" + sMancanti + Str2;
                        Str_msg += "\n\n Non è possibile importare la sottostruttura X-Lam, verificare i dati presenti nelle stampe e riprovare.";

                        RTB_verifica.Text = "Dati stampe mancanti :\n\n" + sMancanti;

                        MessageBox.Show(Str_msg, "import X-Lam", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }

            // The prompt also appears whenever the previous import type was not 3, even if the
            // file is complete. Only Cancel stops here; OK lets the import continue with the data
            // already loaded.
            if (Progetto.stampe_import_tipo != 3 || Str_msg != "")
            {
                sTmp = "Per importare le pareti X-Lam da un progetto Sismicad";
                sTmp += " occorre prima effettuare la lettura dei dati del progetto.\n";
                if (Str_msg == "")
                {
                    Str_msg = sTmp;
                }
                Str_msg += "\n Vuoi procedere con la lettura dei dati dalle stampe del progetto Sismicad?";

                DRisp = MessageBox.Show(Str_msg, "import dati Sismicad", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

                if (DRisp == DialogResult.Cancel)
                {
                    return false;
                }
            }

            Str_msg = "";
            string mode_str = "all";

            // The structure object may not exist yet on a first import, and every later step
            // dereferences it.
            if (struttura_platformframe == null)
            {
                struttura_platformframe = new clStruttura_platform_frame();
            }

            // The reset prompt appears only when walls already exist. Cancel aborts. Yes keeps
            // mode "all". No switches to "pareti" only when the structure is already of type 2;
            // otherwise it stays "all". In every non-cancel case, walls, storeys, nodes,
            // combinations, 3D nodes and both viewers are cleared.
            if (struttura_platformframe.Pareti.Count > 0 && action != "sollecitazioni")
            {
                Str_msg = "Attenzione! Tutte le pareti già presenti nel progetto verranno eliminate. ";
                Str_msg += "Vuoi proseguire con l'import delle pareti X-Lam dal progetto Sismicad?";

                Str_msg = "Attenzione! Le pareti già presenti verranno eliminate e saranno rigenerate con la lettura dei dati.\n\n";
                Str_msg += "Vuoi inzializzare la struttura (tutti gli archivi, i dati di progetto e le pareti tipo verranno reimpostati con i dati di default)?\n\n";
                Str_msg += "NO = importa solo la geometria delle pareti\n";
                Str_msg += "SI = inizializza tutta la struttura, gli archivi e i dati del progetto\n";
                Str_msg += "CANCELLA = annulla la procedura \n";

                DRisp = MessageBox.Show(Str_msg, "warning", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

                if (DRisp == DialogResult.Cancel)
                {
                    return false;
                }

                parete_PF_glob = new clParete_PlatformFrame();
                // The global current-wall reference ends up null, so no stale wall from the old
                // model stays selected.
                parete_PF_glob = null;

                struttura_platformframe.Pareti.Clear();
                struttura_platformframe.Piani.Clear();
                struttura_platformframe.Fili.Clear();
                struttura_platformframe.Combinazioni_Carico.Clear();

                clear_VD1();
                clear_VD2();

                struttura_platformframe.Nodi3D.Clear();

                imposta_RTB("", "wb", true);

                if (DRisp == DialogResult.Yes)
                {
                    mode_str = "all";
                }

                if (DRisp == DialogResult.No)
                {
                    if (struttura_platformframe.tipo == 2)
                    {
                        mode_str = "pareti"; //tipo  2 = XLAM
                    }
                }
            }

            bool ret = false;
            // In "all" mode the structure is re-initialised from the project. The service class is
            // forced into 1..3 first, e.g. 0 or 5 becomes 1. The standard-wall archive is emptied
            // so that the matching below starts from nothing.
            if (mode_str == "all" && action != "sollecitazioni")
            {
                struttura_platformframe.tipo = 2;

                if (Progetto.ParametriCalcolo.classe_servizio <= 0 || Progetto.ParametriCalcolo.classe_servizio > 3)
                {
                    Progetto.ParametriCalcolo.classe_servizio = 1;
                }

                struttura_platformframe.inizializza(ref Progetto);
                struttura_platformframe.archivio_pareti = new List<clParete_PlatformFrame>();
            }

            Pareti_PF = new List<clParete_PlatformFrame>();

            // Rebuilds the wall list with only the non-X-Lam walls (tipo other than 2), also
            // dropping null entries. This way a repeated import replaces the earlier X-Lam walls
            // instead of duplicating them.
            if (action != "sollecitazioni")
            {
                List<clParete_PlatformFrame> Pareti_PF_new = new List<clParete_PlatformFrame>();

                if (action != "sollecitazioni")
                {
                    Pareti_PF_new = new List<clParete_PlatformFrame>();

                    foreach (clParete_PlatformFrame parete_PF in struttura_platformframe.Pareti)
                    {
                        if (parete_PF == null) continue;
                        if (parete_PF.tipo != 2)
                        {
                            Pareti_PF_new.Add(parete_PF);
                        }
                    }

                    struttura_platformframe.Pareti = new List<clParete_PlatformFrame>();

                    foreach (clParete_PlatformFrame parete_PF in Pareti_PF_new)
                    {
                        struttura_platformframe.Pareti.Add(parete_PF);
                    }
                }

                clCombinazioneCarico comb_Caricoz;

                // Both nodo1 and nodo2 are read from nodo. If the file was missing, nodo is still
                // null and the import stops here.
                if (nodo == null)
                {
                    return false;
                }
                nodo1 = nodo.SelectSingleNode("PARETI_XLAM");
                nodo2 = nodo.SelectSingleNode("COMBINAZIONI_CALCOLO");

                // nPareti is 0 when PARETI_XLAM is missing, because SelectSingleNode returns null.
                // The missing-section check above does not stop execution.
                int nPareti = nodo1 != null ? nodo1.SelectNodes("parete").Count : 0;

                int N_pareti = 0;
                int npar = 0;

                Str_msg = "Ai fini della verifica a ribaltamento della parete è possibile considerare il momento My alla base della parete come riportato nel tabulato alla sezione 0 ";
                Str_msg += " o considerando il taglio in testa alla parete (My = V,testa * h,parete - taglio in testa * altezza della parete).\n\n";
                Str_msg += "Scegli l'opzione :\n\n- SI : valore massimo tra i due \n\n- NO : M = V,testa * h, parete\n\n - ANNULLA : sollecitazione M = My al piede da tabulato";

                List<string> listErrCarichi = new List<string>();

                // Combinations are always rebuilt from the file. If COMBINAZIONI_CALCOLO is
                // missing, the list stays empty.
                struttura_platformframe.Combinazioni_Carico = new List<clCombinazioneCarico>();

                try
                {
                    if (nodo2 != null)
                    {
                        foreach (XmlNode nodoCmb in nodo2.SelectNodes("combinazione"))
                        {
                            // A combination is taken only if all five attributes are present.
                            // Otherwise it is silently skipped, and later per-pier actions that
                            // refer to it find no match.
                            if (nodoCmb.Attributes.GetNamedItem("durata") != null &&
                                nodoCmb.Attributes.GetNamedItem("nome_breve") != null &&
                                nodoCmb.Attributes.GetNamedItem("sisma") != null &&
                                nodoCmb.Attributes.GetNamedItem("numero") != null &&
                                nodoCmb.Attributes.GetNamedItem("descrizione") != null)
                            {
                                comb_Caricoz = new clCombinazioneCarico();
                                comb_Caricoz.numero = clFunctionsGen.func_converti_string_to_int(nodoCmb.Attributes.GetNamedItem("numero").Value);
                                comb_Caricoz.descrizione = nodoCmb.Attributes.GetNamedItem("descrizione").Value;
                                // The description read from the file is replaced by a generated
                                // label, e.g. numero "12" gives "comb. 12". The sisma flag becomes
                                // the combination type.
                                comb_Caricoz.descrizione = "comb. " + comb_Caricoz.numero.ToString();
                                sVal = nodoCmb.Attributes.GetNamedItem("sisma").Value;
                                comb_Caricoz.tipo = clFunctionsGen.func_converti_string_to_int(sVal);
                                comb_Caricoz.idurata_car_min = clFunctionsGen.carico_durata_get_from_str(nodoCmb.Attributes.GetNamedItem("durata").Value);

                                struttura_platformframe.Combinazioni_Carico.Add(comb_Caricoz);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile importare correttamente le combinazioni di calcolo:\n" + e.Message);
                }

                if (ret == true)
                {
                    struttura_platformframe = new clStruttura_platform_frame();
                    return false;
                }

                try
                {
                    // If QUOTE is missing, nodo1 is null and the attribute access throws. The
                    // catch below then reports the storey error and the import continues without
                    // new storeys.
                    nodo1 = nodo.SelectSingleNode("QUOTE");
                    Str_msg = "m";
                    if (nodo1.Attributes.GetNamedItem("UM") != null)
                    {
                        Str_msg = nodo1.Attributes.GetNamedItem("UM").Value.ToLower();
                    }
                    // Scale factor from the declared unit to the model unit. "m" or an unknown or
                    // missing unit gives 1000, "cm" gives 10 and "mm" gives 1. For example, quota
                    // 3.2 in m becomes 3200.
                    uml = 1000;
                    if (Str_msg == "mm")
                    {
                        uml = 1;
                    }
                    if (Str_msg == "cm")
                    {
                        uml = 10;
                    }

                    foreach (XmlNode nodoliv in nodo1.SelectNodes("livello"))
                    {
                        num = clFunctionsGen.func_converti_string_to_int(nodoliv.Attributes.GetNamedItem("numero").Value);
                        yy = clFunctionsGen.func_converti_string_to_db(nodoliv.Attributes.GetNamedItem("quota").Value);
                        // Levels at or below zero and level number 0 are skipped, so the ground
                        // reference never becomes a storey.
                        if (yy <= 0)
                        {
                            continue;
                        }
                        if (num == 0)
                        {
                            continue;
                        }

                        // A storey with an existing number is updated in place; a new one is added
                        // to the list.
                        piano = clFunctionsGen.func_Find_piano("", num, ref struttura_platformframe.Piani);

                        if (piano == null)
                        {
                            piano = new clPiano();
                        }

                        piano.numero = num;
                        // Ground height, foundation height and a first inter-storey height all
                        // come from the same quota. The inter-storey value is provisional, because
                        // the list is sorted and calcola_h_interpiani recomputes it after the
                        // loop.
                        piano.h_campagna = yy * uml;
                        piano.h_fond = yy * uml;
                        piano.h_interpiano = piano.h_fond;

                        if (struttura_platformframe.Piani.Count > 0)
                        {
                            // Uses the last storey in the current list. Because that list is not
                            // yet sorted, the difference can be wrong until the recalculation
                            // after the loop.
                            piano.h_interpiano = piano.h_fond - struttura_platformframe.Piani[struttura_platformframe.Piani.Count - 1].h_fond;
                        }

                        if (nodoliv.Attributes.GetNamedItem("descrizione") != null)
                        {
                            Str_msg = nodoliv.Attributes.GetNamedItem("descrizione").Value;
                            piano.descrizione = Str_msg;
                        }

                        // Prevents a storey that was found and updated in place from being added a
                        // second time.
                        if (!struttura_platformframe.Piani.Contains(piano))
                        {
                            struttura_platformframe.Piani.Add(piano);
                        }
                    }


                    // Sorting must come before calcola_h_interpiani, which works on consecutive
                    // storeys.
                    clFunctionsGen.piani_ordina(ref struttura_platformframe.Piani, false);

                    struttura_platformframe.calcola_h_interpiani();

                    ret = false;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile importare correttamente i dati dei piani:\n" + e.Message);
                }

                if (ret == true)
                {
                    struttura_platformframe = new clStruttura_platform_frame();
                    return false;
                }

                try
                {
                    // Same pattern as the storey block: a missing FILI_FISSI makes nodo1 null, the
                    // access throws, and the catch reports the error. The node list is cleared
                    // only after the unit is read, so a failure there leaves the old nodes in
                    // place.
                    nodo1 = nodo.SelectSingleNode("FILI_FISSI");
                    Str_msg = "m";
                    if (nodo1.Attributes.GetNamedItem("UM") != null)
                    {
                        Str_msg = nodo1.Attributes.GetNamedItem("UM").Value.ToLower();
                    }
                    uml = 1000;
                    if (Str_msg == "mm")
                    {
                        uml = 1;
                    }
                    if (Str_msg == "cm")
                    {
                        uml = 10;
                    }

                    struttura_platformframe.Fili.Clear();

                    // Each filo carrying numero and x becomes a new clFilo with both coordinates
                    // scaled by uml. For example, x 4.5 m becomes 4500.
                    foreach (XmlNode nodoF in nodo1.SelectNodes("filo"))
                    {
                        if (
                              nodoF.Attributes.GetNamedItem("numero") != null &&
                              nodoF.Attributes.GetNamedItem("x") != null &&
                              nodoF.Attributes.GetNamedItem("x") != null)
                        {
                            num = clFunctionsGen.func_converti_string_to_int(nodoF.Attributes.GetNamedItem("numero").Value);
                            xm = uml * clFunctionsGen.func_converti_string_to_db(nodoF.Attributes.GetNamedItem("x").Value);
                            yy = uml * clFunctionsGen.func_converti_string_to_db(nodoF.Attributes.GetNamedItem("y").Value);
                            filo = new clFilo();
                            filo.numero = num;
                            filo.x = xm;
                            filo.y = yy;
                            struttura_platformframe.Fili.Add(filo);
                        }
                    }

                    ret = false;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Impossibile importare correttamente i dati dei nodi 3D:\n" + e.Message);
                }

                if (ret == true)
                {
                    struttura_platformframe = new clStruttura_platform_frame();
                    return false;
                }

                // Unlike the other sections, a missing PARETI_XLAM ends the import with false,
                // after storeys, nodes and combinations have already been replaced.
                nodo1 = nodo.SelectSingleNode("PARETI_XLAM");

                if (nodo1 == null)
                {
                    Str_msg = "Non sono presenti pareti XLam nei dati importati dai tabulati Sismicad";
                    MessageBox.Show(Str_msg, "import pareti X-Lam da progetto Sismicad", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                foreach (XmlNode nodop in nodo1.SelectNodes("parete"))
                {
                    // Walls lacking any of the five required attributes are skipped without a log
                    // entry.
                    if (
                        nodop.Attributes.GetNamedItem("b") == null ||
                        nodop.Attributes.GetNamedItem("h") == null ||
                        nodop.Attributes.GetNamedItem("filo_in") == null ||
                        nodop.Attributes.GetNamedItem("filo_fin") == null ||
                        nodop.Attributes.GetNamedItem("piano") == null)
                    {
                        continue;
                    }

                    // The counter is increased before the b and h checks, so it also counts walls
                    // discarded for a non-positive length or height.
                    N_pareti += 1;
                    clParete_PlatformFrame parete_PF = new clParete_PlatformFrame();
                    parete_PF.tipo = 2;
                    // Default X-Lam data fill layers, offsets and other fields. The reads below
                    // that fall back to existing values, such as XLam.spessore() and strati.Count,
                    // rely on these defaults.
                    parete_PF.inizializza_default(2);
                    parete_PF.trave = new clTrave();

                    parete_PF.b = clFunctionsGen.func_converti_string_to_db(nodop.Attributes.GetNamedItem("b").Value);
                    if (parete_PF.b <= 0)
                    {
                        continue;
                    }

                    parete_PF.h = clFunctionsGen.func_converti_string_to_db(nodop.Attributes.GetNamedItem("h").Value);
                    if (parete_PF.h <= 0)
                    {
                        continue;
                    }

                    num = clFunctionsGen.func_converti_string_to_int(nodop.Attributes.GetNamedItem("piano").Value);
                    piano = clFunctionsGen.func_Find_piano("", num, ref struttura_platformframe.Piani);

                    // A storey referenced by a wall but absent from QUOTE is created on top of the
                    // last storey in the list. For example, last ground height 3000 and wall h
                    // 2800 give h_campagna 5800 and inter-storey 2800.
                    if (piano == null)
                    {
                        piano = new clPiano();

                        yy = 0;
                        if (struttura_platformframe.Piani.Count > 0)
                        {
                            yy = struttura_platformframe.Piani[struttura_platformframe.Piani.Count - 1].h_campagna;
                        }

                        piano.h_campagna = parete_PF.h + yy;
                        piano.h_interpiano = parete_PF.h;
                        piano.numero = num;

                        struttura_platformframe.Piani.Add(piano);
                    }

                    parete_PF.piano = piano.numero;

                    num = 0;
                    if (nodop.Attributes.GetNamedItem("numero") != null)
                    {
                        num = clFunctionsGen.func_converti_string_to_int(nodop.Attributes.GetNamedItem("numero").Value);
                    }
                    // A missing or zero wall number gets the next free number from the structure.
                    if (num == 0)
                    {
                        num = struttura_platformframe.get_numero_parete_new("");
                    }
                    parete_PF.numero = num;

                    num = clFunctionsGen.func_converti_string_to_int(nodop.Attributes.GetNamedItem("filo_in").Value);
                    if (parete_PF.filo_in == null)
                    {
                        parete_PF.filo_in = new clFilo();
                    }
                    parete_PF.filo_in.numero = num;
                    num = clFunctionsGen.func_converti_string_to_int(nodop.Attributes.GetNamedItem("filo_fin").Value);
                    if (parete_PF.filo_fin == null)
                    {
                        parete_PF.filo_fin = new clFilo();
                    }
                    parete_PF.filo_fin.numero = num;

                    filo = clFunctionsGen.func_Find_filofisso("", parete_PF.filo_in.numero, ref struttura_platformframe.Fili);

                    // A missing start node is made up at x 0, 500 beyond element 3 of the node
                    // bounding box. The wall is logged in listErrCarichi so the import can go on.
                    if (filo == null)
                    {
                        num = parete_PF.filo_in.numero;
                        filo = new clFilo();
                        double[] box = struttura_platformframe.get_Box_fili();
                        filo.numero = num;
                        filo.x = 0;
                        filo.y = box[3] + 500;
                        struttura_platformframe.Fili.Add(filo);
                        listErrCarichi.Add("Impossibile trovare il filo fisso iniziale (n. " + num.ToString() + ") della parete "
                                            + parete_PF.numero.ToString() + " - fili " + num.ToString() + "-" + parete_PF.filo_fin.numero.ToString());
                    }

                    // The lookup is repeated so that filo_in points to the shared instance in Fili
                    // and not to the placeholder made above.
                    parete_PF.filo_in = clFunctionsGen.func_Find_filofisso("", parete_PF.filo_in.numero, ref struttura_platformframe.Fili);

                    clFilo filo_fin = clFunctionsGen.func_Find_filofisso("", parete_PF.filo_fin.numero, ref struttura_platformframe.Fili);

                    // A missing end node is placed at distance b along x from the origin, at the
                    // start node's y, so that the wall keeps its length.
                    if (filo_fin == null)
                    {
                        num = parete_PF.filo_fin.numero;
                        filo_fin = new clFilo();
                        double[] box = struttura_platformframe.get_Box_fili();
                        filo_fin.numero = num;
                        filo_fin.x = parete_PF.b;
                        filo_fin.y = parete_PF.filo_in.y;
                        struttura_platformframe.Fili.Add(filo_fin);
                        listErrCarichi.Add("Impossibile trovare il filo fisso finale (n. " + num.ToString() + ") della parete "
                                            + parete_PF.numero.ToString() + " - fili " + parete_PF.filo_in.numero.ToString() + "-" + parete_PF.filo_fin.numero.ToString());
                    }

                    parete_PF.filo_fin = clFunctionsGen.func_Find_filofisso("", parete_PF.filo_fin.numero, ref struttura_platformframe.Fili);

                    // The description combines wall number, storey description and node numbers,
                    // e.g. "parete 7 Piano 1 - fili 3-4". It is reused later in error messages.
                    parete_PF.descrizione = "parete " + parete_PF.numero.ToString() + " " + piano.descrizione
                                            + " - fili " + parete_PF.filo_in.numero.ToString() + "-" + parete_PF.filo_fin.numero.ToString();

                    // Thickness defaults to the default X-Lam thickness, and the layer count to
                    // the default layer count. Either is overridden by spess_tot or nstrati when
                    // present.
                    double spess = parete_PF.XLam.spessore();
                    if (nodop.Attributes.GetNamedItem("spess_tot") != null)
                    {
                        Str_msg = nodop.Attributes.GetNamedItem("spess_tot").Value;
                        spess = clFunctionsGen.func_converti_string_to_db(Str_msg);
                    }

                    int nStrati = parete_PF.XLam.strati.Count;
                    if (nodop.Attributes.GetNamedItem("nstrati") != null)
                    {
                        Str_msg = nodop.Attributes.GetNamedItem("nstrati").Value;
                        nStrati = clFunctionsGen.func_converti_string_to_int(Str_msg);
                    }
                    // The count is clamped to at least 1 so that the division below never divides
                    // by zero. The check after it is then always true.
                    if (nStrati <= 1)
                    {
                        nStrati = 1;
                    }

                    // Total thickness is split into equal layers rounded to 0.1. For example,
                    // spess 100 and 3 layers give three layers of 33.3.
                    tmp = System.Math.Round(spess / nStrati, 1);

                    if (nStrati > 0)
                    {
                        parete_PF.XLam.strati = new List<double>();

                        for (I = 0; I < nStrati; I++)
                        {
                            parete_PF.XLam.strati.Add(tmp);
                        }
                    }

                    if (nodop.Attributes.GetNamedItem("strati") != null)
                    {
                        Str_msg = nodop.Attributes.GetNamedItem("strati").Value;

                        // An explicit list of layers separated by '|' replaces the equal split
                        // only if it has at least two values. A single value without a separator
                        // is ignored.
                        string[] spss = Str_msg.Split('|');

                        if (spss.Length > 1)
                        {
                            parete_PF.XLam.strati.Clear();
                            for (I = 0; I < spss.Length; I++)
                            {
                                parete_PF.XLam.strati.Add(clFunctionsGen.func_converti_string_to_db(spss[I]));
                            }
                        }
                    }

                    if (nodop.Attributes.GetNamedItem("legno_classe") != null)
                    {
                        parete_PF.XLam.legno_classe = nodop.Attributes.GetNamedItem("legno_classe").Value;
                    }
                    // A legno_classe on a child xlam element takes precedence over the attribute
                    // on the wall.
                    if (nodop.SelectSingleNode("xlam") != null && nodop.SelectSingleNode("xlam").Attributes.GetNamedItem("legno_classe") != null)
                    {
                        parete_PF.XLam.legno_classe = nodop.SelectSingleNode("xlam").Attributes.GetNamedItem("legno_classe").Value;
                    }

                    // Base elevation of the wall is the storey top minus the storey height plus
                    // the lower offset. For example, 6000 − 3000 + 0 = 3000. Upper offsets record
                    // how far the wall height differs from the storey height.
                    parete_PF.Pin[2] = piano.h_campagna - piano.h_interpiano + parete_PF.scostamenti_z_inf[0];
                    parete_PF.scostamenti_z_sup[0] = (parete_PF.h - piano.h_interpiano);
                    parete_PF.scostamenti_z_sup[1] = (parete_PF.h - piano.h_interpiano);

                    parete_PF.XLam.ListTratti = new List<double[]>();
                    parete_PF.XLam.ListTratti_sottofinestre = new List<double[]>();
                    // xm tracks where the previous opening ends, so each segment runs from that
                    // point to the next opening's start.
                    xm = 0;

                    foreach (XmlNode nodoApt in nodop.SelectNodes("aperture/apertura"))
                    {
                        clApertura apert = new clApertura();
                        apert.xml_read(nodoApt);
                        parete_PF.Aperture.Add(apert);
                        tmp = apert.x;
                        // Segments are [start, end, 0, 0, 0, 0]. For a wall b 5000 with one
                        // opening at x 1000 and b 1200, this gives [0,1000] here and [2200,5000]
                        // after the loop. Openings whose y is 0 or less also add their preceding
                        // segment to ListTratti_sottofinestre.
                        parete_PF.XLam.ListTratti.Add(new double[] { xm, tmp, 0, 0, 0, 0 });
                        if (apert.y <= 0)
                        {
                            parete_PF.XLam.ListTratti_sottofinestre.Add(new double[] { xm, tmp, 0, 0, 0, 0 });
                        }
                        // Openings are processed in file order, so segment ends assume the
                        // openings are listed by increasing x.
                        xm = apert.x + apert.b;
                    }

                    parete_PF.XLam.ListTratti.Add(new double[] { xm, parete_PF.b, 0, 0, 0, 0 });

                    parete_PF.func_geometria_da_fili();

                    // Set again after func_geometria_da_fili, so the wall keeps the base elevation
                    // computed from the storey.
                    parete_PF.Pin[2] = piano.h_campagna - piano.h_interpiano + parete_PF.scostamenti_z_inf[0];

                    struttura_platformframe.Pareti.Add(parete_PF);

                    clParete_PlatformFrame parete_t = null;

                    // With exactly one wall and one archive entry, that entry is used with no
                    // comparison.
                    if (struttura_platformframe.Pareti.Count == 1 &&
                        struttura_platformframe.archivio_pareti.Count == 1)
                    {
                        parete_t = struttura_platformframe.archivio_pareti[0];
                    }
                    else
                    {
                        foreach (clParete_PlatformFrame parete_t1 in struttura_platformframe.archivio_pareti)
                        {
                            I = clFunctionsGen.xlam_controlla_dati(ref parete_t1.XLam);
                            {
                                // A match needs equal total thickness, equal layer count, every
                                // layer equal exactly (xm acts as the mismatch flag) and the same
                                // section number. The first match ends the search.
                                if (parete_t1.XLam.spessore() == parete_PF.XLam.spessore()
                                    && parete_t1.XLam.strati.Count == parete_PF.XLam.strati.Count)
                                {
                                    xm = 0;
                                    for (I = 0; I < parete_t1.XLam.strati.Count; I++)
                                    {
                                        if (parete_t1.XLam.strati[I] != parete_PF.XLam.strati[I])
                                        {
                                            xm = 1;
                                            break;
                                        }
                                    }
                                    if (xm <= 0)
                                    {
                                        if (parete_t1.XLam.sez_num == parete_PF.XLam.sez_num)
                                        {
                                            parete_t = parete_t1;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (parete_t != null)
                    {
                        parete_PF.num_archivio_std = parete_t.numero;
                    }

                    // With no match, a new standard wall tagged "std" is made from this wall's
                    // X-Lam data, numbered after being added to the archive, and checked
                    // geometrically in the VD1 viewer.
                    if (parete_t == null)
                    {
                        parete_t = new clParete_PlatformFrame();
                        parete_t.tipo = 2;
                        parete_t.inizializza_default(2);
                        parete_t.tag = "std";
                        parete_t.XLam.sez_num = parete_PF.XLam.sez_num;
                        parete_t.XLam.copia_da_parete(ref parete_PF, false);

                        struttura_platformframe.archivio_pareti.Add(parete_t);
                        parete_t.numero = clFunctionsGen.get_numero_paretePF_new(ref struttura_platformframe.archivio_pareti);
                        parete_PF.num_archivio_std = parete_t.numero;

                        verifica_geometria_parete_PF(parete_t, ref VD1, true);
                    }

                    // The archive wall's X-Lam data is overwritten from the imported wall even
                    // when it was matched, so the archive follows the last wall linked to it.
                    parete_t.XLam.copia_da_parete(ref parete_PF, false);

                    parete_PF.num_archivio_std = parete_t.numero;

                    // J is the number of piers. A wall without maschio entries is logged and
                    // handled as having one pier, so its actions still load into index 0.
                    J = nodop.SelectNodes("maschi/maschio").Count;
                    if (J == 0)
                    {
                        listErrCarichi.Add("Impossibile leggere i dati dei maschi della " + parete_PF.descrizione);
                        J = 1;
                    }
                    if (J > 1)
                    {
                        tmp = 1;
                    }

                    try
                    {
                        XmlNode nodox;

                        // Piers are numbered from 1 in the file and looked up by the maschio
                        // attribute. A pier without a sollecitazioni_combinate node is logged and
                        // skipped.
                        for (I = 1; I < J + 1; I++)
                        {
                            nodox = nodop.SelectSingleNode("sollecitazioni_combinate[@maschio='" + I.ToString() + "']");
                            if (nodox == null)
                            {
                                listErrCarichi.Add("Impossibile trovare le sollecitazioni per il maschio " + I.ToString() + " -parete " + parete_PF.descrizione);
                                continue;
                            }
                            tmp = -1;
                            string posizione_M = "";
                            bool sezTrovata = false;
                            foreach (XmlNode nodoz in nodox.SelectNodes("sollecitazione"))
                            {
                                string sez = "";
                                if (nodoz.Attributes.GetNamedItem("sez") != null)
                                {
                                    sez = nodoz.Attributes.GetNamedItem("sez").Value;
                                }

                                // Only actions at the first section value met are kept. For
                                // example, if the first entry has sez "0", later entries with sez
                                // "1.5" are skipped.
                                if (!sezTrovata)
                                {
                                    sezTrovata = true;
                                    posizione_M = sez;
                                    tmp = clFunctionsGen.func_converti_string_to_db(sez);
                                }

                                if (sez != posizione_M)
                                {
                                    continue;
                                }

                                // An entry missing N, V or M is logged with the missing quantity
                                // and skipped.
                                if (nodoz.Attributes.GetNamedItem("N") == null)
                                {
                                    listErrCarichi.Add("Impossibile importare le sollecitazioni per il maschio " + I.ToString() + " - parete " + parete_PF.descrizione + " : dati mancanti (N) ");
                                    continue;
                                }
                                if (nodoz.Attributes.GetNamedItem("V") == null)
                                {
                                    listErrCarichi.Add("Impossibile importare le sollecitazioni per il maschio " + I.ToString() + " - parete " + parete_PF.descrizione + " : dati mancanti (V) ");
                                    continue;
                                }
                                if (nodoz.Attributes.GetNamedItem("M") == null)
                                {
                                    listErrCarichi.Add("Impossibile importare le sollecitazioni per il maschio " + I.ToString() + " - parete " + parete_PF.descrizione + " : dati mancanti (M) ");
                                    continue;
                                }

                                sVal = "";
                                if (nodoz.Attributes.GetNamedItem("descrizione") != null)
                                {
                                    sVal = nodoz.Attributes.GetNamedItem("descrizione").Value;
                                }

                                clCombinazioneCarico comb_Carico = clFunctionsGen.func_find_combinazione("descrizione-" + sVal, 0, ref struttura_platformframe.Combinazioni_Carico);

                                // Actions are grouped by description across piers. The first pier
                                // to meet a description creates the record, numbered after the
                                // existing ones and sized by inizializza(J). The other piers then
                                // fill their slots in the same record.
                                clSollecitazione sollecitazioneTmp = clFunctionsGen.func_find_sollecitazione("descrizione-" + sVal, 0, ref parete_PF.Sollecitazioni_combinate);
                                if (sollecitazioneTmp == null)
                                {
                                    sollecitazioneTmp = new clSollecitazione();
                                    sollecitazioneTmp.xml_read(nodoz);
                                    sollecitazioneTmp.numero = parete_PF.Sollecitazioni_combinate.Count + 1;
                                    sollecitazioneTmp.descrizione = sVal;
                                    parete_PF.Sollecitazioni_combinate.Add(sollecitazioneTmp);
                                    sollecitazioneTmp.inizializza(J);
                                }

                                // A record whose N array length differs from the pier count cannot
                                // take this pier's value, so the entry is logged and skipped.
                                if (sollecitazioneTmp.N.Length != J)
                                {
                                    listErrCarichi.Add("Impossibile trovare le sollecitazioni per il maschio " + I.ToString() + " - parete " + parete_PF.descrizione + " (2) ");
                                    continue;
                                }

                                num_corrente_arc_std = I - 1;

                                tmp = clFunctionsGen.func_converti_string_to_db(nodoz.Attributes.GetNamedItem("N").Value);
                                sollecitazioneTmp.N[num_corrente_arc_std] = tmp;

                                tmp = clFunctionsGen.func_converti_string_to_db(nodoz.Attributes.GetNamedItem("V").Value);
                                sollecitazioneTmp.V[num_corrente_arc_std] = tmp;

                                tmp = clFunctionsGen.func_converti_string_to_db(nodoz.Attributes.GetNamedItem("M").Value);
                                sollecitazioneTmp.M[num_corrente_arc_std] = tmp;
                            }
                        }
                    }
                    catch (Exception ee)
                    {
                        MessageBox.Show("Impossibile caricare correttamente le sollecitazioni della parete " + parete_PF.numero.ToString() + ":\n\n" + ee.Message,
                                        "import sollecitazioni", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

            }


            // The "sollecitazioni" action ends here with true and leaves file, views and import
            // type unchanged.
            if (action == "sollecitazioni")
            {
                return true;
            }
            try
            {
                // The loaded document is first written back unchanged to its own path.
                xmlDoc.Save(filename);

                XmlDocument xmlDoc1 = new XmlDocument();
                XmlDeclaration xmldecl1;
                xmldecl1 = xmlDoc1.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null);
                xmlDoc1.AppendChild(xmldecl1);
                XmlNode root1 = xmlDoc1.CreateElement("DATI_VERIFICA_PARETI_XLAM");
                xmlDoc1.AppendChild(root1);

                // A new document with root DATI_VERIFICA_PARETI_XLAM copies the whole content of
                // the data root and marks it as imported from Sismicad. xml_copia_dati_nodo then
                // carries over further data from the original node.
                root1.InnerXml = nodo.InnerXml;

                ((XmlElement)root1).SetAttribute("sw_imported", "Sismicad");

                clFunctionsGen.xml_copia_dati_nodo(root1, nodo, true, false, false);

                // It writes to fileXML_DatiImportXLAM, the field filename was taken from, so this
                // save replaces the one made just above.
                xmlDoc1.Save(fileXML_DatiImportXLAM);
            }
            catch (Exception e)
            {
                MessageBox.Show("Impossibile salvare i dati delle verifiche aste in legno:\n" + e.Message);
            }

            // The first storey in the sorted list becomes the active one when any storey exists.
            if (struttura_platformframe.Piani.Count > 0)
            {
                struttura_platformframe.piano_attivo = struttura_platformframe.Piani[0].numero;
            }
            compila_TV("struttura_XLAM");

            Glob_mode = "struttura_PF";
            Glob_mode2 = "XLAM";

            struttura_platformframe.tag = "Sismicad";
            // Setting the import type to 3 prevents the read prompt near the start of the method
            // from appearing on the next import.
            Progetto.stampe_import_tipo = 3;

            this.disegna_struttura_platform_frame(ref struttura_platformframe, ref VD2, true);

            // The VROT view mode is replaced by VISW before the 3D view is applied.
            if (Vis3D == "VROT")
            {
                Vis3D = "VISW";
            }

            VD2.CommandAction.View3D(Vis3D);
            VD2.CommandAction.View3D(VisRender);
            VD2.CommandAction.Zoom(VisZoom, null, null);

            tsb_strutturaPF_VD2_3D_1piano.Checked = false;
            // The tree is filled a second time with an empty argument after the drawing and view
            // settings are applied.
            compila_TV("");

            return true;


        }


    }

}
