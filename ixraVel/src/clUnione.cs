/*
 * Holds the settings and computed check results for one connection and keeps an XML tree whose
 * sections sit under a ROOT element. inizializza_unione has to run first: it builds or reattaches
 * that tree, and the check code reads xVerifiche from it. status_verifica_calcola walks the
 * bulloni, scarpe, sherpas, travi, piastre and blocchiPiastre held by the object. It folds their
 * ductility and distance results into status fields and may add messages. status_set_report runs
 * that method and then records a summary message, while the other members derive gammaMu, a
 * display name, the lowest floor-load safety factor over beams, and new aste_gen entries.
 */
using System;
using System.Windows.Forms;
using System.Xml;


namespace ixraVel
{
    [Serializable]
    public partial class clUnione
    {
        public int capriata_num;
        public int versione;
        public int prescrizioni_stampa;
        public int note_stampa;
        /// <summary>
        /// Read by status_verifica_calcola: the overstrength check runs only when this is 1, Norma
        /// is 2 and gRd is above 1.
        /// </summary>
        public int sisma;
        public int fuoco_show;
        public int fuoco_verifica_opt;
        public double fuoco_verifica_status;
        public double fuoco_tf;
        public clFuoco Fuoco;
        public int num_cmb_crit;
        public int carichi_nodo_show;
        public int carichi_nodo_stampa;
        public int opt_viewLoads_LocGlob;
        public int idurata_carico_min;
        public double Kser;
        public double kmod;
        /// <summary>
        /// Written only by the gammaMu setter; the getter never reads it.
        /// </summary>
        double _gammaMu;
        /// <summary>
        /// Recomputed on every read from Norma, colonna2018, combinazione_tipo and gM_sism_2018,
        /// with an empty second argument and 1 as the sixth. When LC is positive, the gammaM_FC
        /// variant is called and also receives LC and FC_espl; when LC is zero or negative, plain
        /// gammaM is called.
        /// </summary>
        public double gammaMu
        {
            get
            {
                double gamma = 0;
                if (LC > 0)
                {
                    gamma = clFunctionsGen.gammaM_FC(Norma, "", colonna2018, combinazione_tipo, gM_sism_2018, 1, LC, FC_espl);
                }
                else
                {
                    gamma = clFunctionsGen.gammaM(Norma, "", colonna2018, combinazione_tipo, gM_sism_2018, 1);
                }
                return gamma;
            }
            set
            {
                _gammaMu = value;
            }
        }
        public double FC_espl;
        public int LC;
        public int colonna2018;
        public int gM_sism_2018;
        public int combinazione_tipo;
        public int piastre_verifica_dist_max;

        /// <summary>
        /// Must run before status_verifica_calcola, which queries xVerifiche and would fail on a
        /// null node.
        /// </summary>
        public void inizializza_unione()
        {
            // A new document is created on every call but is kept only when there is no root yet;
            // otherwise it is replaced by the document owning the existing root, so new sections
            // land in the same tree.
            this.XmlDoc = new XmlDocument();
            if (this.xRoot == null)
            {
                this.xRoot = this.XmlDoc.CreateElement("ROOT");
                this.XmlDoc.AppendChild(this.xRoot);
            }
            else
            {
                this.XmlDoc = this.xRoot.OwnerDocument;
            }
            // Each section is looked up by name as a direct child of ROOT and created only when
            // absent, so repeated calls or a reloaded tree get no duplicate sections.
            this.xData = this.xRoot.SelectSingleNode("DATA");
            if (this.xData == null)
            {
                this.xData = this.XmlDoc.CreateElement("DATA");
                this.xRoot.AppendChild(this.xData);
            }
            // The lookup uses the same name as the node created, so a reloaded tree keeps its
            // existing INPUT node.
            this.xDatiInput = this.xRoot.SelectSingleNode("INPUT");
            if (this.xDatiInput == null)
            {
                this.xDatiInput = this.XmlDoc.CreateElement("INPUT");
                this.xRoot.AppendChild(this.xDatiInput);
            }
            this.xVerifiche = this.xRoot.SelectSingleNode("VERIFICHE");
            if (this.xVerifiche == null)
            {
                this.xVerifiche = this.XmlDoc.CreateElement("VERIFICHE");
                this.xRoot.AppendChild(this.xVerifiche);
            }
            this.xMessaggi = this.xRoot.SelectSingleNode("MESSAGGI");
            if (this.xMessaggi == null)
            {
                this.xMessaggi = this.XmlDoc.CreateElement("MESSAGGI");
                this.xRoot.AppendChild(this.xMessaggi);
            }
            this.xStampa = this.xRoot.SelectSingleNode("STAMPA");
            if (this.xStampa == null)
            {
                this.xStampa = this.XmlDoc.CreateElement("STAMPA");
                this.xRoot.AppendChild(this.xStampa);
            }
            this.xStampaExtra = this.xRoot.SelectSingleNode("STAMPA_EXTRA");
            if (this.xStampaExtra == null)
            {
                this.xStampaExtra = this.XmlDoc.CreateElement("STAMPA_EXTRA");
                this.xRoot.AppendChild(this.xStampaExtra);
            }
        }
        /// <summary>
        /// Section nodes under ROOT, found or created by inizializza_unione and null until it runs.
        /// </summary>
        public XmlNode xRoot;
        public XmlNode xMessaggi;
        public XmlNode xVerifiche;
        public XmlNode xDatiInput;
        public XmlNode xStampa;
        public XmlNode xData;
        public XmlNode xStampaExtra;


        /// <summary>
        /// Example: tipo "tool" with tipo2 "X" and numero 10005 gives "X5"; any other tipo with
        /// numero 7 gives "unione-7".
        /// </summary>
        public string nome
        {
            get
            {
                if (this.tipo == "tool")
                {
                    return this.tipo2 + (this.numero - 10000).ToString();
                }
                else
                {
                    return "unione-" + this.numero.ToString();
                }
            }
            // Assignments are discarded, so the name always comes from tipo, tipo2 and numero.
            set
            {
            }
        }
        /// <summary>
        /// Recomputes the ductility, distance, structural, overstrength and plate-hole statuses
        /// from the parts of the connection, leaving the outcomes in fields.
        /// </summary>
        public int status_verifica_calcola()
        {
            // Never changed below, so the method always returns 1.
            int result = 1;
            string codice = "";
            // The overall status starts at 1, and later steps only lower it to 0; a -1 sub-status
            // never lowers it.
            this.status_verifica = 1;
            // Preliminary structural status: -1 stays -1 and values below 1 give 0. Other
            // negatives end at -1 here but are set back to 0 further down.
            if (status_verifica_csic < 1 && status_verifica_csic !=-1)
                this.status_verifica_str = 0;
            if (status_verifica_csic < 0)
                this.status_verifica_str = -1;
            this.status_verifica_dist = 1;
            this.status_verifica_dutt = -1;
            // 100 is the start value that each Math.Min lowers. Example: connectors with duttilita
            // 3 and 2 leave 2.
            this.duttilita_calcolata = 100;
            foreach (clConnettore conn in this.bulloni)
            {
                if (conn != null )
                {
                    // Connectors count toward ductility when present, or for tipo T_CA_dorm_01
                    // even when absent; the distance status comes only from present connectors.
                    if (conn.esiste != 0 || this.tipo == "T_CA_dorm_01")
                    {
                        if (conn.duttilita > -1)
                            this.duttilita_calcolata = Math.Min(this.duttilita_calcolata, conn.duttilita);
                        if (conn.esiste != 0)
                        {
                            // Distance priority: 0 overrides everything and -1 replaces only 1. So
                            // results 1, -1, 0 in any order end at 0, and results 1, -1 end at -1.
                            if (conn.dist_status == 0)
                                this.status_verifica_dist = 0;
                            if (conn.dist_status == -1 && this.status_verifica_dist == 1)
                                this.status_verifica_dist = -1;
                        }
                    }                  
                }
            }
            foreach (clScarpa scarpa in scarpe)
            {
                if (scarpa != null && scarpa.esiste != 0)
                {
                    // A present scarpa with nonzero tipon, or with tipo_collegamento 1, forces the
                    // computed ductility to 0.
                    if (scarpa.tipon != 0)
                    {
                        this.duttilita_calcolata = 0;
                    }
                    else
                    {
                        if (scarpa.connettore_portata != null)
                        {
                            // An absent connettore_portata skips the rest of this scarpa,
                            // including its tipo_collegamento and connettore_portante handling.
                            if (scarpa.connettore_portata.esiste == 0)
                                continue;
                            if (scarpa.connettore_portata.duttilita > -1)
                                this.duttilita_calcolata = Math.Min(this.duttilita_calcolata, scarpa.connettore_portata.duttilita);
                            if (scarpa.connettore_portata.dist_status == 0)
                                this.status_verifica_dist = 0;
                            if (scarpa.connettore_portata.dist_status == -1 && this.status_verifica_dist == 1)
                                this.status_verifica_dist = -1;
                        }
                        if (scarpa.tipo_collegamento == 1)
                        {
                            this.duttilita_calcolata = 0;
                        }
                        if (scarpa.tipo_collegamento == 0)
                        {
                            if (scarpa.connettore_portante != null)
                            {
                                if (scarpa.connettore_portante.esiste != 0)
                                {
                                    if (scarpa.connettore_portante.duttilita > -1)
                                        this.duttilita_calcolata = Math.Min(this.duttilita_calcolata, scarpa.connettore_portante.duttilita);
                                    if (scarpa.connettore_portante.dist_status == 0)
                                        this.status_verifica_dist = 0;
                                    if (scarpa.connettore_portante.dist_status == -1 && this.status_verifica_dist == 1)
                                        this.status_verifica_dist = -1;
                                }
                            }
                        }                        
                    }
                }
            }
            // This second pass runs over every existing hanger and reads each connector that is
            // present.
            if (this.scarpe.Count > 0)
            {
                // Ductility is taken here from any non-null connettore_portata, and from
                // connettore_portante when tipo_collegamento is 0, regardless of tipon. A 0 forced
                // in the first pass still stands, because Math.Min cannot raise it.
                foreach (clScarpa scarpa in this.scarpe)
                {
                    if (scarpa == null || scarpa.esiste == 0)
                        continue;
                    if (scarpa.connettore_portata != null && scarpa.connettore_portata.duttilita > -1)
                        this.duttilita_calcolata = Math.Min(this.duttilita_calcolata, scarpa.connettore_portata.duttilita);
                    if (scarpa.connettore_portante != null && scarpa.connettore_portante.duttilita > -1 && scarpa.tipo_collegamento == 0)
                        this.duttilita_calcolata = Math.Min(this.duttilita_calcolata, scarpa.connettore_portante.duttilita);
                }
            }
            if (this.sherpas.Count > 0)
            {                
                foreach (clSherpa sherpa in this.sherpas)
                {                    
                    // The four connectors of a present sherpa are dereferenced without a null
                    // check, so all four must be set. Each one with duttilita above -1 joins the
                    // minimum.
                    if (sherpa != null && sherpa.esiste != 0)
                    {
                        if (sherpa.conn_endgrain_inclined.duttilita>-1)
                            this.duttilita_calcolata = Math.Min(this.duttilita_calcolata, sherpa.conn_endgrain_inclined.duttilita);
                        if (sherpa.conn_endgrain_moment.duttilita > -1)
                            this.duttilita_calcolata = Math.Min(this.duttilita_calcolata, sherpa.conn_endgrain_moment.duttilita);
                        if (sherpa.conn_side_grain_inclined.duttilita > -1)
                            this.duttilita_calcolata = Math.Min(this.duttilita_calcolata, sherpa.conn_side_grain_inclined.duttilita);
                        if (sherpa.conn_side_grain_moment.duttilita > -1)
                            this.duttilita_calcolata = Math.Min(this.duttilita_calcolata, sherpa.conn_side_grain_moment.duttilita);
                    }
                }
            }
            // If no connector contributed, the start value is still 100 and becomes -1, meaning no
            // computed ductility.
            if (this.duttilita_calcolata == 100)
                this.duttilita_calcolata = -1;
            // Example: required 2 with computed 2 gives 1, and computed 1.5 gives 0. Required -1
            // or computed -1 keeps the -1 set earlier.
            if (this.duttilita_calcolata >= this.duttilita_richiesta && this.duttilita_richiesta > -1)
                this.status_verifica_dutt = 1;
            if (this.duttilita_calcolata < this.duttilita_richiesta && this.duttilita_calcolata > -1)
                this.status_verifica_dutt = 0;
            if (this.duttilita_calcolata >= this.duttilita_richiesta && this.duttilita_richiesta>-1)
                this.status_verifica_dutt = 1;
            // A ductility or connector-distance failure fails the whole connection; -1 results do
            // not.
            if (this.status_verifica_dutt == 0)
                this.status_verifica = 0;
            if (this.status_verifica_dist == 0)
                this.status_verifica = 0;
            foreach (XmlNode msg in this.xVerifiche.SelectNodes("messaggio[@categoria='verifica_duttilita_connettore']"))
            {
                if (msg.Attributes.GetNamedItem("duttilita_status") != null)
                {
                    codice = msg.Attributes.GetNamedItem("duttilita_status").Value.ToLower();
                    if (codice.Contains("dutt") || codice.Contains("rid") || codice.Contains("no"))
                        continue;
                }
            }
            // Final structural status: a status_verifica_csic below 1 other than -1 fails both
            // this status and the overall one, and 1 or more passes. Exactly -1 keeps the earlier
            // -1.
            if (this.status_verifica_csic < 1 && this.status_verifica_csic != -1)
            {
                this.status_verifica_str = 0;
                this.status_verifica = 0;
            }
            if (this.status_verifica_csic >= 1)
            {
                this.status_verifica_str = 1;
            }
            // In classe_servizio 3, each present beam whose timber lists "noclasse3" among its
            // limitazioni fails the check and adds its own message naming the timber class and the
            // beam.
            if (this.classe_servizio == 3)
            {
                foreach (clTrave t in this.travi)
                {                    
                    if (t != null && t.esiste != 0)
                    {
                        if (t.legno.limitazioni.Contains("noclasse3"))
                        {
                            this.status_verifica_str = 0;
                            this.status_verifica = 0;
                            codice = "La classe del legno '" + t.legno.classe + "' non è ammessa in classe di servizio 3 (vedi " + t.nome + ")";
                            this.xml_add_msg_marked(codice, "controllo classe di servizio", "controllo classe di servizio", "verifica", true);
                        }
                    }
                }
            }
            // Stays -1 unless Norma is 2, sisma is 1 and gRd is above 1. Example: gRd 1.3 with
            // status_verifica_csic_sism 1.25 gives 0 and fails the connection, while 1.3 gives 1.
            this.status_verifica_sovrres = -1;
            if (this.Norma == 2 && this.sisma == 1 && this.gRd > 1)
            {
                if (this.status_verifica_csic_sism >= this.gRd)
                {
                    this.status_verifica_sovrres = 1;
                }
                if (this.status_verifica_csic_sism < this.gRd)
                {
                    this.status_verifica_sovrres = 0;
                }
                if (this.status_verifica_sovrres == 0)
                {
                    this.status_verifica = 0;
                }
            }
            this.status_verifica_dist_fori_piastre = -1;
            // Counts the plates with holes, both loose and in blocks, so the final status can tell
            // none checked (-1) from all passed (1).
            int forsum = 0;
            foreach (clPiastra piap in this.piastre)
            {
                if (piap != null && piap.esiste != 0 && piap.Forature.Count != 0)
                {
                    forsum++;
                    // The first failing loose plate ends this loop, but block plates are still
                    // scanned afterwards.
                    if (piap.dist_status == 0)
                    { this.status_verifica_dist_fori_piastre = 0;
                      this.status_verifica = 0;
                      break;
                    }
                }
            }
            foreach (clBloccoPiastre bl1 in this.blocchiPiastre)
            {
                if (bl1 != null && bl1.esiste != 0)
                {
                    // A block's plates are skipped only when both angolare and angolare_std are 1.
                    if (bl1.angolare != 1 || bl1.angolare_std != 1)
                        foreach (clPiastra piap in bl1.piastre)
                        {
                            if (piap != null && piap.esiste != 0 && piap.Forature.Count != 0)
                            {
                                forsum++;
                                if (piap.dist_status == 0)
                                {
                                    this.status_verifica_dist_fori_piastre = 0;
                                    this.status_verifica = 0;
                                    // A failing plate inside a block sets the hole-spacing status
                                    // and status_verifica to 0, like loose plates, and break
                                    // leaves only this block's plate loop.
                                    break;
                                }
                            }
                        }
                }
            }
            // Example: three plates with holes and none failing give 1; no plate with holes leaves
            // -1.
            if (forsum > 0 && this.status_verifica_dist_fori_piastre != 0) this.status_verifica_dist_fori_piastre = 1;



            return result;
        }

        /// <summary>
        /// Returns the smallest non-negative coeff_sic_minimo over beams with carico_solaio_opt
        /// set, or -1 if none qualifies. Negative results are ignored. Example: 1.4, -1 and 0.9
        /// give 0.9.
        /// </summary>
        public double status_ver_trave_carichi_solaio()
        {
            double res = -1;
            foreach (clTrave tj in this.travi)
            {
                double tres;
                if (tj != null && tj.carico_solaio_opt != 0)
                {
                    tres = tj.coeff_sic_minimo();
                    if (tres >= 0)
                    {
                        // The first valid value replaces the -1 start, so Math.Min does not keep
                        // -1.
                        if (res == -1) res = tres;
                        res = Math.Min(res, tres);
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Builds a clAstaGen numbered by get_num_new_astagen over aste_gen and named "asta " plus
        /// that number, with tipo_asta 4. It gets a new clAstaAcciaio only when it has none.
        /// </summary>
        public clAstaGen verifica_alluminio_get_new_asta()
        {
            clAstaGen a0 = new clAstaGen();
            a0.numero = clFunctionsGen.get_num_new_astagen(ref this.aste_gen);
            a0.tv = 1;
            a0.nome = "asta " + a0.numero.ToString();
            a0.tipo_asta = 4;
            // Added before returning, so the next call sees this entry when picking its number.
            this.aste_gen.Add(a0);
            if (a0.asta_acciaio == null)
                a0.asta_acciaio = new clAstaAcciaio();

            return a0;
        }

        /// <summary>
        /// Recomputes all status fields first, then adds a summary message under category
        /// Sintesi_risultati_verifiche to the verifiche group, using a fixed code string and false
        /// as the last argument.
        /// </summary>
        public void status_set_report()
        {

            string codice;
            string cat = "Sintesi_risultati_verifiche";

            string msg = "Sintesi risultati verifiche";
            bool initial_assumption_vRes = false;
            status_verifica_calcola();
            codice = "status vvV";
            this.xml_add_msg_marked(codice, cat, msg, "verifiche", initial_assumption_vRes);

        }


    }   
}
