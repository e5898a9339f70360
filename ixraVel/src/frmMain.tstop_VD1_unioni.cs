/*
 * Handles the main form's menu, toolbar and context-menu commands. Most handlers read the clicked
 * item's Tag string and branch on it to freeze layers, zoom, export drawings, toggle settings or
 * open helper windows. Several handlers swap the Tag and Text on the item itself so that the same
 * button alternates between two actions. Handlers share form state such as Glob_mode, UnioneGlob,
 * the unioni list, Progetto.settings and the two drawing controls VD1 and VD2, which the drawing
 * routines receive by ref. Two test handlers build a sample weld and a sample anchor block in code
 * and write their computed values into RTB_report.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Management;
using System.DirectoryServices;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.IO; 
using System.Xml;
using VDProLib5;
using System.Security.Cryptography;
namespace ixraVel
{
    public partial class frmMain : Form
    {
        #region barmenu
        //**************+

        private void tstop_VD1_unioni_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Items without a Tag are separators or plain labels, so they are ignored; every
            // command below is chosen by the Tag text rather than the visible caption.
            if (e.ClickedItem.Tag == null)
                return;

            // The Tag is read once. Some cases below overwrite it, but that only changes what the
            // next click will do.
            string tsf2 = e.ClickedItem.Tag.ToString();
            switch (tsf2)
            {
                // Toggles the frozen state of the layer named by Layer_solai in VD1's active
                // document. If the layer does not exist, nothing is redrawn.
                case "solai_onoff":
                    {
                        VDProLib5.vdLayer lay;
                        lay = VD1.ActiveDocument.Layers.FindName(Layer_solai);
                        if (lay != null)
                        {
                            // The original state is captured before either branch runs. The second
                            // test therefore sees the old value, and exactly one of the two
                            // assignments takes effect.
                            bool isfrozen = lay.Frozen;
                            if (isfrozen == true)
                            {
                                lay.Frozen = false;

                            }
                            if (isfrozen == false)
                            {
                                lay.Frozen = true;
                            }
                            // Changing Frozen does not repaint by itself, so the document is
                            // redrawn and the control refreshed to show the change.
                            VD_redraw(ref VD1);
                            VD1.Refresh();
                        }

                        break;
                    }
                case "ZoomE":
                    {
                        // Zooms VD1 to the drawing extents through the shared helper, passing the
                        // two numeric arguments that the helper expects.
                        clFunctionDisegna.VD_zoom_E(ref VD1, 0, 5);
                        break;
                    }
                case "ZoomW":
                    {
                        // Starts an interactive window zoom in which the user picks the two
                        // corners.
                        VD1.CommandAction.Zoom("W", "USER", "USER");
                        break;
                    }
                case "Refresh":
                    {
                        VD1.Refresh();
                        VD1.Redraw();
                        break;
                    }
                case "quota_lineare":
                    {
                        func_disegna_quota_lineare(ref VD1);
                        break;
                    }
                case "bmp":
                    {
                        // Exports VD1 as an image through the same salva_DWG routine used for
                        // DWG/DXF. Only the first argument selects the format, and this branch has
                        // no licence check.
                        salva_DWG("img", ref VD1, "", true, true, false, true);
                        break;
                    }
                case "dwgdxf":
                    {
                        // With no licence at all, the user is offered the login. Export then
                        // continues only through check_login, never directly from this branch.
                        if (Auth == 0)
                        {
                            string mess = "La stampa dei dxf/dwg è disponibile solo per le versioni con licenza\n o nelle versioni Demo 48h (attivabili dal menu '?'->'registrati').\n Vuoi effettuare il login?";
                            DialogResult dr = MessageBox.Show(mess, "Versione demo", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                            if (dr == DialogResult.No) return;
                            check_login("stampaDXFDWGVD1");
                        }
                        else
                        {
                            // A general licence is not enough by itself. Each working mode has its
                            // own module flag, and a zero flag for the current mode turns this
                            // copy back to 0.
                            int isauthorized = Auth;

                            // Example: with Auth = 1, Auth_U = 0 and Glob_mode "nodi",
                            // isauthorized becomes 0, so the prompt below appears and nothing is
                            // saved.
                            if (Auth == 1 && Auth_U == 0 && Glob_mode == "nodi") isauthorized = 0;
                            // In platform-frame mode the structure's tipo decides which module
                            // flag applies. With tipo 0 the Auth_PF flag is checked, and with tipo
                            // 1 the Auth_BH flag.
                            if (Auth == 1 && Auth_PF == 0 && Glob_mode == "strutturaPF" && struttura_platformframe != null)
                            {
                                if (struttura_platformframe.tipo == 0) isauthorized = 0;
                            }
                            if (Auth == 1 && Auth_BH == 0 && Glob_mode == "strutturaPF" && struttura_platformframe != null)
                            {
                                if (struttura_platformframe.tipo == 1) isauthorized = 0;
                            }

                            if (isauthorized == 0)
                            {
                                string mess2 = "La stampa dei disegni in formato DXF è dsponibile solo per le versioni con licenza.\n Vuoi effettuare il login per l'attivazione della licenza ON-LINE?";
                                DialogResult dr = MessageBox.Show(mess2, "Versione demo", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                                if (dr == DialogResult.Yes) check_login("stampaDXFDWGVD1");
                                // Returns whatever the answer is, so salva_DWG is reached only
                                // when every applicable module flag allowed it.
                                return;
                            }



                            salva_DWG("dwgdxf", ref VD1, "", true, true, false, true);
                        }
                        break;
                    }
                case "stampa_rel_nodo":
                    {
                        // Printing the connection report is routed through the login check, which
                        // decides whether printing can go ahead.
                        check_login("stampa");//stampa relazione statica connessione
                        break;
                    }
                case "show_tab_componenti":
                    {
                        // Redraws the platform-frame wall with its component table. This happens
                        // only when no other mode is active and a wall is loaded.
                        if (Glob_mode == "" && parete_PF_glob != null)
                        {
                            disegna_parete_PF_2D(parete_PF_glob, ref VD1, true, true, false);
                        }
                        break;
                    }
                case "save_auto_on":
                    {
                        // Each of the next four cases is half of a toggle. They write the setting,
                        // then relabel the same item and replace its Tag with the opposite
                        // command, so the next click undoes this one.
                        Progetto.settings.SaveAuto = true;
                        e.ClickedItem.Text = "SaveAuto ON";
                        e.ClickedItem.Tag = "save_auto_off";
                        e.ClickedItem.ToolTipText = "salvataggio automatico dati ATTIVO : disattiva";
                        break;
                    }
                case "save_auto_off":
                    {
                        Progetto.settings.SaveAuto = false;
                        e.ClickedItem.Text = "SaveAuto OFF";
                        e.ClickedItem.Tag = "save_auto_on";
                        e.ClickedItem.ToolTipText = "salvataggio automatico dati NON ATTIVO : attiva";
                        break;
                    }

                case "ver_auto_off":
                    {
                        // Turning automatic verification off re-enables the manual verification
                        // menu entry, so the user can still run checks on demand.
                        Progetto.settings.VerAuto = false;
                        verificaToolStripMenuItem.Text = "Verifica unione";
                        verificaToolStripMenuItem.Enabled = true;
                        e.ClickedItem.Text = "Ver.Auto OFF";
                        e.ClickedItem.Tag = "ver_auto_on";
                        break;
                    }

                case "ver_auto_on":
                    {
                        // With automatic verification on, the manual entry is disabled and
                        // relabelled, because verification runs without it.
                        Progetto.settings.VerAuto = true;
                        verificaToolStripMenuItem.Text = "Verifica (autom.)";
                        verificaToolStripMenuItem.Enabled = false;
                        e.ClickedItem.Text = "Ver.Auto ON";
                        e.ClickedItem.Tag = "ver_auto_off";
                        break;
                    }
            }
        }
        //****
        private void NewstrutturaPlatformframeToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Glob_mode2 is set before the structure is created, so nuova_struttura_PF and the
            // project-directory selection that follows run in platform-frame context.
            Glob_mode2 = "PF";
            nuova_struttura_PF("");
            select_diwrk_progetto();
        }

        private void toolStripButton35_Click(object sender, EventArgs e)
        {
            // The 3D floor view is set first, so the redraw of the platform-frame structure on VD2
            // uses that view.
            func_imposta_ViewPF("3dpiano");
            disegna_struttura_platform_frame(ref struttura_platformframe, ref VD2, false);
        }
        private void tsb_strutturaPF_dettagli_Click(object sender, EventArgs e)
        {
            disegna_struttura_platform_frame(ref struttura_platformframe, ref VD2, false);
        }

        private void toolStripButton36_Click(object sender, EventArgs e)
        {
            // Draws the current platform-frame wall in 3D on VD2 using the flag arguments this
            // call passes.
            disegna_parete_PF_3D(parete_PF_glob, ref VD2, false, true);
        }




        //***********fine barmenu
        // fine menu
        #endregion
        #region Varie
        //*******
        private void allineaVerticalmenteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Flips splitContainer4 between its two orientations. The menu text always names the
            // orientation the next click will produce.
            string ori = "o";
            // ori is computed once from the current orientation. Because of that, only one of the
            // two following blocks runs, even though the first one changes the orientation.
            if (splitContainer4.Orientation == Orientation.Horizontal) ori = "v";

            if (ori == "v")
            {
                splitContainer4.Orientation = Orientation.Vertical;
                allineaVerticalmenteToolStripMenuItem.Text = "allinea orizzontamente";
            }
            if (ori == "o")
            {
                splitContainer4.Orientation = Orientation.Horizontal;
                allineaVerticalmenteToolStripMenuItem.Text = "allinea verticalmente";
            }
            // The property grid is shown and refreshed because its panel size changes with the
            // split orientation.
            PG1.Visible = true;
            PG1.Refresh();
        }
        #endregion
        //***********
        #region Testes
        private void testSaldaturaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Builds a fixed test weld from two seams and prints its geometric properties and
            // stress check into the report box.
            clSaldatura Saldatura = new clSaldatura();

            // Both seams are 100 long, with throat a = 5, two runs spaced 10 apart and rotation
            // Rxy = 90. The second seam is offset by 100 along x from the first.
            clSaldaturaCordone cordoneSx = new clSaldaturaCordone() {Pin = new double[] { 0, 0 }, L = 100,
                a = 5, dist_cordoni = 10,numero_cordoni=2, Rxy=90 };
            Saldatura.Cordoni.Add(cordoneSx);
            cordoneSx = new clSaldaturaCordone() { Pin = new double[] { 100, 0 }, L = 100,
                a = 5, dist_cordoni = 10, numero_cordoni = 2, Rxy=90 };
            Saldatura.Cordoni.Add(cordoneSx);



            // Steel strengths are computed before verification, and geometry before the stress
            // calculation, because each later step reads values set by the earlier ones.
            Saldatura.acciaio.calcola_fu_fy();
            XmlNode report = null;
            Saldatura.verifica_dati(ref report, true, true, "", "verifiche");
            Saldatura.calcola_geometria();
            // The returned array is read by position: index 0 is reported as sigma, 1 as fy and 2
            // as status.
            double[] diagramma_sID = Saldatura.calcola_sig_id(100, 50, 1000,50,1000, 0, false);

            RTB_report.Clear();
            RTB_report.Text = "saldatura:\n";
            // Pg is printed as a two-element x;y pair, while the inertias and Av are printed as
            // single values.
            RTB_report.Text += "Pg : " + Saldatura.Pg[0].ToString() + " ; " + Saldatura.Pg[1].ToString() + " \n";
            RTB_report.Text += "Av : " + Saldatura.Av.ToString() + " \n";
            RTB_report.Text += "Igx : " + Saldatura.Ixg + " \n";
            RTB_report.Text += "Igy " + Saldatura.Iyg + " \n";
            RTB_report.Text += "sigma " + diagramma_sID[0] + " \n";
            RTB_report.Text += "fy " + diagramma_sID[1] + " \n";
            RTB_report.Text += "status " + diagramma_sID[2] + " \n";

        }

        private void testAncoraggioToolStripMenuItem_Click(object sender, EventArgs e)
        {//test ancoraggio
            // Builds a sample anchor block under a 400 x 400 concrete column, numbered 100 and
            // appended to the global joint list. It computes the neutral axis for a 100 vertical
            // load and draws the result on both canvases.
            UnioneGlob = new clUnione();

            //per semplificazione aggiungo sempre alla stessa unione
            if (UnioneGlob != null)
            {
                UnioneGlob.numero = 100;
                unioni.Add(UnioneGlob);
            }


            clBloccoAncoraggio base1 = new clBloccoAncoraggio();
            // tirafondo and contropiastra are taken from base1, so the values set on them below go
            // straight into the block added to UnioneGlob.
            clTirafondo tirafondo = base1.tirafondo;
            clPiastra contropiastra = base1.contropiastra;

            if (UnioneGlob != null) UnioneGlob.BlocchiAncoraggio.Add(base1);



            clAstaCA colonna = new clAstaCA();
            colonna.colonna = 0;
            colonna.b = 400;
            colonna.h = 400;
            colonna.L = 600;
            // The column matrix comes from VD2's object factory. It is rotated -PI/2 about X and
            // moved by half its length and half its depth, which places the column's centre on the
            // origin; Pins holds the same offsets as the insertion corner.
            colonna.MatrX = (vdmatrix)VD2.CreateInstance(VdConstObjectType.vdObjectMatrix4x3);
            colonna.MatrX.Init();
            colonna.MatrX.RotateX(-PI / 2);
            colonna.MatrX.Translate(0, -colonna.L / 2, -colonna.h / 2);
            colonna.Pins = new double[] { -colonna.b / 2, -colonna.L / 2, -colonna.h / 2 };

            base1.MatrX = (vdmatrix)VD2.CreateInstance(VdConstObjectType.vdObjectMatrix4x3);
            base1.MatrX.Init();
            base1.MatrX.Translate(-contropiastra.b / 2, -contropiastra.h / 2, 0);
            base1.Pins = new double[] { -contropiastra.b / 2, -contropiastra.h / 2, +0 };

            base1.numero = 1;
            base1.esiste = 1;
            contropiastra.s = 10;
            contropiastra.b = 200;
            contropiastra.h = 300;
            base1.tirafondi_dbordo_X = 40;
            base1.tirafondi_dbordo_Y = 40;




            tirafondo.d = 12;
            tirafondo.L = 300;
            tirafondo.Lsvett = 20;
            // Net anchor length is the total minus the protruding part: 300 - 20 = 280.
            tirafondo.Lnetta = tirafondo.L - tirafondo.Lsvett;

            clForatura forature1 = new clForatura();

            contropiastra.Forature.Clear();
            contropiastra.Forature.Add(forature1);
            // Minimum hole distances are computed from the joint's code before the holes are laid
            // out, and the hole-group origin sits at the 40/40 edge distances.
            contropiastra.calcola_distanza_min_fori(UnioneGlob.Norma,1);
            forature1.Pin = new double[] { base1.tirafondi_dbordo_X, base1.tirafondi_dbordo_Y };
            forature1.imposta_fori_espliciti(tirafondo.d, 1, contropiastra.b, contropiastra.h, "xy", true, 0, 0, base1.tirafondi_dbordo_X, base1.tirafondi_dbordo_Y, 0, 0);

            tirafondo.ancoraggio_tipo = 4;
            // Anchor points are copied from the drilling pattern at the plate thickness. The
            // anchor count is then taken from how many points were produced.
            tirafondo.copia_punti_da_List_o_foratura(null, ref forature1, 0, 0, contropiastra.s);
            tirafondo.numero_elementi = tirafondo.Punti_Ancoraggio.Count;
            tirafondo.cls_classe = colonna.cls_classe;


            clCarico Fmax = new clCarico();
            Fmax.Fz = 100;
            carichi.Add(Fmax);


            // Concrete modulus and design strength come from the column's defaults, and the
            // anchor's tensile resistance Frtd becomes the anchor force limit passed to the
            // solver.
            double Ec = colonna.cls_E;// in N/mmq
            double fcd = colonna.cls_fcd;
            double Nf = 0;
            clConnettore TirafondoConnettore = new clConnettore();
            TirafondoConnettore.d = tirafondo.d;
            tirafondo.calcola_resistenza_tirafondo();
            double Ntiraf = tirafondo.Frtd;
            //******
            double c = 0;
            // Only Fz = 100 is set on the load, so Mx and My are passed at their default values.
            // The result array holds, in order, concrete stress, maximum anchor force, resisting
            // moment, neutral-axis depth and residual.
            double[] res = func_calcola_asse_neutro(Ec, fcd, ref contropiastra, Nf, 0, 0, c, Ntiraf, Fmax.Mx, Fmax.My, Fmax.Fz, 0);


            RTB_report.Text = "";
            RTB_report.Text += "sigma c : " + Math.Round(res[0], 2).ToString() + " N/mm2 \n";
            // Unit conversions: the force is divided by 1000 (N to kN) and the moment by 1e6 (Nmm
            // to kNm). For example, 2.5e6 shows as 2.5 kNm.
            RTB_report.Text += "Ft1_max : " + Math.Round(res[1] / 1000, 2).ToString() + " kN \n";
            RTB_report.Text += "Mrd : " + Math.Round(res[2] / 1e6, 2).ToString() + " kNm \n";
            RTB_report.Text += "yc : " + Math.Round(res[3], 2).ToString() + " mm \n";
            RTB_report.Text += "diff : " + Math.Round(res[4], 2).ToString() + " scarto \n";

            //prova disegno

            clear_VD2();
            clear_VD1();

            disegna_ancoraggio_3D(base1, ref VD2);
            disegna_astaCA(colonna, ref VD2);
            disegna_piastra_blk(contropiastra, ref VD1);
            // Inserts the dimensioned front-view block of the plate at P0 in VD1. Invalidate makes
            // the new insert repaint.
            VDProLib5.vdInsert insert1 = VD1.ActiveDocument.Entities.InsertBlock(P0, contropiastra.blk2D_name_front_quotata, 1, 1, 0);
            insert1.Invalidate();

            VD1.CommandAction.Zoom("E", "", "");
            VD2.CommandAction.Zoom("E", "", "");
            // Fills the property grid for the anchor block just added to joint 100.
            compila_PG1_bloccoancoraggio(UnioneGlob.numero, 0, 1);
        }
        #endregion
        //********
        private void tsbVD2_VNW_Click(object sender, EventArgs e)
        { }
        #region Progettorecente
        private void ProgettiRecentiDropDown_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The menu item's caption is used as the project path to open.
            apri_progetto(e.ClickedItem.Text, "");
        }
        #endregion
        /***/
        #region aggiornamento di versione

        private void scaricaAggiornamentoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // dal menu help
            string mess = "";
            try
            {
                // If a downloaded update-info file exists, the versions are compared from it
                // directly. Otherwise the method falls through to the online check at the end.
                string file_update = clFunctionsGen.filename_update_data(DirTmp);
                if (File.Exists(file_update))
                {
                    string data_sw = "";
                    string data_mappe = "";
                    string data_mappe_up = "";
                    string ires_mappe = "";
                    string ires_sw = "";
                    string data_sw_up = "";
                    string data_mappe_up_fmt = "";
                    string data_mappe_fmt = "";
                    using (StreamReader sr = new StreamReader(file_update))
                    {
                        string line = "";
                        // Each line is a key:value pair. Lines without a colon are skipped, and
                        // only the text between the first and second colon is kept as the value.
                        while ((line = sr.ReadLine()) != null)
                        {
                            string[] val = line.Split(new char[] { ':' });
                            if (val.Length < 2) continue;
                            if (val[0] == "data_update_sw_str") data_sw_up = val[1].Trim();
                            if (val[0] == "data_sw_str") data_sw = val[1].Trim();
                            if (val[0] == "dataCurr_mappe") data_mappe = val[1].Trim();
                            if (val[0] == "datastrup_mappe") data_mappe_up = val[1].Trim();
                            if (val[0] == "ires_mappe") ires_mappe = val[1].Trim();
                            if (val[0] == "ires_sw") ires_sw = val[1].Trim();
                        }
                    }
                    // A compact date of at least eight characters is read as yyyyMMdd and
                    // rewritten as dd-MM-yyyy. Shorter values leave the formatted string empty.
                    if (data_mappe_up.Length > 7)
                    {
                        data_mappe_up_fmt = data_mappe_up.Substring(6, 2) + "-" + data_mappe_up.Substring(4, 2) + "-" + data_mappe_up.Substring(0, 4);
                    }
                    if (data_mappe.Length > 7)
                    {
                        data_mappe_fmt = data_mappe.Substring(6, 2) + "-" + data_mappe.Substring(4, 2) + "-" + data_mappe.Substring(0, 4);
                    }
                    mess = "La versione installata è l'ultimo aggiornamento disponibile.";
                    // The flags ires_mappe and ires_sw are "1" when an update exists and "0" when
                    // the installed version is current; any other value adds no status tag below.
                    if (ires_mappe == "1" || ires_sw == "1") mess = "SONO DISPONIBILI AGGIORNAMENTI:";

                    string[] data_parts = data_sw.Split(new char[] { '-' });
                    // A hyphenated date whose first part is longer than two characters is taken to
                    // be year-first and is reversed to day-month-year. A date already day-first is
                    // left as it is.
                    if (data_parts[0].Trim().Length > 2 && data_parts.Length > 2)
                    {
                        data_sw = data_parts[2] + "-" + data_parts[1] + "-" + data_parts[0];
                    }
                    mess += "\n\nVersioni installate / ultimi aggiornmamenti disponibili:\n\n";
                    mess += "kipLegno: " + data_sw + " / " + data_sw_up;
                    if (ires_sw == "0") mess += " (AGGIORNATO)";
                    if (ires_sw == "1") mess += " (NON AGGIORNATO)";
                    mess += "\n\n";
                    mess += "MappeSismiche: " + data_mappe_fmt + " / " + data_mappe_up_fmt;
                    if (ires_mappe == "0") mess += " (AGGIORNATO)";
                    if (ires_mappe == "1") mess += " (NON AGGIORNATO)";
                    mess += "\n\n";
                    if (ires_sw == "1" || ires_mappe == "1")
                    {
                        mess += "Vuoi passare al download delle versioni aggiornate?";
                        DialogResult dr = MessageBox.Show(mess, "controllo aggiornamenti", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (dr == DialogResult.Yes)
                        {
                            frmWeb f = new frmWeb();
                            f.modo = "newsapp";
                            f.Show();
                        }
                    }
                    else
                    {
                        MessageBox.Show(mess, "controllo aggiornamenti", MessageBoxButtons.OK, MessageBoxIcon.Question);
                    }
                    // Returns once the file-based report has been shown, so the online check below
                    // runs only when the file is missing.
                    return;
                }

                string fingerprint = "";
                fingerprint = clFunctionsGen.fingerprint();
                bool is_dev_machine = false;
                if (fingerprint == "0000-0000-0000-0000-0000-0000-0000-0000") is_dev_machine = true;
                if (is_dev_machine)
                {
                    string link = "https://www.vendor.example/sw/index.php?mode=download&sw=legno&sw2";
                    // Opens the download page in the default browser and skips the online check.
                    System.Diagnostics.Process.Start(link);
                    return;
                }
            }
            catch
            {
            }
            // Reached when there is no update file or when the block above threw. The empty catch
            // lets any failure fall back to this online check.
            chk_update(0);
            // istruzioni per finestra di dialogo di questa form
            mess = "";
            // A message is shown only when the check reports no newer version. Presumably
            // chk_update itself handles the case where one exists.
            if (Glob_chkUpdatedVersion_exist == 0)
            {
                mess = "Nessun aggiornamento disponibile: \n l'ultima versione è quella del " + Glob_chkUpdatedVersion_data;
                MessageBox.Show(mess);
            }
        }
        #endregion
        /***/
        //dialog
        #region dialogs
        //*************+
        private void apri_formWeb(string modo) // argomento
        {
            // Opens a non-modal web window in the requested mode.
            frmWeb f = new frmWeb();
            f.modo = modo;
            f.Show();
        }
        private void apri_frmData(string modo) // argomento
        {
            frmData f = new frmData();
            // Subscribes the main form to the data window's event, so that values edited there
            // come back through ComminicateFrm.
            f.CommunicateEvent += new frmData.Communicate(ComminicateFrm);
            f.modo = modo;

            // For load combinations, the data window is handed the live combination and condition
            // lists of whichever model matches the current mode. Edits there therefore act on the
            // model's own lists.
            if (modo == "combinazioni_carico" && Glob_mode=="struttura_PF")
            {
                // The calculation conditions are checked against the project parameters before the
                // lists are handed over.
                struttura_platformframe.verifica_condizioni_calcolo(ref  Progetto.ParametriCalcolo);
                f.Combinazioni_Carico = struttura_platformframe.Combinazioni_Carico;
                f.Condizioni_Carico = struttura_platformframe.Condizioni_Carico;
                
                
            }
            if (modo == "combinazioni_carico" && Glob_mode == "nodi" && Capriata_glob!=null)
            {
                f.Combinazioni_Carico = Capriata_glob.Combinazioni_Carico;
                f.Condizioni_Carico = Capriata_glob.Condizioni_Carico;


            }


            f.Show();
        }
        private void apri_frmINGV()
        {
            string mess = "";
            string exe = "";
            // An empty path means the external seismic-maps application is not installed. Any
            // other value hands control to the newer launcher.
            exe = clFunctionsGen.search_software_installed_path("mappesismiche");
            if (exe == "")
            {
                mess = "E' disponibile la nuova procedura di gestione delle mappe sismiche : 'mappe sismiche 2.0'.\n\n";
                mess += "Vuoi installare ora l'applicazione?";
                DialogResult dr_inst = MessageBox.Show(mess, "mappe sismiche 2.0", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                if (dr_inst == System.Windows.Forms.DialogResult.Yes)
                {
                    string link = "https://www.vendor.example/sw/download/MappeSismicheInstall.exe";
                    mess = "Per installare la nuova funzionalità di gestione delle mappe sismiche seguire la procedura indicata:\n\n";
                    mess += "1. salvare il file di installazione (download automatico)\n\n";
                    mess += "2. selezionare il file -> tasto destro -> proprietà -> Annulla Blocco (se presente)\n\n";
                    mess += "3. selezionare il file -> tasto destro -> esegui come amministratore\n\n";
                    mess += "Nota: per una corretta installazione è consigliabile riavviare il computer al termine dell'installazione.";
                    mess += "\n\n SI = prosegui con l'installazione\n NO = annulla";
                    DialogResult dr_conf = MessageBox.Show(mess, "installazione mappe sismiche 2.0", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                    // After the No check, the braced block runs unconditionally. Confirming opens
                    // the installer download in the browser and ends the method.
                    if (dr_conf == System.Windows.Forms.DialogResult.No) return;
                    {
                        System.Diagnostics.Process.Start(link);
                        return;
                    }
                                 
                }
            }
            else
            {
                apri_frmINGV_2022();
                
                return;
            }

            // Reached only when the application is missing and the user declines the install
            // prompt. In that case the built-in seismic map window opens instead.
            frmMappaINGV f = new frmMappaINGV();
            f.CommunicateEvent += new frmMappaINGV.Communicate(ComminicateFrm);
            f.Show();
        }
        private void apri_frmINGV_2022()
        {
            string mess = "";
            string exe = "";
            // A result of 0 from the installation check stops the launch silently. Any other value
            // continues.
            int IsFoundapp = clFunctionsGen.MappeSismicheCheck_installed(1);
            exe = clFunctionsGen.search_software_installed_path("mappesismiche");
            switch (IsFoundapp)
            {
                case (0):
                    {
                        return;
                    }
                default:
                    {
                        exe = exe.Split(new char[] { '|' })[0];
                        break;
                    }
            }
            string Mappesismiche_EXE = clFunctionsGen.MappeSismicheExe_Path();
            bool already_opened = false;
            // The launch is refused if any running process has a name containing "mappesismiche",
            // regardless of case.
            foreach (System.Diagnostics.Process instance in System.Diagnostics.Process.GetProcesses())
            {
                if (instance.ProcessName.ToLower().Contains("mappesismiche"))
                {
                    already_opened = true;
                    break;
                }
            }
            if (already_opened == false)
            {
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                try
                {
                    string file_param_sismici_input = System.IO.Path.Combine(DirTmp, "ParSism_temp.xml");
                    // Current seismic parameters are written to a temporary XML file in DirTmp.
                    // The external program reads that file, whose folder and name are passed in
                    // the argument string together with the calling application's name and a key.
                    Progetto.ParametriCalcolo.parametri_sismici_INGV_write_file(file_param_sismici_input);

                    p.StartInfo.FileName = Mappesismiche_EXE;
                    p.StartInfo.Arguments = DirTmp + "|" + "ParSism_temp.xml" + "|Legno|APP_KEY_PLACEHOLDER";
                    // UseShellExecute must be false for RedirectStandardOutput to be allowed. The
                    // launched program still gets its own visible window.
                    p.StartInfo.UseShellExecute = false;
                    p.StartInfo.RedirectStandardOutput = true;
                    p.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
                    p.StartInfo.CreateNoWindow = false;
                    p.Start();

                    // Watches the same parameter file for creation or changes, so that results
                    // written back by the external program reach watcher_Created and
                    // watcher_Changed. The watcher field is replaced on every launch.
                    watcher = new FileSystemWatcher(DirTmp);
                    watcher.Filter = "ParSism_temp.xml";
                    watcher.Created += new FileSystemEventHandler(watcher_Created);
                    watcher.Changed += new FileSystemEventHandler(watcher_Changed);
                    watcher.EnableRaisingEvents = true;

                }
                catch(Exception err)
                {
                    string messerr = "Impossibile eseguire l'applicazione 'mappe sismiche'':\n" + err.Message;
                    MessageBox.Show(messerr, "errore", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
            else
            {
                mess = "L'applicazione 'mappe sismiche 2.0' è già aperta.\n";
                mess += "Chiudere l'applicazione e riprovare";
                MessageBox.Show(mess, "mappe sismiche 2.0", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }


        }

        private void apri_frmDownload()
        {
            frmDownload f = new frmDownload();
            // The download window reports back through the same ComminicateFrm handler as the
            // other dialogs.
            f.CommunicateEvent += new frmDownload.Communicate(ComminicateFrm);
            f.Show();
        }
        #endregion
        /***/

        #region crea_unione tools da menu
        private void toolStripButton43_Click(object sender, EventArgs e)
        {
        }

        private void toolStripButton44_Click(object sender, EventArgs e)
        {//  AutoCad DXF/DWG saldatura

            // The mode must be set before anything else, because the property-grid filling code
            // branches on Glob_mode.
            Glob_mode = "saldatura";//ne ha bisogno per la compilazione del PG1
            UnioneGlob = new clUnione();
            // The global joint is replaced and initialised even when the user goes on to cancel
            // the dialog below.
            UnioneGlob.inizializza_unione();
            if (SaldaturaGlob != null)
            {
                DialogResult dr = MessageBox.Show("Attenzione! la saldatura definita precedentemente sarà inizializzata e i dati finora inseriti saranno persi.\n Vuoi procedere?", "warning", MessageBoxButtons.YesNoCancel);
                // Both No and Cancel keep the existing weld. Only Yes replaces it.
                if (dr == DialogResult.No || dr == DialogResult.Cancel) return;
            }
            SaldaturaGlob = new clSaldatura();
            // Automatic section geometry is turned off for the member, so the geometry comes from
            // the imported DXF.
            SaldaturaGlob.asta.CDS_geom_auto = 0;

            Importa_saldatura_da_DXF("");

        }



        private void StrumentiToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag == null) return;
            string tsf2 = e.ClickedItem.Tag.ToString();
            // "duplicaunione" is handled by the duplica block below.
            if (tsf2.StartsWith("deleteunione"))
            {
                // UnioneGlob is dereferenced without a null check on this branch.
                elimina_elemento("unione", UnioneGlob.numero);
            }
            // parete PF
            if (tsf2.StartsWith("paretePF_connessioni;"))
            {
                // A tag such as "paretePF_connessioni;abc-1" is cut at the first '-', then split
                // on ';'. That gives "abc" as the sub-section shown in the property grid.
                string tsf = tsf2.Split(new char[] { '-' })[0];
                string[] com = tsf.Split(new char[] { ';' });
                vocePG_paretePF = "connessioni";
                vocePG_paretePF_2 = com[1];
                compila_PG1_paretePF(vocePG_paretePF_2);
                return;
            }
            #region duplica
            // The duplicate gets a fresh number from the project's numbering start and, if the
            // work directory exists, its own "nodo-N" subfolder. A failure to create the folder is
            // swallowed, and the copy then keeps the DirFiles value it received from
            // duplica_unione.
            if (tsf2.ToLower().StartsWith("duplicaunione"))
            {
                clUnione uglob = UnioneGlob;
                if (uglob == null) return;
                clUnione UnioneDup = clFunctionsGen.duplica_unione(ref uglob);
                if (UnioneDup == null) return;
                UnioneDup.numero = clFunctionsGen.get_numero_unione_new(ref unioni, Progetto.settings.unioni_numerazione_start);
                if (System.IO.Directory.Exists(Progetto.DirWork))
                {
                    string file = Path.Combine(Progetto.DirWork, "nodo-" + UnioneDup.numero);
                    try
                    {
                        crea_directory(file, "full");
                        UnioneDup.DirFiles = file;
                    }
                    catch
                    {
                    }
                }
                // The copy is added to the list and made the active joint. UnioneGlob is then
                // reloaded by number from that list before the tree view and grid are rebuilt.
                unioni.Add(UnioneDup);
                NumActiveUnione = UnioneDup.numero;
                UnioneGlob = func_Find_unione(UnioneDup.numero, ref unioni);
                compila_TV("");
                compila_PG1_DG_unione(UnioneDup.numero, "");
            }
            #endregion duplica

        }

        private void vd2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Redraws only the connector part of the current joint, in 2D, on the chosen canvas.
            // The two following handlers differ only in the target canvas and in the part
            // ("connettori" or "saldature").
            disegna_unione_2D_parziale(ref UnioneGlob, ref VD2, "connettori");
        }

        private void vd1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            disegna_unione_2D_parziale(ref UnioneGlob, ref VD1, "connettori");
        }

        private void disegnaTabSaldatureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            disegna_unione_2D_parziale(ref UnioneGlob, ref VD1, "saldature");
        }

        #endregion
        #region help
        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmWeb f = new frmWeb();
            f.modo = "newsapp";
            f.Show();

        }

        private void help_show(string helpcode, int ID)
        {
            // The help window receives two strings, the help code and "ID-" followed by the
            // number. For example, ID 5 gives "ID-5".
            string[] cod = new string[] { helpcode, "ID-" + ID.ToString() };
            frmHelp h = new frmHelp(cod);
            h.Show();
        }

        private void inviaLaTuaRichiestaDiNuoveFunzioniToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmWeb f = new frmWeb();
            f.modo = "sendreq";
            f.Show();
        }

        private void comunicaUnBugToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmWeb f = new frmWeb();
            f.modo = "sendbug";
            f.Show();
        }

        private void inviaUnCommentoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmWeb f = new frmWeb();
            f.modo = "sendcomm";
            f.Show();
        }
        #endregion
        #region menufuncions
        private void angolariToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // The component archive is listed in the tree only in test mode. Otherwise a notice is
            // shown.
            if (modeTest == true)
            {
                compila_TV("archivio_componenti_angolari");
            }
            else
            {
                MessageBox.Show("archivio in fase di completamento");
            }
        }
        #endregion

        private void contextMenuVD_Opening(object sender, CancelEventArgs e)
        {

        }

        private void contextMenuVD_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag == null) return;
            string tstag = e.ClickedItem.Tag.ToString();

            // A tag such as "x-7" yields 7. If the tag has no '-' part or the conversion fails,
            // the exception is swallowed and ielemento stays -1.
            string[] com = tstag.Split(new char[] { '-' });
            int ielemento = -1;
            try
            {
                ielemento = clFunctionsGen.func_converti_string_to_int(com[1]);
            }
            catch
            { }
        }
        #region view_zoom

        private void vD1ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Opens the layer-control dialog of VD2.
            VD2.CommandAction.LayerControl();
        }
        #endregion
        #region geometria_parete_platform_frame
        private void ms1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The section is chosen by the Tag of ms11ToolStripMenuItem. Only the wall-geometry
            // tag selects a property-grid page.
            if (ms11ToolStripMenuItem.Tag == null) return;
            string tsf2 = ms11ToolStripMenuItem.Tag.ToString();
            if (tsf2 == "paretePF_geometria_parete-0")
            {
                vocePG_paretePF = "geometria_parete";
                vocePG_paretePF_2 = "";
                compila_PG1_paretePF("");
            }
        }

        private void ms12ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ms12ToolStripMenuItem.Tag == null) return;
            string tsf2 = ms12ToolStripMenuItem.Tag.ToString();
            // The same handler serves two tags: one opens the panel geometry page and the other
            // the curb geometry page.
            if (tsf2 == "paretePF_geometria_pannello-0")
            {
                vocePG_paretePF = "geometria_pannello";
                vocePG_paretePF_2 = "";
                compila_PG1_paretePF("");
            }
            if (tsf2 == "paretePF_geometria_cordoli-0")
            {
                vocePG_paretePF = "geometria_cordoli";
                vocePG_paretePF_2 = "";
                compila_PG1_paretePF("");
            }
        }

        private void ms13ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ms13ToolStripMenuItem.Tag == null) return;
            string tsf2 = ms13ToolStripMenuItem.Tag.ToString();
            if (tsf2 == "paretePF_geometria_trave_montante-0")
            {
                vocePG_paretePF = "geometria_trave_montante";
                vocePG_paretePF_2 = "";
                // Unlike the two handlers above, these branches pass the section name itself to
                // compila_PG1_paretePF rather than an empty string.
                compila_PG1_paretePF(vocePG_paretePF);
            }
            if (tsf2 == "paretePF_geometria_parcalc-0")
            {
                vocePG_paretePF = "geometria_parcalc";
                vocePG_paretePF_2 = "";
                compila_PG1_paretePF(vocePG_paretePF);
            }
        }
        #endregion geometria_parete_platform_frame

        private void getClosestFiloToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // Passes the VD2 canvas by ref to func_get_closest_filo.
            func_get_closest_filo(ref VD2);
        }
        

        #region
        private void ancorantiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // As with the angle-bracket archive, the anchor archive is listed only in test mode.
            if (modeTest == true)
            {
                compila_TV("archivio_componenti_ancoranti");
            }
            else
            {
                MessageBox.Show("archivio in fase di completamento");
            }
        }
        #endregion
        #region archivi_produttori
        private void hiltiAncorantiChimiciToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each handler opens the manufacturer's online documentation, selected by the key
            // string passed to apri_web_componenti.
            apri_web_componenti("hilti_ancoranti_chimici");
        }
        private void hiltiAncorantiMeccaniciToolStripMenuItem_Click(object sender, EventArgs e)
        {
            apri_web_componenti("hilti_ancoranti_meccanici");
        }
        private void angolaridocTecnicaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            apri_web_componenti("rothoblaas_angolari");
        }
        #endregion
    }
}
