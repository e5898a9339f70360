/*
 * Builds a connector table as a block in the active VDPro document and maps colour names or
 * indexes to "(r,g,b)" strings. disegna_tabella_connettori draws each connector whose
 * stampa_tab_conn and esiste are both non-zero into a temporary block named "blktemp". That block
 * holds the 2D view, washers, nuts, aligned dimensions and a column of description lines. The
 * temporary block is then inserted under the rows already in the table block, exploded into it and
 * erased. The title and an optional border are added last, from the final bounding box, so they
 * enclose every row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VDProLib5;
using System . Text . RegularExpressions;





namespace ixraVel {
    partial class clFunctionDisegna{

		/// <summary>
		/// Named colours are checked first. Any other input is converted to an int and used as an
		/// index into the 13-entry list. Only indexes 1 to 12 pick an entry, so "3" gives
		/// "(255,0,0)", while "0", "13" or a negative value fall through to "(0,0,0)".
		/// </summary>
		public static string color_get_from_str(string colorname_index) {
            if(colorname_index == "red"   ) return "(200,0,0)";
            if(colorname_index == "green" ) return "(0,200,0)";
            if(colorname_index == "white" ) return "(250,250,250)";
            if(colorname_index == "blu"   ) return "(55,114,149)";
            if(colorname_index == "grey1" ) return "(155,155,155)";
            if(colorname_index == "grey2" ) return "(91,91,91)";
            if(colorname_index == "yellow") return "(255,255,0)";
            if(colorname_index == "orange") return "(255,92,0)";
            if(colorname_index == "black" ) return "(0,0,0)";
            int index_color = clFunctionsGen.func_converti_string_to_int(colorname_index);
            List<string> lista_colori = new List<string>();
       
            lista_colori.Add("(228,189,175)");
            lista_colori.Add("(205,131,105)");
            lista_colori.Add("(204,0,0)");
            lista_colori.Add("(255,0,0)");
            lista_colori.Add("(255,132,9)");
            lista_colori.Add("(255,255,0)");
            lista_colori.Add("(51,153,51)");
            lista_colori.Add("(51,204,102)");
            lista_colori.Add("(102,255,153)");
            lista_colori.Add("(153,255,255)");
            lista_colori.Add("(51,153,255)");
            lista_colori.Add("(51,51,255)");
            lista_colori.Add("(0,0,153)");
            // Both bounds are strict, so index 0 is never returned from the list.
            if(index_color>0 && index_color<lista_colori.Count) return lista_colori[index_color];
            
            
            return "(0,0,0)";
        }
		/// <summary>
		/// Returns the table block, rebuilt from scratch under blkTabname. Any block already using
		/// that name is removed first, so calling it again replaces the previous table. If only
		/// connettore1 is given, it is wrapped in a one-item list. Any exception while drawing
		/// shows a message box, and the method then returns whatever blkTab holds at that moment.
		/// </summary>
		public static vdBlock disegna_tabella_connettori(string blkTabname, List<clConnettore> Connettori, clConnettore connettore1,int allineamento,  ref AxVDProLib5.AxVDPro VD, string header, int bordo = 0) {
			
            // Title uses the H1 text height and every row line uses the H2 height, both read from
            // the project settings.
            double   dxt1_sec = frmMain.Progetto.settings.dxf_text_H1_sec;
            double   dxt2_sec = frmMain.Progetto.settings.dxf_text_H2_sec;
			double dxt2=dxt2_sec;
			
			double[] center = new double[3];
			double[] point0 = new double[3];
			double[] point1 = new double[3];
			double[] point2 = new double[3];
			double[] point3 = new double[3];
			
			
			string text="";
			double[] retVal;
			 double[] BBoxArray_tabella;
			 // Horizontal offset of dimension lines from the connector axis; the outer overall
			 // dimensions use 1.5 or 2 times this value.
			 double L2=50;
			 
	    	vdBlock blkTab;
	    	// An empty name falls back to a fixed temporary block name, so the method always works
	    	// on a named block.
	    	if(blkTabname=="")blkTabname="blk_tabella_connettori_temp";
	    
	    	blkTab = VD.ActiveDocument.Blocks.FindName(blkTabname);
			try{
				
				
	    	if(blkTab != null) VD.ActiveDocument.Blocks.RemoveItem(blkTab);
	    	blkTab=VD.ActiveDocument.Blocks.Add(blkTabname,center);
	    	
			if(connettore1 != null && Connettori ==null) {
				Connettori = new List<clConnettore>();
				Connettori.Add(connettore1);
			}
	    	if(Connettori.Count==0) return blkTab;
	    	
			
			// The sum of stampa_tab_conn times esiste is zero when no connector has both flags
			// set. In that case the empty block is returned without a title or border.
			int num=0;
			foreach(clConnettore Connettore in Connettori) {
				if(Connettore != null) num += Connettore.stampa_tab_conn * Connettore.esiste;
			}
			if(num == 0) return(blkTab);
			
            
            	vdBlock blkConnettore=null;
            	vdLine line=null; vdText text2=null; vdCircle circle=null;
            	vdInsert ins=null; vdDimension dim=null; vdRect rect=null;
		   		// Adhesive specification lines, printed under the heading only for tipo 5
		   		// connectors.
		   		List<string> lista = new List<string>();
            	lista.Add("Adesivo come da norme UNI EN 301");
            	lista.Add("(fenolici ed amminoplastici) e");
            	lista.Add("UNI EN 15425 (poliuretanici");
            	lista.Add(" monocomponente) o equivalenti.");
				string blk2Dname="";
	    	foreach(clConnettore Connettore in Connettori) {
	    		if(Connettore != null && Connettore.stampa_tab_conn != 0 && Connettore.esiste != 0) {
	    			text="";
	    			// Each connector is drawn into a fresh "blktemp" block whose origin is the
	    			// connector base, so the coordinates below are relative to that point.
	    			blkConnettore = VD.ActiveDocument.Blocks.FindName("blktemp");
	    			if(blkConnettore != null)VD.ActiveDocument.Blocks.RemoveItem(blkConnettore);
	    			blkConnettore = VD.ActiveDocument.Blocks.Add("blktemp",center);
	     			
	     			double x=0,y=0;
	     			double rotate=0;
					if(Connettore.tipo != 2 || Connettore.tipo!=3) rotate=0;
					// tipo 3 and tipo 4 turn the library view by a quarter turn in opposite
					// directions; every other type stays unrotated.
					if(Connettore.tipo == 3) rotate = PI/2;
					if(Connettore.tipo == 4) rotate = -PI/2;

                    blk2Dname = Connettore.blk2Dname;
                    // tipo 6 switches to the detail block, but only when that block exists in the
                    // document; otherwise blk2Dname is kept.
                    if(Connettore.tipo == 6 && VD.ActiveDocument.Blocks.FindName(Connettore.blk2D_dettaglio)  != null)
                    {
                        blk2Dname = Connettore.blk2D_dettaglio;
                    }
					point3= new double[2];
	    			if(VD.ActiveDocument.Blocks.FindName(blk2Dname) != null) {
		     			
						// Inserted at the origin at scale 1, so lengths in the library block are
						// drawing units.
						ins=blkConnettore.InsertBlock(point3,blk2Dname,1,1,rotate);
                        if (Connettore.tipo == 4)
                        {
       
                                    // Move from the origin to this point is a pure translation. It
                                    // shifts the rotated threaded bar left by L minus twice
                                    // barra_filettata_dL.
                                    ins.Move(center, new double[] { (-Connettore.L - 0*Connettore.barra_filettata_L_ancoraggio +2*Connettore.barra_filettata_dL()), 0.0 });
       
                        }

                        ins.Invalidate();
		     			
		     			BBoxArray_tabella = (double[])blkConnettore.GetBoundingBox();
		     			// Box order is xmin, ymin, xmax, ymax. A view wider than it is tall is
		     			// turned by -90 degrees about the origin, so the connector always stands
		     			// vertically.
		     			if(BBoxArray_tabella[3]-BBoxArray_tabella[1] < BBoxArray_tabella[2]-BBoxArray_tabella[0] )ins.Rotate(point3,-PI/2);
		     			y = BBoxArray_tabella[3];

                        // Two washer flags start from rondella.esiste. For tipo 4,
                        // barra_filettata_dado 2 keeps both flags, 1 keeps only insertRond2, -1
                        // keeps only insertRond1, and any other value clears both.
                        int insertRond1 = Connettore.rondella.esiste;
                        int insertRond2 = Connettore.rondella.esiste;
                        if(Connettore.tipo == 4 && Connettore.barra_filettata_dado != 2 && Connettore.barra_filettata_dado != 1)  insertRond2=0;
                        if(Connettore.tipo == 4 && Connettore.barra_filettata_dado != 2 && Connettore.barra_filettata_dado  != -1)insertRond1=0;
		     			if(insertRond1==1) {
			     			point1[0]= point3[0]-Connettore.rondella.dext*0.5;

			     			point1[1]= point3[1];

                            // For a threaded bar, the lower washer sits below the base by
                            // barra_filettata_dL plus two washer heights plus 0.12 d.
                            if (Connettore.tipo == 4)	point1[1]=point1[1]-Connettore.barra_filettata_dL()-2*Connettore.rondella.H-0.12*Connettore.d;

                            rect = blkConnettore.AddRect(point1,Connettore.rondella.dext,Connettore.rondella.H);
							rect.LayerName=Connettore.layername;
			     			
			     			point1[0]= point1[0]+(Connettore.rondella.dext*0.5)-(Connettore.rondella.dint*0.5);
			     			rect = blkConnettore.AddRect(point1,Connettore.rondella.dint,Connettore.rondella.H);
							rect.LayerName=Connettore.layername;
			     			
		     			}
		     			
                        if(Connettore.tipo == 4 && insertRond1 == 1) {

						    // The lower nut goes 1.5 d below the washer corner. It is scaled by d
						    // in both axes, so the library nut is drawn at unit size.
						    point0 = new double[]{point3[0], point1[1]-1.5*Connettore.d};
					    	if(VD.ActiveDocument.Blocks.FindName(libblk_dado_std_d1_name) != null) {
						     		ins=blkConnettore.InsertBlock(point0,libblk_dado_std_d1_name,Connettore.d,Connettore.d,0);
						     		ins.Invalidate();
						    }
                        }
						if(Connettore.tipo == 0 || Connettore.tipo == 4)	{
                            // The upper nut sits 10 units above the top of the length L, plus one
                            // washer height when a washer exists.
                            point1=new double[]{point3[0],point3[1]+Connettore.L+10+Connettore.rondella.esiste*Connettore.rondella.H};

                            if (Connettore.tipo == 4 && insertRond2 == 0 ) point1[1] = point3[1]+Connettore.L + 0*Connettore.d + 10 + Connettore.rondella.esiste * Connettore.rondella.H;
			     		    
				    		// A failed nut insertion is swallowed, so the row is still drawn
				    		// without the nut.
				    		try {
					     		ins=blkConnettore.InsertBlock(point1,libblk_dado_std_d1_name,Connettore.d,Connettore.d,0);
						    	ins.Invalidate();
				    		}catch {
				    		
							}
						    if(Connettore.rondella.esiste == 1 && insertRond2 == 1) {
								point1[0]= point1[0]-Connettore.rondella.dext*0.5;
								// The upper washer is placed one washer height plus 3 below the
								// nut insertion point, between the nut and the connector.
								point1[1]= point1[1]-Connettore.rondella.H-3;
								rect = blkConnettore.AddRect(point1,Connettore.rondella.dext,Connettore.rondella.H);
								rect.LayerName=Connettore.layername;
				     			
								point1[0]= point1[0]+Connettore.rondella.dext*0.5-(Connettore.rondella.dint*0.5);
								rect = blkConnettore.AddRect(point1,Connettore.rondella.dint,Connettore.rondella.H);
								rect.LayerName=Connettore.layername;
			     			
		     			    }
						
                        }
                        if (VD.ActiveDocument.Blocks.FindName(Connettore.blk2Dname_top) !=null && Connettore.tipo == 0)
                        {
		     			    point1 = new double[] { point3[0], point3[1]-10 };
					        // The top view is first inserted at the origin to measure its own
					        // bounding box, then moved so that its upper edge lands 10 units below
					        // the base. For example, a box top at 12 gives a target y of -22.
					        ins = blkConnettore.InsertBlock(center, Connettore.blk2Dname_top, 1, 1, 0);
		     		        retVal = (double[])blkConnettore.Last.GetBoundingBox();
                            point1[1] = point1[1] - retVal[3];
                            ins.Move(center, point1);
                            ins.Invalidate();
				    		
        		        }



                        if (Connettore.tipo == 4)
                        {

                            // With an anchoring length, the upper dimension point is that length
                            // minus barra_filettata_dL. Without one, the point is at the base
                            // line.
                            if (Connettore.barra_filettata_L_ancoraggio > 0) {
                                x = Connettore.barra_filettata_L_ancoraggio;
                                y = x- Connettore.barra_filettata_dL() ;
                            }
                            else
                            {
                                x = Connettore.barra_filettata_dL();
                                y = 0;
                            }
                            point0 = new double[] { point3[0], point3[1]-Connettore.barra_filettata_dL() };
                            point1 = new double[] { point0[0], point3[1]+  y};
                            point2 = new double[] { point0[0] + L2, point0[1] };
                            // AddDimAligned takes the two measured points and then a point that
                            // sets where the dimension line lies, here L2 to the right.
                            dim = blkConnettore.AddDimAligned(point1, point0, point2);
                            dim.LayerName = Layer_quote;
                            dim.StyleName = DimStyle2.StyleName;

                            point0 = new double[] { point3[0], point3[1]+ Connettore.L - 2*Connettore.barra_filettata_dL() };
                            dim = blkConnettore.AddDimAligned(point1, point0, point2);
                            dim.LayerName = Layer_quote;
                            dim.StyleName = DimStyle2.StyleName;

                            point1 = new double[] { point3[0], point3[1] + Connettore.L - Connettore.barra_filettata_dL() };
           
                            dim = blkConnettore.AddDimAligned(point1, point0, point2);
                            dim.LayerName = Layer_quote;
                            dim.StyleName = DimStyle2.StyleName;
                            point0 = new double[] { point3[0], point3[1] - Connettore.barra_filettata_dL() };
                            point1 = new double[] { point0[0], point3[1]+Connettore.L - Connettore.barra_filettata_dL()};
                            // The overall bar length dimension uses 1.5 times L2, so it stands
                            // outside the three partial dimensions drawn just above.
                            point2= new double[] { point0[0] + 1.5*L2, point0[1] };
                            dim = blkConnettore.AddDimAligned(point1, point0, point2);
                            dim.LayerName = Layer_quote;
                            dim.StyleName = DimStyle2.StyleName;
                        }

                        else
                        {
		     			    point0= new double[]{point3[0],point3[1]+Connettore.L};
						    point2= new double[]{point0[0]+L2,point0[1]};

		     			    // Screws with gambo 1 and a positive threaded length also get a
		     			    // threaded-part dimension. The overall length dimension is then pushed
		     			    // out to 2 times L2, so the two do not overlap.
		     			    if(Connettore.tipo == 2 && Connettore.vite_gambo==1 && Connettore.vite_L_filettata > 0 ) {
		     				    point1= new double[]{point3[0],point3[1]+Connettore.L-Connettore.vite_L_filettata};
						        point0= new double[]{point3[0],point3[1]+Connettore.L};
						        point2= new double[]{point0[0]+L2,point0[1]};
		     				    dim=blkConnettore.AddDimAligned(point1,point0,point2);
						        dim.LayerName=Layer_quote;
						        dim.StyleName=DimStyle2.StyleName;
						        point2= new double[]{point0[0]+2*L2,point0[1]};
                            }
                        
						    dim=blkConnettore.AddDimAligned(point3,point0,point2);
						    dim.LayerName=Layer_quote;
						    dim.StyleName=DimStyle2.StyleName;
                        }
                    }
                    else
                    {
						// Without a library view, the connector is sketched as a d by L rectangle
						// with a centre line running 5 units past each end.
						rect = blkConnettore.AddRect(point3,Connettore.d,Connettore.L);
						rect.LayerName=Connettore.layername;
						point0 = new double[]{point3[0]+Connettore.d/2,point3[1]-5.0};
						point2 = new double[]{point3[0]+Connettore.d/2,point3[1]+Connettore.L + 5.0};
						line = blkConnettore.AddLine(point0,point2);
						line.LayerName=Connettore.layername;
						line.PenStyle = VdConstPen.VdPenCENTER_2;
						line.LineTypeScale = 0.5 * linescale;
						y=Connettore.L;
						
						point1= new double[]{point3[0],point3[1]+y+10};
				    	// The head uses blk2Dname_top if present. Otherwise a circle of diameter d
				    	// is drawn 10 units above the top, moved right by d/2 onto the axis.
				    	if(VD.ActiveDocument.Blocks.FindName(Connettore.blk2Dname_top) !=null) {

				     		ins=blkConnettore.InsertBlock(point1,Connettore.blk2Dname_top,1,1,0);
                            ins.Invalidate();
			     		}else{
					    	point1[0] = point1[0] +(Connettore.d/2.0);
					    	
                            circle = blkConnettore.AddCircle(point1,Connettore.d/2);					
                            circle.LayerName = Connettore.layername;


                        }

                    
						point0 = new double[]{point3[0],point3[1]+Connettore.L};
						point2 = new double[]{point0[0]+L2,point0[1]};
						dim=blkConnettore.AddDimAligned(point3,point0,point2);
						dim.LayerName=Layer_quote;
						dim.StyleName=DimStyle2.StyleName;
                    }
                        text="";
                        // Text starts 10 units right of the drawing and one text height below its
                        // top. Each later line steps down by H, which is 1.5 times the text
                        // height; with dxt2 = 2.5 that step is 3.75.
                        retVal = (double[])blkConnettore.GetBoundingBox();
                        point0 = new double[] { retVal[2] + 10.0, retVal[3] - dxt2 };
						double H = dxt2*1.5;

						text = Connettore.nome+" ("+ Connettore.numero.ToString() + ")";				
						text2  = blkConnettore.AddText(text,point0,dxt2);
						text2.LayerName=Layer_testi;
						point0[1] = point0[1] - H;
                        // descrizione is overwritten on the connector object itself. It becomes
                        // designazione, or, for tipo 2 screws whose type starts with "VG", a
                        // "vite" string built from type, d and L.
                        Connettore.descrizione = Connettore.designazione;
                        text = "";
                        if (Connettore.tipo == 2 && Connettore.vite_tipo.StartsWith("VG")) Connettore.descrizione = "vite "+ Connettore.vite_tipo+" "+ Connettore.d.ToString() + "x" + Connettore.L.ToString();
                        // The description line is printed only when it differs from the name, so
                        // the name never appears twice.
                        if (Connettore.nome != Connettore.descrizione) text = "     "+ Connettore.descrizione;


                        if (text != "") {
						text2  = blkConnettore.AddText(text,point0,dxt2);
						text2.LayerName=Layer_testi;
						point0[1] = point0[1] - H;
                        }


                        if (Connettore.descrizione_espl.Trim()!="") {
							text = "     "+Connettore.descrizione_espl;
							text2  = blkConnettore.AddText(text,point0,dxt2);
						text2.LayerName=Layer_testi;
						point0[1] = point0[1] - H;
						}
						text ="";
                        // tipo 1, 3 and 5 take the class from classi_acciaio, while tipo 0, 2 and
                        // 4 take it from classi_bulloni. tipo 6 matches neither list and keeps the
                        // empty class text.
                        if (Connettore.tipo == 1 || Connettore.tipo == 3 || Connettore.tipo == 5) text = Connettore.classi_acciaio[Connettore.classe];
                        if (Connettore.tipo == 0 || Connettore.tipo == 2 || Connettore.tipo == 4) text = Connettore.classi_bulloni[Connettore.classe];
						text = "     classe acciaio "+ text;
						// Archived screws, tipo 2 with a non-empty vite_archivio_id, skip the
						// steel class line.
						if(Connettore.tipo != 2 || Connettore.vite_archivio_id == "")	{
							text2  = blkConnettore.AddText(text,point0,dxt2);
                            text2.LayerName = Layer_testi;
                            point0[1] = point0[1] - H;

                        }

                        text = "      q.ta :" + Connettore.numero_elementi.ToString() ;
                        text = text+ " "+Connettore.numero_elementi_str;
                        // Later assignments win. A positive numero_elementi_tot replaces
                        // numero_elementi, and an X arrangement replaces both with twice
                        // numero_elementi. For example, 4 screws in X with no extra string print
                        // "q.ta :8 (2 x 4)".
                        if (Connettore.numero_elementi_tot > 0) text = "      q.ta :" + Connettore.numero_elementi_tot.ToString() + " " + Connettore.numero_elementi_str;

                        if (Connettore.vite_disposizione_X ==1) text = "      q.ta :" + (2*Connettore.numero_elementi).ToString() + " " + Connettore.numero_elementi_str;
                        if (Connettore.vite_disposizione_X == 1 && Connettore.numero_elementi_str == "") text = "      q.ta :" + (2*Connettore.numero_elementi).ToString()+ " (2 x "+ Connettore.numero_elementi.ToString() + ")";
                        text2  = blkConnettore.AddText(text,point0,dxt2);
						text2.LayerName=Layer_testi;
						point0[1] = point0[1] - H;
						if(Connettore.tipo == 0 || Connettore.tipo == 4)	{
							text  = "      dado M"+Connettore.d.ToString();
                            // Threaded bars list two nuts; tipo 0 lists a single nut.
                            if (Connettore.tipo == 4) text = text = "      n. 2 dadi M" + Connettore.d.ToString();
                            text2  = blkConnettore.AddText(text,point0,dxt2);
						    text2.LayerName=Layer_testi;
						    point0[1] = point0[1] - H;
                        }
                        if(Connettore.rondella.esiste == 1) {
							text  = "      rondella "+Connettore.rondella.dint.ToString()+ " x "+Connettore.rondella.dext.ToString()+ " x "+Connettore.rondella.H.ToString();
							text2  = blkConnettore.AddText(text,point0,dxt2);
						    text2.LayerName=Layer_testi;
						    point0[1] = point0[1] - H;
							
						}
		     			if(Connettore.tipo == 1 || Connettore.tipo == 2) {
				     		if(Connettore.preforatura == 1) {
								text  = "      eseguire preforatura";
								text2  = blkConnettore.AddText(text,point0,dxt2);
						        text2.LayerName=Layer_testi;
						        point0[1] = point0[1] - H;
							}
						}
		     			
		     			// The note appears only for tipo 2 screws whose minimum a3 distance is
		     			// under 10 d. Because && binds tighter than ||, an axially loaded screw
		     			// qualifies whatever its arrangement.
		     			if(Connettore.tipo == 2 && Connettore.dist_get_a3_min() < 10*Connettore.d) {
		     				if(Connettore.vite_disposizione_X == 1 && (Connettore.vite_gambo == 2 || Connettore.vite_gambo == 0) || Connettore.vite_caricata_assialmente==1){
		     					// The ratio is rounded to a whole number by the "0" format. For
		     					// example, a3 = 70 with d = 8 gives 8.75, printed as "9d".
		     					double n = Connettore.dist_get_a3_min() / Connettore.d;
				     			
					     		// An extra step down is taken before the note, leaving a blank
					     		// line above it.
					     		text = "      NOTA: usare vite garantita per distanza minime a1,CG="+n.ToString("0")+"d";
					     		point0[1] = point0[1] - H;
						     	text2  = blkConnettore.AddText(text,point0,dxt2);
						    	text2.LayerName=Layer_testi;
						    	point0[1] = point0[1] - H;
						    
		     				}
		     			}
		     			
		     			if(Connettore.tipo == 5) {
		     				text = "CARATTERISTICHE ADESIVO";
				     		point0[1] = point0[1] - H;
						     	text2  = blkConnettore.AddText(text,point0,dxt2);
						    	text2.LayerName=Layer_testi;
						    	point0[1] = point0[1] - H;

				    		foreach(string string1 in lista) {
				     			text2  = blkConnettore.AddText(string1,point0,dxt2);
						    	text2.LayerName=Layer_testi;
						    	point0[1] = point0[1] - H;
				    		}
		     			}
		     			
                        if (Connettore.note_2D != "")
                        {
                            text = "NOTE: ";
                            point0[1] = point0[1] - H;
                            text2 = blkConnettore.AddText(text, point0, dxt2);
                            text2.LayerName = Layer_testi;
                            point0[1] = point0[1] - H;

                            // Each line of note_2D, split at '\n', becomes its own text entity,
                            // stepping down by H.
                            string[] righe = Connettore.note_2D.Split('\n');
                            for (int i = 0; i < righe.Length; i++ )
                            {
                                text2 = blkConnettore.AddText(righe[i], point0, dxt2);
                                text2.LayerName = Layer_testi;
                                point0[1] = point0[1] - H;

                            }
                        }

                        //aggiorna le box
	     			retVal= (double[])blkTab.GetBoundingBox();
	     			// The new row's top is placed 2 times dxt2 below the current bottom of the
	     			// table, so rows stack downward in list order.
	     			double[] retVal2= (double[])blkConnettore.GetBoundingBox();
						point0 = new double[]{0,retVal[1]-retVal2[3]-2.0*dxt2};
						ins  = blkTab.InsertBlock(point0,blkConnettore.Name,1,1,0);
						ins.Invalidate();
						// Exploding copies the row's entities into the table block. The temporary
						// block can then be erased and rebuilt for the next connector.
						ins.Explode(false);
						blkConnettore.Erase();
						
                }
            }
                
				double delta=20;
	    		//disegno il testo
				
				retVal= (double[])blkTab.GetBoundingBox();
				delta=20;
				// The title is placed 20 units left-inset and 20 units above the top of all rows,
				// using the header when one is given.
				point1 = new double[]{retVal[0]+delta,retVal[3]+delta};				
				
				text = "Tabella connettori";
				if(header != "") text = header;
				text2 = blkTab.AddText(text,point1,dxt1_sec);
				text2.LayerName=Layer_testi;
				
				if(bordo==1) {
				
					// The bounding box is read again after the title is added, so the border, with
					// a 20-unit margin, also encloses the title.
					retVal= (double[])blkTab.GetBoundingBox();
					delta=20;
					point1 = new double[]{retVal[0]-delta,retVal[1]-delta};
					point2= new double[]{retVal[2]+delta,retVal[3]+delta};
					rect = blkTab.AddRect(point1,point2[0]-point1[0],point2[1]-point1[1]);
					rect.LayerName=Layer_linee_costruzione;
				
				}
				
				return (blkTab);
				
				
			}catch(Exception E) {
				MessageBox.Show("Impossibile disegnare la tabella connettori:"+"\n"+E.Message,"tabella connettori",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
				

	    	// Reached only after an exception, because every normal path returns earlier inside
	    	// the try.
	    	return (blkTab);
	    }
		
	   
		
	}
}
