/*
 * Imports Edilus internal-force tables from a ';'-separated text export into the shared temporary
 * XML project file, and can also write a regrouped copy of such an export. The import method loads
 * the XML at fileXmlSwGen_temp, creating it if needed, and makes sure its container elements
 * exist. It then reads the text twice: first to find the force and length unit factors in the
 * reference-system header, then to track each element's type, number, ID and timber class, and at
 * each 'Sezione;...Combinazione' table to write one combination entry per 0% row and merge the
 * matching 100% row into it. It also empties form-level combination collections, saves the XML and
 * deletes the text file. The regrouping method copies an export to a '_ordinato' file in which
 * each table lists all rows starting with 0 before all rows starting with 100, which is the order
 * in which the import restarts its combination counter at the first 100% row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Management;
using System.Data.Odbc;
using System.Security;

namespace ixraVel
{
    public partial class frmImportCDS : Form
    {

        #region "===== file_carica_dati_Edilus_sollcomb ===="

        /// <summary>
        /// Returns a list of messages. The list stays empty on success and when the user cancels.
        /// It holds one explanatory message when the XML cannot be created, the text file is
        /// missing or cannot be opened, or no unit factors can be found. These early returns leave
        /// the XML unsaved and the text file in place; only a run that gets past the unit checks
        /// reaches the save and delete at the end, even if the reading loop throws.
        /// </summary>
        List<string> file_carica_dati_Edilus_sollcomb(string fileSoll)
        {

            List<string> list_risultati = new List<string>();
            string risultato_nomefile = "";

            XmlDocument xfile_temp = new XmlDocument();

            statusStrip1.Visible = true;


            // The XML is built in place in the file named by fileXmlSwGen_temp. When that file is
            // missing, crea_xmlDatiCDS is asked to create it, and the second check turns a file
            // that is still missing into an error message instead of an exception from Load.
            string filetemp = fileXmlSwGen_temp;
            if (!File.Exists(filetemp))
            {
                crea_xmlDatiCDS();
            }
            if (!File.Exists(filetemp))
            {
                list_risultati.Add("Impossibile creare il file di dati Edilus per il tabulato :\n" + fileSoll);
                return list_risultati;
            }
            xfile_temp.Load(filetemp);

            XmlNode xroot;
            XmlNode xf, xf1;
            int nposi = 0;
            int nclasse = 0;

            // A document without a ROOT element gets one appended, so every later SelectSingleNode
            // relative to xroot has a parent. The fileRTF and sw="Edilus" attributes are stamped
            // on it at every import.
            xroot = xfile_temp.SelectSingleNode("ROOT");
            if (xroot == null)
            {
                xroot = xfile_temp.CreateElement("ROOT");
                xfile_temp.AppendChild(xroot);
            }
            ((XmlElement)xroot).SetAttribute("fileRTF", fileRTF);
            ((XmlElement)xroot).SetAttribute("sw", "Edilus");

            #region "+++ array per salvataggo valori di reazione massima per la gestione link ETABS +++"
            // These reaction-maximum holders are replaced with fresh empty objects on every
            // import; nothing further down this method writes into them.
            Reazioni_Vincolari_Max = new string[8, 3];
            Reazione_Vincolare_Max = new clCarico();
            #endregion


            string csat_cds = "";
            double csat_cds_UM_force = 0, csat_cds_UM_len = 0, k = 0;
            clCarico RV1 = new clCarico();

            #region " +++ formatta XML per salvataggio dati progetto +++"
            this.Cursor = Cursors.Default;
            // The combination collections are emptied so that load cases from a previous import do
            // not mix with this one; this method itself does not add to them.
            CombinazioniCarichi.Clear();
            CondizioniCarico = new List<clCarico>();
            ListCoeffCombinazioni = new List<clCombinazioneCarico>();
            #region " +++ caratteristiche sollecitazioni nelle combinazioni agli stati limite +++"
            // Each container below follows the same find-or-create pattern, so a second import
            // into the same XML reuses the existing elements rather than adding duplicate
            // containers.
            XmlNode xcaratt = xroot.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE");
            if (xcaratt == null)
            {
                xcaratt = xfile_temp.CreateElement("CARATTERISTICHE_COMBINATE_ASTE");
                xroot.AppendChild(xcaratt);
            }

            XmlNode xcomb = xcaratt.SelectSingleNode("CARATTERISTICHE_ASTE_COMBINAZIONE");
            if (xcomb == null)
            {
                xcomb = xfile_temp.CreateElement("CARATTERISTICHE_ASTE_COMBINAZIONE");
                xcaratt.AppendChild(xcomb);
            }
            #endregion

            #region " +++ nodi +++"
            // When NODI3D is created, a single node 0 at the origin is added with it. Every
            // element record written later points Nodo_in and Nodo_fin at "0", so they all
            // reference this placeholder.
            XmlNode xnodi = xroot.SelectSingleNode("NODI3D");
            if (xnodi == null)
            {
                xnodi = xfile_temp.CreateElement("NODI3D");
                xroot.AppendChild(xnodi);
                xf = xfile_temp.CreateElement("nodo");
                xnodi.AppendChild(xf);
                ((XmlElement)xf).SetAttribute("numero", "0");
                ((XmlElement)xf).SetAttribute("X", "0");
                ((XmlElement)xf).SetAttribute("Y", "0");
                ((XmlElement)xf).SetAttribute("Z", "0");
            }
            #endregion
            #region " +++ aste +++"
            XmlNode xaste = xroot.SelectSingleNode("ASTE");
            if (xaste == null)
            {
                xaste = xfile_temp.CreateElement("ASTE");
                xroot.AppendChild(xaste);
            }
            #endregion

            #region " +++ archivio sezioni +++"
            XmlNode xsezioni = xroot.SelectSingleNode("ARCHIVIO_SEZIONI");
            if (xsezioni == null)
            {
                xsezioni = xfile_temp.CreateElement("ARCHIVIO_SEZIONI");
                xroot.AppendChild(xsezioni);
            }
            #endregion

            #region " +++ archivio materiali +++"
            XmlNode xmateriali = xroot.SelectSingleNode("ARCHIVIO_MATERIALI");
            if (xmateriali == null)
            {
                xmateriali = xfile_temp.CreateElement("ARCHIVIO_MATERIALI");
                xroot.AppendChild(xmateriali);
            }
            #endregion
            #region "++++ ARCHIVIO COMBINAZIONI DI CARICO +++"
            XmlNode xcombinazioni = xroot.SelectSingleNode(xCombinazioni_name);
            if (xcombinazioni == null)
            {
                xcombinazioni = xfile_temp.CreateElement(xCombinazioni_name);
                xroot.AppendChild(xcombinazioni);
            }
            #endregion
            #endregion
            // pFile and risultato_nomefile both hold the same path as fileSoll. Both names are
            // passed to File.Delete at the end, so the source text file is removed after an import
            // that reaches that point.
            risultato_nomefile = fileSoll;
            string pFile = risultato_nomefile;
            if (!File.Exists(pFile))
            {
                list_risultati.Add("Impossibile leggere il file di dati Edilus :\n" + fileSoll);
                return list_risultati;
            }
            // The reader is opened and closed straight away. An exception from opening it here is
            // not caught inside this method, unlike the guarded open just below.
            using (StreamReader sr = new StreamReader(pFile))
            {
                sr.Close(); sr.Dispose();
            }

            //** legge riga per riga i dati di testo estratti dall'RTF
            StreamReader sr_cds = null;
            // The flag starts true and is cleared only after the reader is created, so any
            // exception from the constructor leads to the message-and-return path.
            bool errore_lettura_csat_cds = true;
            try
            {
                sr_cds = new System.IO.StreamReader(pFile);
                errore_lettura_csat_cds = false;
            }
            catch (Exception er)
            {
                MessageBox.Show("impossibile aprire il file di testo per dati Edilus. \n" + er.Message);
            }
            if (errore_lettura_csat_cds)
            {
                list_risultati.Add("Impossibile aprire il file di dati Edilus per il tabulato :\n" + fileSoll);
                return list_risultati;
            }
            string txt_rga_in = "";
            int i = 0;
            bool flag = true;

            try
            {
                txt_rga_in = sr_cds.ReadLine();
                double m1 = 0, m2 = 0;
                // First pass: scans forward until the first line carrying the reference-system
                // header, derives the unit factors from it, then stops. m1 and m2 stay 0 if no
                // such line exists.
                while (txt_rga_in != null)
                {
                    if (txt_rga_in.Contains("Caratteristiche della sollecitazione relative al sistema di riferimento"))
                    {
                        // The force factor comes from a bracketed unit anywhere on the line: [N]
                        // gives 0.001, and [daN] or [kg] give 0.01. Later tests overwrite earlier
                        // ones, and a line with none of these units leaves m1 at 0.
                        if (txt_rga_in.Contains("[N]")) m1 = 0.001;
                        if (txt_rga_in.Contains("[daN]")) m1 = 0.01;
                        if (txt_rga_in.Contains("[kg]")) m1 = 0.01;


                        // The length unit is the last '-'-separated segment with brackets and dots
                        // removed. For a segment "[daN.cm]" the text becomes "daNcm", which
                        // contains "cm", so k=0.01; with [daN] the moment factor m2 is
                        // 0.01*0.01=0.0001. A force column value of 1500 then scales to 15, and a
                        // moment value of 250000 scales to 25.
                        csat_cds = (txt_rga_in.Split('-')[txt_rga_in.Split('-').Length - 1]).Replace("]", "").Replace("[", "").Trim().Replace(".", "");
                        k = 1F;
                        if (csat_cds.Contains("mm")) k = 0.001;
                        if (csat_cds.Contains("cm")) k = 0.01;
                        m2 = m1 * k;
                        csat_cds_UM_force = m1;
                        csat_cds_UM_len = m2;
                        break;
                    }
                    txt_rga_in = sr_cds.ReadLine();
                }
                // This branch runs when no factor was found but the project defines both unit
                // codes, so that their product is greater than 0. The user is asked whether to use
                // the project units; Yes continues, while No or Cancel returns the empty list
                // without saving.
                if ((m1 * m2 == 0) && ((frmMain.Progetto.stampe_import_UM[0] * frmMain.Progetto.stampe_import_UM[1]) > 0))
                {
                    csat_cds = "Attenzione! Non è stato possibile ricavare le unità di misura delle sollecitazioni.\n\n";
                    csat_cds = csat_cds + "Verranno adotatte le unità di misura indicate nei 'dati progetto'.\n\nVuoi continuare con la lettura dei dati (SI)?";
                    DialogResult dr = MessageBox.Show(csat_cds, "warning", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                    if (dr != DialogResult.Yes)
                    {
                        return list_risultati;
                    }
                    // Force code 1, 2, 3 or 4 maps to 0.001, 0.01, 1 or 10, and length code 1, 2
                    // or 3 maps to 0.001, 0.01 or 1. Any other code leaves its factor at 0, so m2
                    // becomes 0 and the check below rejects the import. For example, codes 2 and 2
                    // give m1=0.01 and m2=0.0001.
                    if (frmMain.Progetto.stampe_import_UM[0] == 1)
                        m1 = 0.001;
                    if (frmMain.Progetto.stampe_import_UM[0] == 2)
                        m1 = 0.01;
                    if (frmMain.Progetto.stampe_import_UM[0] == 3)
                        m1 = 1F;
                    if (frmMain.Progetto.stampe_import_UM[0] == 4)
                        m1 = 10F;
                    k = 0;
                    if (frmMain.Progetto.stampe_import_UM[1] == 1)
                        k = 0.001;
                    if (frmMain.Progetto.stampe_import_UM[1] == 2)
                        k = 0.01;
                    if (frmMain.Progetto.stampe_import_UM[1] == 3)
                        k = 1F;
                    m2 = m1 * k;
                    csat_cds_UM_force = m1;
                    csat_cds_UM_len = m2;
                }
                // A zero factor reaches this point in two cases: the header was absent and no
                // project units are set, or a project code falls outside the mapped values. The
                // message is both returned and shown.
                if (m1 * m2 == 0)
                {
                    csat_cds = "Attenzione! Non è stato possibile ricavare le unità di misura dalla lettura del file.\n\n";
                    csat_cds = csat_cds + "Verificare che siano presenti o impostare manualmente l'unità di misura nei 'dati progetto'.\n\nProcedura:\n";
                    csat_cds = csat_cds + "-> chiudere la maschera attuale \n -> accedere ai 'dati progetto' - menu ad albero a destra \n -> impostare le unità di misura per forze e momenti";
                    list_risultati.Add(csat_cds);
                    MessageBox.Show(csat_cds);
                    return list_risultati;
                }
                // The reader is reopened so that the second pass starts again from the first line,
                // because the first pass stopped partway through the file.
                try
                {
                    sr_cds.Close(); sr_cds.Dispose();
                    sr_cds = new System.IO.StreamReader(pFile);
                }
                catch (Exception e)
                {
                    MessageBox.Show("impossibile aprire il file di testo per dati Edilus. \n" + e.Message);

                }
                txt_rga_in = sr_cds.ReadLine();
                string txt = "";
                string[] csat1;
                string classe_legno = "";
                string iDasta = "";
                string iDastaTipo = "";
                string iDastaNum = "";
                int nPiano;
                string csat_temp, cManReaz = "";
                XmlDocument xfile_temp_in = new XmlDocument();
                XmlNode xroot_temp_in;
                xroot_temp_in = xfile_temp_in.CreateElement("ROOT");
                xfile_temp_in.AppendChild(xroot_temp_in);
                XmlNode xElem1 = xfile_temp_in.CreateElement("Temp_in");
                xroot_temp_in.AppendChild(xElem1);
                XmlNode xElem2 = xfile_temp_in.CreateElement("Temp_fin");
                xroot_temp_in.AppendChild(xElem2);
                // Second pass. Each line may update the current element's type and number, its ID
                // or its timber class. These values persist across lines, so each force table is
                // attributed to the most recent header lines above it.
                while (!(txt_rga_in == null))
                {

                    //+++ TIPO
                    if (txt_rga_in.ToLower().StartsWith("pilastro"))
                    {
                        iDastaTipo = "pilastro";
                        iDastaNum = txt_rga_in.ToLower().Replace(";", "").Replace("pilastro", "").Replace(":", "").Trim();
                    }
                    if (txt_rga_in.ToLower().StartsWith("trave"))
                    {
                        iDastaTipo = "trave";
                        iDastaNum = txt_rga_in.ToLower().Replace(";", "").Replace("trave", "").Replace(":", "").Trim();
                    }
                    iDastaNum = clFunctionsGen.string_strip_0_in(iDastaNum);
                    //+++ ID asta
                    if (txt_rga_in.StartsWith("ID:"))
                    {
                        csat1 = txt_rga_in.Split(' ');
                        iDasta = (csat1[(csat1.Length - 1)]).Trim();
                        iDasta = iDasta.Replace(";", "");
                    }
                    //+++ CLASSE MATERIALE
                    if (txt_rga_in.StartsWith("MATERIALE:"))
                    {
                        txt = txt_rga_in.Replace(" GL ", " GL").Replace("MATERIALE:", "");
                        csat1 = txt.Split(' ');
                        classe_legno = ""; nposi = 0;
                        for (nposi = 0; nposi < csat1.Length; nposi++)
                        {
                            txt = csat1[nposi].Trim().Replace("(", "").Replace(")", "").Replace(";", "");
                            if (txt != "")
                            {
                                txt = txt.ToLower().Trim();
                                if (txt.ToLower().StartsWith("gl") || txt.StartsWith("c") || txt.StartsWith("d"))
                                {

                                    foreach (clMaterialeLegno archltemp in frmMain.ArchivioMaterialeLegno)
                                    {
                                        if (txt == archltemp.classe.ToLower())
                                        {
                                            classe_legno = archltemp.classe;
                                            break;
                                        }
                                    }

                                }
                            }
                        }
                    }
                    // A force table is processed only after an ID line has been seen. Its header
                    // must contain the exact column sequence Fz;Mx;My;Fx;Fy;Mz;Combinazione.
                    if (txt_rga_in.Trim().StartsWith("Sezione;") && txt_rga_in.Contains("Fz;Mx;My;Fx;Fy;Mz;Combinazione") && (iDasta != ""))
                    {

                        // The number lookup only decides whether the ID lookup runs once or twice,
                        // so the element kept is the one whose ID matches iDasta, or null. A kept
                        // element has its number, type, class, placeholder nodes and section
                        // rewritten; otherwise a new element with the same values is appended.
                        xf = xaste.SelectSingleNode("asta[@numero='" + iDastaNum.Replace(";", "") + "']");
                        if (xf != null)
                        {
                            xf = xaste.SelectSingleNode("asta[@ID='" + iDasta + "']");
                        }
                        if (xf == null)
                        {
                            xf = xaste.SelectSingleNode("asta[@ID='" + iDasta + "']");
                        }
                        if (xf != null)
                        {
                            ((XmlElement)xf).SetAttribute("numero", iDastaNum);
                            ((XmlElement)xf).SetAttribute("tipo", iDastaTipo);
                            ((XmlElement)xf).SetAttribute("Nodo_in", "0");
                            ((XmlElement)xf).SetAttribute("Nodo_fin", "0");
                            ((XmlElement)xf).SetAttribute("sezione", "0");
                            ((XmlElement)xf).SetAttribute("materiale_classe", classe_legno);
                        }
                        //+++   nuova asta
                        if (xf == null)
                        {
                            xf = xfile_temp.CreateElement("asta");
                            xaste.AppendChild(xf);
                            ((XmlElement)xf).SetAttribute("numero", iDastaNum);
                            ((XmlElement)xf).SetAttribute("tipo", iDastaTipo);
                            ((XmlElement)xf).SetAttribute("Nodo_in", "0");
                            ((XmlElement)xf).SetAttribute("Nodo_fin", "0");
                            ((XmlElement)xf).SetAttribute("sezione", "0");
                            ((XmlElement)xf).SetAttribute("materiale_classe", classe_legno);
                        }
                        ((XmlElement)xf).SetAttribute("ID", iDasta);
                        //+++    materiale trave
                        xf1 = xmateriali.SelectSingleNode("materiale[@classe='" + classe_legno + "']");
                        // A class not yet in ARCHIVIO_MATERIALI is appended as a timber material
                        // flagged fake="1". It is numbered by the child count after the append, so
                        // with two materials already present the new one gets "3" and the
                        // element's materiale points to it. An empty classe_legno is stored the
                        // same way. For a class that already exists, the element takes that
                        // material's numero.
                        if (xf1 == null)
                        {
                            xf1 = xfile_temp.CreateElement("materiale");
                            xmateriali.AppendChild(xf1);
                            nclasse = xmateriali.ChildNodes.Count;
                            ((XmlElement)xf1).SetAttribute("numero", nclasse.ToString());
                            ((XmlElement)xf).SetAttribute("materiale", nclasse.ToString());
                            ((XmlElement)xf1).SetAttribute("classe", classe_legno);
                            ((XmlElement)xf1).SetAttribute("tipo", "legno");
                            ((XmlElement)xf1).SetAttribute("descrizione", classe_legno);
                            ((XmlElement)xf1).SetAttribute("fake", "1");
                        }
                        else
                        {
                            if (xf1.Attributes.GetNamedItem("numero") != null)
                            {
                                ((XmlElement)xf).SetAttribute("materiale", xf1.Attributes.GetNamedItem("numero").Value);
                            }
                        }

                        //' controlla se esiste la sezione
                        if (xf.Attributes.GetNamedItem("sezione") == null)
                        {
                            ((XmlElement)xf).SetAttribute("sezione", "0");
                        }
                        // Section "0" is looked up. If it is missing, a fake 200x200 rectangular
                        // section is built and appended to ARCHIVIO_SEZIONI.
                        csat_temp = xf.Attributes.GetNamedItem("sezione").Value;
                        xf1 = xsezioni.SelectSingleNode("sezione[@numero='" + csat_temp + "']");
                        if (xf1 == null)
                        {
                            xf1 = xfile_temp.CreateElement("sezione");
                            xsezioni.AppendChild(xf1);
                            ((XmlElement)xf1).SetAttribute("numero", "0");
                            ((XmlElement)xf1).SetAttribute("fake", "1");
                            ((XmlElement)xf1).SetAttribute("b", "200");
                            ((XmlElement)xf1).SetAttribute("h", "200");
                            ((XmlElement)xf1).SetAttribute("tipo", "rettangolare");
                            ((XmlElement)xf1).SetAttribute("descrizione", "sezione tipo");
                        }
                        else
                        {
                            if (xf1.Attributes.GetNamedItem("numero") != null)
                            {
                                ((XmlElement)xf).SetAttribute("sezione", xf1.Attributes.GetNamedItem("numero").Value);
                            }
                        }
                        // Skips forward to the first line with more than six ';' fields and more
                        // than four characters besides the separators, which is the first data row
                        // after the header.
                        flag = true;
                        while (flag)
                        {
                            txt_rga_in = sr_cds.ReadLine();
                            if (txt_rga_in == null) flag = false;
                            csat1 = txt_rga_in.Split(';');
                            txt = txt_rga_in.Replace(";", "").Trim();
                            if ((csat1.Length > 6) && (txt.Length > 4)) flag = false;
                        }
                        // These breaks leave the outer reading loop, not just this table. Reaching
                        // the end of the file, or a first row with fewer than nine fields, ends
                        // the whole second pass.
                        if (txt_rga_in == null) break;
                        csat1 = txt_rga_in.Split(';');
                        if (csat1.Length < 9) break;
                        nPiano = 0;
                        // Combination entries already stored for this element are removed, first
                        // those matched by ID and then those matched by number. Importing the same
                        // table again therefore replaces its rows instead of adding to them.
                        foreach (XmlNode x_del in xcomb.SelectNodes("asta[@ID='" + iDasta + "']"))
                        {
                            xcomb.RemoveChild(x_del);
                            nPiano = nPiano + 1;
                        }
                        flag = true;
                        foreach (XmlNode x_del in xcomb.SelectNodes("asta[@numero='" + iDastaNum + "']"))
                        {
                            xcomb.RemoveChild(x_del);
                            nPiano = nPiano + 1;
                        }
                        // i numbers the combination rows and is written as "comb" on new entries.
                        // npunto records whether the last end-section row was a 0% row, so that
                        // the first 100% row after it restarts i at 1. CedoFCT is the -1 applied
                        // to the shears at the 100% end.
                        i = 1;
                        int npunto = -1;
                        int ncomb = 0;
                        string comb_descr = "";
                        int ncomb_max = frmMain.Progetto.stampe_import_max_numcomb;
                        clCarico crscTemp = new clCarico();
                        double CedoFCT = -1F;
                        double CcomSIGN = 0F;
                        // After one trailing ';' is dropped, each row has at least nine fields:
                        // field 0 is the position, fields 2 to 7 are Fz, Mx, My, Fx, Fy and Mz,
                        // and the last field is the combination description. The loop ends on a
                        // missing, short, blank or too-short row.
                        while (flag)
                        {
                            if (txt_rga_in == null || txt_rga_in.Length < 5) break;
                            if (txt_rga_in.Trim().EndsWith(";"))
                                txt_rga_in = txt_rga_in.Substring(0, txt_rga_in.Length - 1);

                            txt = txt_rga_in.Replace(";", "").Trim();
                            if (txt == "")
                            {
                                break;
                            }
                            csat1 = txt_rga_in.Split(';');
                            if (csat1.Length < 9)
                                break;

                            csat_temp = "";
                            // Only the two end sections are kept. A position of "0" or "0%"
                            // becomes "in", and anything starting with "100" becomes "fin". A row
                            // at, say, "50%" is skipped but still advances i.
                            if (csat1[0].Replace("%", "").Trim() == "0") csat_temp = "in";
                            if (csat1[0].StartsWith("100")) csat_temp = "fin";
                            if (csat_temp == "")
                            {
                                txt_rga_in = sr_cds.ReadLine();
                                i = i + 1;
                            }
                            else
                            {
                                // The first "fin" row after an "in" row restarts i at 1. When all
                                // 0% rows come first, the k-th 100% row therefore gets the same
                                // number as the k-th 0% row.
                                if (csat_temp == "in")
                                    npunto = 0;
                                if (csat_temp == "fin" && npunto == 0)
                                {
                                    i = 1;
                                    npunto = 1;
                                }

                                //+++ COMBINAZIONE

                                comb_descr = csat1[csat1.Length - 1];
                                comb_descr = comb_descr.Replace(">", "+").Replace("<", "-");

                                cManReaz = "";
                                // For a column, the description may carry a section label before
                                // ':'. For example, "Base: 1.3*G1+1.5*Q" gives the label "Base" in
                                // cManReaz and the description "1.3*G1+1.5*Q" after trimming, with
                                // any further ':' dropped. Without a ':', the whole description is
                                // also copied into cManReaz. Beams keep an empty label.
                                if (iDastaTipo == "pilastro")
                                {
                                    string[] csat_comb = comb_descr.Split(':');
                                    if (csat_comb.Length > 1)
                                    {
                                        comb_descr = "";
                                        for (nclasse = 1; nclasse < csat_comb.Length; nclasse++)
                                        {
                                            comb_descr = comb_descr + csat_comb[nclasse];
                                        }
                                    }
                                    cManReaz = csat_comb[0].Trim();
                                }

                                comb_descr = comb_descr.Trim();
                                cManReaz = cManReaz.Trim();
                                nclasse = 0;
                                ncomb = i;
                                bool risertaDaNuovaComb = false;
                                XmlNode xteztTemp = null;
                                // A 100% row is merged into the existing entry with the same ID
                                // and description, so one asta entry ends up holding both its _in
                                // and _fin values. A 0% row, or a 100% row without a match, always
                                // creates a new entry.
                                if (csat_temp == "fin")
                                {
                                    xteztTemp = xcomb.SelectSingleNode("asta[@ID='" + iDasta + "' and @combinazione_descrizione='" + comb_descr + "']");
                                }
                                if (xteztTemp != null)
                                {
                                    risertaDaNuovaComb = true;
                                }

                                //+++ nuova asta

                                if (xteztTemp == null)
                                {
                                    xteztTemp = xfile_temp.CreateElement("asta");
                                    xcomb.AppendChild(xteztTemp);
                                    ((XmlElement)xteztTemp).SetAttribute("tipo", iDastaTipo);
                                    ((XmlElement)xteztTemp).SetAttribute("numero", iDastaNum);
                                    ((XmlElement)xteztTemp).SetAttribute("ID", iDasta);
                                    ((XmlElement)xteztTemp).SetAttribute("comb", ncomb.ToString());
                                    ((XmlElement)xteztTemp).SetAttribute("combinazione_descrizione", comb_descr.Trim());
                                }
                                i = i + 1;
                                crscTemp = new clCarico();
                                // Values are read from field 2 onward and scaled. N_ = -Fz times
                                // the force factor, Mx_ = -Mx times the moment factor, and My_ =
                                // My times the moment factor. Vx_ and Vy_ are Fx and Fy times the
                                // force factor, with the sign flipped at the "fin" end, and T_ =
                                // Mz times the moment factor. With factors 0.01 and 0.0001, Fz
                                // 1500 gives N_in "-15" and Fx 300 at 100% gives Vx_fin "-3". The
                                // same values fill crscTemp.
                                nclasse = 2;
                                k = clFunctionsGen.func_converti_string_to_db(csat1[nclasse++].Trim());
                                k = k * csat_cds_UM_force;
                                k = -k;
                                crscTemp.Fz = k;
                                ((XmlElement)xteztTemp).SetAttribute("N_" + csat_temp, k.ToString());
                                k = clFunctionsGen.func_converti_string_to_db(csat1[nclasse++].Trim());
                                k = k * csat_cds_UM_len;
                                k = -k;
                                ((XmlElement)xteztTemp).SetAttribute("Mx_" + csat_temp, k.ToString());
                                crscTemp.Mx = k;
                                k = clFunctionsGen.func_converti_string_to_db(csat1[nclasse++].Trim());
                                k = k * csat_cds_UM_len;
                                ((XmlElement)xteztTemp).SetAttribute("My_" + csat_temp, k.ToString());
                                crscTemp.My = k;
                                k = clFunctionsGen.func_converti_string_to_db(csat1[nclasse++].Trim());
                                k = k * csat_cds_UM_force;
                                if (csat_temp == "fin")
                                {
                                    k = CedoFCT * k;
                                }
                                ((XmlElement)xteztTemp).SetAttribute("Vx_" + csat_temp, k.ToString());
                                crscTemp.Fx = k;
                                k = clFunctionsGen.func_converti_string_to_db(csat1[nclasse++].Trim());
                                k = k * csat_cds_UM_force;
                                if (csat_temp == "fin")
                                {
                                    k = CedoFCT * k;
                                }
                                ((XmlElement)xteztTemp).SetAttribute("Vy_" + csat_temp, k.ToString());
                                crscTemp.Fy = k;
                                // CcomSIGN takes the sign of RV1.Fx, or failing that the sign of
                                // RV1.Fy. It is set only while it is still 0 and only on "in"
                                // rows.
                                if (CcomSIGN == 0 && csat_temp == "in")
                                {
                                    if (RV1.Fx != 0)
                                        CcomSIGN = System.Math.Sign(RV1.Fx);
                                }
                                if (CcomSIGN == 0 && csat_temp == "in")
                                {
                                    if (RV1.Fy != 0)
                                        CcomSIGN = System.Math.Sign(RV1.Fy);
                                }
                                k = clFunctionsGen.func_converti_string_to_db(csat1[nclasse++].Trim());
                                k = k * csat_cds_UM_len;
                                ((XmlElement)xteztTemp).SetAttribute("T_" + csat_temp, k.ToString());
                                crscTemp.Mz = k;
                                // This block runs whenever the entry was just created for this
                                // row. A 100% row merged into an existing entry keeps the
                                // description, section label and duration set by its 0% row.
                                // csat_temp still holds the in/fin suffix for sez_descr_ before it
                                // is reused as a seismic flag.
                                if (csat_temp == "ini" || (risertaDaNuovaComb == false))
                                {
                                    if (xteztTemp.Attributes.GetNamedItem("combinazione_descrizione") != null)
                                    {
                                        xteztTemp.Attributes.RemoveNamedItem("combinazione_descrizione");
                                    }
                                    ((XmlElement)xteztTemp).SetAttribute("combinazione_descrizione", comb_descr.Trim());
                                    ((XmlElement)xteztTemp).SetAttribute("sez_descr_" + csat_temp, cManReaz);
                                    //' --- formattazione combinazione e durata
                                    csat_temp = "0";
                                    ((XmlElement)xteztTemp).SetAttribute("carico_combinazione_tipo", "0");
                                    ((XmlElement)xteztTemp).SetAttribute("carico_durata", "0");
                                    // The whole row text, with separators removed, is searched.
                                    // "Sy", "Sx", "ECx", "ECy" or "sisma" marks a seismic
                                    // combination, stored as type 2 with duration 4; otherwise the
                                    // type stays 0 and the duration is derived from the
                                    // description below.
                                    if (txt.Contains("Sy") || txt.Contains("Sx") || txt.Contains("ECx") || txt.Contains("ECy") || txt.ToLower().Contains("sisma"))
                                    {
                                        csat_temp = "1";
                                        ((XmlElement)xteztTemp).SetAttribute("carico_combinazione_tipo", "2");
                                        //n Edilus 2004 durate sisma non corrette => corregge
                                        ((XmlElement)xteztTemp).SetAttribute("carico_durata", "4");
                                        ncomb_max = 4;
                                    }
                                    if (csat_temp == "0")
                                    {
                                        // The description is cut into terms by treating '-' as '+'
                                        // and splitting on '+', after masking "(+" so that a '+'
                                        // right after '(' does not split a term. A term may be
                                        // "factor*name" or "name*factor": when the first part
                                        // converts to 0, the second part is tried as the factor,
                                        // and a numeric second part means the name is the first
                                        // part. The duration starts at 0 and is only raised: wind
                                        // to ndurata_vento_default, snow, "abitazioni" or
                                        // "coperture" to at least 2, and the two altitude texts to
                                        // at least 3. For example, "1.3*G1+1.5*Neve" gives
                                        // duration 2.
                                        string comb_temp = comb_descr.Replace("-", "+");
                                        comb_temp = comb_temp.Replace("(+", "%%%");
                                        csat1 = comb_temp.Split('+');
                                        ncomb_max = 0;
                                        nclasse = 0;
                                        while (nclasse < csat1.Length)
                                        {
                                            txt = csat1[nclasse];
                                            string[] csat2 = txt.Split('*');
                                            if (csat2.Length >= 2)
                                            {
                                                k = clFunctionsGen.func_converti_string_to_db(csat2[0].Trim());
                                                if (k == 0)
                                                {
                                                    k = clFunctionsGen.func_converti_string_to_db(csat2[1].Trim());
                                                }
                                                if ((k != 0) && (csat2.Length > 1))
                                                {
                                                    csat_cds = csat2[1].Trim();
                                                    if (clFunctionsGen.string_is_number(csat_cds))
                                                    {
                                                        csat_cds = csat2[0].Trim();
                                                    }
                                                    //durata vento
                                                    if (csat_cds.ToLower().Contains("vento") && (ncomb_max < ndurata_vento_default))
                                                    {
                                                        ncomb_max = ndurata_vento_default;
                                                    }
                                                    if (csat_cds.ToLower().Contains("neve") || csat_cds.ToLower().Contains("abitazioni"))
                                                    {
                                                        if (ncomb_max < 2)
                                                        {
                                                            ncomb_max = 2;
                                                        }
                                                    }
                                                    //durata neve
                                                    if (csat_cds.ToLower().Contains("neve") && (ncomb_max < 2))
                                                    {
                                                        ncomb_max = ndurata_neve_default;
                                                    }
                                                    if (csat_cds.ToLower().Contains("coperture") && (ncomb_max < 2))
                                                    {
                                                        ncomb_max = 2;
                                                    }
                                                    if (csat_cds.ToLower().Contains("<= 1000 m s.l.m.") && (ncomb_max < 3))
                                                    {
                                                        ncomb_max = 3;
                                                    }
                                                    if (csat_cds.ToLower().Contains("-= 1000 m s.l.m.") && (ncomb_max < 3))
                                                    {
                                                        ncomb_max = 3;
                                                    }
                                                }
                                            }
                                            nclasse++;
                                        }

                                        ((XmlElement)xteztTemp).SetAttribute("carico_durata", ncomb_max.ToString());
                                        ((XmlElement)xteztTemp).SetAttribute("combinazione_descrizione", comb_descr.Trim());
                                    }
                                }
                                // The next row is read at the end of each kept row. A missing
                                // line, or one shorter than five characters, ends the table.
                                txt_rga_in = sr_cds.ReadLine();
                                if (txt_rga_in == null || txt_rga_in.Length < 5) break;
                            }

                        }
                    }
                    // Outside a table, the reader advances one line per iteration. After a table,
                    // the line that ended it is passed over before scanning resumes, so it is not
                    // checked for element header lines.
                    if (txt_rga_in == null) break;
                    txt_rga_in = sr_cds.ReadLine();
                    if (txt_rga_in == null) break;
                }
                // Only the class from the last MATERIALE line read is checked. The warning
                // therefore names the last element number, appears at most once per import, and
                // its dialog result is not used.
                if (classe_legno == "")
                {
                    csat_cds = "Non è stato possibile determinare la classe del legno per l'asta ID = " + iDastaNum.ToLower() + ".";
                    csat_cds = csat_cds + "\n Il materiale andrà assegnato esplicitamente nei dati dell'asta in legno.";
                    MessageBox.Show(csat_cds, "warning", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Information);
                }
            }
            catch (Exception e)
            {
                // An exception in either pass is reported here and execution continues. Whatever
                // was built so far is still saved, and the text file is still deleted.
                MessageBox.Show("Errore nella lettura dei dati Edilus. \n " + e.Message);
            }
            finally
            {
                // The reader is closed here on every exit from the try, including the early
                // returns after a cancelled or failed unit lookup.
                sr_cds.Close();
                sr_cds.Dispose();
            }
            #region " +++ scrive il file dei dati in Edilus +++"
            try
            {
                // A failed save is only reported; the source text file is deleted regardless.
                xfile_temp.Save(filetemp);
            }
            catch (Exception e)
            {
                MessageBox.Show("Impossibile salvare il file dati Edilus\n" + e.Message);

            }
            using (StreamReader sr = new StreamReader(pFile))
            {
                sr.Close(); sr.Dispose();
            }
            // Both Delete calls target the same path, and any error from them is ignored.
            try
            {
                System.IO.File.Delete(pFile);
                System.IO.File.Delete(risultato_nomefile);
            }
            catch { }
            #endregion

            this.Cursor = Cursors.Default;

            return list_risultati;
        }
        #endregion

        #region " +++ file_carica_dati_Edilus_ordina_dati +++"
        /// <summary>
        /// Writes a copy of fileSoll next to it named "&lt;name&gt;_ordinato&lt;ext&gt;"; for
        /// example, "soll.csv" becomes "soll_ordinato.csv". The fileOut argument is replaced by
        /// this name. The returned list holds only that path, also when reading or writing fails,
        /// so the list alone does not show whether the copy succeeded.
        /// </summary>
        List<string> file_carica_dati_Edilus_ordina_dati(string fileSoll, string fileOut)
        {
            List<string> list_risultati = new List<string>();

            List<string[]> list_dati_0 = new List<string[]>();
            List<string[]> list_dati_100 = new List<string[]>();

            FileInfo fi = new FileInfo(fileSoll);
            fileOut = fi.Name.Replace(fi.Extension, "") + "_ordinato" + fi.Extension;
            fileOut = Path.Combine(fi.DirectoryName, fileOut);

            list_risultati.Add(fileOut);

            #region " +++ crea i files di dati fasce di carico e reazioni sui vincoli - tracciati preliminari  " 
            string txt_rga_in = "";
            string[] csat1;
            string csat_cds;
            try
            {
                using (StreamReader sr_in = new StreamReader(fileSoll))
                {
                    using (StreamWriter sw_out = new StreamWriter(fileOut, false))
                    {
                        // Lines outside force tables are copied unchanged. Each table header is
                        // copied, and its rows are regrouped before the plain copy continues.
                        while (true)
                        {
                            txt_rga_in = sr_in.ReadLine();
                            if (txt_rga_in == null) break;
                            if (txt_rga_in.Trim().StartsWith("Sezione;") && txt_rga_in.Contains("Fz;Mx;My;Fx;Fy;Mz;Combinazione"))
                            {
                                sw_out.WriteLine(txt_rga_in);
                                // Blank and separator-only lines after the header are dropped. The
                                // loop stops with txt_rga_in on the first line with content, which
                                // becomes the first candidate row.
                                while (true)
                                {
                                    txt_rga_in = sr_in.ReadLine();
                                    if (txt_rga_in == null) break;
                                    txt_rga_in = txt_rga_in.Trim();
                                    if (txt_rga_in.Replace(";", "").Trim() == "") continue;
                                    if (txt_rga_in.Trim() != "") break;
                                    sw_out.WriteLine(txt_rga_in);
                                }

                                list_dati_0.Clear();
                                list_dati_100.Clear();
                                int npunto = 0;
                                // npunto is set to -1 at the start of each pass and back to 1 only
                                // when the loop should go on, so an exception also ends the table
                                // after its message is shown. Lines starting with neither "0" nor
                                // "100" are dropped. Rows go into the two lists until a blank
                                // line, the end of the file, or a row with fewer than nine fields,
                                // which is itself kept.
                                while (true)
                                {
                                    if (npunto == -1) break;
                                    try
                                    {
                                        npunto = -1;
                                        if (txt_rga_in.Trim() == "") break;
                                        if (!(txt_rga_in.StartsWith("0") || txt_rga_in.StartsWith("100")))
                                        {
                                            txt_rga_in = sr_in.ReadLine();
                                            if (txt_rga_in == null) break;
                                            txt_rga_in = txt_rga_in.Trim();
                                            npunto = 1;
                                            continue;
                                        }
                                        csat1 = txt_rga_in.Split(';');

                                        if (txt_rga_in.StartsWith("0"))
                                        {
                                            list_dati_0.Add(csat1);
                                        }
                                        if (txt_rga_in.StartsWith("100"))
                                        {
                                            list_dati_100.Add(csat1);
                                        }

                                        txt_rga_in = sr_in.ReadLine();

                                        if (txt_rga_in == null) break;
                                        txt_rga_in = txt_rga_in.Trim();
                                        if (txt_rga_in.Replace(";", "").Trim() == "") break;
                                        if (csat1.Length < 9) break;
                                        npunto = 1;
                                    }
                                    catch (Exception e)
                                    {
                                        MessageBox.Show("Errore in fas edi lettura e riordino dati da file csv Edilus:\n" + e.Message, "riordino dati csv", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                                    }

                                }
                                //' ordina per numero comb.
                                clFunctionsGen.func_ordina_List_array_string(list_dati_0, 8, true);
                                // Field 8 is the ninth field, the last one in a nine-field row,
                                // which is where the import method reads the combination
                                // description.
                                clFunctionsGen.func_ordina_List_array_string(list_dati_100, 8, true);
                                // All 0 rows are written before all 100 rows, each rebuilt as a
                                // ';'-separated line. The first 100 row of the table therefore
                                // follows every 0 row, matching how the import loop numbers its
                                // rows.
                                foreach (string[] csat3 in list_dati_0)
                                {
                                    txt_rga_in = clFunctionsGen.Array_to_string(csat3, "string", ";", 1);
                                    sw_out.WriteLine(txt_rga_in);
                                }
                                foreach (string[] csat3 in list_dati_100)
                                {
                                    txt_rga_in = clFunctionsGen.Array_to_string(csat3, "string", ";", 1);
                                    sw_out.WriteLine(txt_rga_in);
                                }

                            }
                            // This writes the line that ended a table, either a blank line or the
                            // line read after the last row, as well as every line outside tables;
                            // at the end of the file the copy stops.
                            if (txt_rga_in == null) break;
                            sw_out.WriteLine(txt_rga_in);
                        }
                        sw_out.Close(); sw_out.Dispose();
                    }
                    sr_in.Close(); sr_in.Dispose();
                }
            }
            catch (Exception e)
            {
                // Any read or write error is shown once, and the output file may then be
                // incomplete.
                csat_cds = "Errore in fase di lettura del file " + fileSoll + " e scrittura del file " + fileOut + "\n\n" + e.Message;
                MessageBox.Show(csat_cds, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            #endregion
            return list_risultati;
        }
        #endregion
    }
}
