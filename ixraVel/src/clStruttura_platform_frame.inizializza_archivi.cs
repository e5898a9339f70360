/*
 * Builds the default state of a timber wall structure. inizializza first makes sure the XML tree
 * has its section nodes. It then builds the standard wall with one opening, the floor archive, the
 * connector, anchor, hold-down, angle and tie-down archives, and the calculation parameters,
 * branching on tipo (1 platform frame, 2 CLT, 0 the frame case named in the shear plate step).
 * Order matters: the anchor archive must be filled before the hold-down and angle builders run,
 * because later steps index Archivio_tirafondi[2] and [5] and Archivio_HoldDown[0].
 * inizializza_per_capriate sets up a single roof floor and wind conditions for trusses.
 * archivio_solai_check tops the floor list up to a minimum count.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;

namespace ixraVel
{
    public partial class clStruttura_platform_frame
    {
        /// <summary>
        /// Resets the structure to defaults; the ref project receives the snow-derived roof load,
        /// the code (Norma), the wind load settings and, for tipo 1, the q values. Field state is
        /// shared with the archive builders below, so the step order inside matters.
        /// </summary>
        public void inizializza(ref clProgetto progetto)
        {
            // The document starts fresh but is replaced by xRoot's owner when a root already
            // exists. New section nodes must come from the same document as xRoot, because
            // appending a node created by another XmlDocument throws.
            XmlDoc = new XmlDocument();
            if (xRoot != null)
            {
                XmlDoc = xRoot.OwnerDocument;
            }
            // xInput and xParametro are reused as cursors while building the INPUT_SEMPLIFICATO
            // subtree.
            XmlNode xInput, xParametro;
            try
            {
                // se l'XMLnode root non esiste lo creo
                if ( xRoot== null)
                {
                        // With no root, a new ROOT element becomes the document element of the
                        // fresh XmlDoc, and every section below is created under it.
                        xRoot = XmlDoc.CreateElement("ROOT");
                        XmlDoc.AppendChild(xRoot);
                }
                // se l'XMLnode dati_input non esiste lo creo
                xDatiInput = xRoot.SelectSingleNode("INPUT");
                // SelectSingleNode with a bare name matches only a direct child of ROOT. Each
                // section is created and appended only when missing, so calling inizializza again
                // on a loaded tree adds no duplicate sections.
                if (xDatiInput == null)
                {
                    xDatiInput = xRoot.OwnerDocument.CreateElement("INPUT");
                    xRoot.AppendChild(xDatiInput);
                }
                // se l'XMLnode VERIFICHE non esiste lo creo
                xVerifiche = xRoot.SelectSingleNode("VERIFICHE");
                if (xVerifiche == null)
                {
                    xVerifiche = xRoot.OwnerDocument.CreateElement("VERIFICHE");
                    xRoot.AppendChild(xVerifiche);
                }
                xMessaggi = xRoot.SelectSingleNode("MESSAGGI");
                if (xMessaggi == null)
                {
                    xMessaggi = xRoot.OwnerDocument.CreateElement("MESSAGGI");
                    xRoot.AppendChild(xMessaggi);
                }
                xStampa = xRoot.SelectSingleNode("STAMPA");
                if (xStampa == null)
                {
                    xStampa = xRoot.OwnerDocument.CreateElement("STAMPA");
                    xRoot.AppendChild(xStampa);
                }
                xData = xRoot.SelectSingleNode("DATA");
                if (xData == null)
                {
                    xData = XmlDoc.CreateElement("DATA");
                    xRoot.AppendChild(xData);
                }
                // se l'XMLnode CONDIZIONI_CALCOLO non esiste lo creo
                xCondizioni_Calcolo = xRoot.SelectSingleNode("CONDIZIONI_CARICO");
                // The node looked up and created here is CONDIZIONI_CARICO; it is kept in
                // xCondizioni_Calcolo.
                if (xCondizioni_Calcolo == null)
                {
                    xCondizioni_Calcolo = xRoot.OwnerDocument.CreateElement("CONDIZIONI_CARICO");
                    xRoot.AppendChild(xCondizioni_Calcolo);
                }
                // se l'XMLnode COMBINAZIONI_CALCOLO non esiste lo creo
                xCombinazioni_Calcolo = xRoot.SelectSingleNode("COMBINAZIONI_CALCOLO");
                if (xCombinazioni_Calcolo == null)
                {
                    xCombinazioni_Calcolo = xRoot.OwnerDocument.CreateElement("COMBINAZIONI_CALCOLO");
                    xRoot.AppendChild(xCombinazioni_Calcolo);
                }
                // se l'XMLnode INPUT_SEMPLIFICATO non esiste lo creo
                xInputSemplificato = xRoot.SelectSingleNode("INPUT_SEMPLIFICATO");
                if (xInputSemplificato == null)
                {
                    xInputSemplificato = xRoot.OwnerDocument.CreateElement("INPUT_SEMPLIFICATO");
                    xRoot.AppendChild(xInputSemplificato);
                }
                // aggiungo subnodes
                xInputSemplificato.RemoveAll();
                // RemoveAll has just dropped every child and attribute of INPUT_SEMPLIFICATO, so
                // after this block it always holds exactly one dg group (liv 0, pg 1). That group
                // has three parameter children, npiani, ntelaiX and ntelaiY, whatever was loaded
                // before.
                xInput = XmlDoc.CreateElement("dg");
                xInputSemplificato.AppendChild(xInput);
                ((XmlElement)xInput).SetAttribute("liv", "0");
                ((XmlElement)xInput).SetAttribute("caption", "dati struttura");
                ((XmlElement)xInput).SetAttribute("pg", "1");
                xParametro = XmlDoc.CreateElement("npiani");
                xInput.AppendChild(xParametro);
                ((XmlElement)xParametro).SetAttribute("descr", "numero di piani della struttura");
                ((XmlElement)xParametro).SetAttribute("caption", "numero piani");
                ((XmlElement)xParametro).SetAttribute("pg", "1");
                xParametro = XmlDoc.CreateElement("ntelaiX");
                xInput.AppendChild(xParametro);
                ((XmlElement)xParametro).SetAttribute("descr", "numero di pareti/telai in direzione X");
                ((XmlElement)xParametro).SetAttribute("caption", "num. telai X");
                ((XmlElement)xParametro).SetAttribute("pg", "1");
                xParametro = XmlDoc.CreateElement("ntelaiY");
                xInput.AppendChild(xParametro);
                ((XmlElement)xParametro).SetAttribute("descr", "numero di pareti/telai in direzione Y");
                ((XmlElement)xParametro).SetAttribute("caption", "num. telai X");
                ((XmlElement)xParametro).SetAttribute("pg", "1");
            }
            catch (Exception err)
            {
                // Any exception in the XML setup is shown to the user and swallowed. Execution
                // goes on with the wall and floor defaults, so some section fields can still be
                // null afterwards.
                MessageBox.Show("Errore in fase di inzializzazione dei dati struttura:\n Err x2525 \n\n " + err.Message);
            }
            // inizializzo dati parete
            if (parete_std == null)
            {
                // An existing standard wall is reused and only reconfigured; a new one is built
                // only when none exists.
                parete_std = new clParete_PlatformFrame();
            }
            //verifico il tipo parete_std per assegnare il sistema costruttivo
            if (tipo == 1)
            {
                // Only tipo 1 and 2 are copied into the wall; for any other value parete_std.tipo
                // keeps whatever it already held.
                parete_std.tipo = 1;
            }
            if (tipo == 2)
            {
                parete_std.tipo = 2; // CLT
            }
            // iXlam is 1 only for CLT (tipo 2) and 0 otherwise. It selects the variant used by the
            // hold-down and angle archive builders further down.
            int iXlam = 0;
            if (tipo == 2)
            { // costruzione in CLT
                iXlam = 1;
            }
            // inizializza_default runs before the archive is rebuilt. archivio_pareti is replaced
            // with a new list whose only element is the standard wall.
            parete_std.inizializza_default(tipo);
            archivio_pareti = new List<clParete_PlatformFrame>();
            archivio_pareti.Add(parete_std);
            // aggiungo default aperture parete
            parete_std.Aperture.Add(new clApertura());
            // The default opening is x 1200, y 1100, width 1000, height 1300, with cerchiatura 0
            // and new lintel and jamb beams.
            parete_std.Aperture[0].x = 1200;
            parete_std.Aperture[0].y = 1100;
            parete_std.Aperture[0].b = 1000;
            parete_std.Aperture[0].h = 1300;
            parete_std.Aperture[0].cerchiatura = 0;
            parete_std.Aperture[0].architrave = new clTrave();
            parete_std.Aperture[0].piedritti  = new clTrave();
            if (tipo == 0)
            {
                // For tipo 0 the lintel and jamb sections are zeroed; the other types keep
                // clTrave's own defaults.
                parete_std.Aperture[0].architrave.b = 0;
                parete_std.Aperture[0].architrave.h = 0;
                parete_std.Aperture[0].piedritti.b = 0;
                parete_std.Aperture[0].piedritti.h = 0;
                
            }
            // carico peso proprio parete
            clSovraccarico sovr = clFunctionsGen.func_find_sovraccarico("tag-sovr-parete", 0, ref parete_std.carichi);
            // The wall's self-weight entry is looked up by the tag tag-sovr-parete. When it is
            // found, it gets carico_pp 1 and carico_perm 0.5; when not, the wall loads are left
            // untouched.
            if (sovr != null)
            {
                sovr.carico.carico_pp = 1;
                sovr.carico.carico_perm = 0.5;
            }

            // inzializzo dati solaio
            SolaiLegno.Clear(); // azzero archivio
            //
            parete_std.nome = "parete tipo";
            // The standard wall is identified as number 1 with tag std.
            parete_std.numero = 1;
            parete_std.descrizione = "parete tipo";
            parete_std.tag = "std";
            // classe C24
            trave_tipo.legno.classe = "C24";
            // Beam and column both get strength class C24.
            pilastro_tipo.legno.classe = "C24";
            // nessun segato
            trave_tipo.b = 0;
            // Beam width 0 with height 240; the column sizes are 0 so that, per the notes, they
            // follow the wall thickness.
            trave_tipo.h = 240;
            pilastro_tipo.b = 0; // in automatico dimensione uguale a b parete
            pilastro_tipo.h = 0; // in automatico dimensione uguale a b parete
            // cordolo fondazione
            fondazione_ca = new clAstaCA();
            // The concrete foundation starts with esiste 0, b 400, h 300 and L 200. It is set to
            // esiste 1 further down, so after inizializza returns it is 1.
            fondazione_ca.esiste = 0; //non esiste fondazione/cordolo CA
            fondazione_ca.b = 400;
            fondazione_ca.h = 300;
            fondazione_ca.colonna = 0;
            fondazione_ca.L = 200;
            fondazione_ca_cordolo_b = 0; // cordolo di fondazione
            // The foundation curb defaults to width 0 and height 50.
            fondazione_ca_cordolo_h = 50;
            
            // platform frame
            SolaiLegno.Clear();
            clSolaioLegno sx;
            // solaio intermedio
            sx = new clSolaioLegno();
            sx.inizializza();
            sx.nome = "solaio di piano";
            sx.descrizione = "solaio di piano";
            sx.numero = 1;
            // The intermediate floor carries self-weight 1, permanent 1 and variable 2 with
            // category 0, and no snow.
            sx.carico.carico_pp = 1;
            sx.peso_proprio_espl = 1;
            sx.carico.carico_var = 2;
            sx.carico.carico_perm = 1;
            sx.carico.cat_var = 0;
            sx.carico.carico_neve = 0;
            sx.carico.carico_neve_espl = 0;
            SolaiLegno.Add(sx);
            // solaio copertura
            sx = new clSolaioLegno();
            sx.inizializza();
            sx.nome = "solaio di copertura";
            sx.descrizione = "solaio di copertura";
            sx.numero = 2;
            sx.peso_proprio_espl = 1;
            sx.carico.carico_pp = 1;
            sx.carico.carico_var = 0.5;
            sx.carico.carico_perm = 1.0;
            sx.carico.carico_neve_espl = -1;
            // Snow is recomputed from the current project parameters before neve_qs is read. The
            // roof floor therefore gets the snow value of the site as it is now, with variable
            // category 7.
            progetto.ParametriCalcolo.neve_calcola();
            sx.carico.carico_neve = progetto.ParametriCalcolo.neve_qs;
            sx.carico.cat_var = 7;
            SolaiLegno.Add(sx);
            // scale
            if (tipo != 2)
            {
                // scale interne non per CLT
                sx = new clSolaioLegno();
                sx.inizializza();
                sx.nome = "scale";
                sx.descrizione = "scale";
                sx.numero = 3;
                sx.peso_proprio_espl = 1;
                sx.carico.carico_pp = 1;
                // The stairs get variable load 4 with category 2, permanent 0.5 and no snow.
                sx.carico.carico_var = 4;
                sx.carico.carico_perm = 0.5;
                sx.carico.carico_neve = 0;
                sx.carico.carico_neve_espl = 0;
                sx.carico.cat_var = 2;
                SolaiLegno.Add(sx);
                // balconi
                sx = new clSolaioLegno();
                sx.inizializza();
                sx.nome = "ballatoi";
                sx.descrizione = "ballatoi";
                sx.numero = 4;
                sx.peso_proprio_espl = 1;
                sx.carico.carico_pp = 1;
                // The walkways carry variable load 4 (category 2) and permanent 1.
                sx.carico.carico_var = 4;
                sx.carico.carico_perm = 1;
                sx.carico.carico_neve_espl = 0;
                sx.carico.cat_var = 2;
                SolaiLegno.Add(sx);
            }
            // se CLT trasformo tutti i solai in CLT
            if (tipo == 2)
            {
                // For CLT only the floor and roof entries exist here. Both become panel floors:
                // tag xlam, tipo 1, 200 thickness, built as 5 layers over 200.
                foreach (clSolaioLegno jj in SolaiLegno)
                {
                    jj.tag = "xlam";
                    jj.tipo = 1;
                    jj.xlam_s = 200;
                    jj.xlam = new clXLAM();
                    jj.xlam.crea_strati_da_spessore(5, 200); // pannello a 5 strati di spessore totale 200 mm di default
                }
            }
            // cordolo di fondazione
            cordolo_fondazione.esiste = 1;
            // The timber foundation sill exists by default and uses class C22.
            cordolo_fondazione.legno.classe = "C22";
            // angolare di scorrimento
            angolare_scorrimento.esiste = 0;
            // archivio_angolari_scorrimento_crea_default, called below, assigns
            // angolare_scorrimento to the first angle it builds.
            angolare_scorrimento.angolare = 1; // optiont 1
            angolare_scorrimento.angolare_opt = 1;
            if (tipo == 1)
            {
                // Only platform frame (tipo 1) fills the angle data from a catalogue code at this
                // point.
                clFunctionsGen.angolare_compila_dati(ref angolare_scorrimento, "WBR100", 0);
            }
            // Slot 0 of both total resistance arrays is set to -1.
            angolare_scorrimento.angolare_R1k_tot[0] = -1;
            angolare_scorrimento.angolare_R4k_tot[0] = -1;
            //
                //tiedown
            Archivio_connettori_htd.Clear();
            
            // tirafondi
            Archivio_connettori_scorrimento.Clear();

            // HD
            Archivio_HoldDown.Clear();
            // tiedown
            Archivio_tiedown.Clear(); 
            // tirafondi
            Archivio_tirafondi.Clear();
            //
            // piastre di taglio
            Archivio_piastre_taglio.Clear();
            // angolari di scorrimento
            Archivio_Angolari_scorrimento.Clear();
            //
            //  default parete. uso i dati di archivio_HD della struttura e assegno il numero di HD alla parete
            parete_std.connettore_holdown.numero = 1;
                // The anchor archive was just cleared, so this call leaves exactly seven anchors
                // in insertion order: numero 7, 1, 2, 3, 4, 5, 6. Position and numero therefore
                // differ; for example, index 2 is the M20x240 anchor with numero 2 and index 5 is
                // the M10 anchor with numero 5.
                archivio_ancoraggi_crea_default();
            // The hold-down archive must be filled with at least one entry here, because
            // Archivio_HoldDown[0] is read on the next line.
            archivio_HD_crea_default(iXlam);
            // The hold-down data is moved by writing the archive entry to XML in XmlDoc and
            // reading it back into the wall's block, rather than by assigning the archive object.
            parete_std.Blocco_HoldDown.xml_read(Archivio_HoldDown[0].xml_write(ref XmlDoc)); // the wall's hold-down: the archive's HD number 1
                // This runs after the anchor archive is filled, because the angle builder reads
                // Archivio_tirafondi by position.
                archivio_angolari_scorrimento_crea_default(iXlam);
                parete_std.tirafondo = new clTirafondo();
                // Index 2 of the anchor archive is the M20x240 anchor (numero 2), transferred
                // through XML into a new clTirafondo.
                parete_std.tirafondo.xml_read(Archivio_tirafondi[2].xml_write(ref XmlDoc));
                parete_std.piastra_tiedown.numero = 1;
                parete_std.piastra_tiedown.b = 60;
                parete_std.piastra_tiedown.s = 1.5;
                // The tie-down plate is 60 wide, 1.5 thick and 8*100 = 800 high, matching its
                // description.
                parete_std.piastra_tiedown.h = 8 * 100;
                parete_std.piastra_tiedown.descrizione = "piastra forata 60x800x1.5";
                parete_std.piastra_tiedown.acciaio.tipo = 1;                            // coperta
                parete_std.piastra_tiedown.acciaio.classe_esplicita = "S250 GD";
                parete_std.piastra_tiedown.acciaio.classe = 6;
                // GetLength(0)-1 is the last row of the strength table: with n rows, row n-1
                // receives fy 250 and fu 330 before calcola_fu_fy runs.
                parete_std.piastra_tiedown.acciaio.fyfu[parete_std.piastra_tiedown.acciaio.fyfu.GetLength(0)-1,0] = 250;
                parete_std.piastra_tiedown.acciaio.fyfu[parete_std.piastra_tiedown.acciaio.fyfu.GetLength(0) - 1, 1] = 330;
                parete_std.piastra_tiedown.acciaio.calcola_fu_fy();
                // Both plate resistances start at -1.
                parete_std.piastra_tiedown.Nrk = -1;
                parete_std.piastra_tiedown.Nrkpl = -1;
                parete_std.piastra_tiedown.Forature.Clear();
                clForatura f1 = new clForatura();
                parete_std.piastra_tiedown.Forature.Add(f1);
                f1.d = 5;
                f1.dist_lato_long = 10;
                f1.dist_lato_trasv = 10;
                // The first perforation pattern is d 5, 10 from both edges, 5 longitudinal and 10
                // transverse rows, pitch 40 and 10, staggered, with Pin 6 and 6.
                f1.numero_file_long = 5;
                f1.numero_file_trasv = 10;
                f1.passo_long = 40;
                f1.passo_trasv = 10;
                f1.sfalsamento_file = 1;
                f1.Pin = new double[] { 6, 6 };
                f1 = new clForatura();
                parete_std.connettore_tiedown.numero_elementi = 30;
                // Perforations are recalculated from the plate as set up above. The check below
                // then raises numero_file_long to 3 when the calculation left it at 0.
                clFunctionsGen.tie_down_calcola_forature(parete_std.piastra_tiedown);
                Archivio_tiedown.Add(parete_std.piastra_tiedown);
                // modifica forature per numero file superiori a 3
                if (parete_std.piastra_tiedown.Forature.Count > 0 && parete_std.piastra_tiedown.Forature[0].numero_file_long == 0)
                {
                    parete_std.piastra_tiedown.Forature[0].numero_file_long = 3;
                }
                clParametro par = new clParametro();
                    clParametro pp;
                    parete_std.piastra_tiedown.Parametri.Clear();
                    //
                    string categoria = "dati produttore";
                    pp = new clParametro();
                    // num is Count+1 on a just-cleared list, so the two producer parameters are
                    // numbered 1 and 2.
                    pp.num = parete_std.piastra_tiedown.Parametri.Count + 1;
                    pp.descrizione = "produttore";
                    pp.titolo = "produttore";
                    pp.tag ="produttore";
                    pp.UM = "";
                    pp.value = "";
                    pp.categoria = categoria;
                    parete_std.piastra_tiedown.Parametri.Add(pp);
                //
                    pp = new clParametro();
                    pp.num = parete_std.piastra_tiedown.Parametri.Count + 1;
                    pp.descrizione = "descrizione/denominazione prodotto";
                    pp.titolo = "nome";
                    pp.tag = "descrizione_prodotto";
                    pp.UM = "";
                    pp.value = "piastra forata s 1,5 mm";
                    pp.categoria = categoria;
                    parete_std.piastra_tiedown.Parametri.Add(pp);
                    //piastra
                    parete_std.piastra_tiedown.numero = 1;
                    parete_std.piastra_tiedown.b = 60;
                    parete_std.piastra_tiedown.s = 1.5;
                    // Plate geometry, steel and perforation are set again with the same values
                    // before the second perforation calculation.
                    parete_std.piastra_tiedown.h = 8 * 100;
                    parete_std.piastra_tiedown.descrizione = "piastra forata 60x800x1.5";
                    parete_std.piastra_tiedown.acciaio.tipo = 1;                            // coperta
                    parete_std.piastra_tiedown.acciaio.classe_esplicita = "S250 GD";
                    parete_std.piastra_tiedown.acciaio.classe = 6;
                    parete_std.piastra_tiedown.acciaio.fyfu[parete_std.piastra_tiedown.acciaio.fyfu.GetLength(0)-1, 0] = 250;
                    parete_std.piastra_tiedown.acciaio.fyfu[parete_std.piastra_tiedown.acciaio.fyfu.GetLength(0) - 1, 1] = 330;
                    parete_std.piastra_tiedown.acciaio.calcola_fu_fy();
                    parete_std.piastra_tiedown.Nrk = -1;
                    parete_std.piastra_tiedown.Nrkpl = -1;
                    parete_std.piastra_tiedown.Forature.Clear();
                    f1 = new clForatura();
                    parete_std.piastra_tiedown.Forature.Add(f1);
                    f1.d = 5;
                    f1.dist_lato_long = 10;
                    f1.dist_lato_trasv = 10;
                    f1.numero_file_long = 5;
                    f1.numero_file_trasv = 10;
                    f1.passo_long = 40;
                    f1.passo_trasv = 10;
                    f1.sfalsamento_file = 1;
                    f1.Pin = new double[] { 6, 6 };
                    //
                    parete_std.connettore_tiedown.numero_elementi = 30;
                    // The plate is added to the tie-down archive before its perforations are
                    // computed on the next step.
                    Archivio_tiedown.Add(parete_std.piastra_tiedown);
            // calcola forature x numero di file di viti =2
                    clFunctionsGen.tie_down_calcola_forature(parete_std.piastra_tiedown);
                // modifica forature per numero file superiori a 3
                if (parete_std.piastra_tiedown.Forature.Count > 0 && parete_std.piastra_tiedown.Forature[0].numero_file_long == 0)
                {
                    parete_std.piastra_tiedown.Forature[0].numero_file_long = 3;
                }
                    #region "===== connettori ===="
                    // The parameter list is cleared and refilled, so it ends with exactly two
                    // entries numbered 1 and 2. The par object created earlier serves as the
                    // first.
                    parete_std.piastra_tiedown.Parametri.Clear();
                    categoria = "dati produttore";
                    par.num = parete_std.piastra_tiedown.Parametri.Count + 1;
                    par.descrizione = "produttore";
                    par.titolo = "produttore";
                    par.tag = "produttore";
                    par.UM = "";
                    par.value = "";
                    par.categoria = categoria;
                    parete_std.piastra_tiedown.Parametri.Add(par);
                    par = new clParametro();
                    par.num = parete_std.piastra_tiedown.Parametri.Count + 1;
                    par.descrizione = "descrizione/denominazione prodotto";
                    par.titolo = "nome";
                    par.tag = "descrizione_prodotto";
                    par.UM = "";
                    par.value = "piastra forata s 1,5 mm";
                    par.categoria = categoria;
                    parete_std.piastra_tiedown.Parametri.Add(par);
                    //
                    clConnettore cg;
                    // Archivio_connettori_htd receives four fasteners numbered 1 to 4. Two are
                    // nails (tipo 1, d 4, L 40 and 60) set by chiodo_Anker_imposta, and two are
                    // special screws (tipo 2, d 5, L 40 and 50) set by vite_speciale_imposta.
                    // Index 0, the 4x40 nail, becomes the default tie-down and hold-down connector
                    // below.
                    cg = new clConnettore();
                    cg.numero = 1;
                    cg.descrizione = "chiodo Anker d4,0x40";
                    cg.tipo = 1; // tipo chiodo anker
                    cg.d = 4;
                    cg.L = 40;
                    cg.chiodo_Anker_imposta();
                    Archivio_connettori_htd.Add(cg);
                    cg = new clConnettore();
                    cg.numero = 2;
                    cg.descrizione = "chiodo Anker d4,0x60";
                    cg.tipo = 1; // tipo chiodo anker
                    cg.d = 4;
                    cg.L = 60;
                    cg.chiodo_Anker_imposta();
                    Archivio_connettori_htd.Add(cg);
                    cg = new clConnettore();
                    cg.numero = 3;
                    cg.descrizione = "vite speciale d5,0x40"; // WBR
                    cg.tipo = 2; // tipo vite speciale ala
                    cg.d = 5;
                    cg.L = 40;
                    cg.vite_speciale_imposta();
                    Archivio_connettori_htd.Add(cg);
                    cg = new clConnettore();
                    cg.numero = 4;
                    cg.descrizione = "vite speciale d5,0x50"; // WBR
                    cg.tipo = 2; // tipo vite speciale ala
                    cg.d = 5;
                    cg.L = 50;
                    cg.vite_speciale_imposta();
                    Archivio_connettori_htd.Add(cg);
            #endregion
            // aggiungo tirafondo di default
            // barra filettata M12-5.8
            cg = new clConnettore();
            cg.numero = 1;
            cg.descrizione = "barra filettata M12";
            cg.tipo = 4; // barra filettata M12-5.8
            cg.d = 12;
            cg.L = 400;
            cg.rondella.dext = 36;
            cg.rondella.dint = 13;
            // This M12 rod anchor (Nrd 33.7, Vrd 16.8, length 400, anchorage 125) is the only
            // entry of the slip connector archive. It becomes parete_std.tirafondo_scorrimento
            // below.
            clTirafondo cnx = new clTirafondo();
            cnx.numero = 1;
            cnx.ancorante_tipo = 1;
            cnx.d = 12;
            cnx.Leff_ancoraggio = 125;
            cnx.L =  (400);
            cnx.Hmin_cls = 170;
            cnx.Tserr = 0;
            cnx.ancorante_Nrd = 33.7;
            cnx.ancorante_Vrd = 16.8;
            cnx.acciaio_classe = 6; // 5.8
            cnx.prescrizioni = "calcestruzzo fessurato e non fessurato";
            cnx.nome = "barra filettata M12-5.8";
            cnx.descrizione = "barra filettata M12-5.8";
            cnx.ancorante_descr = "ancorante chimico Vrd,min = 16.8 kN";
            cnx.auto_L = 0;
            //  dimensionamento piastra
            cnx.rondella.dext = cg.rondella.dext;
            cnx.rondella.dint = cg.rondella.dint;
            //
            Archivio_connettori_scorrimento.Add(cnx);
            //
            // creazione piastre di taglio default
            if (tipo == 2 || tipo == 0)
                {
                    // piastra per CLT e telai (non per platform frame)
                    clFunctionsGen.struttura_crea_archivio_piastre_taglio(this, 0, "");
                }
            // From here on the concrete foundation counts as present for every tipo.
            fondazione_ca.esiste = 1;
                // Only CLT fills the tie-down archive through the shared builder.
                if (tipo == 2)
                {
                    // tiedown
                    clFunctionsGen.struttura_crea_archivio_tiedown(this, 0, "", 0);
                }
                if (tipo == 2 && tag == "generale")
                {
                    // The foundation sill screw angle of 65 applies only to CLT structures tagged
                    // generale.
                    parete_std.viti_dormiente_fondazione.angolo_alfa = 65;
                }
            // default connettore tiedown per tutte le pareti
            int numero_file_long = parete_std.connettore_tiedown.foratura.numero_file_long;
            int numero_file_trasv = parete_std.connettore_tiedown.foratura.numero_file_trasv;
            parete_std.connettore_tiedown.xml_read(Archivio_connettori_htd[0].xml_write(ref parete_std.XmlDoc));
            parete_std.connettore_tiedown.foratura.numero_file_long = numero_file_long;
            parete_std.connettore_tiedown.foratura.numero_file_trasv = numero_file_trasv;
            // default connettore holdwon per tutte le pareti
            parete_std.connettore_holdown.xml_read(Archivio_connettori_htd[0].xml_write(ref parete_std.XmlDoc));
            // The tie-down stagger follows the plate's first perforation when one exists.
            if (parete_std.piastra_tiedown.Forature.Count > 0)
                parete_std.connettore_tiedown.foratura.sfalsamento_file = parete_std.piastra_tiedown.Forature[0].sfalsamento_file;
            parete_std.connettore_holdown.foratura.sfalsamento_file = 1;
            // assegno per default EC5
            progetto.ParametriCalcolo.Norma = 2; // EC5
            parete_std.Norma = progetto.ParametriCalcolo.Norma;
            // assegno un tirafondo di default
            parete_std.tirafondo_scorrimento = Archivio_connettori_scorrimento[0];

            //
            parete_std.connettore_tiedown.numero_elementi = 30;
                // Wind load duration class 3 and variable category 8 are written to the project.
                progetto.ParametriCalcolo.vento_carico.durata = 3;
                progetto.ParametriCalcolo.vento_carico.cat_var = 8;
            if (tipo == 1)
            {
                // regole platform frame
                q_opzione = 0;
                // Platform frame sets q0 and q to 1.5 with q_opzione 0. The project receives these
                // together with the current q_sld.
                q0 = 1.5;
                q = 1.5;
                progetto.ParametriCalcolo.q = q;
                progetto.ParametriCalcolo.q0 = q0;
                progetto.ParametriCalcolo.q_sld = q_sld;
            }
            if (tipo == 2)
            {
                //CLT 
                // forzo la rimozione di carichi e combinazioni dalla struttura
                Combinazioni_Carico.Clear();
                Condizioni_Carico.Clear();
            }
            parete_std.posizione_H = 0;
            //
            computo = new clcomputo();
        }
        /// <summary>
        /// Separate setup for trusses: it touches neither XML nor walls, replaces the floor archive
        /// with a single roof floor, and rewrites the project's wind and q settings.
        /// </summary>
        public void inizializza_per_capriate(ref clProgetto progetto)
        {
            SolaiLegno.Clear(); // azzero archivio
            // solaio di copertura
            clSolaioLegno sx = new clSolaioLegno();
            sx.inizializza();
            // The beam's timber is rebuilt from its current class name through the main form's
            // material archive, replacing the object created by inizializza.
            sx.trave.legno = clFunctionsGen.legno_definisci_materiale_da_classe(sx.trave.legno.classe, 0, ref frmMain.ArchivioMaterialeLegno);
            sx.nome = "solaio di copertura";
            sx.descrizione = "solaio di copertura";
            // imposto classe servizio da parametri globali
            if (progetto.ParametriCalcolo.classe_servizio < 1)
            {
                progetto.ParametriCalcolo.classe_servizio = 1;
            }
            sx.carico.classe_servizio  = progetto.ParametriCalcolo.classe_servizio;
            sx.trave.classe_servizio = progetto.ParametriCalcolo.classe_servizio;
            //fine imposto classe servizio
            sx.numero = 1;
            // The roof carries self-weight 0.8, permanent 0.6 and variable 0.5 with category 7,
            // and the snow computed on the next lines.
            sx.peso_proprio_espl = 0.8;
            sx.carico.carico_pp = 0.8;
            sx.carico.carico_var = 0.5;
            sx.carico.carico_perm = 0.6;
            sx.carico.carico_neve_espl = -1;
            progetto.ParametriCalcolo.neve_calcola();
            sx.carico.carico_neve = progetto.ParametriCalcolo.neve_qs;
            sx.carico.cat_var = 7;
            SolaiLegno.Add(sx);
            progetto.ParametriCalcolo.vento_carico.durata = 3;
            progetto.ParametriCalcolo.vento_carico.cat_var = 8;
            // The wind condition list is replaced by exactly two entries: numero 1 at direction 0
            // (+X) and numero 2 at direction 180 (-X).
            progetto.ParametriCalcolo.vento_condizioni = new List<clVentoCondizione>();
            clVentoCondizione vc=new clVentoCondizione();
            // imposto una condizione v1
            vc.numero = 1;
            vc.direzione = 0;
            vc.descrizione = "vento +X";
            progetto.ParametriCalcolo.vento_condizioni.Add(vc);
            vc = new clVentoCondizione();
            vc.descrizione = "vento -X";
            vc.direzione = 180;
            vc.numero = 2;
            progetto.ParametriCalcolo.vento_condizioni.Add(vc);
            // regole platform frame
            q0 = 1.5;
            q = 1.5;
            // regH and regPianta are both set to 1, described in the notes as type A height rules
            // and single-pitch plan.
            regH = 1; // regole H di capriate --1= tipo A
            regPianta = 1; // regole pianta capriate -- tetto ad una falda
            progetto.ParametriCalcolo.q = q;
            progetto.ParametriCalcolo.q0 = q0;
            // hold down lungo la struttura
            q_opzione = 0; // "fissa" da automatico dal class SDandard di clParete_standard q_apertura
            // assegno le altezze per hold down CLT per piani (nodi)
            progetto.ParametriCalcolo.H = 1; // non uso dislivelli
        }
        /// <summary>
        /// Ensures at least numminimo floors. Null entries are removed first so Count reflects real
        /// floors, and a numminimo of zero or less returns with nothing added.
        /// </summary>
        public void archivio_solai_check(Int32 numminimo)
        {
            // rimuovo eventuali solai null
            SolaiLegno.RemoveAll(delegate (clSolaioLegno s) { return s == null; });
            // ora controllo il n.minimo di solai nell'archivio
            if (numminimo <= SolaiLegno.Count)
            {
                // sono in numero previsto, esco
                return;
            }
            // aggiungo default
            Int32 jmin = SolaiLegno.Count;
            // Appends numminimo minus Count floors; for example, with 2 floors and numminimo 4 the
            // loop runs for j 2 and 3. Each numero comes from get_num_new_solaio on the list that
            // already holds the previous additions, and is reused in the name solaio n.X.
            for (int j = jmin; j < numminimo; j++)
            {
                clSolaioLegno solaio = new clSolaioLegno();
                solaio.numero = clFunctionsGen.get_num_new_solaio(ref SolaiLegno);
                solaio.descrizione = "solaio n." + solaio.numero.ToString();
                solaio.nome = solaio.descrizione;
                SolaiLegno.Add(solaio);
            }
        }
        /// <summary>
        /// Appends seven chemical anchors without clearing the archive, so each call adds seven
        /// more. Callers index by position, so the insertion order here fixes which anchor sits at
        /// index 2 and 5.
        /// </summary>
        public void archivio_ancoraggi_crea_default()
        {
            //barra filettata
            clTirafondo cnx = new clTirafondo();
            // First entry, index 0: M12, numero 7, anchorage 130, Nrd 18.7, Vrd 21.
            cnx.ancorante_tipo = 1;
            cnx.d = 12;
            cnx.Leff_ancoraggio = 130;
            cnx.Hmin_cls = 150;
            cnx.Tserr = 40;
            cnx.ancorante_Nrd = 18.7;
            cnx.ancorante_Vrd = 21;
            cnx.acciaio_classe = 6;
            cnx.numero = 7;
            cnx.L = 130;
            cnx.prescrizioni = "calcestruzzo non fessurato";
            cnx.nome = "M12+resina vinilestere";
            cnx.descrizione = "M12x130-5.8 + resina vinilestere";
            cnx.ancorante_descr = "ancorante Rothoblaas : anc. chimico+resina vinilestere (vedi scheda produttore)";
            cnx.auto_L = 0;
            Archivio_tirafondi.Add(cnx);
            cnx = new clTirafondo();
            cnx.ancorante_tipo = 1;
            // Index 1: M16x200, numero 1, Nrd 52, Vrd 39.
            cnx.d = 16;
            cnx.Leff_ancoraggio = 160;
            cnx.Hmin_cls = 190;
            cnx.Tserr = 80;
            cnx.ancorante_Nrd = 52;
            cnx.ancorante_Vrd = 39;
            cnx.acciaio_classe = 6;
            cnx.numero = 1;
            cnx.L = 200;
            cnx.prescrizioni = "calcestruzzo non fessurato";
            cnx.nome = "M16+resina vinilestere";
            cnx.descrizione = "M16x200-5.8 + resina vinilestere";
            cnx.ancorante_descr = "ancorante Rothoblaas : anc. chimico+resina vinilestere (vedi scheda produttore)";
            cnx.auto_L = 0;
            Archivio_tirafondi.Add(cnx);
            //
            //
            cnx = new clTirafondo();
            cnx.numero = 2;
            cnx.ancorante_tipo = 1;
            // Index 2: M20x240, numero 2, anchorage 200, Nrd 122. Both the wall tirafondo and
            // several angles take this one.
            cnx.d = 20;
            cnx.Leff_ancoraggio = 200;
            cnx.L = (240);
            cnx.Hmin_cls = 250;
            cnx.Tserr = 120;
            cnx.ancorante_Nrd = 122;
            cnx.acciaio_classe = 6;
            cnx.prescrizioni = "calcestruzzo non fessurato";
            cnx.nome = "M20+resina vinilestere";
            cnx.descrizione = "M20x240-5.8 + resina vinilestere";
            cnx.ancorante_descr = "ancorante Rothoblaas : anc. chimico+resina vinilestere (vedi scheda produttore)";
            cnx.auto_L = 0;
            Archivio_tirafondi.Add(cnx);
            //
            cnx = new clTirafondo();
            cnx.numero = 3;
            cnx.ancorante_tipo = 1;
            // Index 3: M16, numero 3, steel class 8, for cracked and uncracked concrete.
            cnx.d = 16;
            cnx.Leff_ancoraggio = 170;
            cnx.L = (220);
            cnx.Hmin_cls = (230);
            cnx.Tserr = (0);
            cnx.ancorante_Nrd = 27.1;
            cnx.ancorante_Vrd = 28.1;
            cnx.acciaio_classe = 8;
            cnx.prescrizioni = "calcestruzzo fessurato e non fessurato";
            cnx.nome = "M16 HIT-RE 500";
            cnx.descrizione = "M16 HIT-RE 500";
            cnx.ancorante_descr = "ancorante chimico Hilti : vedi scheda produttore";
            cnx.auto_L = 0;
            Archivio_tirafondi.Add(cnx);
            //
            cnx = new clTirafondo();
            cnx.numero = 4;
            cnx.ancorante_tipo = 1;
            // Index 4: M20, numero 4, steel class 8, Nrd 35.9, Vrd 26.2.
            cnx.d = 20;
            cnx.Leff_ancoraggio = (205);
            cnx.L = (250);
            cnx.Hmin_cls = (270);
            cnx.Tserr = (0);
            cnx.ancorante_Nrd = 35.9;
            cnx.ancorante_Vrd = 26.2;
            cnx.acciaio_classe = 8;
            cnx.prescrizioni = "calcestruzzo fessurato e non fessurato";
            cnx.nome = "M20 HIT-RE 500";
            cnx.descrizione = "M20 HIT-RE 500";
            cnx.ancorante_descr = "ancorante chimico Hilti : vedi scheda produttore";
            cnx.auto_L = 0;
            Archivio_tirafondi.Add(cnx);
            //
            cnx = new clTirafondo();
            cnx.numero = 5;
            cnx.ancorante_tipo = 1;
            // Index 5: M10, numero 5, Nrd and Vrd 10. Angles with the Count > 5 guard take this
            // one.
            cnx.d = (10);
            cnx.Leff_ancoraggio = (125);
            cnx.L = (160);
            cnx.Hmin_cls = (160);
            cnx.Tserr = (0);
            cnx.ancorante_Nrd = 10;
            cnx.ancorante_Vrd = 10;
            cnx.acciaio_classe = 6;
            cnx.prescrizioni = "calcestruzzo fessurato e non fessurato";
            cnx.nome = "Ancorante chimico M10";
            cnx.descrizione = "Ancorante chimico M10";
            cnx.ancorante_descr = "ancorante Vrd,min = 10 kN";
            cnx.auto_L = 0;
            Archivio_tirafondi.Add(cnx);
            //
            cnx = new clTirafondo();
            cnx.numero = 6;
            cnx.ancorante_tipo = 1;
            // Index 6: M12, numero 6, Nrd and Vrd 15.
            cnx.d = (12);
            cnx.Leff_ancoraggio = (125);
            cnx.L = (160);
            cnx.Hmin_cls = (160);
            cnx.Tserr = (0);
            cnx.ancorante_Nrd = 15;
            cnx.ancorante_Vrd = 15;
            cnx.acciaio_classe = 6;
            cnx.prescrizioni = "calcestruzzo fessurato e non fessurato";
            cnx.nome = "Ancorante chimico M12";
            cnx.descrizione = "Ancorante chimico M12";
            cnx.ancorante_descr = "ancorante Vrd,min = 15 kN";
            cnx.auto_L = 0;
            Archivio_tirafondi.Add(cnx);
        }
        /// <summary>
        /// Builds angle blocks from catalogue codes through angolare_compila_dati, with iXlam
        /// choosing the variant. Each block's anchor is copied by XML round trip from
        /// Archivio_tirafondi at position 5, used only when Count &gt; 5, or at position 2, which
        /// needs at least three anchors. The anchor archive must therefore be filled before this
        /// runs.
        /// </summary>
        public void archivio_angolari_scorrimento_crea_default(Int32 iXlam)
        {
            // component e metal Art. 622 scheda tecnica 0359 - resistenza 2D===================
            clBloccoPiastre pp;
            // angolari di scorrimento Component ====~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
            // Art.622C100FF100
            pp = new clBloccoPiastre();
            pp.numero = 1;
            pp.angolare_connettore_cemento = ""; // angolare x ancoraggio in cls
            pp.angolare_db_id = 0;
            // angolare_compila_dati fills the block from the code string, and iXlam is passed
            // through unchanged.
            clFunctionsGen.angolare_compila_dati(ref pp, "TCN200", iXlam);
            // tipo element
            pp.angolare_tipo = "TITAN-N";
            // The description is read after the compila call, so it reflects whatever that call
            // wrote into angolare_descrizione.
            pp.descrizione = pp.angolare_descrizione;
            // imposto tirafondo se Archivio_tirafondi.Count >=6
            
            if (Archivio_tirafondi.Count > 5)
            {
                pp.Ancoraggio.tirafondo = new clTirafondo();
                pp.Ancoraggio.tirafondo.xml_read(Archivio_tirafondi[5].xml_write(ref XmlDoc));
            }
            // aggiungo agli angolari
            Archivio_Angolari_scorrimento.Add(pp);
            // The first angle also becomes the structure's current slip angle, replacing the
            // object configured earlier in inizializza.
            angolare_scorrimento = pp;
            //
            // Art.624C120FF120
            pp = new clBloccoPiastre();
            pp.numero = 2;
            pp.angolare_connettore_cemento = ""; // angolare x ancoraggio in cls
            pp.angolare_db_id = 0;
            clFunctionsGen.angolare_compila_dati(ref pp, "TCN240", iXlam);
            // tipo element
            pp.angolare_tipo = "TITAN-N";
            pp.descrizione = pp.angolare_descrizione;
                pp.Ancoraggio.tirafondo = new clTirafondo();
            // Index 2 is read without a count check, so at least three anchors must be archived
            // before this line.
            pp.Ancoraggio.tirafondo.xml_read(Archivio_tirafondi[2].xml_write(ref XmlDoc));
            Archivio_Angolari_scorrimento.Add(pp);
            // r2d                    
            // 
            // Art.623'
            pp = new clBloccoPiastre();
            // From here on, numero is taken as archive Count+1 at creation time instead of a fixed
            // value.
            pp.numero = Archivio_Angolari_scorrimento.Count+1;
            pp.angolare_connettore_cemento = ""; // angolare x ancoraggio in cls
            pp.angolare_db_id = 0;
            clFunctionsGen.angolare_compila_dati(ref pp, "TCF200", iXlam);
            // tipo element
            pp.angolare_tipo = "TITAN-F";
            pp.descrizione = pp.angolare_descrizione;
            // imposto tirafondo se Archivio_tirafondi.Count >=6
            if (Archivio_tirafondi.Count > 5)
            {
                pp.Ancoraggio.tirafondo = new clTirafondo();
                pp.Ancoraggio.tirafondo.xml_read(Archivio_tirafondi[5].xml_write(ref XmlDoc));
            }
            Archivio_Angolari_scorrimento.Add(pp);
            //
            // componet TTF200 =================~~~~~~~~~~~~~~~~~~~~~~~~
            //
            // TTF200
            pp = new clBloccoPiastre();
            // numero again comes from the archive count at the time the block is created.
            pp.numero = Archivio_Angolari_scorrimento.Count + 1;
            pp.angolare_connettore_cemento = ""; // angolare x ancoraggio in cls
            pp.angolare_db_id = 0;
            // angolare standard 200x222x698 tipo admic67002
            clFunctionsGen.angolare_compila_dati(ref pp, "TTF200", iXlam);
            // tipo element
            pp.descrizione = pp.angolare_descrizione;
                pp.Ancoraggio.tirafondo = new clTirafondo();
            // The anchor is the one at position 2 of the archive, read through XML.
            pp.Ancoraggio.tirafondo.xml_read(Archivio_tirafondi[2].xml_write(ref XmlDoc));

            //Art.625'
            pp = new clBloccoPiastre();
            // numero is derived from the current archive count, like the blocks before it.
            pp.numero = Archivio_Angolari_scorrimento.Count + 1;
            pp.angolare_connettore_cemento = ""; // angolare x ancoraggio in cls
            pp.angolare_db_id = 0;
            // angolare standard 200x222x698 tipo admic67002
            // TTN240
            clFunctionsGen.angolare_compila_dati(ref pp, "TTN240", iXlam);
            // tipo element
            pp.descrizione = pp.angolare_descrizione;
                pp.Ancoraggio.tirafondo = new clTirafondo();
            // The anchor is the one at position 2 again, and this block is appended as the last
            // archive entry.
            pp.Ancoraggio.tirafondo.xml_read(Archivio_tirafondi[2].xml_write(ref XmlDoc));
            Archivio_Angolari_scorrimento.Add(pp);
        }
    }
}
