/*
 * Runs the whole truss workflow in one method. It refreshes member materials from the archive,
 * builds the FE model, and redraws both views. When asked, it then writes the solver input and the
 * member-bar correspondence, runs the solver, and folds each member's ULS, SLS and fire results
 * into truss-level minima. State shared across the steps lives on the truss: the unione0 message
 * log, Condizioni_Carico and the safety factors, which are reset to -1 (not computed) before each
 * run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ixraVel
{
    partial class clFunctionDisegna
    {
        /// <summary>
        /// Truss: geometry of its members (clCapriata.genera_modello), 3D view on VD3D and elevation on VD2D; on a
        /// truss without load conditions it generates the default ones and returns 100, so that the caller runs the
        /// check. With iverifica_opt 1 and loads computed automatically (opt_sollecitazioni 0) it writes the model
        /// (capriata_input_N.dax) and the member-bar correspondence (capriata_N_ctb.dax), runs velroVia
        /// (capriata_out_N.dax and its per-bar files), checks each member at the ULS (trave_verifica_da_file, which
        /// also leaves the member end forces that imposta_unioni passes to the joints), at the SLS (deflection) and, when
        /// unione0's fuoco_verifica_opt is 1, at fire (trave_verifica_fuoco_da_file, into capriata_N_firedata.dax).
        /// opt_write_data_file 1 writes the model files also without a check. Returns 0 otherwise.
        /// </summary>
        public static int verifica_geometria_capriata(ref clCapriata capriata, ref clProgetto Progetto, ref AxVDProLib5.AxVDPro VD3D, ref AxVDProLib5.AxVDPro VD2D,
            ref List<clMaterialeLegno> ArchivioMaterialeLegno, ref List<clUnione> unioni, bool bsolai, bool bcarichi, ref clStruttura_platform_frame struttura,
            int iverifica_opt, int opt_write_data_file, bool bcarichi_PF, bool bnozoom)
        {
            // Without a truss there is nothing to draw or check, and 0 tells the caller not to run
            // a check.
            if (capriata == null) return 0;
            int ret = 0;
            string titolo = "calcolo capriata";
            try
            {
                // unione0 must exist before its message log is initialised, because every later
                // message in this method goes to that log.
                capriata.imposta_unione0();
                capriata.unione0.xmlData_inizializza("capriata");
                foreach (clTrave t in capriata.travi)
                {
                    // Members that are null, marked as not existing (esiste 0), or without an
                    // archive to look in keep their current material.
                    if (t == null || t.esiste == 0 || ArchivioMaterialeLegno == null || ArchivioMaterialeLegno.Count == 0) continue;
                    clMaterialeLegno m = clFunctionsGen.legno_definisci_materiale_da_classe(t.legno.classe, 0, ref ArchivioMaterialeLegno);
                    // A class not found in the archive (null) leaves the member's old material in
                    // place.
                    if (m != null) t.legno = m;
                }
                // geometria e modello (solo capriata classica)
                capriata.calcola_lunghezze();
                List<clNodo3D> nodi = new List<clNodo3D>();
                // Only tipo 0 gets an FE model. For other types beams stays empty, which later
                // skips the 2D elevation, the file writing and the check.
                List<clBeam> beams = capriata.tipo == 0 ? capriata.genera_modello(nodi) : new List<clBeam>();
                if (capriata.tipo != 0)
                    capriata.unione0.xml_add_msg_marked("Calcolo non disponibile per la tipologia '" + capriata.tipi[capriata.tipo] + "'", "", titolo, "verifiche", true);

                // disegni
                List<clSolaioLegno> solai = struttura != null ? struttura.SolaiLegno : new List<clSolaioLegno>();
                disegna_capriata_3D(capriata, ref VD3D, true, bsolai, -1, ref solai);
                VD3D.Tag = capriata.blkname;
                clear_VD(ref VD2D);
                // The elevation draws only existing members that have a beam in the model, in the
                // x-z plane of the truss.
                foreach (clTrave t in capriata.travi.Where(x => x != null && x.esiste == 1 && beams.Exists(b => b.trave.numero == x.numero)))
                {
                    // a is the member's slope from Pin to Pfin in the x-z plane. The corners are
                    // stepped with geomPolar: half the height across the axis at Pin, then L along
                    // the slope, then h across.
                    double a = Math.Atan2(t.Pfin[2] - t.Pin[2], t.Pfin[0] - t.Pin[0]);
                    double[] p0 = clFunctionsGen.geomPolar(new double[] { t.Pin[0], t.Pin[2] }, a - PI / 2, t.h / 2);
                    double[] p1 = clFunctionsGen.geomPolar(p0, a, t.L), p2 = clFunctionsGen.geomPolar(p1, a + PI / 2, t.h), p3 = clFunctionsGen.geomPolar(p0, a + PI / 2, t.h);
                    if (VD2D.ActiveDocument.Layers.FindName(t.layername) == null) crea_Layer(t.layername, "", "", ref VD2D);
                    VDProLib5.vdPolyline pl = VD2D.ActiveDocument.Entities.AddPolyLine(new double[,] { { p0[0], p0[1], 0 }, { p1[0], p1[1], 0 }, { p2[0], p2[1], 0 }, { p3[0], p3[1], 0 }, { p0[0], p0[1], 0 } });
                    pl.LayerName = t.layername;
                    pl.Label = t.label_3D();
                    // The name sits at the midpoint of the member axis, with a text height of a
                    // third of the section height but never below 20.
                    VDProLib5.vdText testo = VD2D.ActiveDocument.Entities.AddText(t.nome, new double[] { (t.Pin[0] + t.Pfin[0]) / 2, (t.Pin[2] + t.Pfin[2]) / 2 }, Math.Max(t.h / 3, 20));
                    testo.LayerName = Layer_testi;
                }
                VD2D.Tag = capriata.blkname;
                // bnozoom keeps the current view extent of the 2D drawing.
                if (!bnozoom) VD2D.CommandAction.Zoom("E", null, null);

                if (capriata.Condizioni_Carico.Count == 0 && struttura != null)
                {
                    // Default conditions come from the project parameters and the structure. ret
                    // 100 reports this to the caller, and the check below can still run in the
                    // same call.
                    capriata.genera_condizioni_calcolo_default(ref Progetto.ParametriCalcolo, ref struttura);
                    ret = 100;
                }
                // The solve needs iverifica_opt 1, automatic loads (opt_sollecitazioni 0) and at
                // least one beam. opt_write_data_file 1 writes the same input files without
                // solving.
                bool bcalcola = iverifica_opt == 1 && capriata.opt_sollecitazioni == 0 && beams.Count > 0;
                if (bcalcola || (opt_write_data_file == 1 && beams.Count > 0))
                {
                    capriata.verifica_condizioni_calcolo(ref Progetto.ParametriCalcolo, ref struttura);
                    capriata.vento_calcola_parametri(ref Progetto);
                    // the roof covering: the floor of the rafters (of the ridge beams with carichi_opt 2), else the first one
                    if (struttura != null) struttura.archivio_solai_check(1);
                    // carichi_opt 2 takes the ridge beam's floor number, otherwise the right
                    // rafter's. No match falls back to the first floor of the structure.
                    clSolaioLegno solaio = clFunctionsGen.func_find_solaioLegno("", capriata.carichi_opt == 2 ? capriata.colmo.Carico_solaio.solaio_numero
                        : capriata.puntone_dx.Carico_solaio.solaio_numero, ref solai);
                    if (solaio == null && solai.Count > 0) solaio = solai[0];
                    foreach (clTrave t in capriata.travi)
                        if (t != null && t.esiste == 1) t.carichi_imposta_da_condizioni(capriata.Condizioni_Carico, false);
                    List<clBar_Load> carichi_aste = capriata.get_bar_loads(solaio, Progetto);
                    List<clCarico> carichi_nodi = capriata.get_nodal_loads(solaio, Progetto);
                    clFunctionsGen.fem_scrivi_modello(capriata.filename_dati_input, nodi, beams, capriata.Condizioni_Carico, capriata.Combinazioni_Carico,
                        capriata.Combinazioni_Carico_SLE, carichi_aste, carichi_nodi);
                    File.WriteAllLines(capriata.filename_corrispondenza_travi_beam(), beams.Select(clFunctionsGen.fem_riga_beam));
                }
                if (bcalcola)
                {
                    // -1 marks "not computed". The member loop fills only the first three SLU
                    // slots, so the fourth stays at -1. A failed solve leaves every factor and the
                    // fire status at -1.
                    capriata.coeff_sicurezza_SLU = new double[] { -1, -1, -1, -1 };
                    capriata.coeff_sicurezza_SLE = -1;
                    capriata.unione0.fuoco_verifica_status = -1;
                    // When the solver fails, a marked message is logged and no member is checked.
                    if (!clFunctionsGen.fem_calcola(capriata.filename_dati_input, capriata.filename_dati_output))
                    {
                        capriata.unione0.xml_add_msg_marked("Calcolo della capriata non eseguito: il solutore non ha prodotto i risultati", "", titolo, "verifiche", true);
                    }
                    else
                    {
                        string basename = capriata.filename_basename("out");
                        // The per-member results file of the output base name is deleted first, so
                        // results from an earlier run are not carried over.
                        File.Delete(clFunctionsGen.filename_dativerifica_travi("", basename));
                        // fire (fire page's "effettua verifica"): at its treq with unione0's Fuoco, into the truss's fire
                        // results file that the report reads; unione0's status is then the members' least factor
                        string filefuoco = clFunctionsGen.filename_fuoco_data("", "capriata_" + capriata.numero.ToString());
                        // With the fire check on, unione0's fire time becomes the Fuoco required
                        // time, and the fire results file starts empty before the members' fire
                        // checks write to it.
                        if (capriata.unione0.fuoco_verifica_opt == 1)
                        {
                            if (capriata.unione0.Fuoco == null) capriata.unione0.Fuoco = new clFuoco();
                            capriata.unione0.Fuoco.treq = capriata.unione0.fuoco_tf;
                            File.WriteAllText(filefuoco, "");
                        }
                        foreach (clTrave t in capriata.travi.Where(x => x != null && x.esiste == 1 && beams.Exists(b => b.trave.numero == x.numero)))
                        {
                            // tv is passed by ref because the foreach variable t cannot be; both
                            // refer to the same member.
                            clTrave tv = t;
                            // Every checked member takes unione0's service class before its check.
                            t.classe_servizio = capriata.unione0.classe_servizio;
                            File.Delete(capriata.filename_dati_verifica_trave(t.numero));
                            clFunctionExtra.trave_verifica_da_file(ref tv, basename, capriata.filename_dati_input, capriata.filename_dati_verifica_trave(t.numero), 0, 0);
                            t.coeff_sicurezza_SLE = clFunctionsGen.fem_coeff_freccia(t, beams, capriata.Condizioni_Carico);
                            // Running minimum over the members: a negative member factor is
                            // skipped, and a negative truss factor is replaced by the first valid
                            // one. For example, truss -1 with members 1.4 then 0.9 gives 1.4, then
                            // 0.9.
                            for (int i = 0; i < 3; i++)
                                if (t.coeff_sicurezza_SLU[i] >= 0)
                                    capriata.coeff_sicurezza_SLU[i] = capriata.coeff_sicurezza_SLU[i] < 0 ? t.coeff_sicurezza_SLU[i] : Math.Min(capriata.coeff_sicurezza_SLU[i], t.coeff_sicurezza_SLU[i]);
                            if (t.coeff_sicurezza_SLE >= 0)
                                capriata.coeff_sicurezza_SLE = capriata.coeff_sicurezza_SLE < 0 ? t.coeff_sicurezza_SLE : Math.Min(capriata.coeff_sicurezza_SLE, t.coeff_sicurezza_SLE);
                            t.fuoco_opt_verifica = capriata.unione0.fuoco_verifica_opt;
                            // Without the fire check the member is done, though its fire flag has
                            // already been set from unione0.
                            if (t.fuoco_opt_verifica != 1) continue;
                            clFunctionExtra.trave_verifica_fuoco_da_file(ref tv, basename, capriata.filename_dati_input, capriata.filename_dati_output, 0, 0,
                                capriata.Condizioni_Carico, capriata.unione0.Fuoco, filefuoco);
                            // Same running-minimum rule as the SLU and SLE factors, skipping
                            // negative member statuses.
                            if (t.fuoco_verifica_status >= 0)
                                capriata.unione0.fuoco_verifica_status = capriata.unione0.fuoco_verifica_status < 0 ? t.fuoco_verifica_status : Math.Min(capriata.unione0.fuoco_verifica_status, t.fuoco_verifica_status);
                        }
                        // Joints are set only after every member is checked, when the member end
                        // forces left by trave_verifica_da_file are in place.
                        if (unioni != null) capriata.imposta_unioni(ref unioni);
                    }
                }
                // The report is rebuilt even when no check ran.
                capriata.imposta_report_verifiche();
            }
            catch (Exception ex)
            {
                // Any error skips the remaining steps. The return value keeps what it had, for
                // example 100 if defaults were generated before the error.
                System.Windows.Forms.MessageBox.Show("Impossibile effettuare la verifica della capriata:\n" + ex.Message, titolo,
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            return ret;
        }
    }
}
