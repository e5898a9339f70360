using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AxVDProLib5;
using VDProLib5;

namespace ixraVel
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        #region disegno 3D degli elementi di unioni e strutture

        /// <summary>
        /// Block holding a box b x h (section centred on the axis) extruded along the local z for
        /// L; an existing block of the same name is replaced.
        /// </summary>
        private vdBlock disegna_blk_box(string blkname, double b, double h, double L, string layername, string colorstring, ref AxVDPro VD)
        {
            vdBlock blk = VD.ActiveDocument.Blocks.FindName(blkname);
            if (blk != null) VD.ActiveDocument.Blocks.RemoveItem(blk);
            blk = VD.ActiveDocument.Blocks.Add(blkname, new double[] { 0, 0, 0 });
            vdRect r = blk.AddRect(new double[] { -b / 2, -h / 2, 0 }, b, h);
            r.Thickness = L;
            vdPolyface pf = r.GetPolyFace(0);
            r.Erase();
            if (pf != null)
            {
                pf.LayerName = layername;
                if (!string.IsNullOrEmpty(colorstring)) pf.PenColor.StringValue = colorstring;
                blk.AddItem(pf);
            }
            return blk;
        }

        /// <summary>Inserts a block at the origin on the given layer, placed by the matrices in order.</summary>
        private vdInsert inserisci_blk(string blkname, string label, string layername, ref AxVDPro VD, params vdmatrix[] matrici)
        {
            if (!string.IsNullOrEmpty(layername) && VD.ActiveDocument.Layers.FindName(layername) == null) VD.ActiveDocument.Layers.Add(layername);
            vdInsert ins = VD.ActiveDocument.Entities.InsertBlock(new double[] { 0, 0, 0 }, blkname, 1, 1, 0);
            if (ins == null) return null;
            ins.Label = label;
            if (!string.IsNullOrEmpty(layername)) ins.LayerName = layername;
            foreach (vdmatrix m in matrici) if ((object)m != null) ins.Transformby(m);
            ins.Invalidate();
            return ins;
        }

        /// <summary>Matrix placing an element from Pin towards Pfin: local z along the axis, local x horizontal.</summary>
        private vdmatrix matrice_asse(double[] Pin, double[] Pfin)
        {
            vdmatrix m = new vdmatrix();
            double dx = Pfin[0] - Pin[0], dy = Pfin[1] - Pin[1];
            double dz = (Pfin.Length > 2 ? Pfin[2] : 0) - (Pin.Length > 2 ? Pin[2] : 0);
            double lo = Math.Sqrt(dx * dx + dy * dy);
            m.RotateY(Math.Atan2(lo, dz));
            m.RotateZ(Math.Atan2(dy, dx));
            m.Translate(Pin[0], Pin[1], Pin.Length > 2 ? Pin[2] : 0);
            return m;
        }

        /// <summary>A timber beam of a joint: its b x h section extruded for L, placed by its MatrX.</summary>
        private void disegna_trave(clTrave trave, ref AxVDPro VD)
        {
            if (trave == null || trave.L <= 0) return;
            string nome = "blk3D_" + trave.blkname;
            disegna_blk_box(nome, trave.b, trave.h, trave.L, trave.layername, trave.colorstring, ref VD);
            inserisci_blk(nome, "trave-" + trave.numero.ToString(), trave.layername, ref VD, trave.MatrX);
        }

        /// <summary>A steel plate (block from disegna_piastra_blk) placed by its MatrX, then by the matrices of its group.</summary>
        private void disegna_piastra(clPiastra piastra, ref AxVDPro VD, params vdmatrix[] gruppo)
        {
            if (piastra == null || piastra.esiste == 0) return;
            disegna_piastra_blk(piastra, ref VD);
            if (VD.ActiveDocument.Blocks.FindName(piastra.blk3D) == null) return;
            List<vdmatrix> m = new List<vdmatrix>();
            m.Add(piastra.MatrX);
            m.AddRange(gruppo);
            inserisci_blk(piastra.blk3D, "piastra-" + piastra.numero.ToString(), piastra.layername, ref VD, m.ToArray());
        }

        /// <summary>The plates of a plate block (bracket, shoe, ...), placed by the block's MatrX and, if set, its mirror.</summary>
        private void disegna_bloccoPiastre(clBloccoPiastre blocco, ref AxVDPro VD, string codeblk)
        {
            if (blocco == null || blocco.esiste == 0) return;
            blocco.codeblk = codeblk;
            foreach (clPiastra p in blocco.piastre)
            {
                p.codeblk = codeblk;
                disegna_piastra(p, ref VD, blocco.MatrX);
                if ((object)blocco.MatrXSimm != null) disegna_piastra(p, ref VD, blocco.MatrX, blocco.MatrXSimm);
            }
        }

        /// <summary>Anchor block: counter plate and anchor bolts at their positions, placed by the block's MatrX.</summary>
        private void disegna_ancoraggio_3D(clBloccoAncoraggio ancoraggio, ref AxVDPro VD)
        {
            if (ancoraggio == null || ancoraggio.esiste == 0) return;
            if (ancoraggio.contropiastra != null && ancoraggio.contropiastra.esiste == 1)
                disegna_piastra(ancoraggio.contropiastra, ref VD, ancoraggio.MatrX);
            clTirafondo tf = ancoraggio.tirafondo;
            if (tf == null) return;
            vdBlock blk = disegna_tirafondo_blk3D(tf, ref VD, false);
            if (blk == null) return;
            List<double[]> pos = ancoraggio.tirafondi_Pins;
            if (pos == null || pos.Count == 0) pos = new List<double[]> { new double[] { 0, 0, 0 } };
            int i = 0;
            foreach (double[] p in pos)
            {
                vdmatrix mp = new vdmatrix();
                mp.Translate(p[0], p.Length > 1 ? p[1] : 0, p.Length > 2 ? p[2] : 0);
                inserisci_blk(blk.Name, "tirafondo-" + ancoraggio.numero.ToString() + "-" + (i++).ToString(), tf.layername, ref VD, tf.MatrX, mp, ancoraggio.MatrX);
            }
        }

        /// <summary>Concrete member: b x h section extruded for L, placed by its MatrX.</summary>
        private void disegna_astaCA(clAstaCA asta, ref AxVDPro VD)
        {
            if (asta == null || asta.L <= 0) return;
            disegna_blk_box(asta.blk3D, asta.b, asta.h, asta.L, asta.layername, asta.colorstring, ref VD);
            inserisci_blk(asta.blk3D, "astaCA-" + asta.numero.ToString(), asta.layername, ref VD, asta.MatrX);
        }

        /// <summary>Steel member: its profile outline (clFunctionDisegna) or the b x h box, extruded for L, placed by its MatrX.</summary>
        private void disegna_astaAcciaio(clAstaAcciaio asta, ref AxVDPro VD)
        {
            if (asta == null || asta.L <= 0) return;
            disegna_blk_box(asta.blk3D, asta.b, asta.h, asta.L, asta.layername, asta.colorstring, ref VD);
            inserisci_blk(asta.blk3D, "astaAcciaio-" + asta.numero.ToString(), asta.layername, ref VD, asta.MatrX);
        }

        /// <summary>Generic member of a joint: b x h box along its axis from Pin for L.</summary>
        private void disegna_astaGen(clAstaGen asta, ref AxVDPro VD)
        {
            if (asta == null || asta.L <= 0) return;
            string nome = "blk3D_astaGen-" + asta.numero.ToString();
            double b = asta.b > 0 ? asta.b : 50, h = asta.h > 0 ? asta.h : 50;
            disegna_blk_box(nome, b, h, asta.L, asta.layername, asta.colorstring, ref VD);
            vdmatrix m = new vdmatrix();
            m.RotateY(Math.PI / 2);
            m.Translate(asta.Pin[0], asta.Pin[1], asta.Pin.Length > 2 ? asta.Pin[2] : 0);
            inserisci_blk(nome, "astaGen-" + asta.numero.ToString(), asta.layername, ref VD, m);
        }

        /// <summary>
        /// A timber member of a structure (substructure members, platform-frame beams): b x h box
        /// from Pin to Pfin. bclear empties the view first; bzoom zooms to extents.
        /// </summary>
        private void disegna_asta_3D(clTrave asta, ref AxVDPro VD, bool bclear, bool bsel = false, bool bzoom = false)
        {
            if (asta == null) return;
            if (bclear) VD.ActiveDocument.Entities.EraseAll();
            double L = clFunctionsGen.geomDistance(asta.Pin, asta.Pfin);
            if (L <= 0) L = asta.L;
            if (L <= 0) return;
            string nome = "blk3D_asta-" + asta.numero.ToString() + "-" + asta.piano.ToString();
            string layer = asta.layername;
            disegna_blk_box(nome, asta.b, asta.h, L, layer, bsel ? "(250,50,20)" : asta.colorstring, ref VD);
            vdFigure old = VD.ActiveDocument.Entities.FindName("asta-" + asta.numero.ToString());
            if (old != null) old.Erase();
            if (clFunctionsGen.geomDistance(asta.Pin, asta.Pfin) > 0)
                inserisci_blk(nome, "asta-" + asta.numero.ToString(), layer, ref VD, matrice_asse(asta.Pin, asta.Pfin));
            else
                inserisci_blk(nome, "asta-" + asta.numero.ToString(), layer, ref VD, asta.MatrX);
            if (bzoom) VD.CommandAction.Zoom("E", null, null);
        }

        /// <summary>
        /// Platform-frame column: in plan (vista 2) its section at Pin, otherwise a b x h box
        /// rising from Pin for the member height.
        /// </summary>
        private void disegna_pilastro(clTrave pilastro, ref AxVDPro VD, bool bsel, int vista, bool bzoom)
        {
            if (pilastro == null) return;
            string layer = Layer_pilastri;
            if (VD.ActiveDocument.Layers.FindName(layer) == null) VD.ActiveDocument.Layers.Add(layer);
            if (vista == 2)
            {
                vdRect r = VD.ActiveDocument.Entities.AddRect(new double[] { pilastro.Pin[0] - pilastro.b / 2, pilastro.Pin[1] - pilastro.h / 2, 0 }, pilastro.b, pilastro.h);
                r.LayerName = layer;
                r.Label = "pilastro-" + pilastro.numero.ToString();
                if (bsel) r.PenColor.StringValue = "(250,50,20)";
            }
            else
            {
                double H = pilastro.L;
                if (H <= 0 && struttura_platformframe != null)
                {
                    clPiano piano = clFunctionsGen.func_Find_piano("", pilastro.piano, ref struttura_platformframe.Piani);
                    if (piano != null) H = piano.h_interpiano;
                }
                if (H <= 0) return;
                double z = pilastro.Pin.Length > 2 ? pilastro.Pin[2] : 0;
                string nome = "blk3D_pilastro-" + pilastro.numero.ToString();
                disegna_blk_box(nome, pilastro.b, pilastro.h, H, layer, bsel ? "(250,50,20)" : pilastro.colorstring, ref VD);
                vdmatrix m = new vdmatrix();
                m.Translate(pilastro.Pin[0], pilastro.Pin[1], z);
                inserisci_blk(nome, "pilastro-" + pilastro.numero.ToString(), layer, ref VD, m);
            }
            if (bzoom) VD.CommandAction.Zoom("E", null, null);
        }

        /// <summary>
        /// Platform-frame timber member as a face (polyface) to be added to the wall block: the
        /// b x h section extruded for L and placed by the member's MatrX.
        /// </summary>
        private vdPolyface disegna_trave_pf(clTrave trave, ref AxVDPro VD)
        {
            if (trave == null || trave.L <= 0) return null;
            vdRect r = VD.ActiveDocument.Entities.AddRect(new double[] { -trave.b / 2, -trave.h / 2, 0 }, trave.b, trave.h);
            r.Thickness = trave.L;
            vdPolyface pf = r.GetPolyFace(0);
            r.Erase();
            if (pf == null) return null;
            if ((object)trave.MatrX != null) pf.Transformby(trave.MatrX);
            pf.LayerName = trave.layername;
            if (!string.IsNullOrEmpty(trave.colorstring)) pf.PenColor.StringValue = trave.colorstring;
            trave.pf = pf;
            return pf;
        }

        /// <summary>Drawing of the whole platform-frame / blockhaus structure: walls, columns, beams and grid lines.</summary>
        private void disegna_struttura_platform_frame(ref clStruttura_platform_frame struttura, ref AxVDPro VD, bool bzoom = true)
        {
            if (struttura == null) return;
            if (tsb_strutturaPF_VD2_2D.Checked)
            {
                disegna_struttura_platform_frame_2D(ref struttura, ref VD);
                return;
            }
            VD.ActiveDocument.Entities.EraseAll();
            imposta_layers_default(ref VD);
            bool solo_piano = tsb_strutturaPF_VD2_3D_1piano.Checked;
            int piano_att = struttura.piano_attivo;
            foreach (clParete_PlatformFrame parete in struttura.Pareti)
            {
                if (solo_piano && parete.piano != piano_att) continue;
                try { disegna_parete_PF_3D(parete, ref VD, false, false); }
                catch (Exception ex) { RTB_report.Text += "\n errore nel disegno della parete " + parete.numero.ToString() + ": " + ex.Message; }
            }
            foreach (clTrave pil in struttura.Pilastri)
            {
                if (solo_piano && pil.piano != piano_att) continue;
                disegna_pilastro(pil, ref VD, false, 0, false);
            }
            foreach (clTrave tr in struttura.Travi)
            {
                if (solo_piano && tr.piano != piano_att) continue;
                disegna_asta_3D(tr, ref VD, false);
            }
            clFilo fl;
            foreach (clFilo f in struttura.Fili)
            {
                fl = f;
                disegna_filofisso(ref VD, null, ref fl, false, 0, false);
            }
            if (bzoom && !tsbNoZoom_3D.Checked) VD.CommandAction.Zoom("E", null, null);
        }

        /// <summary>Removes the 3D drawing of a wall (its inserts are labelled with the wall's number or name).</summary>
        private void elimina_parete_3D(ref AxVDPro VD, int numero, string nome)
        {
            string[] chiavi = new string[] { "parete-" + numero.ToString(), "paretePF-" + numero.ToString(), nome };
            foreach (vdFigure f in VD.ActiveDocument.Entities)
            {
                foreach (string k in chiavi)
                {
                    if (!string.IsNullOrEmpty(k) && (f.Label == k || f.Label.StartsWith(k + "-")))
                    {
                        f.Erase();
                        break;
                    }
                }
            }
        }

        /// <summary>Arrow showing the side (inside/outside) of a wall, drawn at mid length and labelled "verso_parete".</summary>
        private void disegna_parete_verso(ref clParete_PlatformFrame parete, ref AxVDPro VD)
        {
            if (parete == null) return;
            double dx = parete.Pfin[0] - parete.Pin[0], dy = parete.Pfin[1] - parete.Pin[1];
            double L = Math.Sqrt(dx * dx + dy * dy);
            if (L <= 0) return;
            double ux = dx / L, uy = dy / L;
            double[] pm = new double[] { parete.Pin[0] + dx / 2, parete.Pin[1] + dy / 2, 0 };
            double a = Math.Min(500, L / 4);
            // the arrow points to the wall's right side (the outside of the wall as drawn)
            double[] pt = new double[] { pm[0] + uy * a, pm[1] - ux * a, 0 };
            double[] p1 = new double[] { pt[0] - uy * a / 3 - ux * a / 4, pt[1] + ux * a / 3 - uy * a / 4, 0 };
            double[] p2 = new double[] { pt[0] - uy * a / 3 + ux * a / 4, pt[1] + ux * a / 3 + uy * a / 4, 0 };
            vdPolyline pl = VD.ActiveDocument.Entities.AddPolyLine(new double[,] { { pm[0], pm[1], 0 }, { pt[0], pt[1], 0 }, { p1[0], p1[1], 0 }, { pt[0], pt[1], 0 }, { p2[0], p2[1], 0 } });
            pl.Label = "verso_parete";
            pl.LayerName = Layer_linee_costruzione;
            pl.PenColor.StringValue = "(250,50,20)";
        }

        private void disegna_parete_verso_elimina(ref AxVDPro VD)
        {
            foreach (vdFigure f in VD.ActiveDocument.Entities)
                if (f.Label == "verso_parete") f.Erase();
        }

        /// <summary>
        /// Library blocks of the loads (force and moment arrows) used by the load drawings; made
        /// once per drawing.
        /// </summary>
        private void disegna_blkCarichi(ref AxVDPro VD)
        {
            double[] o = new double[] { 0, 0, 0 };
            if (VD.ActiveDocument.Blocks.FindName(clFunctionDisegna.blkCarico_forza_name) == null)
            {
                vdBlock blk = VD.ActiveDocument.Blocks.Add(clFunctionDisegna.blkCarico_forza_name, o);
                blk.AddLine(new double[] { 0, 0, 0 }, new double[] { 0, -1, 0 });
                blk.AddPolyLine(new double[,] { { -0.1, -0.2, 0 }, { 0, 0, 0 }, { 0.1, -0.2, 0 } });
            }
            if (VD.ActiveDocument.Blocks.FindName(clFunctionDisegna.blkCarico_momento_name) == null)
            {
                vdBlock blk = VD.ActiveDocument.Blocks.Add(clFunctionDisegna.blkCarico_momento_name, o);
                blk.AddArc(o, 0.5, 0, 1.5 * Math.PI);
                blk.AddPolyLine(new double[,] { { 0.4, -0.15, 0 }, { 0.5, 0, 0 }, { 0.6, -0.15, 0 } });
            }
        }

        #endregion

        #region disegno 2D

        /// <summary>2D drawing of a joint by its family; false when the family has no 2D drawing.</summary>
        private bool disegna_unione_2D(clUnione unione, bool bclear)
        {
            if (unione == null) return false;
            if (bclear) clear_VD1();
            switch (unione.tipo)
            {
                case "TT_01": disegna_Unione_2D_TT_01(ref unione, ref VD1); return true;
                case "TC_CA_TOP_01": disegna_Unione_2D_TC_CA_TOP_01(ref unione, ref VD1); return true;
                case "T_CA_01": disegna_Unione_2D_T_CA_01(ref unione, ref VD1); return true;
                case "ll01":
                case "ll02": disegna_Unione_LL01_2D(ref unione, ref VD1); return true;
                case "TC_01":
                case "tc01": disegna_Unione_TC_2D(ref unione, ref VD1); return true;
            }
            return false;
        }

        /// <summary>Side view of a beam for the sheets: the same drawing as the detailed profile.</summary>
        private vdBlock disegna_blk_trave_profilo_dettaglio_semplice(clTrave trave, string blkname, bool sezione, bool quotatura, bool b_hatch, bool b_asse, double angolo, bool b_descrizione, ref AxVDPro VD)
        {
            return disegna_blk_trave_profilo_dettaglio(ref trave, blkname, sezione, quotatura, b_hatch, b_asse, angolo, b_descrizione, ref VD);
        }

        /// <summary>Whole bolt (washers and nut included) drawn in 2D for the clamped length L.</summary>
        private void disegna_blk_bullone_2D_completo(ref clConnettore bullone, bool asse, double L, ref AxVDPro VD)
        {
            if (bullone == null) return;
            if (L > 0) bullone.Lnetta = L;
            disegna_blk_bullone_2D_dettaglio(bullone, asse, false, 0, bullone.rondella.esiste > 0, true, ref VD);
        }

        #endregion
    }
}
