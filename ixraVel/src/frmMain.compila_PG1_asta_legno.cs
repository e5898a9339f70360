using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Linq;
using System.Runtime.InteropServices;
using System.Diagnostics.Eventing.Reader;
namespace ixraVel
{
    public partial class frmMain : Form
    {     
        /// <summary>
        /// Fills PG1 with the properties of a wooden member.
        /// </summary>
        public void compila_PG1_asta_legno(ref clTrave asta, int ncombcar)
        {
            XtremePropertyGrid.PropertyGridItem x1, x2, x3;
            int ii, k;
            double tdbl;
            // The null guard is needed because the null return comes only after the grid is
            // cleared.
            int nasta = asta == null ? 0 : asta.numero;
            string tipotxt = "CDS";
            // -1 gives "nessuno" and 0 keeps "CDS". Above 0, the name comes from
            // stampe_import_tipi at that index, which must cover it.
            if (Progetto.stampe_import_tipo == -1) tipotxt = "nessuno";
            if (Progetto.stampe_import_tipo > 0) tipotxt = Progetto.stampe_import_tipi[Progetto.stampe_import_tipo];
            // The grid is cleared before the null check, so a null member leaves an empty grid.
            PG1.Categories.Clear();
            if (asta == null) return;
            ii = 0;
            tdbl = 0;
            string s = "trave";
            butPG1.Visible = false;
            buttonPG1.Visible = false;
            PG1.Verbs.Clear();
            compila_msTV("asta", nasta);
            PG1.HelpVisible = true;
            // The previous Tag has to be read before the next assignment overwrites it. When it
            // starts with "trave_capriata-", the member is being shown as part of a truss. That
            // tag is put back, and capriata_asta switches the generic layout to its truss form:
            // caption from nome, no tipo or nome rows, and a computed L and Rx. Tag must be
            // non-null here, or ToString throws.
            string cdsV = PG1.Tag.ToString();
            PG1.Tag = "asta_legno-" + nasta.ToString();
            int capriata_asta = 0;
            if (cdsV.StartsWith("trave_capriata-"))
            {
                capriata_asta = 1;
                PG1.Tag = cdsV;
            }
            s = "trave";
            if (asta.tipo == 1) s = "pilastro";
            #region JASP
            // Tags are matched exactly and case-sensitively. This branch always returns, so the
            // generic categories and the parameters are never added for these members.
            if (asta.tag == "imported_JASP" || asta.tag == "imported_SISMICAD" || asta.tag == "modified_JASP" || asta.tag == "modified_SISMICAD")
            {
                // When vocePG_paretePF is "carichi", only the loads part is shown and its caption
                // stays "carichi ...".
                if (vocePG_paretePF != "carichi")
                {
                    x1 = PG1.AddCategory("dati " + s + " " + asta.CDS_asta2D_num + " piano " + asta.piano); 
                    if (asta.tag.Contains("SISMICAD")) x1.Caption = "dati asta " + asta.numero;
                    x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "numero 3D", asta.numero.ToString());
                    x2.Tag = "asta.numero_search";
                    x2.Description = "numerazione asta nel modello 3D";
                    if (asta.tag.Contains("JASP"))
                    {
                        x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "numero 2D", asta.CDS_asta2D_num);
                        x2.Tag = "CDS_asta2D_num";
                        x2.Description = "numerazione asta nel piano";
                        x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "piano", asta.piano.ToString());
                        x2.Tag = "piano";
                        x2.Description = "piano";
                    }
                    x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "descrizione", asta.descrizione);
                    x2.Tag = "descrizione";
                    x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "nome", asta.nome);
                    x2.Tag = "nome";
                    x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "mat. num.", asta.CDS_mat_num);
                    x2.Tag = "materiale";
                    // asta.legno is dereferenced here and must already be set. The default
                    // material is created only in the generic layout.
                    x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeComboBox, "classe materiale", asta.legno.classe);
                    x2.Tag = "classe";
                    x2.Description = "classe del materiale";
                    foreach (clMaterialeLegno mat in ArchivioMaterialeLegno)
                    {
                        if (mat.classe != "")
                        {
                            x2.Constraints.Add(mat.classe, mat.numero);
                            // If no archive class matches, the item keeps the class text it was
                            // created with. Archive entries with an empty class are not offered.
                            if (mat.classe == asta.legno.classe) x2.Value = mat.numero;
                        }
                        else
                            s = "";
                    }
                    x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeComboBox, "classe servizio", asta.legno.classe_servizio);
                    x2.Tag = "classe_servizio";
                    x2.Description = "classe di servizio";
                    for (ii = 1; ii < 4; ii++)
                    {
                        x2.Constraints.Add(ii.ToString(), ii);
                        if (asta.legno.classe_servizio == ii) x2.Value = ii;
                    }
                    // The stored value is applied even when it lies outside 1..3.
                    x2.Value = asta.legno.classe_servizio;
                    x1.Expanded = true;
                    // A selected combination collapses the data categories so the force sections
                    // stay in view.
                    if (ncombcar > 0) x1.Expanded = false;
                    x1 = PG1.AddCategory("sezione e L");
                    x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "sezione", asta.CDS_sezione_num + ") " + asta.CDS_sezione_sigla);
                    x2.Tag = "no";
                    x2.Description = "sigla sezione";
                    x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "b [mm]", asta.b);
                    x2.Tag = "b";
                    x2.Description = "base della sezione [mm]";
                    x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "h [mm]", asta.h);
                    x2.Tag = "h";
                    x2.Description = "altezza della sezione [mm]";
                    // L is held in mm and shown in m to three decimals, e.g. 4235.7 becomes 4.236.
                    x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "L [m]", Math.Round(asta.L / 1000, 3).ToString());
                    x2.Tag = "no";
                    x2.Description = "lunghezza dell'asta (dato non modificabile)\ncalcolata in automatico in base alle coordinate dei nodi ini. e fin.";
                    x1.Expanded = true;
                    if (ncombcar > 0) x1.Expanded = false;
                    x1 = PG1.AddCategory("geometria 3D");
                    x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "Rz [°]", asta.Rz.ToString());
                    x2.Tag = "no";
                    x2.ReadOnly = true;
                    x2.Description = "Rotazione asta intorno al suo asse";
                    if (asta.tag.ToLower().Contains("jasp"))
                    {
                        s = "N/A";
                        if (asta.filo_in != null) s = asta.filo_in.numero.ToString();
                        x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "filo in.", s);
                        x2.Tag = "no";
                        x2.ReadOnly = true;
                        x2.Description = "filo iniziale\n(dato non mod)";
                        x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "Nodo in.", asta.CDS_Nodi[0]);
                        x2.Tag = "no";
                        x2.Description = "coordinate nodo iniziale\n";
                        s = "(" + asta.Pin[0].ToString() + ";" + asta.Pin[1].ToString() + ";" + asta.Pin[2].ToString() + ")";
                        x3 = x2.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "X [m]", Math.Round(asta.Pin[0] / 1000, 3).ToString());
                        x3.Tag = "PinX";
                        x3.Description = "coordinata X del punto di inserimento iniziale";
                        x3 = x2.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "Y [m]", Math.Round(asta.Pin[1] / 1000, 3).ToString());
                        x3.Tag = "PinY";
                        x3.Description = "coordinata Y del punto di inserimento iniziale";
                        x3 = x2.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "Z [m]", Math.Round(asta.Pin[2] / 1000, 3).ToString());
                        x3.Tag = "PinZ";
                        x3.Description = "coordinata Z del punto di inserimento iniziale";
                        // Offsets are held in mm and shown in cm, e.g. 35 becomes 3.5.
                        x3 = x2.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "deltaZ [cm]", Math.Round(asta.scostamenti_z_sup[0] / 10, 3).ToString());
                        x3.Tag = "no";
                        x3.Description = "delta z del nodo iniziale rispetto al piano";
                        x2.Expanded = true;
                        s = "N/A";
                        if (asta.filo_fin != null) s = asta.filo_fin.numero.ToString();
                        x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "filo fin.", s);
                        x2.Tag = "no";
                        x2.ReadOnly = true;
                        x2.Description = "filo finale\n(dato non mod)";
                        x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "Nodo fin.", asta.CDS_Nodi[1]);
                        x2.Tag = "no";
                        x2.Description = "coordinate nodo finale\n";
                        s = "(" + asta.Pin[0].ToString() + ";" + asta.Pin[1].ToString() + ";" + asta.Pin[2].ToString() + ")";
                        x3 = x2.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "X [m]", Math.Round(asta.Pfin[0] / 1000, 3).ToString());
                        x3.Tag = "PfinX";
                        x3.Description = "coordinata X del punto di inserimento finale";
                        x3 = x2.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "Y [m]", Math.Round(asta.Pfin[1] / 1000, 3).ToString());
                        x3.Tag = "PfinY";
                        x3.Description = "coordinata Y del punto di inserimento finale";
                        x3 = x2.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "Z [m]", Math.Round(asta.Pfin[2] / 1000, 3).ToString());
                        x3.Tag = "PfinZ";
                        x3.Description = "coordinata Z del punto di inserimento finale";
                        x3 = x2.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "deltaZ [cm]", Math.Round(asta.scostamenti_z_sup[1] / 10, 3).ToString());
                        x3.Tag = "no";
                        x3.Description = "delta z del nodo finale rispetto al piano";
                        x2.Expanded = true;
                    }
                    if (asta.tag.ToLower().Contains("sismicad"))
                    {
                        // nodo3D_in and nodo3D_fin must be non-null for SISMICAD members reaching
                        // this block.
                        x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "Nodo in.", asta.nodo3D_in.numero.ToString());
                        x2.Tag = "asta.nodo3D_in.numero";
                        x2.Description = "coordinate nodo iniziale\n";
                        x3 = x2.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "X [m]", Math.Round(asta.nodo3D_in.x / 1000, 3).ToString());
                        x3.Tag = "asta.nodo3D_in.x";
                        x3.Description = "coordinata X del nodo iniziale";
                        x3 = x2.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "Y [m]", Math.Round(asta.nodo3D_in.y / 1000, 3).ToString());
                        x3.Tag = "asta.nodo3D_in.y";
                        x3.Description = "coordinata Y del nodo iniziale";
                        x3 = x2.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "Z [m]", Math.Round(asta.nodo3D_in.z / 1000, 3).ToString());
                        x3.Tag = "asta.nodo3D_in.z";
                        x3.Description = "coordinata Z del nodo iniziale";
                        x2.Expanded = true;
                        x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "Nodo fin.", asta.nodo3D_fin.numero.ToString());
                        x2.Tag = "asta.nodo3D_fin.numero";
                        x2.Description = "coordinate nodo finale\n";
                        x3 = x2.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "X [m]", Math.Round(asta.nodo3D_fin.x / 1000, 3).ToString());
                        x3.Tag = "asta.nodo3D_fin.x";
                        x3.Description = "coordinata X del nodo finale";
                        x3 = x2.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "Y [m]", Math.Round(asta.nodo3D_fin.y / 1000, 3).ToString());
                        x3.Tag = "asta.nodo3D_fin.y";
                        x3.Description = "coordinata Y del nodo finale";
                        x3 = x2.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "Z [m]", Math.Round(asta.nodo3D_fin.z / 1000, 3).ToString());
                        x3.Tag = "asta.nodo3D_fin.z";
                        x3.Description = "coordinata Z del nodo finale";
                        x2.Expanded = true;
                    }
                    x1.Expanded = true;
                    if (ncombcar > 0) x1.Expanded = false;
                }
                // The SLE block is shown only for imported JASP beams, tipo 0.
                if (asta.tag == "imported_JASP" && asta.tipo == 0)
                {
                    x1 = PG1.AddCategory("Verif. SLE");
                    x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "L/w lim.", asta.freccia_rLsplim.ToString());
                    x2.Tag = "freccia_rLsplim";
                    // A project limit freccia_rLwlim of 0 or less turns the deflection check off.
                    // The field is then locked and shows "0"; the member's own value is not
                    // changed here.
                    if (Progetto.ParametriCalcolo.freccia_rLwlim <= 0)
                    {
                        x2.ReadOnly = true;
                        x2.Value = "0";
                    }
                    x2.Description = "Rapporto luce/deformazione per la verifica di deformabilità SLE (freccia).\nNB: La verifica viene effettuata SOLO se nei Parametri di calcolo è posto 'freccia lim. travi' > 0";
                    x1.Expanded = true;
                }
                s = "trave";
                if (asta.tipo == 1) s = "pilastro";
                x1 = PG1.AddCategory("carichi " + s + " " + asta.CDS_asta2D_num + " piano " + asta.piano + " (asta 3D n. " + asta.numero + ")");
                if (asta.tag.Contains("SISMICAD")) x1.Caption = "carichi asta " + asta.numero;
                // With the data categories shown, the loads caption becomes "sollecitazioni". This
                // overrides both captions set just above.
                if (vocePG_paretePF != "carichi") x1.Caption = "sollecitazioni";
                string percDoc = "";
                string FileXml = fileXML_DatiVerificaAsteLegno;
                XmlDocument docut = new XmlDocument();
                XmlNode rootTT, nodoTT;
                XmlNode rootut = null;
                // Returning here, or at any return inside the try below, leaves the method before
                // the "opzioni carichi" category is built. Only an exception reaches the catch and
                // then goes on to that category.
                if (!File.Exists(FileXml)) return;
                docut.Load(FileXml);
                // percDoc is always empty at this point, so this returns exactly when the document
                // has no nodes.
                if (docut.ChildNodes.Count < 1 && percDoc == "") return;
                // The last top-level node is taken as the root, so a leading XML declaration is
                // skipped.
                rootut = docut.ChildNodes[docut.ChildNodes.Count - 1];
                string s1, s2;
                try
                {
                    s1 = ""; s2 = "";
                    nodoTT = rootut.SelectSingleNode("CARATTERISTICHE_COMBINATE_ASTE"); if (nodoTT == null) return;
                    // UM is the force unit and UMm the moment unit. Both stay empty when the
                    // attribute is absent.
                    if (nodoTT.Attributes.GetNamedItem("UM") != null) s1 = nodoTT.Attributes.GetNamedItem("UM").Value.ToString();
                    if (nodoTT.Attributes.GetNamedItem("UMm") != null) s2 = nodoTT.Attributes.GetNamedItem("UMm").Value.ToString();
                    nodoTT = rootut.SelectSingleNode("COMBINAZIONI_CALCOLO"); int ntotcomb = 0;
                    if (nodoTT != null)
                    {
                        // The initial value is whatever ii holds from the earlier loops. The
                        // assignment after the loop replaces it with ncombcar, and ncombcar 0
                        // selects the "sel comb." entry.
                        x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeComboBox, "combinazione car.", ii);
                        x2.Tag = "combcar_astaU";
                        x2.Description = "combinazione di carico selezionata";
                        ii = 0;  ntotcomb = nodoTT.SelectNodes("combinazione").Count;
                        s = "sel comb. (tot." + ntotcomb + ")"; x2.Constraints.Add(s, 0);
                        foreach (XmlNode ndT in nodoTT.SelectNodes("combinazione"))
                        {
                            ii++; k = 0;
                            s = "";
                            if (ndT.Attributes.GetNamedItem("descrizione") != null) s = ndT.Attributes.GetNamedItem("descrizione").Value.ToString();
                            // A combination with no numero, or one that converts to 0, is left
                            // out, so 0 stays reserved for the placeholder entry.
                            if (ndT.Attributes.GetNamedItem("numero") != null) k = clFunctionsGen.func_converti_string_to_int(ndT.Attributes.GetNamedItem("numero").Value.ToString());
                            if (k != 0) x2.Constraints.Add(s, k);
                        }
                        x2.Value = ncombcar;
                    }
                    else
                    {
                        x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeComboBox, "combinazione car.", ii);
                        x2.Tag = "combcar_astaU";
                        x2.Description = "indica la combinazione di carico da visualizzare";
                    }
                    s = "trave";
                    if (asta.tipo == 1) s = "pilastro";
                    // piano and CDS_asta2D_num go between single quotes, so a value holding a
                    // quote character makes the XPath invalid and is reported by the catch below.
                    string cdsAsta = "CARATTERISTICHE_COMBINATE_ASTE/CARATTERISTICHE_ASTE_COMBINAZIONE[@tipo='" + s + "' and @piano='" + asta.piano + "' and @numero_asta='" + asta.CDS_asta2D_num + "']";
                    if (asta.tag.Contains("SISMICAD")) cdsAsta = "CARATTERISTICHE_COMBINATE_ASTE_TOT/asta[@numero='" + asta.numero + "']";
                    nodoTT = rootut.SelectSingleNode(cdsAsta); if (nodoTT == null) return;
                    // For JASP the count is the <asta> children of the matched element. For
                    // SISMICAD every matching <asta> is one combination, so all matches are
                    // counted.
                    ii = nodoTT.SelectNodes("asta").Count;
                    if (asta.tag.Contains("SISMICAD")) ii = rootut.SelectNodes(cdsAsta).Count;
                    // The compound assignment appends the total once, e.g. "sollecitazioni
                    // (tot.24)".
                    x1.Caption = x1.Caption += " (tot." + ii + ")";
                    // ntotcomb stays 0 when COMBINAZIONI_CALCOLO is absent, and then the warning
                    // is skipped.
                    if (ntotcomb > 0 && ntotcomb != ii) MessageBox.Show("Attenzione! il numero di combinazioni di calcolo (" + ntotcomb + ") e il numero di sollecitazioni combinate dell'asta (" + ii + ") non coincidono.\nVerificare il file di import dati");
                    if (ncombcar > 0)
                    {
                        // JASP rows are picked by numcomb under the member's element. SISMICAD
                        // rows are picked by the combinazione attribute in the flat _TOT list.
                        rootTT = nodoTT.SelectSingleNode("asta[@numcomb='" + ncombcar + "']");
                        if (asta.tag.Contains("SISMICAD"))
                        {
                            cdsAsta = "CARATTERISTICHE_COMBINATE_ASTE_TOT/asta[@numero='" + asta.numero + "' and @combinazione='" + ncombcar + "']";
                            rootTT = rootut.SelectSingleNode(cdsAsta);
                        }
                        if (rootTT != null)
                        {
                            // Attribute names are the component plus a section suffix, e.g.
                            // "Mx_mez" for Mx at midspan. A missing attribute shows an empty cell.
                            string[,] dTAGs = new string[,] { { ("in"), ("iniziale") }, { ("mez"), ("mezzeria") }, { ("fin"), ("finale") } };
                            string[] dT1a = { ("N"), ("Vx"), ("Vy"), ("Mx"), ("My"), ("T") };
                            // The unit array is filled before the loop reuses s1 for attribute
                            // values, so it still holds the UM text. N, Vx and Vy take the force
                            // unit UM; Mx, My and T take the moment unit UMm.
                            string[] dT1a2 = { s1, s1, s1, s2, s2, s2 };
                            for (ii = 0; ii < 3; ii++)
                            {
                                // These section categories are added at grid level, after the
                                // loads category, not as its children. Item tags such as
                                // "carico_astaU|Mx|1" carry the component and the section index
                                // 0..2.
                                x2 = PG1.AddCategory("sez. " + dTAGs[ii, 1]);
                                x2.Tag = "no";
                                x2.Description = "";
                                for (k = 0; k < 6; k++)
                                {
                                    s = dT1a[k] + "_" + dTAGs[ii, 0]; s1 = "";
                                    if (rootTT.Attributes.GetNamedItem(s) != null) s1 = rootTT.Attributes.GetNamedItem(s).Value.ToString();
                                    s = dT1a[k] + "   [" + dT1a2[k] + "]";
                                    x3 = x2.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, s, s1);
                                    x3.Tag = "carico_astaU" + "|" + dT1a[k] + "|" + ii;
                                    x3.Description = "sollecitazione " + dT1a[k] + "- sezione " + dTAGs[ii, 1];
                                    x3.Description += "\n\n(Dato non modificabile)";
                                    x3.ReadOnly = true;
                                }
                                x2.Expanded = true;
                            }

                        }
                    }
                    x1.Expanded = true;
                }
                catch(Exception e1)
                {
                    // Any read failure is reported and the method continues, so the load options
                    // still appear.
                    MessageBox.Show("Impossibile leggere correttamente i dati delle aste:\n" + e1.Message);
                }

                x1 = PG1.AddCategory("opzioni carichi");
                x1.Description = "Opzioni per considerare o meno i carichi nella verifica dell'asta";
                string[] nomeA = { "Tx", "Ty", "N", "Mx", "My", "Mt" };
                // nomeA has six labels, so Carichi_opt_verifica_carichi must have at most six
                // entries. Only two choices exist here: SI stored as 0, NO stored as 3.
                for (ii = 0; ii < asta.Carichi_opt_verifica_carichi.Length; ii++)
                {
                    x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeComboBox, nomeA[ii], asta.Carichi_opt_verifica_carichi[ii]);
                    x2.Tag = "AstaU_Carichi_opt_verifica_carichi_" + ii;
                    x2.Description = "Opzione per considerare o meno la sollecitazione ai fini della verifica dell'asta:\n ";
                    x2.Constraints.Add("SI", 0);
                    x2.Constraints.Add("NO", 3);
                    x2.Value = asta.Carichi_opt_verifica_carichi[ii];
                }
                x1.Expanded = true;
                return;
            }
            #endregion
            #region SEARCH
            // Search mode builds only the search fields and returns.
            if (asta.tag == "search")
            {
                x1 = PG1.AddCategory("cerca asta in legno");
                x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "numero asta", "");
                x2.Tag = "asta.numero_search";
                x2.Description = "numerazione asta nel modello 3D";
                x2.Id = 814680;
                x1.Expanded = true;
                // The Jasp search block needs import type 8 and a loaded struttura_platformframe.
                if (Progetto.stampe_import_tipo == 8 && struttura_platformframe != null)
                {
                    x1 = PG1.AddCategory("cerca asta nel progetto Jasp");
                    ii = asta.piano;
                    // A member previously chosen in asta_legno_glob overrides the piano and number
                    // shown, so the fields keep the last selection.
                    if (asta_legno_glob != null) ii = asta_legno_glob.piano;
                    x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeComboBox, "piano", ii.ToString());
                    x2.Tag = "CDS_asta3D_piano_2";
                    x2.Id = 814681;
                    foreach (clPiano p in struttura_platformframe.Piani)
                    {
                        x2.Constraints.Add(p.numero.ToString(), p.numero);
                    }
                    x2.Value = ii;
                    x2.Description = "piano iniziale dell'asta";
                    ii = asta.tipo;
                    x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeComboBox, "tipo elem.", asta.tipo);
                    x2.Tag = "tipo_2";
                    x2.Id = 814682;
                    x2.Constraints.Add("trave", 0);
                    x2.Constraints.Add("pilastro", 1);
                    x2.Value = asta.tipo;
                    x2.Description = "";
                    List<string> aste = new List<string>();
                    foreach (clTrave t in aste_legno) if (t.piano == asta.piano && t.tipo == asta.tipo) aste.Add(t.CDS_asta2D_num);
                    ii = aste.Count;
                    // With no candidates, or more than 30, a plain number field replaces the
                    // dropdown. Candidates come from asta's own piano and tipo, even when
                    // asta_legno_glob supplies the piano shown.
                    if (ii == 0 || ii > 30)
                    {
                        x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeNumber, "numero", asta.CDS_asta2D_num);
                        if (asta_legno_glob != null) x2.Value = asta_legno_glob.CDS_asta2D_num;
                        x2.Tag = "CDS_asta3D_numero_2";
                        x2.Id = 814683;
                    }
                    else
                    {
                        x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeComboBox, "numero", asta.CDS_asta2D_num.ToString());
                        x2.Tag = "CDS_asta3D_numero_2";
                        x2.Id = 814683; foreach (string t in aste) x2.Constraints.Add(t, t);
                        x2.Value = asta.CDS_asta2D_num;
                        if (asta_legno_glob != null) x2.Value = asta_legno_glob.CDS_asta2D_num;
                    }
                    x2.Description = "numero dell'asta nel progetto Jasp";
                    x1.Expanded = true;
                    buttonPG1.Visible = true;
                    buttonPG1.Dock = DockStyle.None;
                    buttonPG1.Tag = "cerca_asta_jasp-0";
                    buttonPG1.Text = "CERCA ASTA";
                    buttonPG1.Left = 5;
                    ii = x1.Height + 2 * x2.Height + 10;
                    buttonPG1.Top = 100;
                    buttonPG1.Width = PG1.Width - 10;
                }
                return;
            }
#endregion
            // s still holds "trave" or "pilastro" from the type check above.
            x1 = PG1.AddCategory("dati " + s + " " + asta.numero);
            // A truss member is captioned by nome, and its tipo and nome rows are left out.
            if (capriata_asta == 1) x1.Caption = "dati " + asta.nome;
            x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "numero", asta.numero);
            x2.Tag = "numero";
            if (capriata_asta == 0)
            {
                x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeComboBox, "tipo elemento", asta.tipo);
                x2.Tag = "tipo";
                x2.Constraints.Add("trave", 0);
                x2.Constraints.Add("pilastro", 1);
                x2.Value = asta.tipo;
            }
            if (capriata_asta == 0)
            {
                x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "nome", asta.nome);
                x2.Tag = "nome";
            }
            x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "descrizione", asta.descrizione);
            x2.Tag = "descrizione";
            // Creating a default material mutates asta, and it guarantees that the class combo and
            // the "materiale" category below see a non-null legno.
            if (asta.legno == null) asta.legno = new clMaterialeLegno();
            // pg1_show is a list of flags, each wrapped in bars, e.g. "|esiste|steel|L|". Matching
            // with the bars keeps one flag from matching inside a longer one. pg1_show must be
            // non-null.
            if (asta.pg1_show.Contains("|esiste|"))
            {
                x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeComboBox, "esiste", asta.esiste);
                x2.Tag = "esiste";
                // Here SI is stored as 1 and NO as 0.
                x2.Constraints.Add("SI", 1);
                x2.Constraints.Add("NO", 0);
                x2.Value = asta.esiste;
            }
            int legnoV = 0;
            if (asta.tipo_materiale > 0) legnoV = 1;
            // The material selector appears when the member is already steel or pg1_show carries
            // "|steel|".
            if (asta.pg1_show.Contains("|steel|")) legnoV = 1;
            if (legnoV==1)
            {
                // The steel data object is created whenever the material selector is shown, so it
                // exists for either choice.
                if(asta.asta_acciaio_data==null) asta.asta_acciaio_data = new clAstaAcciaio();
                x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeComboBox, "tipo", asta.tipo_materiale);
                x2.Tag = "tipo_materiale";
                x2.Constraints.Add("legno", 0);
                x2.Constraints.Add("acciaio", 1);
                x2.Value = asta.tipo_materiale;
            }
            // The class combo is shown only for wood, tipo_materiale 0.
            if (asta.tipo_materiale == 0)
            {
                x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeComboBox, "classe materiale", asta.legno.classe);
                x2.Tag = "classe";
                x2.Description = "classe del materiale";
                foreach (clMaterialeLegno mat in ArchivioMaterialeLegno)
                {
                    if (mat.classe != "")
                    {
                        x2.Constraints.Add(mat.classe, mat.numero);
                        if (mat.classe == asta.legno.classe) x2.Value = mat.numero;
                    }
                    else
                        s = "";
                }
            }
            x1.Expanded = true;
            x1 = PG1.AddCategory("sezione");
            x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "b [mm]", asta.b);
            x2.Tag = "b";
            x2.Description = "base della sezione [mm]";
            x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "h [mm]", asta.h);
            x2.Tag = "h";
            x2.Description = "altezza della sezione [mm]";
            x1.Expanded = true;
            x1 = PG1.AddCategory("geometria e posizione");
            // In this layout L is edited in mm and rounded to whole millimetres.
            x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "L [mm]", Math.Round(asta.L, 0));
            x2.Tag = "L";
            x2.Description = "lunghezza [mm]";
            // For a truss member L is computed and locked, unless pg1_show carries "|L|".
            if (capriata_asta == 1 && !asta.pg1_show.Contains("|L|"))
            {
                x2.Description += "\nDato calcolato in automatico, non modificabile";
                x2.ReadOnly = true;
            }

            // Rotation and offset rows appear only for beams (tipo 0) or truss members. Which rows
            // appear depends on the flags in Rotazioni.
            if (asta.tipo == 0 || capriata_asta > 0)
            {
                if (asta.Rotazioni.Contains("Rxy"))
                {
                    x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "Rx [°]", asta.Rxy.ToString());
                    x2.Tag = "Rxy";
                    x2.Description = "inclinazione della trave rispetto al piano orizzontale [°]\n Normalmente associato alla rotazione rispetto all'asse X locale della sezione dell'asta (base)";
                }
            }

            if (asta.tipo == 0 || capriata_asta > 0)
            {
                // "Rz90" also contains "Rz", so it is excluded here. Otherwise both Rz branches
                // would add a row with the same tag.
                if (asta.Rotazioni.Contains("Rz") && !asta.Rotazioni.Contains("Rz90"))
                {
                    x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "Rz [°]", asta.Rz.ToString());
                    x2.Tag = "Rz";
                    x2.Description = "angolo della proiezione della trave su un piano orizzontale [°]\n Normalmente associato alla rotazione rispetto all'asse Y locale della sezione dell'asta (altezza)";
                }
            }

            if (asta.tipo == 0 || capriata_asta > 0)
            {
                if (asta.Rotazioni.Contains("Rz90"))
                {
                    x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "Rz [°]", asta.Rz.ToString());
                    x2.Tag = "Rz";
                    x2.Description = "Rotazione asta intorno al suo asse, valori ammessi : 0,90,180,270,360";
                }
            }

            if (asta.tipo == 0 || capriata_asta > 0)
            {
                if (asta.pg1_show.Contains("|scost_z|"))
                {
                    x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "scost.vert. [mm]", asta.scostamenti_z_sup[0].ToString());
                    x2.Tag = "scostamenti_z_sup_0";
                    x2.Description = "scostamento verticale della trave rispetto alla quota di default";
                    if (capriata_asta == 1)
                    {
                        // End height minus start height, in mm, shown in cm rounded to a whole
                        // number, e.g. 1234 becomes 123.
                        tdbl = asta.Pfin[2] - asta.Pin[2];
                        x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "delta quota [cm]", Math.Round(tdbl / 10).ToString());
                        x2.Tag = "no-0";
                        x2.Description = "delta quota del punto finale rispetto al punto iniziale.\nDato calcolato in automatico";
                        x2.ReadOnly = true;
                    }
                }
            }

            // A truss member without an editable Rxy still shows its computed inclination, tagged
            // "no".
            if (capriata_asta == 1 && !asta.Rotazioni.Contains("Rxy"))
            {
                x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "Rx [°]", asta.Rxy.ToString());
                x2.Tag = "no";
                x2.Description = "inclinazione della trave rispetto al piano orizzontale [°]\n Normalmente associato alla rotazione rispetto all'asse X locale della sezione dell'asta (base)";
                x2.Description += "\nDato calcolato in automatico, non modificabile";
            }


            // Only the lateral struts of a truss get the layout choice: 2 for two diagonals, 3 for
            // two diagonals plus a central one.
            if (capriata_asta == 1 && asta.tag == "puntoni_laterali")
            {
                x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeComboBox, "disposizione", asta.forma);
                x2.Tag = "forma";
                x2.Description = "disposizione dei puntoni diagonali";
                x2.Constraints.Add("2 diag", 2);
                x2.Constraints.Add("2 diag+centrale", 3);
                x2.Value = asta.forma;
                // The distance is held in mm and shown in cm to two decimals, e.g. 455 becomes
                // 45.5.
                x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "dist. [cm]", Math.Round(asta.scostamenti_fili[0] / 10, 2).ToString());
                x2.Tag = "scostamenti_fili_0";
                x2.Description = "distanza tra il punto di appoggio della capriata e il puntone diagonale";
            }
            x1.Expanded = true;
            s = "dati asta progetto " + tipotxt;
            // A negative import type means no external project data is loaded, and the caption
            // says so.
            if (Progetto.stampe_import_tipo < 0) s = "dati progetto esterno non caricati";
            x1 = PG1.AddCategory(s);
            if (asta.tag == "imported_JASP" || asta.tag == "imported_SISMICAD")
            {
                x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeComboBox, "tipo asta", -1);
                x2.Constraints.Add("trave", 0);
                x2.Constraints.Add("pilastro", 1);
                x2.Value = -1;
                if (asta.CDS_asta3D_tipo == "" && asta.tipo == 0) asta.CDS_asta3D_tipo = "trave";
                if (asta.CDS_asta3D_tipo == "" && asta.tipo == 1) asta.CDS_asta3D_tipo = "pilastro";
                if (asta.CDS_asta3D_tipo == "0" || asta.CDS_asta3D_tipo == "trave") x2.Value = 0;
                if (asta.CDS_asta3D_tipo == "1" || asta.CDS_asta3D_tipo == "pilastro") x2.Value = 1;
                x2.Tag = "CDS_asta3D_tipo";
                if (asta.tag == "imported_SISMICAD")
                {
                    s = asta.CDS_asta3D_num;
                    if (asta.CDS_asta3D_num_multiselect != "") s = asta.CDS_asta3D_num_multiselect;
                    x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "numero", s);
                    x2.Tag = "CDS_asta3D_num";
                    x2.Description = "numero dell'asta nel modello di input.\n\nPer indicare più aste contemporaneamente inserire i numeri di asta separati da ;";
                    x2.Description += "\n se l'estremo di riferimento è diverso da quello indicato è possibile indicarlo tra parentesi (i=iniziale, f=finale), esempio 25;36(f);24(f);";
                    if (asta.nodo3D_in != null)
                    {
                        x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "nodo 3D in.", asta.nodo3D_in.numero.ToString());
                        x2.Tag = "no";
                        x2.Description = "Nodo spaz. iniziale asta nell'input " + tipotxt + ".\n Dato non modificabile";
                        x2.ReadOnly = true;
                        x3 = x2.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "X [m]", Math.Round(asta.nodo3D_in.x / 1000, 3).ToString());
                        x3.Description = "coordinata x del nodo 3D"; x3.Tag = "no";
                        x3 = x2.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "Y [m]", Math.Round(asta.nodo3D_in.y / 1000, 3).ToString());
                        x3.Description = "coordinata Y del nodo 3D"; x3.Tag = "no";
                        x3 = x2.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "Z [m]", Math.Round(asta.nodo3D_in.z / 1000, 3).ToString());
                        x3.Description = "coordinata Z del nodo 3D"; x3.Tag = "no";
                    }
                    if (asta.nodo3D_fin != null)
                    {
                        x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "nodo 3D fin.", asta.nodo3D_fin.numero.ToString());
                        x2.Tag = "no";
                        x2.Description = "Nodo spaz. finale asta nell'input " + tipotxt + ".\n Dato non modificabile";
                        x2.ReadOnly = true;
                        x3 = x2.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "X [m]", Math.Round(asta.nodo3D_fin.x / 1000, 3).ToString());
                        x3.Description = "coordinata x del nodo 3D"; x3.Tag = "no";
                        x3 = x2.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "Y [m]", Math.Round(asta.nodo3D_fin.y / 1000, 3).ToString());
                        x3.Description = "coordinata Y del nodo 3D"; x3.Tag = "no";
                        x3 = x2.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "Z [m]", Math.Round(asta.nodo3D_fin.z / 1000, 3).ToString());
                        x3.Description = "coordinata Z del nodo 3D"; x3.Tag = "no";
                    }
                }
                else
                {
                    x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "numero", asta.CDS_asta2D_num);
                    x2.Tag = "CDS_asta2D_num";
                    x2.Description = "numero dell'asta nel modello di input";
                    x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "piano", asta.CDS_asta3D_piano.ToString());
                    x2.Tag = "CDS_asta3D_piano";
                    x2.Description = "piano iniziale dell'asta";
                }
            }
            else
                if (Progetto.stampe_import_tipo > -1)
            {
                s = asta.CDS_asta3D_num;
                if (asta.CDS_asta3D_num_multiselect != "") s = asta.CDS_asta3D_num_multiselect;
                x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "asta spaz. num", s);
                x2.Tag = "CDS_asta3D_num";
                x2.Description = "numero dell'asta 3D in input spaziale CDS.\n Dato necessario solo per import dei dati da progetto CDS";
                if (Progetto.stampe_import_tipo > 0) x2.Description = "numero dell'asta 3D in input " + tipotxt + ".\n Dato necessario solo per import dei dati da progetto " + tipotxt;
                x2.Description += "\n\nPer indicare più aste contemporaneamente inserire i numeri di asta separati da ;"; x2.Description += "\n se l'estremo di riferimento è diverso da quello indicato è possibile indicarlo tra parentesi (i=iniziale, f=finale), esempio 25;36(f);24(f);";
            }
            // The input-model rows appear only for members that have a 3D number and are not
            // imported. asta.tag must be non-null here.
            if (asta.CDS_asta3D_num != "" && !asta.tag.StartsWith("imported_"))
            {
                if (asta.tag != null && asta.CDS_asta3D_tratto != "")
                {
                    ii = 0;
                    string nI = ""; string nF = "";
                    x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeComboBox, "tratto", "");
                    foreach (string tA in AstaCDSTratti)
                    {
                        // Labels are 1-based ("1: nodi ..."), while the stored value is the
                        // 0-based position.
                        s = (ii + 1).ToString();
                        s += ": nodi " + tA;
                        x2.Constraints.Add(s, ii);
                        if (asta.CDS_Nodi[0] == nI && asta.CDS_Nodi[1] == nF) x2.Value = ii;
                        ii++;
                    }
                    x2.Description = "indica il tratto o sotto-elemento in cui è suddivisa l'asta";
                    x2.Tag = "CDS_asta3D_tratto";
                }
                x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeComboBox, "estremo asta", asta.CDS_nodoIn);
                x2.Tag = "CDS_nodoIn";
                // "iniziale" is stored as 1 and "finale" as 0.
                x2.Constraints.Add("iniziale", 1);
                x2.Constraints.Add("finale", 0);
                x2.Value = asta.CDS_nodoIn;
                x2.Description = "Estremo (nodo) dell'asta a cui si riferisce l'unione in legno.";
                x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "numero sez.", asta.CDS_sezione_num);
                x2.Tag = "no";
                x2.Description = "Numero di sezione dell'asta nell'input " + tipotxt + ".\n Dato non modificabile";
                x2.ReadOnly = true;
                x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "sigla sez.", asta.CDS_sezione_sigla);
                x2.Tag = "no";
                x2.Description = "sigla della sezione dell'asta nell'input CDS.\n Dato non modificabile";
                x2.ReadOnly = true;
                // Fili are listed only for import types 0 and 8. Node numbers are listed for every
                // type except 8.
                if (Progetto.stampe_import_tipo == 0 || Progetto.stampe_import_tipo == 8)
                {
                    x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "filo in.", asta.CDS_Fili[0]);
                    x2.Tag = "no";
                    x2.Description = "Filo iniziale asta nell'input CDS.\n Dato non modificabile";
                    x2.ReadOnly = true;
                    x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "filo fin.", asta.CDS_Fili[1]);
                    x2.Tag = "no";
                    x2.Description = "Filo iniziale asta nell'input  " + tipotxt + ".\n Dato non modificabile";
                    x2.ReadOnly = true;
                }
                if (Progetto.stampe_import_tipo != 8)
                {
                    x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "nodo 3D in.", asta.CDS_Nodi[0]);
                    x2.Tag = "no";
                    x2.Description = "Nodo spaz. iniziale asta nell'input " + tipotxt + ".\n Dato non modificabile";
                    x2.ReadOnly = true;
                }
                if (Progetto.stampe_import_tipo > 0 && Progetto.stampe_import_tipo != 8)
                {
                    try
                    {
                        // The coordinate rows attach to x2. Because this condition matches the one
                        // above, x2 here is always the "nodo 3D in." row and never a filo row. Any
                        // exception, such as an array shorter than three, leaves the node without
                        // coordinate rows.
                        x3 = x2.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "X [m]", asta.CDS_coord_nodo_in[0].ToString());
                        x3.Description = "coordinata x del nodo 3D"; x3.Tag = "no";
                        x3 = x2.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "Y [m]", asta.CDS_coord_nodo_in[1].ToString());
                        x3.Description = "coordinata Y del nodo 3D"; x3.Tag = "no";
                        x3 = x2.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "Z [m]", asta.CDS_coord_nodo_in[2].ToString());
                        x3.Description = "coordinata Z del nodo 3D"; x3.Tag = "no";
                    }
                    catch
                    {
                    }
                }
                if (Progetto.stampe_import_tipo != 8)
                {
                    x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "nodo 3D fin.", asta.CDS_Nodi[1]);
                    x2.Tag = "no";
                    x2.Description = "Nodo spaz. finale asta nell'input  " + tipotxt + ".\n Dato non modificabile";
                    x2.ReadOnly = true;
                }
                if (Progetto.stampe_import_tipo > 0 && Progetto.stampe_import_tipo != 8)
                {
                    try
                    {
                        x3 = x2.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "X [m]", asta.CDS_coord_nodo_fin[0].ToString());
                        x3.Description = "coordinata x del nodo 3D"; x3.Tag = "no";
                        x3 = x2.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "Y [m]", asta.CDS_coord_nodo_fin[1].ToString());
                        x3.Description = "coordinata Y del nodo 3D"; x3.Tag = "no";
                        x3 = x2.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "Z [m]", asta.CDS_coord_nodo_fin[2].ToString());
                        x3.Description = "coordinata Z del nodo 3D"; x3.Tag = "no";
                    }
                    catch
                    {
                    }
                }
                // These rows appear only for import type 0.
                if (Progetto.stampe_import_tipo == 0 && Progetto.stampe_import_tipo != 8)
                {
                    x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "quota nodo in. [m]", asta.CDS_Alt[0]);
                    x2.Tag = "no";
                    x2.Description = "Quota nodo spaz. iniziale asta nell'input  " + tipotxt + ".\n Dato non modificabile";
                    x2.ReadOnly = true;
                    x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "quota nodo fin. [m]", asta.CDS_Alt[1]);
                    x2.Tag = "no";
                    x2.Description = "Quota nodo spaz. finale asta nell'input  " + tipotxt + ".\n Dato non modificabile";
                    x2.ReadOnly = true;
                }
            }
            x1.Expanded = true;

            // The options appear only when both show flags are 1, for non-imported members outside
            // a truss.
            if (asta.carichi_show == 1 && asta.carichi_opt_verifica_show_categ == 1 && !asta.tag.StartsWith("imported") && capriata_asta == 0)
            {
                x1 = PG1.AddCategory("opzioni carichi");
                // The chosen reference system sets the labels of the six load rows below.
                x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeComboBox, "sist. riferimento", asta.Carichi_opt_verifica_rif);
                x2.Tag = "Carichi_opt_verifica_rif";
                x2.Description = "sistema di riferimento con cui verrà considerata l'opzione dei carichi sull'asta ai fini del calcolo della risultante dei carichi nodali di progetto dell'unione";
                x2.Constraints.Add("globale", 0);
                x2.Constraints.Add("locale asta", 1);
                x2.Value = asta.Carichi_opt_verifica_rif;
                string[] NVF = { "Tx", "Ty", "N", "Mx", "My", "Mt" };
                // The global system (0) labels the rows Tx, Ty, Tz, Mx, My, Mz. The local system
                // uses N and Mt for axial force and torsion. At most six entries fit these labels.
                if (asta.Carichi_opt_verifica_rif == 0) NVF = new string[] { "Tx", "Ty", "Tz", "Mx", "My", "Mz" };
                for (ii = 0; ii < asta.Carichi_opt_verifica_carichi.Length; ii++)
                {
                    x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeComboBox, NVF[ii], asta.Carichi_opt_verifica_carichi[ii]);
                    x2.Tag = "Carichi_opt_verifica_carichi_" + ii;
                    x2.Description = "Opzione per il carico " + NVF[ii] + " ai fini della verifica del nodo:\n ";
                    x2.Description += "- completa: considera sempre il carico\n ";
                    x2.Description += "- solo positivo: considera il carico solo se positivo rispetto al sistema locale o globale\n ";
                    x2.Description += "- solo negativo: considera il carico solo se negativo rispetto al sistema locale o globale\n ";
                    x2.Description += "- nessuna: non considera il carico\n ";
                    // Choices come from Carichi_opt_verifica_descr, with the position as the
                    // stored value, so that array's order defines the stored codes.
                    for (int opp = 0; opp < asta.Carichi_opt_verifica_descr.Length; opp++)
                        x2.Constraints.Add(asta.Carichi_opt_verifica_descr[opp], opp);
                    x2.Value = asta.Carichi_opt_verifica_carichi[ii];
                }
                x1.Expanded = true;
                x1.Expanded = true;
            }
            // The material rows show the values of asta.legno and are display-only, tagged "no".
            x1 = PG1.AddCategory("materiale");
            clMaterialeLegno m = asta.legno;
            if (m != null)
            {
                x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "famiglia", m.famiglia);
                x2.Tag = "no";
                x2.Description = "famiglia";
                // Glulam lamella family: conifere is stored as 0, latifoglie as 1.
                if (m.famiglia == "lamellare")
                {
                    x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeComboBox, "fam. lamelle", m.lamellare_famiglia);
                    x2.Constraints.Add("conifere", 0);
                    x2.Constraints.Add("latifoglie", 1);
                    x2.Value = m.lamellare_famiglia;
                    x2.Tag = "lamellare_famiglia";
                }
                x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "massa volumica m.[kg/mc]", m.rom.ToString());
                x2.Tag = "no";
                x2.Description = "valore medio";
                x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "massa volumica k [kg/mc]", m.rok.ToString());
                x2.Tag = "no";
                x2.Description = "valore caratteristico";
                x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "fmk [N/mmq]", m.fmk.ToString());
                x2.Tag = "no";
                x2.Description = "resistenza caratteristica a flessione";
                x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "ft0k [N/mmq]", m.ft0k.ToString());
                x2.Tag = "no";
                x2.Description = "resist. caratteristica a trazione parallela alle fibre";
                x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "ft90k [N/mmq]", m.ft90k.ToString());
                x2.Tag = "no";
                x2.Description = "resist. caratteristica a trazione ortogonale alle fibre";
                x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "fc0k [N/mmq]", m.fc0k.ToString());
                x2.Tag = "no";
                x2.Description = "resist. caratteristica a compressione parallela alle fibre";
                x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "fc90k [N/mmq]", m.fc90k.ToString());
                x2.Tag = "no";
                x2.Description = "resist. caratteristica a compressione ortogonale alle fibre";
                x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "fvk [N/mmq]", m.fvk.ToString());
                x2.Tag = "no";
                x2.Description = "resist. caratteristica a taglio parallela alle fibre";
                x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "frk [N/mmq]", m.frk.ToString());
                x2.Tag = "no";
                x2.Description = "resist. caratteristica per rolling-shear (taglio trasversale)";
                x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "E0,05 [N/mmq]", m.E005.ToString());
                x2.Tag = "no";
                x2.Description = "Modulo elastico parallelo alle fibre";
                x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "Em [N/mmq]", m.E0m.ToString());
                x2.Tag = "no";
                x2.Description = "Modulo elastico medio parallelo alle fibre";
                x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "E90,m [N/mmq]", m.E90m.ToString());
                x2.Tag = "no";
                x2.Description = "Modulo elastico medio ortogonale alle fibre";
                x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "E90,05 [N/mmq]", m.E9005.ToString());
                x2.Tag = "no";
                x2.Description = "Modulo elastico caratteristico ortogonale alle fibre";
                x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "G,05 [N/mmq]", m.G05.ToString());
                x2.Tag = "no";
                x2.Description = "Modulo elastico tangenziale caratteristico";
                x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "Gm [N/mmq]", m.Gm.ToString());
                x2.Tag = "no";
                x2.Description = "Modulo elastico tangenziale medio";
                x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "Gr,05 [N/mmq]", m.Gr05.ToString());
                x2.Tag = "no";
                x2.Description = "Modulo elastico per rolling-shear caratteristico";
                x2 = x1.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "Grm [N/mmq]", m.Grm.ToString());
                x2.Tag = "no";
                x2.Description = "Modulo elastico per rolling-shear  medio";
            }
            x1.Expanded = true;
            x1.Expanded = false;
            // The parameters come last and only in the generic layout. Passing the field by ref
            // lets the callee replace asta.Parametri itself.
            compila_PG1_parametri(ref asta.Parametri, "");

        }
    }
}
