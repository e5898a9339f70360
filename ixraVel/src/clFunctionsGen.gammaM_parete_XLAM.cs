/*
 * Works out characteristic connection capacities, material safety factors, the seismic mass and
 * weight of a wall, and X-Lam wall stresses and sections read from an XML input file. The
 * averaging methods run a single-thickness capacity calculation once per entry of a thickness list
 * and average the FvRk each run leaves in connettore, then write that mean back into connettore.
 * gammaM_FC multiplies the norm-based gammaM by the knowledge-level FC. The import methods fill
 * fields of the wall object: Sollecitazioni_combinate, Sollecitazioni_combinate_SLD,
 * XLam.ListTratti and XLam.ListaSezioni. parete_XLAM_calcola_tratti rebuilds ListTratti from the
 * openings that parete_get_lista_aperture_quota finds at a given height.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data.Odbc;
using System.Data.OleDb;
using System.IO;
using System.Xml;

using System.Data.Common;


namespace ixraVel 
{
    partial class clFunctionsGen
    {
        /// <summary>
        /// calcola la portata FvRk media di un piano di unione legno-legno 
        /// </summary>
        /// <param name="trave1"></param>
        /// <param name="trave2"></param>
        /// <param name="trave3"></param>
        /// <param name="List_t1"></param>
        /// <param name="List_t2"></param>
        /// <param name="List_t3"></param>
        /// <param name="connettore"></param>
        /// <param name="unione"></param>
        /// <param name="alfa_deg"></param>
        /// <param name="alfa2_deg"></param>
        /// <param name="alfa3_deg"></param>
        /// <returns></returns>
        public static double calcolo_Rd_UB_legno_legno_medio(ref clTrave trave1, ref clTrave trave2, ref clTrave trave3,
                                                    List<double> List_t1, List<double> List_t2, List<double> List_t3,
                                                    ref clConnettore connettore,ref clUnione unione,
                                                    double alfa_deg, double alfa2_deg, double alfa3_deg)
        {
            #region Calcolo capacità portante di progetto FvRd

            // somma_FvRk adds up the FvRk that each single-thickness call leaves in connettore, so
            // the mean can be taken once the loop ends.
            double somma_FvRk = 0;
            int i;
            double t2 = 0;
            double t3 = 0;
            double t = 0;

            // List_t1 sets the number of runs. List_t2 and List_t3 may be null or shorter, and a
            // missing entry becomes 0. Example: List_t1 = {40, 60} and List_t2 = {80} give the
            // runs (40, 80, 0) and (60, 0, 0).
            for (i = 0; i < List_t1.Count; i++)
            {
                t = List_t1[i];
                // t2 and t3 are reset on every pass so that a value from an earlier index is not
                // carried into a run where the second or third list has no entry.
                t2 =0;
                t3 =0;
                if (List_t2 != null && List_t2.Count>i)
                {
                    t2 = List_t2[i];
                }
                if (List_t3 != null && List_t3.Count > i)
                {
                    t3 = List_t3[i];
                }

                // The next line reads the value this call leaves in connettore.FvRk, so that field
                // must hold the capacity for the current thickness set.
                clFunctionsGen.calcolo_Rd_UB_legno_legno(ref trave1, ref trave2, ref trave3, t, t2, t3,
                            ref connettore, ref unione, alfa_deg, alfa2_deg, alfa3_deg);
                
                

                somma_FvRk += connettore.FvRk;
                
            }

            
            // With an empty List_t1 no call is made, and the incoming connettore.FvRk is returned
            // unchanged. Otherwise it is replaced by the mean. Example: runs giving 2.0 and 3.0
            // leave 2.5.
            if (List_t1.Count > 0)
            {
                connettore.FvRk = somma_FvRk / List_t1.Count;
            }
            
            return connettore.FvRk;
            #endregion
        }

        /// <summary>
        /// calcola la portata FvRk media di un piano di unione acciaio-legno
        /// </summary>
        /// <param name="trave1"></param>
        /// <param name="piastra"></param>
        /// <param name="List_t1"></param>
        /// <param name="List_t2"></param>
        /// <param name="List_t3"></param>
        /// <param name="connettore"></param>
        /// <param name="unione"></param>
        /// <param name="alfa_deg"></param>
        /// <param name="alfa2_deg"></param>
        /// <param name="alfa3_deg"></param>
        /// <returns></returns>
        public static double calcolo_Rd_UB_acciaio_legno_medio(ref clTrave trave1, ref clPiastra piastra,
                                                    List<double> List_t1, List<double> List_t2, List<double> List_t3,
                                                    ref clConnettore connettore, ref clUnione unione,
                                                    double alfa_deg, double alfa2_deg, double alfa3_deg)
        {
            // Same averaging scheme as the timber-timber version, but only List_t1 and List_t2
            // feed the per-run calls.
            double somma_FvRk = 0;
            int i;
            double t2 = 0;
            double t = 0;

            // An exception in any run shows a message box and yields 0 instead of propagating.
            // connettore.FvRk then holds whatever the last completed run left in it.
            try
            {
                for (i = 0; i < List_t1.Count; i++)
                {
                    t = List_t1[i];
                    t2 = 0;
                    if (List_t2 != null && List_t2.Count > i)
                    {
                        t2 = List_t2[i];
                    }

                    // The two 1.0 factors, the 1, and the plate count from piastra.num_piastre are
                    // passed as fixed arguments on every run. Only the thicknesses change from one
                    // run to the next.
                    clFunctionsGen.calcolo_Rd_UB_acciaio_legno(trave1, t, t2, piastra, 1.0, 1.0, piastra.num_piastre,
                                connettore, 1, unione.duttilita_richiesta, null);

                    somma_FvRk += connettore.FvRk;
                }

                if (List_t1.Count > 0)
                {
                    connettore.FvRk = somma_FvRk / List_t1.Count;
                }

                return connettore.FvRk;
            }
            catch (Exception e)
            {
                MessageBox.Show("Imporribile calcolare la resistenza media della connessione acciaio-legno:\n" + e.Message,
                                "calcolo resistenza unione", MessageBoxButtons.OK);
            }
            // Reached only after the catch block has shown its message.
            return 0;
        }

        /// <summary>
        /// calcola il coeff. cw per correggere il modulo di elasticità del legno
        /// </summary>
        /// <param name="kmod">coeff. kmod</param>
        /// <param name="gM">coeff. gM</param>
        /// <param name="beta_cicl">coeff. beta_cicl</param>
        /// <param name="sisma">indica se la struttura è di tipo sismico</param>
        /// <param name="dissipativa">indica se la struttura è di tipo dissipativo</param>
        /// <param name="fatt_conf">fattore di confidenza</param>
        /// <returns></returns>
        public static double cw(double kmod, double gM, double beta_cicl, int sisma, int dissipativa,double fatt_conf)
        {
            // A fatt_conf below 1 is treated as 1, and kmod is capped before the division. A gM of
            // 0 returns 0 instead of dividing, so a norm that gammaM does not handle (which
            // returns 0) gives a cw of 0.
            if (fatt_conf < 1) fatt_conf = 1;
            if (kmod > 1.1) kmod = 1.1;    //kmod è limitato a 1.1
            if (gM == 0) return 0;


            // Worked example: kmod 0.8 and gM 1.5 give 0.533. A beta_cicl of 0.8 in the seismic
            // dissipative case lowers it to 0.427, and fatt_conf 1.2 then gives 0.356.
            double cw = kmod / gM;

            // The product is positive only when both flags are nonzero and have the same sign.
            // With 0/1 flags, that means both are 1.
            if (sisma * dissipativa > 0) cw = cw * beta_cicl;
            if (fatt_conf > 1)
            {
                cw = cw / fatt_conf;
            }
            
            return cw;
        }
        /// <summary>
        /// calcola il valore di FC in funzione del livello di conoscenza
        /// </summary>
        /// <param name="LC">LC=0 LC=1 LC=2 LC=3</param>
        /// <param name="FC_espl"></param>
        /// <returns></returns>
        public static double FC(int LC, double FC_espl)
        {
            //livello di conoscenza
            if (LC <=0) return 1;
            // LC values outside 1..3 return 1 before FC_espl is checked, so an explicit value is
            // ignored for them.
            if (LC > 3) return 1;
            // For LC 1 to 3, a positive FC_espl overrides the table. The value -1, used for "not
            // given", and 0 both fall through to the fixed values below.
            if (FC_espl > 0) return FC_espl;
            
            // Table by level: 1 gives 1.35, 2 gives 1.2 and 3 gives 1. The final return 1 cannot
            // be reached for these levels.
            if (LC == 1) return 1.35;
            if (LC == 2) return 1.2;
            if (LC == 3) return 1;
                        
            return 1;
        }
        /// <summary>
        /// restituisce il valore del coefficiente gM maggiorato per i Fattori di Confidenza, 
        /// in funzione della norma utilizzata
        /// </summary>
        /// <param name="Norma">Norma</param>
        /// <param name="classe_legno">classe di resistenza</param>
        /// <param name="colonna_DM2018">seleziona la colonna (se DM2018)</param>
        /// <param name="comb_tipo">0 gen-rara, 1 gen-freq. 2 gen-perm 3 = SLD 4 = SLV 5 = SLC</param>
        /// <param name="gM_sism_2018_opt">1= gM = 1, 0 gM > 1 </param>
        /// <param name="unione">0=legno-legno , 1 = acciaio legno</param>
        /// <param name="LC">Livello di conoscenza</param>
        /// <param name="FC_espl">FC esplicitato dall'utente (-1 se non esplitcitato)</param>
        /// <returns></returns>
        public static double gammaM_FC(int Norma,
                                    String classe_legno,
                                    int colonna_DM2018,
                                    int comb_tipo,
                                    int gM_sism_2018_opt,
                                    int unione,
                                    int LC, double FC_espl)
        {
            // The result is gammaM times FC. Example: gammaM 1.45 with LC 1 and no explicit FC
            // gives 1.45 × 1.35 = 1.9575. When gammaM returns 1 for the seismic option, the result
            // is just FC.
            double gammaM_fc;
            gammaM_fc = gammaM(Norma, classe_legno, colonna_DM2018, comb_tipo, gM_sism_2018_opt, unione);
            double FC_corr;
            FC_corr = FC(LC, FC_espl);
            gammaM_fc = gammaM_fc * FC_corr;
            return gammaM_fc;
        }
        /// <summary>
        /// restituisce il valore del coefficiente gM in funzione della norma utilizzata
        /// </summary>
        /// <param name="Norma">Norma</param>
        /// <param name="classe_legno">classe di resistenza</param>
        /// <param name="colonna_DM2018">seleziona la colonna (se DM2018)</param>
        /// <param name="comb_tipo">0 gen-rara, 1 gen-freq. 2 gen-perm 3 = SLD 4 = SLV 5 = SLC</param>
        /// <param name="gM_sism_2018_opt">1= gM = 1, 0 gM > 1 </param>
        /// <param name="unione">0=legno-legno , 1 = acciaio legno</param>
        /// <returns></returns>
        public static double gammaM(int Norma,
                                    String classe_legno,
                                    int colonna_DM2018,
                                    int comb_tipo,
                                    int gM_sism_2018_opt,
                                    int unione = 0)
        {
            // A Norma outside 0, 1 and 2 leaves gammaM at 0.
            double gammaM=0;
            // Any comb_tipo above 0 with the option set returns 1 before the norm or class is
            // looked at. Per the parameter list, this includes the frequent and permanent
            // combinations as well as the seismic ones.
            if (comb_tipo > 0 && gM_sism_2018_opt == 1)
            {
                return 1;
            }
            // Each block starts from a base value, and later ifs override earlier ones, so the
            // order of the checks decides the result.
            if (Norma == 0) // COSTRUZIONI LIGNEE UE
            {
                gammaM = 1.3;
                // The class test is a case-insensitive search for "gl" anywhere in the name. A
                // null classe_legno throws on ToLower for Norma 0, 1 or 2.
                if (classe_legno.ToLower().Contains("gl"))
                {
                    gammaM = 1.25;
                }
            }
            if (Norma == 1) //NTC08
            {
                gammaM = 1.5;
                if (classe_legno.ToLower().Contains("gl"))
                {
                    gammaM = 1.45;
                }
                // For Norma 1, a steel-timber joint (unione 1) with a "gl" class overrides both
                // earlier values with 1.4.
                if (unione==1 && classe_legno.ToLower().Contains("gl"))
                {
                    gammaM = 1.4;
                }

            }
            if (Norma == 2) //NTC18 (o aggiornamenti della normativa)
            {
                // Worked values: column 0 gives 1.5, or 1.45 for "gl". Column 1 gives 1.45, or
                // 1.35 for "gl". Column 2 computes 1.4 or 1.25, but the next check forces 1.5.
                gammaM = 1.5-0.05* colonna_DM2018;
                if (classe_legno.ToLower().Contains("gl"))
                {
                    gammaM = 1.45 - 0.1 * colonna_DM2018;
                }
                if (colonna_DM2018 == 2) //aggiornamenti fine 2021 : medio alto
                {
                    gammaM = 1.5;
                }
                // For a steel-timber joint, 1.5 applies to any class and column, except column 1,
                // which the following check lowers to 1.4.
                if (unione == 1)
                {
                    gammaM = 1.5;
                }
                if (unione == 1 && colonna_DM2018 == 1)
                {
                    gammaM = 1.4;
                }
            }
            return gammaM;
        }

       

        /// <summary>
        /// aggiorna la massa sismica (peso della parete * amm_var * coeff mass) e il peso (peso * amm_zeta) della parete 
        /// mettendo 0 nel campo per il peso proprio se il cordolo dall'architettura
        /// non risulta esistente
        /// </summary>
        /// <param name="parete">la parete da verificare</param>
        /// <returns></returns>
        public static double paretePF_calcola_massa_sismica(ref clParete_PlatformFrame parete, ref clParCalcolo ParCalcolo)
        {
            // The computed values are written into parete.massa_sismica_parete and parete.peso,
            // and into the peso of the matching load.
            double massa_sismica=0;
            // The mass is reset first, so a wall with no load tagged "sovr_parete" ends with a
            // mass of 0. parete.peso keeps its previous value in that case.
            parete.massa_sismica_parete = 0;
            double bruttopesoSLV ;
            double brutto;
            // A num_archivio_std of -1 takes peso_proprio directly as both weight and seismic
            // mass, without loads or ring beam.
            if (parete.num_archivio_std == -1)
            {
                double ll = parete.peso_proprio;
                bruttopesoSLV = ll;
                parete.peso = bruttopesoSLV;
                parete.massa_sismica_parete = bruttopesoSLV;
            }
            else
            {
                //ricerca i carichi definiti per la parete (sovr_parete)
                double gcordolo;
                double cpp;
                // Only the first load tagged "sovr_parete" is used, because the loop breaks after
                // it.
                foreach (clSovraccarico sovr in parete.carichi)
                {
                    //prende il primo perchè tanto vanno trattati in egual maniera
                    if (sovr.tag != "sovr_parete") continue;

                    gcordolo = 0;
                    if (parete.cordolo_solaio.esiste == 1)
                    {
                        // The ring beam weight is b_top_cordolo/1000 × b·h/1e6 × rok/100. Example:
                        // 4000, 200×240 and rok 420 give 4 × 0.048 × 4.2 = 0.8064. When no ring
                        // beam exists it stays 0.
                        brutto = parete.b_top_cordolo() / 1000;
                        brutto = brutto * parete.cordolo_solaio.b * parete.cordolo_solaio.h / 1000000;
                        brutto = brutto * parete.cordolo_solaio.legno.rok / 100;
                        gcordolo = brutto;
                    }
                    sovr.peso = 0;
                    // brutto is reused here as the net area Area_netta/1e6, which multiplies both
                    // load sums below.
                    brutto = parete.Area_netta / 1000000;
                    cpp = sovr.carico.carico_pp;

                    // A carico_pp of -1 is replaced by peso_proprio divided by the net area, and
                    // the result is stored in carico_pp_calcolato. A zero area makes this a double
                    // division by zero, giving Infinity or NaN instead of an exception.
                    if (sovr.carico.carico_pp == -1) // valore di default in caso di carico pp = -1 (non definito)
                    {
                        cpp = parete.peso_proprio / brutto;
                        sovr.carico.carico_pp_calcolato = cpp;
                    }
                    bruttopesoSLV = cpp + sovr.carico.carico_perm;
                    // The combination factor is taken from ArrValPsi2 at index cat_var+2. The
                    // array needs at least cat_var+3 entries, or an IndexOutOfRangeException is
                    // thrown.
                    sovr.carico.carico_psivar = sovr.carico.ArrValPsi2[sovr.carico.cat_var + 2];
                    // Mass = area × (pp + perm + var·psivar + snow·psi_neve) + ring beam. Example:
                    // area 10, pp 0.5, perm 1, var 2, psi 0.3, snow 1, psi_neve 0 give 10 × 2.1 =
                    // 21, plus the ring beam.
                    bruttopesoSLV += sovr.carico.carico_var * sovr.carico.carico_psivar + sovr.carico.carico_neve * sovr.carico.carico_psi_neve;
                    parete.massa_sismica_parete = brutto * bruttopesoSLV + gcordolo;

                    // The weight uses the full variable and snow loads with no factors. With the
                    // same example: 10 × (1.5 + 2 + 1) = 45, plus the ring beam.
                    bruttopesoSLV = cpp + sovr.carico.carico_perm;
                    bruttopesoSLV += sovr.carico.carico_var + sovr.carico.carico_neve *1;
                    parete.peso = brutto * bruttopesoSLV + gcordolo;
                    sovr.peso = parete.peso;
                    
                    break;

                }

            }
            return massa_sismica;
        }

        /// <summary>
        /// importa le sollecitazioni dal file modello di input, per la parete X-Lam
        /// </summary>
        /// <param name="parete"></param>
        /// <param name="mode">=server  = client</param>
        /// <param name="fileXmlDati"></param>
        /// <param name="Combinazioni_carico"></param>
        /// <param name="bsave">salva il file modello, i cui nodi sono usati,</param>
        /// <returns></returns>
        public static Boolean parete_XLAM_importa_sollecitazioni(ref clParete_PlatformFrame parete, String mode,
                                String fileXmlDati, ref List<clCombinazioneCarico> Combinazioni_carico,Boolean bsave)
        {
            if (parete == null) return false;

            // With no combinations, the method warns and returns false before the file is opened.
            if (Combinazioni_carico.Count == 0)
            {
                MessageBox.Show("Mancano le combinazioni di calcolo della struttura.", "soll. pareti XLAM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            String snum = "";


            String fileName = fileXmlDati;
            XmlDocument doc = new XmlDocument();
            // A null XmlResolver stops the loader from fetching external resources such as DTDs
            // referenced by the file.
            doc.XmlResolver = null;
            XmlNode node = null;

            XmlNode xmlNode = null;
            String st;

            st = "";
            if (!File.Exists(fileName))
            {
                st = "Attenzione! non è stato caricato il file dei dati di input del progetto CDS";
                MessageBox.Show(st, "import dati XLam", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // Load is outside the try block, so a malformed file throws to the caller instead of
            // returning false.
            doc.Load(fileName);
            if (doc.ChildNodes.Count < 1 && st == "")
            {


                st = "Attenzione! Non sono stati letti i dati di input del progetto JASP. ";
                MessageBox.Show(st, "import dati XLam", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // The last top-level child is taken as the root element, which skips a leading XML
            // declaration or comment.
            xmlNode = doc.ChildNodes[doc.ChildNodes.Count - 1];

            double db;
            int ity;

            int num_comb;
            int i_par;


            String st_Messaggi = "";
            // All stress data must be under CARICHI/SOLLECITAZIONI_XLAM. Without that node,
            // nothing is cleared and the method returns false.
            XmlNode node_SOLLECITAZIONI_XLAM = xmlNode.SelectSingleNode("CARICHI/SOLLECITAZIONI_XLAM");
            if (node_SOLLECITAZIONI_XLAM == null)
            {
                st_Messaggi += "Non sono stati importati i dati relativi alle sollecitazioni delle pareti XLam";

                MessageBox.Show(st_Messaggi, "import dati XLam", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;

            }
            try
            {
                int iparete = parete.numero;
                // Wall numbers above 1000 are first looked up in DATI_PARETI_XLAM, and the
                // num_imported attribute, when present, replaces the number.
                if (iparete > 1000)
                {
                    node = xmlNode.SelectSingleNode("DATI_PARETI_XLAM/parete[@numero='" + parete.numero.ToString()+ "']");
                    if ((node!= null) && node.Attributes.GetNamedItem("num_imported") != null)
                    {
                        snum = node.Attributes.GetNamedItem("num_imported").Value;
                        iparete = func_converti_string_to_int(snum);
                    }
                }

                // A number that is still above 1000 keeps only its remainder modulo 1000. Example:
                // 2015 gives floor(2.015) = 2, then 2015 − 2000 = 15. The floor value is converted
                // to a string and back before use.
                if (iparete > 1000)
                {
                    db = (double)iparete / 1000;
                    db = func_converti_string_to_db(Math.Floor(db).ToString());
                    db = iparete - 1000 * db;
                    iparete = (int)db;
                }



                // Both Sollecitazioni_combinate and Sollecitazioni_combinate_SLD are cleared here
                // before being filled again below.
                parete.Sollecitazioni_combinate.Clear();
                parete.Sollecitazioni_combinate_SLD.Clear();
                // ListTratti gets a new list here and is filled only while the first combination
                // of this call is processed.
                parete.XLam.ListTratti = new List<double[]>();
                //associa il tratto alla parete
                {
                    // Each matching SOLLECITAZIONI_PARETE_XLAM node is one load combination for
                    // this wall. Nodes without both parete and combinazione attributes are skipped
                    // without a message.
                    foreach (XmlNode nodeSollecitazioni_parete in xmlNode.SelectNodes("CARICHI/SOLLECITAZIONI_XLAM/SOLLECITAZIONI_PARETE_XLAM[@parete='" + iparete.ToString() + "']"))
                    {
                        {
                            if (nodeSollecitazioni_parete.Attributes.GetNamedItem("parete") != null &&
                                nodeSollecitazioni_parete.Attributes.GetNamedItem("combinazione") != null)
                            {
                                snum = nodeSollecitazioni_parete.Attributes.GetNamedItem("parete").Value;
                                i_par = func_converti_string_to_int(snum);
                                snum = nodeSollecitazioni_parete.Attributes.GetNamedItem("combinazione").Value;
                                num_comb = func_converti_string_to_int(snum);

                                clCombinazioneCarico comb;
                                // A combination number with no match in Combinazioni_carico shows
                                // a warning, and that node is skipped. The import goes on with the
                                // others.
                                comb = func_find_combinazione("", num_comb, ref Combinazioni_carico);
                                if (comb == null)
                                {
                                    MessageBox.Show("Impossibile trovare la combinazione di carico " + snum, "soll. pareti XLAM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                else
                                {

                                    double n;
                                    double v;
                                    double m;
                                    double Amax = 0;
                                    double asc_in = 0;
                                    double asc_fin = 0;
                                    String sezione = parete.XLam.sez_verifica;
                                    String sezi = "";
                                    // This first pass takes the first section node that has all
                                    // seven attributes and a quota (×1000) not below Pin[2]. That
                                    // node becomes the verification section and is saved in
                                    // XLam.sez_verifica, and the loop stops there.
                                    foreach (XmlNode nodeSezioni in nodeSollecitazioni_parete.SelectNodes("sezione"))
                                    {
                                        if ((nodeSezioni.Attributes.GetNamedItem("num") != null) &&
                                            (nodeSezioni.Attributes.GetNamedItem("quota") != null) &&
                                            (nodeSezioni.Attributes.GetNamedItem("asc_in") != null) &&
                                            (nodeSezioni.Attributes.GetNamedItem("asc_fin") != null) &&
                                            (nodeSezioni.Attributes.GetNamedItem("N") != null) &&
                                            (nodeSezioni.Attributes.GetNamedItem("T") != null) &&
                                            (nodeSezioni.Attributes.GetNamedItem("M") != null))
                                        {
                                            sezi = nodeSezioni.Attributes.GetNamedItem("num").Value;

                                            db = func_converti_string_to_db(nodeSezioni.Attributes.GetNamedItem("quota").Value);
                                            db = 1000 * db;
                                            if (!(db < parete.Pin[2] ))
                                            {

                                                sezione = sezi;
                                                parete.XLam.sez_verifica = sezi;
                                                if (sezi == sezione) break;
                                            }
                                        }
                                    }
                                    // sezi stays empty only when no node has all seven attributes.
                                    // The section then defaults to "1" at a quota of 0.05.
                                    if (sezi == "")
                                    {
                                        sezione = "1";
                                        parete.XLam.sez_verifica = sezione;
                                        parete.XLam.isez_verifica = 0;
                                        parete.XLam.quota_verifica = 0.05; // un 5 cm
                                    }
                                    //preleva le sollecitazioni di calcolo
                                    ity = nodeSollecitazioni_parete.SelectNodes("sezione[@num='" + sezi + "']").Count;
                                    // ity is the number of nodes with the chosen num. It sizes the
                                    // N, V and M arrays of both records, and with 0 nodes nothing
                                    // is added for this combination.
                                    if (ity != 0)
                                    {
                                        clSollecitazione outSol;
                                        outSol = new clSollecitazione();
                                        outSol.inizializza(ity);
                                        outSol.descrizione = comb.descrizione;
                                        outSol.idurata_carico_min  = comb.idurata_car_min;
                                        outSol.numero  = comb.numero;
                                        outSol.tipo = comb.tipo;
                                        // In the main record, combination types 1 and 2 are
                                        // swapped. The SLD record keeps the original type.
                                        if (comb.tipo == 2) outSol.tipo = 1;
                                        if (comb.tipo == 1) outSol.tipo = 2;
                                        parete.Sollecitazioni_combinate.Add(outSol);

                                        clSollecitazione outSol_SLD;
                                        outSol_SLD = new clSollecitazione();
                                        // The SLD record is added to its list before it is
                                        // initialised. It is the same object, so the list sees the
                                        // values set afterwards.
                                        parete.Sollecitazioni_combinate_SLD.Add(outSol_SLD);
                                        outSol_SLD.inizializza(ity);
                                        outSol_SLD.descrizione = comb.descrizione;
                                        outSol_SLD.idurata_carico_min = comb.idurata_car_min;
                                        outSol_SLD.numero = comb.numero;
                                        outSol_SLD.tipo = comb.tipo;



                                        int i = 0;
                                        // -10000 marks "origin not set yet". The first chosen
                                        // node's asc_in becomes the origin, so segment ends are
                                        // relative to it.
                                        double sez1 = -10000;
                                        foreach (XmlNode nodeSezioni in nodeSollecitazioni_parete.SelectNodes("sezione"))
                                        {
                                            if ((nodeSezioni.Attributes.GetNamedItem("num") != null) &&
                                                (nodeSezioni.Attributes.GetNamedItem("quota") != null) &&
                                                (nodeSezioni.Attributes.GetNamedItem("asc_in") != null) &&
                                                (nodeSezioni.Attributes.GetNamedItem("asc_fin") != null) &&
                                                (nodeSezioni.Attributes.GetNamedItem("N") != null) &&
                                                (nodeSezioni.Attributes.GetNamedItem("T") != null) &&
                                                (nodeSezioni.Attributes.GetNamedItem("M") != null))
                                            {

                                                sezi = nodeSezioni.Attributes.GetNamedItem("num").Value;

                                                
                                                db = func_converti_string_to_db(nodeSezioni.Attributes.GetNamedItem("quota").Value);
                                                db = 1000 * db;
                                                // Nodes below Pin[2] are ignored completely,
                                                // including for the Amax maximum.
                                                if (!(db < parete.Pin[2]))
                                                {
                                                    n = func_converti_string_to_db(nodeSezioni.Attributes.GetNamedItem("N").Value);
                                                    v = func_converti_string_to_db(nodeSezioni.Attributes.GetNamedItem("T").Value);
                                                    m = func_converti_string_to_db(nodeSezioni.Attributes.GetNamedItem("M").Value);
                                                    // Amax is the running maximum of |T| over every node
                                                    // scanned so far at or above Pin[2], whatever its
                                                    // section.
                                                    Amax = Math.Max(Amax, Math.Abs(v));
                                                    if (sezi == sezione)
                                                    {
                                                        ((XmlElement)nodeSezioni).SetAttribute("used", "1");

                                                        // Both abscissae are scaled by 1000, like the quota.
                                                        // The node is marked used="1", and that mark is
                                                        // written back to the file only when bsave is set.
                                                        asc_in = 1000 * func_converti_string_to_db(nodeSezioni.Attributes.GetNamedItem("asc_in").Value);
                                                        asc_fin = 1000 * func_converti_string_to_db(nodeSezioni.Attributes.GetNamedItem("asc_fin").Value);
                                                        if (sez1 == -10000)
                                                            {
                                                                sez1 = asc_in;
                                                            }

                                                        // A count of 1 means the current combination is the
                                                        // first one added in this call, so segments are
                                                        // built only once. Example: asc_in 1.2, asc_fin 3.0
                                                        // with origin 1200 gives {0, 1800, quota, 0, 0}.
                                                        if (parete.Sollecitazioni_combinate.Count == 1)
                                                        {
                                                            parete.XLam.ListTratti.Add(new double[5]{asc_in-sez1,
                                                            asc_fin-sez1, db, 0,0});
                                                        }

                                                        outSol.N[i] = n;
                                                        outSol.V[i] = v;
                                                        outSol.M[i] = m;
                                                        i++;
                                                    }
                                                    else
                                                    {
                                                        // For other sections, scanning stops once the quota
                                                        // is above Pin[2]+h. Until then, slot 0 of the SLD
                                                        // record is overwritten each time, so it keeps the
                                                        // last N and M together with the Amax reached so
                                                        // far.
                                                        db = 1000 * func_converti_string_to_db(nodeSezioni.Attributes.GetNamedItem("quota").Value);
                                                        if (db>parete.Pin[2]+ parete.h )
                                                        {
                                                            break;
                                                        }
                                                        outSol_SLD.N[0] =n;
                                                        outSol_SLD.V[0] = Amax;
                                                        outSol_SLD.M[0] = m;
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
            catch (Exception e2)
            {
                // On an exception, the stress lists may be left partly filled, and the file is not
                // saved.
                MessageBox.Show("Impossibile importare correttamente le sollecitazioni delle pareti X-Lam:\n"+ e2.Message);
                return false;
            }
            // Saving writes the document back over the input file, including the used="1" marks.
            if (bsave) doc.Save(fileXmlDati);

            return true;
        }



        /// <summary>
        /// Splits the wall width 0..b at height quota_mm into the solid stretches between openings.
        /// Each stretch is stored as {x1, x2, quota, 0, 0}.
        /// </summary>
        public static Boolean parete_XLAM_calcola_tratti(ref clParete_PlatformFrame parete, double quota_mm)
        {
            if (parete == null) return false;

            List<double[]> ListaAperture;
            ListaAperture = parete_get_lista_aperture_quota(ref parete, quota_mm);

            int iTratti = ListaAperture.Count;

            // Clear requires ListTratti to exist already, for example from the import above.
            parete.XLam.ListTratti.Clear();
            double x1 = 0;
            double x2 = parete.b;
            // Each opening ends one segment at its left edge and starts the next at its right
            // edge. Example: b 5000 with openings [1000, 2000] and [3000, 3500] gives {0, 1000},
            // {2000, 3000} and {3500, 5000}.
            for (int j = 0; j < iTratti; j++)
            {
                x2 = ListaAperture[j][0];
                parete.XLam.ListTratti.Add(new double[5] { x1, x2, quota_mm,0,0 });
                x1 = ListaAperture[j][1];
            }
            // The last segment runs from the last opening's right edge (0 without openings) to the
            // wall width b.
            parete.XLam.ListTratti.Add(new double[5] { x1, parete.b, quota_mm,0,0 });

            return true;
        }

        /// <summary>
        /// calcola e riosta la lista delle aperture per calcolare la plastifiazioni ottimale delle viti in funzione
        /// dell'apertura
        /// </summary>
        /// <param name="parete"></param>
        /// <param name="quota_mm"></param>
        /// <returns></returns>
        public static List<double[]> parete_get_lista_aperture_quota(ref clParete_PlatformFrame parete, double quota_mm)
        {
            List<double[]> ListaAperture=new List<double[]>();
            // An empty list is returned for a null wall, a wall without openings, or a quota
            // outside the range 0 to below h. With an empty list, the caller builds one stretch
            // spanning the whole width.
            if (parete == null) return ListaAperture;
            if (parete.Aperture.Count == 0) return ListaAperture;
            if (quota_mm >= parete.h) return ListaAperture;
            if (quota_mm<0) return ListaAperture ;
            // parete.Aperture is sorted in place before the scan, and the returned intervals
            // follow that order.
            parete.ordina_aperture();

            double cerchiatura = 0;
            double espansione = 0;
            double xa;
            double xb;

            foreach (clApertura apert in parete.Aperture)
            {
                if (apert.piedritti !=null)
                {
                    cerchiatura = apert.cerchiatura * apert.piedritti.b;
                }
                // When both are present, the lintel height overrides the jamb width as the
                // widening amount.
                if (apert.architrave != null)
                {
                    cerchiatura = apert.cerchiatura * apert.architrave.h;
                }
                // An opening counts when y ≤ quota ≤ y+h (plus espansione). Example: y 0 and h
                // 2100 cut at quota 50, but not at 2500.
                if (apert.y > quota_mm) continue;
                if ((apert.y + apert.h + espansione) < quota_mm) continue;
                //calcola i tratti per ogni apertura
                xa = apert.x - cerchiatura;
                xb = apert.x + apert.b + cerchiatura;
                ListaAperture.Add(new double[2] {xa,xb});



            }
            return ListaAperture;
        }

        /// <summary>
        /// importa la lista delle sezioni orizzontali delle pareti X-Lam
        /// </summary>
        /// <param name="parete"></param>
        /// <param name="mode"></param>
        /// <param name="fileXmlDati"></param>
        /// <returns></returns>
        public static Boolean parete_XLAM_get_lista_sezioni(ref clParete_PlatformFrame parete, String mode, String fileXmlDati)
        {
            if (parete == null) return false;

            String snum = "";


            String fileName = fileXmlDati;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            XmlNode node = null;

            // The list is replaced at the start, so it is empty after any early return false.
            parete.XLam.ListaSezioni = new List<String[]>();

            String st;

            st = "";
            if (!File.Exists(fileName))
            {
                st = "Attenzione! non è stato caricato il file dei dati di input del progetto CDS";
                MessageBox.Show(st, "import dati XLam", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // Load is not wrapped in a try, so a malformed file throws to the caller.
            doc.Load(fileName);

            if (doc.ChildNodes.Count < 1 && st == "")
            {


                st = "Attenzione! Non sono stati letti i dati di input del progetto CDS. ";
                MessageBox.Show(st, "import dati XLam", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            node = doc.ChildNodes[doc.ChildNodes.Count - 1];


            // The lookup is by wall number in GEOMETRIA_XLAM first. If that fails, the
            // num_imported attribute of the wall in DATI_PARETI_XLAM is used as an alternate
            // number.
            XmlNode nodeSezioni = node.SelectSingleNode("CARICHI/GEOMETRIA_XLAM/parete[@parete='" + parete.numero.ToString() + "']");
            if (nodeSezioni == null)
            {
                nodeSezioni = node.SelectSingleNode("DATI_PARETI_XLAM/parete[@numero='" + parete.numero.ToString() + "']");
                if (nodeSezioni != null && nodeSezioni.Attributes.GetNamedItem("num_imported") != null)
                {
                    snum = nodeSezioni.Attributes.GetNamedItem("num_imported").Value;
                    nodeSezioni = node.SelectSingleNode("CARICHI/GEOMETRIA_XLAM/parete[@parete='" + snum + "']");
                }

                if (nodeSezioni == null)
                {
                    return false;
                }
            }




            String sezione;
            String sezione_old;
            String quota;
            String[] sq;
            sq = new String[4] { "", "", "", "" };
            int ic = 0;

            sezione = "";
            sezione_old = "";

            // Consecutive nodes with the same num form one entry {num, first quota, node count,
            // first asc_in}. Example: nums 1, 1, 1, 2 give {"1", q, "3", a} and {"2", q, "1", a}.
            // A num that appears again after another num starts a new entry.
            foreach (XmlNode nodesez in nodeSezioni.SelectNodes("sezione"))
            {
                if ((nodesez.Attributes.GetNamedItem("num") != null) &&
                                            (nodesez.Attributes.GetNamedItem("quota") != null))
                {
                    sezione = nodesez.Attributes.GetNamedItem("num").Value;
                    if (sezione != sezione_old)
                    { // nuova sezione
                        ic = 0;
                        quota = nodesez.Attributes.GetNamedItem("quota").Value;
           
                        sq = new String[4] { sezione, quota, "", "" };
                        parete.XLam.ListaSezioni.Add(sq);
                        sezione_old  = sezione;
                        if (nodesez.Attributes.GetNamedItem("asc_in") != null)
                        {
                            // When the first node of a section has no asc_in, the fourth field
                            // stays "".
                            sq[3] = nodesez.Attributes.GetNamedItem("asc_in").Value;
                        }


                    }
                    ic++;
                    // sq is the array already stored in the list, so updating its count changes
                    // the entry in place.
                    sq[2] = ic.ToString();

                }
            }
            doc = null;

            return true;
        }
    }
}
