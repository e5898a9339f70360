using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ixraVel
{
    public partial class clTrave : IDisposable
    {
        /// <summary>
        /// Floor beam / beam on supports through velroVia. The beam lies in the XZ plane sloped by
        /// carico_solaio_Rx_glob, on Appoggi (schema_carichi > 1) or else on two supports Ltravever apart with the
        /// overhangs carico_solaio_sbalzi, the fixed one chosen by carico_solaio_opt_N and the slope as the drawing
        /// shows it; with no fixed support the first one also holds the beam along its axis. Loads per unit length:
        /// the floor loads of Carico_solaio times solaio_passo_travi in the six cases of carichi_solaio_List_descr
        /// (self weight of beam and floor, permanent, variable, snow on the horizontal projection, wind normal to the
        /// beam, seismic vertical); ULS combinations: permanent only, each variable leading, seismic. Writes
        /// filedati_carico_solaio, runs the solver (filedati_carico_solaio_out and its per-bar files), checks the beam
        /// at the ULS (trave_verifica_da_file) and SLS (deflection) and, with carico_solaio_opt active, puts the end
        /// forces in carichi for the joint (CDS_nodoIn picks the end); the report of the check is left in xStampaVer.
        /// Truss members are left to the truss.
        /// </summary>
        public void calcola_carichi_da_solaio(ref AxVDProLib5.AxVDPro VD)
        {
            if (capriata_numero > 0) return;
            try
            {
                coeff_sicurezza_SLU = new double[] { -1, -1, -1, -1 };
                coeff_sicurezza_SLE = -1;
                fuoco_verifica_status = -1;
                xStampaVer = null;
                clTrave trave = this;
                if (Ltravever <= 0) Ltravever = L;
                double Rx = carico_solaio_Rx_glob * Math.PI / 180;
                if (schema_carichi > 1)
                {
                    appoggi_check();
                    Appoggi.ordina(0);
                    Ltravever = Appoggi.ListLunghezze()[0];
                }
                else
                {
                    Appoggi = new clTraveappoggi();
                    Appoggi.inizializza(2, null);
                    Appoggi.sbalzo_sx = Math.Max(0, carico_solaio_sbalzi[0]);
                    Appoggi.sbalzo_dx = Math.Max(0, carico_solaio_sbalzi[1]);
                    Appoggi.Appoggi[1].x = Appoggi.Appoggi[0].x + Ltravever;
                    Appoggi.Appoggi[0].scorrevole = (carico_solaio_opt_N == -1 && Rx > 0) || (carico_solaio_opt_N == 1 && Rx < 0) ? 0 : 1;
                    Appoggi.Appoggi[1].scorrevole = (carico_solaio_opt_N == 1 && Rx > 0) || (carico_solaio_opt_N == -1 && Rx < 0) ? 0 : 1;
                    Appoggi.calcola_lunghezze_appoggi();
                }
                Appoggi.imposta_trave(ref trave);

                // nodi: appoggi fissi a cerniera, scorrevoli con un pendolo verso un nodo fisso (get_List_nodi3D)
                List<clNodo3D> nodi = Appoggi.get_List_nodi3D(Rx);
                if (Appoggi.Appoggi.All(a => a.scorrevole != 0))
                {
                    int nf = Appoggi.sbalzo_sx > 0 ? 2 : 1;
                    nodi.Find(n => n.numero == nf).constraints_from_descr("RY");
                    nodi.RemoveAll(n => n.numero == 1000 + nf);
                }
                List<clNodo3D> nodi_trave = nodi.FindAll(n => n.label != "link");
                List<clTrave> tratti = Appoggi.get_List_travi();
                List<clBeam> beams = new List<clBeam>();
                for (int i = 0; i < tratti.Count && i + 1 < nodi_trave.Count; i++)
                {
                    clBeam b = new clBeam();
                    b.numero = tratti[i].numero;
                    b.trave = tratti[i];
                    b.trave.numero = numero;
                    b.trave.nodo3D_in = nodi_trave[i];
                    b.trave.nodo3D_fin = nodi_trave[i + 1];
                    b.trave.freccia_rLsplim = freccia_rLsplim;
                    b.trave.freccia_rLsplim_el = freccia_rLsplim_el;
                    b.trave.freccia_rLsplim_sbalzo = freccia_rLsplim_sbalzo;
                    b.trave.freccia_rLsplim_sbalzo_el = freccia_rLsplim_sbalzo_el;
                    beams.Add(b);
                }
                foreach (clNodo3D n in nodi.FindAll(n => n.label == "link"))
                {
                    clBeam b = new clBeam();
                    b.numero = n.numero;
                    b.trave.numero = 0;
                    b.trave.b = this.b;
                    b.trave.h = h;
                    b.trave.legno = legno;
                    b.trave.nodo3D_in = nodi_trave.Find(x => x.numero == n.piano_num);
                    b.trave.nodo3D_fin = n;
                    b.trave.L = clFunctionsGen.geomDistance3DPoints(b.trave.nodo3D_in, n);
                    b.constrainI = "RY";
                    b.constrainF = "RY";
                    beams.Add(b);
                }

                // condizioni di carico (ordine di carichi_solaio_List_descr), carichi in N/mm
                clCarico c = Carico_solaio.carico;
                double passo = solaio_passo_travi / 1000.0;
                double qpp = c.carico_pp < 0 && Carico_solaio.solaio_pp_calcolato >= 0 ? Carico_solaio.solaio_pp_calcolato : Math.Max(0, c.carico_pp);
                double qperm = c.carico_perm < 0 && Carico_solaio.solaio_perm_calcolato >= 0 ? Carico_solaio.solaio_perm_calcolato : Math.Max(0, c.carico_perm);
                double[] q = { peso_proprio_N_m() / 1000.0 + qpp * passo, qperm * passo, c.carico_var * passo, c.carico_neve * passo * Math.Cos(Rx), c.carico_vento * passo, c.carico_sisma * passo };
                string[] tags = { "pp", "perm", "var", "neve", "vento", "sisma" };
                int[] ncat = { 0, 1, c.cat_var + 2, 11 + c.carico_neve_cat, 10, 14 };
                int[] durata = { 0, 0, c.carico_var_durata, c.carico_neve_durata, 3, 4 };
                List<string> descr = Carico_solaio.carichi_solaio_List_descr(1);
                List<clCondizioneCarico> condizioni = new List<clCondizioneCarico>();
                List<clBar_Load> carichi_aste = new List<clBar_Load>();
                for (int i = 0; i < 6; i++)
                {
                    clCondizioneCarico cc = new clCondizioneCarico();
                    cc.numero = i + 1;
                    cc.descrizione = descr[i];
                    cc.tag = tags[i];
                    cc.ncat = ncat[i];
                    cc.carico.durata = durata[i];
                    cc.psi0 = c.ArrValPsi0[ncat[i]];
                    cc.psi1 = c.ArrValPsi1[ncat[i]];
                    cc.psi2 = c.ArrValPsi2[ncat[i]];
                    condizioni.Add(cc);
                    if (q[i] == 0) continue;
                    clBar_Load bl = new clBar_Load();
                    bl.bar_num = numero;
                    bl.case_num = cc.numero;
                    bl.descr = descr[i];
                    bl.type = "U";
                    bl.sr = tags[i] == "vento" ? "local" : "global";
                    bl.qz_in = bl.qz_fin = bl.qzsle_in = bl.qzsle_fin = -q[i];
                    carichi_aste.Add(bl);
                }
                List<clCombinazioneCarico> combinazioni = new List<clCombinazioneCarico>();
                Action<string, int, double[]> comb = (d, tipo, k) =>
                {
                    clCombinazioneCarico cb = new clCombinazioneCarico();
                    cb.numero = combinazioni.Count + 1;
                    cb.descrizione = d;
                    cb.tipo = tipo;
                    cb.coeff_comb = k;
                    combinazioni.Add(cb);
                };
                comb("SLU permanenti", 0, new double[] { 1.3, 1.5, 0, 0, 0, 0 });
                for (int i = 2; i < 5; i++)
                {
                    if (q[i] == 0) continue;
                    double[] k = { 1.3, 1.5, 0, 0, 0, 0 };
                    for (int j = 2; j < 5; j++)
                        if (q[j] != 0) k[j] = j == i ? 1.5 : Math.Round(1.5 * condizioni[j].psi0, 2);
                    comb("SLU " + descr[i], 0, k);
                }
                if (q[5] != 0) comb("SLU sisma", 1, new double[] { 1, 1, condizioni[2].psi2, condizioni[3].psi2, 0, 1 });

                // calcolo e verifiche
                clFunctionsGen.fem_scrivi_modello(filedati_carico_solaio, nodi, beams, condizioni, combinazioni, null, carichi_aste, new List<clCarico>());
                if (!clFunctionsGen.fem_calcola(filedati_carico_solaio, filedati_carico_solaio_out)) return;
                string basename = Path.GetFileNameWithoutExtension(filedati_carico_solaio_out) + "_";
                File.Delete(clFunctionsGen.filename_dativerifica_travi("", basename));
                File.Delete(filename_dati_verifica_trave);
                clFunctionExtra.trave_verifica_da_file(ref trave, basename, filedati_carico_solaio, filename_dati_verifica_trave, 0, 0);
                // no bearing check here (the supports carry no bearing length): the supports row reads "not done"
                coeff_sicurezza_SLU[3] = -1;
                coeff_sicurezza_SLE = clFunctionsGen.fem_coeff_freccia(this, beams, condizioni);
                clFuoco fuoco = null;
                if (fuoco_opt_verifica > 0)
                {
                    // fire: the fire combination (101, psi2) solved into the fire output file, then the check of the
                    // charred section for the beam's own required time, with the fire data written for it (kmod, gM)
                    string filefuoco = Path.Combine(frmMain.DirTmp, filename_fuoco_basename(0) + "_mod.dat");
                    clFunctionsGen.fem_scrivi_modello(filefuoco, nodi, beams, condizioni, new List<clCombinazioneCarico> { clFunctionsGen.combinazione_fuoco(ref condizioni) },
                        null, carichi_aste, new List<clCarico>());
                    fuoco = new clFuoco();
                    fuoco.read_filedata(filename_fuoco_data(0), 0);
                    fuoco.treq = fuoco_treq;
                    File.WriteAllText(filename_dati_verifica_trave_fuoco, "");
                    if (clFunctionsGen.fem_calcola(filefuoco, filename_fuoco_data(1)))
                        clFunctionExtra.trave_verifica_fuoco_da_file(ref trave, basename, filefuoco, filename_fuoco_data(1), 0, 0, condizioni, fuoco, filename_dati_verifica_trave_fuoco);
                }

                // report of the check in xStampaVer, made as the truss report makes its members' tables: the combinations
                // (tag comb_carichi) and the SLU table (tag tab_ver, titled " trave : " for the structure report to name the
                // floor) that the readers copy, the SLE and fire tables, and dati_ver_SLE for the floors' SLE tables: kdef,
                // the loads of the cases (N/m) and each case's instantaneous deflection (mm) from the solver's per-case file
                System.Xml.XmlDocument xd = new System.Xml.XmlDocument();
                xStampaVer = xd.AppendChild(xd.CreateElement("stampa"));
                List<clTrave> lt = new List<clTrave> { this };
                string bo = frmMain.StampaSetting_Gen.tabella_borders;
                clFunctionStampa.stampa_xml_combinazioni_calcolo(condizioni, combinazioni, null, fuoco != null, true, false, ref frmMain.Progetto, ref xStampaVer, "l", bo, "", "");
                clFunctionStampa.stampa_xml_tabulati_verifica_travi_SLU_sintesi(lt, clFunctionsGen.filename_dativerifica_travi("", basename), "-", "", 0, true, ref frmMain.Progetto, ref xStampaVer, "l", bo, "", "");
                clFunctionStampa.stampa_xml_tabulati_verifica_travi_SLE_sintesi(lt, "", "-", "", 0, true, ref frmMain.Progetto, ref xStampaVer, "l", bo, "", "");
                if (fuoco != null)
                    clFunctionStampa.stampa_xml_tabulati_verifica_travi_fuoco(lt, filename_dati_verifica_trave_fuoco, fuoco, "-", "", 0, false, true, ref frmMain.Progetto, ref xStampaVer, "l", bo, "", "");
                System.Xml.XmlElement xt = (System.Xml.XmlElement)xStampaVer.SelectSingleNode("tabella[@nome='tabella_combinazioni_1']");
                if (xt != null)
                {
                    // a name of its own: the reports that copy it look their own combinations table up by the builder's name
                    xt.SetAttribute("tag", "comb_carichi");
                    xt.SetAttribute("nome", "tabella_combinazioni_trave");
                }
                xt = (System.Xml.XmlElement)xStampaVer.SelectSingleNode("tabella[@nome='tab_verifiche_SLU_sintesi_PF']");
                if (xt != null)
                {
                    xt.SetAttribute("tag", "tab_ver");
                    xt.FirstChild.FirstChild.InnerText = xt.FirstChild.FirstChild.InnerText.Replace(" delle travi in legno", " trave : " + nome);
                }
                xt = xd.CreateElement("dati_ver_SLE");
                xStampaVer.AppendChild(xt);
                xt.SetAttribute("kdef", Math.Round(legno.kdef(classe_servizio), 2).ToString());
                // each case alone (psi 1 on it, 0 on the others) through the deflection reader of fem_coeff_freccia
                for (int i = 0; i < 4; i++)
                {
                    double u = 0;
                    List<clSollecitazioni_SLE> psi = condizioni.Select(cc => new clSollecitazioni_SLE { elemento_num = numero, psi0 = cc == condizioni[i] ? 1 : 0, psi2 = cc == condizioni[i] ? 1 : 0 }).ToList();
                    foreach (clBeam b in beams.FindAll(t => t.trave.numero == numero))
                    {
                        double[] fr = b.trave.calcolo_freccia_max_da_file(filedati_carico_solaio_out_lcd_bar_sec(b.numero), null, psi);
                        if (fr.Length == 4 && fr[0] < 999) u = Math.Max(u, Math.Abs(fr[0]));
                    }
                    xt.SetAttribute("q_" + tags[i], Math.Round(q[i] * 1000, 2).ToString());
                    xt.SetAttribute("uist_" + tags[i], Math.Round(u, 2).ToString());
                }
                if (carico_solaio_opt > 0)
                {
                    carichi.Clear();
                    foreach (clCarico cr in carichiCDS)
                    {
                        if (CDS_nodoIn == -1) break;
                        if (CDS_nodoIn == 1 && cr.xpos_abs > 0) continue;
                        if (CDS_nodoIn == 0 && cr.xpos_abs == 0) continue;
                        carichi.Add(cr);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Impossibile calcolare i carichi da solaio della trave " + nome + ":\n" + ex.Message, "carichi da solaio",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
