/*
 * Copies design data from a reference wall, or from one wall to another, and builds and checks the
 * list of load conditions. func_copia_dati_parstd takes its reference from archivio_pareti or from
 * the parete_std field, and rebuilds most member objects through an XML round trip. The two
 * func_copia_parete_da_parete methods assign fields directly. genera_condizioni_calcolo_default
 * rebuilds Condizioni_Carico from the loads of every wall in Pareti and from the clParCalcolo
 * switches. verifica_condizioni_calcolo compares that list with the same inputs. When they
 * disagree, it calls the condition generator and then genera_combinazioni_calcolo_default, so
 * conditions always exist before combinations are rebuilt.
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
        /// Copies a reference wall's settings into parete. Scalar fields are assigned. Most member
        /// objects are replaced by a new instance that reads the XML the reference object writes
        /// into parete.XmlDoc. mode decides whether the hold-down block and its connectors are
        /// copied: "full" must match exactly, while "copyHD" and "copyTD" only need to appear
        /// inside the string. For example, a mode of "x_copyTD" copies them and an empty mode skips
        /// them.
        /// </summary>
        public void func_copia_dati_parstd(clParete_PlatformFrame parete, string mode)
      {
            // The archive lookup always runs, but its result is discarded when num_archivio_std is
            // 0, because the structure's own parete_std field is used in that case.
            clParete_PlatformFrame parete_std = clFunctionsGen.func_find_paretePF("", parete.num_archivio_std, ref archivio_pareti);
            if( parete.num_archivio_std == 0)
            {
                parete_std = this.parete_std;
            }
            // If no reference is found, the method returns before touching any field, so the wall
            // stays exactly as it was.
            if (parete_std == null) return;
            parete.colonna2018 = parete_std.colonna2018;
            parete.s_pannello = parete_std.s_pannello;
            parete.b_max_pannello = parete_std.b_max_pannello;
            parete.h_max_pannello = parete_std.h_max_pannello;
            parete.montante_unico_b = parete_std.montante_unico_b;
            parete.montante_lat_b = parete_std.montante_lat_b;
            parete.trave_intermedia_b = parete_std.trave_intermedia_b;
            parete.opt_quota_aperture_fond = parete_std.opt_quota_aperture_fond;
            parete.conn_rib_opt = parete_std.conn_rib_opt;
            parete.ribaltamento_tipo_conn = parete_std.ribaltamento_tipo_conn;
            parete.conn_rib_aggiuntive = parete_std.conn_rib_aggiuntive;
            parete.tavolato_45_classe = parete_std.tavolato_45_classe;
            parete.tavolato_45_h = parete_std.tavolato_45_h;
            parete.tavolato_45_s = parete_std.tavolato_45_s;
            parete.pannello_opt= parete_std.pannello_opt;
            parete.montante_spigolo_esiste = parete_std.montante_spigolo_esiste;
            parete.montante_spigolo_b = parete_std.montante_spigolo_b;
            parete.montante_spigolo_b_travi = parete_std.montante_spigolo_b_travi;
            parete.montante_spigolo_startend = parete_std.montante_spigolo_startend;
            parete.L_max_parete = parete_std.L_max_parete;
            parete.L_max_traverso = parete_std.L_max_traverso;
            // The support beam only gets an empty new instance here. It is filled from the
            // reference further down, after the bottom beam heights have been copied.
            parete.trave_banchina = new clTrave();
            // xParametri is assigned directly rather than rebuilt through XML, unlike the beam and
            // connector objects around it.
            parete.xParametri = parete_std.xParametri;
            parete.chiodo = new clConnettore();
            // This is the copy pattern used throughout: create a new object, have the reference
            // object write itself using the destination wall's XmlDoc, then read that output into
            // the new object.
            parete.chiodo.xml_read(parete_std.chiodo.xml_write(ref parete.XmlDoc));
            //controllo scostamenti:
            int j;
            // The floor beam's per-line offsets are saved before the beam is rebuilt from the
            // reference, and are written back after the read, so the beam keeps this wall's
            // offsets rather than the reference's.
            double[] scos_fili = new double[parete.trave_solaio.scostamenti_fili.Length];
            for (j = 0; j < parete.trave_solaio.scostamenti_fili.Length; j++) scos_fili[j] = parete.trave_solaio.scostamenti_fili[j];
            parete.trave_solaio = new clTrave();
            parete.trave_solaio.xml_read(parete_std.trave_solaio.xml_write(ref parete.XmlDoc));
            for (j = 0; j < parete.cordolo_solaio.scostamenti_fili.Length; j++) parete.trave_solaio.scostamenti_fili[j] = scos_fili[j];
            // The edge beam's offsets are copied element by element into a new array, so the saved
            // values do not depend on the beam object that is about to be replaced.
            scos_fili = new double[parete.cordolo_solaio.scostamenti_fili.Length];
            for (j = 0; j < parete.cordolo_solaio.scostamenti_fili.Length; j++) scos_fili[j] = parete.cordolo_solaio.scostamenti_fili[j];
            parete.cordolo_solaio = new clTrave();
            parete.cordolo_solaio.xml_read(parete_std.cordolo_solaio.xml_write(ref parete.XmlDoc));
            for (j = 0; j < parete.cordolo_solaio.scostamenti_fili.Length; j++) parete.cordolo_solaio.scostamenti_fili[j] = scos_fili[j];

            parete.trave = new clTrave();
            parete.trave.xml_read(parete_std.trave.xml_write(ref parete.XmlDoc));
            parete.montante = new clTrave();
            parete.montante.xml_read(parete_std.montante.xml_write(ref parete.XmlDoc));
            int npiastre;
            // The hold-down group covers the block, the hold-down, sliding and tie-down
            // connectors, the tie-down plate, the anchor and the edge-to-wall connector. Outside
            // these modes, the wall keeps its own instances of all of them.
            if (mode == "full" || mode.Contains("copyHD") || mode.Contains("copyTD"))
            {
                // Every replacement in the block shares one try. If one read throws, the
                // replacements made before it stay in place and the later ones in the block are
                // skipped. After the message, the method still copies all the remaining fields.
                try
                {
                    parete.Blocco_HoldDown = new clBloccoPiastre();
                    parete.Blocco_HoldDown.xml_read(parete_std.Blocco_HoldDown.xml_write(ref parete.XmlDoc));
                    parete.connettore_holdown = new clConnettore();
                    parete.connettore_holdown.xml_read(parete_std.connettore_holdown.xml_write(ref parete.XmlDoc));
                    parete.connettore_scorrimento = new clConnettore();
                    parete.connettore_scorrimento.xml_read(parete_std.connettore_scorrimento.xml_write(ref parete.XmlDoc));
                    parete.connettore_tiedown = new clConnettore();
                    parete.connettore_tiedown.xml_read(parete_std.connettore_tiedown.xml_write(ref parete.XmlDoc));

                    // The number of tie-down plates belongs to this wall. It is saved before the
                    // plate is replaced and restored afterwards. For example, a wall with 3 plates
                    // keeps 3 even when the reference plate says 2.
                    npiastre = parete.piastra_tiedown.num_piastre;
                    parete.piastra_tiedown = new clPiastra();
                    parete.piastra_tiedown.xml_read(parete_std.piastra_tiedown.xml_write(ref parete.XmlDoc));
                    parete.piastra_tiedown.num_piastre = npiastre;

                    parete.tirafondo = new clTirafondo();
                    parete.tirafondo.xml_read(parete_std.tirafondo.xml_write(ref parete.XmlDoc));
                    parete.connettore_cordolo_parete = new clConnettore();
                    parete.connettore_cordolo_parete.xml_read(parete_std.connettore_cordolo_parete.xml_write(ref parete.XmlDoc));
                    // The angle layout is set again directly from the reference block after the
                    // XML read, so the block ends up with the reference's value whatever the read
                    // left there.
                    parete.Blocco_HoldDown.angolare_disposizione = parete_std.Blocco_HoldDown.angolare_disposizione;
                }
                catch (Exception e)
                {
                    // A stop-icon box shows the exception text. Nothing is rethrown, so the caller
                    // cannot tell that the copy was partial.
                    MessageBox.Show("Impossibile copiare correttamente tutti i dati della parete standard:\n\n" + e.Message, "copia dati std", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
            parete.tipo = parete_std.tipo;
            parete.classe_servizio = parete_std.classe_servizio;
            parete.combinazione_tipo = parete_std.combinazione_tipo;

            parete.klat_montanti_esiste = parete_std.klat_montanti_esiste;
            parete.Norma = parete_std.Norma;
            parete.pannello_doppio = parete_std.pannello_doppio;
            parete.passo_montanti = parete_std.passo_montanti;
            parete.vincolo_testa = parete_std.vincolo_testa;
            parete.numero_montanti_x_pannello = parete_std.numero_montanti_x_pannello;
            parete.r_passo_chiod_vertic = parete_std.r_passo_chiod_vertic;
            parete.trave_0_h = parete_std.trave_0_h;
            parete.trave_0_h_elev = parete_std.trave_0_h_elev;
            // The floor beam and edge beam are re-read from the reference only when their numero
            // matches. Both beams keep their own offset arrays across the read.
            double[] scf;
            if (parete.trave_solaio.numero == parete_std.trave_solaio.numero) { scf = parete.trave_solaio.scostamenti_fili; parete.trave_solaio.xml_read(parete_std.trave_solaio.xml_write(ref parete.XmlDoc)); parete.trave_solaio.scostamenti_fili = scf; }
            if (parete.cordolo_solaio.numero == parete_std.cordolo_solaio.numero)
            {
                scf = parete.cordolo_solaio.scostamenti_fili;
                parete.cordolo_solaio.xml_read(parete_std.cordolo_solaio.xml_write(ref parete.XmlDoc));
                parete.cordolo_solaio.scostamenti_fili = scf;
            }
            // This fills the support beam instance created near the top of the method. It is read
            // in place, with no new object.
            parete.trave_banchina.xml_read(parete_std.trave_banchina.xml_write(ref parete.XmlDoc));
            parete.rbh_min = parete_std.rbh_min;

            parete.opt_calc_rig = parete_std.opt_calc_rig;
            parete.b_pannello_collab = parete_std.b_pannello_collab;
            parete.verifica_sisma_ort_opt = parete_std.verifica_sisma_ort_opt;
            parete.verifica_pf_platform_opt = parete_std.verifica_pf_platform_opt;
            parete.verifica_cordoli_architravi_cerchiature_opt = parete_std.verifica_cordoli_architravi_cerchiature_opt;
            parete.connettore_scorrimento_passo = parete_std.connettore_scorrimento_passo;
            parete.passo_montanti_interni= parete_std.passo_montanti_interni;
            // The extra support beams are rebuilt from scratch. Each new beam gets only numero, b,
            // h, timber class and esiste from the reference. Every other field keeps the value a
            // new clTrave starts with.
            parete.travi_banchina_extra = new List<clTrave>();
            foreach (clTrave tr in parete_std.travi_banchina_extra)
            {
                clTrave trave = new clTrave();
                trave.numero = tr.numero;
                trave.b = tr.b;
                trave.h = tr.h;
                trave.legno.classe = tr.legno.classe;
                trave.esiste = tr.esiste;
                parete.travi_banchina_extra.Add(trave);
            }
            // Only the reference's first load is copied, and it overwrites the wall's first load.
            // Any further loads on the wall are kept. If the wall has no load, one is added so
            // that index 0 exists. If the reference has none, the wall's loads are left alone.
            if (parete_std.carichi.Count > 0)
            {
                if (parete.carichi.Count == 0) parete.carichi.Add(new clSovraccarico());
                parete.carichi[0].xml_read(parete_std.carichi[0].xml_write(ref parete.XmlDoc));
            }
            parete.scorrimento_tipo_conn = parete_std.scorrimento_tipo_conn;
            // From here on, the foundation screws and the log-house parts are read into the wall's
            // existing objects rather than into new ones. Each of these objects must therefore
            // already exist on both walls.
            parete.viti_dormiente_fondazione.xml_read(parete_std.viti_dormiente_fondazione.xml_write(ref parete.XmlDoc));
            parete.loghouse.tacco_L=parete_std.loghouse.tacco_L;
            parete.loghouse.trave.xml_read(parete_std.loghouse.trave.xml_write(ref parete.XmlDoc));
            parete.loghouse.scorrimento_num_travi_presa = parete_std.loghouse.scorrimento_num_travi_presa;
            parete.loghouse.verifica_rolling_shear_opt = parete_std.loghouse.verifica_rolling_shear_opt;
            parete.loghouse.maschiatura_rigidezza_opt_calcolo = parete_std.loghouse.maschiatura_rigidezza_opt_calcolo;
            parete.loghouse.maschiatura_rigidezza_db = parete_std.loghouse.maschiatura_rigidezza_db;
            parete.loghouse.mas_Klat_opt = parete_std.loghouse.mas_Klat_opt;
            parete.loghouse.mas_Vrk_opt = parete_std.loghouse.mas_Vrk_opt;
            parete.loghouse.sezione = parete_std.loghouse.sezione;
            parete.loghouse.aperture_nrinforzo = parete_std.loghouse.aperture_nrinforzo;

            parete.loghouse.instab_opt = parete_std.loghouse.instab_opt;
            parete.loghouse.connettore_bot_top.xml_read(parete_std.loghouse.connettore_bot_top.xml_write(ref parete.XmlDoc));
            parete.loghouse.opt_viti_taglio = parete_std.loghouse.opt_viti_taglio;
            parete.loghouse.viti_taglio_passo = parete_std.loghouse.viti_taglio_passo;
            parete.loghouse.barra_filettata_extrem.xml_read(parete_std.loghouse.barra_filettata_extrem.xml_write(ref parete.XmlDoc));
            parete.viti_dormiente_fondazione_05.xml_read(parete_std.viti_dormiente_fondazione_05.xml_write(ref parete.XmlDoc));
            
            parete.loghouse.Tacco0_angolare.xml_read(parete_std.loghouse.Tacco0_angolare.xml_write(ref parete.XmlDoc));
            parete.loghouse.Tacco0_connettore.xml_read(parete_std.loghouse.Tacco0_connettore.xml_write(ref parete.XmlDoc));
            parete.loghouse.Tacco0_montante_legno.xml_read(parete_std.loghouse.Tacco0_montante_legno.xml_write(ref parete.XmlDoc));
            
            parete.loghouse.barra_filettata_dist_inters = parete_std.loghouse.barra_filettata_dist_inters;
            parete.loghouse.barra_filettata_dist_aperture = parete_std.loghouse.barra_filettata_dist_aperture;
            parete.loghouse.barre_filettate_aperture= parete_std.loghouse.barre_filettate_aperture;

            // xlam_controlla_dati receives the XLam field by ref, so it runs on, and may replace,
            // the object before copia_da_parete copies the reference's panel data into it.
            clFunctionsGen.xlam_controlla_dati(ref parete.XLam);
            parete.XLam.copia_da_parete(ref parete_std, false);
            parete.legno_pannello = parete_std.legno_pannello;
        }

        /// <summary>
        /// Copies a wall into another by plain assignment. Blocco_HoldDown, chiodo, the connectors,
        /// montante, trave_solaio and the other class-typed members become the same instances in
        /// both walls, so editing one wall's object also changes the other. Only the openings, and
        /// the loads when b_carichi is true, are rebuilt as new objects.
        /// </summary>
        public void func_copia_parete_da_parete(clParete_PlatformFrame parete_Orig, clParete_PlatformFrame parete_dest,bool b_carichi)
        {
            parete_dest.s_pannello = parete_Orig.s_pannello;
            parete_dest.b_max_pannello = parete_Orig.b_max_pannello;         
            parete_dest.Blocco_HoldDown = parete_Orig.Blocco_HoldDown;
            parete_dest.chiodo = parete_Orig.chiodo;
            parete_dest.classe_servizio = parete_Orig.classe_servizio;
            parete_dest.combinazione_tipo = parete_Orig.combinazione_tipo;
            parete_dest.connettore_holdown = parete_Orig.connettore_holdown;
            parete_dest.connettore_scorrimento = parete_Orig.connettore_scorrimento;
            parete_dest.connettore_scorrimento_passo = parete_Orig.connettore_scorrimento_passo;
            parete_dest.passo_montanti_interni = parete_Orig.passo_montanti_interni;
            parete_dest.tavolato_45_classe =   parete_Orig.tavolato_45_classe;
            parete_dest.tavolato_45_h = parete_Orig.tavolato_45_h;
            parete_dest.tavolato_45_s = parete_Orig.tavolato_45_s;
            parete_dest.pannello_opt = parete_Orig.pannello_opt;
            parete_dest.trave_0_h = parete_Orig.trave_0_h;
            parete_dest.trave_0_h_elev = parete_Orig.trave_0_h_elev;
            parete_dest.opt_quota_aperture_fond = parete_Orig.opt_quota_aperture_fond;
            parete_dest.conn_rib_opt = parete_Orig.conn_rib_opt;
            parete_dest.conn_rib_aggiuntive = parete_Orig.conn_rib_aggiuntive;
            parete_dest.ribaltamento_tipo_conn = parete_Orig.ribaltamento_tipo_conn;
            parete_dest.connettore_tiedown = parete_Orig.connettore_tiedown;
            parete_dest.klat_montanti_esiste = parete_Orig.klat_montanti_esiste;
            parete_dest.montante = parete_Orig.montante;
            parete_dest.Norma = parete_Orig.Norma;
            parete_dest.pannello_doppio = parete_Orig.pannello_doppio;
            parete_dest.passo_montanti = parete_Orig.passo_montanti;
            parete_dest.piastra_tiedown = parete_Orig.piastra_tiedown;
            parete_dest.tirafondo = parete_Orig.tirafondo;
            parete_dest.trave_solaio = parete_Orig.trave_solaio;
            parete_dest.vincolo_testa = parete_Orig.vincolo_testa;
            parete_dest.r_passo_chiod_vertic = parete_Orig.r_passo_chiod_vertic;
            parete_dest.trave_banchina = parete_Orig.trave_banchina;
            parete_dest.filo_in = parete_Orig.filo_in;
            parete_dest.filo_fin = parete_Orig.filo_fin;
            parete_dest.scostamenti_fili = parete_Orig.scostamenti_fili;
            // Pin and Pfin are double arrays, so after these assignments both walls point to the
            // same coordinate arrays.
            parete_dest.Pin = parete_Orig.Pin;
            parete_dest.Pfin = parete_Orig.Pfin;
            parete_dest.trave_intermedia_b = parete_Orig.trave_intermedia_b;
            parete_dest.montante_spigolo_esiste = parete_Orig.montante_spigolo_esiste;
            parete_dest.montante_spigolo_b = parete_Orig.montante_spigolo_b;
            parete_dest.montante_spigolo_b_travi = parete_Orig.montante_spigolo_b_travi;
            parete_dest.montante_spigolo_startend = parete_Orig.montante_spigolo_startend;
            parete_dest.xParametri = parete_Orig.xParametri;
            clApertura nuova;
            // Each opening is copied into a new clApertura with x, y, b, h and numero. The copies
            // are appended to parete_dest.Aperture without clearing it, so the destination keeps
            // any openings it already had.
            foreach(clApertura ap in parete_Orig.Aperture)
            {
                nuova = new clApertura();
                nuova.x = ap.x;
                nuova.y = ap.y;
                nuova.b = ap.b;
                nuova.h = ap.h;
                nuova.numero = ap.numero;
                parete_dest.Aperture.Add(nuova);
            }

            // With b_carichi set, the destination's loads are cleared and replaced one for one by
            // copies from copia_da_sovraccarico. Without it, the destination's loads are not
            // touched.
            if (b_carichi)
            {
                // A separate scratch XmlDocument is used for the load copies, so neither wall's
                // XmlDoc is involved. It is released once the loop ends.
                XmlDocument xmDoc_work = new XmlDocument();
                parete_dest.carichi.Clear();
                clSovraccarico nuovo;
                foreach (clSovraccarico c in parete_Orig.carichi)
                {
                    nuovo = new clSovraccarico();
                    nuovo.copia_da_sovraccarico(c, ref xmDoc_work, false);
                    parete_dest.carichi.Add(nuovo);
                }
                xmDoc_work = null;
                
            }

        }
        /// <summary>
        /// Resets parete_dest to the defaults for this structure's tipo, then copies a chosen set
        /// of fields. Member objects such as connectors, beams and plates are still assigned
        /// directly and so are shared with parete_Orig. The wall lines and end points are copied by
        /// value instead. Pin and Pfin of the original must each have at least three entries.
        /// </summary>
        public void func_copia_parete_da_parete_fulla(clParete_PlatformFrame parete_Orig, clParete_PlatformFrame parete_dest)
        {
            // The reset comes first, so any field not set below holds the default for this.tipo
            // rather than the destination's previous value.
            parete_dest.inizializza_default(this.tipo);

            parete_dest.s_pannello = parete_Orig.s_pannello;
            parete_dest.b_max_pannello = parete_Orig.b_max_pannello;
            
            parete_dest.chiodo = parete_Orig.chiodo;
            parete_dest.classe_servizio = parete_Orig.classe_servizio;
            parete_dest.combinazione_tipo = parete_Orig.combinazione_tipo;
            parete_dest.connettore_holdown = parete_Orig.connettore_holdown;
            parete_dest.connettore_scorrimento = parete_Orig.connettore_scorrimento;
            parete_dest.connettore_tiedown = parete_Orig.connettore_tiedown;
            parete_dest.klat_montanti_esiste = parete_Orig.klat_montanti_esiste;
            parete_dest.montante = parete_Orig.montante;
            parete_dest.Norma = parete_Orig.Norma;
            parete_dest.pannello_doppio = parete_Orig.pannello_doppio;
            parete_dest.passo_montanti = parete_Orig.passo_montanti;
            parete_dest.piastra_tiedown = parete_Orig.piastra_tiedown;
            parete_dest.trave_solaio = parete_Orig.trave_solaio;
            parete_dest.vincolo_testa = parete_Orig.vincolo_testa;
            parete_dest.r_passo_chiod_vertic = parete_Orig.r_passo_chiod_vertic;
            parete_dest.b_pannello_collab = parete_Orig.b_pannello_collab;
            parete_dest.trave_banchina = parete_Orig.trave_banchina;
            parete_dest.tavolato_45_classe = parete_Orig.tavolato_45_classe;
            parete_dest.tavolato_45_h = parete_Orig.tavolato_45_h;
            parete_dest.tavolato_45_s = parete_Orig.tavolato_45_s;
            parete_dest.pannello_opt = parete_Orig.pannello_opt;
            parete_dest.trave_0_h = parete_Orig.trave_0_h;
            parete_dest.trave_0_h_elev = parete_Orig.trave_0_h_elev;
            parete_dest.opt_quota_aperture_fond = parete_Orig.opt_quota_aperture_fond;
            parete_dest.conn_rib_opt = parete_Orig.conn_rib_opt;
            parete_dest.conn_rib_aggiuntive = parete_Orig.conn_rib_aggiuntive;
            parete_dest.ribaltamento_tipo_conn = parete_Orig.ribaltamento_tipo_conn;

            parete_dest.piano = parete_Orig.piano;
            parete_dest.h = parete_Orig.h;

            // Only the numbers of the start and end lines are copied. The destination keeps its
            // own line objects.
            parete_dest.filo_in.numero = parete_Orig.filo_in.numero;
            parete_dest.filo_fin.numero = parete_Orig.filo_fin.numero;

            // The coordinates go into new arrays, so later edits to the original's arrays do not
            // move the destination wall.
            parete_dest.Pin = new double[] { parete_Orig.Pin[0], parete_Orig.Pin[1], parete_Orig.Pin[2] };
            parete_dest.Pfin = new double[] { parete_Orig.Pfin[0], parete_Orig.Pfin[1], parete_Orig.Pin[2] };
            parete_dest.b = parete_Orig.b;
            parete_dest.trave_intermedia_b = parete_Orig.trave_intermedia_b;
            parete_dest.montante_spigolo_esiste = parete_Orig.montante_spigolo_esiste;
            parete_dest.montante_spigolo_b = parete_Orig.montante_spigolo_b;
            parete_dest.montante_spigolo_b_travi = parete_Orig.montante_spigolo_b_travi;
            parete_dest.montante_spigolo_startend = parete_Orig.montante_spigolo_startend;
            parete_dest.xParametri = parete_Orig.xParametri;
            clApertura nuova;
            // Openings are copied as new clApertura objects and appended after the reset, in the
            // same order as in the original.
            foreach (clApertura ap in parete_Orig.Aperture)
            {
                nuova = new clApertura();
                nuova.x = ap.x;
                nuova.y = ap.y;
                nuova.b = ap.b;
                nuova.h = ap.h;
                nuova.numero = ap.numero;
                parete_dest.Aperture.Add(nuova);
            }

        }

        public void pareti_verifica_sollecitazioni_combinate_da_combinazioni(int opt_esplicite)
        {
            if (Combinazioni_Carico.Count == 0) return;
            foreach (clParete_PlatformFrame p in Pareti)
            {
                if (p.Sollecitazioni_combinate == null) continue;
                if(opt_esplicite == 1)
                    if (p.Sollecitazioni_combinate_espl == null) continue;
            }
        }

        /// <summary>
        /// Rebuilds Condizioni_Carico in a fixed order: self weight (number 1), permanent (number
        /// 2), one variable condition per category found in the wall loads, snow, wind, the
        /// renumbered user conditions, and seismic. Every number after 2 comes from
        /// get_num_new_condizione on the growing list. The method also writes back
        /// condizione_var_numero on loads, condizione_numero on stresses, and empty wind
        /// descriptions into ParCalcolo.
        /// </summary>
        public void genera_condizioni_calcolo_default(ref clParCalcolo ParCalcolo)
        {
            // A null list is replaced by an empty one so the scan for user conditions below has
            // something to enumerate.
            if (Condizioni_Carico == null) Condizioni_Carico = new List<clCondizioneCarico>();
            // Conditions flagged utente are set aside before Clear and re-added near the end with
            // new numbers. Every other existing condition is discarded.
            List<clCondizioneCarico> Cond_utente = new List<clCondizioneCarico>();
            foreach (clCondizioneCarico c in Condizioni_Carico)
            {
                if (c.utente == true) Cond_utente.Add(c);
            }
            Condizioni_Carico.Clear();
            clCondizioneCarico nuova = new clCondizioneCarico();
            nuova.numero = 1;
            nuova.ncat = 0;
            nuova.descrizione = "peso proprio";
            nuova.tag = "pp";
            nuova.carico.durata = 0;
            nuova.famiglia = 0;
            Condizioni_Carico.Add(nuova);
            nuova = new clCondizioneCarico();
            nuova.numero = 2;
            nuova.ncat = 1;
            nuova.descrizione = "permanente";
            nuova.tag = "perm";
            nuova.carico.durata = 0;
            nuova.famiglia = 0;
            Condizioni_Carico.Add(nuova);
            int i;
            string cat;
            bool b_neve;
            b_neve = false;
            //aggiungo i variabili delle pareti:
            List<int> fam_variabili = new List<int>();
            foreach (clParete_PlatformFrame par in Pareti)
            {
                foreach (clSovraccarico c in par.carichi)
                {
                    cat = "";
                    // The key shifts the load category by 2, matching the ncat given to a new
                    // condition below. For example, cat_var 3 gives "ncat-5". A second load of
                    // category 3, on any wall, therefore reuses the existing condition instead of
                    // creating another.
                    cat = "ncat-" + (c.carico.cat_var + 2).ToString();
                    nuova = clFunctionsGen.func_find_condizione(cat, 0, ref Condizioni_Carico);
                    if (nuova == null)
                    {
                        nuova = new clCondizioneCarico();
                        nuova.numero = clFunctionsGen.get_num_new_condizione(ref Condizioni_Carico);
                        nuova.carico.cat_var = c.carico.cat_var;
                        nuova.ncat = nuova.carico.cat_var + 2;
                        // The description defaults to the category name stored at index ncat, and
                        // is refined just below for categories 0 to 7.
                        nuova.descrizione = nuova.carico.Arr_categoria[nuova.ncat];
                        // Each new variable category gets its own family. For example, the first
                        // category found gets family 1 and the second gets family 2.
                        nuova.famiglia = fam_variabili.Count + 1;
                        fam_variabili.Add(nuova.famiglia);
                        nuova.carico.durata = 2;
                        // The range check keeps the ArrCat1str index between 0 and 7. The empty
                        // catch keeps the default description if building the longer text throws
                        // anyway.
                        if (nuova.carico.cat_var > -1 && nuova.carico.cat_var < 8)
                        {
                            try { nuova.descrizione = "var. " + nuova.carico.ArrCat1str[nuova.carico.cat_var] + "(" + nuova.carico.Arr_categoria[nuova.ncat] + ")"; }
                            catch { }
                        }
                        Condizioni_Carico.Add(nuova);
                        // The tag is set after Add, but the list holds this same object, so the
                        // tag is present in the list. verifica_condizioni_calcolo looks for it as
                        // "tag-variabile-" plus the category.
                        nuova.tag = "variabile-" + nuova.carico.cat_var.ToString();
                    }
                    // Every load records the number of its category's condition, including when
                    // that condition was created for an earlier wall.
                    c.condizione_var_numero = nuova.numero;
                    // A single snow condition serves all walls. It is triggered by any positive
                    // carico_neve or any nonzero explicit snow value.
                    if (c.carico.carico_neve > 0 || c.carico.carico_neve_espl != 0)
                    {
                        b_neve = true;
                    }
                }
            }
            if (b_neve)
            {
                nuova = new clCondizioneCarico();
                nuova.numero = clFunctionsGen.get_num_new_condizione(ref Condizioni_Carico);
                nuova.tag = "neve";
                nuova.famiglia = fam_variabili.Count + 1;
                fam_variabili.Add(nuova.famiglia);
                // An altitude above 1000 gives ncat 12, cat_var 9 and durata 2. An altitude of
                // exactly 1000 or below gives ncat 11, cat_var 10 and durata 3. Both cases use the
                // tag "neve".
                if (ParCalcolo.neve_z_slm > 1000)
                {
                    nuova.ncat = 12;
                    nuova.carico.cat_var = 9;
                    nuova.descrizione = nuova.carico.Arr_categoria[nuova.ncat];
                    nuova.carico.durata = 2;
                    nuova.tag = "neve";
                }
                else
                {
                    nuova.ncat = 11;
                    nuova.carico.cat_var = 10;
                    nuova.descrizione = nuova.carico.Arr_categoria[nuova.ncat];
                    nuova.carico.durata = 3;
                    nuova.tag = "neve";
                }
                Condizioni_Carico.Add(nuova);
            }
            if (ParCalcolo.vento_esiste == 1)
            {
                // One family is reserved for the whole wind group, and every wind condition takes
                // fam_variabili.Count. For example, with two variable families and snow, the count
                // becomes 4, so all wind conditions get family 4.
                fam_variabili.Add(fam_variabili.Count + 1);
                for (i = 0; i < ParCalcolo.vento_condizioni.Count; i++)
                {
                    nuova = new clCondizioneCarico();
                    nuova.numero = clFunctionsGen.get_num_new_condizione(ref Condizioni_Carico);
                    nuova.famiglia = fam_variabili.Count;
                    nuova.ncat = 10;
                    nuova.carico.cat_var = 8;
                    // An empty wind description is filled in on ParCalcolo itself from the
                    // direction, so the text stays in the calculation parameters after this call.
                    if (ParCalcolo.vento_condizioni[i].descrizione == "")
                        ParCalcolo.vento_condizioni[i].descrizione = "vento dir. " + ParCalcolo.vento_condizioni[i].direzione.ToString() + "°";
                    nuova.descrizione = ParCalcolo.vento_condizioni[i].descrizione;
                    nuova.carico.durata = ParCalcolo.vento_carico.durata;
                    // The index in the tag is the position in vento_condizioni, which is the key
                    // verifica_condizioni_calcolo builds when it checks each wind direction.
                    nuova.tag = "vento-" + i.ToString();
                    nuova.tipo = 0;
                    Condizioni_Carico.Add(nuova);
                }
            }
            //la vecchia utenza ha tutte le condizioni numero = 0... attribuisco numeri a tutte le condizioni da utenza
            foreach (clCondizioneCarico c in Cond_utente)
            {
                int num;
                // The new number is taken while the list is being built, so each user condition is
                // numbered after all the generated conditions that come before it.
                num = clFunctionsGen.get_num_new_condizione(ref Condizioni_Carico);
                foreach (clParete_PlatformFrame par in Pareti)
                {
                    foreach (clSollecitazione s in par.Sollecitazioni)
                    {
                        // Every stress on every wall that refers to the user condition's old
                        // number is redirected to the new one before c.numero changes. Otherwise
                        // the stresses would lose their condition.
                        if (s.condizione_numero == c.numero)
                        {
                            s.condizione_numero = num;
                        }
                    }
                }
                c.numero = num;
                c.tag = "utente-" + c.numero.ToString();
                Condizioni_Carico.Add(c);
                // Each user condition gets a family of its own, after the variable, snow and wind
                // families.
                fam_variabili.Add(fam_variabili.Count + 1);
                c.famiglia = fam_variabili.Count;
            }
            // The seismic conditions exist only when calcolo_sismico is 1. The X and Y directions
            // are always added, the accidental-eccentricity pair only when sisma_ecc_acc_tipo is
            // 1, and the vertical one only when sisma_verticale_opt is 1. All use ncat 14, durata
            // 4 and combinazione_tipo 2. Fields set after Add still reach the listed object. The
            // seismic conditions are not given a family here.
            if (ParCalcolo.calcolo_sismico == 1)
            {
                nuova = new clCondizioneCarico();
                nuova.numero = clFunctionsGen.get_num_new_condizione(ref Condizioni_Carico);
                nuova.tag = "sismaX";
                nuova.ncat = 14;
                nuova.carico.durata = 4;
                nuova.descrizione = "sisma dir.0°";
                Condizioni_Carico.Add(nuova);
                nuova.carico.combinazione_tipo = 2;
                nuova = new clCondizioneCarico();
                nuova.numero = clFunctionsGen.get_num_new_condizione(ref Condizioni_Carico);
                nuova.tag = "sismaY";
                nuova.ncat = 14;
                nuova.descrizione = "sisma dir.90°";
                Condizioni_Carico.Add(nuova);
                nuova.carico.durata = 4;
                nuova.carico.combinazione_tipo = 2;
                if (ParCalcolo.sisma_ecc_acc_tipo == 1)
                {
                    nuova = new clCondizioneCarico();
                    nuova.numero = clFunctionsGen.get_num_new_condizione(ref Condizioni_Carico);
                    nuova.tag = "eccsismaX";
                    nuova.ncat = 14;
                    nuova.descrizione = "ecc.accid.sisma 0°";
                    Condizioni_Carico.Add(nuova);
                    nuova.carico.durata = 4;
                    nuova.carico.combinazione_tipo = 2;
                    nuova = new clCondizioneCarico();
                    nuova.numero = clFunctionsGen.get_num_new_condizione(ref Condizioni_Carico);
                    nuova.tag = "eccsismaY";
                    nuova.ncat = 14;
                    nuova.descrizione = "ecc.accid.sisma 90°";
                    Condizioni_Carico.Add(nuova);
                    nuova.carico.durata = 4;
                    nuova.carico.combinazione_tipo = 2;
                }
                if (ParCalcolo.sisma_verticale_opt == 1)
                {
                    nuova = new clCondizioneCarico();
                    nuova.numero = clFunctionsGen.get_num_new_condizione(ref Condizioni_Carico);
                    nuova.tag = "sismaZ";
                    nuova.ncat = 14;
                    nuova.descrizione = "sisma vert.";
                    Condizioni_Carico.Add(nuova);
                    nuova.carico.durata = 4;
                    nuova.carico.combinazione_tipo = 2;
                }
            }
        }

      /// <summary>
      /// Checks Condizioni_Carico against the wall loads and ParCalcolo, and regenerates conditions
      /// and combinations when they disagree. It returns 1 when it regenerated something, or at
      /// once for structure tipo 2. It returns 2 if the list is still missing or empty after
      /// generation, and 0 when nothing changed. Every regeneration triggered by a failed check
      /// shows a message box first.
      /// </summary>
      public int verifica_condizioni_calcolo(ref clParCalcolo ParCalcolo)
      {
         bool ok = true;
         int ret = 0;
         if (this.tipo == 2 ) return 1;//loghouse
            // A missing or empty list is generated from the defaults, and ret becomes 1. The
            // checks below then run on the fresh list.
            if (this.Condizioni_Carico == null)
            {
                genera_condizioni_calcolo_default(ref ParCalcolo);
                ret = 1;
            }
            if (this.Condizioni_Carico.Count == 0)
            {
                ret = 1;
                genera_condizioni_calcolo_default(ref ParCalcolo);
            }
            if (this.Condizioni_Carico == null) return 2;
            if (this.Condizioni_Carico.Count == 0) return 2;

            bool pp = true;
            // Presence of each fixed condition is looked up once, by "tag-" keys. The seismic flag
            // stays true only if both the X and Y conditions exist.
            if (clFunctionsGen.func_find_condizione("tag-pp", 0, ref Condizioni_Carico)==null ) pp = false;
            bool perm = true;
            if (clFunctionsGen.func_find_condizione("tag-perm", 0, ref Condizioni_Carico)==null) perm = false;
            bool neve = true;
            if (clFunctionsGen.func_find_condizione("tag-neve", 0, ref Condizioni_Carico)==null) neve = false;
            bool sisma = true;
            if (clFunctionsGen.func_find_condizione("tag-sismaX", 0, ref Condizioni_Carico) == null) sisma = false;
            if (clFunctionsGen.func_find_condizione("tag-sismaY", 0, ref Condizioni_Carico) == null) sisma = false;

            // The calculation's service class is written into every condition's load on each call,
            // whether or not a regeneration follows.
            foreach (clCondizioneCarico c in Condizioni_Carico)
            {
                c.carico.classe_servizio = ParCalcolo.classe_servizio;
            }
            string tag_found;
            clCondizioneCarico condiz;
            foreach (clParete_PlatformFrame par in Pareti)
            {
                foreach (clSovraccarico c in par.carichi)
                {
                    tag_found = "";
                    // A load fails the check when it carries a nonzero value of a kind that has no
                    // condition. For example, carico_perm 2.5 with no "perm" condition sets ok to
                    // false. The seismic test ignores the load itself, but it is reached only when
                    // at least one wall has a load.
                    if (c.carico.carico_pp != 0 && pp==false) { ok = false; }
                    if (c.carico.carico_perm != 0 && perm==false) { ok = false;  }
                    if (c.carico.carico_neve_espl != 0 && neve == false) { ok = false;  }
                    if(ParCalcolo.calcolo_sismico == 1 && sisma==false) { ok = false;}
                    if (c.carico.carico_var != 0 )
                    {
                        tag_found = "tag-variabile-" + c.carico.cat_var;
                        condiz =  clFunctionsGen.func_find_condizione(tag_found, 0,ref Condizioni_Carico);
                        if(condiz == null)
                        {
                            // break leaves only the loop over this wall's loads. The outer loop
                            // keeps going, but ok can never return to true.
                            ok = false; break;                                
                        }                        
                    }
                    if (c.carico.carico_neve != 0 || c.carico.carico_neve_espl != 0)
                    {
                        tag_found = "tag-neve" ;
                        condiz = clFunctionsGen.func_find_condizione(tag_found, 0, ref Condizioni_Carico);
                        if (condiz == null)
                        {
                            ok = false; break;
                        }
                    }

                    if (!ok) break;
                }
            }

         bool vento_ok = true;
         // With wind off, any leftover wind condition whose index is below the length of
         // vento_condizioni is removed, and vento_ok is cleared so the list is regenerated. With
         // wind on, a single missing direction triggers the same regeneration.
         if (ParCalcolo.vento_esiste==0)
         {

            clCondizioneCarico cond;
            for (int i = 0; i < ParCalcolo.vento_condizioni.Count; i++)
            {
               cond =  clFunctionsGen.func_find_condizione("tag-vento-" + i.ToString(),0, ref Condizioni_Carico);
               if (cond != null)
               {
                  Condizioni_Carico.Remove(cond);
                  vento_ok = false;
               }
            }

         }
         else
         {
            clCondizioneCarico cond;
            for (int i = 0; i < ParCalcolo.vento_condizioni.Count; i++)
            {
                cond = clFunctionsGen.func_find_condizione("tag-vento-" + i.ToString(),0, ref Condizioni_Carico);
               if (cond == null)
               {
                  vento_ok = false;
               }
            }


         }

            //se le condizioni di calcolo non sono conformi, rigenero da default
            if (ok == false || vento_ok == false)
            {
                MessageBox.Show("Attenzione ! Sono state inserite delle nuove condizioni di carico.\n Le combinazioni verranno rigenerate in automatico", "controllo combinazioni");
                // Conditions are regenerated before combinations, because the combinations are
                // built from the condition list.
                this.genera_condizioni_calcolo_default(ref ParCalcolo);
                this.genera_combinazioni_calcolo_default(ref ParCalcolo);
                ret = 1;
            }

            // Combinations are also rebuilt when there are none, or when the calculation is
            // seismic and fewer than 9 combinations exist.
            if (this.Combinazioni_Carico.Count == 0 || (ParCalcolo.calcolo_sismico == 1 && Combinazioni_Carico.Count<9))
            {
                genera_combinazioni_calcolo_default(ref ParCalcolo);
                ret = 1;
            }
         bool ecc_trovata = false;
         // Any tag starting with "eccsisma" while eccentricity is off, with seismic on, forces a
         // regeneration. The method returns at once, which is also required here: the generator
         // clears Condizioni_Carico, and continuing a foreach over a changed List would throw
         // InvalidOperationException.
         foreach (clCondizioneCarico cond in Condizioni_Carico)
         {
            if (cond.tag.StartsWith("eccsisma") && ParCalcolo.sisma_ecc_acc_tipo == 0 && ParCalcolo.calcolo_sismico == 1)
            {
               this.genera_condizioni_calcolo_default(ref ParCalcolo);
               this.genera_combinazioni_calcolo_default(ref ParCalcolo);
               MessageBox.Show("Sono state rigenerate le condizioni e le combinazioni di calcolo di default");
               return 1;
            }
            if (cond.tag.StartsWith("eccsisma")) ecc_trovata = true;
         }
         // The opposite case: eccentricity is switched on in a seismic calculation but no
         // eccentricity condition exists. It is handled the same way, and the method returns 1.
         if (!ecc_trovata && ParCalcolo.sisma_ecc_acc_tipo == 1 && ParCalcolo.calcolo_sismico == 1)
         {
            this.genera_condizioni_calcolo_default(ref ParCalcolo);
            this.genera_combinazioni_calcolo_default(ref ParCalcolo);
            MessageBox.Show("Sono state rigenerate le condizioni e le combinazioni di calcolo di default");
            return 1;
         }

         // Reaching this point means no eccentricity regeneration happened. ret is 1 if any
         // earlier step regenerated, otherwise 0.
         return ret;
      }
   }

}
