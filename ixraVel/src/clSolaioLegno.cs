/*
 * Models a timber floor that is either beams with boarding (tipo 0) or a single panel (tipo 1),
 * plus an ordered list of extra layers. From these it derives self weight, permanent load,
 * thickness and beam count. Several load routines write defaults back into the fields they read: a
 * zero beam density becomes 400, and a -1 boarding density becomes the beam density. Calling them
 * therefore changes state. controllo_congruenza_carichi_strati compares the computed loads with
 * the explicit ones in carico and may reset those to -1 after asking the user. add_new_strato and
 * strato_move rely on strati_ordina to keep layer numbering consistent, and xml_write and xml_read
 * store and restore the same set of attributes.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ixraVel
{
    /// <summary>
    /// solaio in legno: travi con tavolato (tipo 0) oppure pannello XLAM (tipo 1),
    /// con eventuali strati aggiuntivi e carichi superficiali.
    /// Descrizione  : stringa descrittiva
    /// </summary>
    public class clSolaioLegno
    {

        #region variabili_globali

        public double parete_X0;
        /// <summary>
        /// Selects the build-up: 0 uses trave and the boarding fields, 1 uses xlam_s and xlam_rok;
        /// for any other value s_tot counts only the layers and h_trave returns 0.
        /// </summary>
        public int tipo;//0=classico, 1 = XLAM
        public double scostVert;
        /// <summary>
        /// May be null; h_trave then falls back to xlam_s, and xml_read creates it only when an
        /// xlam node is present.
        /// </summary>
        public clXLAM xlam; //l'oggetto xlam specifico è qui.

        /// <summary>
        /// 0 means the load-mismatch dialog may still be shown; the dialog sets -1 on No and 1 on
        /// Yes, and any non-zero value suppresses later dialogs. It is not serialized.
        /// </summary>
        public int iasked;//è stato chiesto all'utente di adeguare i carichi secondo quelli definiti dallo stratigrafico?        

        /// <summary>
        /// Offset subtracted from L before counting beams in travi_numero.
        /// </summary>
        public double travi_Xin;

        public double Tot_permanenente;
        public double Tot_variabile;
        public double Tot_neve;
        public double Tot_pproprio;
        public double massa_sismica;
        public XmlNode xVerifica = null;
        public XmlNode xPG = null;

        public int numero = 1;
        public string descrizione = "solaio in legno";
        public string nome = "solaio";
        public int esiste = 1;
        public double L = 4000;
        public clTrave trave = new clTrave();
        /// <summary>
        /// Serialized under the attribute name travi_vert.
        /// </summary>
        public int travetti_verticali = 1;
        public double travi_passo = 600;
        public double tavolato_h = 50;
        /// <summary>
        /// -1 means the boarding density is not set: the self-weight routines replace it with the
        /// beam density and store that back in this field.
        /// </summary>
        public double tavolato_rok = -1;
        public double xlam_s = 200;
        public double xlam_rok = 500;
        public double s = 200;
        public List<clStratoSolaio> List_strati = new List<clStratoSolaio>();
        public clCarico carico = new clCarico();
        public string tag = "";
        /// <summary>
        /// -1 means no explicit self weight; calcola_carichi then stores the computed value in
        /// carico.carico_pp.
        /// </summary>
        public double peso_proprio_espl = -1;
        /// <summary>
        /// Six values rescaled in place by ricalcola_Fsism_da_tipo; they are not written by
        /// xml_write.
        /// </summary>
        public double[] Fh_versism = new double[6];
        public double status_verifica_gen = -1;
        public XmlDocument XmlDoc = new XmlDocument();

        #endregion

        #region variabili calcolate per la definizione del solaio : non servono alla serializzazione e sono indepentendi dai calcoli di verifica
        /// <summary>
        /// string : 2D block name
        /// </summary>
        public string blk3Dname { get { return "solaio_" + numero.ToString() + "_blk3D"; } set { } }
        /// <summary>
        /// Both block names depend only on numero, so renumbering a floor renames its blocks; the
        /// empty setters discard assignments.
        /// </summary>
        public string blk2Dname { get { return "solaio_" + numero.ToString() + "_blk2D"; } set { } }
        /// <summary>
        /// Returns an RGB triple as text; a negative num selects this floor's own numero, 1 to 4
        /// map to fixed colours and any other value to the last grey-blue one.
        /// </summary>
        public string color(int num)
        {
            if (num < 0)
                num = numero;

            if (num == 1)
                return "(191,96,0)"; //marrone
            if (num == 2)
                return "(169,191,197)";
            if (num == 3)
                return "(255,121,131)";
            if (num == 4)
                return "(160,204,121)";

            return "(148,162,180)";
        }
        //ggiunti 16.5.2016
        #region nuovi
        //c-----------------------------------------------------------------
        public double peso_propio_calcolato_2()
        {
            // Returns the structure weight plus every layer whose tipo is not 1 and whose peso_sp
            // is positive; for tipo 0 the structure is the beams spread over their spacing plus
            // the boarding, for tipo 1 only the panel.
            double ppropio = 0;
            double lordo = 0;
            double pe, pe0;

            // A zero beam density is replaced by 400 and stored in the material, so later calls
            // and other routines also see 400.
            if (trave.legno.rok == 0)
                trave.legno.rok = 400;

            // Example: rok 400, b 120, h 200 give 400*120*200/1000000 = 9.6; with travi_passo 600
            // the next line gives 0.01*9.6/0.6 = 0.16 per square metre.
            pe = trave.legno.rok * trave.b * trave.h / 1000000;
            pe = 0.01 * pe / (travi_passo / 1000);//x solaio c/casetta

            lordo = tavolato_rok;

            // The -1 sentinel is resolved by writing the beam density into tavolato_rok, so this
            // call changes the field and a later xml_write saves the copied value.
            if (tavolato_rok == -1)
            {
                tavolato_rok = trave.legno.rok;
                lordo = tavolato_rok;
            }

            // Example: density 400 and boarding 50 give 0.01*400*50/1000 = 0.2, so the default
            // floor totals 0.2 + 0.16 = 0.36 before layers.
            pe0 = 0.01 * lordo * tavolato_h / 1000; //x solaio c/casetta

            ppropio = pe0 + pe * 1;

            // For a panel floor the beam and boarding values are discarded; the defaults 500 and
            // 200 give 0.01*500*200/1000 = 1.0.
            if (tipo == 1)
                ppropio = 0.01 * xlam_rok * xlam_s / 1000;

            double somma_kN_m2 = 0;

            //considero anche eventuali pesi supplementari
            foreach (clStratoSolaio strato in List_strati)
            {
                if (strato == null)
                    continue;
                // A layer with zero or negative peso_sp is skipped even if it has peso_mq, because
                // this test runs before peso_tot_kN_m2 could use peso_mq.
                if (strato.peso_sp <= 0.0)//peso solaio x spess. mm di spessore
                    continue;

                // Layers with tipo 1 are left to permanente_calcolato_kNmq_2; a tipo other than 0
                // and 1 is counted both here and there.
                if (strato.tipo != 1)
                {
                    somma_kN_m2 += strato.peso_tot_kN_m2();
                }
            }

            ppropio = ppropio + somma_kN_m2;

            return ppropio;
        }
        //c-----------------------------------------------------------------
        public double peso_propio_calcolato_no_strati()//16.5.2016
        {
            // Gives the same structure weight as peso_propio_calcolato_2 without layers and
            // without the 400 default, so a zero beam density gives zero beam weight here; the
            // boarding -1 sentinel is still resolved and stored.
            double ppropio = 0;
            double pe, pe0;

            pe = trave.legno.rok * trave.b * trave.h / 1000000;
            pe = 0.01 * pe / (travi_passo / 1000);//x solaio c/casetta

            double lordo = tavolato_rok;

            if (tavolato_rok == -1)
            {
                tavolato_rok = trave.legno.rok;
                lordo = tavolato_rok;
            }

            pe0 = 0.01 * lordo * tavolato_h / 1000; //x solaio c/casetta

            ppropio = pe0 + pe * 1;

            if (tipo == 1)
                ppropio = 0.01 * xlam_rok * xlam_s / 1000;



            return ppropio;
        }
        //c-----------------------------------------------------------------
        public double permanente_calcolato_kNmq_2()
        {
            // Sums every non-null layer whose tipo is not 0, with no test on peso_sp;
            // controllo_congruenza_carichi_strati compares the result with carico.carico_perm.
            double somma_kN_m2 = 0;

            //considero anche eventuali pesi supplementari
            foreach (clStratoSolaio strato in List_strati)
            {
                if (strato == null)
                    continue;

                if (strato.tipo != 0)
                {
                    somma_kN_m2 += strato.peso_tot_kN_m2();
                }
            }

            return somma_kN_m2;

        }
        //c-----------------------------------------------------------------
        public double peso_proprio_KNmq()
        {
            // The computed value includes layers and applies the density defaults as a side
            // effect.
            double pp = peso_propio_calcolato_2();
            // In automatic mode the larger of the computed and explicit values wins: computed 0.36
            // against explicit 0.5 gives 0.5, and an explicit -1 leaves the computed value.
            if (trave.Carico_solaio.solaio_carico_automatico == 1) //peso proprio max fra strati, carico indicato o eseguito
                return Math.Max(pp, carico.carico_pp);
            else
            {//il peso proprio non può essere inferiore a quello indicato nel caso fosse indicato : invece aggiungo quanto definito da strati

                // Otherwise a positive explicit value overrides the computed one even when it is
                // smaller; zero or -1 falls back to the computed value.
                if (carico.carico_pp > 0.0)
                    return carico.carico_pp;

                return pp;

            }
        }
        //c-----------------------------------------------------------------
        public double permanente_kNmq()
        {
            // A positive explicit permanent load wins; otherwise the result is the same layer sum
            // as permanente_calcolato_kNmq_2.
            if (carico.carico_perm > 0)
                return carico.carico_perm;

            double somma_kN_m2 = 0;

            //considero anche eventuali pesi supplementari
            foreach (clStratoSolaio strato in List_strati)
            {
                if (strato == null)
                    continue;

                if (strato.tipo != 0) //in legno gli strati sono sempre permanenti.
                {
                    somma_kN_m2 += strato.peso_tot_kN_m2();
                }
            }
            return somma_kN_m2;
        }
        #endregion
        //ggiunti 16.5.2016---------------------------------------------------------

        /// <summary>
        /// spessore totale del solaio
        /// </summary>
        /// <returns></returns>
        public double s_tot()
        {
            // Structure thickness plus every layer, whatever its position; layers are not
            // null-checked here.
            double somma = 0;

            if(tipo == 0)
                somma = trave.h + tavolato_h;

            if (tipo == 1)
                somma = xlam_s;

            foreach (clStratoSolaio strato in List_strati)
            {
                somma = somma + strato.spessore;

            }
            return somma;
        }
        /// <summary>
        /// spessore totale della trave
        /// </summary>
        /// <returns></returns>
        public double h_trave()
        {
            // For a panel, the xlam object's own thickness takes precedence over xlam_s when the
            // object exists; any tipo other than 0 or 1 returns 0.
            double somma = 0;

            if (tipo == 0)
                return trave.h;
            if (tipo == 1)
                somma = xlam_s;

            if (tipo == 1 && xlam != null)
                somma=xlam.spessore();
            return somma;
        }
        public int travi_numero()
        {
            double somma = 0;

            int ntravi = 0;

            // One beam at the start and one per full spacing up to L minus one beam width.
            // Example: L 4000, travi_Xin 0, b 120, travi_passo 600 give floor(3880/600)+1 = 6+1 =
            // 7; when L is short enough the count drops to zero or below.
            somma = L - travi_Xin - trave.b;

            ntravi = (int)Math.Floor(somma / travi_passo) + 1;

            return ntravi;
        }
        #endregion

        #region routines solaio

        /// <summary>
        /// inserisce solaio con dati di default
        /// </summary>
        public void inizializza()
        {
            // Resets the beam section, material class, spacing and carico distribution to
            // defaults; tipo, the layers and the other load values are left as they are.
            trave.b = 120;
            trave.h = 200;
            trave.legno.classe = "GL24h";
            trave.legno.utente = 0;
            travi_passo = 600;
            carico.distribuito = true;

            trave.Ltravever = 0.0;

            // A fresh XmlDocument replaces any previous one.
            XmlDoc = new XmlDocument();
        }
        public void inizializza_carichi()
        {

        }
        /// <summary>
        /// restituisce 1 se rileva qualche discordanza da annullare
        /// //2=solo incongruenza, senza segnalazioni
        /// </summary>
        /// <returns></returns>
        public int controllo_congruenza_carichi_strati()
        {
            // Return codes: 0 means no mismatch, 1 means the user accepted the computed values,
            // and 2 means a mismatch remains (declined or already asked). With no layers, the bare
            // self-weight flag (0 or 1) is returned and no dialog is shown.
            int controllo_incongruenza = 0; //ok

            string messaggio = "";

            if (this == null)
                return 0;//nulla da controllare

            int incongr_pp = 0;
            int incongr_psp = 0;


            //ricavo valori nominali
            double nominal_pp = peso_propio_calcolato_2();
            // Computing these nominal values can write the density defaults back into trave and
            // tavolato_rok.
            double nominal_permanente = permanente_calcolato_kNmq_2();//considera anche eventuali pesi propri dei transetti:
                                                                      //bitume, pietrisco, etc.

            carico.carico_psivar = carico.ArrValPsi2[carico.cat_var + 2];

            // Before comparing, the psi factors in carico are refreshed: carico_psivar comes from
            // ArrValPsi2 at cat_var+2, categories 11 and 12 force snow category 0 and 1, and the
            // snow psi is read at carico_neve_cat+11.
            if (carico.cat_var == 11)
                carico.carico_neve_cat = 0;
            if (carico.cat_var == 12)
                carico.carico_neve_cat = 1;

            int index = carico.carico_neve_cat + 9;

            double psi2 = carico.ArrValPsi2[index + 2];
            carico.carico_psi_neve = psi2;

            //congruenza carichi su solaio

            if ((carico.carico_pp >= 0.0) && (nominal_pp > 0.00) && Math.Abs(carico.carico_pp - nominal_pp) > 0.1 && nominal_pp > 0.0)
                incongr_pp = 1; //incongruenza su carico solaio.

            // The self-weight flag is set only when the explicit value is not negative, the
            // computed one is positive and they differ by more than 0.1. Explicit 0.5 against
            // computed 0.36 differs by 0.14 and is flagged, while -1 never is.
            if (List_strati.Count == 0)//non non ho strati, non serve andare oltre
                return incongr_pp;

            // Same 0.1 tolerance for the permanent load, checked only when layers exist.
            if ((carico.carico_perm >= 0.0) && (nominal_permanente > 0.0) && Math.Abs(carico.carico_perm - nominal_permanente) > 0.1 && nominal_permanente > 0.0 && (List_strati.Count > 0))
                incongr_psp = 1; //incongruenza su carico solaio.

            if (incongr_pp + incongr_psp == 0)
                return 0;


            if (incongr_psp + incongr_pp > 0.0)
            {
                messaggio = "Incongruenza carichi solaio tipo n. " + numero.ToString() + " (" + descrizione + ").\n\n";
                messaggio += "I valori assegnati esplicitamente al peso proprio e/o sovraccarico permanente del solaio differiscono dai rispettivi valori ";
                messaggio += "calcolati in base agli strati assegnati:\n\n";
                // 2 stays the result unless the user answers Yes below.
                controllo_incongruenza = 2;
            }
            if (incongr_pp > 0)
            {
                messaggio = messaggio + " - peso proprio indicato : " + carico.carico_pp.ToString(clFunctionsGen.string_format_decimale(2)) +
                    " kN/m2 \n" +
                    " - peso proprio calcolato : " + nominal_pp.ToString(clFunctionsGen.string_format_decimale(2)) + " kN/m2 \n\n";
            }
            if (incongr_psp > 0)
            {
                messaggio = messaggio + " - sovr. perm. indicato : " + carico.carico_perm.ToString(clFunctionsGen.string_format_decimale(2)) +
                            " kN/m2 \n" +
                            " - sovr. perm. calcolato : " + nominal_permanente.ToString(clFunctionsGen.string_format_decimale(2)) + " kN/m2 \n\n";
            }
            messaggio = messaggio + "Vuoi adeguare i dati?\n - SI : adotta i valori calcolati \n - NO : utilizza i valori assegnati esplicitamente\n\n\n";
            messaggio = messaggio + "(Nota : è sempre possibile usare i valori calcolati automaticamente assegnando il valore -1 al peso proprio o carico permanente esplicito)";
            // The dialog opens only while iasked is 0; after No (-1) or Yes (1), later calls with
            // a mismatch skip it and return 2.
            if (iasked == 0) //non cumulare più richieste x ogni iterazione
            {
                //impostato a no dall'utente anche solo per una richiesta : non torno più a chiedere
                DialogResult ret = MessageBox.Show(messaggio, "controllo congruenza carichi solaio",
                   MessageBoxButtons.YesNo,
                   MessageBoxIcon.Question);
                if (ret == DialogResult.No)
                    iasked = -1;

                if (ret == DialogResult.Yes)
                {
                    //abilito calcolo automatico x il caso di modifica degli strati --> pp e carico carico_perm vengono presi come i calcolati
                    carico.carico_pp = -1;
                    // With both explicit values at -1, peso_proprio_KNmq and permanente_kNmq fall
                    // back to the values computed from structure and layers from now on.
                    carico.carico_perm = -1;//ricalcola...
                    iasked = 1;
                    controllo_incongruenza = 1;//il caso eguagliato
                }
            }

            return controllo_incongruenza;
        }
        public clStratoSolaio add_new_strato()
        {
            // The list is renumbered before the helper picks a number. The new layer is then
            // appended at the end without re-sorting and keeps the default tipo 1 and posizione 1.
            clStratoSolaio myStrato = new clStratoSolaio();
            //identifico l'ordine della numerazione

            strati_ordina("");//x sicurezza, riordino la lista in base al numero assegnato.
            myStrato.numero = clFunctionsGen.get_new_num_stratosolaio(ref List_strati, 1);

            myStrato.descrizione = "strato " + myStrato.numero.ToString();

            List_strati.Add(myStrato);

            return myStrato;
        }

        /// <summary>
        /// An empty key orders by position and renumbers, "numero" only sorts, and any other key
        /// leaves the list untouched.
        /// </summary>
        public void strati_ordina(string order_by)//numero crescente
        {
            // Layers are split by the sign of numero, each group is sorted ascending, and lower
            // layers are placed first. Lower layers become -n..-1 and upper ones 1..m, so -7, -2,
            // 0, 5 become -2, -1, 1, 2 and a 0 turns into 1.
            if (order_by == "")//ordine di posizione
            {
                List<clStratoSolaio> Strati_sotto = new List<clStratoSolaio>();
                List<clStratoSolaio> Strati_sopra = new List<clStratoSolaio>();

                foreach (clStratoSolaio strato in List_strati)
                {
                    if (strato.numero >= 0)
                        Strati_sopra.Add(strato);
                    if (strato.numero < 0)
                        Strati_sotto.Add(strato);

                }

                Strati_sotto.Sort((f1, f2) => Comparer<int>.Default.Compare
                                            (f1.numero, f2.numero));

                Strati_sopra.Sort((f1, f2) => Comparer<int>.Default.Compare
                                            (f1.numero, f2.numero));
                //svuoto
                List_strati.Clear();

                //ricarico in ordine

                int kount = Strati_sotto.Count;
                for (int i = 0; i < kount; i++)
                {
                    clStratoSolaio strato = Strati_sotto[i];
                    strato.numero = -(kount - i);
                    List_strati.Add(strato);
                }

                kount = Strati_sopra.Count;
                for (int i = 0; i < kount; i++)
                {
                    clStratoSolaio strato = Strati_sopra[i];
                    strato.numero = i + 1; ;
                    List_strati.Add(strato);
                }




            }
            // Sorting by numero keeps the existing numbers unchanged.
            if (order_by == "numero")//numero crescente
            {
                List_strati.Sort((f1, f2) => Comparer<int>.Default.Compare
                                            (f1.numero, f2.numero));

            }

        }
        /// <summary>
        /// restituisce la somma dello spessore di tutti gli strati,
        /// eventualmente dei soli strati superiori o inferiori alla trave
        /// </summary>
        /// <param name="superiori">>0 considera numero ordine>=0    ==0:tutti   <0: numero ordine <0</param>
        /// <returns></returns>
        public double spessore_strati(int superiori)//ok
        {
            if (List_strati == null)
                return 0;

            if (List_strati.Count == 0)
                return 0;


            // Any positive argument means upper layers only, and any negative one becomes -1. The
            // documented "0 = all" case stays 0, so every layer is summed.
            if (superiori > 0)
                superiori = 1;
            if (superiori < 0)
                superiori = -1;

            double somma = 0;

            // After normalising, 1 sums layers with numero >= 0, -1 sums those with numero <= 0
            // and 0 sums all; a layer numbered 0 is counted by both 1 and -1.
            foreach (clStratoSolaio strato in List_strati)
            {
                if ((strato.numero >= 0) || (superiori != 1))//sup del solaio
                {
                    if ((strato.numero <= 0) || (superiori >= 0))
                    {
                        somma = somma + strato.spessore;
                    }
                }
            }

            return somma;
        }
        public void strato_move(int strato_num, clStratoSolaio strato)
        {
            if (strato == null)
                return;

            // A target at or beyond the list size sets numero to Count+10. That is larger than any
            // number strati_ordina assigns, so the layer ends up last and becomes the highest
            // upper layer, even if it was a lower one.
            if (strato_num >= List_strati.Count)
            {
                //inserisco in coda
                strato.numero = List_strati.Count + 10;
                strati_ordina("");
                return;
            }


            // Otherwise a copy replaces the layer. With false, copy_from_strato leaves numero at
            // the default 1, and posizione is not copied either. strato_num is 1-based, so 0 or
            // less makes Insert throw. A layer that is not in the list is still inserted as a
            // copy.
            clStratoSolaio new_strato = new clStratoSolaio();
            new_strato.copy_from_strato(strato, false);
            List_strati.Remove(strato);

            List_strati.Insert(strato_num - 1, new_strato);

            // strati_ordina sorts by numero, so the copy's final place follows its number 1 rather
            // than the insert index, and its order against another layer numbered 1 is not fixed
            // by List.Sort.
            strati_ordina("");


        } //move_strato

        public void calcola_carichi()
        {
            // Prepares carico for surface loads: the variable psi from ArrValPsi2 at cat_var+2,
            // unit kN/m2, numero 0 and distributed mode. carico_pp then ends as
            // peso_propio_calcolato_2() when peso_proprio_espl is -1, and as peso_proprio_espl
            // otherwise.
            double pe, pe0;
            pe = trave.b * trave.h * trave.legno.rok / 1000000;
            pe = 1000 * pe / travi_passo;//x solaio c/casetta
            //mi torna un peso in kN/m2 relativo alla sola zona di influenza.

            pe0 = trave.legno.rok * tavolato_h / 1000; //x solaio c/casetta

            carico.carico_psivar = carico.ArrValPsi2[carico.cat_var + 2];

            carico.UM = "kN/m2";
            carico.numero = 0;
            carico.distribuito = true; //carichi superficiali !!!

            double peso_specifico_xTot = peso_proprio_espl;

            if (peso_proprio_espl == -1)
                peso_specifico_xTot = (pe + pe0) / 100;

            carico.carico_pp = peso_specifico_xTot;

            carico.carico_pp = peso_propio_calcolato_2();

            // Only the exact -1 sentinel selects the computed value; any other number, including 0
            // or other negatives, is stored as given.
            if (peso_proprio_espl == -1)
            {
                carico.carico_pp = peso_propio_calcolato_2();
                return;//
            }

            carico.carico_pp = peso_proprio_espl;

        }
        public int ricalcola_Fsism_da_tipo(int new_tipo, double rate_travetti)
        {
            // Rescales all six Fh_versism entries in place and returns 1 on every path. Target 0
            // multiplies by the spacing in metres (600 gives 0.6) and target 1 by its inverse
            // (1000/600 ≈ 1.667), so converting to 0 then to 1 restores the values. Any other
            // target leaves them unchanged.
            double moltiplicatore = 1;

            if (new_tipo == 0)//solaio 
                moltiplicatore = travi_passo / 1000;
            if (new_tipo == 1)
                moltiplicatore = 1000 / travi_passo;

            // A positive rate_travetti replaces the spacing factor, but only when converting to 0.
            if (rate_travetti > 0 && new_tipo == 0)
                moltiplicatore = rate_travetti;
            // A null array is recreated as six zeros, so the scaling then has no effect.
            if (Fh_versism == null)
                Fh_versism = new double[6];

            for (int i = 0; i < Fh_versism.Length; i++)
            {
                Fh_versism[i] = (Fh_versism[i] * moltiplicatore);
            }

            return 1;
        }//ricalcola_Fsism_da_tipo
        #endregion

        /// <summary>
        /// copia parziale di un altro solaio
        /// </summary>
        /// <param name="b_geometria">copia geometria e materiale travi, tavolato, riparti,strati</param>
        /// <param name="b_L">copia luce</param>
        /// <param name="b_carichi">copia carichi esplicitati per l'utente</param>
        /// <param name="solaio">solaio sorgente</param>
        public void copia_da_solaio(bool b_geometria, bool b_L, bool b_carichi, ref clSolaioLegno solaio,
            ref List<clMaterialeLegno> Archivio_Legno)
        {
            // Each flag copies an independent group of fields; tipo, numero, the layers and the
            // xlam object are not copied by any of them.
            if (b_L)
            {
                L = solaio.L;
                // The beam span is copied together with the floor span, so the two stay paired.
                trave.L = solaio.trave.L;
            }

            if (b_geometria)//clSolaioLegno
            {
                // The material is rebuilt from the source class only when this floor's material is
                // not user-defined (utente 0); a user material keeps its properties while the
                // section is still overwritten.
                if (trave.legno.utente == 0)
                {
                    trave.legno = clFunctionsGen.legno_definisci_materiale_da_classe(solaio.trave.legno.classe, 0, ref Archivio_Legno);
                }
                trave.b = solaio.trave.b;
                trave.h = solaio.trave.h;
                tavolato_h = solaio.tavolato_h;
                tavolato_rok = solaio.tavolato_rok;

                xlam_rok = solaio.xlam_rok;
                xlam_s = solaio.xlam_s;


                travi_passo = solaio.travi_passo;
            }

            if (b_carichi)//clsolaio : carichi del solaio
            {
                // calcola_carichi runs after the loads are copied, so carico_pp is decided by the
                // copied explicit value. A source -1 gives a value computed from this floor's own
                // geometry; otherwise the source value is kept.
                peso_proprio_espl = solaio.peso_proprio_espl;
                carico.copia_da_carico(solaio.carico);

                calcola_carichi();
            }

        }
        #region Serializzazione

        public XmlNode xml_write(ref XmlDocument xDoc)
        {
            // Builds a SolaioLegno element in xDoc but does not attach it, so the caller must
            // append the returned node. Scalars become attributes via ToString(). trave and carico
            // go through their own writers and func_xml_copia_nodo under the names xml_read looks
            // up. iasked, Fh_versism, status_verifica_gen and the XmlNode fields are not written.
            XmlNode root;

            //capostipite
            root = xDoc.CreateElement("SolaioLegno");
            ((XmlElement)root).SetAttribute("numero", numero.ToString());
            ((XmlElement)root).SetAttribute("descrizione", descrizione);
            ((XmlElement)root).SetAttribute("nome", nome);
            ((XmlElement)root).SetAttribute("tipo", tipo.ToString());

            ((XmlElement)root).SetAttribute("esiste", esiste.ToString());
            ((XmlElement)root).SetAttribute("L", L.ToString());
            ((XmlElement)root).SetAttribute("parete_X0", parete_X0.ToString());

            XmlNode xchild;
            xchild = trave.xml_write(ref xDoc);
            XmlNode ichild = clFunctionsGen.func_xml_copia_nodo(xDoc, "trave", xchild, true, true, true, "");
            root.AppendChild(ichild);


            ((XmlElement)root).SetAttribute("travi_passo", travi_passo.ToString());
            ((XmlElement)root).SetAttribute("travi_vert", travetti_verticali.ToString());
            ((XmlElement)root).SetAttribute("tavolato_h", tavolato_h.ToString());
            ((XmlElement)root).SetAttribute("tavolato_rok", tavolato_rok.ToString());
            ((XmlElement)root).SetAttribute("s", s.ToString());
            ((XmlElement)root).SetAttribute("scostVert", scostVert.ToString());
            ((XmlElement)root).SetAttribute("xlam_s", xlam_s.ToString());
            ((XmlElement)root).SetAttribute("xlam_rok", xlam_rok.ToString());

            xchild = carico.xml_write(ref xDoc);
            ichild = clFunctionsGen.func_xml_copia_nodo(xDoc, "carico", xchild, true, true, true, "");
            root.AppendChild(ichild);

            ((XmlElement)root).SetAttribute("travi_Xin", travi_Xin.ToString());

            ((XmlElement)root).SetAttribute("Tot_permanenente", Tot_permanenente.ToString());
            ((XmlElement)root).SetAttribute("Tot_variabile", Tot_variabile.ToString());
            ((XmlElement)root).SetAttribute("Tot_neve", Tot_neve.ToString());
            ((XmlElement)root).SetAttribute("Tot_pproprio", Tot_pproprio.ToString());
            ((XmlElement)root).SetAttribute("tag", tag.ToString());


            ((XmlElement)root).SetAttribute("peso_proprio_espl", peso_proprio_espl.ToString());
            ((XmlElement)root).SetAttribute("massa_sismica", massa_sismica.ToString());


            //lista strati

            xchild = xDoc.CreateElement("ListStrati");
            // Each layer becomes an s child whose text is the pipe-separated string from
            // get_string; null entries are skipped, and the order follows List_strati.
            root.AppendChild(xchild);//ListStrati

            foreach (clStratoSolaio myStrato in List_strati)
            {
                if (myStrato == null)
                    continue;

                ichild = xDoc.CreateElement("s");
                xchild.AppendChild(ichild);
                ichild.InnerText = myStrato.get_string();
            }

            // The xlam node is written only when the object exists; without it, xml_read leaves
            // xlam as it was.
            if (xlam != null)
            {
                xchild = xDoc.CreateElement("xlam"); root.AppendChild(xchild);
                xlam.xml_write(xchild);
            }

            return root;
        }
        public void xml_read(XmlNode xN)
        {

            string s_work = "";
            XmlNode tN;

            // Every attribute is optional and a missing one keeps the current field value, so
            // reading into a used object mixes old and loaded data. A conversion error shows a
            // message, and reading then continues with the next item.
            if (xN.Attributes.GetNamedItem("numero") != null)
            {
                try
                {
                    this.numero = clFunctionsGen.func_converti_string_to_int
                        (xN.Attributes.GetNamedItem("numero").Value);
                }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del solaio in legno.\n" +
                    " Errore in fase di lettura.\n\n" + ex.Message); }
            }

            if (xN.Attributes.GetNamedItem("descrizione") != null)
            {
                try
                {
                    this.descrizione = xN.Attributes.GetNamedItem("descrizione").Value;
                }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del solaio in legno.\n" +
                    " Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("nome") != null)
            {
                try
                {
                    this.nome = xN.Attributes.GetNamedItem("nome").Value;

                }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del solaio in legno.\n" +
                    " Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("tipo") != null)
            {
                try
                {
                    this.tipo = clFunctionsGen.func_converti_string_to_int
                        (xN.Attributes.GetNamedItem("tipo").Value);

                }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del solaio in legno.\n" +
                    " Errore in fase di lettura.\n\n" + ex.Message); }
            }


            if (xN.Attributes.GetNamedItem("esiste") != null)
            {
                try
                {
                    this.esiste = clFunctionsGen.func_converti_string_to_int
                        (xN.Attributes.GetNamedItem("esiste").Value);
                }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del solaio in legno.\n" +
                    " Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("L") != null)
            {
                try
                {
                    this.L = clFunctionsGen.func_converti_string_to_db
                        (xN.Attributes.GetNamedItem("L").Value);
                }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del solaio in legno.\n" +
                    " Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("s") != null)
            {
                try
                {
                    this.s = clFunctionsGen.func_converti_string_to_db
                        (xN.Attributes.GetNamedItem("s").Value);
                }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del solaio in legno.\n" +
                    " Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("parete_X0") != null)
            {
                try
                {
                    this.parete_X0 = clFunctionsGen.func_converti_string_to_db
                        (xN.Attributes.GetNamedItem("parete_X0").Value);
                }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del solaio in legno.\n" +
                    " Errore in fase di lettura.\n\n" + ex.Message); }
            }

            // numero is read before this point, so the message names the loaded floor number; a
            // missing trave node leaves the current beam unchanged.
            tN = xN.SelectSingleNode("trave");
            if (tN == null)
                MessageBox.Show("Impossibile leggere i dati della trave del solaio " + numero.ToString());
            else
                trave.xml_read(tN);

            if (xN.Attributes.GetNamedItem("travi_passo") != null)
            {
                try
                {
                    this.travi_passo = clFunctionsGen.func_converti_string_to_db
                        (xN.Attributes.GetNamedItem("travi_passo").Value);
                }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del solaio in legno.\n" +
                    " Errore in fase di lettura.\n\n" + ex.Message); }
            }

            if (xN.Attributes.GetNamedItem("travi_vert") != null)
            {
                try
                {
                    this.travetti_verticali = clFunctionsGen.func_converti_string_to_int
                        (xN.Attributes.GetNamedItem("travi_vert").Value);
                }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del solaio in legno.\n" +
                    " Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("tavolato_h") != null)
            {
                try
                {
                    this.tavolato_h = clFunctionsGen.func_converti_string_to_db
                        (xN.Attributes.GetNamedItem("tavolato_h").Value);
                }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del solaio in legno.\n" +
                    " Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("tavolato_rok") != null)
            {
                try
                {
                    this.tavolato_rok = clFunctionsGen.func_converti_string_to_db
                        (xN.Attributes.GetNamedItem("tavolato_rok").Value);
                }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del solaio in legno.\n" +
                    " Errore in fase di lettura.\n\n" + ex.Message); }
            }

            // Errors on the two panel fields are swallowed without a message, leaving the previous
            // value.
            if (xN.Attributes.GetNamedItem("xlam_rok") != null)
            {
                try
                {
                    this.xlam_rok = clFunctionsGen.func_converti_string_to_db
                        (xN.Attributes.GetNamedItem("xlam_rok").Value);

                }
                catch (Exception) { }
            }

            if (xN.Attributes.GetNamedItem("xlam_s") != null)
            {
                try
                {
                    this.xlam_s = clFunctionsGen.func_converti_string_to_db
                        (xN.Attributes.GetNamedItem("xlam_s").Value);

                }
                catch (Exception) { }
            }



            if (xN.Attributes.GetNamedItem("scostVert") != null)
            {
                try
                {
                    this.scostVert = clFunctionsGen.func_converti_string_to_db
                        (xN.Attributes.GetNamedItem("scostVert").Value);
                }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del solaio in legno.\n" +
                    " Errore in fase di lettura.\n\n" + ex.Message); }
            }


            // A missing carico node keeps the current loads after the message.
            tN = xN.SelectSingleNode("carico");
            if (tN == null)
                MessageBox.Show("Impossibile leggere i dati della trave del solaio " + numero.ToString());
            else
                carico.xml_read(tN);




            if (xN.Attributes.GetNamedItem("travi_Xin") != null)
            {
                try
                {
                    this.travi_Xin = clFunctionsGen.func_converti_string_to_db
                        (xN.Attributes.GetNamedItem("travi_Xin").Value);

                }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del solaio in legno.\n" +
                    " Errore in fase di lettura.\n\n" + ex.Message); }
            }


            if (xN.Attributes.GetNamedItem("Tot_permanenente") != null)
            {
                try
                {
                    this.Tot_permanenente = clFunctionsGen.func_converti_string_to_db
                        (xN.Attributes.GetNamedItem("Tot_permanenente").Value);
                }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del solaio in legno.\n" +
                    " Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("Tot_variabile") != null)
            {
                try
                {
                    this.Tot_variabile = clFunctionsGen.func_converti_string_to_db
                        (xN.Attributes.GetNamedItem("Tot_variabile").Value);

                }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del solaio in legno.\n" +
                    " Errore in fase di lettura.\n\n" + ex.Message); }
            }

            if (xN.Attributes.GetNamedItem("Tot_neve") != null)
            {
                try
                {
                    this.Tot_neve = clFunctionsGen.func_converti_string_to_db
                        (xN.Attributes.GetNamedItem("Tot_neve").Value);

                }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del solaio in legno.\n" +
                    " Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("Tot_pproprio") != null)
            {
                try
                {
                    this.Tot_pproprio = clFunctionsGen.func_converti_string_to_db
                        (xN.Attributes.GetNamedItem("Tot_pproprio").Value);

                }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del solaio in legno.\n" +
                    " Errore in fase di lettura.\n\n" + ex.Message); }
            }

            if (xN.Attributes.GetNamedItem("tag") != null)
            {
                try
                {

                    this.tag = xN.Attributes.GetNamedItem("tag").Value;
                }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del solaio in legno.\n" +
                    " Errore in fase di lettura.\n\n" + ex.Message); }
            }

            if (xN.Attributes.GetNamedItem("peso_proprio_espl") != null)
            {
                try
                {
                    this.peso_proprio_espl = clFunctionsGen.func_converti_string_to_db
                        (xN.Attributes.GetNamedItem("peso_proprio_espl").Value);
                }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del solaio in legno.\n" +
                    " Errore in fase di lettura.\n\n" + ex.Message); }
            }
            if (xN.Attributes.GetNamedItem("massa_sismica") != null)
            {
                try
                {
                    this.massa_sismica = clFunctionsGen.func_converti_string_to_db
                        (xN.Attributes.GetNamedItem("massa_sismica").Value);
                }
                catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati del solaio in legno.\n" +
                    " Errore in fase di lettura.\n\n" + ex.Message); }
            }


            // Unlike the attributes, the layer list is always replaced, so a node without
            // ListStrati leaves the floor with no layers.
            List_strati = new List<clStratoSolaio>();


            tN = xN.SelectSingleNode("ListStrati");
            if (tN != null)//ListStrati
            {
                clStratoSolaio myStrato;

                // Every child is parsed whatever its element name; set_value reports its own parse
                // errors and the layer is added even after one.
                foreach (XmlNode sN in tN.ChildNodes)
                {
                    s_work = sN.InnerText;
                    myStrato = new clStratoSolaio();
                    myStrato.set_value(s_work);
                    List_strati.Add(myStrato);
                }
            }

            tN = xN.SelectSingleNode("xlam");

            if (tN != null)
            {
                // An existing xlam object is reused and filled from the node; a new one is created
                // only when the field is null.
                if (xlam == null)
                    xlam = new clXLAM();

                clXLAM myXlam = xlam;
                myXlam.xml_read(tN);
            }
        }
        #endregion
    }
}
