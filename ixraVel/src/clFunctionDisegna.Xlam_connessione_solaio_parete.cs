/*
 * Builds a CAD detail of a timber floor resting on top of a wall and its floor-to-wall connection,
 * and returns it as a block. The floor is found from the wall's floor list, and the spacing comes
 * from the wall's stored connection check. The connection is either angle brackets from the
 * archive or screws, never both. A front view goes into one temporary block and a side
 * cross-section into another. The wall drawing depends on the wall type: 0 is studs, 1 is log
 * courses and 2 is XLam layers. The side view is then merged beside the front view, legend texts
 * and a frame are added, and the temporary blocks are erased.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using VDProLib5;

namespace ixraVel
{
    internal partial class clFunctionDisegna
    {
        /// <summary>
        /// Draws the detail into VDPro blocks of the given control and returns the front-view
        /// block, or null when data is missing. Several failures are also recorded on the wall
        /// through xml_add_msg_marked. The connector object and the archive bracket record are
        /// changed in place while drawing.
        /// </summary>
        public static vdBlock disegna_blk_Xlam_connessione_solaio_parete(
        ref clParete_PlatformFrame parete,
        ref clStruttura_platform_frame struttura,
        string blkname,
        bool btesti, double Htext, bool bquota, bool bdescrizioni,
        string descrizioni,
        ref AxVDProLib5.AxVDPro VD)
        {
            // A null wall exits before any block is created.
            if (parete == null) return null;

            int i = 0;
            // The floor number is taken from element 0 of the first entry returned by
            // ListSolaiVer. It falls back to xlam_solaio_testa_numero, and a result of 0 means
            // there is no floor to draw.
            List<double[]> solai_ver = parete.ListSolaiVer(ref struttura.SolaiLegno, 0);
            if (solai_ver.Count > 0) i = (int)solai_ver[0][0];
            if (i == 0) i = parete.xlam_solaio_testa_numero;
            if (i == 0) return null;

            clSolaioLegno S = clFunctionsGen.func_find_solaioLegno("", i, ref struttura.SolaiLegno);

            if (S == null)
            {
                parete.xml_add_msg_marked("Impossibile trovare il solaio di testa in archivio solai",
                    "solaio_testa", "Disegno solaio di testa", "verifiche", true);
                return null;
            }

            // The connection check data and its per-tract list must exist and be non-empty.
            // Element [0][1] of that list gives the spacing, and [0][0] gives the count used in
            // the legend.
            if (parete.XLam.connscorr_solaio_parete == null)
            {
                parete.xml_add_msg_marked("Impossibile disegnare la connessione solaio-parete:\ndati verifica mancanti",
                    "solaio_testa", "Disegno solaio di testa", "verifiche", true);
                return null;
            }

            if (parete.XLam.connscorr_solaio_parete.ListElementi_x_tratto == null)
            {
                parete.xml_add_msg_marked("Impossibile disegnare la connessione solaio-parete:\ndati verifica mancanti",
                    "solaio_testa", "Disegno solaio di testa", "verifiche", true);
                return null;
            }

            if (parete.XLam.connscorr_solaio_parete.ListElementi_x_tratto.Count == 0)
            {
                parete.xml_add_msg_marked("Impossibile disegnare la connessione solaio-parete:\ndati verifica mancanti",
                    "solaio_testa", "Disegno solaio di testa", "verifiche", true);
                return null;
            }


            bool abSingle = false;
            // abSingle is set only when the list has exactly one entry and its element [3] is -1.
            // In that case the side view is never merged into the result.
            if (solai_ver.Count > 0 && (solai_ver[0][3] == -1) && (solai_ver.Count == 1)) abSingle = true;

            string ss;
            double[] p = new double[3];         
            // H is the course or layer height used for the wall lines. It tries trave_0_h, then
            // tavola_h, then 200, and wall types 0 and 1 override it with their beam height.
            double H = parete.trave_0_h;
            if (H <= 0) H = parete.XLam.tavola_h;
            if (H <= 0) H = 200;
            if (parete.tipo == 0) H = parete.trave.h;
            if (parete.tipo == 1) H = parete.loghouse.trave.h;

            // With no name given, a per-wall temporary name is used. Any existing block with that
            // name is removed so the new one starts empty at the origin.
            if (blkname == "") blkname = "blk_sezSP_xlam_tmp_" + parete.numero.ToString();
            vdBlock BLKcat = VD.ActiveDocument.Blocks.FindName(blkname);
            if (BLKcat != null) VD.ActiveDocument.Blocks.RemoveItem(BLKcat);
            BLKcat = VD.ActiveDocument.Blocks.Add(blkname, p);

            vdInsert vdins;
            vdLine vdl;
            vdPolyline vdpol;
            vdRect vdrec;
            vdText vdt;
            vdDimension vdd;

            double[] p1;
            double[] p3;
            double[] p4;
            double[] arr;
            double[,] pts;
            
            int i1 = 0;
            double d1 = 0;            

            clXLAM sl = null;


            sl = parete.XLam;
            int numStrati = parete.XLam.strati.Count;

            // Zero text height defaults to 30, while the title height always comes from the
            // project settings.
            if (Htext == 0) Htext = 30;
            double Hdescr = frmMain.Progetto.settings.dxf_text_H1_sec;

            if (numStrati == 0) numStrati = 5;
            d1 = sl.spessore() / numStrati;

            double HtraveSolaio = S.h_trave();

            // Example: a 600 mm spacing gives Lsol = max(1500, 1200) = 1500, and 900 gives 1800.
            // Frame walls also widen the view to at least the panel width.
            double solaioL = Math.Round(parete.XLam.connscorr_solaio_parete.ListElementi_x_tratto[0][1]);
            double Lsol = Math.Max(1500, 2 * solaioL);

            if(parete.tipo == 0) Lsol = Math.Max(parete.b_max_pannello, Lsol);
            
            // Lblk1 is the width of the transverse XLam floor section, and Lblk2 is the height of
            // the wall stretch drawn below the floor.
            double Lblk1 = 1000;
            double Lblk2 = 1000;

            // BLKqt collects the front view and is the block returned. BLKmmr collects the side
            // view, which is merged beside it near the end and then erased.
            vdBlock BLKqt = VD.ActiveDocument.Blocks.Add("blktemp24", p);
            vdBlock BLKmmr = VD.ActiveDocument.Blocks.Add("blktemp33", p);


            clConnettore con = null;
            clConnettore Con = parete.connettore_solaio_parete();
            clBloccoPiastre B = null;

            // The chosen option text is lowercased. Only an option containing "angolar" switches
            // to the angle-bracket path, which needs both the archive record and a connector
            // parsed from its description.
            ss = parete.XLam.connscorr_solaio_parete.opt_arr[parete.XLam.connscorr_solaio_parete.opt].ToLower();
            if (ss.Contains("angolar"))
            {
                B = clFunctionsGen.func_Find_bloccoPiastre("", parete.XLam.connscorr_solaio_parete.num_elemento_archivio,
                    ref struttura.Archivio_Angolari_scorrimento);
                if (B == null) return null;

                B.esiste = 1;
                // The stored disposition is reduced by one, so a value of 2 (brackets on both
                // faces) becomes index 1, which later recenters the side view.
                B.angolare_disposizione = parete.XLam.connscorr_solaio_parete.disposizione-1;                

                B.angolare_connettore = parete.XLam.connscorr_solaio_parete.connettore1_num;
                B.angolare_chiodatura_totale = parete.XLam.connscorr_solaio_parete.chiodatura;

                ss = B.angolare_connettori[B.angolare_connettore];
                con = clFunctionsGen.connettore_from_descrizione(ss);

                if (con == null) return null;
            }
            
      
            // Without a connector on the wall, a default screw is made: type 2, diameter 7, full
            // length equal to twice the wall thickness.
            if (Con == null)
            {
                Con = new clConnettore();
                Con.tipo = 2;
                Con.Lsec = 2 * parete.s;
                Con.d = 7;
                Con.L = Con.Lsec;
                Con.vite_gambo = 0;
            }

            // esiste is 0 or 1, so Con.esiste = 1 - esiste makes screws and brackets mutually
            // exclusive.
            int esiste = 0;
            if (i > 0 && B != null) esiste = 1;
            
            Con.esiste = 1 - esiste;
            if ((con == null) & (esiste>0))
            {
                ss = "Errore in fase di disegno del dettaglio della connessione solaio su parete:\n" +
                           "- dati connettore mancanti";
                parete.xml_add_msg_marked(ss,"controllo_connessioni", "connessioni solaio parete", "verifiche", true);
                return null;
            }


            if (esiste>0)
            {
                // The bolt's 2D block is generated first and then looked up by name, so a failed
                // generation is caught before any insertion uses the name.
                disegna_blk_bullone_2D(ref con, true, ref VD);
                vdBlock BLKcon = VD.ActiveDocument.Blocks.FindName(con.blk2Dname);
                if((BLKcon == null) & (esiste>0))
                {
                    ss = "Errore in fase di disegno del dettaglio della connessione di ammorsamento verticale tra pareti:\n" +
                           "- disegno 2D vite mancante";
                    parete.xml_add_msg_marked(ss,"controllo_connessioni", "connessioni trasversali", "verifiche", true);
                    return null;
                }
            }



            // Diameters below 1 become 5. dist_a1 on the connector is raised to at least max(4,
            // 4·d), for example 28 for d = 7.
            if (Con.d < 1) Con.d = 5;
            d1 = Math.Max(4d, 4d * Con.d);
            if (Con.dist_a1 <= d1) Con.dist_a1 = d1;

            double[] p11 = { 0, 0 };
            double[] p22 = { 0, Lblk2 };
            string ssl11 = "";
            // The floor section is drawn Lsol long. The transverse block is a plain rectangle for
            // joist floors (tipo 0) or an XLam section for tipo 1. Any other floor type leaves it
            // null and ends the drawing.
            vdBlock BLTRAsolai = disegna_blk_sezione_solaio_legno(S, 1, "blktempSol_1", Lsol, 0, 0, 0, 0, 0, 0, 0, Layer_solai, false, false, 0, 0, "", "", ref VD);
            if (BLTRAsolai == null) return null;

            vdBlock BLTRAsolai_trasv = null;
            if (S.tipo == 0)
            {
                BLTRAsolai_trasv = VD.ActiveDocument.Blocks.Add("blktempSol_trasv_1", p);
                vdRect VDrec = BLTRAsolai_trasv.AddRect(p, Lsol, S.trave.h);
                VDrec.LayerName = parete.trave.layername;
            }

            if (S.tipo == 1)
            {
                BLTRAsolai_trasv = disegna_blk_sezione_XLam(S.xlam, "blktempSol_2", Lblk1, 0, Layer_solai, false, false, "", ref VD);
            }
            if (BLTRAsolai_trasv == null) return null;



            //Linea di taglio (breaking)
            p11 = new double[] { 0, 0 };
            p22 = new double[] { 0, Lblk2 };
            disegna_linea_taglio(p11, p22, "", -1, 2, ref BLKqt);

            //Linea di taglio (breaking)
            p11 = new double[] { Lsol, 0 };
            p22 = new double[] { Lsol, Lblk2 };
            disegna_linea_taglio(p11, p22, "", -1, 2, ref BLKqt);



            if (parete.tipo == 2)
            {
                // For XLam walls, the wall section is rotated 90° into the side view, centred on
                // the wall axis at x = s/2.
                vdBlock BLKloc = disegna_blk_sezione_XLam(parete.XLam, "blktempsezG", Lblk2, 0,
                    parete.trave.layername, false,false,"", ref VD);
                p11 = new double[] { parete.s / 2, 0 };
                vdins = BLKmmr.InsertBlock(p11, BLKloc.Name, 1, 1, PI / 2);
                vdins.Invalidate();
                vdins.Explode(false);

                if (parete.XLam.primo_strato_verticale == 1)
                {
                    p11 = new double[] {H, 0};
                    p22 = new double[] { H, Lblk2 };
                    // This draws vertical layer lines every H starting at x = H. Being a do-while,
                    // it draws at least one line. Example: H 200 and Lsol 1500 give lines at
                    // 200…1400.
                    do
                    {
                        vdl = BLKqt.AddLine(p11, p22);
                        vdl.LayerName = parete.trave.layername;

                        p11 = new double[] { p11[0] + H, 0 };
                        p22 = new double[] { p11[0], p22[1] };

                    } while (p11[0] < Lsol);
                }
                else
                {
                    p11 = new double[] { 0, H };
                    p22 = new double[] { Lsol, H };

                    // This draws horizontal layer lines every H up to and including Lblk2.
                    // Example: H 200 gives 200, 400, …, 1000.
                    do
                    {
                        vdl = BLKqt.AddLine(p11, p22);
                        vdl.LayerName = parete.trave.layername;

                        p11 = new double[] { p11[0] , p11[1]+H };
                        p22 = new double[] { p22[0], p11[1] };

                    } while (p11[1] <= Lblk2);
                }              

            }

            if (parete.tipo == 1)
            {
                vdBlock bk1 = null;

                bk1 = disegna_blk_sezione_parete(parete, "blktempsezG", Lblk2, -2, -1, 0, 1, 0,  
                    parete.trave.layername, false, false, "", ref VD);
                if (bk1 != null)
                {
                    p11 = new double[] { 0, 0 };
                    vdins = BLKmmr.InsertBlock(p11, bk1.Name, 1, 1, 0);
                    vdins.Invalidate();
                    vdins.Explode(false);
                }
                            


                // For log walls, the top log is last_log_h tall and the courses below are H apart,
                // going down while y > 0. Example: Lblk2 1000, last log 150, H 160 gives lines at
                // 1000, 850, 690, …, 50.
                d1 = parete.loghouse.last_log_h;
                p11 = new double[] { 0, Lblk2 };
                p22 = new double[] { Lsol, Lblk2 };

                if (d1 > 0)
                {
                    vdl = BLKqt.AddLine(p11, p22);
                    vdl.LayerName = parete.trave.layername;

                    p11 = new double[] { p11[0], p11[1] - d1 };
                    p22 = new double[] { p22[0], p11[1] };
                }

                while (p11[1] > 0)
                {
                    vdl = BLKqt.AddLine(p11, p22);
                    vdl.LayerName = parete.trave.layername;

                    p11 = new double[] { p11[0], p11[1] - H };
                    p22 = new double[] { p22[0], p11[1]};

                }


                p11 = new double[] { 0, 0 };
                p22 = new double[] { Lsol, 0 };
                disegna_linea_taglio(p11, p22, parete.trave.layername, -1, 0, ref BLKqt);

            }


            if (parete.tipo == 0)
            {
                vdBlock bk1 = null;
                bk1 = disegna_blk_sezione_parete(parete, "blktempsezG", Lblk2, -2, -1, 0, 1, 0, 
                    parete.trave.layername, false, false, "",ref VD);
                if (bk1 != null)
                {
                    p11 = new double[] { 0, 0 };
                    vdins = BLKmmr.InsertBlock(p11, bk1.Name, 1, 1, 0);
                    vdins.Invalidate();
                    vdins.Explode(false);
                }

            
                // For frame walls, the top beam line sits trave.b below the top. Studs then run
                // from that height down to y = 0.
                d1 = parete.trave.b;
                p11 = new double[] { 0, Lblk2 };
                p22 = new double[] { Lsol, Lblk2};

                if (d1 > 0)
                {
                    p11 = new double[] { p11[0], p11[1] - d1 };
                    p22 = new double[] { p22[0], p11[1] };

                    vdl = BLKqt.AddLine(p11, p22);
                    vdl.LayerName = parete.trave.layername;                    
                }

                // Studs are centred on the panel. Example: Lsol 1500, panel 1250, stud 80, 3 studs
                // gives an offset of 125 and pitch (1250−80)/2 = 585, so stud centres fall at 125,
                // 710 and 1295. Each stud is drawn as its two edges at ±40.
                d1 = 0.5 * (Lsol - parete.b_max_pannello);
                double dd = (parete.b_max_pannello - parete.montante.b) / (parete.numero_montanti_x_pannello - 1);
                i1 = parete.numero_montanti_x_pannello;
                for (int w = 0; w < i1; w++)
                {
                    p11 = new double[] { d1 + w * dd - parete.montante.b / 2,p11[1] };
                    p22 = new double[] { p11[0], 0 };

                    vdl = BLKqt.AddLine(p11, p22);
                    vdl.LayerName = parete.trave.layername;

                    p11 = new double[] { d1 + w * dd + parete.montante.b / 2, p11[1] };
                    p22 = new double[] { p11[0], 0 };

                    vdl = BLKqt.AddLine(p11, p22);
                    vdl.LayerName = parete.trave.layername;
                }

                p11 = new double[] { 0, 0 };
                p22 = new double[] { Lsol, 0 };
                disegna_linea_taglio(p11, p22, "", -1,0, ref BLKqt);
            }         

         
            // Views sit 2 units above the wall top. For joist floors over a wall whose first floor
            // entry has element [3] = −1, the longitudinal and transverse floor blocks swap views.
            // XLam walls never swap.
            double offy = 2;
            p11 = new double[] { 0, Lblk2+offy };

            string BLK1 = BLTRAsolai.Name;
            string BLK2 = BLTRAsolai_trasv.Name;

            i1 = 0;
            if ((solai_ver.Count > 0) && ((solai_ver[0][3] == -1))) i1 = 1;
            if (parete.tipo == 2) i1 = 0;
            if (S.tipo == 0 && i1 == 1) { BLK2 = BLTRAsolai.Name; BLK1 = BLTRAsolai_trasv.Name; }

            vdins = BLKqt.InsertBlock(p11, BLK1, 1, 1, 0);
            vdins.Explode(false);
            vdins.Invalidate();
            
            p11 = new double[] { -parete.s / 2, Lblk2 + offy };
            // With brackets on both faces (index 1), the side-view floor section is shifted to
            // −Lblk1/2, which centres it on the wall.
            if (esiste > 0 && B.angolare_disposizione == 1) 
                p11[0] = -Lblk1 / 2;

            vdins = BLKmmr.InsertBlock(p11, BLK2, 1, 1, 0);
            vdins.Explode(false);
            vdins.Invalidate();

            


            //TAVOLATO
            if (S.tipo == 0)
            {
                // The boards are laid on top of the joists. When the board block cannot be drawn,
                // a plain rectangle tavolato_h thick is used instead.
                p11[0] = p11[0];
                p11[1] = p11[1] + S.trave.h;

                vdBlock BLTRAtav = disegna_blk_tavolato_solaio_legno(S, "", Lsol, "", ref VD);

                if (BLTRAtav != null)
                {
                    vdins = BLKmmr.InsertBlock(p11, BLTRAtav.Name, 1, 1, 0);
                    vdins.Explode(false);
                    vdins.Invalidate();
                    BLTRAtav.Erase();
                }
                else
                {
                    vdrec = BLKmmr.AddRect(p11, Lsol, S.tavolato_h);
                    vdrec.LayerName = Layer_solai;
                }
            }




            //Disegno Angolare
            if (esiste > 0)
            {
                clPiastra piastra = new clPiastra();
                // Missing bracket sizes default to 120 mm legs and width and 3 mm thickness. Frame
                // walls put the shorter leg as L1, the one drawn downward in the front view.
                if (B.angolare_b <= 0) B.angolare_b = 120;
                if (B.angolare_L1 <= 0) B.angolare_L1 = 120;
                if (B.angolare_L2 <= 0) B.angolare_L2 = 120;
                if (B.angolare_s <= 0) B.angolare_s = 3;

                double L2 = B.angolare_L2;
                double L1 = B.angolare_L1;
                if (parete.tipo == 0)
                {
                    L1 = Math.Min(B.angolare_L2, B.angolare_L1);
                    L2 = Math.Max(B.angolare_L2, B.angolare_L1);
                }

                double angolo_s = B.angolare_s;
                // The bracket profile is built at the origin and then moved to the wall's outer
                // face at s/2, on top of the wall. A leader runs diagonally 2·Htext, then 100
                // horizontally, to the label.
                pts = clFunctionsGen.get_array_points_from_angolare(p, L2, L1, angolo_s, 0, 4);
                p11 = new double[] {parete.s / 2, Lblk2 + offy};

                vdpol = BLKmmr.AddPolyLine(pts);
                vdpol.LayerName = piastra.layername;
                vdpol.Move(p, p11);

                p3 = new double[] { p11[0] + 2 * angolo_s, p11[1] - 2 * angolo_s };
                p1 = new double[] { p3[0] + 2 * Htext, p3[1] - 2 * Htext };
                vdl = BLKmmr.AddLine(p3, p1);
                vdl.LayerName = Layer_linee_costruzione;

                p3 = new double[] { p1[0] + 100, p1[1] };
                vdl = BLKmmr.AddLine(p3, p1);
                vdl.LayerName = Layer_linee_costruzione;

                p3 = new double[] { p3[0] + 10, p3[1] - 0.5 * Htext };
                ss = "(1)";
                ss = ss + "angolare " + B.angolare_descrizione;
                if (parete.XLam.connscorr_solaio_parete.disposizione > 1)
                    ss = "(1) n.2 angolari " + B.angolare_descrizione;
                vdt = BLKmmr.AddText(ss, p3,Htext);
                vdt.LayerName = Layer_testi;



                // With two brackets, a second profile is generated with a different last argument
                // and placed at the opposite face, −s/2.
                if (parete.XLam.connscorr_solaio_parete.disposizione > 1)
                {
                    pts = clFunctionsGen.get_array_points_from_angolare(p, L2, L1, angolo_s, 0, 3);
                    p11 = new double[] { -parete.s / 2, Lblk2 + offy };

                    vdpol = BLKmmr.AddPolyLine(pts);
                    vdpol.LayerName = piastra.layername;
                    vdpol.Move(p, p11);
                }

                // Brackets are centred along Lsol. Example: Lsol 1500, width 120, spacing 600
                // gives n1 = floor(1380/600) + 1 = 3, a first centre at 150, and left edges at 90,
                // 690 and 1290.
                d1 = Lsol - B.angolare_b;
                int n1 = (int)(Math.Floor(d1 / solaioL) + 1);
                d1 = (Lsol - (n1-1) * solaioL) / 2;
                p11 = new double[] { d1 - B.angolare_b/2, Lblk2 + offy };
                for (int i2 = 0; i2 < n1; i2++)
                {
                    p1 = new double[] { p11[0] + i2 * solaioL, p11[1] };

                    // Each bracket is drawn as a leg L1 hanging down the wall face plus a plate
                    // strip of its own thickness.
                    vdrec = BLKqt.AddRect(p1, B.angolare_b, -L1);
                    vdrec.LayerName = piastra.layername;

                    vdrec = BLKqt.AddRect(p1, B.angolare_b, -angolo_s);
                    vdrec.LayerName = piastra.layername;
                }                

                // When two or more brackets are drawn, the first spacing is dimensioned 100 above
                // the floor thickness.
                if (n1 > 1)
                {
                    p11 = new double[] { p11[0] + B.angolare_b / 2, p1[1] };
                    p22 = new double[] { p11[0] + solaioL, p11[1] };
                    p3 = new double[] { p11[0], Lblk2+offy+S.s + 100 };

                    vdd = BLKqt.AddDimAligned(p11, p22, p3);
                    vdd.LayerName = Layer_quote;
                    vdd.StyleName = DimStyle2.StyleName;
                }
                
            }


            
            //Blocco connettore
            ssl11 = "";
            if (Con.esiste == 1)
            {
                ssl11 = Con.blk2Dname;
                disegna_blk_connettore_2D(ref Con, true, ref VD);
                p11 = new double[] { 0, Lblk2 + offy + S.s };
                d1 = PI;


                // Inclined screws (not 90° or 180°, not X-pattern) rotate to alfa + 90° and move
                // sideways by S.s·tan(alfa) to where they leave the floor. Example: alfa 60°, S.s
                // 100, L 200 gives a path through the floor of 115.5 and a shift of 173.2.
                if (Con.angolo_alfa != 90 && Con.angolo_alfa != 180 && Con.vite_disposizione_X == 0)
                {
                    d1 = Con.angolo_alfa * PI / 180 + PI / 2;
                    double Ang = Con.angolo_alfa * PI / 180;
                    double Aa = S.s / Math.Abs(Math.Sin(Ang));

                    if (Aa > Con.L) 
                    {
                        ss = "La lunghezza è insufficiente per la connessione con angolo di " + Con.angolo_alfa.ToString() + "°";
                        parete.xml_add_msg_marked(ss,"cat","connessione solaio-parete","verifiche",true);
                    }
                  

                    Aa = S.s * Math.Abs(Math.Tan(Ang));
                    p11[0] = p11[0] + Aa;

                    // Continuing the example, the length left in the wall projects to (200 −
                    // 115.5)·1.732 = 146.3. For a 100 mm wall this exceeds 50 − 7 = 43, so the
                    // screw moves a further min(50, 73.2) = 50.
                    Aa = Con.L - S.s / Math.Abs(Math.Sin(Ang));
                    Aa = Aa * Math.Abs(Math.Tan(Ang));

                    if (Aa > 0.5 * parete.s - Con.d)
                    {
                        Aa = Math.Min(parete.s / 2, Aa / 2);
                        p11[0] = p11[0] + Aa;
                    }
                }

                vdins = BLKmmr.InsertBlock(p11, ssl11, 1, 1, d1);
                vdins.Invalidate();
                vdins.Explode(false);

                // Screws are counted as ceil(Lsol / spacing) and centred. Example: Lsol 1500,
                // spacing 740 gives 3 with a 10 mm margin. Since that margin is under 20 and there
                // are more than 2, the count drops to 2 with a 380 mm margin.
                d1 = Math.Ceiling(Lsol / solaioL);                       
                i1 = (int)d1;

                double dx = (Lsol - (d1 - 1) * solaioL) / 2d;

                if(i1>2 & dx<20)
                {
                    i1 = i1 - 1;
                    dx = (Lsol - (i1 - 1) * solaioL) / 2d;
                }

                p11 = new double[] { dx, Lblk2 + offy + S.h_trave() };

                d1 = PI;
                double dxx = 0;
                // The X pattern draws two screws per station, offset by ±HtraveSolaio·tan45° and
                // rotated 135° and 225°. Otherwise one vertical screw is drawn.
                if (Con.vite_disposizione_X == 1)
                {
                    d1 = PI - 45 * PI / 180; ;
                    dxx = HtraveSolaio * Math.Tan(PI / 4);
                }
                for (int w = 0; w < i1; w++)
                {
                    p1 = new double[] { p11[0] + dxx, p11[1] };
                    vdins = BLKqt.InsertBlock(p1, ssl11, 1, 1, d1);
                    vdins.Invalidate();
                    vdins.Explode(false);

                    if (Con.vite_disposizione_X == 1)
                    {
                        p1 = new double[] { p11[0] - dxx, p11[1] };
                        vdins = BLKqt.InsertBlock(p1, ssl11, 1, 1, PI + 45 * PI / 180);
                        vdins.Invalidate();
                        vdins.Explode(false);
                    }
                    p11[0] = p11[0] + solaioL;
                }


               
                p11 = new double[] { dx, Lblk2 + offy + S.s };


                // The first screw spacing is dimensioned above the full floor thickness s_tot plus
                // 100.
                if (i1 > 1)
                {
                    p4 = new double[] { p11[0], p11[1] };
                    p1 = new double[] { p4[0] + solaioL, p4[1] };
                    p3 = new double[] { p4[0], Lblk2+offy+S.s_tot() + 100 };

                    vdd = BLKqt.AddDimAligned(p4, p1, p3);
                    vdd.LayerName = Layer_quote;
                    vdd.StyleName = DimStyle2.StyleName;
                }


                // The leader starts just past the second screw position and rises 100 by 100
                // before a short horizontal tail.
                p11 = new double[] { p11[0] + 5 + solaioL, p11[1] };
                p22 = new double[] { p11[0] + 100, p11[1] + 100 };


                vdl = BLKqt.AddLine(p11, p22);
                vdl.LayerName = Layer_linee_costruzione;

                p3 = new double[] { p22[0] + 20, p22[1] };

                vdl = BLKqt.AddLine(p3, p22);            
                vdl.LayerName = Layer_linee_costruzione;

                p11 = new double[] { p3[0] + 10, p3[1] - 0.5 * Htext };



                ss = "Viti dirette : " + Con.designazione_full;
                if (Con.vite_disposizione_X == 1)
                    ss = "Viti a X : " + Con.designazione_full;
                ss = ss + " - passo " + solaioL.ToString() + " mm";
                ss = "(1)";
                // The marker is (2) when brackets are item (1); it matches the legend below.
                if (esiste > 0) ss = "(2)";
                vdt = BLKqt.AddText(ss, p11, Htext);            
                vdt.LayerName = Layer_testi;
            }
            

            arr = (double[])BLKqt.GetBoundingBox();
            p1 = new double[] { arr[2] + 100, arr[3] + 10 };

            ss = " (1) : ";
            // The side view is placed to the right of the front view with a 200 gap. The offset
            // subtracts the side view's own left edge so that negative x content also clears that
            // gap.
            if(!abSingle)
            {
                arr = (double[])BLKqt.GetBoundingBox();
                double[] arrMmr = (double[])BLKmmr.GetBoundingBox();

                p11 = new double[] { arr[2] - arrMmr[0] + 200, 0 };
                vdins = BLKqt.InsertBlock(p11, BLKmmr.Name, 1, 1, 0);
                vdins.Invalidate();
                vdins.Explode(false);
            }

            // The temporary floor blocks can be erased because every insertion of them was
            // exploded into plain entities.
            BLTRAsolai.Erase();
            BLTRAsolai_trasv.Erase();


            arr = (double[])BLKqt.GetBoundingBox();
            // Legend lines stack upward from just above the drawing, each 2·Htext higher than the
            // last.
            p1 = new double[] { 0, arr[3] + Htext };

            if (Con.esiste == 1)
            {
                ss = " (1) : ";
                if (esiste == 1) ss = " (2) : ";
                ss = ss + "viti dirette : " + Con.designazione_full;
                // "a tutto filetto" is appended only for a screw with no shank length and no
                // archive id, which covers the default screw made earlier.
                if (Con.vite_gambo==0 && Con.vite_archivio_id == "") ss = ss + " a tutto filetto"; 
                ss = ss + " - passo " + solaioL.ToString() + " mm";
                if (Con.vite_disposizione_X == 1)
                    ss = ss.Replace("dirette", "a X");
                vdt = BLKqt.AddText(ss,p1,Htext);
                vdt.LayerName = Layer_testi;
                p1[1] = p1[1] + 2 * Htext;
            }

            if (esiste == 1)
            {
                ss = "connettori : " + B.angolare_connettori[parete.XLam.connscorr_solaio_parete.connettore1_num];

                // The index is the fastener index times the total nailing. When it runs past the
                // table, it falls back to the first cell.
                i1 = parete.XLam.connscorr_solaio_parete.connettore1_num * B.angolare_chiodatura_totale;
                if (i1 >= B.angolare_connettori_numero.Length) i1 = 0;
                ss = ss + " - n. " + B.angolare_connettori_numero[i1] + " per lato (chiodatura totale)";
                vdt = BLKqt.AddText(ss, p1, Htext);
                vdt.LayerName = Layer_testi;
                p1[1] = p1[1] + 2 * Htext;

                // The total count is the per-tract count times the disposition. Example: 4 per
                // tract on both faces gives "n. 8 … tot. (2 x 4)".
                d1 = parete.XLam.connscorr_solaio_parete.ListElementi_x_tratto[0][0] 
                    * parete.XLam.connscorr_solaio_parete.disposizione;

               ss = "(1) n. " + d1.ToString() + " angolari " + B.angolare_descrizione;
               if (parete.XLam.connscorr_solaio_parete.disposizione == 2)
                   ss = ss + " tot. (2 x " + parete.XLam.connscorr_solaio_parete.ListElementi_x_tratto[0][0].ToString() + ")";

                ss = ss + " - passo " + parete.XLam.connscorr_solaio_parete.ListElementi_x_tratto[0][1].ToString() + " mm";
                vdt = BLKqt.AddText(ss, p1, Htext);
                vdt.LayerName = Layer_testi;
                p1[1] = p1[1] + 2 * Htext;
            }

            ss = "CONNESSIONE SOLAIO LEGNO SU PARETE";
            vdt = BLKqt.AddText(ss, p1, Hdescr);            
            vdt.LayerName = Layer_testi;
            arr = (double[])vdt.GetBoundingBox();
            d1 = arr[2] - arr[0];

            arr = (double[])BLKqt.GetBoundingBox();

            // A frame is drawn around everything with a 50 margin on each side.
            d1 = 50;
            p1 = new double[] { arr[0] - d1, arr[1] - d1 };
            p11 = new double[] { arr[2] - arr[0] + 2 * d1, arr[3] - arr[1] + 2 * d1 };
            vdrec = BLKqt.AddRect(p1, p11[0], p11[1]);
            vdrec.LayerName = Layer_testi;

            //End: Texts
            arr = (double[])BLKqt.GetBoundingBox();
            d1 = arr[3];
            arr = (double[])BLKcat.GetBoundingBox();
            double d2 = arr[1];

            p1 = new double[] { 0, d2 - d1 - 200 };
            // The side-view block is erased after its entities were copied into BLKqt by the
            // exploded insert. The front-view block is what the caller receives.
            BLKmmr.Erase();

            return BLKqt;
        }

    }
}
