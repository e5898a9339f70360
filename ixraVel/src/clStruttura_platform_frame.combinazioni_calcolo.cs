/*
 * Builds load combinations for a platform-frame structure and then uses them.
 * CombinazioniSLE_genera derives tipo 2 combinations from each condition's psi0, psi1 and psi2.
 * genera_combinazioni_calcolo_default rebuilds Combinazioni_Carico with tipo 0 and tipo 1
 * combinations whose coeff_comb arrays are indexed like Condizioni_Carico.
 * genera_sollecitazioni_combinate_architravi later weights each wall's per-condition forces with
 * those arrays, and the two sisma/vento queries read them again. Condition roles are recognised by
 * tag text (vento, neve, sisma, eccsisma), and indices 0 and 1 get fixed coefficients, so the
 * order of Condizioni_Carico matters to every method here.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using ixraVel;                                                        

namespace ixraVel
{
    /************************************************************
     * 
     *                      classe struttura
     * 
     ***********************************************************/
    public partial class clStruttura_platform_frame
    {
        // definizione: elenco delle verifiche
        public string[] get_VisRis_VerificheTipi(string opt_ini)
        {
            // Picks one of five fixed name lists from tipo and status_ver_SLO. tipo 2 ignores
            // status_ver_SLO, while tipo 0 and 1 split on whether it is -1 or at least 0. Any
            // other case, such as tipo 3 or status_ver_SLO of -2, leaves the variable null.
            string[] lista_tipi_verifiche = null;

            if (tipo == 2)
            {
                // The tipo 2 list has six names and is chosen whatever status_ver_SLO holds.
                lista_tipi_verifiche = new string[] {
                   "generale",
                   "scorrimento",
                   "ribaltamento",
                   "scorrimento trave radice",
                   "giunzione pannelli",                    // aggiunto 2019.05 corretta 2020.01 - verifiche connessione piattaforme
                   "conn. solaio-parete"                    // aggiunto 2020.12
                };
            }

            if (tipo == 1 && status_ver_SLO == -1)
            {
                // The tipo 1 list has sixteen names, with "ribalt.globale", "ribalt.locale",
                // "instab. kc" and "conn. pareti trasv."; "scorrimento trave radice" sits twelfth
                // here but fourth in the tipo 0 lists, so positions are not shared between tipo
                // values.
                lista_tipi_verifiche = new string[] {
                   "generale",
                   "taglio",
                    "scorrimento",
                    "presso-fless",
                    "ribalt.globale",
                    "ribalt.locale",
                    "spostamenti SLD",
                    "duttilità",
                    "sisma ortogonale",
                    "flessione",
                    "instab. kc",
                    "scorrimento trave radice",
                    "architravi/cordoli",
                    "conn. solaio-parete",              // 2020.12
                    "conn. pareti trasv.",              // 2020.12
                    "deformate"
                };
            }

            if (tipo == 1 && status_ver_SLO >= 0)
            {
                // Same as the -1 list with "spostamenti SLO" inserted before "spostamenti SLD", so
                // every later name moves one position down and the list has seventeen entries.
                lista_tipi_verifiche = new string[] {
                   "generale",
                   "taglio",
                    "scorrimento",
                    "presso-fless",
                    "ribalt.globale",
                    "ribalt.locale",
                    "spostamenti SLO",
                    "spostamenti SLD",
                    "duttilità",
                    "sisma ortogonale",
                    "flessione",
                    "instab. kc",
                    "scorrimento trave radice",
                    "architravi/cordoli",
                    "conn. solaio-parete",              // 2020.12
                    "conn. pareti trasv.",              // 2020.12
                    "deformate"
                };
            }

            if (tipo == 0 && status_ver_SLO == -1)
            {
                // The tipo 0 list has fifteen names, with a single "ribaltamento" and the
                // "dist.conn TD/HD" and "dist.chiodat." entries in place of the tipo 1 specific
                // checks.
                lista_tipi_verifiche = new string[] {
                       "generale",
                   "taglio",
                    "scorrimento",
                    "scorrimento trave radice",
                    "presso-fless",
                    "ribaltamento",
                    "spostamenti SLD",
                    "duttilità",
                    "sisma ortogonale",
                    "flessione",
                    "dist.conn TD/HD",
                    "dist.chiodat.",
                    "architravi/cordoli",
                    "conn. solaio-parete",              // 2020.12
                    "deformate"
                };
            }

            if (tipo == 0 && status_ver_SLO >= 0)
            {
                // Again the -1 list plus "spostamenti SLO" before "spostamenti SLD", sixteen names
                // in all.
                lista_tipi_verifiche = new string[] {
                           "generale",
                   "taglio",
                    "scorrimento",
                    "scorrimento trave radice",
                    "presso-fless",
                    "ribaltamento",
                    "spostamenti SLO",
                    "spostamenti SLD",
                    "duttilità",
                    "sisma ortogonale",
                    "flessione",
                    "dist.conn TD/HD",
                    "dist.chiodat.",
                    "architravi/cordoli",
                    "conn. solaio-parete",              // 2020.12
                    "deformate"
                };
            }

            // With no matching list the result is a one-element array whose only entry is null,
            // not an empty array, so a caller still sees Length 1.
            if (lista_tipi_verifiche == null)
            {
                return new string[1];
            }
            else
            {
                // An empty option string returns the chosen list unchanged. opt_ini must not be
                // null, because a null value fails this test and then reaches Contains.
                if (opt_ini == "")
                {
                    return lista_tipi_verifiche;
                }

                // lato CWood: non cerca
                if(opt_ini.Contains("-CS-"))
                {
                    // When opt_ini contains "-CS-", "PAM" is appended as the last entry through a
                    // list round trip; the six tipo 2 names, for example, become seven.
                    List<string> listaCS = clFunctionsGen.Array_to_list(lista_tipi_verifiche);
                    listaCS.Add("PAM");
                    lista_tipi_verifiche = clFunctionsGen.Array_from_list(listaCS);
                }
               

            }

            // Any other non-empty opt_ini returns the list exactly as chosen above.
            return lista_tipi_verifiche;
        }

        //..................................................................................
        public List<String[]> verifica_regolarità_H()
        {
            // Returns a single row holding a single cell that is always "OK"; no geometry or wall
            // data is read.
            List<String[]> verifiche = new List<string[]>();
            string regolaritàAltezza = "OK";

            verifiche.Add(new string[1]);
            verifiche[0][0] = regolaritàAltezza;
            return verifiche;
        }
        //..................................................................................
        public List<clCombinazioneCarico> CombinazioniSLE_genera(int tipo)
        {
            // Builds tipo 2 combinations. tipo 0 asks for rara, frequente and quasi permanente in
            // that order, 1 for rara only, 2 for frequente only and 3 for quasi permanente only;
            // any other value returns an empty list.
            List<clCombinazioneCarico> combSLE = new List<clCombinazioneCarico>();

            // A null or empty condition list gives an empty result rather than combinations with
            // zero-length arrays.
            if (Condizioni_Carico == null)
            {
                return combSLE;
            }
            int nc = Condizioni_Carico.Count;
            if (nc == 0)
            {
                return combSLE;
            }

            // caso par. vento
            int nvento = 0;
            // Counts conditions whose tag starts with "vento", so every tag must be non-null. The
            // count decides whether wind is spread over separate combinations below.
            foreach (clCondizioneCarico cdc in this.Condizioni_Carico)
            {
                if (cdc.tag.StartsWith("vento"))  // singole condizioni di vento
                    nvento++;
            }

            // rara
            if (tipo == 0 || tipo == 1)
            {
                clCombinazioneCarico cmb = new clCombinazioneCarico();
                // numero is 1-based and taken just before the Add, so each combination is numbered
                // by its final position in the returned list.
                cmb.numero = combSLE.Count + 1;
                cmb.coeff_comb = new double[nc];
                cmb.tipo = 2;
                cmb.tag = "rara";

                // Without wind, one rara combination carries every condition at its psi0.
                if (nvento == 0)
                {
                    for (int i = 0; i < nc; i++)
                    {
                        cmb.coeff_comb[i] = this.Condizioni_Carico[i].psi0;
                    }
                    combSLE.Add(cmb);
                }
                else
                {
                    // cmb con tutte le condizioni a psi0 e vento = 0
                    int ic = 0;

                    // With wind, rara gives one combination with every wind at 0 plus one per wind
                    // condition. Example: conditions G, Q, vento-0, vento-1 give three rara
                    // combinations: both winds at 0, then vento-0 alone at its psi0, then vento-1
                    // alone.
                    cmb = new clCombinazioneCarico();
                    cmb.numero = combSLE.Count + 1;
                    cmb.coeff_comb = new double[nc];
                    cmb.tipo = 2;
                    cmb.tag = "rara";

                    // The combination is added before its coefficients are written; the list keeps
                    // the reference, so the loop below fills the stored object.
                    combSLE.Add(cmb);
                    ic = -1;
                    for (int i = 0; i < nc; i++)
                    {
                        double cf = this.Condizioni_Carico[i].psi0;
                        clCondizioneCarico cdcw = this.Condizioni_Carico[i];
                        if (cdcw.tag.StartsWith("vento")) // singole condizioni di vento
                        {
                            cf = 0;
                        }
                        cmb.coeff_comb[i] = cf;

                    }

                    // cmb aggiuntive del vento singolo
                    for (int k = 0; k < nvento; k++)
                    {
                        // In the k-th extra combination the k-th wind condition, counted in list
                        // order, keeps its psi0, every other wind goes to 0 and non-wind
                        // conditions keep psi0.
                        cmb = new clCombinazioneCarico();
                        cmb.numero = combSLE.Count + 1;
                        cmb.coeff_comb = new double[nc];
                        cmb.tipo = 2;
                        cmb.tag = "rara";

                        combSLE.Add(cmb);
                        ic = -1;
                        for (int i = 0; i < nc; i++)
                        {
                            double cf = this.Condizioni_Carico[i].psi0;
                            clCondizioneCarico cdcw = this.Condizioni_Carico[i];
                            if (cdcw.tag.StartsWith("vento"))  // singole condizioni di vento
                            {
                                // ic restarts at -1 for each k, so the first wind condition met
                                // becomes 0 after this increment and is compared with k = 0.
                                ic++;
                                if (ic != k)
                                {
                                    cf = 0;
                                }

                            }
                            cmb.coeff_comb[i] = cf;
                        }

                    }

                }

            }

            // frequente
            if (tipo == 0 || tipo == 2)
            {
                clCombinazioneCarico cmb = new clCombinazioneCarico();
                cmb.numero = combSLE.Count + 1;
                cmb.coeff_comb = new double[nc];
                cmb.tipo = 2;
                cmb.tag = "frequente";

                // Without wind a single frequente combination uses psi1 for every condition.
                if (nvento == 0)
                {
                    for (int i = 0; i < nc; i++)
                    {
                        cmb.coeff_comb[i] = this.Condizioni_Carico[i].psi1;
                    }
                    combSLE.Add(cmb);

                }
                else
                {
                    // cmb principale
                    int ic = 0;
                    // With wind, frequente produces one combination per wind condition only, each
                    // with that wind at psi1 and the others at 0; unlike rara there is no
                    // combination with all winds at 0. With the four-condition example above, tipo
                    // 0 yields three rara, two frequente and one quasi permanente, numbered 1 to
                    // 6.
                    for (int k = 0; k < nvento; k++)
                    {
                        cmb = new clCombinazioneCarico();
                        cmb.numero = combSLE.Count + 1;
                        cmb.coeff_comb = new double[nc];
                        cmb.tipo = 2;
                        cmb.tag = "frequente";

                        combSLE.Add(cmb);
                        ic = -1;
                        for (int i = 0; i < nc; i++)
                        {
                            // The chained assignment stores psi1 at once; the entry is overwritten
                            // with cf below, so an unselected wind ends at 0.
                            double cf = cmb.coeff_comb[i] = this.Condizioni_Carico[i].psi1;
                            clCondizioneCarico cdcw = this.Condizioni_Carico[i];
                            if (cdcw.tag.StartsWith("vento"))  // singole condizioni di vento
                            {
                                ic++;
                                if (ic != k)
                                {
                                    cf = 0;
                                }

                            }
                            cmb.coeff_comb[i] = cf;
                        }
                    }

                }

            }


            // quasi permanente
            if (tipo == 0 || tipo == 3)
            {
                // Quasi permanente is always a single combination with psi2 for every condition,
                // wind included, whatever nvento is.
                clCombinazioneCarico cmb = new clCombinazioneCarico();
                cmb.numero = combSLE.Count + 1;
                cmb.coeff_comb = new double[nc];
                cmb.tipo = 2;
                cmb.tag = "quasi permanente";

                for (int i = 0; i < nc; i++)
                {
                    cmb.coeff_comb[i] = this.Condizioni_Carico[i].psi2;
                }

                combSLE.Add(cmb);
            }


            return combSLE;
        }
        //..................................................................................

        //
        //..................................................................................
        public void genera_combinazioni_calcolo_default(ref clParCalcolo ParCalcolo)
        {
            // Combinazioni_Carico must be non-null on entry because its Count is read before it is
            // replaced; every earlier combination is then discarded and the list is rebuilt from
            // scratch.
            int ncst = Combinazioni_Carico.Count;        // numero combinazioni precedenti (stai-ultimo stato)
                                                         // azzeru
            this.Combinazioni_Carico = new List<clCombinazioneCarico>();

            // controllo condizioni di carico attive
            if (this.Condizioni_Carico == null)
            {
                // With no conditions, genera_condizioni_calcolo_default is asked to create them;
                // the Count test that follows runs on whatever that call leaves, so
                // Condizioni_Carico must be non-null by then.
                genera_condizioni_calcolo_default(ref ParCalcolo);
            }
            if (this.Condizioni_Carico.Count == 0)
            {
                genera_condizioni_calcolo_default(ref ParCalcolo);
            }


            clCombinazioneCarico cmbC = new clCombinazioneCarico();
            clCondizioneCarico cdcw;

            // ncond fixes the length of every coeff_comb built here, so each array lines up with
            // Condizioni_Carico by index. Later tipo 0 blocks write index 1 directly, so they
            // expect at least two conditions.
            int ncond = this.Condizioni_Carico.Count;

            int nct = 0;
            int ic = 0;
            double csn = 0;
            bool neve_esiste = false;

            // The option is forced to 1 before the tests below read it; ParCalcolo is passed by
            // ref, so the caller sees this value afterwards. The wind count computed next is the
            // number of entries in ParCalcolo.vento_condizioni times vento_esiste: three entries
            // give 3 when vento_esiste is 1 and 0 when it is 0. It does not come from counting
            // wind tags.
            ParCalcolo.opt_genera_cmb_SLU_default = 1;

            // caso par. vento
            int nvento = ParCalcolo.vento_condizioni.Count * ParCalcolo.vento_esiste;

            // caso neve
            for (ic = 0; ic < this.Condizioni_Carico.Count; ic++) // singole condizioni di neve
            {
                // neve_esiste turns true if any tag, index 0 included, contains "neve" anywhere.
                if (this.Condizioni_Carico[ic].tag.Contains("neve"))
                    neve_esiste = true;
            }

            // 1. combinazione tutte q var. psi0
            cmbC = new clCombinazioneCarico();
            // First combination: index 0 at 1.3, later conditions with tipo 0 and carico.durata 0
            // at 1.5, and all others at 0, so variable loads are left out. numero is first taken
            // from the nct counter and then replaced by the list position after the Add, a pattern
            // every combination below repeats; this first one ends with numero 1.
            cmbC.numero = nct++; // this.Combinazioni_Carico.Count;
            cmbC.coeff_comb = new double[ncond];
            cmbC.tipo = 0;          // SLU
            cmbC.coeff_comb[0] = 1.3;   // peso proprio

            for (ic = 1; ic < this.Condizioni_Carico.Count; ic++)      // altre condiz. da 1 a... se sono tutte a psi_0=0.5
            {
                if (this.Condizioni_Carico[ic].tipo == 0 && this.Condizioni_Carico[ic].carico.durata == 0)  // tutte le condizioni permanenti
                {
                    cmbC.coeff_comb[ic] = 1.5;
                }
                else
                {
                    cmbC.coeff_comb[ic] = 0;
                }
            }
            Combinazioni_Carico.Add(cmbC);
            cmbC.numero = Combinazioni_Carico.Count;

            // opzione di generazione in diverse combinazioni alternate

            bool exist_medied = false;
            // exist_medied turns true if any condition from index 1 on has tipo 0 and
            // carico.durata greater than 0 and less than 4. Without one, none of the alternating
            // combinations in this block is built.
            ic = 1;
            for (; ic < this.Condizioni_Carico.Count; ic++)      // altre condiz. da 1 a... se sono tutte a psi_0=0.5
            {
                if ((this.Condizioni_Carico[ic].tipo == 0) && (this.Condizioni_Carico[ic].carico.durata < 4) && (this.Condizioni_Carico[ic].carico.durata > 0))  // medio-lunga durata
                {
                    exist_medied = true;
                }
            }


            if (exist_medied)
            {

                // With option 0 one extra combination sets every tipo 0 condition with durata
                // below 4 to 1.5 and all the rest to 0.
                if (ParCalcolo.opt_genera_cmb_SLU_default == 0)
                {
                    // combinazioni con la sola cond. var. principale:
                    cmbC = new clCombinazioneCarico();
                    cmbC.numero = nct++; //  this.Combinazioni_Carico.Count;                              // il peso proprio sempre allo stesso modo
                    cmbC.coeff_comb = new double[ncond];
                    cmbC.tipo = 0;
                    cmbC.coeff_comb[0] = 1.3;                                           // il peso proprio sempre allo stesso modo
                    ic = 1;
                    for (; ic < this.Condizioni_Carico.Count; ic++)      // altre condiz. da 1 a... se sono tutte a psi_0=0.5                    
                    {
                        if ((this.Condizioni_Carico[ic].tipo == 0) && (this.Condizioni_Carico[ic].carico.durata < 4))  // medio-lunga durata
                        {
                            cmbC.coeff_comb[ic] = 1.5;
                        }
                        else
                        {
                            cmbC.coeff_comb[ic] = 0;                                    // la condiz. variabile psi0 pari a zero in questa comb.
                        }
                    }
                    Combinazioni_Carico.Add(cmbC);
                    cmbC.numero = Combinazioni_Carico.Count;
                }

                // With option 1 three families follow, each with 1.3 on index 0 and 1.5 on index
                // 1. The first has one combination per leading non-sisma, non-vento condition with
                // durata other than 4. The second has one per such condition with durata 4 or
                // more. The third has one per wind entry.
                if (ParCalcolo.opt_genera_cmb_SLU_default == 1)
                {
                    // combinazioni con la sola cond. var. principale:
                    // 1) cond. var non permanenti, non durata istantanea
                    ic = 2;               // le prime due condizioni, peso proprio e var. principale, si sono già considerate prima
                    // The scan starts at index 2 because indices 0 and 1 hold fixed values in
                    // every combination built here.
                    for (; ic < this.Condizioni_Carico.Count; ic++)
                    {
                        cdcw = this.Condizioni_Carico[ic];
                        if (
                            (!cdcw.tag.Contains("sisma")) &&
                            (!cdcw.tag.Contains("vento")) &&
                            (cdcw.carico.durata != 4))
                        {
                            cmbC = new clCombinazioneCarico();
                            cmbC.numero = nct++; // this.Combinazioni_Carico.Count;                              // il peso proprio sempre allo stesso modo
                            cmbC.coeff_comb = new double[ncond];
                            cmbC.tipo = 0;
                            cmbC.coeff_comb[0] = 1.3;                                           // il peso proprio sempre allo stesso modo                    
                            cmbC.coeff_comb[1] = 1.5;                                           // la var. principale
                            // Each companion starts at 1.5 and is zeroed if its tag has sisma or
                            // vento or its durata is 4. The leading condition ic keeps 1.5, and
                            // any other companion still above 0 becomes 1.5 times its psi0,
                            // rounded to two decimals. Example: psi0 0.7 gives 1.05 and psi0 0.5
                            // gives 0.75.
                            for (int ik = 2; ik < this.Condizioni_Carico.Count; ik++)      // altre condiz. da 1 a... se sono tutte a psi_0=0.5
                            {
                                cmbC.coeff_comb[ik] = 1.5;
                                                                                             // sisma/vento
                                if (this.Condizioni_Carico[ik].tag.Contains("sisma"))
                                {
                                    cmbC.coeff_comb[ik] = 0;
                                }
                                if (this.Condizioni_Carico[ik].tag.Contains("vento"))
                                {
                                    cmbC.coeff_comb[ik] = 0;
                                }
                                if (this.Condizioni_Carico[ik].carico.durata == 4) // istantanea
                                {
                                    cmbC.coeff_comb[ik] = 0;
                                }
                                // main 
                                if ((ic != ik) && (cmbC.coeff_comb[ik] > 0))
                                {
                                    // ncat is used directly as an index, so it must lie inside
                                    // ArrValPsi0 for every companion that reaches this step.
                                    csn = Condizioni_Carico[ik].carico.ArrValPsi0[Condizioni_Carico[ik].ncat];
                                    cmbC.coeff_comb[ik] = Math.Round((1.5 * csn), 2);        // condiz oltre la prima a psi0=0.5
                                }
                            }
                            Combinazioni_Carico.Add(cmbC);
                            cmbC.numero = Combinazioni_Carico.Count;

                        }
                    }

                    // 2) cond. ad alternanza breve durata
                    ic = 2;
                    for (; ic < this.Condizioni_Carico.Count; ic++)
                    {
                        cdcw = this.Condizioni_Carico[ic];
                        if (
                            (!cdcw.tag.Contains("sisma")) &&
                            (!cdcw.tag.Contains("vento")) &&
                            (cdcw.carico.durata >= 4))
                        {
                            cmbC = new clCombinazioneCarico();
                            cmbC.numero = nct++; // this.Combinazioni_Carico.Count;                              // il peso proprio sempre allo stesso modo
                            cmbC.coeff_comb = new double[ncond];
                            cmbC.tipo = 0;
                            cmbC.coeff_comb[0] = 1.3;                                           // il peso proprio sempre allo stesso modo                    
                            cmbC.coeff_comb[1] = 1.5;                                           // la var. principale
                            // Unlike the first family, durata 4 companions are not zeroed here, so
                            // instantaneous loads other than the leading one enter at 1.5 times
                            // psi0.
                            for (int ik = 2; ik < this.Condizioni_Carico.Count; ik++)      // altre condiz. da 1 a... se sono tutte a psi_0=0.5
                            {
                                cmbC.coeff_comb[ik] = 1.5;
                                                                                              // sisma/vento
                                if (this.Condizioni_Carico[ik].tag.Contains("sisma"))
                                {
                                    cmbC.coeff_comb[ik] = 0;
                                }
                                if (this.Condizioni_Carico[ik].tag.Contains("vento"))
                                {
                                    cmbC.coeff_comb[ik] = 0;
                                }
                                // main 
                                if ((ic != ik) && (cmbC.coeff_comb[ik] > 0))
                                {
                                    csn = Condizioni_Carico[ik].carico.ArrValPsi0[Condizioni_Carico[ik].ncat];
                                    cmbC.coeff_comb[ik] = Math.Round((1.5 * csn), 2);        // condiz oltre la prima a psi0=0.5
                                }
                            }
                            Combinazioni_Carico.Add(cmbC);
                            cmbC.numero = Combinazioni_Carico.Count;

                        }
                    }


                    // 3) condiz. di vento
                    for (int ivento = 0; ivento < nvento; ivento++)
                    {
                        // One combination per wind entry. Non-wind conditions from index 2 get 1.5
                        // times psi0 and sisma gets 0. Only the wind whose tag contains the
                        // decimal form of ivento keeps 1.5, and all other winds are 0. durata
                        // plays no part here.
                        cmbC = new clCombinazioneCarico();
                        cmbC.numero = nct++; // this.Combinazioni_Carico.Count;                              // il peso proprio sempre allo stesso modo
                        cmbC.coeff_comb = new double[ncond];
                        cmbC.tipo = 0;
                        cmbC.coeff_comb[0] = 1.3;                                           // il peso proprio sempre allo stesso modo                    
                        cmbC.coeff_comb[1] = 1.5;                                           // la var. principale
                        for (int ik = 2; ik < this.Condizioni_Carico.Count; ik++)      // altre condiz. da 1 a... se sono tutte a psi_0=0.5
                        {
                            cmbC.coeff_comb[ik] = 1.5;
                                                                                          // sisma/vento
                            if (!this.Condizioni_Carico[ik].tag.Contains("vento"))
                            {
                                // psi0 is applied before the sisma test, so a sisma condition also
                                // needs a valid ncat here even though it ends at 0.
                                csn = Condizioni_Carico[ik].carico.ArrValPsi0[Condizioni_Carico[ik].ncat];
                                cmbC.coeff_comb[ik] = Math.Round((1.5 * csn), 2);        // condiz oltre la prima a psi0=0.5
                            }
                            if (this.Condizioni_Carico[ik].tag.Contains("sisma"))
                            {
                                cmbC.coeff_comb[ik] = 0;
                            }
                            if (this.Condizioni_Carico[ik].tag.Contains("vento"))
                            {
                                // Wind tags are matched with Contains on ivento, so the wind
                                // conditions must carry their entry number in the tag for one of
                                // them to stay active.
                                if (!this.Condizioni_Carico[ik].tag.Contains(ivento.ToString()))
                                    cmbC.coeff_comb[ik] = 0;
                            }
                        }
                        Combinazioni_Carico.Add(cmbC);
                        cmbC.numero = Combinazioni_Carico.Count;
                    }


                }  // fine if opzione alternativa
            }


            // 2. combinazioni a psi0=0.5
            if (ParCalcolo.opt_genera_cmb_SLU_default == 0)
            {
                // 2.1 - se ci sono colonne di vento si genera una comb. con solo la neve
                if (nvento > 0)
                {

                    // With wind, the snow psi0 is read from vento_carico.ArrValPsi0 at 2 +
                    // ind_vento_neve: index 11, or index 12 when neve_z_slm exceeds 1000.
                    int ind_vento_neve = 9;
                    if (ParCalcolo.neve_z_slm > 1000)
                    {
                        ind_vento_neve = 10;
                    }

                    // vento con psi0 =1
                    if (neve_esiste)
                    {
                        // When snow exists, one combination per wind entry keeps snow and other
                        // non-sisma loads at 1.5. Only the wind tagged exactly "vento-" plus
                        // ivento gets 1.5 times vento_carico.ArrValPsi0 at 2 + cat_var, rounded to
                        // two decimals; every other wind is 0.
                        for (int ivento = 0; ivento < nvento; ivento++)
                        {


                            cmbC = new clCombinazioneCarico();
                            cmbC.numero = nct++; // this.Combinazioni_Carico.Count;                              // il peso proprio sempre allo stesso modo
                            cmbC.coeff_comb = new double[ncond];
                            cmbC.tipo = 0;
                            cmbC.coeff_comb[0] = 1.3;                                           // il peso proprio sempre allo stesso modo                    
                            cmbC.coeff_comb[1] = 1.5;                                           // la var. principale
                            for (int ik = 2; ik < this.Condizioni_Carico.Count; ik++)        // altre condiz. da 1 a... se sono tutte a psi_0=0.5
                            {
                                cmbC.coeff_comb[ik] = 1.5;

                                if (this.Condizioni_Carico[ik].tag.Contains("sisma"))
                                {
                                    cmbC.coeff_comb[ik] = 0;
                                }

                                if (this.Condizioni_Carico[ik].tag.Contains("vento"))

                                {
                                    // ripristina la comb con solo un vento
                                    cmbC.coeff_comb[ik] = 0;

                                    // The whole tag is compared here, so "vento-1" matches ivento
                                    // 1 and "vento-10" does not.
                                    if (this.Condizioni_Carico[ik].tag == ("vento-" + ivento))          // solo il vento numero ivento
                                    {
                                        csn = 1.5 * ParCalcolo.vento_carico.ArrValPsi0[2 + ParCalcolo.vento_carico.cat_var];
                                        cmbC.coeff_comb[ik] = Math.Round((csn), 2);        // condiz oltre la prima a psi0=0.5
                                    }
                                }
                            }
                            Combinazioni_Carico.Add(cmbC);
                            cmbC.numero = Combinazioni_Carico.Count;

                        }
                    }

                    // Whether or not snow exists, one combination per wind entry follows. That
                    // exact wind is at 1.5, other winds and sisma at 0, snow at 1.5 times the psi0
                    // chosen above, and everything else at 1.5. With two wind entries and snow
                    // present the two loops add four combinations.
                    for (int ivento = 0; ivento < nvento; ivento++)
                    {

                        cmbC = new clCombinazioneCarico();
                        cmbC.numero = nct++; // this.Combinazioni_Carico.Count;                              // il peso proprio sempre allo stesso modo
                        cmbC.coeff_comb = new double[ncond];
                        cmbC.tipo = 0;
                        cmbC.coeff_comb[0] = 1.3;                                           // il peso proprio sempre allo stesso modo                    
                        cmbC.coeff_comb[1] = 1.5;                                           // la var. principale
                        for (int ik = 2; ik < this.Condizioni_Carico.Count; ik++)        // altre condiz. da 1 a... se sono tutte a psi_0=0.5
                        {
                            cmbC.coeff_comb[ik] = 1.5;

                            if (this.Condizioni_Carico[ik].tag.Contains("sisma"))
                            {
                                cmbC.coeff_comb[ik] = 0;
                            }

                            // metti neve a 0.5
                            if ((this.Condizioni_Carico[ik].tag.Contains("neve")))
                            {
                                // The snow factor comes from the wind load's psi0 table, not from
                                // the snow condition's own ArrValPsi0.
                                cmbC.coeff_comb[ik] = Math.Round((1.5 * ParCalcolo.vento_carico.ArrValPsi0[2 + ind_vento_neve]), 2);
                            }

                            if (this.Condizioni_Carico[ik].tag.Contains("vento"))
                            {
                                // ripristina la comb con solo un vento
                                cmbC.coeff_comb[ik] = 0;

                                if (this.Condizioni_Carico[ik].tag == ("vento-" + ivento))          // solo il vento numero ivento
                                {
                                    cmbC.coeff_comb[ik] = 1.5;
                                }
                            }
                        }
                        Combinazioni_Carico.Add(cmbC);
                        cmbC.numero = Combinazioni_Carico.Count;
                    }




                }
                else
                {

                    // Without wind, a single combination sets every condition from index 2 to 1.5
                    // and only sisma to 0.
                    cmbC = new clCombinazioneCarico();
                    cmbC.numero = nct++; // this.Combinazioni_Carico.Count;                              // il peso proprio sempre allo stesso modo
                    cmbC.coeff_comb = new double[ncond];
                    cmbC.tipo = 0;
                    cmbC.coeff_comb[0] = 1.3;                                           // il peso proprio sempre allo stesso modo                    
                    cmbC.coeff_comb[1] = 1.5;                                           // la var. principale
                    for (ic = 2; ic < this.Condizioni_Carico.Count; ic++)        // altre condiz. da 1 a... se sono tutte a psi_0=0.5
                    {
                        cmbC.coeff_comb[ic] = 1.5;
                        if (this.Condizioni_Carico[ic].tag.Contains("sisma"))
                        {
                            cmbC.coeff_comb[ic] = 0;
                        }
                    }
                    Combinazioni_Carico.Add(cmbC);
                    cmbC.numero = Combinazioni_Carico.Count;

                }

                // 2.2 - se ci sono condizioni di vario tipo ma anche alcune condizioni di carico verticale si deve
                // generare: peso proprio + una alla volta le condizioni subordinate con psi0=0.5

                // riconoscimento tiipo condizioni:
                // metodo da affinare:
                // 1: get lista famiglie delle var. dalla comb 1
                // 2: get quantità di elementi totali presenti nelle cond. di carico variabili
                // 3: se numero di condizioni su comb.1 > 1 generare

                // aggiunta determinazione:
                List<int> famiglia_var_verticali = new List<int>();

                // Collects the famiglia values of conditions with tipo 0 or 1 and ncat of 2 or
                // more. A value is skipped only if it is positive and already listed, so a
                // famiglia of 0 or below is added once per matching condition and counts toward
                // the total tested below.
                foreach (clCondizioneCarico cond_carico in this.Condizioni_Carico)
                {
                    if (cond_carico.tipo <= 1)                                   //non vento/sisma
                    {
                        if (cond_carico.ncat >= 2)                               // residenziali e sup.
                        {
                            bool esiste = false;
                            foreach (int f in famiglia_var_verticali)             // scansiona famiglie
                            {
                                if ((f == cond_carico.famiglia) && (f > 0))
                                {
                                    esiste = true;
                                }
                            }
                            if (!esiste)
                            {
                                famiglia_var_verticali.Add(cond_carico.famiglia);
                            }
                        }
                    }
                }



                // ok - solo se ci sono condizioni di diverse categorie (es. più residenziali, o residenziali + copertura)
                if (famiglia_var_verticali.Count > 1)
                {
                    // Built only when more than one family is listed, one combination per family;
                    // the loop index walks the families. Conditions from index 2 in that family
                    // stay at 1.5, those in other families drop to 1.5 times their psi0, and sisma
                    // tags, matched case-insensitively, go to 0; wind is not zeroed here. Example:
                    // families 1 and 2 give two combinations, the first with family 2 reduced.
                    for (int ivento = 0; ivento < famiglia_var_verticali.Count; ivento++)
                    {

                        cmbC = new clCombinazioneCarico();
                        cmbC.numero = nct++; // this.Combinazioni_Carico.Count;                              // il peso proprio sempre allo stesso modo
                        cmbC.coeff_comb = new double[ncond];
                        cmbC.tipo = 0;
                        cmbC.coeff_comb[0] = 1.3;                                           // il peso proprio sempre allo stesso modo                    
                        cmbC.coeff_comb[1] = 1.5;                                           // la var. principale
                        for (int ik = 2; ik < this.Condizioni_Carico.Count; ik++)        // altre condiz. da 1 a... se sono tutte a psi_0=0.5
                        { 
                            cmbC.coeff_comb[ik] = 1.5;

                            if (this.Condizioni_Carico[ik].famiglia != (famiglia_var_verticali[ivento]))
                            {
                                // The index 1 entry is set to 1.5 above and never reduced,
                                // whatever its family.
                                csn = Condizioni_Carico[ik].carico.ArrValPsi0[Condizioni_Carico[ik].ncat];
                                cmbC.coeff_comb[ik] = Math.Round((1.5 * csn), 2);        // condiz oltre la prima a psi0=0.5
                            }

                            if (this.Condizioni_Carico[ik].tag.ToLower().Contains("sisma"))
                            {
                                cmbC.coeff_comb[ik] = 0;
                            }
                        }

                        Combinazioni_Carico.Add(cmbC);
                        cmbC.numero = Combinazioni_Carico.Count;

                    }
                }

            }

            

            // 0 - condiz. sismiche con possibilità di eccentricità
            if (ParCalcolo.calcolo_sismico == 1)
            {
                // Each row holds the multipliers for sismaX and sismaY: one direction at full
                // value and the other at 0.3, over every sign choice, eight rows in all.
                double[,] cmbVHSisma = new double[,]
                {
                    {1,0.3},
                    {1,-0.3},
                    {-1,0.3},
                    {-1,-0.3},
                    {0.3,1},
                    {-0.3,1},
                    {0.3,-1},
                    {-0.3,-1}
                };

                // With the vertical option each row is doubled with a sismaZ multiplier of 0.3 and
                // -0.3. Eight more rows with X at ±1, Y at ±0.3 and Z at ±0.3 are then appended,
                // so the table ends with 24 rows of three columns.
                if (ParCalcolo.sisma_verticale_opt == 1)
                {
                    // sisma verticale (accelerazione)
                    List<double[]> lstVVHSisma = new List<double[]>();
                    for (int ik = 0; ik < cmbVHSisma.GetLength(0); ik++)
                    {
                        lstVVHSisma.Add(new double[] { cmbVHSisma[ik, 0], cmbVHSisma[ik, 1], 0.3 });
                        lstVVHSisma.Add(new double[] { cmbVHSisma[ik, 0], cmbVHSisma[ik, 1], -0.3 });
                    }
                    lstVVHSisma.Add(new double[] { 1, 0.3, 0.3 });
                    lstVVHSisma.Add(new double[] { 1, -0.3, 0.3 });
                    lstVVHSisma.Add(new double[] { 1, 0.3, -0.3 });
                    lstVVHSisma.Add(new double[] { 1, -0.3, -0.3 });
                    lstVVHSisma.Add(new double[] { -1, 0.3, 0.3 });
                    lstVVHSisma.Add(new double[] { -1, -0.3, 0.3 });
                    lstVVHSisma.Add(new double[] { -1, 0.3, -0.3 });
                    lstVVHSisma.Add(new double[] { -1, -0.3, -0.3 });

                    // The list is copied back into a rectangular array so the loop below reads
                    // column 2 with the same indexing as the two-column table.
                    cmbVHSisma = new double[lstVVHSisma.Count, 3];
                    for (int ik = 0; ik < lstVVHSisma.Count; ik++)
                    {
                        cmbVHSisma[ik, 0] = lstVVHSisma[ik][0];
                        cmbVHSisma[ik, 1] = lstVVHSisma[ik][1];
                        cmbVHSisma[ik, 2] = lstVVHSisma[ik][2];
                    }

                }

                


                // Sign pairs for eccsismaX and eccsismaY. Only rows 1 to 3 are used below, since
                // row 0 would repeat the base combination's signs.
                double[,] cmbSismaEcc = new double[,]
                {
                    {1,1},
                    {1,-1},
                    {-1,1},
                    {-1,-1}                    
                };

                double eccsismaX = 0;
                double eccsismaY = 0;

                bool exist_ecc_acc = false;

                // Eccentric combinations need both sisma_ecc_acc_tipo equal to 1 and at least one
                // condition whose tag starts with "eccsisma".
                if (ParCalcolo.sisma_ecc_acc_tipo == 1)
                {
                    // 1 - sisma eccentrico per accidentalità strutturale
                    for (ic = 0; ic < this.Condizioni_Carico.Count; ic++)
                    {
                        if (this.Condizioni_Carico[ic].tag.StartsWith("eccsisma"))
                        {
                            exist_ecc_acc = true;
                        }
                    }
                }


                // possibilità di andare in verticale
                bool vertical_mode_sisma = false;
                if (ParCalcolo.sisma_verticale_opt == 1)
                {
                    vertical_mode_sisma = true;
                }

                if (ParCalcolo.sisma_verticale_opt == 1)
                {
                    // If the table has fewer than three columns while the vertical option is on,
                    // an error box is shown and the method returns. The tipo 0 combinations
                    // already added stay in Combinazioni_Carico.
                    if (cmbVHSisma.GetLength(1) < 3)
                    {
                        vertical_mode_sisma = false;
                        {
                            MessageBox.Show("Errore 8844: impossibile generare la matrice delle combinazioni sismiche con sisma verticale attivato!\n\nContattare il servizio di assistenza.", "combinazioni sisma verticale", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                }

                double ecc_acc = 0.05;  // eccentricità di riferimento accidentale
                if (ParCalcolo.sisma_ecc_acc > 0)
                {
                    ecc_acc = ParCalcolo.sisma_ecc_acc;
                }

                // One base combination per table row: nq is 8, or 24 with the vertical option.
                int nq = cmbVHSisma.GetLength(0);
                int nt = cmbVHSisma.GetLength(1);

                for (int iq = 0; iq < nq; iq++)
                {
                    // 1 - comb. sisma sottostimata in direzioni x,y
                    cmbC = new clCombinazioneCarico();
                    // tipo 1 combinations put 1 on indices 0 and 1 and set idurata_car_min to 4.
                    // Each condition from index 2 starts at its ArrValPsi2 at ncat, or at 1 when
                    // ncat is out of range; ncat -1, for example, gives 1.
                    cmbC.numero = nct++;
                    cmbC.coeff_comb = new double[ncond];
                    cmbC.tipo = 1;                                          // SLV
                    cmbC.coeff_comb[0] = 1;                                   // il peso proprio sempre allo stesso modo                    
                    cmbC.coeff_comb[1] = 1;                                   // la var. principale

                    cmbC.idurata_car_min = 4;  // le variabili nella combinazione sismica hanno durata istantanea (.4)

                    for (ic = 2; ic < this.Condizioni_Carico.Count; ic++)    // tutte le condizioni partecipano a psi0 2^ liv.
                    {
                        double caf = 1;

                        int ich = Condizioni_Carico[ic].ncat;
                        if ((ich >= 0) && (ich < Condizioni_Carico[ic].carico.ArrValPsi2.Length))
                        {
                            caf = Condizioni_Carico[ic].carico.ArrValPsi2[ich];
                        }
                        cmbC.coeff_comb[ic] = caf;

                        // Tags sismaX and sismaY are matched exactly and take the row's
                        // multipliers. The same values are remembered in eccsismaX and eccsismaY
                        // for the eccentric conditions.
                        if (Condizioni_Carico[ic].tag == "sismaX")
                        {
                            eccsismaX = cmbVHSisma[iq, 0];
                            cmbC.coeff_comb[ic] = cmbVHSisma[iq, 0];
                        }
                        if (Condizioni_Carico[ic].tag == "sismaY")
                        {
                            eccsismaY = cmbVHSisma[iq, 1];
                            cmbC.coeff_comb[ic] = cmbVHSisma[iq, 1];
                        }
                        if (Condizioni_Carico[ic].tag == "sismaZ")
                        {
                            // sismaZ takes column 2 only in vertical mode, which is the only case
                            // where the table has that column.
                            if (vertical_mode_sisma)
                            {
                                double eccsismaZ = cmbVHSisma[iq, 2];
                                cmbC.coeff_comb[ic] = cmbVHSisma[iq, 2];
                            }
                        }
                        // condiz. eccentrica per accid. strutt.
                        if (exist_ecc_acc && (Condizioni_Carico[ic].tag == "eccsismaX"))
                        {
                            // eccsismaX and eccsismaY copy the last sismaX and sismaY multipliers
                            // seen. They follow the current row only if they come after those
                            // conditions in the list; in the first row, before any is seen, the
                            // value is 0.
                            cmbC.coeff_comb[ic] = eccsismaX;

                        }
                        if (exist_ecc_acc && (Condizioni_Carico[ic].tag == "eccsismaY"))
                        {
                            cmbC.coeff_comb[ic] = eccsismaY;
                        }
                    }
                    Combinazioni_Carico.Add(cmbC);
                    cmbC.numero = Combinazioni_Carico.Count;



                    // 2 - comb. sisma sottostimata in direzioni x,y eccentrici ulteriormente
                    // solo se ecc_acc > 0
                    if (ParCalcolo.sisma_ecc_acc > 0)
                        if (exist_ecc_acc)
                        {
                            // Three more combinations per row copy the base one and flip the
                            // eccentric signs with rows 1 to 3 of cmbSismaEcc. Example: base
                            // eccsismaX 0.3 and eccsismaY 1 give (0.3, -1), (-0.3, 1) and (-0.3,
                            // -1). Eight rows then yield 32 tipo 1 combinations, or 96 with the
                            // vertical option.
                            for (int icmb = 1; icmb < 4; icmb++)            // combinazioni addizionali
                            {
                                clCombinazioneCarico cmbE = new clCombinazioneCarico();
                                cmbE.numero = nct++;
                                cmbE.coeff_comb = new double[ncond];
                                cmbE.tipo = 1;                                          // SLV
                                cmbE.coeff_comb[0] = 1;                                   // il peso proprio sempre allo stesso modo                    
                                cmbE.coeff_comb[1] = 1;                                   // la var. principale

                                cmbE.idurata_car_min = 4;  // le variabili nella combinazione sismica hanno durata istantanea (.4)

                                // The copy starts at index 0, so indices 0 and 1 are copied from
                                // the base combination too and keep the value 1.
                                for (int ik = 0; ik < ncond; ik++)    // tutte le condizioni partecipano a psi0 2^ liv.
                                {

                                    if (Condizioni_Carico[ik].tag == "eccsismaX")
                                    {
                                        cmbE.coeff_comb[ik] = cmbSismaEcc[icmb, 0] * cmbC.coeff_comb[ik];
                                    }
                                    else if (Condizioni_Carico[ik].tag == "eccsismaY")
                                    {
                                        cmbE.coeff_comb[ik] = cmbSismaEcc[icmb, 1] * cmbC.coeff_comb[ik];
                                    }
                                    else
                                    {
                                        cmbE.coeff_comb[ik] = cmbC.coeff_comb[ik];
                                    }
                                }
                                Combinazioni_Carico.Add(cmbE);
                                cmbE.numero = Combinazioni_Carico.Count;
                            }
                        }
                }
            }
        }
        //..................................................................................
        //..................................................................................
        //..................................................................................
        //..................................................................................
        // 2019.07 - aggiunta funzione di generazione delle soll.combinate per verifica terminali architravi/cordoli
        public void genera_sollecitazioni_combinate_architravi(XmlNode xParentNode)
        {
            // reset architravi
            foreach (var par in this.Pareti)
            {
                // Every non-null wall loses its earlier combined results first, so even a call
                // with null Combinazioni_Carico leaves each wall with an empty list.
                if (par != null)
                {
                    par.Sollecitazioni_combinate_aperture_sbalzi = new List<clSollecitazione>();
                }
            }

            if (this.Combinazioni_Carico == null)
                return;

            // Each combination's coeff_comb is read at every index below n_elem_cond, so the
            // combinations must have been built for the current Condizioni_Carico.
            int n_cmb = Combinazioni_Carico.Count;
            int n_elem_cond = this.Condizioni_Carico.Count;
            double coeff_cmb = 0;
            int numero_maschio_errore = 0;

            try
            {

                foreach (clParete_PlatformFrame par in this.Pareti)  // scansiona pareti
                {
                    {
                        if (par != null) // skip pareti nulle
                        {
                            // numero_maschio_errore records the wall being processed so the outer
                            // catch can name it.
                            numero_maschio_errore = par.numero;
                            // in mutuo parere delle parti eseguo per verifica di architravi/cordoli
                            {

                                // Two openings give 4 segments, the size each combined result is
                                // initialised with below.
                                int n_tot = par.Aperture.Count + 2;    // n. aperture + primo seg. + ultimo seg.

                                // soll. aperture/sbalzi
                                try
                                {

                                    // genera sollecitazioni di condizione su architravi e mensole
                                    if (par.Sollecitazioni_aperture_sbalzi.Count != n_elem_cond)
                                    {
                                        // When the count of stored results differs from the number
                                        // of conditions,
                                        // sollecitazioni_condizione_aperture_sbalzi_check is
                                        // called with the conditions by ref before the
                                        // per-condition arrays are indexed by ic.
                                        par.sollecitazioni_condizione_aperture_sbalzi_check(ref Condizioni_Carico);
                                    }
                                    {
                                        // inizializza sollecitazioni per combinazioni
                                        foreach (clCombinazioneCarico cmb in Combinazioni_Carico)
                                        {

                                            var n = cmb.coeff_comb.Length;
                                            // One result per combination, added before it is
                                            // filled and numbered by its 1-based position, so the
                                            // results line up with Combinazioni_Carico by index.
                                            // tipo and idurata_car_min are copied over from the
                                            // combination.
                                            clSollecitazione scmb = new clSollecitazione();
                                            par.Sollecitazioni_combinate_aperture_sbalzi.Add(scmb);

                                            scmb.numero = par.Sollecitazioni_combinate_aperture_sbalzi.Count;
                                            scmb.inizializza(n_tot);
                                            scmb.tipo = cmb.tipo;
                                            scmb.idurata_carico_min = cmb.idurata_car_min;

                                            for (int ic = 0; ic < n_elem_cond; ic++)
                                            {
                                                coeff_cmb = cmb.coeff_comb[ic];
                                                // Linear superposition over the segments: each force
                                                // component adds the condition value times the
                                                // coefficient. Example: M of 2 and 3 under
                                                // coefficients 1.3 and 1.5 gives 2.6 + 4.5 = 7.1; e
                                                // is summed the same way as the forces.
                                                for (int j = 0; j < scmb.M.Length; j++)
                                                {
                                                    // trasferisce dalla aperture al corr. vettore di condiz.le sollecitazioni non gestite.
                                                    // queste, questa è l'ipotesi, esistono anche negli architravi/cordoli/mensole
                                                    if ((par.Sollecitazioni_condizione_aperture_sbalzi[ic].V[j] == 0))
                                                    {
                                                        // Zero V, Ni and Nf entries in the per-condition
                                                        // arrays are filled from
                                                        // Sollecitazioni_aperture_sbalzi. This writes into
                                                        // the wall's stored data, so the filled values
                                                        // remain for later combinations and later calls.
                                                        par.Sollecitazioni_condizione_aperture_sbalzi[ic].V[j] = par.Sollecitazioni_aperture_sbalzi[ic].V[j];
                                                    }
                                                    if ((par.Sollecitazioni_condizione_aperture_sbalzi[ic].Ni[j] == 0))
                                                    {
                                                        par.Sollecitazioni_condizione_aperture_sbalzi[ic].Ni[j] = par.Sollecitazioni_aperture_sbalzi[ic].Ni[j];
                                                    }
                                                    if ((par.Sollecitazioni_condizione_aperture_sbalzi[ic].Nf[j] == 0))
                                                    {
                                                        par.Sollecitazioni_condizione_aperture_sbalzi[ic].Nf[j] = par.Sollecitazioni_aperture_sbalzi[ic].Nf[j];
                                                    }

                                                    // accumulo le sollecitazioni della parete per le comb. di carico per i vari segmenti
                                                    scmb.M[j] += par.Sollecitazioni_condizione_aperture_sbalzi[ic].M[j] * coeff_cmb;
                                                    scmb.N[j] += par.Sollecitazioni_condizione_aperture_sbalzi[ic].N[j] * coeff_cmb;
                                                    scmb.e[j] += par.Sollecitazioni_condizione_aperture_sbalzi[ic].e[j] * coeff_cmb;
                                                    scmb.Nf[j] += par.Sollecitazioni_condizione_aperture_sbalzi[ic].Nf[j] * coeff_cmb;
                                                    scmb.Ni[j] += par.Sollecitazioni_condizione_aperture_sbalzi[ic].Ni[j] * coeff_cmb;
                                                    scmb.V[j] += par.Sollecitazioni_condizione_aperture_sbalzi[ic].V[j] * coeff_cmb;
                                                    scmb.Vort[j] += par.Sollecitazioni_condizione_aperture_sbalzi[ic].Vort[j] * coeff_cmb;
                                                }



                                            }
                                        }
                                    }
                                }
                                catch (Exception c2)
                                {
                                    // A failure on one wall is reported and the loop moves on to
                                    // the next wall. Results already added for that wall stay in
                                    // its list.
                                    MessageBox.Show("impossibile calcolare le sollecitazioni combinate per architravi/sbalzi per la parete " + par.numero.ToString() + "\n " + c2.Message);
                                }

                            }


                        }
                    }

                }
            }
            catch (Exception eg)
            {
                // Reached only by exceptions outside the per-wall try, which stop the remaining
                // walls; the message names the last wall started.
                MessageBox.Show(("Errore in fase di generazione delle sollecitazioni combinate per la verifica di architravi e sbalzi:\n" + "parete n. " + numero_maschio_errore.ToString() + "\n\n" + eg.Message), "sollecitazioni architravi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        //..................................................................................

        // aggiunte funzioni 2019.09 per estrazione check sollecitazioni col vento
        public List<int[]> get_List_condizioni_sisma_vento(int ivento)
        {
            // Returns pairs of list index and numero for conditions whose tag starts with "sisma",
            // plus those starting with "vento" when ivento is 1; any other ivento leaves wind out.
            // Tags starting with "eccsisma" do not start with "sisma" and are not listed.
            List<int[]> lista = new List<int[]>();
            for (int i = 0; i < Condizioni_Carico.Count; i++)
            {
                if (this.Condizioni_Carico[i].tag.StartsWith("sisma"))
                {
                    int[] elem = new int[] { i, Condizioni_Carico[i].numero };
                    lista.Add(elem);
                }

                if ((this.Condizioni_Carico[i].tag.StartsWith("vento")) && ivento == 1)
                {
                    int[] elem = new int[] { i, Condizioni_Carico[i].numero };
                    lista.Add(elem);
                }
            }

            return lista;
        }

        public List<int[]> get_List_combinazioni_sisma_vento(int ivento)
        {
            // Lists, as pairs of index and numero, each combination with a nonzero coefficient on
            // any condition returned by get_List_condizioni_sisma_vento. Example: a tipo 1
            // combination with sismaX at -0.3 is listed, while one whose sisma and wind
            // coefficients are all 0 is not.
            List<int[]> lista = new List<int[]>();

            var vect_condsismavento = get_List_condizioni_sisma_vento(ivento);

            for (int i = 0; i < Combinazioni_Carico.Count; i++)
            {
                var cmb = Combinazioni_Carico[i];

                for (int j = 0; j < vect_condsismavento.Count; j++)
                {
                    // Condition indices from the helper are used directly on coeff_comb, so each
                    // array must cover them. break stops at the first hit, so a combination
                    // appears only once.
                    if (cmb.coeff_comb[vect_condsismavento[j][0]] != 0)
                    {
                        int[] elem = new int[] { i, Combinazioni_Carico[i].numero };
                        lista.Add(elem);
                        break;
                    }
                }
            }

            return lista;
        }


    }
}
