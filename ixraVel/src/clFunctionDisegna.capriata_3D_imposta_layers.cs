/*
 * Draws a capriata in a 3D VDPro control and prepares that control's layers, palette slots and
 * dimension styles. disegna_capriata_3D walks the capriata's members and colours each one by the
 * verification mode in opt_visualizza[6]. It then places the slab loads as temporary blocks
 * positioned by one shared matrix, draws both supports, adds a legend message and resets the view
 * through imposta_vista_VD. imposta_layers_default finds or creates a layer per element type and
 * numbers their palette slots in the order it handles them, so the order of its blocks decides
 * each layer's slot. The other methods set the view, the pen colours and the 2D dimension styles
 * on a control passed by ref.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ixraVel
{
    partial class clFunctionDisegna
    {
		#region methods
		/// <summary>
		/// Draws each existing member of capriata into VD3D, then the loads, the two supports and a
		/// legend, and finally resets the view. Each member's numero is compared with
		/// ntrave_evidenzia to decide its highlight. bsolai is not read here. ListSolai is only
		/// handed on to disegna_trave and disegna_solaio3D_blk.
		/// </summary>
		public static void disegna_capriata_3D(clCapriata capriata, ref AxVDProLib5.AxVDPro VD3D,
					bool bclearall, bool bsolai, int ntrave_evidenzia, ref List<clSolaioLegno> ListSolai)
		{
			// The clear runs before the null check, so bclearall with a null capriata still leaves
			// the control empty.
			if (bclearall) clear_VD(ref VD3D);
			bool flag_assonometria = false;
			// flag_assonometria simply mirrors bclearall and is passed to every disegna_trave
			// call.
			if (bclearall) flag_assonometria = true;
			if (capriata == null) return;
			bool bevidenzia = false;
			string colorstring="";
			// One matrix serves every load block. Init is called again before each block is
			// placed, so no rotation or translation carries over from one block to the next.
			VDProLib5.vdmatrix matrix = (VDProLib5.vdmatrix)VD3D.CreateInstance(VDProLib5.VdConstObjectType.vdMatrix);
			matrix.Init();
			foreach ( clTrave trave in capriata.travi)
			{
				// Members whose esiste is 0 are skipped entirely: their colorstring and
				// colorbylayer are left untouched.
				if (trave.esiste != 0)
				{			
					bevidenzia = false;
					if (ntrave_evidenzia == trave.numero) bevidenzia = true;					
					colorstring="";
					// opt_visualizza[6] picks which result drives the colour: 1, 11, 12 and 13
					// read coeff_sicurezza_SLU[0] to [3], 2 reads coeff_sicurezza_SLE and 3 reads
					// fuoco_verifica_status. Any other mode leaves colorstring empty. The three
					// tests of a mode run in order and the last match wins. So -0.2 first matches
					// red and then grey1, 0.7 stays red, and 1.3 becomes green.
					if (capriata.opt_visualizza[6] == 1 && trave.coeff_sicurezza_SLU[0] < 1) colorstring = color_get_from_str("red");
					if (capriata.opt_visualizza[6] == 1 && trave.coeff_sicurezza_SLU[0] < 0) colorstring = color_get_from_str("grey1");
					if (capriata.opt_visualizza[6] == 1 && trave.coeff_sicurezza_SLU[0] >= 1) colorstring = color_get_from_str("green");
					if (capriata.opt_visualizza[6] == 11 && trave.coeff_sicurezza_SLU[1] < 1) colorstring = color_get_from_str("red");
					if (capriata.opt_visualizza[6] == 11 && trave.coeff_sicurezza_SLU[1] < 0) colorstring = color_get_from_str("grey1");
					if (capriata.opt_visualizza[6] == 11 && trave.coeff_sicurezza_SLU[1] >= 1) colorstring = color_get_from_str("green");
					if (capriata.opt_visualizza[6] == 12 && trave.coeff_sicurezza_SLU[2] < 1) colorstring = color_get_from_str("red");
					if (capriata.opt_visualizza[6] == 12 && trave.coeff_sicurezza_SLU[2] < 0) colorstring = color_get_from_str("grey1");
					if (capriata.opt_visualizza[6] == 12 && trave.coeff_sicurezza_SLU[2] >= 1) colorstring = color_get_from_str("green");
					if (capriata.opt_visualizza[6] == 13 && trave.coeff_sicurezza_SLU[3] < 1) colorstring = color_get_from_str("red");
					if (capriata.opt_visualizza[6] == 13 && trave.coeff_sicurezza_SLU[3] < 0) colorstring = color_get_from_str("grey1");
					if (capriata.opt_visualizza[6] == 13 && trave.coeff_sicurezza_SLU[3] >= 1) colorstring = color_get_from_str("green");
					if (capriata.opt_visualizza[6] == 2 && trave.coeff_sicurezza_SLE < 1) colorstring = color_get_from_str("red");
					if (capriata.opt_visualizza[6] == 2 && trave.coeff_sicurezza_SLE < 0) colorstring = color_get_from_str("grey1");
					if (capriata.opt_visualizza[6] == 2 && trave.coeff_sicurezza_SLE >= 1) colorstring = color_get_from_str("green");
					if (capriata.opt_visualizza[6] == 3 && trave.fuoco_verifica_status < 1) colorstring = color_get_from_str("red");
					if (capriata.opt_visualizza[6] == 3 && trave.fuoco_verifica_status < 0) colorstring = color_get_from_str("grey1");
					if (capriata.opt_visualizza[6] == 3 && trave.fuoco_verifica_status >= 1) colorstring = color_get_from_str("green");					
					// The colour is stored on the member for disegna_trave to use. A non-empty
					// colour switches colorbylayer off, while an empty colour leaves colorbylayer
					// at whatever value it already had.
					trave.colorstring = colorstring;
					if (colorstring != "") trave.colorbylayer = false;
					bool bPuntoneCarico = false;
					// The flag is raised only when opt_visualizza[0] is 0, carichi_opt is 1 and
					// the member's tag starts with "puntone". It goes to disegna_trave as
					// bPuntoneCarico.
					if (capriata.opt_visualizza[0]==0 && capriata.carichi_opt == 1 && trave.tag.StartsWith("puntone")) bPuntoneCarico = true; 
					disegna_trave(trave, ref VD3D, bPuntoneCarico, bevidenzia, flag_assonometria,ListSolai );
				}				
			}
			{
                // carichi_opt 1 draws loads on puntone_sx and puntone_dx, and carichi_opt 2 draws
                // them on colmo and colmo2. Each load comes from disegna_solaio3D_blk as a block
                // named "blktemp". That block is inserted at the origin, moved by the matrix,
                // exploded into plain entities and then erased. A null block skips that member's
                // placement.
                VDProLib5.vdBlock blk = null;
			    if (capriata.carichi_opt == 1)
			    {
			    	if (capriata.puntone_sx.esiste == 1)
					{
                        blk = disegna_solaio3D_blk(2, "", null, capriata.puntone_sx, null, null, ref ListSolai, 0, true, 0,"blktemp",ref VD3D);
                        if (blk != null)
                        {

                            double [] pin1=new double[] {0,0,0};
                            VDProLib5.vdInsert VDinsert = VD3D.ActiveDocument.Entities.InsertBlock(pin1, blk.Name, 1, 1, 0);
                            matrix.Init();
                            
                            // The RotateZ of -PI/2 turns the block onto the left member. The
                            // Translate lifts it by half the member height h, the RotateY tilts it
                            // by -alfain_rad, and the last Translate moves it to puntone_sx.Pin.
                            double dalterata = capriata.puntone_sx.h / 2;
                            matrix.RotateZ(-PI / 2);
					        matrix.Translate(0, 0, dalterata);
                            matrix.RotateY(-capriata.alfain_rad());
                            matrix.Translate(capriata.puntone_sx.Pin[0], capriata.puntone_sx.Pin[1], capriata.puntone_sx.Pin[2]);
                            VDinsert.Transformby(matrix);
                            VDinsert.Invalidate();
                            VDinsert.Explode(false);
                            blk.Erase();
                        }
					
					}
					if (capriata.puntone_dx.esiste == 1)
					{
                        // simulo carico asimmetrico...											
                        double scambialin = capriata.puntone_dx.Carico_solaio.solaio_Lin_sx;
                        // The sx and dx values of solaio_Lin and solaio_Lfin are swapped only for
                        // the duration of the block build. For example, Lin_sx 120 and Lin_dx 80
                        // are read by disegna_solaio3D_blk as 80 and 120.
                        capriata.puntone_dx.Carico_solaio.solaio_Lin_sx = capriata.puntone_dx.Carico_solaio.solaio_Lin_dx;
                        capriata.puntone_dx.Carico_solaio.solaio_Lin_dx = scambialin;
                        scambialin = capriata.puntone_dx.Carico_solaio.solaio_Lfin_sx;
                        capriata.puntone_dx.Carico_solaio.solaio_Lfin_sx = capriata.puntone_dx.Carico_solaio.solaio_Lfin_dx;
                        capriata.puntone_dx.Carico_solaio.solaio_Lfin_dx = scambialin;
                        blk = disegna_solaio3D_blk(2, "", null, capriata.puntone_dx, null, null, ref ListSolai, 0, true, 0, "blktemp", ref VD3D);
                        if (blk != null)
                        {
                            double[] pin1 = new double[] { 0, 0, 0 };
                            VDProLib5.vdInsert VDinsert = VD3D.ActiveDocument.Entities.InsertBlock(pin1, blk.Name, 1, 1, 0);
                            matrix.Init();
                            // Mirrors the left-side placement by using +PI/2 about Z and
                            // +alfafin_rad about Y, with the same lift by h/2 and the same move to
                            // Pin.
                            matrix.RotateZ(PI / 2);

                            double dalterata = capriata.puntone_dx.h / 2;
                            matrix.Translate(0, 0, dalterata);
                            matrix.RotateY(capriata.alfafin_rad());
                            matrix.Translate(capriata.puntone_dx.Pin[0], capriata.puntone_dx.Pin[1], capriata.puntone_dx.Pin[2]);
                            VDinsert.Transformby(matrix);
                            VDinsert.Invalidate();
                            VDinsert.Explode(false);
                            blk.Erase();
                        }
							// Undoes the swap above; it sits outside the blk check, so it runs
							// even when no block was built. Without it, the stored values would
							// stay mirrored, and each later redraw would flip them again.
							scambialin = capriata.puntone_dx.Carico_solaio.solaio_Lin_sx;
							capriata.puntone_dx.Carico_solaio.solaio_Lin_sx = capriata.puntone_dx.Carico_solaio.solaio_Lin_dx;
							capriata.puntone_dx.Carico_solaio.solaio_Lin_dx = scambialin;
							scambialin = capriata.puntone_dx.Carico_solaio.solaio_Lfin_sx;
							capriata.puntone_dx.Carico_solaio.solaio_Lfin_sx = capriata.puntone_dx.Carico_solaio.solaio_Lfin_dx;
							capriata.puntone_dx.Carico_solaio.solaio_Lfin_dx = scambialin;
							
                        
					}
			    }
			    if (capriata.carichi_opt == 2)
			    {
			    	if (capriata.colmo.esiste == 1)
					{
                        blk = disegna_solaio3D_blk(2, "", null, capriata.colmo, null, null, ref ListSolai, 0, true, 0, "blktemp", ref VD3D);
                        if (blk != null)
                        { 
                            double[] pin1 = new double[] { 0, 0, 0 };
                            VDProLib5.vdInsert VDinsert = VD3D.ActiveDocument.Entities.InsertBlock(pin1, blk.Name, 1, 1, 0);
                            matrix.Init();
                            // Rxy is in degrees and is converted to radians. Rxy 30 gives a
                            // rotation of -PI/6 about X, and 0 skips the rotation. The z of Pin is
                            // raised by half of colmo.h.
                            if (capriata.colmo.Rxy != 0) matrix.RotateX(-Math.PI * capriata.colmo.Rxy / 180);
                            matrix.Translate(capriata.colmo.Pin[0], capriata.colmo.Pin[1], capriata.colmo.Pin[2]+capriata.colmo.h/2);
                            VDinsert.Transformby(matrix);
                            VDinsert.Invalidate();
                            VDinsert.Explode(false);
                            blk.Erase();
                        }
					}

                    if (capriata.colmo2.esiste == 1)
                    {
                        blk = disegna_solaio3D_blk(2, "", null, capriata.colmo2, null, null, ref ListSolai, 0, true, 0, "blktemp", ref VD3D);
                        if (blk != null)
                        {
                            double[] pin1 = new double[] { 0, 0, 0 };
                            VDProLib5.vdInsert VDinsert = VD3D.ActiveDocument.Entities.InsertBlock(pin1, blk.Name, 1, 1, 0);
                            matrix.Init();
                            // colmo2 is turned by PI about Z and tilted by +Rxy, the mirror of
                            // colmo's placement. Its z lift is computed from colmo.h/2.
                            matrix.RotateZ(PI);
                            if (capriata.colmo2.Rxy != 0) matrix.RotateX(Math.PI * capriata.colmo2.Rxy / 180);
                            matrix.Translate(capriata.colmo2.Pin[0], capriata.colmo2.Pin[1], capriata.colmo2.Pin[2]+capriata.colmo.h/2);
                            VDinsert.Transformby(matrix);
                            VDinsert.Invalidate();
                            VDinsert.Explode(false);
                            blk.Erase();
                        }
                    }

			    }
				bevidenzia = false;
				if (ntrave_evidenzia == capriata.appoggio_iniziale.numero) bevidenzia = true;
				
				// A support is drawn only when esiste is 1 and tipo_asta is zero or more. Unlike
				// the members, its colour follows mode 1 alone, reading
				// asta_legno.coeff_sicurezza_SLU[0] in the same red, grey1, green order. In every
				// other mode the colour stays empty.
				if (capriata.appoggio_iniziale.esiste == 1 && capriata.appoggio_iniziale.tipo_asta >= 0 )
				{
					colorstring="";
					if (capriata.opt_visualizza[6] == 1 && capriata.appoggio_iniziale.asta_legno.coeff_sicurezza_SLU[0] < 1)
                        colorstring = color_get_from_str("red");
					if (capriata.opt_visualizza[6] == 1 && capriata.appoggio_iniziale.asta_legno.coeff_sicurezza_SLU[0] < 0) 
						colorstring = color_get_from_str("grey1");
					if (capriata.opt_visualizza[6] == 1 && capriata.appoggio_iniziale.asta_legno.coeff_sicurezza_SLU[0] >= 1)
                        colorstring = color_get_from_str("green");
					capriata.appoggio_iniziale.colorstring = colorstring;
					disegna_astaGen(capriata.appoggio_iniziale, ref VD3D);
				}
				bevidenzia = false;
				if (ntrave_evidenzia == capriata.appoggio_finale.numero) bevidenzia = true;
				// The final support follows the same rules as appoggio_iniziale, reading its own
				// asta_legno results.
				if (capriata.appoggio_finale.esiste == 1 && capriata.appoggio_finale.tipo_asta >= 0)
				{
					colorstring="";
					if (capriata.opt_visualizza[6] == 1 && capriata.appoggio_finale.asta_legno.coeff_sicurezza_SLU[0] < 1)
                        colorstring = color_get_from_str("red");
					if (capriata.opt_visualizza[6] == 1 && capriata.appoggio_finale.asta_legno.coeff_sicurezza_SLU[0] < 0)
                        colorstring = color_get_from_str("grey1");
					if (capriata.opt_visualizza[6] == 1 && capriata.appoggio_finale.asta_legno.coeff_sicurezza_SLU[0] >= 1) 
						colorstring = color_get_from_str("green");
					capriata.appoggio_finale.colorstring = colorstring;
					disegna_astaGen(capriata.appoggio_finale, ref VD3D);
				}

				{
                    {  // ------------------- disegna legenda -----------------
                        {
                            // Any positive mode adds a legend with the same three entries: green,
                            // red and grey1. The title names the mode for 1, 11, 12 and 2, while
                            // modes 13 and 3 get only "legenda ". The legend is written into
                            // capriata.unione0.xMessaggi through
                            // clFunctionsGen.xml_add_msg_legenda.
                            if (capriata.opt_visualizza[6] > 0)
                            {
                                List<string[]> legend_lineList = new List<string[]>();
                                String legendstring = "legenda ";
                                if (capriata.opt_visualizza[6] == 1) legendstring += "colormap verifiche SLU (gen.)";
                                if (capriata.opt_visualizza[6] == 11) legendstring += "colormap verifiche SLU a presso-flessione";
                                if (capriata.opt_visualizza[6] == 12) legendstring += "colormap verifiche SLU a taglio-torsione";
                                if (capriata.opt_visualizza[6] == 2) legendstring += "colormap verifiche SLE deformab. (freccia)";
                                legend_lineList.Add(new string[] { "verificato", color_get_from_str("green") });
                                legend_lineList.Add(new string[] { "non verificato", color_get_from_str("red") });
                                legend_lineList.Add(new string[] { "verifica non eseguita", color_get_from_str("grey1") });

                                clFunctionsGen.xml_add_msg_legenda(capriata.unione0.xMessaggi, legend_lineList, "tab_legenda_vis", "cat", legendstring, "", false, true, true);

                            }
                            // The view is reset with all defaults on every call that passes the
                            // null check, whether or not a legend was added.
                            imposta_vista_VD(ref VD3D, "", "", "");
                        }
				    }
				}
			}
		}

        /// <summary>
        /// Applies a view, a render mode and a zoom to VD, replacing each empty argument with its
        /// default: "VISW", "SHADEON" and "E". Both the view and the render mode go through View3D,
        /// view first, and the zoom is applied last.
        /// </summary>
        public static void imposta_vista_VD(ref AxVDProLib5.AxVDPro VD, string Vis3D, string VisRender, string VisZoom)
        {

            if (Vis3D == "") { Vis3D = "VISW"; }
            if (VisRender == "") { VisRender = "SHADEON"; }
            if (VisZoom == "") { VisZoom = "E"; }
            VD.CommandAction.View3D(Vis3D);
            VD.CommandAction.View3D(VisRender);
            VD.CommandAction.Zoom(VisZoom, null, null);
            return;
        }


        #region routines_VD
        /// <summary>
        /// Sets VD's text styles from the project settings, builds a block for concrete hatch
        /// callouts, and finds or creates the layers for each element type. Because layers are
        /// looked up by name first, a second call updates the existing layers instead of adding new
        /// ones. Each element layer takes its colour from a freshly constructed default object and
        /// gets the next palette slot from index_colors, starting at 1.
        /// </summary>
        public static void imposta_layers_default(ref AxVDProLib5.AxVDPro VD,string Glob_mode)
        {
            VDProLib5.vdLayer vdlayer;
            int index = 0;
            short r1, g1, b1;
            string [] st1 = {"0","0","0"};
            short index_colors = 1;
            
            VD_text_styles_set(ref VD, frmMain.Progetto.settings.dxf_text_styles, -1, frmMain.Progetto.settings);
            double[] O = new double[3];
            
            // The callout block is based at the origin O. It holds four polylines made from the
            // triangle vZ: the first stays open, and the second is closed in place. The third and
            // fourth are closed, rotated about O by PI/4 and PI/6, and moved by (50,100) and
            // (-40,150). Three points are then added. The variable is reused, so each Flag, Rotate
            // and Move acts only on the polyline just added.
            VDProLib5.vdBlock blkhatchconcretecallout = VD.ActiveDocument.Blocks.Add(clFunctionDisegna.blkHatchConcrete_name, O);
            double[,] vZ = new double[,] { { -10,-10 }, { 12,-12 }, { -1,14 } };
            VDProLib5.vdPolyline plinehatchconcretecallout1 = blkhatchconcretecallout.AddPolyLine(vZ);
            plinehatchconcretecallout1 = blkhatchconcretecallout.AddPolyLine(vZ);
            plinehatchconcretecallout1.Flag = VDProLib5.VdConstPlineFlag.vdPLINE_FLAG_CLOSED;
            plinehatchconcretecallout1 = blkhatchconcretecallout.AddPolyLine(vZ);
            plinehatchconcretecallout1.Flag = VDProLib5.VdConstPlineFlag.vdPLINE_FLAG_CLOSED;
            plinehatchconcretecallout1.Rotate(O, PI/4);
            plinehatchconcretecallout1.Move(O, new double[] {50,100});
            plinehatchconcretecallout1 = blkhatchconcretecallout.AddPolyLine(vZ);
            plinehatchconcretecallout1.Flag = VDProLib5.VdConstPlineFlag.vdPLINE_FLAG_CLOSED;
            plinehatchconcretecallout1.Rotate(O, PI/6);
            plinehatchconcretecallout1.Move(O, new double[] {-40,150});
            blkhatchconcretecallout.AddPoint(new double[] { -20,60 });
            blkhatchconcretecallout.AddPoint(new double[] { -30,80 });
            blkhatchconcretecallout.AddPoint(new double[] { -10,180 });
            index++;
            			
			// Each element block below follows one pattern. The colorstring must look like
			// "(r,g,b)": Substring drops the first and last character and Split gives three parts,
			// so "(200,120,40)" yields r 200, g 120 and b 40. Any other shape, or a part outside
			// short range, makes the indexing or short.Parse throw. RGBToVdColorIndex loads that
			// RGB into the layer's slot, and SetColorTrasparency sets the slot's transparency.
			clPiastra piastra = new clPiastra();
			vdlayer = VD.ActiveDocument.Layers.FindName(piastra.layername);
			if (vdlayer == null) vdlayer = VD.ActiveDocument.Layers.Add(piastra.layername);
			vdlayer.Label = "piastra";			
			vdlayer.PenColor.StringValue = piastra.colorstring;
			// Slots are handed out in order: clPiastra gets 1, clAstaAcciaio 2, clTrave 3,
			// clConnettore 4, clAstaCA 5, clSaldatura 6 and clCarico 7. Moving a block changes the
			// slot of every layer after it.
			vdlayer.PenColor.ColorIndex = index_colors++;		
			st1 = piastra.colorstring.Substring(1, piastra.colorstring.Length-2).Split(',');
			r1 = short.Parse(st1[0]);
			g1 = short.Parse(st1[1]);
			b1 = short.Parse(st1[2]);
			VD.Palette.RGBToVdColorIndex(r1, g1, b1, vdlayer.PenColor.ColorIndex);
			VD.SetColorTrasparency(vdlayer.PenColor.ColorIndex, 1);			
			
			clAstaAcciaio aasta_acciaio = new clAstaAcciaio();
			vdlayer = VD.ActiveDocument.Layers.FindName(aasta_acciaio.layername);
			if (vdlayer == null) vdlayer = VD.ActiveDocument.Layers.Add(aasta_acciaio.layername);
			vdlayer.Label = aasta_acciaio.layername;			
			vdlayer.PenColor.StringValue = aasta_acciaio.colorstring;
			vdlayer.PenColor.ColorIndex = index_colors++;
			// After this call, the static field Layer_aste_acciaio holds the default clAstaAcciaio
			// layer name.
			Layer_aste_acciaio = aasta_acciaio.layername;
			st1 = aasta_acciaio.colorstring.Substring(1, aasta_acciaio.colorstring.Length-2).Split(',');
			r1 = short.Parse(st1[0]);
			g1 = short.Parse(st1[1]);
			b1 = short.Parse(st1[2]);
			VD.Palette.RGBToVdColorIndex(r1, g1, b1, vdlayer.PenColor.ColorIndex);
			VD.SetColorTrasparency(vdlayer.PenColor.ColorIndex, 0.5);
			
			clTrave trave = new clTrave();
			vdlayer = VD.ActiveDocument.Layers.FindName(trave.layername);
			if (vdlayer == null) vdlayer = VD.ActiveDocument.Layers.Add(trave.layername);
			vdlayer.Label = "trave_legno";			
			vdlayer.PenColor.StringValue = trave.colorstring;
			vdlayer.PenColor.ColorIndex = index_colors++;		
			st1 = trave.colorstring.Substring(1, trave.colorstring.Length-2).Split(',');
			r1 = short.Parse(st1[0]);
			g1 = short.Parse(st1[1]);
			b1 = short.Parse(st1[2]);
			VD.Palette.RGBToVdColorIndex(r1, g1, b1, vdlayer.PenColor.ColorIndex);
			VD.SetColorTrasparency(vdlayer.PenColor.ColorIndex, 0.4);
			
			clConnettore connettore = new clConnettore();
			vdlayer = VD.ActiveDocument.Layers.FindName(connettore.layername);
			if (vdlayer == null) vdlayer = VD.ActiveDocument.Layers.Add(connettore.layername);
			vdlayer.Label = "bullone";			
			vdlayer.PenColor.StringValue = connettore.colorstring;
			vdlayer.PenColor.ColorIndex = index_colors++;		
			st1 = connettore.colorstring.Substring(1, connettore.colorstring.Length-2).Split(',');
			r1 = short.Parse(st1[0]);
			g1 = short.Parse(st1[1]);
			b1 = short.Parse(st1[2]);
			VD.Palette.RGBToVdColorIndex(r1, g1, b1, vdlayer.PenColor.ColorIndex);
			VD.SetColorTrasparency(vdlayer.PenColor.ColorIndex, 1);
			
			
			clAstaCA aasta = new clAstaCA();
			vdlayer = VD.ActiveDocument.Layers.FindName(aasta.layername);
			if (vdlayer == null) vdlayer = VD.ActiveDocument.Layers.Add(aasta.layername);
			vdlayer.Label = aasta.layername;
			vdlayer.PenColor.StringValue = aasta.colorstring;
			// index_fond keeps slot 5, the clAstaCA slot, so the fondazioni layer in
			// "struttura_PF" mode can reuse it.
			int index_fond = (int)index_colors;
			vdlayer.PenColor.ColorIndex = index_colors++;
			st1 = aasta.colorstring.Substring(1, aasta.colorstring.Length-2).Split(',');
			r1 = short.Parse(st1[0]);
			g1 = short.Parse(st1[1]);
			b1 = short.Parse(st1[2]);
			VD.Palette.RGBToVdColorIndex(r1, g1, b1, vdlayer.PenColor.ColorIndex);
			VD.SetColorTrasparency(vdlayer.PenColor.ColorIndex, 0.3);



			clSaldatura saldatura = new clSaldatura();
			vdlayer = VD.ActiveDocument.Layers.FindName(saldatura.layername);
			if (vdlayer == null) vdlayer = VD.ActiveDocument.Layers.Add(saldatura.layername);
			vdlayer.Label = saldatura.layername;
			vdlayer.PenColor.StringValue = saldatura.colorstring;
			vdlayer.PenColor.ColorIndex = index_colors++;
			vdlayer.PenColor.StringValue = saldatura.colorstring;
			st1 = aasta.colorstring.Substring(1, aasta.colorstring.Length-2).Split(',');
			r1 = short.Parse(st1[0]);
			g1 = short.Parse(st1[1]);
			b1 = short.Parse(st1[2]);
			VD.Palette.RGBToVdColorIndex(r1, g1, b1, vdlayer.PenColor.ColorIndex);
			VD.SetColorTrasparency(vdlayer.PenColor.ColorIndex, 0.3);

			
			
			clCarico carico = new clCarico();
			vdlayer = VD.ActiveDocument.Layers.FindName(carico.layername);
			if (vdlayer == null) vdlayer = VD.ActiveDocument.Layers.Add(carico.layername);
			vdlayer.Label = "carico";			
			vdlayer.PenColor.StringValue = carico.colorstring;
			vdlayer.PenColor.ColorIndex = index_colors++;
			st1 = carico.colorstring.Substring(1, carico.colorstring.Length-2).Split(',');
			r1 = short.Parse(st1[0]);
			g1 = short.Parse(st1[1]);
			b1 = short.Parse(st1[2]);
			VD.Palette.RGBToVdColorIndex(r1, g1, b1, vdlayer.PenColor.ColorIndex);
			VD.SetColorTrasparency(vdlayer.PenColor.ColorIndex, 1);
			
			// The remaining common layers get fixed pen colours as RGB strings and take no new
			// slot from index_colors.
			vdlayer = VD.ActiveDocument.Layers.FindName(clFunctionDisegna.Layer_linee_costruzione);
			if (vdlayer == null) vdlayer = VD.ActiveDocument.Layers.Add(clFunctionDisegna.Layer_linee_costruzione);
			vdlayer.Label = "linee_costruzione";
			vdlayer.PenColor.StringValue = "(200,200,200)";

			vdlayer = VD.ActiveDocument.Layers.FindName(clFunctionDisegna.Layer_quote);
			if (vdlayer == null) vdlayer = VD.ActiveDocument.Layers.Add(clFunctionDisegna.Layer_quote);
			vdlayer.Label = "quote";
			vdlayer.PenColor.StringValue = "(134,134,134)";

			vdlayer = VD.ActiveDocument.Layers.FindName(clFunctionDisegna.Layer_tratteggio);
			if (vdlayer == null) vdlayer = VD.ActiveDocument.Layers.Add(clFunctionDisegna.Layer_tratteggio);
			vdlayer.Label = clFunctionDisegna.Layer_tratteggio;
			vdlayer.PenColor.StringValue = "(200,200,200)";

			vdlayer = VD.ActiveDocument.Layers.FindName(clFunctionDisegna.Layer_testi);
			if (vdlayer == null) vdlayer = VD.ActiveDocument.Layers.Add(clFunctionDisegna.Layer_testi);
			vdlayer.Label = clFunctionDisegna.Layer_testi;
			vdlayer.PenColor.StringValue = "(80,80,80)";

			vdlayer = VD.ActiveDocument.Layers.FindName(clFunctionDisegna.Layer_sezioni);
			if (vdlayer == null) vdlayer = VD.ActiveDocument.Layers.Add(clFunctionDisegna.Layer_sezioni);
			vdlayer.Label = clFunctionDisegna.Layer_sezioni;
			// Layer_sezioni is set to slot 1, which was loaded above with the clPiastra RGB and
			// transparency.
			vdlayer.PenColor.ColorIndex = 1;
			
			vdlayer = VD.ActiveDocument.Layers.FindName(clFunctionDisegna.Layer_carichi);
			if (vdlayer == null) vdlayer = VD.ActiveDocument.Layers.Add(clFunctionDisegna.Layer_carichi);
			vdlayer.Label = clFunctionDisegna.Layer_carichi;
			vdlayer.PenColor.StringValue = "(255,0,0)";
			vdlayer = VD.ActiveDocument.Layers.FindName(clFunctionDisegna.Layer_pannelli);
			if (vdlayer == null) vdlayer = VD.ActiveDocument.Layers.Add(clFunctionDisegna.Layer_pannelli);
			vdlayer.Label = clFunctionDisegna.Layer_pannelli;
			vdlayer.PenColor.StringValue = "(111,149,106)";


            // Only the "struttura_PF" mode adds these structural layers. Layer_fili gets a label
            // but no colour.
            if (Glob_mode == "struttura_PF")
            {
                vdlayer = VD.ActiveDocument.Layers.FindName(clFunctionDisegna.Layer_fili);
                if (vdlayer == null) vdlayer = VD.ActiveDocument.Layers.Add(clFunctionDisegna.Layer_fili);
                vdlayer.Label = clFunctionDisegna.Layer_fili;

				vdlayer = VD.ActiveDocument.Layers.FindName(clFunctionDisegna.Layer_solai);
				if (vdlayer == null) vdlayer = VD.ActiveDocument.Layers.Add(clFunctionDisegna.Layer_solai);
				vdlayer.Label = clFunctionDisegna.Layer_solai;
				vdlayer.PenColor.StringValue = "(148,162,180)";

				vdlayer = VD.ActiveDocument.Layers.FindName(clFunctionDisegna.Layer_pareti);
				if (vdlayer == null) vdlayer = VD.ActiveDocument.Layers.Add(clFunctionDisegna.Layer_pareti);
				vdlayer.Label = clFunctionDisegna.Layer_pareti;
				vdlayer.PenColor.StringValue = "(128,64,0)";

				vdlayer = VD.ActiveDocument.Layers.FindName(clFunctionDisegna.Layer_pilastri);
				if (vdlayer == null) vdlayer = VD.ActiveDocument.Layers.Add(clFunctionDisegna.Layer_pilastri);
				vdlayer.Label = clFunctionDisegna.Layer_pilastri;
				vdlayer.PenColor.StringValue = "(120,32,6)";

				vdlayer = VD.ActiveDocument.Layers.FindName(clFunctionDisegna.Layer_travi);
				if (vdlayer == null) vdlayer = VD.ActiveDocument.Layers.Add(clFunctionDisegna.Layer_travi);
				vdlayer.Label = clFunctionDisegna.Layer_travi;
				vdlayer.PenColor.StringValue = "(120,32,6)";

				vdlayer = VD.ActiveDocument.Layers.FindName(clFunctionDisegna.Layer_fondazioni);
				if (vdlayer == null) vdlayer = VD.ActiveDocument.Layers.Add(clFunctionDisegna.Layer_fondazioni);
				vdlayer.Label = clFunctionDisegna.Layer_fondazioni;
				vdlayer.PenColor.StringValue = aasta.colorstring;
				// The fondazioni layer is put on slot 5, the slot the clAstaCA layer also uses.
				// The slot is then reloaded with RGB (126,143,165) and transparency 0.5, so in
				// this mode both layers share that slot's new colour.
				vdlayer.PenColor.ColorIndex = (short)index_fond;
                VD.Palette.RGBToVdColorIndex(126, 143, 165, vdlayer.PenColor.ColorIndex);
				VD.SetColorTrasparency(vdlayer.PenColor.ColorIndex, 0.5);
            } // Glob_mode
        }
		
        public static void imposta_colorlayers_nero_VD(ref AxVDProLib5.AxVDPro VD,string color)
        {
			if (color == "" || color == "black") color = "(0,0,0)";
            // Every layer of the active document gets the pen (0,0,0). Refresh and Redraw then
            // update the control.
            foreach (VDProLib5.vdLayer layer in VD.ActiveDocument.Layers)
            {
                layer.PenColor.StringValue = "(0,0,0)";
            }
            VD.Refresh();
            VD.Redraw();
        }
		
        /// <summary>
        /// Creates or updates the dimension styles "stile_quota_dett" and "stile_quota_sez" in
        /// VD2D, both scaled by scala_dis. A zero or negative scale, such as -50, becomes 1.
        /// </summary>
        public static void imposta_stili_disegno_2D(ref AxVDProLib5.AxVDPro VD2D,
                                                          ref clProgetto Progetto,string mode,double scala_dis)
        {
			if (scala_dis <= 0) scala_dis = 1;
            VDProLib5.vdDimstyle quotastyledet = VD2D.ActiveDocument.DimStyles.FindName("stile_quota_dett");
            if (quotastyledet == null) quotastyledet = VD2D.ActiveDocument.DimStyles.Add("stile_quota_dett");
            quotastyledet.TextDist = 50;
            quotastyledet.TextHeight = 100;
            quotastyledet.ArrowSize = 10;
            quotastyledet.ExtLineDist2 = 200;
            quotastyledet.ExtLineDist1 = 50;
			quotastyledet.DecimalPrecision = (short)0;  //  prec 0 --> numero di cifre dopo la virgola
            quotastyledet.ScaleFactor = scala_dis;
            // LinearScaleFactor 0.1 with precision 0 shows a measured 2350 as 235.
            quotastyledet.LinearScaleFactor = 0.1;
            quotastyledet.TextVerJust = VDProLib5.VdConstDimTextVerJust.dimTextValignAbove;// above

			// The section style uses smaller text, arrows and extension distances than the detail
			// style, with the same scale, precision and text placement.
			VDProLib5.vdDimstyle quotastylesez = VD2D.ActiveDocument.DimStyles.FindName("stile_quota_sez");
            if (quotastylesez == null) quotastylesez = VD2D.ActiveDocument.DimStyles.Add("stile_quota_sez");
            quotastylesez.TextDist = 10;
            quotastylesez.TextHeight = 50;
            quotastylesez.ArrowSize = 2;
            quotastylesez.ExtLineDist2 = 20;
            quotastylesez.ExtLineDist1 = 20;
			quotastylesez.DecimalPrecision = (short)0;  
            quotastylesez.ScaleFactor = scala_dis;
            quotastylesez.LinearScaleFactor = 0.1;
            quotastylesez.TextVerJust = VDProLib5.VdConstDimTextVerJust.dimTextValignAbove;// above
            
        }

        #endregion
        #endregion
        #region services
        #region intersezioni
        /// <summary>
        /// Calls IntersectWith on pf1 with pf2 and the vdIntersExclude option. The method returns
        /// nothing, and VD is not read.
        /// </summary>
        public static void intersezione_trave_trave( VDProLib5.vdPolyface pf1, VDProLib5.vdPolyface pf2, ref AxVDProLib5.AxVDPro VD)
        {
            pf1.IntersectWith(pf2, VDProLib5.VdConstInters.vdIntersExclude);
        }
        #endregion
        #endregion

    }
}
