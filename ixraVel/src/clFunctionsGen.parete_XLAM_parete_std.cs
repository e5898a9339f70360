/*
 * Static helpers on platform-frame walls and their XLAM data. They spread a wall's per-tratto
 * stresses over its maschi, cut the wall at a given height into solid stretches between openings,
 * reset and rebuild the XLAM sliding-connection option lists from a standard wall, and push one
 * property or a full data set from a standard wall to every wall linked to it through
 * num_archivio_std. The stress routine reads the tratto count from parete.XLam.ListTratti and the
 * maschio count from the first dimension of parete.Arr_Lx. It takes its distribution factors from
 * parete.Xlam_Ni_M_N_rate_maschi_from_tratti. Errors in the stress and copy paths are shown with
 * MessageBox; the stress path also logs them on the wall and returns null.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ixraVel
{
    internal partial class clFunctionsGen
    {
        /// <summary>
        /// funzione da utilizzare per calcolare le sollecitazioni sulle pareti a platform_frame
        /// considerando la loro effettiva suddivisione in maschi
        /// </summary>
        /// <param name="parete"></param>
        /// <param name="ListSoll"></param>
        /// <param name="opt_carico_architravi_eccentrico"></param>
        /// <returns></returns>
        public static List<clSollecitazione> parete_XLAM_get_list_sollecitazioni_x_maschi(ref clParete_PlatformFrame parete,
            List<clSollecitazione> ListSoll, int opt_carico_architravi_eccentrico)
        {
            // questa procedura completa le sollecitazioni della parete con la ripartizione delle sollecitazioni
            // per ogni singolo maschio se la parete già non è formata in modo equivalente

            if (ListSoll == null) { return null; }
            List<clSollecitazione> lstSoll = new List<clSollecitazione>();
            // An empty input gives back an empty list rather than null, so only a null ListSoll
            // makes the caller receive null from this first step.
            if (ListSoll.Count == 0)
            {
                return lstSoll;
            }

            // numero_tratti counts the XLAM tratti and numero_maschi is the number of rows of
            // Arr_Lx. Comparing the two counts chooses between a plain copy and a real
            // redistribution from tratti to maschi.
            int numero_tratti = parete.XLam.ListTratti.Count;
            int numero_maschi = parete.Arr_Lx.GetLength(0);

            // With equal counts no redistribution happens. Each load case is copied one-to-one
            // into a new object sized for numero_maschi, and only Ni and Nf are rescaled by
            // dividing by 1000, so for example Ni = 25000 becomes 25.
            if (numero_maschi == numero_tratti) {
                //la parete è già stata calcolata correttamente 
                // nel caso dei maschi la restituisco semplicemente nella lista delle sollecitazioni per singoli maschi
                foreach (clSollecitazione sll in ListSoll)
                {
                    // Here inizializza runs before the copy with flag 0. The redistribution branch
                    // below runs the two calls the other way round, with flag 1.
                    clSollecitazione sll1 = new clSollecitazione();
                    sll1.inizializza(numero_maschi);
                    sll1.copia_da_sollecitazione(sll, 0, "");
                    lstSoll.Add(sll1);
                    // The loop bound is numero_maschi, so Ni and Nf of sll1 must hold at least
                    // that many entries after the two calls above.
                    for (int j = 0; j < numero_maschi; j++)
                    {
                        sll1.Ni[j] = sll1.Ni[j] / 1000;
                        sll1.Nf[j] = sll1.Nf[j] / 1000;
                    }
                    
                }
                // This branch returns before the tratto-length, opening and net-length checks
                // below, so none of them apply when the counts match.
                return lstSoll;
            }

            /// verifico che le sollecitazioni siano definite per ogni tratto della parete
            if (ListSoll[0].N.Length != numero_tratti)
            {
                // Only the first load case is checked. Its N array must have one entry per tratto,
                // because the loop below reads sll.M by tratto index and takes one factor matrix
                // per tratto.
                string errore = "Impossibile calcolare le sollecitazioni per singoli maschi della parete " + parete.numero.ToString();

                // The error is shown to the user and then logged twice on the wall, under
                // "controlli" and under "verifiche". Returning null leaves the caller with no list
                // at all, which differs from the empty list returned for empty input.
                MessageBox.Show(errore, "calcolo sollecitazioni parete", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                parete.xml_add_msg_marked(errore, "calcolo_soll", "calcolo sollecitazioni pareti",
                    "controlli", true);
                parete.xml_add_msg_marked(errore, "calcolo_soll", "calcolo sollecitazioni pareti",
                    "verifiche", true);
                // Null here means the input could not be mapped to maschi, not that no load cases
                // were given.
                return null;
            }


            /// realizzo la nuova lista di sollecitazioni sui singoli maschi
            {
                // lung_aperture adds up the widths of all openings, and lung_finestre is the solid
                // width left over. For example, b = 4000 with openings of 1200 and 900 leaves
                // 1900, so the method goes on; openings totalling 4000 or more stop it. The net
                // value is used only for this test.
                double lung_aperture = 0;
                foreach (clApertura apert in parete.Aperture)
                {
                    lung_aperture += apert.b;
                }

                double lung_finestre = parete.b - lung_aperture;

                if (lung_finestre <= 0)
                {
                    string errore = "Impossibile calcolare le sollecitazioni per singoli maschi della parete " + parete.numero.ToString();
                    // The message gets a second line naming the zero net length. It then follows
                    // the same show-and-log-twice path as the tratto-count error.
                    errore += ":\n lunghezza netta della parete = 0";
                    MessageBox.Show(errore, "calcolo sollecitazioni parete", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    parete.xml_add_msg_marked(errore, "calcolo_soll", "calcolo sollecitazioni pareti",
                        "controlli", true);
                    parete.xml_add_msg_marked(errore, "calcolo_soll", "calcolo sollecitazioni pareti",
                        "verifiche", true);
                    return null;
                }

                // One matrix per tratto, indexed [maschio, column]. Column 0 multiplies the tratto
                // moment to give Ni and column 1 does the same for Nf; column 2 scales the wall
                // totals of N and V. The list needs numero_tratti entries, each with at least
                // numero_maschi rows, or the indexing below throws.
                List<double[,]> arr_ni_nf_f_riparto = parete.Xlam_Ni_M_N_rate_maschi_from_tratti();


                // The factor matrices are computed once above and reused for every load case. Each
                // input load case yields exactly one output object.
                foreach (clSollecitazione sll in ListSoll)
                {
                    clSollecitazione sll1 = new clSollecitazione();
                    // The copy with flag 1 comes before inizializza(numero_maschi). N, V, Ni and
                    // Nf are then indexed up to numero_maschi - 1, so they must have that length
                    // once both calls are done.
                    sll1.copia_da_sollecitazione(sll, 1, "");
                    sll1.inizializza(numero_maschi);
                    lstSoll.Add(sll1);
                    // The wall totals somma_N and somma_V come from the per-tratto N and V arrays
                    // of the input. They are spread over the maschi only through column 2, while
                    // the moment is taken tratto by tratto.
                    double somma_N = func_calcola_somma_Arrdb(sll.N);
                    double somma_V = func_calcola_somma_Arrdb(sll.V);

                    // For each tratto, every maschio with a non-zero column-2 factor in that
                    // tratto's matrix gets N, V, Ni and Nf assigned. These are assignments, not
                    // sums, so when two tratti both give a maschio a non-zero factor the later
                    // tratto's values stand. A maschio whose factor is zero in every tratto keeps
                    // whatever the copy and inizializza left in it.
                    for (int nt = 0; nt < numero_tratti; nt++)
                    {
                        double[,] arr_i_f_n_rate = arr_ni_nf_f_riparto[nt];
                        // M_eq is this tratto's moment from the input. It reaches the maschi only
                        // through columns 0 and 1 of this same tratto's matrix.
                        double M_eq = sll.M[nt];
                        for (int nm = 0; nm < numero_maschi; nm++)
                        {
                            if (arr_i_f_n_rate[nm, 2] != 0)
                            {
                                sll1.N[nm] = arr_i_f_n_rate[nm, 2] * somma_N;
                                sll1.V[nm] = arr_i_f_n_rate[nm, 2] * somma_V;
                                // Example: a factor row {-0.5, 0.5, 0.25} with M_eq = 10, somma_N
                                // = 40 and somma_V = 8 gives N = 10, V = 2, Ni = -5 and Nf = 5,
                                // before the half-N step below.
                                sll1.Ni[nm] = arr_i_f_n_rate[nm, 0] * M_eq;
                                sll1.Nf[nm] = arr_i_f_n_rate[nm, 1] * M_eq;
                            }
                        }
                    }
                    // Each end of a maschio then gets half of that maschio's N added to its moment
                    // term. Continuing the example, Ni = -5 + 5 = 0 and Nf = 5 + 5 = 10.
                    for (int nm = 0; nm < numero_maschi; nm++)
                    {
                        sll1.Ni[nm] += sll1.N[nm] / 2;
                        sll1.Nf[nm] += sll1.N[nm] / 2;
                    }
                }

                // The output holds one object per input load case, in the same order as ListSoll.
                return lstSoll;
            }

        }

        /// <summary>
        /// Cuts the wall horizontally at height quota_mm and returns the solid stretches between
        /// the openings that the cut crosses. When opt_dividi_x_pannelli is 1 and b_max_pannello is
        /// above 300, the split is made by panel instead and quota_mm plays no part.
        /// </summary>
        public static List<double[]> parete_get_List_Tratti_orizzontali_x_quota(ref clParete_PlatformFrame parete, double quota_mm, int opt_dividi_x_pannelli)
        {
            // la procedura restituisce la lista dei tratti dove ogni elemento è costituito 
            // da tre valori che rappresentano :
            // valore 1 : limite inferiore del tratto
            // valore 2: limite superiore del tratto
            // valore 3: distanza del tratto calcolata come  : valore 2 - valore 1
            if (parete.b_max_pannello > 300 && opt_dividi_x_pannelli == 1) {
                // This branch ignores both quota_mm and the openings and returns the tratti from
                // parete_get_List_Tratti_x_pannelli with option 1. A b_max_pannello of 1250 with
                // option 1 takes this path; exactly 300 does not, since the test is strictly
                // greater.
                return parete_get_List_Tratti_x_pannelli(ref parete, 1);
            }


            List<double[]> lista = new List<double[]>();
            // A cut below the base, a cut above parete.h, or a wall without openings yields the
            // whole wall as one stretch, e.g. {0, 5000, 5000} for b = 5000. Quota 0 and quota h
            // themselves pass this test and go on to the opening scan.
            if (quota_mm < 0 || quota_mm > parete.h || parete.Aperture.Count == 0)
            {
                    lista.Add(new double[] { 0, parete.b, parete.b });
                    return lista;
            }

            // lim_prec is the left end of the next solid stretch. It starts at the wall's left
            // edge and jumps to the right edge of each opening the cut crosses.
            double lim_prec = 0;

            // Openings are scanned in list order, so stretches come out in that order. Widths are
            // positive only if the crossed openings are listed left to right without overlapping.
            // An opening whose x equals lim_prec, such as one starting at the wall edge, adds a
            // zero-width stretch.
            foreach (clApertura Apert in parete.Aperture)
            {
                // l'analisi è fatta aperture per aperture
                if (Apert.y < quota_mm && Apert.y + Apert.h >= quota_mm)
                {
                    // An opening is crossed when its bottom y is strictly below the cut and its
                    // top y + h is at or above it. So a door with y = 0 and h = 2100 is not
                    // crossed at quota 0 but is crossed at quota 2100.
                    lista.Add(new double[] { lim_prec, Apert.x, Apert.x - lim_prec });
                    lim_prec = Apert.x + Apert.b;
                }
            }

            // lo scorrimento sulle varie aperture è finito; se il limite di destra è minore di parete.b, aggiungo un 
            // altro tratto alla lista
            if (lim_prec < parete.b)
            {
                // Example: b = 5000, openings at x = 1000 (b 1200, y 0, h 2100) and x = 3000 (b
                // 800, y 900, h 1200), cut at quota 1000. The result is {0,1000,1000},
                // {2200,3000,800} and, from this line, {3800,5000,1200}. If the last crossed
                // opening ends exactly at b, no trailing stretch is added.
                lista.Add(new double[] { lim_prec, parete.b, parete.b - lim_prec });
            }
            return lista;



        }

        /// <summary>
        /// inizializza la classe XLAM della parete e imposta le variabili di connessione in base alla std 
        /// e alla collocazione della parete
        /// </summary>
        /// <param name="parete"></param>
        /// <param name="parete_std"></param>
        /// <param name="opt_str"></param>
        public static void parete_imposta_opt_scorrimento_da_parete_std(ref clParete_PlatformFrame parete, clParete_PlatformFrame parete_std,
            clStruttura_platform_frame struttura, string opt_str)
        {
            // la procedura inizializza la classe XLAM della parete e imposta le variabili di connessione in base alla std e alla collocazione della parete
            
            if (parete == null) { return; }
            // Walls with a negative tipo are left entirely untouched, including a missing XLam
            // object.
            if (parete.tipo < 0) { return; }    

            // XLam is created on demand, so the resets below always have an object to write to.
            if (parete.XLam == null)
            {
                parete.XLam = new clXLAM();
            }
            // m is the shared index of all the copy loops further down.
            int m;
            // The Vrk_1 and Vrk_1_anc resistance values of five sliding connections are zeroed on
            // every call, whatever the tipo. connscorr_solaio_parete is not among them, although
            // its option list is rebuilt below.
            parete.XLam.connscorr_dir_ca.Vrk_1 = 0;
            parete.XLam.connscorr_dir_ca.Vrk_1_anc = 0;

            // reimposto i valori precedenti di resistenza
            parete.XLam.connscorr_parete_parete.Vrk_1 = 0;
            parete.XLam.connscorr_parete_parete.Vrk_1_anc = 0;

            parete.XLam.connscorr_parete_radice.Vrk_1 = 0;
            parete.XLam.connscorr_parete_radice.Vrk_1_anc = 0;

            parete.XLam.connscorr_parete_solaio.Vrk_1 = 0;
            parete.XLam.connscorr_parete_solaio.Vrk_1_anc = 0;

            parete.XLam.connscorr_radice_ca.Vrk_1 = 0;
            parete.XLam.connscorr_radice_ca.Vrk_1_anc = 0;

            // Option lists are rebuilt only for tipo 0 and 1. Each list is a new array, so earlier
            // contents of opt_arr are dropped; for any other tipo the existing arrays stay as they
            // are.
            if (parete.tipo == 0 || parete.tipo == 1)
            {
                parete.XLam.connscorr_radice_ca.opt_arr = new string[3] { "barre ancorate", "angolari", "piastre a taglio" };

                // The wall-to-radice list always has four slots with slot 1 left null. For tipo 0,
                // slots 2 and 3 are filled; for tipo 1 only "viti" is set and the other three
                // slots stay null.
                parete.XLam.connscorr_parete_radice.opt_arr = new string[4] {
                "viti",
                null,
                null,
                null
            };
                if (parete.tipo == 0)
                {
                    parete.XLam.connscorr_parete_radice.opt_arr[2] = "barre passanti";
                    parete.XLam.connscorr_parete_radice.opt_arr[3] = "piastre a taglio";
                }

                parete.XLam.connscorr_parete_solaio.opt_arr = new string[3] { 
                "viti",
                "barre passanti",
                "piastre a taglio" };

                // The direct-to-concrete list has two entries, while the other lists here have
                // three.
                parete.XLam.connscorr_dir_ca.opt_arr = new string[2] { "barre ancorate", "piastre a taglio" };




                parete.XLam.connscorr_parete_parete.opt_arr = new string[3] {
                "barre passanti",
                "piastre/angolari",
                "viti" };

                // connscorr_solaio_parete gets its option list here even though its resistances
                // were not zeroed above.
                parete.XLam.connscorr_solaio_parete.opt_arr = new string[3] {"viti", "viti a X", "angolari"};
                
                // When a standard wall is given, the lists just built are copied into it. Each
                // goes into a new array of the same length, so the standard wall does not share
                // array instances with this wall.
                if (parete_std != null)
                {
                    // Both early returns catch a wall matched with itself by numero: when this
                    // wall is tagged "std", or when parete_std is not tagged "std". Returning here
                    // also skips the XLAM copy at the end of the method.
                    if (parete.tag == "std" && parete.numero == parete_std.numero) { return; }
                    if (parete_std.tag != "std" && parete.numero == parete_std.numero) { return; }

                    // parete_std.XLam must already exist at this point, since it is not created on
                    // demand the way parete.XLam is above.
                    parete_std.XLam.connscorr_radice_ca.opt_arr = new string[parete.XLam.connscorr_radice_ca.opt_arr.Length];
                    // The same element-by-element copy repeats for six connections, and it carries
                    // along the null slots of the wall-to-radice list.
                    for ( m = 0; m < parete.XLam.connscorr_radice_ca.opt_arr.Length; m++)
                    {
                        parete_std.XLam.connscorr_radice_ca.opt_arr[m] = parete.XLam.connscorr_radice_ca.opt_arr[m];
                    }
                    parete_std.XLam.connscorr_parete_solaio.opt_arr = new string[parete.XLam.connscorr_parete_solaio.opt_arr.Length];
                    for (m = 0; m < parete.XLam.connscorr_parete_solaio.opt_arr.Length; m++)
                    {
                        parete_std.XLam.connscorr_parete_solaio.opt_arr[m] = parete.XLam.connscorr_parete_solaio.opt_arr[m];
                    }
                    parete_std.XLam.connscorr_parete_radice.opt_arr = new string[parete.XLam.connscorr_parete_radice.opt_arr.Length];
                    for (m = 0; m < parete.XLam.connscorr_parete_radice.opt_arr.Length; m++)
                    {
                        parete_std.XLam.connscorr_parete_radice.opt_arr[m] = parete.XLam.connscorr_parete_radice.opt_arr[m];
                    }

                    parete_std.XLam.connscorr_parete_parete.opt_arr = new string[parete.XLam.connscorr_parete_parete.opt_arr.Length];
                    for (m = 0; m < parete.XLam.connscorr_parete_parete.opt_arr.Length; m++)
                    {
                        parete_std.XLam.connscorr_parete_parete.opt_arr[m] = parete.XLam.connscorr_parete_parete.opt_arr[m];
                    }

                    parete_std.XLam.connscorr_dir_ca.opt_arr = new string[parete.XLam.connscorr_dir_ca.opt_arr.Length];
                    for (m = 0; m < parete.XLam.connscorr_dir_ca.opt_arr.Length; m++)
                    {
                        parete_std.XLam.connscorr_dir_ca.opt_arr[m] = parete.XLam.connscorr_dir_ca.opt_arr[m];
                    }
                    parete_std.XLam.connscorr_solaio_parete.opt_arr = new string[parete.XLam.connscorr_solaio_parete.opt_arr.Length];
                    for (m = 0; m < parete.XLam.connscorr_solaio_parete.opt_arr.Length; m++)
                    {
                        parete_std.XLam.connscorr_solaio_parete.opt_arr[m] = parete.XLam.connscorr_solaio_parete.opt_arr[m];
                    }

                }
            }

            // Without a standard wall, only the zeroed resistances and the rebuilt option lists
            // take effect.
            if (parete_std == null) { return; }
            // questo si verifica se si stanno analizzando le pareti della sola parete std
            if (parete.tag == "std" && parete.numero == parete_std.numero) {  return; }
            // This repeats the self-match test for tipo values that skip the block above. The copy
            // goes on when the numeri differ, or when they match but only parete_std is tagged
            // "std". The XLAM data of parete_std is then copied onto this wall with flag false.
            if (parete_std.tag != "std" && parete.numero == parete_std.numero) { return; }

            // in tutti gli altri casi copio le proprietà XLAM dalla parete_std
            parete.XLam.copia_da_parete(ref parete_std, false);
        }


        /// <summary>
        /// funzione per la copia dei parametri dalla parete standard (indice = 0 ),,,
        /// quelle non standard
        /// </summary>
        /// <param name="parete_std"></param>
        /// <param name="struttura"></param>
        /// <param name="data_str"></param>
        public static void pareti_copia_da_parete_std(ref clParete_PlatformFrame parete_std,
            ref clStruttura_platform_frame struttura, string data_str)
        {
            
            // An empty data_str means a full copy: every wall whose num_archivio_std equals
            // parete_std.numero gets all standard data through struttura.func_copia_dati_parstd
            // with "full". Any other string copies just the named property in the switch below.
            if (data_str == "")
            {
                //copia completa dei dati della parete std su tutte le pareti collegate
                if (struttura == null) return;
                foreach (clParete_PlatformFrame muro_2 in struttura.Pareti)
                {
                    if (muro_2.num_archivio_std == parete_std.numero)
                    {
                        struttura.func_copia_dati_parstd(muro_2, "full");
                    }
                }
                return;
            }
            // Scratch reference for the beam copies in the travi_banchina_extra case.
            clTrave bordo_arch_min;
            // The switch runs inside try, so any exception, such as one from a null struttura or a
            // missing sub-object on a wall, stops the copy and is reported by the catch. Walls
            // updated before the failure keep their new values.
            try
            {
                // Each case walks struttura.Pareti and, except "Norma", changes only walls linked
                // to the standard by num_archivio_std == parete_std.numero. A data_str matching no
                // case changes nothing.
                switch (data_str)
                {
                    case "Blocco_HoldDown":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.Blocco_HoldDown = new clBloccoPiastre();
                                // Object-valued properties are not assigned by reference. Each
                                // linked wall gets a new instance, read back from the XML that the
                                // standard's object writes into parete_std.XmlDoc.
                                muro.Blocco_HoldDown.xml_read(parete_std.Blocco_HoldDown.xml_write(ref parete_std.XmlDoc));
                            }
                        }
                        break;
                    case "Blocco_HoldDown.Ancoraggio.tirafondo":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.Blocco_HoldDown.Ancoraggio.tirafondo = new clTirafondo();
                                // Only the tirafondo is replaced. The wall's existing
                                // Blocco_HoldDown and its Ancoraggio must already be present and
                                // are kept.
                                muro.Blocco_HoldDown.Ancoraggio.tirafondo.xml_read(parete_std.Blocco_HoldDown.Ancoraggio.tirafondo.xml_write(ref parete_std.XmlDoc));
                            }
                        }
                        break;
                    case "Blocco_HoldDown.angolare_disposizione":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                // Plain values are assigned directly, with the same linked-wall
                                // filter; most of the cases below follow this pattern.
                                muro.Blocco_HoldDown.angolare_disposizione = parete_std.Blocco_HoldDown.angolare_disposizione;
                            }
                        }
                        break;
                    case "Blocco_HoldDown.angolare_Rz":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.Blocco_HoldDown.angolare_Rz = parete_std.Blocco_HoldDown.angolare_Rz;
                            }
                        }
                        break;
                    case "Blocco_HoldDown.angolare_chiodatura_totale":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.Blocco_HoldDown.angolare_chiodatura_totale = parete_std.Blocco_HoldDown.angolare_chiodatura_totale;
                            }
                        }
                        break;
                    case "piastra_tiedown.numero":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                // Same XML round trip as Blocco_HoldDown, so each linked wall gets
                                // its own new clPiastra.
                                muro.piastra_tiedown = new clPiastra();
                                muro.piastra_tiedown.xml_read(parete_std.piastra_tiedown.xml_write(ref parete_std.XmlDoc));
                                
                            }
                        }
                        break;
                    case "viti_dormiente_fondazione":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                // viti_dormiente_fondazione and its _05 variant are separate
                                // cases. Each one is renewed with its own XML round trip.
                                muro.viti_dormiente_fondazione = new clConnettore();
                                muro.viti_dormiente_fondazione.xml_read(parete_std.viti_dormiente_fondazione.xml_write(ref parete_std.XmlDoc));
                                
                            }
                        }
                        break;
                    case "viti_dormiente_fondazione_05":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.viti_dormiente_fondazione_05 = new clConnettore();
                                muro.viti_dormiente_fondazione_05.xml_read(parete_std.viti_dormiente_fondazione_05.xml_write(ref parete_std.XmlDoc));

                            }
                        }
                        break;
                    case "legno_pannello.tipo_pannello":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.legno_pannello.tipo_pannello = parete_std.legno_pannello.tipo_pannello;
                            }
                        }
                        break;
                    case "rbh_min":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.rbh_min = parete_std.rbh_min;
                            }
                        }
                        break;
                    case "opt_calc_rig":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.opt_calc_rig = parete_std.opt_calc_rig;
                            }
                        }
                        break;
                    case "b_pannello_collab":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.b_pannello_collab = parete_std.b_pannello_collab;
                            }
                        }
                        break;
                    case "Norma":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            // Norma is the only case without the num_archivio_std filter, so every
                            // wall in the structure takes the standard's Norma.
                            muro.Norma = parete_std.Norma;
                        }
                        break;
                    case "klat_montanti_esiste":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.klat_montanti_esiste = parete_std.klat_montanti_esiste;
                                
                            }
                        }
                        break;
                    //Copia semplificata di proprietà in cui il nome della proprietà coincide con il comando string if da eseguire
                    case "pannello_doppio":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.pannello_doppio = parete_std.pannello_doppio;
                            }
                        }
                        break;
                    // The beam, cordolo and montante cases copy one dimension or flag each. The
                    // trave_solaio, cordolo_solaio, montante and trave objects must already exist
                    // on every linked wall.
                    case "trave_solaio.h":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.trave_solaio.h = parete_std.trave_solaio.h;
                            }
                        }
                        break;
                    case "trave_solaio.b":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.trave_solaio.b = parete_std.trave_solaio.b;
                            }
                        }
                        break;
                    case "trave_solaio.esiste":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.trave_solaio.esiste = parete_std.trave_solaio.esiste;
                            }
                        }
                        break;
                    case "cordolo_solaio.h":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.cordolo_solaio.h = parete_std.cordolo_solaio.h;
                            }
                        }
                        break;
                    case "cordolo_solaio.b":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.cordolo_solaio.b = parete_std.cordolo_solaio.b;
                            }
                        }
                        break;
                    case "cordolo_solaio.esiste":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.cordolo_solaio.esiste = parete_std.cordolo_solaio.esiste;
                            }
                        }
                        break;
                    case "cordolo_solaio.scostamenti_fili_0":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                // Only slot 0 of scostamenti_fili is copied here, and slot 2 in
                                // the next case; no other slot is touched by this method.
                                muro.cordolo_solaio.scostamenti_fili[0] = parete_std.cordolo_solaio.scostamenti_fili[0];
                            }
                        }
                        break;
                    case "cordolo_solaio.scostamenti_fili_2":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.cordolo_solaio.scostamenti_fili[2] = parete_std.cordolo_solaio.scostamenti_fili[2];
                            }
                        }
                        break;
                    case "travi_banchina_extra":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                // The list is rebuilt, not shared. Each beam is a new clTrave
                                // carrying only numero, b, h, legno.classe and esiste from the
                                // standard, and every other member keeps the value a new clTrave
                                // has. An empty standard list leaves the wall with an empty list.
                                muro.travi_banchina_extra = new List<clTrave>();
                                foreach (clTrave bordo_arch in parete_std.travi_banchina_extra)
                                {
                                    bordo_arch_min = new clTrave();
                                    bordo_arch_min.numero = bordo_arch.numero;
                                    bordo_arch_min.b = bordo_arch.b;
                                    bordo_arch_min.h = bordo_arch.h;
                                    bordo_arch_min.legno.classe = bordo_arch.legno.classe;
                                    bordo_arch_min.esiste = bordo_arch.esiste;
                                    muro.travi_banchina_extra.Add(bordo_arch_min);
                                }   
                            }
                        }
                        break;
                    case "passo_montanti_interni":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.passo_montanti_interni = parete_std.passo_montanti_interni;
                            }
                        }
                        break;
                    case "numero_montanti_x_pannello":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                // Copying the number of montanti per panel also carries
                                // passo_montanti, so the two stay paired on linked walls.
                                muro.numero_montanti_x_pannello = parete_std.numero_montanti_x_pannello;
                                muro.passo_montanti = parete_std.passo_montanti;
                            }
                        }
                        break;
                    case "montante.h":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.montante.h = parete_std.montante.h;
                            }
                        }
                        break;
                    case "montante.b":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.montante.b = parete_std.montante.b;
                            }
                        }
                        break;
                    case "montante_unico_b":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.montante_unico_b = parete_std.montante_unico_b;
                            }
                        }
                        break;
                    case "trave_intermedia_b":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.trave_intermedia_b = parete_std.trave_intermedia_b;
                            }
                        }
                        break;
                    case "montante_lat_b":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.montante_lat_b = parete_std.montante_lat_b;
                            }
                        }
                        break;
                    case "montante.legno.classe":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                // Only the wood class of the wall's own montante is changed; the
                                // montante object is not replaced.
                                muro.montante.legno.classe = parete_std.montante.legno.classe;
                            }
                        }
                        break;
                    case "montante.nome":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.montante.nome = parete_std.montante.nome;
                                
                            }
                        }
                        break;
                    case "trave.b":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.trave.b = parete_std.trave.b;
                            }
                        }
                        break;
                    case "trave.h":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.trave.h = parete_std.trave.h;
                            }
                        }
                        break;
                    case "trave_0_h":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.trave_0_h = parete_std.trave_0_h;
                            }
                        }
                        break;
                    case "trave_0_h_elev":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.trave_0_h_elev = parete_std.trave_0_h_elev;
                            }
                        }
                        break;
                    case "trave.legno.classe":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.trave.legno.classe = parete_std.trave.legno.classe;
                            }
                        }
                        break;
                    case "trave.nome":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.trave.nome = parete_std.trave.nome;
                            }
                        }
                        break;
                    case "trave.Rz":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.trave.Rz = parete_std.trave.Rz;
                            }
                        }
                        break;
                    case "chiodo.classe":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                // After the class changes, calcola_fu_fy is run on the wall's
                                // chiodo. The chiodo.fuk and chiodo.fy cases below copy their
                                // values directly, with no recomputation.
                                muro.chiodo.classe = parete_std.chiodo.classe;
                                muro.chiodo.calcola_fu_fy();
                            }
                        }
                        break;
                    case "chiodo.dist_a1":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.chiodo.dist_a1 =  parete_std.chiodo.dist_a1;
                            }
                        }
                        break;
                    case "r_passo_chiod_vertic":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.r_passo_chiod_vertic = parete_std.r_passo_chiod_vertic;
                            }
                        }
                        break;
                    case "r_passo_chiod_vertic_bordo":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.r_passo_chiod_vertic_bordo = parete_std.r_passo_chiod_vertic_bordo;
                            }
                        }
                        break;
                    case "chiodo.dh":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.chiodo.dh = parete_std.chiodo.dh;
                            }
                        }
                        break;

                    case "chiodo.dist_a2":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.chiodo.dist_a2 = parete_std.chiodo.dist_a2;
                            }
                        }
                        break;
                    case "chiodo.dist_a4":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.chiodo.dist_a4 = parete_std.chiodo.dist_a4;
                            }
                        }
                        break;
                    case "chiodo.effetto_tirante":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.chiodo.effetto_tirante = parete_std.chiodo.effetto_tirante;
                            }
                        }
                        break;
                    // The two drilling row counts, numero_file_trasv and numero_file_long, are
                    // separate cases, so changing one does not carry the other.
                    case "chiodo.foratura.numero_file_trasv":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.chiodo.foratura.numero_file_trasv = parete_std.chiodo.foratura.numero_file_trasv;
                            }
                        }
                        break;
                    case "chiodo.foratura.numero_file_long":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.chiodo.foratura.numero_file_long = parete_std.chiodo.foratura.numero_file_long;
                            }
                        }
                        break;
                    case "chiodo.fuk":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.chiodo.fuk = parete_std.chiodo.fuk;
                            }
                        }
                        break;
                    case "chiodo.fy":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.chiodo.fy = parete_std.chiodo.fy;
                            }
                        }
                        break;
                    case "chiodo.L":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.chiodo.L = parete_std.chiodo.L;
                            }
                        }
                        break;
                    case "chiodo.Lsec":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.chiodo.Lsec = parete_std.chiodo.Lsec;
                            }
                        }
                        break;
                    case "chiodo.preforatura":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.chiodo.preforatura = parete_std.chiodo.preforatura;
                            }
                        }
                        break;
                    case "chiodo.chiodo_tipo":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                muro.chiodo.chiodo_tipo = parete_std.chiodo.chiodo_tipo;
                            }
                        }
                        break;
                    // A null architrave on the standard's first opening throws inside this case,
                    // and the catch reports it.
                    case "architrave_legno_classe":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                // This break leaves the foreach over walls, not just the current
                                // wall, so with no standard openings no wall is changed. The break
                                // after the loop then ends the switch.
                                if (parete_std.Aperture.Count == 0) { break; }
                                
                                foreach (clApertura Apert in muro.Aperture)
                                {
                                    if (Apert.architrave != null)
                                    {
                                        // Every opening with an architrave on a linked wall takes
                                        // the value of the standard's first opening, Aperture[0],
                                        // whatever the number or order of openings on either wall.
                                        Apert.architrave.legno.classe = parete_std.Aperture[0].architrave.legno.classe;
                                    }
                                }
                            }
                        }
                        break;
                    case "architrave_b":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                // Same early exit as in architrave_legno_classe.
                                if (parete_std.Aperture.Count == 0) { break; }
                                foreach (clApertura Apert in muro.Aperture)
                                {
                                    if (Apert.architrave != null)
                                    {
                                        Apert.architrave.b = parete_std.Aperture[0].architrave.b;
                                        // Piedritti are updated only inside the architrave test,
                                        // so an opening with piedritti but no architrave keeps its
                                        // piedritti.b.
                                        if (Apert.piedritti != null)
                                        {
                                            Apert.piedritti.b = parete_std.Aperture[0].piedritti.b;
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    // This case has the same body as architrave_b: both the architrave width and
                    // the piedritti width come from the standard's first opening.
                    case "piedritti_b":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                if (parete_std.Aperture.Count == 0) { break; }
                                foreach (clApertura Apert in muro.Aperture)
                                {
                                    if (Apert.architrave != null)
                                    {
                                        Apert.architrave.b = parete_std.Aperture[0].architrave.b;
                                        if (Apert.piedritti != null)
                                        {
                                            Apert.piedritti.b = parete_std.Aperture[0].piedritti.b;
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    // Only the architrave height changes; piedritti heights have their own case
                    // below.
                    case "architrave_h":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                if (parete_std.Aperture.Count == 0) { break; }
                                foreach (clApertura Apert in muro.Aperture)
                                {
                                    if (Apert.architrave != null)
                                    {
                                        Apert.architrave.h = parete_std.Aperture[0].architrave.h;
                                    }
                                }
                            }
                        }
                        break;
                    case "piedritti_h":
                        foreach (clParete_PlatformFrame muro in struttura.Pareti)
                        {
                            if (muro.num_archivio_std == parete_std.numero)
                            {
                                if (parete_std.Aperture.Count == 0) { break; }
                                foreach (clApertura Apert in muro.Aperture)
                                {
                                    // Here the piedritti are tested on their own, with no
                                    // architrave test, unlike the width cases above.
                                    if (Apert.piedritti != null)
                                    {
                                        Apert.piedritti.h = parete_std.Aperture[0].piedritti.h;
                                    }
                                }
                                // trave_0_h is copied for each linked wall that is reached here,
                                // even if none of its openings has piedritti.
                                muro.trave_0_h = parete_std.trave_0_h; // la trave inferiore
                            }
                        }
                        break;
                }
            }
            catch (Exception EX)
            {
                // The message names data_str and the exception text. Nothing is rethrown, so the
                // caller gets no sign of the failure beyond the dialog.
                MessageBox.Show("Errore in fase di copia dei dati dalla parete standard sulla pareti collegate :\ndato : " + data_str  + "\n" + EX.Message,
                    "copia dati", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
            }

        }
    }
}
