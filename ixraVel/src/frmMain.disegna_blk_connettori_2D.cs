/*
 * Builds named 2D CAD blocks for fasteners in a VDPro drawing document: a side-view block and a
 * top-view block for each connector, plus a detail block for some. Each block builder first looks
 * up the connector's block names in the document, then either returns or erases and re-adds the
 * blocks. It fills them with polylines, lines, circles and scaled inserts of library blocks, all
 * sized from the connector's diameter, length and related fields. The block builders call
 * layer_imposta with the connector's layer before drawing and reset it to "0" when they run to the
 * end. The screw-sheet method wraps a catalogue screw in a temporary connector, reuses the screw
 * builder, then inserts the result into the document's entities with dimensions and a text label.
 */
using System;
using System.Linq;
using System.Windows.Forms; 											// per MessageBox
using VDProLib5;


namespace ixraVel
{ public partial class frmMain : System.Windows.Forms.Form
{
	/// <summary>
	/// Draws the side and top blocks of a bolt-like connector, going ahead only for type name
	/// "bullone" or type index 4.
	/// </summary>
	private void disegna_blk_ancoraggio_2D(ref clConnettore bullone, bool asse, ref AxVDProLib5.AxVDPro VD)
	{	string tipo=bullone.tipi[bullone.tipo];
		if((tipo!="bullone") && (bullone.tipo!=4)) { return; } // reggisaldatura è come un bullone
		
		string nomeblocco=bullone.blk2Dname;
		string nomeblocco_top=bullone.blk2Dname_top;

		VDProLib5.vdBlock BL=VD.ActiveDocument.Blocks.FindName(nomeblocco);
		VDProLib5.vdBlock BL_top = VD.ActiveDocument.Blocks.FindName(nomeblocco_top);
		// It returns only when both blocks are present. If just one exists, the code goes on and
		// calls Blocks.Add for both names.
		if((BL!=null) && (BL_top!=null)) { return; }

		// The chamfer is a fraction of the diameter, with risega_x = risega_y = 0.12·d. For
		// example, d = 20 gives a 2.4 × 2.4 chamfer at the far end.
		double risega=0.12;
		double risega_x=0;
		double risega_y=0;

			double scala_testa=0.75;

		VDProLib5.vdInsert ISR;
		VDProLib5.vdLine LND;
		VDProLib5.vdPolyline PLL;

			double[] P1 = new double[3];
			double[] P2 = new double[3];

			layer_imposta(bullone.layername);
			BL = VD.ActiveDocument.Blocks.Add(nomeblocco, P0);

			layer_imposta(bullone.layername);

			// The polyline starts from a zero vertex array and traces (0,d/2) → (L,d/2) → (L+rx,
			// d/2−ry) → (L+rx, −(d/2−ry)) → (L,−d/2) → (0,−d/2), then closes. P1 is reused for
			// every vertex, and each step edits only the coordinates that change.
			PLL=BL.AddPolyLine(new double[1,3]); 
			P1[0]=0;
			P1[1]=bullone.d/2;
			PLL.AppendVertex(P1);
			P1[0]=bullone.L;
			P1[1]=bullone.d/2;
			PLL.AppendVertex(P1);
			risega_x=bullone.d*risega;
			risega_y=risega_x;
			P1[0]=bullone.L+risega_x;
			P1[1]=bullone.d/2-risega_y;
			PLL.AppendVertex(P1);
			// Mirrors the chamfer point across the axis. The next two assignments then step back
			// to (L, −d/2).
			P1[1]=-P1[1];
			PLL.AppendVertex(P1);
			P1[1]=P1[1]-risega_y;
			P1[0]=P1[0]-risega_x;
			PLL.AppendVertex(P1);


			P1[0]=0;
			P1[1]=-bullone.d/2;
			PLL.AppendVertex(P1);
			PLL.Flag=VdConstPlineFlag.PlFlagCLOSE;

			// Draws a cross line at Lnetta over the full diameter. The two lines after it run from
			// Lnetta to the chamfer tip at ±(d/2 − ry).
			P1[0]=bullone.Lnetta;
			P1[1]= bullone.d/2;
			P2[0]=bullone.Lnetta;
			P2[1]=-bullone.d/2;
			LND=BL.AddLine(P1,P2);

			P1[0]=bullone.Lnetta;
			P1[1]= bullone.d/2-risega_y;
			P2[0]=bullone.L+risega_x;
			P2[1]= bullone.d/2-risega_y;
			LND=BL.AddLine(P1,P2);

			P1[0]=bullone.Lnetta;
			P1[1]= -bullone.d/2+risega_y;
			P2[0]=bullone.L+risega_x;
			P2[1]=-bullone.d/2+risega_y;
			LND=BL.AddLine(P1,P2);

			P1[0]=bullone.L;
			P1[1]= bullone.d/2;
			P2[0]=bullone.L;
			P2[1]= -bullone.d/2;
			LND=BL.AddLine(P1,P2);


		// The head is a library block scaled by d on both axes and rotated 90°.
		ISR = BL.InsertBlock(P0,"libblk_testa_bullone_std_d1",bullone.d,bullone.d,PI/2); 
		ISR.Invalidate();
        ISR.LayerName = bullone.layername;

			if(asse) 
			{ double[] BB=(double[])BL.GetBoundingBox();
				P1 = new double[3] { BB[0] + 10, 0, 0 };
				P2 = new double[3] { BB[2] + 10, 0, 0 };
				LND = BL.AddLine(P1, P2);
				LND.PenStyle = VDProLib5.VdConstPen.vdPenUserPattern;
				LND.LineTypeScale = linescale;
			}


		// disegna il testa
		double r = bullone.d * scala_testa;
		// The top block gets a circle of radius 0.75·d, a hexagon around it and, only when
		// rondella.esiste equals 1, a washer circle of radius dext/2.
		BL_top = VD.ActiveDocument.Blocks.Add(bullone.blk2Dname_top, P0);
		VDProLib5.vdCircle CC = BL_top.AddCircle(P0, r);

		// esagono
		double alfa = 0;
		// A vertex radius of r / cos 30° gives the hexagon a flat-to-flat distance of 2r, so it
		// circumscribes the head circle. With d = 20, r = 15 and the vertices lie at about 17.32.
		risega_x = r / Math.Cos(30 * PI / 180);
		// The six vertices sit at 0°, 60°, …, 300°. The first two seed the polyline, the other
		// four are appended, and the flag closes it.
		P1 = clFunctionsGen.geomPolar(P0, alfa, risega_x);
		alfa += PI / 3;
		P2 = clFunctionsGen.geomPolar(P0, alfa, risega_x);
		PLL = BL_top.AddPolyLine(new double[2, 3] { { P1[0], P1[1], P1[2] }, { P2[0], P2[1], P2[2] } });
		alfa += PI / 3;
		P2 = clFunctionsGen.geomPolar(P0, alfa, risega_x);
		PLL.AppendVertex(P2);
		alfa += PI / 3;
		P2 = clFunctionsGen.geomPolar(P0, alfa, risega_x);
		PLL.AppendVertex(P2);
		alfa += PI / 3;
		P2 = clFunctionsGen.geomPolar(P0, alfa, risega_x);
		PLL.AppendVertex(P2);
		alfa += PI / 3;
		P2 = clFunctionsGen.geomPolar(P0, alfa, risega_x);
		PLL.AppendVertex(P2);
		PLL.Flag=VdConstPlineFlag.PlFlagCLOSE;

		// rondella
        if (bullone.rondella.esiste==1)
		{ BL_top.AddCircle(P0,bullone.rondella.dext/2);
		}

		layer_imposta("0");
	}

	// disegna block ViteWT quotato nel piano
	private void disegna_viteWT_2D_scheda(ref clViteWT vite, string tipo, bool dimensione_unitaria, bool asse, ref AxVDProLib5.AxVDPro VD)
	{
		// The combination tipo 2 and vite_gambo 2 is what sends disegna_blk_vite_2D into its WT
		// branch.
		clConnettore conn=new clConnettore();
		conn.tipo=2;
		conn.vite_gambo=2;
		conn.viteWT_id=vite.id;
		conn.vite_X_angolo=vite.viti_semialfa_X;
		conn.viteWT=vite;
		disegna_blk_vite_2D(ref conn,"",dimensione_unitaria,asse,ref VD);
		// If no block exists under the connector's name, the sheet gets no entities at all.
		VDProLib5.vdBlock VB=(vdBlock)(VD.ActiveDocument.Blocks.FindName(conn.blk2Dname));
		if(VB==null) { return; }

		// controlla se serve upside down
		double [] BB=(double[])(VB.GetBoundingBox());
		// roll is 0 on both sides of the test, so the insert is not rotated.
		double roll=0;
		if(BB[3]<vite.L)
		{ roll=0;  }

		// Uses this.P0 because the local P0 declared below shadows the field.
		VDProLib5.vdInsert VI=(vdInsert)(VD.ActiveDocument.Entities.InsertBlock(this.P0,VB.Name,1,1,roll));
		VI.Invalidate();

		// quote
		double offset=20;
		// This local origin starts the dimension chain. The dimension line stays at P2 = (20, 0)
		// for the first four dimensions.
		double [] P0=new double[2];

		double[] P1 = new double[2] {P0[0],(P0[1]+vite.testa_L)};
		double[] P2 = new double[2] { (P0[0] + offset), P0[1] };
		VDProLib5.vdDimension DIM=(vdDimension)(VD.ActiveDocument.Entities.AddDimAligned(P0,P1,P2));
		DIM.StyleName=DimStyle.StyleName;
		DIM.LayerName=Layer_quote;

		// These style values are set after the first dimension is already created.
		DimStyle.TextHeight=6;
		DimStyle.DecimalPrecision=1;

		// quota gambo liscio
		P0[1]=P1[1]+vite.sserr;
		DIM = (vdDimension)(VD.ActiveDocument.Entities.AddDimAligned(P0, P1, P2));
		DIM.StyleName = DimStyle.StyleName;
		DIM.LayerName = Layer_quote;

		P1[1]=P0[1]+vite.Lc();
		DIM = (vdDimension)(VD.ActiveDocument.Entities.AddDimAligned(P0, P1, P2));
		DIM.StyleName = DimStyle.StyleName;
		DIM.LayerName = Layer_quote;

		P0[1]=P1[1]+vite.sg;
		DIM = (vdDimension)(VD.ActiveDocument.Entities.AddDimAligned(P0, P1, P2));
		DIM.StyleName = DimStyle.StyleName;
		DIM.LayerName = Layer_quote;

		// quota lunghezza totale
		P0=new double[2];P1=new double[2] {0,vite.L};
		// The overall length 0→L gets its dimension line at x = 2·offset = 40 so it clears the
		// chain.
		P2=new double[2] {P0[0]+2*offset,P0[1]};
		DIM = (vdDimension)(VD.ActiveDocument.Entities.AddDimAligned(P0, P1, P2));
		DIM.StyleName = DimStyle.StyleName;
		DIM.LayerName = Layer_quote;

		P0=new double[2] {-vite.d/2,vite.L};P1=new double[2] {vite.d/2,vite.L};
		P2=new double[2] {P0[0],(P0[1]+offset)};
		DIM = (vdDimension)(VD.ActiveDocument.Entities.AddDimAligned(P0, P1, P2));
		DIM.StyleName = DimStyle.StyleName;
		DIM.LayerName = Layer_quote;

		// testo delle caratteristiche
		string txt=vite.descrizione;
		// Places the description at (60, 0) with height 10, rotated 90° about its insertion point.
		P0=new double[2] { 3 * offset, 0};
		VDProLib5.vdText TXT1=(vdText)(VD.ActiveDocument.Entities.AddText(txt,P0,10));
		TXT1.LayerName=Layer_testi;
		TXT1.Rotate(P0,PI/2);

	}

	/// <summary>
	/// Rebuilds the side and top blocks on every call, taking the first available of: the WT
	/// catalogue block, the connector's library block, or a generic drawing. The first two return
	/// early, so the top block stays empty on those paths.
	/// </summary>
	private void disegna_blk_vite_2D(ref clConnettore vite, string tipo, bool dimensione_unitaria, bool asse, ref AxVDProLib5.AxVDPro VD)
	{
		// vengono tutti ridisegnati
		string nb=vite.blk2Dname;
		string nb_top=vite.blk2Dname_top;
		VDProLib5.vdBlock BL=VD.ActiveDocument.Blocks.FindName(nb);
		if(BL!=null) { BL.Erase(); BL=VD.ActiveDocument.Blocks.Add(vite.blk2Dname, P0); }
		VDProLib5.vdBlock BL_top=VD.ActiveDocument.Blocks.FindName(nb_top);
		if(BL_top!=null) { BL_top.Erase(); BL_top=VD.ActiveDocument.Blocks.Add(vite.blk2Dname_top, P0); }

		VDProLib5.vdInsert VI;
		VDProLib5.vdLine LND;
		VDProLib5.vdPolyline PLL;
		VDProLib5.vdBlock BL_lib;

		// fattori di scala
		double sf_x=1,sf_y=1;
		double d_netto=vite.d, L_netta=vite.d;
		double alfa=0;

		double[] P1 = new double[3], P2 = new double[3];


		layer_imposta(vite.layername);
		// Clearing libblk2D for the placeholder name, or when there is no archive id, forces the
		// generic drawing.
		if((vite.libblk2D=="libblk_vite_00")||(vite.vite_archivio_id=="")) { vite.libblk2D=""; }

		BL=VD.ActiveDocument.Blocks.Add(nb, P0);
		BL_top=VD.ActiveDocument.Blocks.Add(nb_top, P0);

		layer_imposta(vite.layername);

			double testa_d,testa_L,sg,sserr;
			double deltaL;
			if((vite.vite_gambo==2)&&(vite.tipo==2) )
			{ 
				testa_d=vite.d; testa_L=vite.d;
				sg=vite.L/3;
				sserr=vite.L/3;
				double Lc_wt=vite.L/3;
				if(vite.viteWT!=null)
				{ testa_d=vite.viteWT.testa_d; 
				  testa_L=vite.viteWT.testa_L;
				  sg=vite.viteWT.sg;
				  sserr=vite.viteWT.sserr; 
				  Lc_wt=vite.viteWT.Lc();
				  deltaL=Lc_wt;
					string tmp;
					tmp = vite.viteWT.bll2D_name;
					
					// se c'è il viteWT corrispondente alla vite, usa quello
					BL_lib = VD1.ActiveDocument.Blocks.FindName(tmp);
					// The WT block is inserted at scale 1 and rotation 0, followed by the method
					// returning, only when viteWT is set and its bll2D_name exists in VD1's
					// document. Otherwise control falls through.
					if(BL_lib!=null)
					{ VI=(vdInsert)(BL.InsertBlock(P0,tmp,1,1,alfa));
						VI.Invalidate();
						VI.LayerName=vite.layername;

						if(asse==true) 
						{ double[] BB;
							BB=(double[])(BL.GetBoundingBox());
							// Draws a vertical axis along x = 0, extending 10 units past the
							// block's y bounds.
							P1=new double[3] {0,BB[1]-10,0};
							P2=new double[3] {0,BB[3]+10,0};
							LND=BL.AddLine(P1,P2);
							LND.PenStyle=VdConstPen.vdPenUserPattern;
							LND.LineTypeScale=linescale;
							BB=(double[])(BL_lib.GetBoundingBox());
						}

						return;
					}
				}
			}

		// se c'è il blocco corrispondente alla vite, usa quello
		BL_lib = null;
		if (vite.libblk2D != "")
		{ BL_lib = VD1.ActiveDocument.Blocks.FindName(vite.libblk2D); }
		// A scale factor of 0 falls back to the screw's actual d or L. For example, scala_d 0 with
		// d = 8 gives sf_x = 8.
		if(BL_lib!=null)
			{	sf_x=vite.libblk2D_scala_d; 
				sf_y=vite.libblk2D_scala_L;
				if(sf_x==0) { sf_x=vite.d; }
				if(sf_y==0) { sf_y=vite.L; }

				// Blocks whose names contain VGZ or VGS are inserted with alfa = π.
				if((BL_lib.Name.Contains("VGZ")) || (BL_lib.Name.Contains("VGS")))
				{ alfa=PI; } // le VG vanno specchiate

				// aggiunge il corpo della vite
				VI=(vdInsert)(BL.InsertBlock(P0,BL_lib.Name,sf_x,sf_y,alfa));
				VI.Invalidate();
				VI.LayerName=vite.layername;


				if(asse) 
				{  double[] BB=(double[])(BL.GetBoundingBox());
					P1 = new double[3] { 0, BB[1] - 10, 0};
					P2 = new double[3] { 0, BB[3] + 10, 0};
					LND = BL.AddLine(P1, P2);
					LND.PenStyle = VdConstPen.vdPenUserPattern;
					LND.LineTypeScale = linescale;

					BB=(double[])(BL_lib.GetBoundingBox());
				}
				return;
			}

		// se NON è stato scaricato il dat usa disegni generici
		double Lc=0; double Lf=vite.vite_L_filettata;


		// Splits L into smooth length Lc and thread Lf. vite_gambo 0 takes the given smooth
		// length, or all thread when it is 0, and 1 takes Lf from vite_L_filettata. Any other
		// value leaves Lc = 0. For example, gambo 1, L 100 and filettata 60 give Lc 40 and Lf 60.
		if((vite.vite_gambo==0)&&(vite.vite_L_gambo_liscio>0)) { Lc=vite.vite_L_gambo_liscio; Lf=vite.L-Lc; }
		if((vite.vite_gambo==0)&&(vite.vite_L_gambo_liscio==0)) { Lf=vite.L; }
		if(vite.vite_gambo==1) { Lc=vite.L-vite.vite_L_filettata; Lf=vite.vite_L_filettata; }

		// pioli
		if(Lc>0)
		{ P1=new double[2] {-vite.d/2,0}; 
			// The smooth shank is a d-wide rectangle from y = 0 to Lc.
			BL.AddRect(P1, vite.d, Lc);
		} 
		// A negative dh is a multiple of d, so dh = −2 with d = 8 gives a head width of 16. A zero
		// head height falls back to d, and the head rectangle lies below y = 0.
		testa_d=vite.dh; if(vite.dh<0) { testa_d=-vite.dh*vite.d;  }
		testa_L=vite.vite_h_testa; if(vite.vite_h_testa==0) { testa_L=vite.d;  }
		P1 = new double[2] { -testa_d / 2, 0 - testa_L };
		BL.AddRect(P1, testa_d, testa_L);
		vdBlock BL2=VD.ActiveDocument.Blocks.FindName("LIBBLK_VITE_FILETTO");
		if((BL2!=null)&&(Lf>0))
		{
			double[] BB;
			BB=(double[])(BL2.GetBoundingBox());
			// Scales the thread block to d wide and Lf tall. A zero extent would give an infinite
			// factor, so that axis is reset to 1.
			sf_x=(BB[2]-BB[0]);
			sf_y=(BB[3]-BB[1]);
			sf_x=vite.d/sf_x;
			sf_y=(Lf/sf_y);
			if((BB[2]-BB[0])==0)
			{ sf_x=1; }
			if((BB[3]-BB[1])==0)
			{ sf_y=1; }
			// The insertion y is Lc offset by the block's unscaled minimum y.
			P1=new double[2] {0,Lc-BB[1]};

			VI=(vdInsert)(BL.InsertBlock(P1,BL2.Name,sf_x,sf_y,alfa));
			VI.Invalidate();
			VI.LayerName=vite.layername;
		}
		else
		{ P2=new double[2] {-vite.d/2,Lc};
			// Without a thread block, draws a tip outline from Lc: straight sides of length Lf - d
			// (never below 0), then a point of height d.
			PLL=BL.AddPolyLine(P2);P1[1]=P2[1]+Math.Max(0,Lf-vite.d);P1[0]=P2[0];
			PLL.AppendVertex(P1);P1[1]=P1[1]+vite.d;P1[0]=0;
			PLL.AppendVertex(P1);P1[1]=P1[1]-vite.d;P1[0]=vite.d/2;
			PLL.AppendVertex(P1); P1[1]=P2[1];P1[0]=vite.d/2;
			PLL.AppendVertex(P1);
			PLL.AppendVertex(P2);


			// fili
			PLL=null;
			// The thread strokes are 45° lines from (x, y) to (x + d, y + d). They start one d
			// above Lc and step by d until y exceeds L − 2d. For example, L 100, d 10 and Lc 40
			// give strokes at 50, 60, 70 and 80.
			double Theta=PI/4;
			sf_x=vite.d/2;

			P1=new double[2] {P2[0],P2[1]};
			for(;;)
			{
				// fili
				P1[1]=P1[1]+vite.d; if(P1[1]>(vite.L-2*vite.d)) { break; }
				LND=BL.AddLine(P1,new double[2] {P1[0]+vite.d,P1[1]+vite.d});
			}
			if(asse==true) 
			{ double[] BB;
				BB=(double[])(BL.GetBoundingBox());
				P1=new double[3] {0,BB[1]-10,0};
				P2=new double[3] {0,BB[3]+10,0};
				LND=BL.AddLine(P1,P2);
				LND.PenStyle=VdConstPen.vdPenUserPattern;
				LND.LineTypeScale=linescale;
			}

		}

		// disegno testa
    
		sf_x=1/vite.d;
		// The top view is drawn in units of the diameter, using the 1/d computed above. A d ≤ 0
		// returns before any top geometry is added.
		if(vite.d<=0) { return; }


		// With d = 8 and testa_d = 16, the head circle has radius 1, the shank circle 0.5, and the
		// crosshair spans −1.5 to 1.5.
		VDProLib5.vdCircle CC=BL_top.AddCircle(P0,0.5*testa_d*sf_x);
		CC.LayerName=vite.layername;

		// decorazioni senza colore
		CC=BL_top.AddCircle(P0,sf_x*vite.d/2);
		CC.LayerName=vite.layername;
		P1=new double[2] {-1.5*sf_x*testa_d/2,0};
		P2=new double[2] {1.5*sf_x*testa_d/2,0};
		LND=BL_top.AddLine(P1,P2);
		LND.LayerName=vite.layername;
		LND.PenStyle=VdConstPen.vdPenUserPattern;
		P1=new double[2] {0,-1.5*sf_x*testa_d/2};
		P2=new double[2] {0,1.5*sf_x*testa_d/2};
		LND=BL_top.AddLine(P1,P2);
		LND.LayerName=vite.layername;
		LND.PenStyle=VdConstPen.vdPenUserPattern;


		layer_imposta("0");

	}
	
	
	/// <summary>
	/// Erases and re-adds three blocks: the side view, a detail with ring grooves, and the top
	/// view.
	/// </summary>
	private void disegna_blk_chiodo_Anker_2D(ref clConnettore vite, string tipo, bool dimensione_unitaria, bool asse, ref AxVDProLib5.AxVDPro VD)
	{	// vengono tutti ridisegnati
		string nb=vite.blk2Dname;
		string nb_disegno=vite.blk2D_dettaglio;
		string nb_top=vite.blk2Dname_top;
		
		VDProLib5.vdBlock BL=VD.ActiveDocument.Blocks.FindName(nb);
		if(BL!=null) { BL.Erase(); }
		VDProLib5.vdBlock BL_top=VD.ActiveDocument.Blocks.FindName(nb_top);
		if(BL_top!=null) { BL_top.Erase(); }
		VDProLib5.vdBlock BL_disegno=VD.ActiveDocument.Blocks.FindName(nb_disegno);
		if(BL_disegno!=null) { BL_disegno.Erase(); }

		double risega=0.24;
		
		double scala_testa=1;
		double raggio_gambo=1;
		double d_testa=vite.d;
		double d_punta=vite.d;
		double d_finale=vite.d;
		// The tip length is 10, or 20 from d = 100 upward, and L_testa = L − L_punta.
		double L_punta=10;
		if((d_testa>60) && (d_testa<6)) { L_punta=15; }
		if((d_testa>=100)) { L_punta=20; }
		double L_testa=vite.L-L_punta;
		double dnetto=2*vite.d;
		
		double piolo_altezza=1.4;
		if(vite.d>4) { piolo_altezza=2;}

		// i dati presi dai cataloghi
		double d_bullone=1.1*d_testa;
		// The bolt outline is 1.1·d wide, except that d = 6 uses 6.5.
		if(d_testa==6)
		{ d_bullone=6.5; }

		VDProLib5.vdInsert VI;
		VDProLib5.vdPolyline PLL;

		layer_imposta(vite.layername);
		if((vite.libblk2D=="libblk_vite_00")||(vite.vite_archivio_id=="")) { vite.libblk2D=""; }

		BL=               VD.ActiveDocument.Blocks.Add(nb,P0);
		BL_top=           VD.ActiveDocument.Blocks.Add(nb_top,P0);
		BL_disegno=       VD.ActiveDocument.Blocks.Add(nb_disegno,P0);

		layer_imposta(vite.layername);
		double quota=0;
		// RR1 = 0.24·d is the ring pitch and RR2 = d_bullone·tan60°/2 is the tip height, which
		// makes the tip an equilateral triangle. With d = 6, RR1 = 1.44 and RR2 ≈ 5.63.
		double RR1=d_testa*risega;
		double RR2=d_bullone*Math.Tan(PI/3)/2;
		// The base plate is 2d wide below y = 0, with height 1.4, or 2 when d > 4. A trapezoid
		// above it narrows from d+1 at y = 0 to d at hh = 1.5·height.
		double[] punt=new double[2] {-dnetto/2,-piolo_altezza}; VDProLib5.vdRect R1=BL.AddRect(punt,dnetto, piolo_altezza); R1.LayerName=vite.layername;
			double DD=d_testa+1;
			double hh=1.5*piolo_altezza;
			punt=new double[2] {-DD/2, 0};
			// The first vertex is added twice, once by AddPolyLine and once by AppendVertex.
			PLL=BL.AddPolyLine(punt);
				PLL.AppendVertex(punt);
				punt=new double[2] {-d_testa/2, hh};
				PLL.AppendVertex(punt);
				punt=new double[2] {d_testa/2, hh};
				PLL.AppendVertex(punt);
				punt=new double[2] {DD/2, 0};
				PLL.AppendVertex(punt);
			PLL.LayerName=vite.layername;

			quota=hh;
			// altezza_gambo equals L_punta − hh. After the rectangle, quota holds its top.
			double altezza_gambo=vite.L-L_testa-hh;
			punt=new double[2] {-d_testa/2,quota}; VDProLib5.vdRect R2=BL.AddRect(punt,d_testa,altezza_gambo); R2.LayerName=vite.layername;quota=punt[1]+R2.Height;


		// Copies BL's entities so far into the detail block and explodes the insert. From here BL
		// gets a plain shank rectangle while the detail gets ring grooves.
		VI=BL_disegno.InsertBlock(P0, BL.Name,1,1,0); VI.Invalidate(); VI.Explode(false);
			// P is a chevron from (−d_bullone/2, 0) up to ±d/2 at height RR1 and out to
			// (d_bullone/2, 0).
			double[,] P=new double[4,2];
				P[0,0]=-d_bullone/2; P[1,0]=-d_testa/2;P[1,1]=RR1;
				P[2,0]= d_testa/2; P[2,1]=RR1;P[3,0]=d_bullone/2;

			punt=new double[2] {-d_testa/2,quota}; VDProLib5.vdRect R3=BL.AddRect(punt,d_testa,vite.L-RR2-quota); R3.LayerName=vite.layername;
			// Stacks a chevron every RR1 from quota until quota reaches L − RR2, where the tip
			// begins.
			while(RR1>0)
			{ punt=new double[2] {0,quota};
				PLL=BL_disegno.AddPolyLine(P);
				PLL.LayerName=vite.layername;
				PLL.Move(P0,punt);
				quota+=RR1; 
				if(quota>=(vite.L-RR2)) { break; }
			}
		// The detail tip rises from the last ring height to the apex (0, L). The plain block's tip
		// below starts at L − RR2.
		punt=new double[2] {-d_bullone/2,quota};
		PLL=BL_disegno.AddPolyLine(punt);
		PLL.AppendVertex(punt);
		punt=new double[2] {0,vite.L};
		PLL.AppendVertex(punt);
		punt=new double[2] // bullone
		{ d_bullone/2,quota};
		PLL.AppendVertex(punt);
		punt=new double[2] {-d_bullone/2,quota};
			PLL.AppendVertex(punt);
		PLL.LayerName=vite.layername;

		punt=new double[2] {-d_bullone/2,vite.L-RR2};
		PLL=BL.AddPolyLine(punt);
		PLL.AppendVertex(punt);
		punt=new double[2] {0,vite.L};
		PLL.AppendVertex(punt);

		punt=new double[2] // bullone
		{ d_bullone/2, vite.L-RR2};
		PLL.AppendVertex(punt);
		punt=new double[2] {-d_bullone/2,vite.L-RR2};
        PLL.AppendVertex(punt);
		PLL.LayerName=vite.layername;


		// The top view holds the shank circle d/2 and the bolt circle d_bullone/2.
		raggio_gambo=vite.d/2;
		punt=new double[2] { 0 , 0 };
		VDProLib5.vdCircle VC=BL_top.AddCircle(punt,raggio_gambo);
		VC.LayerName=vite.layername;
		VC=BL_top.AddCircle(punt,d_bullone/2);
		VC.LayerName=vite.layername;


		layer_imposta("0");

	}

    // disegna dettaglio bullone
    private void disegna_blk_bullone_2D_dettaglio(clConnettore bullone, bool asse, bool b_quotato, double Rot, bool b_rondella, bool b_dado, ref AxVDProLib5.AxVDPro VD)
	{	if(bullone.tipi[bullone.tipo]!="bullone")
			{ return; }

		// Builds the bolt detail block once, returning when the block exists. Inside the same
		// block it adds the side profile, a top-view head, labels, an optional axis and
		// dimensions.
		string nomeblocco=bullone.blk2D_dettaglio;
		string nomeblocco_top=bullone.blk2Dname_top;

		VDProLib5.vdBlock BL=VD.ActiveDocument.Blocks.FindName(nomeblocco);
		VDProLib5.vdBlock BL_top=VD.ActiveDocument.Blocks.FindName(nomeblocco_top);
		if(BL!=null) { return; }
		
		double risega=0.12;
		double risega_x=0; 
		double risega_y=0;

		VDProLib5.vdInsert ISR;
		VDProLib5.vdLine LND;
		VDProLib5.vdPolyline PLL;
		VDProLib5.vdDimension Dim;
		VDProLib5.vdText TXT;

		double[] P1 = new double[3];
		double[] P2 = new double[3];


		BL=VD.ActiveDocument.Blocks.Add(nomeblocco,P0);

			layer_imposta(bullone.layername);

			PLL=BL.AddPolyLine(new double[1,3]); 
			P1[0]=0;
			P1[1]=bullone.d/2;
			PLL.AppendVertex(P1);
			P1[0]=bullone.L;
			P1[1]=bullone.d/2;
			PLL.AppendVertex(P1);
			risega_x=bullone.d*risega;
			risega_y=risega_x;
			P1[0]=bullone.L+risega_x;
			P1[1]=bullone.d/2-risega_y;
			PLL.AppendVertex(P1);
			P1[1]=-P1[1];
			PLL.AppendVertex(P1);
			P1[1]=P1[1]-risega_y;
			P1[0]=P1[0]-risega_x;
			PLL.AppendVertex(P1);


			P1[0]=0;
			P1[1]=-bullone.d/2;
			PLL.AppendVertex(P1);
			PLL.Flag=VdConstPlineFlag.PlFlagCLOSE;

			P1[0]=bullone.Lnetta;
			// These inset lines are written as d·(0.5 − 0.12).
			P1[1]= bullone.d*(0.5-risega);
			P2[0]=bullone.L+bullone.d*(0+risega);
			P2[1]= bullone.d*(0.5-risega);
			LND=BL.AddLine(P1,P2);

			P1[0]=bullone.Lnetta;
			P1[1]=-bullone.d*(0.5-risega);
			P2[0]=bullone.L+bullone.d*(0+risega);
			P2[1]=-bullone.d*(0.5-risega);
			LND=BL.AddLine(P1,P2);

			P1[0]=bullone.L;
			P1[1]= bullone.d/2;
			P2[0]=bullone.L;
			P2[1]= -bullone.d/2;
			LND=BL.AddLine(P1,P2);

			P1[0]=bullone.Lnetta;
			P1[1]=bullone.d/2;
			P2[0]=bullone.Lnetta;
			P2[1]=-bullone.d/2;
			LND=BL.AddLine(P1,P2);

		ISR = BL.InsertBlock(P0,"libblk_testa_bullone_std_d1",bullone.d,bullone.d,PI/2); 
		ISR.Invalidate();
        ISR.LayerName = bullone.layername;

		// metà di prima stavolta però è il blocco già pronto
		P1=new double[3];
		// Places the top-view head 2d left of the origin, in the bolt's colour.
		P1[0]=-2*bullone.d;
		ISR = BL.InsertBlock(P1,"libblk_testa_bullone_std_d1_top",bullone.d,bullone.d,PI/2); 
		ISR.Invalidate();
        ISR.LayerName = bullone.layername;
		ISR.PenColor.StringValue=bullone.colorstring;
		string txt="M"+bullone.d;
		// The text height is d/4 rounded with Math.Round's to-even default, so d = 16 gives 4 and
		// d = 10 gives 2. The label starts at (−2.25d, d/4) and is rotated 90° about the head.
		double txtsize=Math.Round(bullone.d/4,0);
		P2[0]=P1[0]-bullone.d/4;
		P2[1]=P1[1]+bullone.d/4; 
		TXT=BL.AddText(txt,P2,txtsize);
		TXT.Rotate(P1,PI/2);
		txt=bullone.classi_bulloni[bullone.classe];
		P2[0]=P2[0];
		// Places the class label at y = −d/4 − txtsize.
		P2[1]=P1[1]-bullone.d/4-txtsize;
		TXT=BL.AddText(txt,P2,txtsize);
		TXT.Rotate(P1,PI/2);



			// The axis runs from −barra_filettata_dL() to half a diameter past L.
			if(asse) 
			{ P1=new double[3] {-bullone.barra_filettata_dL(),0,0};
				P2=new double[3] {bullone.L+0.5*bullone.d,0,0};
				LND=BL.AddLine(P1,P2);
				LND.PenStyle=VdConstPen.vdPenUserPattern;
				LND.LineTypeScale=linescale;
			}

		// Adds the full length 0→L with its line at y = 2d, and the Lnetta→L span with its line at
		// y = −2d.
		if(b_quotato==true)
		{	P1=new double[3]; P2=new double[3] {bullone.L,0,0};
			double[] P3=new double[3] {0,2*bullone.d,0};
			Dim=BL.AddDimAligned(P1,P2,P3);
			Dim.LayerName=Layer_quote;
			Dim.StyleName=DimStyle2.StyleName;

			P1=new double[3] {bullone.Lnetta,-bullone.d/2,0};
			P2=new double[3] {bullone.L,-bullone.d/2,0};
			P3=new double[3] {bullone.L,-2*bullone.d,0};
			Dim=BL.AddDimAligned(P1,P2,P3);
			Dim.LayerName=Layer_quote;
			Dim.StyleName=DimStyle2.StyleName;
		}
		layer_imposta("0");

	}


}
}
