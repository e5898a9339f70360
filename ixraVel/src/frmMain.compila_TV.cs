/*
 * Rebuilds every node under TV1 from the in-memory project on each call, picking sections from the
 * mode string and from Glob_mode. It calls compila_msTV, clears the existing nodes, then walks the
 * project collections (unions, trusses, timber members, platform-frame structure, CAD blocks, a
 * weld) or opens an XML archive. Each item becomes one node whose Tag string holds its kind and
 * its numbers. UnioneGlob, Capriata_glob and parete_PF_glob decide which branches are left
 * expanded. Some passes also write defaults back into the model, such as connector names and wall
 * descriptions, and the method returns 0 whenever it returns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace ixraVel
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// costruisce il TreeView che descrive lo stato attuale del progetto
        /// </summary>
        public int compila_TV(string mode = "")
        {
            // Each node variable starts on a detached placeholder node rather than null. The
            // compiler then treats them as definitely assigned. A call such as ExpandAll on a
            // variable that no branch has yet pointed at a real node acts on the unattached
            // placeholder and does not throw.
            System.Windows.Forms.TreeNode nodoFiglio = new System.Windows.Forms.TreeNode();
            System.Windows.Forms.TreeNode nodoGruppo = new System.Windows.Forms.TreeNode();
            System.Windows.Forms.TreeNode nodoSezione = new System.Windows.Forms.TreeNode();
            System.Windows.Forms.TreeNode nodoVoce = new System.Windows.Forms.TreeNode();
            System.Windows.Forms.TreeNode nodoMat = new System.Windows.Forms.TreeNode();
            System.Windows.Forms.TreeNode nodoProg = new System.Windows.Forms.TreeNode();
            System.Windows.Forms.TreeNode nodoAsta = new System.Windows.Forms.TreeNode();
            System.Windows.Forms.TreeNode nodoDett = new System.Windows.Forms.TreeNode();
            // These indexes are the fallbacks for any node whose own ImageIndex or
            // SelectedImageIndex is left unset, so a node added with no image shows index 1 and
            // shows 2 when selected. The branches below override the index case by case, for
            // example 3, 6 and 13 for the verification and print state of a union.
            TV1.SelectedImageIndex = 2;
            try
            {
                // Any exception raised while clearing ImageKey is reported in a message box and
                // the rebuild carries on. The tree then relies on the index-based images set just
                // after.
                TV1.ImageKey = "";
            }
            catch (System.Exception errImmagine)
            {
                System.Windows.Forms.MessageBox.Show("errore in fase di visualizzazione dati  codice 54A22 \n" + errImmagine.Message);
            }
            TV1.ImageIndex = 1;
            TV1.ShowNodeToolTips = true;
            // compila_msTV receives the same mode before the old nodes are cleared. The CAD-block,
            // angle-bracket and steel-profile branches call it again with their own arguments, so
            // it can run twice in one rebuild.
            compila_msTV(mode, 0);
            // Every call removes all existing nodes, so the tree shows only what this pass adds.
            // An early return for a missing XML archive therefore leaves it empty.
            TV1.Nodes.Clear();
            int idx, idxForo;
            string testo;
            // Only this mode draws the wood material archive, with one child per material keyed by
            // its name and tagged with its number; material 4 gives 'MatLegno-4'. The method does
            // not return here, so the struttura_PF branch can still append its section when
            // Glob_mode asks for it.
            if (mode == "archivio materiali")
            {
                nodoFiglio = TV1.Nodes.Add("Archivio LEGNO", "Archivio legno");
                nodoFiglio.Tag = "archiviolegno-0";
                foreach (clMaterialeLegno mat in ArchivioMaterialeLegno)
                {
                    nodoMat = nodoFiglio.Nodes.Add(mat.nome, mat.nome);
                    nodoMat.Tag = "MatLegno-" + mat.numero;
                }
                nodoFiglio.ExpandAll();
            }
            clUnione unioneAsteParticolari;
            clTrave traveLegnoColl;
            clAstaCA astaCAColl;
            clConnettore connColl;
            System.Windows.Forms.TreeNode nodoTools, nodoAlluminio;
            clUnione unioneAW;
            System.Windows.Forms.TreeNode nodoUnioniCapr, nodoUnioneCapr, nodoParam;
            System.Xml.XmlNode xmlAngolari;
            string angNome, angProduttore, angId, angTesto, tipoArchivio;
            System.Xml.XmlNode xmlComponenti;
            string compNome, compProduttore, compDescr, compId, compTesto;
            System.Xml.XmlNode xmlProfili;
            string profiloTipo, sezDescr, sezId;
            int idxTipo, idxSez;
            bool grassetto;
            System.Collections.Generic.List<string[]> configAluStart;
            System.Collections.Generic.List<clUnione> unioniAW;
            int numTools;
            // The project view is drawn for the empty mode and the five modes listed, and only
            // while Glob_mode is 'nodi'. Mode 'unione' is also accepted by the platform-frame wall
            // branch further down, so in that mode both parts are added, the union view first and
            // the walls after it.
            if (mode == "" || mode == "progetto" || mode == "dati progetto" || mode == "unione" || mode == "asta" || mode == "capriata")
            {
                if (Glob_mode == "nodi")
                {
                    // The project, print-parameter and 2D-drawing entries are always the first
                    // three roots of this view. Their tags end in '-0' because they stand for no
                    // numbered element.
                    nodoProg = TV1.Nodes.Add("dati progetto", "dati progetto");
                    nodoProg.Tag = "progetto-0";
                    nodoProg.ImageIndex = 0;
                    nodoDett = TV1.Nodes.Add("parametri di stampa", "parametri di stampa");
                    nodoDett.Tag = "paramStampa-0";
                    nodoDett.ImageIndex = 4;
                    nodoDett = TV1.Nodes.Add("parametri disegno 2D", "parametri disegno 2D");
                    nodoDett.Tag = "paramDXF2D-0";
                    nodoProg.ExpandAll();
                    // The UNIONI label counts the whole unioni list, nulls included. Tool, AW,
                    // special-member and truss unions are placed elsewhere, so a project with 14
                    // unions of which 3 are tools shows 'UNIONI (n. 14 tot)' over at most 11
                    // children.
                    nodoSezione = TV1.Nodes.Add("UNIONI", "UNIONI (n. " + unioni.Count.ToString() + " tot)");
                    nodoSezione.ImageIndex = 1;
                    nodoSezione.SelectedImageIndex = 1;
                    nodoSezione.Tag = "unioni-0";
                    // unioniAW and numTools gather work for later sections during this single
                    // pass. AW unions are stored in list order for the aluminium section. Tool
                    // unions are only counted, because the tool section walks unioni a second time
                    // when numTools is above zero.
                    unioniAW = new System.Collections.Generic.List<clUnione>();
                    numTools = 0;
                    foreach (clUnione un in unioni)
                    {
                        // Null entries are skipped. A capriata_num above zero means the union
                        // belongs to a truss and is drawn in the CAPRIATE section instead. Of the
                        // rest, tipo 'tool' and 'AW' are routed to their own sections, and union
                        // 9999 or tipo 'aste_particolari' is left for the special-members section,
                        // so only ordinary unions get a node under UNIONI.
                        if (un != null && un.capriata_num <= 0)
                        {
                            if (un.tipo == "tool")
                            {
                                numTools++;
                            }
                            else if (un.tipo == "AW")
                            {
                                unioniAW.Add(un);
                            }
                            else if (un.numero != 9999 && un.tipo != "aste_particolari")
                            {
                                // The label, key and tag are built differently. Union 5 described
                                // 'gronda' shows 'unione 5 (gronda)', its node key is the union's
                                // nome, and its tag is 'unione-5' with no second number.
                                testo = "unione " + un.numero + " (" + un.descrizione + ")";
                                nodoVoce = nodoSezione.Nodes.Add(un.nome, testo);
                                nodoVoce.Tag = "unione-" + un.numero.ToString();
                                nodoVoce.ImageIndex = 10;
                                // The node starts checked on white with image 10, and
                                // stampa_relazione 0 makes it unchecked, grey, image 13. The
                                // status tests run afterwards and override the image only: status
                                // 0 sets 6, 1 or more sets 3, and a negative status keeps 10 or
                                // 13. So stampa_relazione 0 with status 2 gives an unchecked grey
                                // node showing image 3.
                                nodoVoce.Checked = true;
                                nodoVoce.BackColor = System.Drawing.Color.White;
                                if (un.stampa_relazione == 0)
                                {
                                    nodoVoce.Checked = false;
                                    nodoVoce.ImageIndex = 13;
                                    nodoVoce.BackColor = System.Drawing.Color.LightGray;
                                }
                                if (un.status_verifica == 0)
                                {
                                    nodoVoce.ImageIndex = 6;
                                }
                                if (un.status_verifica >= 1)
                                {
                                    nodoVoce.ImageIndex = 3;
                                }
                                // The per-union child tags repeat the union number in both slots,
                                // so union 5 gives 'dati_generali_unione-5-5'. This keeps the
                                // kind-number-number shape of the connector and beam tags below,
                                // where the first slot holds the element number and the second the
                                // owning union.
                                nodoFiglio = nodoVoce.Nodes.Add("dati generali unione", "dati generali unione");
                                nodoFiglio.Tag = "dati_generali_unione-" + un.numero.ToString() + "-" + un.numero.ToString();
                                nodoFiglio.ToolTipText = "Dati generali dell'unione";
                                nodoFiglio = nodoVoce.Nodes.Add("Help PARAMETRI", "Help PARAMETRI");
                                nodoFiglio.Tag = "info_gen_parametri-" + un.numero.ToString() + "-" + un.numero.ToString();
                                nodoFiglio.ToolTipText = "Informazioni generali e descrizione parametri unione";
                                nodoFiglio.SelectedImageIndex = 11;
                                nodoFiglio.ImageIndex = 11;
                                testo = "parametri config. unione";
                                // The parameter node is keyed 'paramUnione-<n>' and tagged with a
                                // trailing '-0', so union 5 gives key 'paramUnione-5' and tag
                                // 'paramUnione-5-0'. The general-data and help nodes instead use
                                // their fixed label as the key, which repeats across all unions.
                                nodoFiglio = nodoVoce.Nodes.Add("paramUnione-" + un.numero.ToString(), testo);
                                nodoFiglio.Tag = "paramUnione-" + un.numero.ToString() + "-0";
                                nodoFiglio.ToolTipText = "parametri geometrici e di verifica generali unione";
                                nodoFiglio.ImageIndex = 1;
                                if (UnioneGlob != null && un.numero == UnioneGlob.numero)
                                {
                                    nodoGruppo.ExpandAll();
                                }
                                if (UnioneGlob != null && un.numero == UnioneGlob.numero)
                                {
                                    nodoGruppo.ExpandAll();
                                }
                                // The notes node shows image 4 normally and image 2 once appunti
                                // holds anything besides whitespace. Trim is called on appunti
                                // directly, so appunti must not be null for any union that reaches
                                // this line.
                                nodoFiglio = nodoVoce.Nodes.Add("stampe, prescr. e note", "stampe, prescr. e note");
                                nodoFiglio.Tag = "note_unione-" + un.numero.ToString() + "-" + un.numero.ToString();
                                nodoFiglio.SelectedImageIndex = 4;
                                nodoFiglio.ImageIndex = 4;
                                if (un.appunti.Trim() != "")
                                {
                                    nodoFiglio.ImageIndex = 2;
                                }
                                // A positive fuoco_show adds the fire-parameter node. It is added
                                // by label only, so its Name key is empty and
                                // TreeNodeCollection.Find cannot reach it by key, only by walking
                                // the children or reading its tag.
                                if (un.fuoco_show > 0)
                                {
                                    nodoFiglio = nodoVoce.Nodes.Add("param.verifica fuoco");
                                    nodoFiglio.Tag = "fuoco_unione-" + un.numero.ToString() + "-" + un.numero.ToString();
                                    nodoFiglio.SelectedImageIndex = 17;
                                    nodoFiglio.ImageIndex = 17;
                                }
                                // The connector, plate and anchorage group is tagged 'cpa-0-' plus
                                // the union number, for example 'cpa-0-5'. All connectors, shoes,
                                // plate blocks and anchorages of the union listed below hang from
                                // this group.
                                nodoGruppo = nodoVoce.Nodes.Add("connettori/piastre/ancor.", "connettori/piastre/ancor.");
                                nodoGruppo.Tag = "cpa-0-" + un.numero.ToString();
                                if (un.bulloni.Count > 0)
                                {
                                    foreach (clConnettore conn in un.bulloni)
                                    {
                                        // Before the visibility test, every connector of the union
                                        // is normalised in the model itself. A null or empty nome
                                        // becomes 'connettore', and a null descrizione is built
                                        // from designazione by replacing each occurrence of the
                                        // dxf_symbol_fi setting with the letter d. These writes
                                        // persist after the tree is built and apply to connectors
                                        // with any tv, so designazione must be non-null whenever
                                        // descrizione is null.
                                        if (conn.nome == null)
                                        {
                                            conn.nome = "connettore";
                                        }
                                        if (conn.nome == "")
                                        {
                                            conn.nome = "connettore";
                                        }
                                        if (conn.descrizione == null)
                                        {
                                            conn.descrizione = conn.designazione.Replace(Progetto.settings.dxf_symbol_fi, "d");
                                        }
                                        // Only connectors whose tv is exactly 1 are shown. Key and
                                        // tag are the same string with the connector number first
                                        // and the union second, so connector 3 of union 5 gives
                                        // 'connettore-3-5'; the tooltip is a fixed hint.
                                        if (conn.tv == 1)
                                        {
                                            testo = conn.nome + " (" + conn.descrizione + ")";
                                            nodoFiglio = nodoGruppo.Nodes.Add("connettore-" + conn.numero.ToString() + "-" + un.numero.ToString(), testo);
                                            nodoFiglio.Tag = "connettore-" + conn.numero.ToString() + "-" + un.numero.ToString();
                                            nodoFiglio.ToolTipText = "Dati connettore, foratura, distanze ...";
                                            nodoFiglio.ImageIndex = 7;
                                        }
                                    }
                                }
                                foreach (clScarpa scarpa in un.scarpe)
                                {
                                    // A shoe's label falls back in three steps: its nome, then its
                                    // descrizione when that is non-empty, then the literal
                                    // 'scarpa' when still empty. Nome 'S1' with descrizione 'piede
                                    // pilastro' gives 'piede pilastro', and empty nome and
                                    // descrizione give 'scarpa'. The node key stays the nome and
                                    // the tag is 'scarpa-<shoe>-<union>'.
                                    if (scarpa.tv == 1)
                                    {
                                        testo = scarpa.nome;
                                        if (scarpa.descrizione != "" && scarpa != null)
                                        {
                                            testo = scarpa.descrizione;
                                        }
                                        if (testo == "")
                                        {
                                            testo = "scarpa";
                                        }
                                        nodoFiglio = nodoGruppo.Nodes.Add(scarpa.nome, testo);
                                        nodoFiglio.Tag = "scarpa-" + scarpa.numero.ToString() + "-" + un.numero.ToString();
                                        nodoFiglio.ToolTipText = scarpa.descrizione;
                                    }
                                }
                                foreach (clSherpa sherpa in un.sherpas)
                                {
                                    // Hidden connectors with tv 1 are keyed by their nome and
                                    // tagged with the item number and the union number, so item 2
                                    // of union 5 gives 'sherpa-2-5'. The tooltip shows the
                                    // description.
                                    if (sherpa.tv == 1)
                                    {
                                        testo = sherpa.nome;
                                        if (testo == "")
                                        {
                                            testo = "connettore SHERPA";
                                        }
                                        if (un.sherpas.Count > 1)
                                        {
                                            testo = testo + " (n." + sherpa.numero.ToString() + ")";
                                        }
                                        testo = "connettore a scomparsa";
                                        nodoFiglio = nodoGruppo.Nodes.Add(sherpa.nome, testo);
                                        nodoFiglio.Tag = "sherpa-" + sherpa.numero.ToString() + "-" + un.numero.ToString();
                                        nodoFiglio.ToolTipText = sherpa.descrizione;
                                    }
                                }
                                foreach (clBloccoPiastre blocco in un.blocchiPiastre)
                                {
                                    // Plate blocks must be non-null with tv above 0. Only tv
                                    // exactly 1 adds the block node with image 21. The anchorage
                                    // entry further down depends only on Ancoraggio.esiste, so a
                                    // block with tv 2 and an existing anchorage lists the
                                    // anchorage without the block.
                                    if (blocco != null && blocco.tv > 0)
                                    {
                                        if (blocco.tv == 1)
                                        {
                                            // The block label uses the same fallback as shoes:
                                            // descrizione when non-empty, otherwise nome,
                                            // otherwise 'blocco piastre'. The tag is
                                            // 'bloccopiastre-<block>-<union>', for example
                                            // 'bloccopiastre-2-5'.
                                            testo = blocco.nome;
                                            if (blocco.descrizione != "" && blocco != null)
                                            {
                                                testo = blocco.descrizione;
                                            }
                                            if (testo == "")
                                            {
                                                testo = "blocco piastre";
                                            }
                                            nodoFiglio = nodoGruppo.Nodes.Add(blocco.nome, testo);
                                            nodoFiglio.Tag = "bloccopiastre-" + blocco.numero.ToString() + "-" + un.numero.ToString();
                                            nodoFiglio.ToolTipText = blocco.descrizione;
                                            nodoFiglio.ImageIndex = 21;
                                            idx = 0;
                                            while (idx < blocco.piastre.Count)
                                            {
                                                idxForo = 0;
                                                while (idxForo < blocco.piastre[idx].Forature.Count)
                                                {
                                                    testo = "connettore e foratura " + blocco.piastre[idx].descrizione;
                                                    if (blocco.piastre[idx].descrizione == "")
                                                    {
                                                        testo = testo + "piastra " + blocco.piastre[idx].numero.ToString();
                                                    }
                                                    idxForo++;
                                                }
                                                idx++;
                                            }
                                        }
                                        // The anchorage label ends up as the description when
                                        // there is one and the name otherwise, so nome 'T1' with
                                        // descrizione 'barra filettata' shows 'barra filettata'.
                                        // Its tag holds the block number and the anchorage number,
                                        // as in 'bloccoancoraggio-3-1', and no union number.
                                        if (blocco.Ancoraggio.esiste == 1)
                                        {
                                            testo = blocco.Ancoraggio.nome;
                                            if (blocco.Ancoraggio.descrizione != "")
                                            {
                                                testo = testo + " (" + blocco.Ancoraggio.descrizione + ")";
                                            }
                                            if (blocco.Ancoraggio.descrizione != "")
                                            {
                                                testo = blocco.Ancoraggio.descrizione;
                                            }
                                            nodoFiglio = nodoGruppo.Nodes.Add(blocco.Ancoraggio.nome, testo);
                                            nodoFiglio.Tag = "bloccoancoraggio-" + blocco.numero.ToString() + "-" + blocco.Ancoraggio.numero.ToString();
                                            nodoFiglio.ToolTipText = blocco.Ancoraggio.descrizione;
                                        }
                                    }
                                }
                                // Free-standing anchorage blocks are listed with no visibility
                                // filter. The node key is the name with the description in
                                // brackets, while the label is the description alone, so an
                                // anchorage with an empty description shows an empty label. The
                                // tag puts the fixed value 1000 where plate-block anchorages put
                                // the block number, so anchorage 2 gives
                                // 'bloccoancoraggio-1000-2'.
                                foreach (clBloccoAncoraggio bloccoAnc in un.BlocchiAncoraggio)
                                {
                                    testo = bloccoAnc.nome;
                                    if (bloccoAnc.descrizione != "")
                                    {
                                        testo = testo + " (" + bloccoAnc.descrizione + ")";
                                    }
                                    nodoFiglio = nodoGruppo.Nodes.Add(testo, bloccoAnc.descrizione);
                                    nodoFiglio.Tag = "bloccoancoraggio-1000-" + bloccoAnc.numero.ToString();
                                    nodoFiglio.ToolTipText = bloccoAnc.descrizione;
                                }
                                // The connector group is always fully expanded, whichever union is
                                // selected. Only the union node itself is collapsed further down.
                                nodoGruppo.ExpandAll();
                                if (UnioneGlob != null && un.numero == UnioneGlob.numero)
                                {
                                    nodoGruppo.ExpandAll();
                                }
                                foreach (clTrave trave in un.travi)
                                {
                                    // Only beams with tv exactly 1 appear, as direct children of
                                    // the union, with key and tag 'trave-<beam>-<union>'. The
                                    // image is chosen in order: 15 by default, 18 when esiste is
                                    // 0, then 16 for a steel beam (tipo_materiale 1 with
                                    // asta_acciaio_data set). A non-existent steel beam therefore
                                    // still shows 16.
                                    if (trave.tv == 1)
                                    {
                                        testo = trave.nome;
                                        if (trave.descrizione != "")
                                        {
                                            testo = testo + " (" + trave.descrizione + ")";
                                        }
                                        nodoAsta = nodoVoce.Nodes.Add("trave-" + trave.numero.ToString() + "-" + un.numero.ToString(), testo);
                                        nodoAsta.Tag = "trave-" + trave.numero.ToString() + "-" + un.numero.ToString();
                                        nodoAsta.ImageIndex = 15;
                                        if (trave.esiste == 0)
                                        {
                                            nodoAsta.ImageIndex = 18;
                                        }
                                        if (trave.tipo_materiale == 1 && trave.asta_acciaio_data != null)
                                        {
                                            nodoAsta.ImageIndex = 16;
                                        }
                                        // A carico_solaio_opt of 0 or more adds the floor-check
                                        // node with image 19, and a negative value skips it. A
                                        // value of exactly 0 also meets the fire-load test below,
                                        // which asks for 0 or less. Such a beam therefore gets all
                                        // three extra nodes when carichi_show and the union's
                                        // fuoco_show are both 1.
                                        if (trave.carico_solaio_opt >= 0)
                                        {
                                            testo = "dati verifica trave solaio";
                                            nodoDett = nodoAsta.Nodes.Add("carsoltrave-" + trave.numero.ToString() + "-" + un.numero.ToString(), testo);
                                            nodoDett.Tag = "carsoltrave-" + trave.numero.ToString() + "-" + un.numero.ToString();
                                            nodoDett.ImageIndex = 19;
                                        }
                                        // The fire-load node needs carichi_show 1 on the beam,
                                        // fuoco_show exactly 1 on the union and a
                                        // carico_solaio_opt of 0 or below. The fire-parameter node
                                        // of the union only needed fuoco_show above 0, so a union
                                        // with fuoco_show 2 shows its fire parameters but no beam
                                        // fire loads.
                                        if (trave.carichi_show == 1 && un.fuoco_show == 1 && trave.carico_solaio_opt <= 0)
                                        {
                                            testo = "soll.verif. fuoco ";
                                            nodoAsta = nodoAsta.Nodes.Add(testo);
                                            nodoAsta.Tag = "carichitraveF-" + trave.numero.ToString() + "-" + un.numero.ToString();
                                            nodoAsta.ImageIndex = 17;
                                        }
                                        if (trave.carico_solaio_opt >= 0)
                                        {
                                            testo = "dati verifica fuoco";
                                            nodoAsta = nodoAsta.Nodes.Add(testo);
                                            nodoAsta.Tag = "traveDataFuoco-" + trave.numero.ToString() + "-" + un.numero.ToString();
                                            nodoAsta.ImageIndex = 17;
                                        }
                                    }
                                }
                                foreach (clAstaCA astaCA in un.asteCA)
                                {
                                    // Reinforced-concrete, steel and generic bars are shown
                                    // whenever tv is not 0, unlike beams, which need exactly 1.
                                    // Each is a direct child of the union with key equal to tag,
                                    // for example 'astaCA-2-5'. The concrete bar sets no image and
                                    // falls back to index 1, while steel and generic bars use 16.
                                    if (astaCA.tv != 0)
                                    {
                                        testo = astaCA.nome;
                                        if (astaCA.descrizione != "")
                                        {
                                            testo = testo + " (" + astaCA.descrizione + ")";
                                        }
                                        nodoAsta = nodoVoce.Nodes.Add("astaCA-" + astaCA.numero.ToString() + "-" + un.numero.ToString(), testo);
                                        nodoAsta.Tag = "astaCA-" + astaCA.numero.ToString() + "-" + un.numero.ToString();
                                    }
                                }
                                foreach (clAstaAcciaio astaAcc in un.aste_acciaio)
                                {
                                    if (astaAcc.tv != 0)
                                    {
                                        testo = astaAcc.nome;
                                        if (astaAcc.descrizione != "")
                                        {
                                            testo = testo + " (" + astaAcc.descrizione + ")";
                                        }
                                        nodoAsta = nodoVoce.Nodes.Add("astaAcciaio-" + astaAcc.numero.ToString() + "-" + un.numero.ToString(), testo);
                                        nodoAsta.Tag = "astaAcciaio-" + astaAcc.numero.ToString() + "-" + un.numero.ToString();
                                        nodoAsta.ImageIndex = 16;
                                    }
                                }
                                foreach (clAstaGen astaGen in un.aste_gen)
                                {
                                    if (astaGen.tv != 0)
                                    {
                                        testo = astaGen.nome;
                                        if (astaGen.descrizione != "")
                                        {
                                            testo = testo + " (" + astaGen.descrizione + ")";
                                        }
                                        nodoAsta = nodoVoce.Nodes.Add("astaGen-" + astaGen.numero.ToString() + "-" + un.numero.ToString(), testo);
                                        nodoAsta.Tag = "astaGen-" + astaGen.numero.ToString() + "-" + un.numero.ToString();
                                        nodoAsta.ImageIndex = 16;
                                    }
                                }
                                // With carichi_tipo 0 and carichi_nodo_show 1 the union gets one
                                // node-load entry tagged 'carichiunione-<n>-0'. Because the outer
                                // test already requires carichi_tipo 0, its label always ends up
                                // 'carichi di progetto nodo'. Any other combination builds a
                                // 'Carichi' group tagged 'carichi-<n>-0' with image 10.
                                if (un.carichi_tipo == 0 && un.carichi_nodo_show == 1)
                                {
                                    testo = "carichi al nodo";
                                    if (un.carichi_tipo == 0)
                                    {
                                        testo = "carichi di progetto nodo";
                                    }
                                    nodoGruppo = nodoVoce.Nodes.Add(testo, testo);
                                    nodoGruppo.Tag = "carichiunione-" + un.numero.ToString() + "-0";
                                    nodoGruppo.ImageIndex = 1;
                                }
                                else
                                {
                                    nodoGruppo = nodoVoce.Nodes.Add("Carichi", "Carichi");
                                    nodoGruppo.Tag = "carichi-" + un.numero.ToString() + "-0";
                                    nodoGruppo.ImageIndex = 10;
                                    // The load group gets one child per beam whose carichi_show is
                                    // 1, including beams hidden by tv. Each child is added by
                                    // label only and tagged 'carichitrave-<beam>-<union>', so beam
                                    // 2 named 'T2' in union 5 shows 'carichi T2' and carries
                                    // 'carichitrave-2-5'.
                                    foreach (clTrave traveCar in un.travi)
                                    {
                                        if (traveCar.carichi_show == 1)
                                        {
                                            testo = "carichi " + traveCar.nome;
                                            if (traveCar.descrizione != "")
                                            {
                                                testo = testo + " (" + traveCar.descrizione + ")";
                                            }
                                            nodoAsta = nodoGruppo.Nodes.Add(testo);
                                            nodoAsta.Tag = "carichitrave-" + traveCar.numero.ToString() + "-" + un.numero.ToString();
                                            nodoAsta.ImageIndex = 1;
                                        }
                                    }
                                }
                                // Each union is collapsed first, and only the one whose number
                                // matches UnioneGlob is expanded again. The selected union is
                                // therefore the only one open, and with UnioneGlob null every
                                // union stays closed.
                                nodoVoce.Collapse();
                                if (UnioneGlob != null && un.numero == UnioneGlob.numero)
                                {
                                    nodoVoce.ExpandAll();
                                }
                            }
                        }
                    }
                    // The special-members section comes from the single union that find_unione
                    // returns for an empty name and number 9999, the same number the main loop
                    // skipped. When the lookup returns null the section is left out. Its node is a
                    // top-level root, not a child of UNIONI.
                    unioneAsteParticolari = clFunctionsGen.find_unione("", 9999, ref unioni);
                    if (unioneAsteParticolari != null)
                    {
                        testo = "Verifica aste particolari";
                        nodoVoce = TV1.Nodes.Add(unioneAsteParticolari.nome, testo);
                        nodoVoce.Tag = "unione-" + unioneAsteParticolari.numero.ToString();
                        // The image starts at 3, becomes 13 with a grey, unchecked node when
                        // stampa_relazione is 0, and becomes 6 when status_verifica is 0. No test
                        // here sets 3 for a status of 1 or more, so printing off with status 1
                        // keeps 13.
                        nodoVoce.ImageIndex = 3;
                        nodoVoce.Checked = true;
                        nodoVoce.BackColor = System.Drawing.Color.White;
                        if (unioneAsteParticolari.stampa_relazione == 0)
                        {
                            nodoVoce.Checked = false;
                            nodoVoce.ImageIndex = 13;
                            nodoVoce.BackColor = System.Drawing.Color.LightGray;
                        }
                        if (unioneAsteParticolari.status_verifica == 0)
                        {
                            nodoVoce.ImageIndex = 6;
                        }
                        foreach (clTrave traveP in unioneAsteParticolari.travi)
                        {
                            // Only beams with tv 1 and numbers up to 1000 get their own node.
                            // Beams numbered 1001 and up are reached only as companions of a tipo
                            // 3 beam, through the lookup for 1000 plus its number below.
                            if (traveP.tv == 1 && traveP.numero < 1001)
                            {
                                testo = traveP.nome;
                                if (traveP.descrizione != "")
                                {
                                    testo = testo + " (" + traveP.descrizione + ")";
                                }
                                nodoAsta = nodoVoce.Nodes.Add("trave-" + traveP.numero.ToString() + "-" + unioneAsteParticolari.numero.ToString(), testo);
                                nodoAsta.Tag = "trave-" + traveP.numero.ToString() + "-" + unioneAsteParticolari.numero.ToString();
                                nodoAsta.ImageIndex = 15;
                                if (traveP.tipo_materiale == 1 && traveP.asta_acciaio_data != null)
                                {
                                    nodoAsta.ImageIndex = 16;
                                }
                                // 'Sezione e materiale' carries exactly the same tag as its parent
                                // beam, for example 'trave-4-9999', so the two nodes hold
                                // identical tags.
                                testo = "Sezione e materiale";
                                nodoGruppo = nodoAsta.Nodes.Add(testo);
                                nodoGruppo.Tag = "trave-" + traveP.numero.ToString() + "-" + unioneAsteParticolari.numero.ToString();
                                // A tipo 3 beam looks up three companions in the special union's
                                // lists and adds each one found as a child. They are a timber beam
                                // with number 1000 plus the beam number, a concrete bar passed the
                                // name 'ca_' plus the number, and a connector passed
                                // 'tag-connettore_trave_' plus the number. For beam 4 that means
                                // 1004, 'ca_4' and 'tag-connettore_trave_4'; any lookup that
                                // returns null adds nothing.
                                if (traveP.tipo == 3)
                                {
                                    traveLegnoColl = clFunctionsGen.func_Find_trave_legno("", 1000 + traveP.numero, ref unioneAsteParticolari.travi);
                                    if (traveLegnoColl != null)
                                    {
                                        testo = traveLegnoColl.nome + "(" + traveLegnoColl.descrizione + ")";
                                        nodoDett = nodoAsta.Nodes.Add("trave-" + traveLegnoColl.numero.ToString() + "-" + unioneAsteParticolari.numero.ToString(), testo);
                                        nodoDett.Tag = "trave-" + traveLegnoColl.numero.ToString() + "-" + unioneAsteParticolari.numero.ToString();
                                        nodoDett.ImageIndex = 15;
                                    }
                                    astaCAColl = clFunctionsGen.func_Find_astaCA("ca_" + traveP.numero.ToString(), 0, ref unioneAsteParticolari.asteCA);
                                    if (astaCAColl != null)
                                    {
                                        testo = astaCAColl.nome + "(" + astaCAColl.descrizione + ")";
                                        nodoDett = nodoAsta.Nodes.Add("trave-" + astaCAColl.numero.ToString() + "-" + unioneAsteParticolari.numero.ToString(), testo);
                                        nodoDett.Tag = "astaCA-" + astaCAColl.numero.ToString() + "-" + unioneAsteParticolari.numero.ToString();
                                    }
                                    connColl = clFunctionsGen.func_find_connettore("tag-connettore_trave_" + traveP.numero.ToString(), 0, ref unioneAsteParticolari.bulloni);
                                    if (connColl != null)
                                    {
                                        testo = connColl.nome + "(" + connColl.descrizione + ")";
                                        nodoDett = nodoAsta.Nodes.Add("connettore-" + connColl.numero.ToString() + "-" + unioneAsteParticolari.numero.ToString(), testo);
                                        nodoDett.Tag = "connettore-" + connColl.numero.ToString() + "-" + unioneAsteParticolari.numero.ToString();
                                        nodoDett.ImageIndex = 7;
                                    }
                                }
                                // The rest of the beam's children follow a fixed order. Geometry
                                // and loads appear only for floor beams (carico_solaio_opt 0 or
                                // more), the SLE check always, nodal actions when carichi_show is
                                // 1, fire data when carichi_show is 1 and fuoco_opt_verifica is 0
                                // or more, then graphs and the check listing with image 4.
                                if (traveP.carico_solaio_opt >= 0)
                                {
                                    testo = "geometria e carichi";
                                    nodoDett = nodoAsta.Nodes.Add("carsoltrave-" + traveP.numero.ToString() + "-" + unioneAsteParticolari.numero.ToString(), testo);
                                    nodoDett.Tag = "carsoltrave-" + traveP.numero.ToString() + "-" + unioneAsteParticolari.numero.ToString();
                                    nodoDett.ImageIndex = 19;
                                }
                                testo = "Ver. SLE";
                                nodoGruppo = nodoAsta.Nodes.Add(testo);
                                nodoGruppo.Tag = "traveRisVer-" + traveP.numero.ToString() + "-" + unioneAsteParticolari.numero.ToString();
                                if (traveP.carichi_show == 1)
                                {
                                    testo = "sollecitazioni al nodo";
                                    nodoGruppo = nodoAsta.Nodes.Add(testo);
                                    nodoGruppo.Tag = "carichitrave-" + traveP.numero.ToString() + "-" + unioneAsteParticolari.numero.ToString();
                                    nodoGruppo.ToolTipText = "Sollecitazioni calcolate all'appoggio predefinito";
                                    nodoGruppo.ImageIndex = 1;
                                }
                                if (traveP.carichi_show == 1 && traveP.fuoco_opt_verifica >= 0)
                                {
                                    testo = "dati verifica fuoco";
                                    nodoGruppo = nodoAsta.Nodes.Add(testo);
                                    nodoGruppo.Tag = "traveDataFuoco-" + traveP.numero.ToString() + "-" + unioneAsteParticolari.numero.ToString();
                                    nodoGruppo.ImageIndex = 17;
                                }
                                testo = "Vis. grafici";
                                nodoGruppo = nodoAsta.Nodes.Add(testo);
                                nodoGruppo.Tag = "traveOptVis-" + traveP.numero.ToString() + "-" + unioneAsteParticolari.numero.ToString();
                                testo = "Tabulato verifiche";
                                nodoGruppo = nodoAsta.Nodes.Add(testo);
                                nodoGruppo.Tag = "traveTabulatoP-" + traveP.numero.ToString() + "-" + unioneAsteParticolari.numero.ToString();
                                nodoGruppo.ImageIndex = 4;
                            }
                        }
                        // The special-members root is expanded, so its beam list is open as soon
                        // as the tree is drawn.
                        nodoVoce.Expand();
                    }
                    // The tool section makes a second pass over unioni with the same null and
                    // capriata_num filter as the counting pass, so numTools equals the number of
                    // tool nodes made here. The root is checked and light yellow, against the
                    // white union entries, and its tag 'unioni_tools-0' carries no number.
                    if (numTools > 0)
                    {
                        testo = "TOOLS CALCOLO";
                        nodoTools = TV1.Nodes.Add("TOOLS", testo);
                        nodoTools.Tag = "unioni_tools-0";
                        nodoTools.ImageIndex = 1;
                        nodoTools.Checked = true;
                        nodoTools.BackColor = System.Drawing.Color.LightYellow;
                        foreach (clUnione unTool in unioni)
                        {
                            if (unTool != null && unTool.capriata_num <= 0)
                            {
                                if (unTool.tipo == "tool")
                                {
                                    // A tool's label uses its nome and description, not its
                                    // number, so a tool named 'trave appoggiata' described
                                    // 'verifica' shows 'trave appoggiata (verifica)'. Its tag
                                    // keeps the two-part 'unione-<n>' form. The image and print
                                    // tests match the special-members union: 3, then 13 and grey
                                    // when not printed, then 6 for status 0.
                                    testo = unTool.nome + " (" + unTool.descrizione + ")";
                                    nodoVoce = nodoTools.Nodes.Add(unTool.nome, testo);
                                    nodoVoce.Tag = "unione-" + unTool.numero.ToString();
                                    nodoVoce.ImageIndex = 3;
                                    nodoVoce.Checked = true;
                                    nodoVoce.BackColor = System.Drawing.Color.White;
                                    if (unTool.stampa_relazione == 0)
                                    {
                                        nodoVoce.Checked = false;
                                        nodoVoce.ImageIndex = 13;
                                        nodoVoce.BackColor = System.Drawing.Color.LightGray;
                                    }
                                    if (unTool.status_verifica == 0)
                                    {
                                        nodoVoce.ImageIndex = 6;
                                    }
                                    nodoFiglio = nodoVoce.Nodes.Add("dati generali unione", "dati generali unione");
                                    nodoFiglio.Tag = "dati_generali_unione-" + unTool.numero.ToString() + "-" + unTool.numero.ToString();
                                    nodoFiglio.ToolTipText = "Dati generali dell'unione";
                                    // The parameter node is added only when the tool has at least
                                    // one entry in Parametri. For a tool with an empty list, the
                                    // node after general data is the notes node.
                                    if (unTool.Parametri.Count > 0)
                                    {
                                        testo = "parametri config. unione";
                                        nodoFiglio = nodoVoce.Nodes.Add("paramUnione-" + unTool.numero.ToString(), testo);
                                        nodoFiglio.Tag = "paramUnione-" + unTool.numero.ToString() + "-0";
                                        nodoFiglio.ToolTipText = "parametri geometrici e di verifica generali unione";
                                        nodoFiglio.ImageIndex = 1;
                                        if (UnioneGlob != null && unTool.numero == UnioneGlob.numero)
                                        {
                                            nodoGruppo.ExpandAll();
                                        }
                                    }
                                    if (UnioneGlob != null && unTool.numero == UnioneGlob.numero)
                                    {
                                        nodoGruppo.ExpandAll();
                                    }
                                    nodoFiglio = nodoVoce.Nodes.Add("stampe, prescr. e note", "stampe, prescr. e note");
                                    nodoFiglio.Tag = "note_unione-" + unTool.numero.ToString() + "-" + unTool.numero.ToString();
                                    nodoFiglio.SelectedImageIndex = 4;
                                    nodoFiglio.ImageIndex = 4;
                                    if (unTool.appunti.Trim() != "")
                                    {
                                        nodoFiglio.ImageIndex = 2;
                                    }
                                    // Fire parameters appear for a positive fuoco_show unless
                                    // tipo2 is 'perno'. A tool with tipo2 'perno' never gets the
                                    // node, whatever its fire flag.
                                    if (unTool.fuoco_show > 0 && unTool.tipo2 != "perno")
                                    {
                                        nodoFiglio = nodoVoce.Nodes.Add("param.verifica fuoco");
                                        nodoFiglio.Tag = "fuoco_unione-" + unTool.numero.ToString() + "-" + unTool.numero.ToString();
                                        nodoFiglio.SelectedImageIndex = 17;
                                        nodoFiglio.ImageIndex = 17;
                                    }
                                    testo = "";
                                    nodoGruppo = nodoVoce.Nodes.Add("connettori/piastre/ancor.", "connettori/piastre/ancor.");
                                    nodoGruppo.Tag = "cpa-0-" + unTool.numero.ToString();
                                    if (unTool.bulloni.Count > 0)
                                    {
                                        // Tool connectors get the same in-place defaults as union
                                        // connectors. A null or empty nome becomes 'connettore'
                                        // and a null descrizione comes from designazione, before
                                        // the tv 1 filter decides what is shown.
                                        foreach (clConnettore connTool in unTool.bulloni)
                                        {
                                            if (connTool.nome == null)
                                            {
                                                connTool.nome = "connettore";
                                            }
                                            if (connTool.nome == "")
                                            {
                                                connTool.nome = "connettore";
                                            }
                                            if (connTool.descrizione == null)
                                            {
                                                connTool.descrizione = connTool.designazione.Replace(Progetto.settings.dxf_symbol_fi, "d");
                                            }
                                            if (connTool.tv == 1)
                                            {
                                                testo = connTool.nome + " (" + connTool.descrizione + ")";
                                                nodoFiglio = nodoGruppo.Nodes.Add("connettore-" + connTool.numero.ToString() + "-" + unTool.numero.ToString(), testo);
                                                nodoFiglio.Tag = "connettore-" + connTool.numero.ToString() + "-" + unTool.numero.ToString();
                                                nodoFiglio.ToolTipText = "Dati connettore, foratura, distanze ...";
                                                nodoFiglio.ImageIndex = 7;
                                            }
                                        }
                                    }
                                    foreach (clBloccoPiastre bloccoTool in unTool.blocchiPiastre)
                                    {
                                        // Plate blocks follow the union rules. They must be
                                        // non-null with tv above 0, the block node appears only
                                        // for tv 1, and the anchorage entry appears whenever
                                        // Ancoraggio.esiste is 1.
                                        if (bloccoTool != null && bloccoTool.tv > 0)
                                        {
                                            if (bloccoTool.tv == 1)
                                            {
                                                testo = bloccoTool.nome;
                                                if (bloccoTool.descrizione != "" && bloccoTool != null)
                                                {
                                                    testo = bloccoTool.descrizione;
                                                }
                                                if (testo == "")
                                                {
                                                    testo = "blocco piastre";
                                                }
                                                nodoFiglio = nodoGruppo.Nodes.Add(bloccoTool.nome, testo);
                                                nodoFiglio.Tag = "bloccopiastre-" + bloccoTool.numero.ToString() + "-" + unTool.numero.ToString();
                                                nodoFiglio.ToolTipText = bloccoTool.descrizione;
                                                nodoFiglio.ImageIndex = 21;
                                                idx = 0;
                                                while (idx < bloccoTool.piastre.Count)
                                                {
                                                    idxForo = 0;
                                                    while (idxForo < bloccoTool.piastre[idx].Forature.Count)
                                                    {
                                                        testo = "connettore e foratura " + bloccoTool.piastre[idx].descrizione;
                                                        if (bloccoTool.piastre[idx].descrizione == "")
                                                        {
                                                            testo = testo + "piastra " + bloccoTool.piastre[idx].numero.ToString();
                                                        }
                                                        idxForo++;
                                                    }
                                                    idx++;
                                                }
                                            }
                                            if (bloccoTool.Ancoraggio.esiste == 1)
                                            {
                                                testo = bloccoTool.Ancoraggio.nome;
                                                if (bloccoTool.Ancoraggio.descrizione != "")
                                                {
                                                    testo = testo + " (" + bloccoTool.Ancoraggio.descrizione + ")";
                                                }
                                                if (bloccoTool.Ancoraggio.descrizione != "")
                                                {
                                                    testo = bloccoTool.Ancoraggio.descrizione;
                                                }
                                                nodoFiglio = nodoGruppo.Nodes.Add(bloccoTool.Ancoraggio.nome, testo);
                                                nodoFiglio.Tag = "bloccoancoraggio-" + bloccoTool.numero.ToString() + "-" + bloccoTool.Ancoraggio.numero.ToString();
                                                nodoFiglio.ToolTipText = bloccoTool.Ancoraggio.descrizione;
                                            }
                                        }
                                    }
                                    // Free anchorage blocks again put the fixed value 1000 in the
                                    // block slot of their tag, for example
                                    // 'bloccoancoraggio-1000-3', and show the description as their
                                    // label.
                                    foreach (clBloccoAncoraggio ancTool in unTool.BlocchiAncoraggio)
                                    {
                                        testo = ancTool.nome;
                                        if (ancTool.descrizione != "")
                                        {
                                            testo = testo + " (" + ancTool.descrizione + ")";
                                        }
                                        nodoFiglio = nodoGruppo.Nodes.Add(testo, ancTool.descrizione);
                                        nodoFiglio.Tag = "bloccoancoraggio-1000-" + ancTool.numero.ToString();
                                        nodoFiglio.ToolTipText = ancTool.descrizione;
                                    }
                                    nodoGruppo.ExpandAll();
                                    if (UnioneGlob != null && unTool.numero == UnioneGlob.numero)
                                    {
                                        nodoGruppo.ExpandAll();
                                    }
                                    foreach (clTrave traveTool in unTool.travi)
                                    {
                                        // Tool beams use the same image order (15, 18 when esiste
                                        // is 0, 16 for steel) and the same floor and fire tests as
                                        // ordinary unions. Here each fire node is a direct child
                                        // of the beam node because it is held in nodoGruppo.
                                        if (traveTool.tv == 1)
                                        {
                                            testo = traveTool.nome;
                                            if (traveTool.descrizione != "")
                                            {
                                                testo = testo + " (" + traveTool.descrizione + ")";
                                            }
                                            nodoAsta = nodoVoce.Nodes.Add("trave-" + traveTool.numero.ToString() + "-" + unTool.numero.ToString(), testo);
                                            nodoAsta.Tag = "trave-" + traveTool.numero.ToString() + "-" + unTool.numero.ToString();
                                            nodoAsta.ImageIndex = 15;
                                            if (traveTool.esiste == 0)
                                            {
                                                nodoAsta.ImageIndex = 18;
                                            }
                                            if (traveTool.tipo_materiale == 1 && traveTool.asta_acciaio_data != null)
                                            {
                                                nodoAsta.ImageIndex = 16;
                                            }
                                            if (traveTool.carico_solaio_opt >= 0)
                                            {
                                                testo = "dati verifica trave solaio";
                                                nodoDett = nodoAsta.Nodes.Add("carsoltrave-" + traveTool.numero.ToString() + "-" + unTool.numero.ToString(), testo);
                                                nodoDett.Tag = "carsoltrave-" + traveTool.numero.ToString() + "-" + unTool.numero.ToString();
                                                nodoDett.ImageIndex = 19;
                                            }
                                            if (traveTool.carichi_show == 1 && unTool.fuoco_show == 1 && traveTool.carico_solaio_opt <= 0)
                                            {
                                                testo = "soll.verif. fuoco ";
                                                nodoGruppo = nodoAsta.Nodes.Add(testo);
                                                nodoGruppo.Tag = "carichitraveF-" + traveTool.numero.ToString() + "-" + unTool.numero.ToString();
                                                nodoGruppo.ImageIndex = 17;
                                            }
                                            if (traveTool.carico_solaio_opt >= 0)
                                            {
                                                testo = "dati verifica fuoco";
                                                nodoGruppo = nodoAsta.Nodes.Add(testo);
                                                nodoGruppo.Tag = "traveDataFuoco-" + traveTool.numero.ToString() + "-" + unTool.numero.ToString();
                                                nodoGruppo.ImageIndex = 17;
                                            }
                                        }
                                    }
                                    // Concrete, steel and generic bars of the tool are listed
                                    // whenever tv is not 0, keyed and tagged with bar and tool
                                    // numbers. Only steel and generic bars set image 16.
                                    foreach (clAstaCA astaCATool in unTool.asteCA)
                                    {
                                        if (astaCATool.tv != 0)
                                        {
                                            testo = astaCATool.nome;
                                            if (astaCATool.descrizione != "")
                                            {
                                                testo = testo + " (" + astaCATool.descrizione + ")";
                                            }
                                            nodoAsta = nodoVoce.Nodes.Add("astaCA-" + astaCATool.numero.ToString() + "-" + unTool.numero.ToString(), testo);
                                            nodoAsta.Tag = "astaCA-" + astaCATool.numero.ToString() + "-" + unTool.numero.ToString();
                                        }
                                    }
                                    foreach (clAstaAcciaio astaAccTool in unTool.aste_acciaio)
                                    {
                                        if (astaAccTool.tv != 0)
                                        {
                                            testo = astaAccTool.nome;
                                            if (astaAccTool.descrizione != "")
                                            {
                                                testo = testo + " (" + astaAccTool.descrizione + ")";
                                            }
                                            nodoAsta = nodoVoce.Nodes.Add("astaAcciaio-" + astaAccTool.numero.ToString() + "-" + unTool.numero.ToString(), testo);
                                            nodoAsta.Tag = "astaAcciaio-" + astaAccTool.numero.ToString() + "-" + unTool.numero.ToString();
                                            nodoAsta.ImageIndex = 16;
                                        }
                                    }
                                    foreach (clAstaGen astaGenTool in unTool.aste_gen)
                                    {
                                        if (astaGenTool.tv != 0)
                                        {
                                            testo = astaGenTool.nome;
                                            if (astaGenTool.descrizione != "")
                                            {
                                                testo = testo + " (" + astaGenTool.descrizione + ")";
                                            }
                                            nodoAsta = nodoVoce.Nodes.Add("astaGen-" + astaGenTool.numero.ToString() + "-" + unTool.numero.ToString(), testo);
                                            nodoAsta.Tag = "astaGen-" + astaGenTool.numero.ToString() + "-" + unTool.numero.ToString();
                                            nodoAsta.ImageIndex = 16;
                                        }
                                    }
                                    // Tool load entries follow the same two forms as ordinary
                                    // unions, except that the 'Carichi' group here uses image 1
                                    // instead of 10.
                                    if (unTool.carichi_tipo == 0 && unTool.carichi_nodo_show == 1)
                                    {
                                        testo = "carichi al nodo";
                                        if (unTool.carichi_tipo == 0)
                                        {
                                            testo = "carichi di progetto nodo";
                                        }
                                        nodoGruppo = nodoVoce.Nodes.Add(testo, testo);
                                        nodoGruppo.Tag = "carichiunione-" + unTool.numero.ToString() + "-0";
                                        nodoGruppo.ImageIndex = 1;
                                    }
                                    else
                                    {
                                        nodoGruppo = nodoVoce.Nodes.Add("Carichi", "Carichi");
                                        nodoGruppo.Tag = "carichi-" + unTool.numero.ToString() + "-0";
                                        nodoGruppo.ImageIndex = 1;
                                        foreach (clTrave traveCarTool in unTool.travi)
                                        {
                                            if (traveCarTool.carichi_show == 1)
                                            {
                                                testo = "carichi " + traveCarTool.nome;
                                                if (traveCarTool.descrizione != "")
                                                {
                                                    testo = testo + " (" + traveCarTool.descrizione + ")";
                                                }
                                                nodoAsta = nodoGruppo.Nodes.Add(testo);
                                                nodoAsta.Tag = "carichitrave-" + traveCarTool.numero.ToString() + "-" + unTool.numero.ToString();
                                                nodoAsta.ImageIndex = 1;
                                            }
                                        }
                                    }
                                    // Each tool is collapsed after its children are built, and
                                    // only the one matching UnioneGlob is expanded again.
                                    nodoVoce.Collapse();
                                    if (UnioneGlob != null && unTool.numero == UnioneGlob.numero)
                                    {
                                        nodoVoce.ExpandAll();
                                    }
                                }
                            }
                        }
                        // numTools counted tools under the same filter, so the loop above assigned
                        // nodoVoce at least once. This call expands the last tool node added.
                        nodoVoce.Expand();
                    }
                    // The aluminium section is drawn only when the union pass found at least one
                    // AW union.
                    if (unioniAW.Count != 0)
                    {
                        nodoAlluminio = null;
                        // Find with true searches every level for a node keyed
                        // 'verifica_aste_alluminio'. An existing match is reused, and only when
                        // none is found is a new top-level root added with that key.
                        if (TV1.Nodes.Find("verifica_aste_alluminio", true).Length > 0)
                        {
                            nodoAlluminio = TV1.Nodes.Find("verifica_aste_alluminio", true)[0];
                        }
                        if (nodoAlluminio == null)
                        {
                            nodoAlluminio = TV1.Nodes.Add("verifica_aste_alluminio", "VERIFICA ASTE ALLUMINIO");
                        }
                        idx = 0;
                        while (idx < unioniAW.Count)
                        {
                            unioneAW = unioniAW[idx];
                            // Entries are numbered by their position in unioniAW, not by union
                            // number. AW unions 7 and 12 appear as 'verifica n.1' and 'verifica
                            // n.2', while their tags stay 'unione-7' and 'unione-12'.
                            testo = "verifica n." + (idx + 1).ToString();
                            nodoVoce = nodoAlluminio.Nodes.Add(unioneAW.nome, testo);
                            nodoVoce.Tag = "unione-" + unioneAW.numero.ToString();
                            // The image and print logic match the special-members union: 3 by
                            // default, 13 with a grey unchecked node when not printed, 6 when
                            // status_verifica is 0.
                            nodoVoce.ImageIndex = 3;
                            nodoVoce.Checked = true;
                            nodoVoce.BackColor = System.Drawing.Color.White;
                            if (unioneAW.stampa_relazione == 0)
                            {
                                nodoVoce.Checked = false;
                                nodoVoce.ImageIndex = 13;
                                nodoVoce.BackColor = System.Drawing.Color.LightGray;
                            }
                            if (unioneAW.status_verifica == 0)
                            {
                                nodoVoce.ImageIndex = 6;
                            }
                            // AW entries use the shorter labels 'dati generali' and 'parametri
                            // config.', but the same tag forms as other unions, for example
                            // 'paramUnione-7-0'. The parameter node shows image 4.
                            nodoFiglio = nodoVoce.Nodes.Add("dati generali", "dati generali");
                            nodoFiglio.Tag = "dati_generali_unione-" + unioneAW.numero.ToString() + "-" + unioneAW.numero.ToString();
                            nodoFiglio.ToolTipText = "Dati generali verifica aste";
                            testo = "parametri config.";
                            nodoFiglio = nodoVoce.Nodes.Add("paramUnione-" + unioneAW.numero.ToString(), testo);
                            nodoFiglio.Tag = "paramUnione-" + unioneAW.numero.ToString() + "-0";
                            nodoFiglio.ToolTipText = "parametri geometrici e di verifica generali";
                            nodoFiglio.ImageIndex = 4;
                            if (UnioneGlob != null && unioneAW.numero == UnioneGlob.numero)
                            {
                                nodoGruppo.ExpandAll();
                            }
                            if (UnioneGlob != null && unioneAW.numero == UnioneGlob.numero)
                            {
                                nodoGruppo.ExpandAll();
                            }
                            nodoFiglio = nodoVoce.Nodes.Add("stampe, prescr. e note", "stampe, prescr. e note");
                            nodoFiglio.Tag = "note_unione-" + unioneAW.numero.ToString() + "-" + unioneAW.numero.ToString();
                            nodoFiglio.SelectedImageIndex = 4;
                            nodoFiglio.ImageIndex = 4;
                            if (unioneAW.appunti.Trim() != "")
                            {
                                nodoFiglio.ImageIndex = 2;
                            }
                            // The notes and fire entries follow the ordinary-union rules: image 2
                            // on the notes node once appunti has text, and a fire node added for a
                            // positive fuoco_show.
                            if (unioneAW.fuoco_show > 0)
                            {
                                nodoFiglio = nodoVoce.Nodes.Add("param.verifica fuoco");
                                nodoFiglio.Tag = "fuoco_unione-" + unioneAW.numero.ToString() + "-" + unioneAW.numero.ToString();
                                nodoFiglio.SelectedImageIndex = 17;
                                nodoFiglio.ImageIndex = 17;
                            }
                            // The ASTE node's tag joins the prefix and the union number with no
                            // hyphen, for example 'verifica_aste_alluminio_aste7'. That differs
                            // from the hyphen-separated tags used everywhere else in the tree.
                            nodoFiglio = nodoVoce.Nodes.Add("ASTE", "ASTE");
                            nodoFiglio.Tag = "verifica_aste_alluminio_aste" + unioneAW.numero.ToString();
                            foreach (clAstaGen astaAlu in unioneAW.aste_gen)
                            {
                                if (astaAlu.tv != 0)
                                {
                                    // A visible generic bar with an empty name is renamed 'asta
                                    // <n>' in the model, so bar 3 becomes 'asta 3' and keeps that
                                    // name after the rebuild. Bars with tv 0 are neither listed
                                    // nor renamed.
                                    if (astaAlu.nome == "")
                                    {
                                        astaAlu.nome = "asta " + astaAlu.numero.ToString();
                                    }
                                    testo = astaAlu.nome;
                                    if (astaAlu.descrizione != "")
                                    {
                                        testo = testo + " (" + astaAlu.descrizione + ")";
                                    }
                                    nodoAsta = nodoFiglio.Nodes.Add("astaGen-" + astaAlu.numero.ToString() + "-" + unioneAW.numero.ToString(), testo);
                                    nodoAsta.Tag = "astaGen-" + astaAlu.numero.ToString() + "-" + unioneAW.numero.ToString();
                                    nodoAsta.ImageIndex = 16;
                                }
                            }
                            // Every AW entry ends with an 'aggiungi asta' node after its bars. It
                            // shows image 5 and is keyed and tagged 'astaAlluminioAdd-' plus the
                            // union number.
                            nodoAsta = nodoFiglio.Nodes.Add("astaAlluminioAdd-" + unioneAW.numero.ToString(), "aggiungi asta");
                            nodoAsta.Tag = "astaAlluminioAdd-" + unioneAW.numero.ToString();
                            nodoAsta.ImageIndex = 5;
                            nodoVoce.Collapse();
                            if (UnioneGlob != null && unioneAW.numero == UnioneGlob.numero)
                            {
                                nodoVoce.ExpandAll();
                            }
                            idx++;
                        }
                        nodoAlluminio.Expand();
                    }
                    // The trusses section appears only when capriate is not empty. It opens with
                    // shared calculation data and the floor archive, then adds one subtree per
                    // truss.
                    if (capriate.Count != 0)
                    {
                        nodoSezione = TV1.Nodes.Add("CAPRIATE", "CAPRIATE");
                        nodoSezione.ImageIndex = 1;
                        nodoSezione.SelectedImageIndex = 1;
                        nodoSezione.Tag = "capriate-0";
                        nodoFiglio = nodoSezione.Nodes.Add("dati di calcolo", "dati di calcolo");
                        nodoFiglio.Tag = "dati_calcolo-0";
                        // Each bold heading gets a new Font built from TV1's font with the Bold
                        // style, one object per heading.
                        nodoFiglio.NodeFont = new System.Drawing.Font(TV1.Font, System.Drawing.FontStyle.Bold);
                        testo = "dati generali e di calcolo";
                        nodoGruppo = nodoFiglio.Nodes.Add(testo, testo);
                        nodoGruppo.ToolTipText = testo;
                        nodoGruppo.Tag = "dati_calcolo_generali-0";
                        testo = "coeff. parziali";
                        nodoGruppo = nodoFiglio.Nodes.Add(testo, testo);
                        nodoGruppo.ToolTipText = testo;
                        nodoGruppo.Tag = "dati_calcolo_coeffparz-0";
                        nodoGruppo = nodoFiglio.Nodes.Add("parametri sismici", "parametri sismici");
                        nodoGruppo.Tag = "parametri_sismici-0";
                        nodoDett = nodoGruppo.Nodes.Add("parametri spettrali", "parametri spettrali");
                        nodoDett.ToolTipText = "parametri spettrali";
                        nodoDett.Tag = "paramspettrali-0";
                        nodoGruppo.Expand();
                        nodoGruppo = nodoFiglio.Nodes.Add("carico neve", "carico neve");
                        nodoGruppo.Tag = "dati_calcolo_neve-0";
                        nodoGruppo = nodoFiglio.Nodes.Add("carico vento", "carico vento");
                        nodoGruppo.Tag = "dati_calcolo_vento-0";
                        nodoFiglio = nodoSezione.Nodes.Add("archivio solai", "archivio solai");
                        nodoFiglio.Tag = "archivio_solai-0";
                        nodoFiglio.NodeFont = new System.Drawing.Font(TV1.Font, System.Drawing.FontStyle.Bold);
                        // When struttura_platformframe has no floors, inizializza_per_capriate is
                        // called with the project before the floor list is read.
                        if (struttura_platformframe.SolaiLegno.Count == 0)
                        {
                            struttura_platformframe.inizializza_per_capriate(ref Progetto);
                        }
                        foreach (clSolaioLegno solaio in struttura_platformframe.SolaiLegno)
                        {
                            // A floor label is '<n>. <description>', or 'solaio <n>' when the
                            // description is empty, so floor 2 without a description shows 'solaio
                            // 2'. Its tag is 'archivio_solai-' plus the number.
                            testo = solaio.numero.ToString() + ". " + solaio.descrizione;
                            if (solaio.descrizione == "")
                            {
                                testo = "solaio " + solaio.numero.ToString();
                            }
                            nodoGruppo = nodoFiglio.Nodes.Add(testo, testo);
                            nodoGruppo.ToolTipText = testo;
                            nodoGruppo.Tag = "archivio_solai-" + solaio.numero.ToString();
                            // The floor image starts at -1, the unset value, and changes only when
                            // the beam's opt_ver_print lies strictly between 0 and 100. Then a
                            // status_verifica_gen of 0 or more gives 6, and 1 or more gives 3. So
                            // opt_ver_print 5 gives 6 with status 0.7 and 3 with status 1.2, while
                            // opt_ver_print 0 keeps -1 whatever the status.
                            nodoGruppo.ImageIndex = -1;
                            if (solaio.trave.opt_ver_print > 0 && solaio.trave.opt_ver_print < 100)
                            {
                                if (solaio.status_verifica_gen >= 0d)
                                {
                                    nodoGruppo.ImageIndex = 6;
                                }
                                if (solaio.status_verifica_gen >= 1d)
                                {
                                    nodoGruppo.ImageIndex = 3;
                                }
                            }
                        }
                        // The '... crea nuovo' entry always closes the floor list, tagged
                        // 'archivio_solai_add_new-0' and with no image.
                        testo = "... crea nuovo";
                        nodoGruppo = nodoFiglio.Nodes.Add(testo, testo);
                        nodoGruppo.ToolTipText = testo;
                        nodoGruppo.Tag = "archivio_solai_add_new-0";
                        nodoGruppo.ImageIndex = -1;
                        // Null trusses are skipped. Each truss node shows image 20, and its print
                        // state is read from the truss's unione0, which must be non-null.
                        // stampa_relazione 0 there gives an unchecked grey node with image 13.
                        foreach (clCapriata capriata in capriate)
                        {
                            if (capriata != null)
                            {
                                testo = "capriata " + capriata.numero + " (" + capriata.descrizione + ")";
                                nodoVoce = nodoSezione.Nodes.Add(capriata.nome, testo);
                                nodoVoce.Tag = "capriata-" + capriata.numero.ToString();
                                nodoVoce.ImageIndex = 20;
                                nodoVoce.Checked = true;
                                nodoVoce.BackColor = System.Drawing.Color.White;
                                if (capriata.unione0.stampa_relazione == 0)
                                {
                                    nodoVoce.Checked = false;
                                    nodoVoce.ImageIndex = 13;
                                    nodoVoce.BackColor = System.Drawing.Color.LightGray;
                                }
                                // A fixed sequence of children follows, all tagged with the truss
                                // number. Most repeat it in both slots, as in
                                // 'capriata_dati_generali-3-3' for truss 3. The geometry,
                                // supports, fire and connection nodes put '-0' in the second slot
                                // instead.
                                nodoFiglio = nodoVoce.Nodes.Add("dati generali capriata", "dati generali capriata");
                                nodoFiglio.Tag = "capriata_dati_generali-" + capriata.numero.ToString() + "-" + capriata.numero.ToString();
                                nodoFiglio.ToolTipText = "Dati generali capriata";
                                nodoFiglio = nodoVoce.Nodes.Add("Opz. calcolo sollecitazioni", "Opz. calcolo sollecitazioni");
                                nodoFiglio.Tag = "capriata_opt_calcolo-" + capriata.numero.ToString() + "-" + capriata.numero.ToString();
                                nodoFiglio.ToolTipText = "Opzioni di calcolo sollecitazioni e carichi";
                                testo = "GEOMETRIA CAPRIATA";
                                nodoFiglio = nodoVoce.Nodes.Add("capriata_param-" + capriata.numero.ToString(), testo);
                                nodoFiglio.Tag = "capriata_parametri-" + capriata.numero.ToString() + "-0";
                                nodoFiglio.ToolTipText = "parametri geometrici e di verifica generali capriata";
                                nodoFiglio.ImageIndex = 4;
                                nodoFiglio.NodeFont = new System.Drawing.Font(TV1.Font, System.Drawing.FontStyle.Bold);
                                testo = "dati appoggi";
                                nodoFiglio = nodoVoce.Nodes.Add("capriata_appoggi_gen-" + capriata.numero.ToString(), testo);
                                nodoFiglio.Tag = "capriata_appoggi_gen-" + capriata.numero.ToString() + "-0";
                                nodoFiglio.ToolTipText = "impostazione degli appoggi";
                                testo = "verifica FUOCO";
                                nodoFiglio = nodoVoce.Nodes.Add("capriata_fuoco_gen-" + capriata.numero.ToString(), testo);
                                nodoFiglio.Tag = "capriata_fuoco_gen-" + capriata.numero.ToString() + "-0";
                                nodoFiglio.ToolTipText = "parametri calcolo resistenza al fuoco";
                                nodoFiglio.SelectedImageIndex = 17;
                                nodoFiglio.ImageIndex = 17;
                                // 'dati generali connessioni' gets three children for connectors,
                                // plates and support reinforcement, each keyed and tagged with the
                                // truss number and '-0'.
                                testo = "dati generali connessioni";
                                nodoFiglio = nodoVoce.Nodes.Add("capriata_connessioni_gen-" + capriata.numero.ToString(), testo);
                                nodoFiglio.Tag = "capriata_connessioni_gen-" + capriata.numero.ToString() + "-0";
                                nodoFiglio.ToolTipText = "parametri generali di configurazione delle connessioni";
                                testo = "connettori";
                                nodoDett = nodoFiglio.Nodes.Add("capriata_connettori-" + capriata.numero.ToString(), testo);
                                nodoDett.Tag = "capriata_connettori-" + capriata.numero.ToString() + "-0";
                                nodoDett.ToolTipText = "parametri generali di configurazione dei connettori di connessione";
                                testo = "piastre";
                                nodoDett = nodoFiglio.Nodes.Add("capriata_piastre-" + capriata.numero.ToString(), testo);
                                nodoDett.Tag = "capriata_piastre-" + capriata.numero.ToString() + "-0";
                                nodoDett.ToolTipText = "parametri generali di configurazione delle piastre di connessione";
                                testo = "rinforzi agli appoggi";
                                nodoDett = nodoFiglio.Nodes.Add("capriata_connettore_appoggi-" + capriata.numero.ToString(), testo);
                                nodoDett.Tag = "capriata_connettore_appoggi-" + capriata.numero.ToString() + "-0";
                                nodoDett.ToolTipText = "configurazione viti rinforzo agli appoggi";
                                // For the truss matching Capriata_glob, the connections node held
                                // in nodoFiglio is expanded to show its three children.
                                if (Capriata_glob != null && capriata.numero == Capriata_glob.numero)
                                {
                                    nodoGruppo.ExpandAll();
                                    nodoFiglio.Expand();
                                }
                                if (Capriata_glob != null && capriata.numero == Capriata_glob.numero)
                                {
                                    nodoGruppo.ExpandAll();
                                }
                                // The CARICHI group (image 19) holds five load entries. The first
                                // and the fourth share the key 'carichi_puntoni-0-<n>', so a key
                                // search returns both, and only their tags set them apart:
                                // 'capriata_carichi_impostazioni-' against
                                // 'capriata_carichi_puntoni-'.
                                nodoGruppo = nodoVoce.Nodes.Add("CARICHI", "CARICHI");
                                nodoGruppo.Tag = "capriata_carichi-" + capriata.numero.ToString() + "-" + capriata.numero.ToString();
                                nodoGruppo.ToolTipText = "carichi sulla capriata";
                                nodoGruppo.ImageIndex = 19;
                                nodoFiglio = nodoGruppo.Nodes.Add("carichi_puntoni-0-" + capriata.numero.ToString(), "CARICHI CAPRIATA");
                                nodoFiglio.Tag = "capriata_carichi_impostazioni-" + capriata.numero.ToString() + "-" + capriata.numero.ToString();
                                nodoFiglio.ToolTipText = "dati generali carichi e sovraccarichi";
                                nodoFiglio.ImageIndex = 19;
                                nodoFiglio.NodeFont = new System.Drawing.Font(TV1.Font, System.Drawing.FontStyle.Bold);
                                nodoFiglio = nodoGruppo.Nodes.Add("condizioni_carico-0-" + capriata.numero.ToString(), "condizioni di carico");
                                nodoFiglio.Tag = "capriata_condizioni_carico-" + capriata.numero.ToString() + "-" + capriata.numero.ToString();
                                nodoFiglio.ToolTipText = "condizioni di carico";
                                nodoFiglio.ImageIndex = 19;
                                nodoFiglio = nodoGruppo.Nodes.Add("combinazioni_calcolo-0-" + capriata.numero.ToString(), "combinazioni calcolo");
                                nodoFiglio.Tag = "capriata_combinazioni_calcolo-" + capriata.numero.ToString() + "-" + capriata.numero.ToString();
                                nodoFiglio.ToolTipText = "combinazioni di calcolo";
                                nodoFiglio = nodoGruppo.Nodes.Add("carichi_puntoni-0-" + capriata.numero.ToString(), "carichi puntoni");
                                nodoFiglio.Tag = "capriata_carichi_puntoni-" + capriata.numero.ToString() + "-" + capriata.numero.ToString();
                                nodoFiglio.ToolTipText = "dati carichi puntoni (modifica i dati per entrambi i puntoni)";
                                nodoFiglio.ImageIndex = 19;
                                nodoFiglio = nodoGruppo.Nodes.Add("carichi_colmo-0-" + capriata.numero.ToString(), "carichi colmo");
                                nodoFiglio.Tag = "capriata_carichi_colmo-" + capriata.numero.ToString() + "-" + capriata.numero.ToString();
                                nodoFiglio.ToolTipText = "scarichi eventuale colmo su testa monaco (o intersezione puntoni)";
                                nodoFiglio.ImageIndex = 19;
                                nodoGruppo.Expand();
                                nodoGruppo = nodoVoce.Nodes.Add("TRAVI", "TRAVI");
                                nodoGruppo.Tag = "capriata_aste-" + capriata.numero.ToString() + "-" + capriata.numero.ToString();
                                nodoGruppo.ToolTipText = "dati travi della capriata";
                                // A truss member is listed when non-null with tv not 0. Its label
                                // is the description when that is non-empty, non-null and
                                // different from the name, otherwise the name, followed by the
                                // number. Nome 'puntone' with descrizione 'puntone sx' and number
                                // 2 gives 'puntone sx (n. 2)', and a description equal to the name
                                // gives 'puntone (n. 2)'. A null description fails the null test,
                                // so the name is kept.
                                foreach (clTrave traveCapr in capriata.travi)
                                {
                                    if (traveCapr != null && traveCapr.tv != 0)
                                    {
                                        testo = traveCapr.nome;
                                        if (traveCapr.descrizione != "" && traveCapr.descrizione != traveCapr.nome && traveCapr.descrizione != null)
                                        {
                                            testo = traveCapr.descrizione ?? "";
                                        }
                                        testo = testo + " (n. " + traveCapr.numero.ToString() + ")";
                                        nodoFiglio = nodoGruppo.Nodes.Add("trave-" + traveCapr.numero.ToString() + "-" + capriata.numero.ToString(), testo);
                                        // Truss members are keyed with 'trave-' but tagged with
                                        // 'trave_capriata-', truss number second. Member 2 of
                                        // truss 3 has key 'trave-2-3' and tag
                                        // 'trave_capriata-2-3'.
                                        nodoFiglio.Tag = "trave_capriata-" + traveCapr.numero.ToString() + "-" + capriata.numero.ToString();
                                        nodoFiglio.ToolTipText = "Dati trave";
                                        nodoFiglio.ImageIndex = 15;
                                    }
                                }
                                nodoGruppo.Expand();
                                nodoUnioniCapr = nodoVoce.Nodes.Add("UNIONI CAPR.", "UNIONI CAPR.");
                                nodoUnioniCapr.ImageIndex = 1;
                                nodoUnioniCapr.SelectedImageIndex = 1;
                                nodoUnioniCapr.Tag = "capriata_unioni-" + capriata.numero.ToString();
                                nodoUnioniCapr.NodeFont = new System.Drawing.Font(TV1.Font, System.Drawing.FontStyle.Bold);
                                // Every non-null union whose capriata_num equals this truss number
                                // is placed here; these are among the unions the main pass
                                // skipped. Their tag has three parts, union and then truss, so
                                // union 12 of truss 3 gives 'unione-12-3', unlike the two-part tag
                                // of top-level unions.
                                foreach (clUnione unCapr in unioni)
                                {
                                    if (unCapr != null && unCapr.capriata_num == capriata.numero)
                                    {
                                        testo = "unione " + unCapr.numero + " (" + unCapr.descrizione + ")";
                                        nodoUnioneCapr = nodoUnioniCapr.Nodes.Add(unCapr.nome, testo);
                                        nodoUnioneCapr.Tag = "unione-" + unCapr.numero.ToString() + "-" + capriata.numero.ToString();
                                        // The image and print state follow the special-members
                                        // rules: 3 by default, 13 with a grey unchecked node when
                                        // not printed, 6 when status_verifica is 0.
                                        nodoUnioneCapr.ImageIndex = 3;
                                        nodoUnioneCapr.Checked = true;
                                        nodoUnioneCapr.BackColor = System.Drawing.Color.White;
                                        if (unCapr.stampa_relazione == 0)
                                        {
                                            nodoUnioneCapr.Checked = false;
                                            nodoUnioneCapr.ImageIndex = 13;
                                            nodoUnioneCapr.BackColor = System.Drawing.Color.LightGray;
                                        }
                                        if (unCapr.status_verifica == 0)
                                        {
                                            nodoUnioneCapr.ImageIndex = 6;
                                        }
                                        // A truss union has no general-data or help node. Its
                                        // first child is the parameter node, which uses image 4.
                                        testo = "parametri config. unione";
                                        nodoParam = nodoUnioneCapr.Nodes.Add("paramUnione-" + unCapr.numero.ToString(), testo);
                                        nodoParam.Tag = "paramUnione-" + unCapr.numero.ToString() + "-0";
                                        nodoParam.ToolTipText = "parametri geometrici e di verifica generali unione";
                                        nodoParam.ImageIndex = 4;
                                        if (UnioneGlob != null && unCapr.numero == UnioneGlob.numero)
                                        {
                                            nodoUnioneCapr.ExpandAll();
                                        }
                                        if (UnioneGlob != null && unCapr.numero == UnioneGlob.numero)
                                        {
                                            nodoUnioneCapr.ExpandAll();
                                        }
                                        nodoDett = nodoUnioneCapr.Nodes.Add("stampe, prescr. e note", "stampe, prescr. e note");
                                        nodoDett.Tag = "note_unione-" + unCapr.numero.ToString() + "-" + unCapr.numero.ToString();
                                        nodoDett.SelectedImageIndex = 4;
                                        nodoDett.ImageIndex = 4;
                                        if (unCapr.appunti.Trim() != "")
                                        {
                                            nodoDett.ImageIndex = 2;
                                        }
                                        if (unCapr.fuoco_show > 0)
                                        {
                                            nodoDett = nodoUnioneCapr.Nodes.Add("param.verifica fuoco");
                                            nodoDett.Tag = "fuoco_unione-" + unCapr.numero.ToString() + "-" + unCapr.numero.ToString();
                                            nodoDett.SelectedImageIndex = 17;
                                            nodoDett.ImageIndex = 17;
                                        }
                                        nodoGruppo = nodoUnioneCapr.Nodes.Add("connettori/piastre/ancor.", "connettori/piastre/ancor.");
                                        nodoGruppo.Tag = "cpa-0-" + unCapr.numero.ToString();
                                        // Truss-union connectors get the same in-place defaults
                                        // for nome and descrizione as elsewhere, and only those
                                        // with tv exactly 1 are shown.
                                        if (unCapr.bulloni.Count > 0)
                                        {
                                            foreach (clConnettore connCapr in unCapr.bulloni)
                                            {
                                                if (connCapr.nome == null)
                                                {
                                                    connCapr.nome = "connettore";
                                                }
                                                if (connCapr.nome == "")
                                                {
                                                    connCapr.nome = "connettore";
                                                }
                                                if (connCapr.descrizione == null)
                                                {
                                                    connCapr.descrizione = connCapr.designazione.Replace(Progetto.settings.dxf_symbol_fi, "d");
                                                }
                                                if (connCapr.tv == 1)
                                                {
                                                    testo = connCapr.nome + " (" + connCapr.descrizione + ")";
                                                    nodoDett = nodoGruppo.Nodes.Add("connettore-" + connCapr.numero.ToString() + "-" + unCapr.numero.ToString(), testo);
                                                    nodoDett.Tag = "connettore-" + connCapr.numero.ToString() + "-" + unCapr.numero.ToString();
                                                    nodoDett.ToolTipText = "Dati connettore, foratura, distanze ...";
                                                    nodoDett.ImageIndex = 7;
                                                }
                                            }
                                        }
                                        // Plate blocks here are not tested for null and need tv
                                        // exactly 1. The anchorage test sits inside that check, so
                                        // an anchorage is listed only when its block is listed
                                        // too.
                                        foreach (clBloccoPiastre bloccoCapr in unCapr.blocchiPiastre)
                                        {
                                            if (bloccoCapr.tv == 1)
                                            {
                                                testo = bloccoCapr.nome;
                                                if (bloccoCapr.descrizione != "" && bloccoCapr != null)
                                                {
                                                    testo = bloccoCapr.descrizione;
                                                }
                                                if (testo == "")
                                                {
                                                    testo = "blocco piastre";
                                                }
                                                nodoFiglio = nodoGruppo.Nodes.Add(bloccoCapr.nome, testo);
                                                nodoFiglio.Tag = "bloccopiastre-" + bloccoCapr.numero.ToString() + "-" + unCapr.numero.ToString();
                                                nodoFiglio.ToolTipText = bloccoCapr.descrizione;
                                                nodoFiglio.ImageIndex = 21;
                                                idx = 0;
                                                while (idx < bloccoCapr.piastre.Count)
                                                {
                                                    idxForo = 0;
                                                    while (idxForo < bloccoCapr.piastre[idx].Forature.Count)
                                                    {
                                                        testo = "connettore e foratura " + bloccoCapr.piastre[idx].descrizione;
                                                        if (bloccoCapr.piastre[idx].descrizione == "")
                                                        {
                                                            testo = testo + "piastra " + bloccoCapr.piastre[idx].numero.ToString();
                                                        }
                                                        idxForo++;
                                                    }
                                                    idx++;
                                                }
                                                if (bloccoCapr.Ancoraggio.esiste == 1)
                                                {
                                                    testo = bloccoCapr.Ancoraggio.nome;
                                                    if (bloccoCapr.Ancoraggio.descrizione != "")
                                                    {
                                                        testo = testo + " (" + bloccoCapr.Ancoraggio.descrizione + ")";
                                                    }
                                                    if (bloccoCapr.Ancoraggio.descrizione != "")
                                                    {
                                                        testo = bloccoCapr.Ancoraggio.descrizione;
                                                    }
                                                    nodoFiglio = nodoGruppo.Nodes.Add(bloccoCapr.Ancoraggio.nome, testo);
                                                    nodoFiglio.Tag = "bloccoancoraggio-" + bloccoCapr.numero.ToString() + "-" + bloccoCapr.Ancoraggio.numero.ToString();
                                                    nodoFiglio.ToolTipText = bloccoCapr.Ancoraggio.descrizione;
                                                }
                                            }
                                        }
                                        // Free anchorages again put the fixed value 1000 in the
                                        // block slot of their tag and show only their description
                                        // as the label.
                                        foreach (clBloccoAncoraggio ancCapr in unCapr.BlocchiAncoraggio)
                                        {
                                            testo = ancCapr.nome;
                                            if (ancCapr.descrizione != "")
                                            {
                                                testo = testo + " (" + ancCapr.descrizione + ")";
                                            }
                                            nodoFiglio = nodoGruppo.Nodes.Add(testo, ancCapr.descrizione);
                                            nodoFiglio.Tag = "bloccoancoraggio-1000-" + ancCapr.numero.ToString();
                                            nodoFiglio.ToolTipText = ancCapr.descrizione;
                                        }
                                        nodoGruppo.ExpandAll();
                                        if (UnioneGlob != null && unCapr.numero == UnioneGlob.numero)
                                        {
                                            nodoGruppo.ExpandAll();
                                        }
                                        foreach (clTrave traveUnCapr in unCapr.travi)
                                        {
                                            if (traveUnCapr.tv == 1)
                                            {
                                                testo = traveUnCapr.nome;
                                                if (traveUnCapr.descrizione != "")
                                                {
                                                    testo = testo + " (" + traveUnCapr.descrizione + ")";
                                                }
                                                nodoAsta = nodoUnioneCapr.Nodes.Add("trave-" + traveUnCapr.numero.ToString() + "-" + unCapr.numero.ToString(), testo);
                                                nodoAsta.Tag = "trave-" + traveUnCapr.numero.ToString() + "-" + unCapr.numero.ToString();
                                                nodoAsta.ImageIndex = 15;
                                                // In a truss union a steel beam (tipo_materiale 1
                                                // with asta_acciaio_data) takes image 20 rather than
                                                // 16, and no other image is used for esiste 0.
                                                if (traveUnCapr.tipo_materiale == 1 && traveUnCapr.asta_acciaio_data != null)
                                                {
                                                    nodoAsta.ImageIndex = 20;
                                                }
                                                if (traveUnCapr.carico_solaio_opt >= 0)
                                                {
                                                    testo = "dati verifica trave solaio";
                                                    nodoDett = nodoAsta.Nodes.Add("carsoltrave-" + traveUnCapr.numero.ToString() + "-" + unCapr.numero.ToString(), testo);
                                                    nodoDett.Tag = "carsoltrave-" + traveUnCapr.numero.ToString() + "-" + unCapr.numero.ToString();
                                                    nodoDett.ImageIndex = 19;
                                                }
                                                // The fire tests here look at the beam's
                                                // capriata_numero. Fire loads need carichi_show 1,
                                                // union fuoco_show 1 and a capriata_numero of 0 or
                                                // below. Fire data appears for a floor beam or for
                                                // any beam with capriata_numero above 0. A beam with
                                                // capriata_numero 3 and carico_solaio_opt -1
                                                // therefore gets only the fire-data node.
                                                if (traveUnCapr.carichi_show == 1 && unCapr.fuoco_show == 1 && traveUnCapr.capriata_numero <= 0)
                                                {
                                                    testo = "soll.verifica. fuoco ";
                                                    nodoAsta = nodoAsta.Nodes.Add(testo);
                                                    nodoAsta.Tag = "carichitraveF-" + traveUnCapr.numero.ToString() + "-" + unCapr.numero.ToString();
                                                    nodoAsta.ImageIndex = 17;
                                                }
                                                if (traveUnCapr.carico_solaio_opt >= 0 || traveUnCapr.capriata_numero > 0)
                                                {
                                                    testo = "dati verifica fuoco ";
                                                    nodoAsta = nodoAsta.Nodes.Add(testo);
                                                    nodoAsta.Tag = "traveDataFuoco-" + traveUnCapr.numero.ToString() + "-" + unCapr.numero.ToString();
                                                    nodoAsta.ImageIndex = 17;
                                                }
                                            }
                                        }
                                        // Concrete and steel bars of the truss union are listed
                                        // when tv is not 0; generic bars are not listed here.
                                        foreach (clAstaCA astaCACapr in unCapr.asteCA)
                                        {
                                            if (astaCACapr.tv != 0)
                                            {
                                                testo = astaCACapr.nome;
                                                if (astaCACapr.descrizione != "")
                                                {
                                                    testo = testo + " (" + astaCACapr.descrizione + ")";
                                                }
                                                nodoAsta = nodoUnioneCapr.Nodes.Add("astaCA-" + astaCACapr.numero.ToString() + "-" + unCapr.numero.ToString(), testo);
                                                nodoAsta.Tag = "astaCA-" + astaCACapr.numero.ToString() + "-" + unCapr.numero.ToString();
                                            }
                                        }
                                        foreach (clAstaAcciaio astaAccCapr in unCapr.aste_acciaio)
                                        {
                                            if (astaAccCapr.tv != 0)
                                            {
                                                testo = astaAccCapr.nome;
                                                if (astaAccCapr.descrizione != "")
                                                {
                                                    testo = testo + " (" + astaAccCapr.descrizione + ")";
                                                }
                                                nodoAsta = nodoUnioneCapr.Nodes.Add("astaCA-" + astaAccCapr.numero.ToString() + "-" + unCapr.numero.ToString(), testo);
                                                nodoAsta.Tag = "astaAcciaio-" + astaAccCapr.numero.ToString() + "-" + unCapr.numero.ToString();
                                                nodoAsta.ImageIndex = 16;
                                            }
                                        }
                                        // The load entries take the same two forms as for ordinary
                                        // unions, with image 19 on the 'Carichi' group.
                                        if (unCapr.carichi_tipo == 0 && unCapr.carichi_nodo_show == 1)
                                        {
                                            testo = "carichi al nodo";
                                            if (unCapr.carichi_tipo == 0)
                                            {
                                                testo = "carichi di progetto nodo";
                                            }
                                            nodoGruppo = nodoUnioneCapr.Nodes.Add(testo, testo);
                                            nodoGruppo.Tag = "carichiunione-" + unCapr.numero.ToString() + "-0";
                                            nodoGruppo.ImageIndex = 1;
                                        }
                                        else
                                        {
                                            nodoGruppo = nodoUnioneCapr.Nodes.Add("Carichi", "Carichi");
                                            nodoGruppo.Tag = "carichi-" + unCapr.numero.ToString() + "-0";
                                            nodoGruppo.ImageIndex = 19;
                                            foreach (clTrave traveCarCapr in unCapr.travi)
                                            {
                                                if (traveCarCapr.carichi_show == 1)
                                                {
                                                    testo = "carichi " + traveCarCapr.nome;
                                                    if (traveCarCapr.descrizione != "")
                                                    {
                                                        testo = testo + " (" + traveCarCapr.descrizione + ")";
                                                    }
                                                    nodoAsta = nodoGruppo.Nodes.Add(testo);
                                                    nodoAsta.Tag = "carichitrave-" + traveCarCapr.numero.ToString() + "-" + unCapr.numero.ToString();
                                                    nodoAsta.ImageIndex = 1;
                                                }
                                            }
                                        }
                                        // Each truss union is collapsed, and only the one matching
                                        // UnioneGlob is reopened.
                                        nodoUnioneCapr.Collapse();
                                        if (UnioneGlob != null && unCapr.numero == UnioneGlob.numero)
                                        {
                                            nodoUnioneCapr.ExpandAll();
                                        }
                                    }
                                }
                                // The truss node opens when it matches Capriata_glob or when the
                                // selected union belongs to it through capriata_num. The whole
                                // CAPRIATE section opens only for the selected truss. UnioneGlob
                                // with capriata_num 3 thus opens truss 3 even when Capriata_glob
                                // is null.
                                if (Capriata_glob != null && capriata.numero == Capriata_glob.numero)
                                {
                                    nodoVoce.Expand();
                                }
                                if (Capriata_glob != null && capriata.numero == Capriata_glob.numero)
                                {
                                    nodoSezione.Expand();
                                }
                                if (UnioneGlob != null && capriata.numero == UnioneGlob.capriata_num)
                                {
                                    nodoVoce.Expand();
                                }
                                // Three action entries close each truss: display options, VERIFICA
                                // with image 21 and report printing with image 12. The last two
                                // share the key 'verifica-0-<n>' and differ only by tag.
                                nodoFiglio = nodoVoce.Nodes.Add("visualizza-0-" + capriata.numero.ToString(), "opzioni visualizzazione");
                                nodoFiglio.Tag = "capriata_opzioni_visualizzazione-" + capriata.numero.ToString() + "-" + capriata.numero.ToString();
                                nodoFiglio.ToolTipText = "opzioni visualizzazione";
                                nodoFiglio = nodoVoce.Nodes.Add("verifica-0-" + capriata.numero.ToString(), "VERIFICA");
                                nodoFiglio.Tag = "capriata_verifica-" + capriata.numero.ToString() + "-" + capriata.numero.ToString();
                                nodoFiglio.ToolTipText = "verifica la capriata";
                                nodoFiglio.ImageIndex = 21;
                                nodoFiglio = nodoVoce.Nodes.Add("verifica-0-" + capriata.numero.ToString(), "Stampa RELAZIONE");
                                nodoFiglio.Tag = "capriata_stamparelazione-" + capriata.numero.ToString() + "-" + capriata.numero.ToString();
                                nodoFiglio.ToolTipText = "stampa relazione di calcolo";
                                nodoFiglio.ImageIndex = 12;
                            }
                        }
                    }
                    // nodoSezione here is the last section root assigned: CAPRIATE when trusses
                    // exist, otherwise UNIONI. In 'asta' mode it stays closed, while the
                    // timber-member groups below are expanded.
                    if (mode != "asta")
                    {
                        nodoSezione.Expand();
                    }
                    // The timber-member section lists beams and pillars from aste_legno. With up
                    // to 50 members each one gets an entry. With 51 or more, each list gets a
                    // single search entry instead, and the group's tag changes from
                    // 'VerificaAsteLegno' to 'traviU' or 'pilastriU'.
                    if (aste_legno.Count > 0)
                    {
                        nodoSezione = TV1.Nodes.Add("Verifica aste in legno", "verifica aste in legno");
                        nodoSezione.ImageIndex = 15;
                        nodoSezione.SelectedImageIndex = 15;
                        // The two fixed entries at the top carry tags with a dotted 'Progetto.'
                        // prefix and no number, unlike the hyphen-and-number tags used by the
                        // members below.
                        nodoGruppo = nodoSezione.Nodes.Add("Parametri di calcolo", "Parametri di calcolo");
                        nodoGruppo.Tag = "Progetto.ParCalcoloAste";
                        nodoGruppo = nodoSezione.Nodes.Add("Verifica tutte le aste", "Verifica tutte le aste");
                        nodoGruppo.Tag = "Progetto.VerificaTutteAste";
                        testo = "Travi";
                        nodoGruppo = nodoSezione.Nodes.Add("Travi", "Travi");
                        nodoGruppo.Tag = "VerificaAsteLegno";
                        nodoGruppo.ImageIndex = 15;
                        if (aste_legno.Count < 51)
                        {
                            foreach (clTrave traveU in aste_legno)
                            {
                                // Any member whose tipo is not 1 appears as a beam, and any whose
                                // tipo is not 0 appears as a pillar. Tipo 0 is therefore a beam
                                // only, tipo 1 a pillar only, and any other value, such as 2,
                                // appears in both lists.
                                if (traveU.tipo != 1)
                                {
                                    // The default label is 'trave <n>' with the description
                                    // appended in brackets. Members carrying one of two import
                                    // tags get a label built instead from their 2D number and
                                    // storey, or from their 3D end-node numbers. For the end-node
                                    // form, nodo3D_in and nodo3D_fin must be non-null, and member
                                    // 8 from node 3 to node 5 shows 'trave 3D 8 (nodi 3-5)'.
                                    testo = "trave " + traveU.numero.ToString();
                                    if (traveU.descrizione != "" && traveU.descrizione != null)
                                    {
                                        testo = testo + "(" + traveU.descrizione + ")";
                                    }
                                    if (traveU.tag == "imported_JASP")
                                    {
                                        testo = "trave " + traveU.CDS_asta2D_num + " piano " + traveU.piano.ToString() + " (n.3D " + traveU.numero.ToString() + ")";
                                    }
                                    if (traveU.tag == "imported_SISMICAD")
                                    {
                                        testo = "trave 3D " + traveU.numero.ToString() + " (nodi " + traveU.nodo3D_in.numero.ToString() + "-" + traveU.nodo3D_fin.numero.ToString() + ")";
                                    }
                                    nodoFiglio = nodoGruppo.Nodes.Add(testo, testo);
                                    // Beam tags end in '-0' and pillar tags in '-1', so member 8
                                    // gives 'astaU-8-0' in one list and 'astaU-8-1' in the other.
                                    // The add entries follow the same pattern: 'addastaU-0-0' and
                                    // 'addastaU-1-1'.
                                    nodoFiglio.Tag = "astaU-" + traveU.numero.ToString() + "-0";
                                    nodoFiglio.ToolTipText = testo;
                                    if (nodoGruppo.Nodes.Count > 50)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The search entry carries the same tag, 'searchastaU-0-0', in both
                            // lists. Only the group's tag ('traviU' or 'pilastriU') tells the beam
                            // search from the pillar search.
                            testo = "cerca trave legno....";
                            nodoFiglio = nodoGruppo.Nodes.Add(testo, testo);
                            nodoFiglio.Tag = "searchastaU-0-0";
                            nodoFiglio.ToolTipText = testo;
                            nodoGruppo.Tag = "traviU";
                        }
                        // The add entry is appended after the listing and after the search entry
                        // alike, so it is always the last child of the group.
                        testo = "... aggiungi verifica trave in legno";
                        nodoFiglio = nodoGruppo.Nodes.Add(testo, testo);
                        nodoFiglio.Tag = "addastaU-0-0";
                        nodoFiglio.ToolTipText = testo;
                        // In 'asta' mode the beam group, the pillar group and this section root
                        // are expanded. In every other mode the whole section stays closed.
                        if (mode == "asta")
                        {
                            nodoGruppo.Expand();
                        }
                        testo = "Pilastri";
                        nodoGruppo = nodoSezione.Nodes.Add("Pilastri", "Pilastri");
                        nodoGruppo.Tag = "VerificaAsteLegno";
                        nodoGruppo.ImageIndex = 14;
                        if (aste_legno.Count < 51)
                        {
                            foreach (clTrave pilastroU in aste_legno)
                            {
                                if (pilastroU.tipo != 0)
                                {
                                    // Pillar labels follow the beam rules with 'pilastro' in place
                                    // of 'trave', including the two import-tag forms. For the
                                    // end-node form, nodo3D_in and nodo3D_fin must again be
                                    // non-null.
                                    testo = "pilastro " + pilastroU.numero.ToString();
                                    if (pilastroU.descrizione != "")
                                    {
                                        testo = testo + "(" + pilastroU.descrizione + ")";
                                    }
                                    if (pilastroU.tag == "imported_JASP")
                                    {
                                        testo = "pilastro " + pilastroU.CDS_asta2D_num + " piano " + pilastroU.piano.ToString() + " (n.3D " + pilastroU.numero.ToString() + ")";
                                    }
                                    if (pilastroU.tag == "imported_SISMICAD")
                                    {
                                        testo = "pilastro 3D " + pilastroU.numero.ToString() + " (nodi " + pilastroU.nodo3D_in.numero.ToString() + "-" + pilastroU.nodo3D_fin.numero.ToString() + ")";
                                    }
                                    nodoFiglio = nodoGruppo.Nodes.Add(testo, testo);
                                    nodoFiglio.Tag = "astaU-" + pilastroU.numero.ToString() + "-1";
                                    nodoFiglio.ToolTipText = testo;
                                }
                            }
                        }
                        else
                        {
                            testo = "cerca colonna legno....";
                            nodoFiglio = nodoGruppo.Nodes.Add(testo, testo);
                            nodoFiglio.Tag = "searchastaU-0-0";
                            nodoFiglio.ToolTipText = testo;
                            nodoGruppo.Tag = "pilastriU";
                        }
                        testo = "... aggiungi verifica pilastro in legno";
                        nodoFiglio = nodoGruppo.Nodes.Add(testo, testo);
                        nodoFiglio.Tag = "addastaU-1-1";
                        nodoFiglio.ToolTipText = testo;
                        if (mode == "asta")
                        {
                            nodoGruppo.Expand();
                        }
                        if (mode == "asta")
                        {
                            nodoSezione.Expand();
                        }
                    }
                    testo = "";
                }
            }
            if (mode == "blocchi")
            {
                // In 'blocchi' mode the CAD blocks are listed, each keyed by blkname2D and tagged
                // 'bloccoCAD-' plus that name, with its number and description in the tooltip.
                // After the list, compila_msTV runs a second time with 'blocchiCAD', following the
                // first call made with the mode itself.
                nodoFiglio = TV1.Nodes.Add("BLOCCHI CAD", "BLOCCHI CAD");
                nodoFiglio.Tag = "blocchi-0";
                foreach (clBlocco bloccoCad in Blocchi)
                {
                    nodoGruppo = nodoFiglio.Nodes.Add(bloccoCad.blkname2D, bloccoCad.nome);
                    nodoGruppo.Tag = "bloccoCAD-" + bloccoCad.blkname2D;
                    nodoGruppo.ToolTipText = "blocco n. " + bloccoCad.numero.ToString() + "  : " + bloccoCad.descrizione;
                }
                nodoFiglio.ExpandAll();
                ((System.Windows.Forms.Control)PG1).Tag = "blocchi";
                compila_msTV("blocchiCAD", 0);
            }
            if (mode == "saldatura")
            {
                // The weld view shows the single weld held in SaldaturaGlob, which must be
                // non-null in this mode. Its tags carry a part name in the third slot instead of a
                // number, so weld 2 gives 'saldatura-2-cordoni' for its bead list.
                nodoSezione = TV1.Nodes.Add("saldature " + SaldaturaGlob.numero.ToString(), "saldatura " + SaldaturaGlob.numero.ToString());
                nodoVoce = nodoSezione.Nodes.Add("saldatura " + SaldaturaGlob.numero.ToString(), SaldaturaGlob.descrizione);
                nodoVoce.Tag = "saldatura-" + SaldaturaGlob.numero.ToString() + "-saldatura";
                nodoFiglio = nodoVoce.Nodes.Add("dati saldatura", "dati saldatura");
                nodoFiglio.Tag = "saldatura-" + SaldaturaGlob.numero.ToString() + "-dati_generali";
                nodoFiglio = nodoVoce.Nodes.Add("cordoni", "cordoni");
                nodoFiglio.Tag = "saldatura-" + SaldaturaGlob.numero.ToString() + "-cordoni";
                nodoFiglio = nodoVoce.Nodes.Add("carichi", "carichi");
                nodoFiglio.Tag = "saldatura-" + SaldaturaGlob.numero.ToString() + "-carichi";
                nodoVoce.ExpandAll();
            }
            if (mode == "archivio_angolari")
            {
                // compila_msTV runs again here with the same mode it received before the clear.
                compila_msTV(mode, 0);
                // When the angle-bracket archive cannot be opened, the method returns 0 at once.
                // The cleared tree is left empty and the final TV1.Visible assignment is skipped.
                xmlAngolari = func_xml_archivioangolari_apri();
                if (xmlAngolari == null)
                {
                    return 0;
                }
                nodoVoce = TV1.Nodes.Add("Archivio ANGOLARI", "Archivio angolari");
                nodoVoce.Tag = "archivioangolari-0";
                nodoFiglio = nodoVoce.Nodes.Add("angolari commercio", "angolari commercio");
                nodoFiglio.Tag = "archivio_angolari-0";
                nodoFiglio.ToolTipText = "angolari in commercio come da schede tecniche produttori";
                // Each 'angolare' child element becomes one entry, and its name, producer and id
                // attributes each default to an empty string when absent. Items whose id is 'std'
                // are left out. The key is the name, the label adds the producer in brackets, and
                // the tag joins 'archivio_angolare' and the id with a vertical bar, so id 'A12'
                // gives 'archivio_angolare|A12'.
                foreach (System.Xml.XmlNode xmlAng in xmlAngolari.SelectNodes("angolare"))
                {
                    angNome = "";
                    angProduttore = "";
                    angId = "";
                    if (xmlAng.Attributes.GetNamedItem("name") != null)
                    {
                        angNome = xmlAng.Attributes.GetNamedItem("name").Value;
                    }
                    if (xmlAng.Attributes.GetNamedItem("produttore") != null)
                    {
                        angProduttore = xmlAng.Attributes.GetNamedItem("produttore").Value;
                    }
                    if (xmlAng.Attributes.GetNamedItem("id") != null)
                    {
                        angId = xmlAng.Attributes.GetNamedItem("id").Value;
                    }
                    if (angId != "std")
                    {
                        testo = angNome;
                        angTesto = testo;
                        if (angProduttore != "")
                        {
                            angTesto = angTesto + " (" + angProduttore + ")";
                        }
                        nodoGruppo = nodoFiglio.Nodes.Add(testo, angTesto);
                        nodoGruppo.Tag = "archivio_angolare|" + angId;
                        nodoGruppo.ToolTipText = "angolare " + testo;
                    }
                }
                testo = "aggiungi nuovo ...";
                // 'aggiungi nuovo ...' becomes the last child of the commercial list, tagged
                // 'archivio_angolare|addnew'.
                nodoFiglio = nodoFiglio.Nodes.Add(testo, testo);
                nodoFiglio.Tag = "archivio_angolare|addnew";
                nodoFiglio.ToolTipText = "aggiungi nuovo ";
                nodoFiglio.ExpandAll();
                nodoVoce.ExpandAll();
            }
            if (mode.StartsWith("archivio_componenti_"))
            {
                // The archive type is whatever follows 'archivio_componenti_' in the mode, in
                // upper case, so mode 'archivio_componenti_viti' opens archive 'VITI'. A null
                // result returns 0 and leaves the tree empty.
                tipoArchivio = mode.Replace("archivio_componenti_", "").ToUpper();
                xmlComponenti = func_xml_archivio_componenti_apri(tipoArchivio);
                if (xmlComponenti == null)
                {
                    return 0;
                }
                nodoVoce = TV1.Nodes.Add("Archivio " + tipoArchivio, "Archivio " + tipoArchivio);
                // The upper-case type is built into labels and tags. For 'VITI' the root is
                // 'Archivio VITI' tagged 'archivioVITI-0', and its items are tagged
                // 'archivio_componenti_VITI|<id>'.
                nodoVoce.Tag = "archivio" + tipoArchivio + "-0";
                nodoFiglio = nodoVoce.Nodes.Add("archivio " + tipoArchivio, "archivio " + tipoArchivio);
                nodoFiglio.Tag = "archivio_" + tipoArchivio + "-0";
                nodoFiglio.ToolTipText = "archivio " + tipoArchivio;
                // The XPath '*[@tv='1']' keeps only child elements whose tv attribute is the
                // string 1. The description is read from a 'descrizione' element under each item's
                // first child. An item with no child nodes makes FirstChild null, the exception is
                // swallowed, and the description stays empty.
                foreach (System.Xml.XmlNode xmlComp in xmlComponenti.SelectNodes("*[@tv='1']"))
                {
                    compNome = "";
                    compDescr = "";
                    compId = "";
                    compProduttore = "";
                    if (xmlComp.Attributes.GetNamedItem("name") != null)
                    {
                        compNome = xmlComp.Attributes.GetNamedItem("name").Value;
                    }
                    if (xmlComp.Attributes.GetNamedItem("produttore") != null)
                    {
                        compProduttore = xmlComp.Attributes.GetNamedItem("produttore").Value;
                    }
                    if (xmlComp.Attributes.GetNamedItem("id") != null)
                    {
                        compId = xmlComp.Attributes.GetNamedItem("id").Value;
                    }
                    try
                    {
                        if (xmlComp.FirstChild.SelectSingleNode("descrizione") != null)
                        {
                            compDescr = xmlComp.FirstChild.SelectSingleNode("descrizione").InnerText;
                        }
                    }
                    catch
                    {
                    }
                    // As with angle brackets, items with id 'std' are hidden. The tooltip is the
                    // description, a slash and the name, so an item named 'V1' with no description
                    // found shows ' / V1'.
                    if (compId != "std")
                    {
                        testo = compNome;
                        compTesto = testo;
                        if (compProduttore != "")
                        {
                            compTesto = compTesto + " (" + compProduttore + ")";
                        }
                        nodoGruppo = nodoFiglio.Nodes.Add(testo, compTesto);
                        nodoGruppo.Tag = "archivio_componenti_" + tipoArchivio + "|" + compId;
                        nodoGruppo.ToolTipText = compDescr + " / " + testo;
                    }
                }
                testo = "aggiungi nuovo ...";
                nodoFiglio = nodoFiglio.Nodes.Add(testo, testo);
                // The add entry closes the list with the tag 'archivio_componenti_<TYPE>|addnew'.
                // Every node in the tree is then expanded.
                nodoFiglio.Tag = "archivio_componenti_" + tipoArchivio + "|addnew";
                nodoFiglio.ToolTipText = "aggiungi nuovo ";
                nodoFiglio.ExpandAll();
                nodoVoce.ExpandAll();
                TV1.ExpandAll();
            }
            if (mode == "archivio_profili")
            {
                // The steel-profile archive is opened under the name 'profili_acciaio'. A null
                // result returns 0 before any node is added.
                compila_msTV(mode, 0);
                xmlProfili = func_xml_archivio_componenti_apri("profili_acciaio");
                if (xmlProfili == null)
                {
                    return 0;
                }
                nodoVoce = TV1.Nodes.Add("archivio_profili", "Arch. PROFILI ACCIAIO");
                nodoVoce.Tag = "archivio_profili-0";
                idxTipo = -1;
                idxSez = 0;
                // Each PROFILO element needs a tipo attribute and is shown unless its list
                // attribute is exactly '0'. idxTipo counts every PROFILO, hidden or shown, so
                // group keys are positions in the whole file: with the second element hidden, the
                // shown groups are keyed '0' and '2'. The group label is the descrizione attribute
                // when present, otherwise tipo.
                foreach (System.Xml.XmlNode xmlTipo in xmlProfili.SelectNodes("PROFILO"))
                {
                    sezId = "";
                    idxTipo++;
                    if (xmlTipo.Attributes.GetNamedItem("tipo") != null)
                    {
                        if (xmlTipo.Attributes.GetNamedItem("list") == null || xmlTipo.Attributes.GetNamedItem("list").Value != "0")
                        {
                            profiloTipo = xmlTipo.Attributes.GetNamedItem("tipo").Value;
                            testo = profiloTipo;
                            if (xmlTipo.Attributes.GetNamedItem("descrizione") != null)
                            {
                                testo = xmlTipo.Attributes.GetNamedItem("descrizione").Value;
                            }
                            nodoGruppo = nodoVoce.Nodes.Add(idxTipo.ToString(), testo);
                            nodoGruppo.Tag = "archivio_profili_tipo|" + profiloTipo;
                            nodoGruppo.ToolTipText = "tipo " + testo;
                            idxSez = -1;
                            // A section is listed only when it has both an id and a numero
                            // attribute. Its key is the id, its label is the 'descrizione' child
                            // element or the id when that child is missing, and the numero goes
                            // into the tooltip, as in 'profilo <label> (n. 12)'.
                            foreach (System.Xml.XmlNode xmlSez in xmlTipo.SelectNodes("sezione"))
                            {
                                idxSez++;
                                if (xmlSez.Attributes.GetNamedItem("id") != null)
                                {
                                    sezId = xmlSez.Attributes.GetNamedItem("id").Value;
                                    if (xmlSez.Attributes.GetNamedItem("numero") != null)
                                    {
                                        testo = xmlSez.Attributes.GetNamedItem("numero").Value;
                                        sezDescr = sezId;
                                        if (xmlSez.SelectSingleNode("descrizione") != null)
                                        {
                                            sezDescr = xmlSez.SelectSingleNode("descrizione").InnerText;
                                        }
                                        nodoDett = nodoGruppo.Nodes.Add(sezId, sezDescr);
                                        nodoDett.Tag = "archivio_profili|" + sezId;
                                        nodoDett.ToolTipText = "profilo " + sezDescr + " (n. " + testo + ")";
                                    }
                                }
                            }
                        }
                    }
                }
                testo = "aggiungi nuovo ...";
                nodoVoce.Expand();
                // After compila_PG1_ArchivioProfili runs with two empty strings, this mode returns
                // 0. The wall and platform-frame branches and the final TV1.Visible assignment are
                // never reached for it.
                compila_PG1_ArchivioProfili("", "");
                return 0;
            }
            // Walls in Pareti_PF are drawn for 'paretePF' and also for 'unione', where they follow
            // the union view. An empty description is replaced in the model by 'parete
            // platform-frame n.<n>'. Each wall gets seven fixed children tagged with the wall
            // number and a part name, such as 'paretePF-4-chiodatura'.
            if (mode == "paretePF" || mode == "unione")
            {
                if (Pareti_PF.Count > 0)
                {
                    nodoSezione = TV1.Nodes.Add("Pareti platform-frame", "Pareti platform-frame");
                    foreach (clParete_PlatformFrame pareteSel in Pareti_PF)
                    {
                        if (pareteSel.descrizione == "")
                        {
                            pareteSel.descrizione = "parete platform-frame n." + pareteSel.numero.ToString();
                        }
                        nodoVoce = nodoSezione.Nodes.Add("parete " + pareteSel.numero.ToString(), pareteSel.descrizione);
                        nodoVoce.Tag = "paretePF-" + pareteSel.numero.ToString();
                        nodoFiglio = nodoVoce.Nodes.Add("dati parete", "dati parete");
                        nodoFiglio.Tag = "paretePF-" + pareteSel.numero.ToString() + "-dati_parete";
                        nodoFiglio = nodoVoce.Nodes.Add("chiodatura", "chiodatura");
                        nodoFiglio.Tag = "paretePF-" + pareteSel.numero.ToString() + "-chiodatura";
                        nodoFiglio = nodoVoce.Nodes.Add("dati pannello", "pannello");
                        nodoFiglio.Tag = "paretePF-" + pareteSel.numero.ToString() + "-pannello";
                        nodoFiglio = nodoVoce.Nodes.Add("trave e montante", "trave e montante");
                        nodoFiglio.Tag = "paretePF-" + pareteSel.numero.ToString() + "-trave_montante";
                        nodoFiglio = nodoVoce.Nodes.Add("connessione holdown", "connessione holdown");
                        nodoFiglio.Tag = "paretePF-" + pareteSel.numero.ToString() + "-connessione_holdown";
                        nodoFiglio = nodoVoce.Nodes.Add("connessione tie-down", "connessione tie-down");
                        nodoFiglio.Tag = "paretePF-" + pareteSel.numero.ToString() + "-connessione_tiedown";
                        nodoFiglio = nodoVoce.Nodes.Add("carichi", "carichi");
                        nodoFiglio.Tag = "paretePF-" + pareteSel.numero.ToString() + "-carichi";
                        // Only the wall matching parete_PF_glob is opened, while the section root
                        // is always expanded.
                        if (parete_PF_glob != null && pareteSel.numero == parete_PF_glob.numero)
                        {
                            nodoVoce.Expand();
                        }
                    }
                    nodoSezione.Expand();
                }
            }
            // The structure section is built whenever either mode or Glob_mode is 'struttura_PF'.
            // With Glob_mode set it is added after whatever the mode's own branch drew. Any
            // exception inside is caught and shown in a message box, and the nodes added before it
            // stay in the tree.
            if (mode == "struttura_PF" || Glob_mode == "struttura_PF")
            {
                try
                {
                    // grassetto is set to true and never changed, so every heading guarded by it
                    // is bold.
                    grassetto = true;
                    testo = "struttura platform-frame";
                    // The root label depends on struttura_platformframe.tipo: 1 gives the
                    // log-house label, 2 the X-Lam one, and 0 or any other value keeps the
                    // platform-frame label.
                    if (struttura_platformframe.tipo == 1)
                    {
                        testo = "struttura log-house (blockbau)";
                    }
                    if (struttura_platformframe.tipo == 2)
                    {
                        testo = "struttura X-Lam";
                    }
                    nodoSezione = TV1.Nodes.Add(testo, testo);
                    // The project data node reuses the 'progetto-0' tag of the union view's first
                    // root, nested here under the structure root.
                    nodoProg = nodoSezione.Nodes.Add("dati progetto", "dati progetto");
                    nodoProg.Tag = "progetto-0";
                    nodoProg.ImageIndex = 0;
                    nodoFiglio = nodoSezione.Nodes.Add("dati di calcolo", "dati di calcolo");
                    nodoFiglio.Tag = "dati_calcolo-0";
                    if (grassetto)
                    {
                        nodoFiglio.NodeFont = new System.Drawing.Font(TV1.Font, System.Drawing.FontStyle.Bold);
                    }
                    testo = "dati generali e di calcolo";
                    nodoGruppo = nodoFiglio.Nodes.Add(testo, testo);
                    nodoGruppo.ToolTipText = testo;
                    nodoGruppo.Tag = "dati_calcolo_generali-0";
                    testo = "coeff. parziali";
                    nodoGruppo = nodoFiglio.Nodes.Add(testo, testo);
                    nodoGruppo.ToolTipText = testo;
                    nodoGruppo.Tag = "dati_calcolo_coeffparz-0";
                    // Seismic, snow and wind entries are left out for tipo 2. The other structure
                    // types get them under the calculation data, with the spectral parameters
                    // opened below the seismic entry.
                    if (struttura_platformframe.tipo != 2)
                    {
                        nodoGruppo = nodoFiglio.Nodes.Add("parametri sismici", "parametri sismici");
                        nodoGruppo.Tag = "parametri_sismici-0";
                        nodoDett = nodoGruppo.Nodes.Add("parametri spettrali", "parametri spettrali");
                        nodoDett.ToolTipText = "parametri spettrali";
                        nodoDett.Tag = "paramspettrali-0";
                        nodoGruppo.Expand();
                        nodoGruppo = nodoFiglio.Nodes.Add("carico neve", "carico neve");
                        nodoGruppo.Tag = "dati_calcolo_neve-0";
                        nodoGruppo = nodoFiglio.Nodes.Add("carico vento", "carico vento");
                        nodoGruppo.Tag = "dati_calcolo_vento-0";
                    }
                    nodoFiglio.ExpandAll();
                    // 'dati struttura' and 'param. disegno' each hold one child, 'fondazione' and
                    // 'disegno dxf', and both are expanded.
                    nodoFiglio = nodoSezione.Nodes.Add("dati struttura", "dati struttura");
                    nodoFiglio.Tag = "datistruttura-0";
                    nodoFiglio.ImageIndex = 0;
                    if (grassetto)
                    {
                        nodoFiglio.NodeFont = new System.Drawing.Font(TV1.Font, System.Drawing.FontStyle.Bold);
                    }
                    nodoGruppo = nodoFiglio.Nodes.Add("fondazione", "fondazione");
                    nodoGruppo.Tag = "fondazione-0";
                    nodoFiglio.Expand();
                    nodoFiglio = nodoSezione.Nodes.Add("param. disegno", "param. disegno");
                    nodoFiglio.Tag = "datidisegno-0";
                    nodoFiglio.ImageIndex = 0;
                    if (grassetto)
                    {
                        nodoFiglio.NodeFont = new System.Drawing.Font(TV1.Font, System.Drawing.FontStyle.Bold);
                    }
                    nodoGruppo = nodoFiglio.Nodes.Add("disegno dxf", "disegno dxf");
                    nodoGruppo.Tag = "disegnodxf-0";
                    nodoFiglio.Expand();
                    nodoFiglio = nodoSezione.Nodes.Add("archivio componenti", "archivio componenti");
                    nodoFiglio.Tag = "archivio_componenti-0";
                    if (grassetto)
                    {
                        nodoFiglio.NodeFont = new System.Drawing.Font(TV1.Font, System.Drawing.FontStyle.Bold);
                    }
                    // Only tipo 1 gets the LOG section archive. A label becomes '<description> (n.
                    // <n>)' when the description is non-empty and '<n>. ' otherwise, so section 3
                    // with no description shows '3. '. 'crea nuova sezione' is tagged with 1000 in
                    // place of a section number.
                    if (struttura_platformframe.tipo == 1)
                    {
                        nodoGruppo = nodoFiglio.Nodes.Add("archivio sezioni LOG", "archivio sezioni LOG");
                        nodoGruppo.Tag = "archivio_sezionilog-0";
                        nodoGruppo.ToolTipText = "archivio delle sezioni delle travi log";
                        foreach (clSezione sezLog in struttura_platformframe.ListCrossSections_LOG)
                        {
                            testo = sezLog.numero.ToString() + ". " + sezLog.descrizione;
                            if (testo == "")
                            {
                                testo = "sezione n. " + sezLog.numero.ToString();
                            }
                            if (sezLog.descrizione != "")
                            {
                                testo = sezLog.descrizione + " (n. " + sezLog.numero.ToString() + ")";
                            }
                            nodoDett = nodoGruppo.Nodes.Add(testo, testo);
                            nodoDett.ToolTipText = testo;
                            nodoDett.Tag = "archivio_sezionilog-" + sezLog.numero.ToString();
                        }
                        testo = "crea nuova sezione";
                        nodoDett = nodoGruppo.Nodes.Add(testo, testo);
                        nodoDett.ToolTipText = testo;
                        nodoDett.Tag = "archivio_sezionilog-1000";
                    }
                    // The hold-down archive applies to tipo 0 and 2. With an empty archive list,
                    // nodoGruppo falls back to the archive node itself, so 'rigenera default...'
                    // hangs directly under 'archivio componenti'. Entries flagged 'tie-down' in
                    // archivio_componenti_tipo are kept out of this list and shown in the tie-down
                    // part further down.
                    if (struttura_platformframe.tipo == 0 || struttura_platformframe.tipo == 2)
                    {
                        if (struttura_platformframe.Archivio_HoldDown.Count > 0)
                        {
                            nodoGruppo = nodoFiglio.Nodes.Add("archivio HOLDOWN", "archivio HOLDOWN");
                            nodoGruppo.Tag = "archivio_holdown-0";
                            nodoGruppo.ToolTipText = "archivio delle tipologie piastre per collegamenti HOLDOWN (parete-c.a.)";
                        }
                        else
                        {
                            nodoGruppo = nodoFiglio;
                        }
                        foreach (clBloccoPiastre holdown in struttura_platformframe.Archivio_HoldDown)
                        {
                            if (holdown != null && holdown.archivio_componenti_tipo != "tie-down")
                            {
                                testo = holdown.numero.ToString() + ". " + holdown.descrizione;
                                if (testo == "")
                                {
                                    testo = "holdown n. " + holdown.numero.ToString();
                                }
                                if (holdown.descrizione != "")
                                {
                                    testo = holdown.descrizione + " (n. " + holdown.numero.ToString() + ")";
                                }
                                nodoDett = nodoGruppo.Nodes.Add(testo, testo);
                                nodoDett.ToolTipText = testo;
                                nodoDett.Tag = "archivio_holdown-" + holdown.numero.ToString();
                            }
                        }
                        testo = "rigenera default...";
                        nodoDett = nodoGruppo.Nodes.Add(testo, testo);
                        // This entry's tag uses the vertical-bar form
                        // 'archivio_holdown|regendefault' instead of a hyphen and a number.
                        nodoDett.Tag = "archivio_holdown|regendefault";
                        nodoDett.ToolTipText = "rigenera l'archivio di default";
                    }
                    // Shear angle brackets use the same group-or-fallback pattern, so with an
                    // empty list 'inserisci nuovo...' sits directly under the archive node. A
                    // label is the description with the number in brackets, or 'angolare n. <n>'
                    // when the description is empty.
                    if (struttura_platformframe.Archivio_Angolari_scorrimento.Count > 0)
                    {
                        nodoGruppo = nodoFiglio.Nodes.Add("archivio ANGOLARI TAGLIO", "archivio ANGOLARI TAGLIO");
                        nodoGruppo.Tag = "archivio_angolari_scorrimento-0";
                        nodoGruppo.ToolTipText = "archivio delle tipologie di angolari per ancoraggio parete-fondazione / parete su solaio/trave legno";
                    }
                    else
                    {
                        nodoGruppo = nodoFiglio;
                    }
                    foreach (clBloccoPiastre angolare in struttura_platformframe.Archivio_Angolari_scorrimento)
                    {
                        testo = angolare.descrizione;
                        if (testo == "")
                        {
                            testo = "angolare n. " + angolare.numero.ToString();
                        }
                        if (angolare.descrizione != "")
                        {
                            testo = angolare.descrizione + " (n. " + angolare.numero.ToString() + ")";
                        }
                        nodoDett = nodoGruppo.Nodes.Add(testo, testo);
                        nodoDett.ToolTipText = testo;
                        nodoDett.Tag = "archivio_angolari_scorrimento-" + angolare.numero.ToString();
                    }
                    testo = "inserisci nuovo...";
                    nodoDett = nodoGruppo.Nodes.Add(testo, testo);
                    nodoDett.ToolTipText = testo;
                    nodoDett.Tag = "archivio_angolari_scorrimento_add_new-0";
                    if (struttura_platformframe.tipo == 2)
                    {
                        // For tipo 2, metal sill configurations come from
                        // AluStart_get_list_configurazioni called with two zero arguments. Each
                        // entry is a string array read at index 0 for key and tag suffix and at
                        // index 2 for the label, so every array needs at least three items. The
                        // group appears only when the call returns at least one configuration.
                        configAluStart = clFunctionsGen.AluStart_get_list_configurazioni(0d, 0d);
                        if (configAluStart.Count > 0)
                        {
                            nodoGruppo = nodoFiglio.Nodes.Add("archivio Cordoli Metallici", "archivio Cordoli Metallici");
                            nodoGruppo.Tag = "archivio_alustart-0";
                            nodoGruppo.ToolTipText = "archivio delle tipologie di connessioni di appoggio parete su c.a. tipo ALU START (Rothoblaas), AitTech (Soltech srl)";
                            foreach (string[] config in configAluStart)
                            {
                                testo = config[2];
                                nodoDett = nodoGruppo.Nodes.Add(config[0], testo);
                                nodoDett.ToolTipText = testo;
                                nodoDett.Tag = "archivio_alustart-" + config[0];
                            }
                        }
                    }
                    // The shear-plate archive is passed to struttura_crea_archivio_piastre_taglio
                    // with 1 when it already has entries. The count is then tested again, and the
                    // call is made with 0 if the list is now empty. The list drawn below is
                    // whatever the archive holds after these calls.
                    if (struttura_platformframe.Archivio_piastre_taglio.Count > 0)
                    {
                        clFunctionsGen.struttura_crea_archivio_piastre_taglio(struttura_platformframe, 1, "");
                    }
                    if (struttura_platformframe.Archivio_piastre_taglio.Count == 0)
                    {
                        clFunctionsGen.struttura_crea_archivio_piastre_taglio(struttura_platformframe, 0, "");
                    }
                    if (struttura_platformframe.Archivio_piastre_taglio.Count > 0)
                    {
                        nodoGruppo = nodoFiglio.Nodes.Add("archivio PIASTRE A TAGLIO", "archivio PIASTRE A TAGLIO");
                        nodoGruppo.Tag = "archivio_piastre_taglio-0";
                        nodoGruppo.ToolTipText = "archivio delle tipologie di piastre a taglio per connessione legno-legno / legno - c.a.";
                    }
                    else
                    {
                        nodoGruppo = nodoFiglio;
                    }
                    // Shear plates use the same label rule as angle brackets, so plate 5 described
                    // 'lamiera forata' shows 'lamiera forata (n. 5)', and plate 5 with no
                    // description shows 'piastra n. 5'.
                    foreach (clBloccoPiastre piastraTaglio in struttura_platformframe.Archivio_piastre_taglio)
                    {
                        testo = piastraTaglio.descrizione;
                        if (testo == "")
                        {
                            testo = "piastra n. " + piastraTaglio.numero.ToString();
                        }
                        if (piastraTaglio.descrizione != "")
                        {
                            testo = piastraTaglio.descrizione + " (n. " + piastraTaglio.numero.ToString() + ")";
                        }
                        nodoDett = nodoGruppo.Nodes.Add(testo, testo);
                        nodoDett.ToolTipText = testo;
                        nodoDett.Tag = "archivio_piastre_taglio-" + piastraTaglio.numero.ToString();
                    }
                    testo = "inserisci nuova...";
                    nodoDett = nodoGruppo.Nodes.Add(testo, testo);
                    nodoDett.ToolTipText = testo;
                    nodoDett.Tag = "archivio_piastre_taglio_add_new-0";
                    // For tipo 0 and 2, tie-down items come from two lists. Archivio_tiedown
                    // plates are tagged 'archivio_tiedown-<n>'. Hold-down blocks flagged
                    // 'tie-down' keep the 'archivio_holdown-<n>' tag of their own archive. When
                    // Archivio_tiedown is empty, both kinds go directly under the archive node.
                    if (struttura_platformframe.tipo == 0 || struttura_platformframe.tipo == 2)
                    {
                        if (struttura_platformframe.Archivio_tiedown.Count > 0)
                        {
                            nodoGruppo = nodoFiglio.Nodes.Add("archivio TIE-DOWN", "archivio TIE-DOWN");
                            nodoGruppo.Tag = "archivio_tiedown-0";
                            nodoGruppo.ToolTipText = "archivio delle tipologie piastre per collegamenti TIE-DOWN";
                        }
                        else
                        {
                            nodoGruppo = nodoFiglio;
                        }
                        foreach (clPiastra tieDown in struttura_platformframe.Archivio_tiedown)
                        {
                            testo = tieDown.descrizione;
                            if (testo == "")
                            {
                                testo = "tie-down n. " + tieDown.numero.ToString();
                            }
                            if (tieDown.descrizione != "")
                            {
                                testo = tieDown.descrizione + " (n. " + tieDown.numero.ToString() + ")";
                            }
                            nodoDett = nodoGruppo.Nodes.Add(testo, testo);
                            nodoDett.ToolTipText = testo;
                            nodoDett.Tag = "archivio_tiedown-" + tieDown.numero.ToString();
                        }
                        foreach (clBloccoPiastre holdownTie in struttura_platformframe.Archivio_HoldDown)
                        {
                            if (holdownTie != null && holdownTie.archivio_componenti_tipo == "tie-down")
                            {
                                testo = holdownTie.numero.ToString() + ". " + holdownTie.descrizione;
                                if (testo == "")
                                {
                                    testo = "tie-down n. " + holdownTie.numero.ToString();
                                }
                                if (holdownTie.descrizione != "")
                                {
                                    testo = holdownTie.descrizione + " (n. " + holdownTie.numero.ToString() + ")";
                                }
                                nodoDett = nodoGruppo.Nodes.Add(testo, testo);
                                nodoDett.ToolTipText = testo;
                                nodoDett.Tag = "archivio_holdown-" + holdownTie.numero.ToString();
                            }
                        }
                    }
                    // Connectors, anchors and sliding connectors follow the same group-or-fallback
                    // pattern and label rule, with 'conn. n.' or 'ancoraggio n.' for an empty
                    // description. None of these three lists gets an add-new entry.
                    if (struttura_platformframe.Archivio_connettori_htd.Count > 0)
                    {
                        nodoGruppo = nodoFiglio.Nodes.Add("archivio connettori", "archivio viti/chiodi");
                        nodoGruppo.Tag = "archivio_connettori_htd-0";
                        nodoGruppo.ToolTipText = "archivio connettori per collegamenti acciaio-legno HOLDOWN/TIE-DOWN";
                    }
                    else
                    {
                        nodoGruppo = nodoFiglio;
                    }
                    foreach (clConnettore connHtd in struttura_platformframe.Archivio_connettori_htd)
                    {
                        testo = connHtd.descrizione;
                        if (testo == "")
                        {
                            testo = "conn. n. " + connHtd.numero.ToString();
                        }
                        if (connHtd.descrizione != "")
                        {
                            testo = connHtd.descrizione + " (n. " + connHtd.numero.ToString() + ")";
                        }
                        nodoDett = nodoGruppo.Nodes.Add(testo, testo);
                        nodoDett.ToolTipText = testo;
                        nodoDett.Tag = "archivio_connettori_htd-" + connHtd.numero.ToString();
                    }
                    if (struttura_platformframe.Archivio_tirafondi.Count > 0)
                    {
                        nodoGruppo = nodoFiglio.Nodes.Add("archivio ancoraggi", "archivio ancoraggi");
                        nodoGruppo.Tag = "archivio_tirafondi-0";
                        nodoGruppo.ToolTipText = "archivio delle tipologie di ancoraggi per collegamenti HOLDOWN (parete-fondazione)";
                    }
                    else
                    {
                        nodoGruppo = nodoFiglio;
                    }
                    foreach (clTirafondo tirafondo in struttura_platformframe.Archivio_tirafondi)
                    {
                        testo = tirafondo.descrizione;
                        if (testo == "")
                        {
                            testo = "ancoraggio n. " + tirafondo.numero.ToString();
                        }
                        if (tirafondo.descrizione != "")
                        {
                            testo = tirafondo.descrizione + " (n. " + tirafondo.numero.ToString() + ")";
                        }
                        nodoDett = nodoGruppo.Nodes.Add(testo, testo);
                        nodoDett.ToolTipText = testo;
                        nodoDett.Tag = "archivio_tirafondi-" + tirafondo.numero.ToString();
                    }
                    if (struttura_platformframe.Archivio_connettori_scorrimento.Count > 0)
                    {
                        nodoGruppo = nodoFiglio.Nodes.Add("archivio conn. a scorrimento", "archivio conn. a scorrimento");
                        nodoGruppo.Tag = "archivio_connettori_scorrimento-0";
                        nodoGruppo.ToolTipText = "archivio connettori a scorrimento";
                    }
                    else
                    {
                        nodoGruppo = nodoFiglio;
                    }
                    foreach (clTirafondo connScorr in struttura_platformframe.Archivio_connettori_scorrimento)
                    {
                        testo = connScorr.descrizione;
                        if (connScorr.descrizione == "")
                        {
                            testo = "conn. n. " + connScorr.numero.ToString();
                        }
                        if (connScorr.descrizione != "")
                        {
                            testo = connScorr.descrizione + " (n. " + connScorr.numero.ToString() + ")";
                        }
                        nodoDett = nodoGruppo.Nodes.Add(testo, testo);
                        nodoDett.ToolTipText = testo;
                        nodoDett.Tag = "archivio_connettori_scorrimento-" + connScorr.numero.ToString();
                    }
                    // The component archive is expanded one level, which leaves its groups closed.
                    nodoFiglio.Expand();
                    nodoFiglio = nodoSezione.Nodes.Add("archivio pareti tipo", "archivio pareti tipo");
                    nodoFiglio.Tag = "archivio_pareti-0";
                    nodoFiglio.ToolTipText = "archivio delle tipologie di pareti";
                    if (grassetto)
                    {
                        nodoFiglio.NodeFont = new System.Drawing.Font(TV1.Font, System.Drawing.FontStyle.Bold);
                    }
                    // Wall-type labels are '<n>. <description>'. The type whose number equals
                    // parete_std_active_num shows image 3, and ' (default)' is added to its
                    // tooltip but not to its label.
                    foreach (clParete_PlatformFrame pareteTipo in struttura_platformframe.archivio_pareti)
                    {
                        testo = pareteTipo.numero.ToString() + ". " + pareteTipo.descrizione;
                        if (testo == "")
                        {
                            testo = "parete tipo " + pareteTipo.numero.ToString();
                        }
                        nodoGruppo = nodoFiglio.Nodes.Add(testo, testo);
                        nodoGruppo.ToolTipText = testo;
                        nodoGruppo.Tag = "parete_tipo-" + pareteTipo.numero.ToString();
                        if (pareteTipo.numero == struttura_platformframe.parete_std_active_num)
                        {
                            nodoGruppo.ImageIndex = 3;
                            nodoGruppo.ToolTipText += " (default)";
                        }
                    }
                    nodoFiglio.ExpandAll();
                    nodoFiglio = nodoSezione.Nodes.Add("archivio solai", "archivio solai");
                    nodoFiglio.Tag = "archivio_solai-0";
                    if (grassetto)
                    {
                        nodoFiglio.NodeFont = new System.Drawing.Font(TV1.Font, System.Drawing.FontStyle.Bold);
                    }
                    // For tipo 2, verifica_archivio_solai_xlam runs on the structure before its
                    // floors are listed.
                    if (struttura_platformframe.tipo == 2)
                    {
                        struttura_platformframe.verifica_archivio_solai_xlam();
                    }
                    foreach (clSolaioLegno solaioS in struttura_platformframe.SolaiLegno)
                    {
                        testo = solaioS.numero.ToString() + ". " + solaioS.descrizione;
                        if (solaioS.descrizione == "")
                        {
                            testo = "solaio " + solaioS.numero.ToString();
                        }
                        nodoGruppo = nodoFiglio.Nodes.Add(testo, testo);
                        nodoGruppo.ToolTipText = testo;
                        nodoGruppo.Tag = "archivio_solai-" + solaioS.numero.ToString();
                        nodoGruppo.ImageIndex = -1;
                        // Floor images follow the same rule as in the truss section. They are set
                        // only when opt_ver_print lies strictly between 0 and 100, with 6 for a
                        // status of 0 or more and 3 for 1 or more; otherwise they stay -1.
                        if (solaioS.trave.opt_ver_print > 0 && solaioS.trave.opt_ver_print < 100)
                        {
                            if (solaioS.status_verifica_gen >= 0d)
                            {
                                nodoGruppo.ImageIndex = 6;
                            }
                            if (solaioS.status_verifica_gen >= 1d)
                            {
                                nodoGruppo.ImageIndex = 3;
                            }
                        }
                    }
                    testo = "... crea nuovo";
                    nodoGruppo = nodoFiglio.Nodes.Add(testo, testo);
                    nodoGruppo.ToolTipText = testo;
                    nodoGruppo.Tag = "archivio_solai_add_new-0";
                    nodoGruppo.ImageIndex = -1;
                    nodoFiglio.Expand();
                    // DXF import and simplified input are offered for every type except tipo 2,
                    // unless the structure tag is 'generale'. The same test governs the editable
                    // wall list below.
                    if (struttura_platformframe.tipo != 2 || struttura_platformframe.tag == "generale")
                    {
                        nodoFiglio = nodoSezione.Nodes.Add("import da DXF", "IMPORT DA DXF");
                        nodoFiglio.Tag = "import_da_dxf-0";
                        nodoFiglio.ToolTipText = "dati per import struttura da dxf";
                        nodoFiglio.NodeFont = new System.Drawing.Font(TV1.Font, System.Drawing.FontStyle.Bold);
                        nodoFiglio = nodoSezione.Nodes.Add("input semplificato", "INPUT SEMPLIFICATO");
                        nodoFiglio.Tag = "input_semplificato-0";
                        nodoFiglio.ToolTipText = "generazione della struttura da input parametrico";
                        nodoFiglio.NodeFont = new System.Drawing.Font(TV1.Font, System.Drawing.FontStyle.Bold);
                    }
                    nodoFiglio = nodoSezione.Nodes.Add("piani", "piani");
                    nodoFiglio.Tag = "piani-0";
                    foreach (clPiano piano in struttura_platformframe.Piani)
                    {
                        // Storey heights are divided by 1000 and shown in metres using the current
                        // culture's number format, so h_fond 2850 shows 'piano 1 (2.85 m)' or
                        // '2,85 m' depending on that culture. The tooltip appends the description
                        // again after a label that may already contain it.
                        testo = "piano " + piano.numero.ToString() + " (" + (piano.h_fond / 1000d).ToString() + " m)";
                        if (piano.descrizione != null && piano.descrizione != "")
                        {
                            testo = testo + " " + piano.descrizione;
                        }
                        nodoGruppo = nodoFiglio.Nodes.Add(testo, testo);
                        nodoGruppo.ToolTipText = testo + " " + piano.descrizione;
                        nodoGruppo.Tag = "piano-" + piano.numero.ToString();
                    }
                    nodoFiglio.Expand();
                    nodoFiglio = nodoSezione.Nodes.Add("fili fissi", "fili fissi");
                    nodoFiglio.Tag = "filifissi-1";
                    if (struttura_platformframe.tipo != 2 || struttura_platformframe.tag == "generale")
                    {
                        nodoFiglio = nodoSezione.Nodes.Add("pareti", "pareti");
                        nodoFiglio.Tag = "pareti-1";
                        testo = "crea nuova parete...";
                        nodoGruppo = nodoFiglio.Nodes.Add(testo, testo);
                        nodoGruppo.ToolTipText = "aggiungi una nuova parete";
                        nodoGruppo.Tag = "addparetePF-0";
                        // The wall list is drawn only when the wall count is at most
                        // tv_pareti_max_num, or when that setting is negative, which removes the
                        // limit. With a limit of 200 and 250 walls, only 'crea nuova parete...'
                        // appears under the node.
                        if (struttura_platformframe.Pareti.Count <= Progetto.settings.tv_pareti_max_num || Progetto.settings.tv_pareti_max_num < 0)
                        {
                            foreach (clParete_PlatformFrame parete in struttura_platformframe.Pareti)
                            {
                                // Descriptions are rewritten in the model on every rebuild. Empty
                                // ones become 'parete n.<n>'. Then a wall with num_archivio_std -1
                                // has every 'parete' in its text replaced by 'trave', and any
                                // other wall has 'trave' replaced by 'parete'. Wall 6 with an
                                // empty description and num_archivio_std -1 thus ends up 'trave
                                // n.6'.
                                if (parete.descrizione == "")
                                {
                                    parete.descrizione = "parete n." + parete.numero.ToString();
                                }
                                if (parete.num_archivio_std == -1)
                                {
                                    parete.descrizione = parete.descrizione.Replace("parete", "trave");
                                }
                                else
                                {
                                    parete.descrizione = parete.descrizione.Replace("trave", "parete");
                                }
                                nodoVoce = nodoFiglio.Nodes.Add("parete " + parete.numero.ToString(), parete.descrizione);
                                nodoVoce.Tag = "paretePF-" + parete.numero.ToString();
                                // status_verifica_gen sets the image and tooltip: -1 means not run
                                // (image -1), other values below 1 mean failed (image 6), and 1 or
                                // more means passed (image 3). A status of 0.8 gives image 6 with
                                // ' : NON verifica', and 1.0 gives image 3.
                                if (parete.status_verifica_gen < 1d && parete.status_verifica_gen != -1d)
                                {
                                    nodoVoce.ImageIndex = 6;
                                    nodoVoce.ToolTipText = "parete " + parete.numero.ToString() + " : NON verifica";
                                }
                                if (parete.status_verifica_gen >= 1d)
                                {
                                    nodoVoce.ImageIndex = 3;
                                    nodoVoce.ToolTipText = "parete " + parete.numero.ToString() + " : verifica";
                                }
                                if (parete.status_verifica_gen == -1d)
                                {
                                    nodoVoce.ImageIndex = -1;
                                    nodoVoce.ToolTipText = "parete " + parete.numero.ToString() + " : verifica non eseguita";
                                }
                            }
                        }
                        nodoFiglio.Expand();
                    }
                    if (struttura_platformframe.tipo == 2 && struttura_platformframe.tag != "generale")
                    {
                        // X-Lam structures not tagged 'generale' list all their walls under
                        // 'PARETI', whose label counts them, as in 'PARETI (n.12 tot)', with no
                        // size limit and no add entry. Empty descriptions are set to 'parete X-Lam
                        // n.<n>' in the model, and status images follow the same rule as above.
                        nodoFiglio = nodoSezione.Nodes.Add("PARETI", "PARETI (n." + struttura_platformframe.Pareti.Count.ToString() + " tot)");
                        nodoFiglio.Tag = "pareti-1";
                        foreach (clParete_PlatformFrame pareteX in struttura_platformframe.Pareti)
                        {
                            if (pareteX.descrizione == "")
                            {
                                pareteX.descrizione = "parete X-Lam n." + pareteX.numero.ToString();
                            }
                            nodoVoce = nodoFiglio.Nodes.Add("parete " + pareteX.numero.ToString(), pareteX.descrizione);
                            nodoVoce.Tag = "paretePF-" + pareteX.numero.ToString();
                            if (pareteX.status_verifica_gen < 1d && pareteX.status_verifica_gen != -1d)
                            {
                                nodoVoce.ImageIndex = 6;
                                nodoVoce.ToolTipText = "parete " + pareteX.numero.ToString() + " : NON verifica";
                            }
                            if (pareteX.status_verifica_gen >= 1d)
                            {
                                nodoVoce.ImageIndex = 3;
                                nodoVoce.ToolTipText = "parete " + pareteX.numero.ToString() + " : verifica";
                            }
                            if (pareteX.status_verifica_gen == -1d)
                            {
                                nodoVoce.ImageIndex = -1;
                                nodoVoce.ToolTipText = "parete " + pareteX.numero.ToString() + " : verifica non eseguita";
                            }
                        }
                        nodoFiglio.Expand();
                    }
                    // For types other than X-Lam a pillars node is added, plus a 'pareti' node
                    // tagged 'paretiPF-1' when Pareti_PF has walls. Each Pareti_PF wall is then
                    // added to the section root itself, beside that node, with the same seven
                    // children as in the paretePF branch.
                    if (struttura_platformframe.tipo != 2)
                    {
                        nodoFiglio = nodoSezione.Nodes.Add("pilastri", "pilastri");
                        nodoFiglio.Tag = "pilastri-1";
                        if (Pareti_PF.Count > 0)
                        {
                            nodoFiglio = nodoSezione.Nodes.Add("pareti", "pareti");
                            nodoFiglio.Tag = "paretiPF-1";
                        }
                        foreach (clParete_PlatformFrame paretePF in Pareti_PF)
                        {
                            if (paretePF.descrizione == "")
                            {
                                paretePF.descrizione = "parete platform-frame n." + paretePF.numero.ToString();
                            }
                            nodoVoce = nodoSezione.Nodes.Add("parete " + paretePF.numero.ToString(), paretePF.descrizione);
                            nodoVoce.Tag = "paretePF-" + paretePF.numero.ToString();
                            nodoFiglio = nodoVoce.Nodes.Add("dati parete", "dati parete");
                            nodoFiglio.Tag = "paretePF-" + paretePF.numero.ToString() + "-dati_parete";
                            nodoFiglio = nodoVoce.Nodes.Add("chiodatura", "chiodatura");
                            nodoFiglio.Tag = "paretePF-" + paretePF.numero.ToString() + "-chiodatura";
                            nodoFiglio = nodoVoce.Nodes.Add("dati pannello", "pannello");
                            nodoFiglio.Tag = "paretePF-" + paretePF.numero.ToString() + "-pannello";
                            nodoFiglio = nodoVoce.Nodes.Add("trave e montante", "trave e montante");
                            nodoFiglio.Tag = "paretePF-" + paretePF.numero.ToString() + "-trave_montante";
                            nodoFiglio = nodoVoce.Nodes.Add("connessione holdown", "connessione holdown");
                            nodoFiglio.Tag = "paretePF-" + paretePF.numero.ToString() + "-connessione_holdown";
                            nodoFiglio = nodoVoce.Nodes.Add("connessione tie-down", "connessione tie-down");
                            nodoFiglio.Tag = "paretePF-" + paretePF.numero.ToString() + "-connessione_tiedown";
                            nodoFiglio = nodoVoce.Nodes.Add("carichi", "carichi");
                            nodoFiglio.Tag = "paretePF-" + paretePF.numero.ToString() + "-carichi";
                            if (parete_PF_glob != null && paretePF.numero == parete_PF_glob.numero)
                            {
                                nodoVoce.Expand();
                            }
                        }
                    }
                    // Only X-Lam structures get the bold VERIFICA entry, tagged
                    // 'verifica_struttura-0'.
                    if (struttura_platformframe.tipo == 2)
                    {
                        nodoFiglio = nodoSezione.Nodes.Add("VERIFICA", "VERIFICA");
                        nodoFiglio.Tag = "verifica_struttura-0";
                        nodoFiglio.ToolTipText = "effettua la verifica di tutte le pareti";
                        nodoFiglio.NodeFont = new System.Drawing.Font(TV1.Font, System.Drawing.FontStyle.Bold);
                    }
                    // The structure root is expanded as the last step inside the try block, so an
                    // exception thrown earlier leaves it closed.
                    nodoSezione.Expand();
                }
                catch (System.Exception errCarico)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare i dati nel form:\n" + errCarico.Message, "form dati", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                }
            }
            // Every path that reaches this line makes TV1 visible; the early returns above skip
            // this assignment.
            TV1.Visible = true;
            return 0;
        }
    }
}
