using System;
using System.Windows.Forms;
using System.Collections.Generic;


namespace ixraVel
{
    internal partial class clFunctionsGen
    {
        //001
        public static void		parete_crea_montanti_rompitratta_aperture(clParete_PlatformFrame	parete,
													int							num_apertura_rif,
													int							opt)
		{
			if (parete==null)
			{
				return;
			}

			clTrave trave=null;

            bool bsost=true;
			//chiede le dimensioni dei montanti di rompitratta
			if (opt==0)
			{
                string	stext="CREAZIONE MONTANTI ROMPITRATTA APERTURE\n\n";
				stext+="scegli l'opzione di creazione di montanti rompitratta in corrispondenza dei lati delle aperture:\n\n";
				stext+="- SI : elimina i montanti esistenti e crea quelli in corrispondenza delle aperture\n\n";
                stext += "- NO : crea i nuovi montanti senza eliminare quelli esistenti\n\n";
                

                System.Windows.Forms.DialogResult tmpRes = System.Windows.Forms.MessageBox.Show(stext, "creazione montanti rompitratta",
											MessageBoxButtons.YesNoCancel,MessageBoxIcon.Question);
			

				if (tmpRes==DialogResult.Cancel)
				{
					return;
				}

				if (tmpRes==DialogResult.No)
				{
                    bsost = false;
                }
			}
            //fine if (opt==0)

            int count = 0;
            // The reference stud sizes are taken from the first entry whose numero equals
            // num_apertura_rif. When keeping existing studs, the entries before it are renumbered
            // 1, 2, 3… in list order. Entries after the match are left as they were.
            foreach (clTrave tr in parete.loghouse.Colonne_extra_rompitratta)
            {
                count++;
                if (tr.numero == num_apertura_rif)
                {
                    trave = new clTrave();
                    trave.b = tr.b;
                    trave.h = tr.h;
                    trave.legno.classe = tr.legno.classe;
                    break;
                }
                else if (bsost == false) tr.numero = count;
            }
            
            // If no entry matches num_apertura_rif, nothing is created and the list is untouched,
            // even when SI was chosen.
            if (trave == null) return;

            // The list is cleared only after the reference sizes have been copied into trave.
            // Clearing first would lose the entry they are read from.
            if( bsost )
                parete.loghouse.Colonne_extra_rompitratta.Clear();

			trave.numero=1;
			
			//trova la liste di aperture corrispondenti
			if(parete.Aperture.Count==0)
				return;

			clTrave swap_trave=new clTrave();
		
            for (int jj = 0; jj < parete.Aperture.Count; jj++)
            {
                clApertura ap = parete.Aperture[jj];
  				
				swap_trave=new clTrave();

				// numero is the list count plus one at the moment of adding, so new studs keep
				// numbering on from whatever is already in the list.
				swap_trave.numero=parete.loghouse.Colonne_extra_rompitratta.Count+1;
				swap_trave.b=trave.b;
				swap_trave.h=trave.h;
				swap_trave.tipo=trave.tipo;
				swap_trave.legno.classe=trave.legno.classe;

				// The stud centre sits half a stud width before the opening's left edge. For
				// example, with ap.x=1000 and b=60, dzc is 970.
				swap_trave.dzc=ap.x - trave.b/2;
				
				parete.loghouse.Colonne_extra_rompitratta.Add(swap_trave);

				swap_trave=new clTrave();

				swap_trave.numero=parete.loghouse.Colonne_extra_rompitratta.Count+1;
				swap_trave.b=trave.b;
				swap_trave.h=trave.h;
				swap_trave.tipo=trave.tipo;
				swap_trave.legno.classe=trave.legno.classe;

			    // The stud centre sits half a stud width past the right edge. For example, with
			    // ap.x=1000, ap.b=900 and b=60, dzc is 1930. Each opening therefore adds exactly
			    // two studs.
			    swap_trave.dzc = ap.x + ap.b + trave.b / 2;
				
				parete.loghouse.Colonne_extra_rompitratta.Add(swap_trave);
                
                

			}



			// This is set only when the routine gets past the early returns, which happen on no
			// match or when the wall has no openings.
			parete.loghouse.aperture_rinforzo_montanti_cerchiatura=2;
		}
        
        //001
		public static string parete_calcola_intersezioni_travi(clParete_PlatformFrame  parete, 
				 ref clStruttura_platform_frame struttura ,int opt,
				double min_delta_alfa, bool bsolotravi, bool bwrite_report)
		{
			string res="";	

			if (parete==null)
				return res;

			if (struttura==null)
				return res;			
		
			// Walls tagged "std" or "new" get no calculation, and their earlier
			// intersezioni_travi_data is kept as it was.
			if(parete.tag=="std" || parete.tag=="new") return res;

			// The list is reset before any element is tested, so an earlier result never survives
			// a rerun. It stays empty if no element qualifies.
			parete.intersezioni_travi_data=new List<double[]>();
			//02	
			double[] Pin;
			double[] Pfin;
			double alfaparete;
			double delta_alfa;
			double[] intersection=null;


			double[] alfatop=parete.alfa_top();
			//info sulla parete
			 Pin=new double[]{parete.Pin[0],parete.Pin[1]};
			 Pfin=new double[]{parete.Pfin[0],parete.Pfin[1]};
			
			alfaparete=geomAngle(Pin, Pfin);
			double[] Pfin_asse=Pfin;
			
			// These are the floor-band extensions beyond the wall ends, projected by the top-edge
			// angles. The factor esiste is 0 or 1, so without a band both values are 0 and the
			// ends stay put.
			double xsx=parete.cordolo_solaio.esiste*parete.cordolo_solaio.scostamenti_fili[0]*Math.Cos(alfatop[0]);
			double xdx=parete.cordolo_solaio.esiste*parete.cordolo_solaio.scostamenti_fili[2]*Math.Cos(alfatop[1]);
			// This half-width of the strip tested around the wall axis is the larger of half the
			// wall thickness and half the band width. For example, with s=120 and b=200, delta is
			// 100.
			double delta=Math.Max(parete.s/2, parete.cordolo_solaio.esiste*parete.cordolo_solaio.b/2);

            Pin = new double[] { parete.Pin[0], parete.Pin[1] };
			if(xsx>0)
				Pin=geomPolar(Pin, alfaparete+Math.PI,xsx);
			//0001

            Pfin = new double[] { parete.Pfin[0], parete.Pfin[1] };
			if(xdx>0)
				Pfin=geomPolar(Pfin, alfaparete, xdx);

			// The two wall sides are parallel lines offset by delta on either side of the axis.
			// The element's sides are later intersected against these lines.
			double[] Pin1=geomPolar(Pin,parete.alfa+(Math.PI/2),delta);
			double[] Pin2=geomPolar(Pin,parete.alfa-(Math.PI/2),delta);
			Pfin=new double[]{parete.Pfin[0],parete.Pfin[1]};
			if(xdx>0)
				Pfin=geomPolar(Pfin, alfaparete, xdx);
			
			double[] Pfin1=geomPolar(Pfin,parete.alfa+(Math.PI/2),delta);
			double[] Pfin2=geomPolar(Pfin,parete.alfa-(Math.PI/2),delta);

			double hmax=parete.h_max;
			
			foreach(clParete_PlatformFrame trave in struttura.Pareti )
			{
				// With bsolotravi set, only elements with num_archivio_std equal to -1 are
				// considered.
				if(trave.num_archivio_std!=-1 && bsolotravi)
					continue;
				//no travi che intersecano
				if(trave.numero==parete.numero && trave.piano==parete.piano )
					continue;
				
				//no
				if(trave.piano!=parete.piano)
					continue;
				
				try 
				{
					//001 se fili
					if(trave.filo_in!=null)
					{
						// The element's end points are re-read from the structure's fixed
						// gridlines before its geometry is rebuilt, so the test uses their current
						// positions.
						clFilo filo_in_1=func_Find_filofisso("", trave.filo_in.numero, ref struttura.Fili);
						if(filo_in_1!=null)
						{
							trave.filo_in.x=filo_in_1.x;
							trave.filo_in.y=filo_in_1.y;
						}
					}
					//001
					if(trave.filo_fin!=null)
					{
						clFilo filo_fin_1=func_Find_filofisso("", trave.filo_fin.numero, ref struttura.Fili);
						if(filo_fin_1!=null)
						{
							trave.filo_fin.x=filo_fin_1.x;
							trave.filo_fin.y=filo_fin_1.y;
						}
					}
					
					//001
					trave.func_geometria_da_fili();

					double[] Pin_trave=new double[]{trave.Pin[0],trave.Pin[1]};
					double[] Pfin_trave=new double[]{trave.Pfin[0],trave.Pfin[1]};
					
					double alfatrave=geomAngle(Pin_trave, Pfin_trave);
					double xi=0;	
					double xf=0;
					double btrave=trave.s;

					//001 se la trave fa da cordolo
					if(trave.num_archivio_std>=0   &&	trave.cordolo_solaio.esiste==1 )
					{
						double[] alfatop_trave=trave.alfa_top();
						//001
						if(trave.cordolo_solaio.scostamenti_fili[0]>0)
						{
							xi=trave.cordolo_solaio.scostamenti_fili[0]*Math.Cos(alfatop_trave[0]);
							 Pin_trave=geomPolar(Pin_trave, alfatrave+Math.PI,xi);
						}
						//01
						if(trave.cordolo_solaio.scostamenti_fili[2]>0)
						{
							xf=trave.cordolo_solaio.scostamenti_fili[2]*Math.Cos(alfatop_trave[1]);
							 Pfin_trave=geomPolar(Pfin_trave, alfatrave, xf);
						}

						if(trave.cordolo_solaio.b>btrave)
							btrave=trave.cordolo_solaio.b;
					}
					//001
					double[] Pin1_trave=geomPolar(Pin_trave,alfatrave-(Math.PI/2),btrave/2);
					double[] Pin2_trave=geomPolar(Pin_trave,alfatrave+(Math.PI/2),btrave/2);
					double[] Pfin1_trave=geomPolar(Pfin_trave,alfatrave-(Math.PI/2),btrave/2);
					double[] Pfin2_trave=geomPolar(Pfin_trave,alfatrave+(Math.PI/2),btrave/2);
					
					//angolo formato tra le pareti
					delta_alfa=1-Math.Abs(Math.Cos(alfaparete-alfatrave));
					
					if(delta_alfa<min_delta_alfa)
						continue;
					
					clPiano piano_trave=func_Find_piano("",  trave.piano, ref struttura.Piani);
					
					if(piano_trave==null)
					{
						// A missing floor stops the whole scan and returns. Elements not yet
						// processed are not examined, and results already added stay in the list.
						return res;
					}
					//verifico se l'intersezione e' all'interno della trave il cui asse e'  dimensionalmente
					//definito da Pin e Pfin
					
					//02 si potrebbero fare i calcoli uno volta sola x il piano, fuori dal ciclo foreach struttura.Pareti
					
					double hfond_trave=piano_trave.h_fond+trave.scostamenti_z_sup[0];
					double hsup_trave=piano_trave.h_fond+trave.scostamenti_z_sup[1];
					// Each wall side is intersected with one element side, falling back to the
					// other element side. inters1 belongs to the side at +90°, inters2 to the side
					// at -90°.
					double[] inters1=geomInters(3, Pin1_trave, Pfin1_trave, Pin1, Pfin1);
					if(inters1==null)
						inters1=geomInters(3, Pin2_trave, Pfin2_trave, Pin1, Pfin1);
					double[] inters2=geomInters(3, Pin1_trave, Pfin1_trave, Pin2, Pfin2);
					if(inters2==null)
						inters2=geomInters(3, Pin2_trave, Pfin2_trave, Pin2, Pfin2);

					//se sono diverse effettua i controlli
					
					//se mancano entrambe le intersezioni esegu continue
					if(inters2==null && inters1==null )
						continue;
					//in questo caso la trave non e' intersecata dai lati della parete
					//cmq verifico poi Pfin e Pin

					//se sono uguali non faccio il check, diversamente faccio 
					//la posizione in cui farla come compromesso tra i due punti estremi
					if(inters1!=null && inters2!=null)
						intersection=geomMidPoint(inters2,inters1);
					
					// When only one side crosses, the point is projected onto the wall axis by a
					// line perpendicular to the element, drawn delta long.
					if(inters2==null && inters1!=null )
						//faccio intersection tra  cordolo  e retta perp per intersection
						intersection=geomInters(3,Pin,Pfin_asse, inters1, geomPolar(inters1,alfatrave-(Math.PI/2), delta));
					
					if(inters2!=null && inters1==null )
						//faccio intersection tra  cordolo  e retta perp per intersection
						intersection=geomInters(3,Pin,Pfin_asse, inters2, geomPolar(inters2,alfatrave+(Math.PI/2), delta));
					
					//punto di inizio trave
					//verifico dove interseca parete principale
					double[] P_inizio_trave=geomInters(3, Pin_trave, Pfin_trave, Pin, Pfin);

					//verifico che ci sia intersezione almeno da una parte
					if(intersection==null)
						continue;
					//punto di inizio trave
					if(P_inizio_trave==null)
						continue;
						
					 // d1 is measured from the start point after it has been extended. Subtracting
					 // xsx brings it back to a distance along the actual wall.
					 double d1=geomDistance(P_inizio_trave, Pin);
					 double d2=geomDistance(P_inizio_trave, Pfin);

					if(xsx>0)
						d1=d1-xsx;
					
					//correggo la x se ci sono cordoli sul trave non en considerato nella geometria
		
					double h_wall_x=parete.h_x(d1);

					 // x1 is the position along the element, measured from its start point less
					 // the band extension xi.
					 double x1=geomDistance(P_inizio_trave,Pin_trave)-xi;
					 double h_trave_x=hfond_trave+(hsup_trave-hfond_trave)*x1/trave.b;

				
					// A zero length would make buffer[7] divide by zero, so such elements are
					// skipped. The linear estimate just above is replaced by h_x_tot.
					if(trave.b==0)
						continue;

					h_trave_x=trave.h_x_tot( x1);
					
					// An element lower than the wall at that point does not bear on it and is not
					// recorded.
					if(h_trave_x<h_wall_x)
						continue;	
					
					//solo se si tratta di una piana di fondazione o di una piana di cemento armato , permetti che la parete esca dall'inviluppo
					double h_wall_x_trave=trave.h_x(x1);
					double h_wall_x_cls=trave.h_x_tot( x1);

					bool bstd_trave=false;
					// Elements with tipo -1, or with the crossing falling outside 0..b, are held
					// to the extra height check below.
					if(trave.tipo==-1 || (x1<0.0 || x1>trave.b))
					{
						bstd_trave=true;
						
					}

					if(bstd_trave==true && (h_wall_x_trave>h_wall_x_cls))
						continue;	
						
						// The record layout is: numero, distance along the wall, height, length,
						// section height, distance along the element, angle difference, slope
						// angle, archive number, element length, archive number. Readers index
						// these positions, so their order must be kept.
						double[] buffer=new double[11];
						buffer[0]=trave.numero;
						//distanza parete su cui e' posto inizure della trave 
						buffer[1]=Math.Round(d1,1);
						//altezza di intradosso della trave 
						buffer[2]=Math.Round(h_trave_x,1);
						//lunghezza trave 
						buffer[3]=trave.trave.b;
						//altezza cls o legno trave 
						buffer[4]=trave.trave.h;
						//distanza dall'inizio trave 
						buffer[5]=Math.Round(x1,1);
						//differenza angoloparete/angoloabarete 
						buffer[6]=Math.Round(delta_alfa,4);
						//alfa correttivo in altezza
						buffer[7]=Math.Atan((hsup_trave-hfond_trave)/trave.b);
						buffer[8]=trave.num_archivio_std;
						buffer[9]=trave.b;
						buffer[10]=trave.num_archivio_std;
						
						parete.intersezioni_travi_data.Add(buffer);
				}
				catch(Exception ex)
				{
					
					// An error on one element is shown and skipped, and the scan goes on with the
					// next.
					MessageBox.Show("Errore in fase di determinazione dell'intersezione tra la parete "+parete.numero.ToString()+" e la trave "+trave.numero.ToString()+":\n\n"+ex.Message,"calcolo intersezioni",MessageBoxButtons.OK,MessageBoxIcon.Hand);
					continue;
				}

				//fine foreach(clParete_PlatformFrame trave in struttura.Pareti )
			}

			if(bwrite_report)
				parete.write_report_intersezioni();
			return res;
		}


		//003
		public static string parete_calcola_intersezioni_new(clParete_PlatformFrame  parete, 
			ref clStruttura_platform_frame struttura, bool bsolo_piano, double toll_distanza, double min_delta_alfa, bool bsolotravi, bool bwrite_report)
		{
			string res="";	
			if (parete==null)
				return res;
			if (struttura==null)
				return res;			
			// This has the same early exits as parete_calcola_intersezioni_travi. The differences
			// are that bsolo_piano can allow elements on other floors and that gridlines are not
			// re-read.
			if(parete.tag=="std" || parete.tag=="new") return res;

			parete.intersezioni_travi_data=new List<double[]>();

			double[] intersection=null;
			double[] alfatop=parete.alfa_top();
			//info sulla parete
			double[] Pfin_asse=new double[]{parete.Pfin[0],parete.Pfin[1]};
			double alfaparete=geomAngle(new double[]{parete.Pin[0],parete.Pin[1]},    Pfin_asse);			
			double xsx=parete.cordolo_solaio.esiste*parete.cordolo_solaio.scostamenti_fili[0]*Math.Cos(alfatop[0]);
			double xdx=parete.cordolo_solaio.esiste*parete.cordolo_solaio.scostamenti_fili[2]*Math.Cos(alfatop[1]);
			//003
			double delta=Math.Max(parete.s/2, parete.cordolo_solaio.esiste*parete.cordolo_solaio.b/2);
			//001
			double x0=parete.Pin[0];
			double y0=parete.Pin[1];
			double[] Pin=new double[]{parete.Pin[0],parete.Pin[1]};
			//001
			if(xsx>0)
				Pin=geomPolar(Pin, alfaparete+Math.PI,xsx);
			//001
			double x1=parete.Pfin[0];
			double y1=parete.Pfin[1];
			double[] Pfin=new double[]{parete.Pfin[0],parete.Pfin[1]};

			if(xdx>0)
				Pfin=geomPolar(Pfin, alfaparete, xdx);

			double[] Pin1=geomPolar(Pin,parete.alfa+(Math.PI/2),delta);
			double[] Pin2=geomPolar(Pin,parete.alfa-(Math.PI/2),delta);

			Pfin=new double[]{parete.Pfin[0],parete.Pfin[1]};

			if(xdx>0)
				Pfin=geomPolar(Pfin, alfaparete, xdx);

			double[] Pfin1=geomPolar(Pfin,parete.alfa+(Math.PI/2),delta);
			double[] Pfin2=geomPolar(Pfin,parete.alfa-(Math.PI/2),delta);
			double hmax=parete.h_max;
			
			// The per-element steps match parete_calcola_intersezioni_travi. Only the midpoint is
			// tested before the both-missing check.
			foreach(clParete_PlatformFrame trave in struttura.Pareti )
			{
				if(trave.num_archivio_std!=-1 && bsolotravi)
					continue;
				//no travi che intersecano
				if(trave.numero==parete.numero && trave.piano==parete.piano )
					continue;
				
				//no
				if(bsolo_piano && trave.piano!=parete.piano )
					continue;
				
				try 
				{
					//001
					double x0_trave=trave.Pin[0];
					double y0_trave=trave.Pin[1];
					double x1_trave=trave.Pfin[0];
					double y1_trave=trave.Pfin[1];
					double[] Pin_trave=new double[]{trave.Pin[0],trave.Pin[1]};
					double[] Pfin_trave=new double[]{trave.Pfin[0],trave.Pfin[1]};
					
					double alfatrave=geomAngle(Pin_trave, Pfin_trave);
					double xi=0;	
					double xf=0;
					double btrave=trave.s;

					//001 se la trave fa da cordolo
					if(trave.num_archivio_std>=0   &&	trave.cordolo_solaio.esiste==1 )
					{
						double[] alfatop_trave=trave.alfa_top();
						//001
						if(trave.cordolo_solaio.scostamenti_fili[0]>0)
						{
							xi=trave.cordolo_solaio.scostamenti_fili[0]*Math.Cos(alfatop_trave[0]);
							Pin_trave=geomPolar(Pin_trave, alfatrave+Math.PI,xi);
						}
						//01
						if(trave.cordolo_solaio.scostamenti_fili[2]>0)
						{
							xf=trave.cordolo_solaio.scostamenti_fili[2]*Math.Cos(alfatop_trave[1]);
							Pfin_trave=geomPolar(Pfin_trave, alfatrave, xf);
						}

						if(trave.cordolo_solaio.b>btrave)
							btrave=trave.cordolo_solaio.b;
					}
					//001
					double[] Pin1_trave=geomPolar(Pin_trave,alfatrave-(Math.PI/2),btrave/2);
					double[] Pin2_trave=geomPolar(Pin_trave,alfatrave+(Math.PI/2),btrave/2);
					double[] Pfin1_trave=geomPolar(Pfin_trave,alfatrave-(Math.PI/2),btrave/2);
					double[] Pfin2_trave=geomPolar(Pfin_trave,alfatrave+(Math.PI/2),btrave/2);
					
					//angolo formato tra le pareti
					//003
					double delta_alfa=1-Math.Abs(Math.Cos(alfaparete-alfatrave));
					
					if(delta_alfa<min_delta_alfa)
						continue;
					
					clPiano piano_trave=func_Find_piano("",  trave.piano, ref struttura.Piani);
					
					if(piano_trave==null)
					{
						return res;
					}
					//verifico se l'intersezione e' all'interno della trave il cui asse e'  dimensionalmente
					//definito da Pin e Pfin
					
					//003 si potrebbero fare i calcoli uno volta sola x il piano, fuori dal ciclo foreach struttura.Pareti
					
					double hfond_trave=piano_trave.h_fond+trave.scostamenti_z_sup[0];
					double hsup_trave=piano_trave.h_fond+trave.scostamenti_z_sup[1];
					double[] inters1=geomInters(3, Pin1_trave, Pfin1_trave, Pin1, Pfin1);
					if(inters1==null)
						inters1=geomInters(3, Pin2_trave, Pfin2_trave, Pin1, Pfin1);
					double[] inters2=geomInters(3, Pin1_trave, Pfin1_trave, Pin2, Pfin2);
					if(inters2==null)
						inters2=geomInters(3, Pin2_trave, Pfin2_trave, Pin2, Pfin2);


					//***** inverto
					//se sono uguali non faccio il check, diversamente faccio 
					//la posizione in cui farla come compromesso tra i due punti estremi
					if(inters1!=null && inters2!=null)
						intersection=geomMidPoint(inters2, inters1);
					
					//se sono diverse effettua i controlli
					
					//se mancano entrambe le intersezioni esegu continue
					if(inters2==null && inters1==null )
						continue;
					//in questo caso la trave non e' intersecata dai lati della parete
					//cmq verifico poi Pfin e Pin
					
					if(inters2==null && inters1!=null )
						//faccio intersection tra  cordolo  e retta perp per intersection
						intersection=geomInters(3,Pin,Pfin_asse, inters1, geomPolar(inters1,alfatrave-(Math.PI/2), delta));
					
					if(inters2!=null && inters1==null )
						//faccio intersection tra  cordolo  e retta perp per intersection
						intersection=geomInters(3,Pin,Pfin_asse, inters2, geomPolar(inters2,alfatrave+(Math.PI/2), delta));
					
					//punto di inizio trave
					//verifico dove interseca parete principale
					double[] P_inizio_trave=geomInters(3, Pin_trave, Pfin_trave, Pin, Pfin);

					//verifico che ci sia intersezione almeno da una parte
					if(intersection==null)
						continue;
					//punto di inizio trave
					if(P_inizio_trave==null)
						continue;
					
					double d1=geomDistance(P_inizio_trave, Pin);
					double d2=geomDistance(P_inizio_trave, Pfin);

					if(xsx>0)
						d1=d1-xsx;
					
					//correggo la x se ci sono cordoli sul trave non en considerato nella geometria
					
					double h_wall_x=parete.h_x(d1);
					
					double x11=geomDistance(P_inizio_trave,Pin_trave)-xi;
					// x11 keeps x1 free, because x1 here already holds the wall end coordinate.
					double h_trave_x=hfond_trave+((hsup_trave-hfond_trave)*x11)/trave.b;
					
					
					if(trave.b==0)
						continue;

					h_trave_x=trave.h_x_tot( x11);
					
					if(h_trave_x<h_wall_x)
						continue;	
					
					//solo se si tratta di una piana di fondazione o di una piana di cemento armato , permetti che la parete esca dall'inviluppo
					double h_wall_x_trave=trave.h_x(x11);
					double h_wall_x_cls=trave.h_x_tot( x11);

					
					bool bstd_trave=false;
					if(trave.tipo==-1 || (x11<0.0 || x11>trave.b))
					{
						bstd_trave=true;
					}

					if(bstd_trave==true && (h_wall_x_trave>h_wall_x_cls))
						continue;	
					
					double[] buffer=new double[11];
					buffer[0]=trave.numero;
					//distanza parete su cui e' posto inizure della trave 
					buffer[1]=Math.Round(d1,1);
					//altezza di intradosso della trave 
					buffer[2]=Math.Round(h_trave_x,1);
					//lunghezza trave 
					buffer[3]=trave.trave.b;
					//altezza cls o legno trave 
					buffer[4]=trave.trave.h;
					//distanza dall'inizio trave 
					buffer[5]=Math.Round(x11,1);
					//differenza angoloparete/angoloabarete 
					buffer[6]=Math.Round(delta_alfa,4);
					//alfa correttivo in altezza
					buffer[7]=Math.Atan((hsup_trave-hfond_trave)/trave.b);
					buffer[8]=trave.num_archivio_std;
					buffer[9]=trave.b;
					buffer[10]=trave.num_archivio_std;
					
					parete.intersezioni_travi_data.Add(buffer);
				}
				catch(Exception ex)
				{					
					MessageBox.Show("Errore in fase di determinazione dell'intersezione tra la parete "+parete.numero.ToString()+" e la trave "+trave.numero.ToString()+":\n\n"+ex.Message,"calcolo intersezioni",MessageBoxButtons.OK,MessageBoxIcon.Hand);
					continue;
				}
			}

            if (bwrite_report)
                parete.write_report_intersezioni();

			return res;
		}
		

		//001
        public static string parete_calcola_intersezioni(clParete_PlatformFrame  parete, 
													 ref clStruttura_platform_frame struttura
													,int opt,
											   double min_delta_alfa, bool solo_travi, bool bwrite_report)
		{
			if (parete==null)
			{
				return "";
			}

			parete.intersezioni_travi_data=new List<double[]>();

			string res="";

			if(parete.tag=="std" || parete.tag=="new") return res;

			if (struttura==null)
			{
				return res;			
			}

			int tot_contorno=0;
			int tot_data_interior=0;
						
			foreach(clParete_PlatformFrame trave in struttura.Pareti )
			{
				int iiii=trave.numero;

				// Elements are filtered out by solo_travi only when opt is 0.
				if(trave.num_archivio_std!=-1 && opt==0 && solo_travi)
					continue;

				if(trave.numero==parete.numero && trave.piano==parete.piano )
				{
					continue;
				}

				if(trave.piano!=parete.piano )
				{
					continue;
				}

				double[] Pin=new double[]{parete.Pin[0],parete.Pin[1]};
				double[] Pfin=new double[]{parete.Pfin[0],parete.Pfin[1]};
				double alfaparete=geomAngle(Pin, Pfin);

				double[] Pin_trave=new double[]{trave.Pin[0],trave.Pin[1]};
				double[] Pfin_trave=new double[]{trave.Pfin[0],trave.Pfin[1]};
				
				double alfatrave=geomAngle(Pin_trave, Pfin_trave);

				//differenza angoloparete/angoloabarete da mettere come parametro
				double delta_alfa=1-System.Math.Abs(Math.Cos(alfaparete-alfatrave));
				
				if(delta_alfa<min_delta_alfa)
					continue;

				//calcola intersezioni
				double[] buffer;

				try 
				{			
					// The layout of the returned array comes from clMath. Index 0 equal to 0 means
					// no intersection, and index 1 greater than 0 means the crossing is inside the
					// wall rather than on its edge.
					buffer=clMath.intersezioni_pareti(parete, trave);
					
					if(buffer==null)
						continue;

					if(buffer[0]==0)		
						continue;

					double[] buffer1=new double[]{buffer[6],
                                                  buffer[7], buffer[8]};
					
					double[] buffer2=new double[]{buffer[6],
                                                  buffer[7]};

					double[] buffer3=new double[]{parete.Pin[0],
						parete.Pin[1]};

					double dist_pta=geomDistance(buffer3, buffer2);
					double dist_z=(buffer1[2]-parete.Pin[2]);
					
					if(buffer[1]>0)
						dist_z=0;

					double dist_immediata;

					dist_immediata=buffer[2];

					// When a range end is larger than its start, the midpoint of the range is
					// used. For example, buffer[2]=1000 and buffer[3]=1400 give 1200.
					if(buffer[3]>buffer[2])
						dist_immediata=0.5*(buffer[2]+buffer[3]);

					//0303 correzione cambia angolo
					double h_dist_immediata=parete.h_x(dist_immediata);
					
					double dist_cambio_angolo=buffer[4];

					//001 (midpoint)
					if(buffer[5]>buffer[4])
						dist_cambio_angolo= (buffer[4]+buffer[5])/2;
					
					//proietta la x del cambio angolo su trave che interseca la parete
					double x_proiettata=trave.h_x(dist_cambio_angolo);
				
					// The recorded height is the element's height at the angle-change distance,
					// not the z difference computed above.
					dist_z=x_proiettata;

					double ang_altezza=0;

					if(trave.num_archivio_std==-1)
						ang_altezza=trave.alfa_top()[0];

					double[] buffer4=new double[11];
					
					buffer4[0]=buffer[0];
					buffer4[1]=Math.Round(dist_pta,1);
					
					if(buffer[1]<0)
						buffer4[1]=buffer[1];

					buffer4[1]=buffer[1];
					buffer4[2]=Math.Round(dist_z,1);
					buffer4[3]=trave.s;
					buffer4[4]=trave.trave.h;
					buffer4[5]=Math.Round(dist_immediata,1);
					buffer4[6]=Math.Round(delta_alfa,4);
					buffer4[7]=ang_altezza;
					buffer4[8]=trave.num_archivio_std;
					buffer4[10]=trave.num_archivio_std;
					
					parete.intersezioni_travi_data.Add(buffer4);

					if(buffer[1]<=0)
						tot_contorno++;
					
					if(buffer[1]>0)
						tot_data_interior++;
				}
				catch(Exception ex)
				{
					MessageBox.Show("Errore in fase di determinazione dell'intersezione tra la parete "+parete.numero.ToString()+" e la trave "+trave.numero.ToString()+":\n\n"+ex.Message,"calcolo intersezioni",MessageBoxButtons.OK,MessageBoxIcon.Hand);

					continue;
				}
			}

			// Pillars are stored with archive code -2 in fields 8 and 10 so that they can be told
			// apart from walls and beams. They get no angle filter.
			foreach(clTrave pillar in struttura.Pilastri )
			{
				int iiii=pillar.numero;
				double x0_pillar=pillar.Pin[0];
				double y0_pillar=pillar.Pin[1];

				//calcola intersezioni
				double[] buffer;

				try 
				{			
					buffer=clMath.intersezioni_pareti_pilastro(parete, pillar);
					
					if(buffer==null)
						continue;

					if(buffer[0]==0)		
						continue;

					double[] buffer1=new double[]{buffer[6],
													 buffer[7], buffer[8]};
					
					double[] buffer2=new double[]{buffer[6],
													 buffer[7]};
					
					double[] buffer3=new double[]{parete.Pin[0],
													   parete.Pin[1]};
					
				
					double dist_pta=	geomDistance(buffer3, buffer2);
					
					double dist_z=(buffer1[2]-parete.Pin[2]);
					
					if(buffer[1]>0)
						dist_z=0;

					double dist_immediata;

					dist_immediata=buffer[2];

					if(buffer[3]>buffer[2])
						dist_immediata=0.5*(buffer[2]+buffer[3]);

					//0303 correzione cambia angolo
					double h_dist_immediata=parete.h_x(dist_immediata);
					
					double dist_cambio_angolo=buffer[4];
					
					dist_z=0;

					double ang_altezza=0;

					double[] buffer4=new double[11];
					
					buffer4[0]=buffer[0];
					buffer4[1]=Math.Round(dist_pta,1);
					
					if(buffer[1]<0)
						buffer4[1]=buffer[1];

					buffer4[1]=buffer[1];
					buffer4[2]=Math.Round(dist_z,1);
					buffer4[3]=pillar.b;
					buffer4[4]=pillar.h;
					buffer4[5]=Math.Round(dist_immediata,1);
					buffer4[6]=0;
					buffer4[7]=Math.Atan(ang_altezza);
					buffer4[8]=-2;
					buffer4[10]=-2;
					
					parete.intersezioni_travi_data.Add(buffer4);

					if(buffer[1]<=0)
						tot_contorno++;
					
					if(buffer[1]>0)
						tot_data_interior++;
				}
				catch(Exception ex)
				{
					MessageBox.Show("Errore in fase di determinazione dell'intersezione tra la parete "+parete.numero.ToString()+" e il pilastro "+pillar.numero.ToString()+":\n\n"+ex.Message,"calcolo intersezioni",MessageBoxButtons.OK,MessageBoxIcon.Hand);

					continue;
				}
			}

			if(bwrite_report)
				parete.write_report_intersezioni();

			return res;
		}

		//002
		public static void	parete_esterna_interna(clParete_PlatformFrame parete,
									 ref clStruttura_platform_frame struttura, int	opt) 
		{
			// The codes are 0 when both sides are covered, 1 when only the positive side is open,
			// -1 when only the negative side is open, and 2 when both are open. 0 is also left in
			// place if an error occurs.
			parete.esterna=0;

			int b_pos_status=1;
			int b_neg_status=1;

			try 
			{
			double[] b1=geomMidPoint(parete.Pin,parete.Pfin);
			//faccio geometry check ogni parte della parete
			int num_parti=10;

				double[] p0;
					
				double alfa1=parete.alfa-Math.PI/2;
				double alfa2=parete.alfa+Math.PI/2;

			//estensione parete
			double step=parete.b/num_parti;
			
			double currdist=0;
			
			double stot_pos=0;
			double stot_neg=0;
			
			foreach(clParete_PlatformFrame ptmp in struttura.Pareti) 
			{
				//non prendo me stesso
				if(ptmp.numero==parete.numero)
					continue;
				
				//solo tra pareti esistenti
				if(ptmp.num_archivio_std<=0)
					continue;
				
				//distanzs sul piano verticale 
					//pareti non all'interno del mio sviluppo in altezza
				if(ptmp.Pin[2]>=parete.Pin[2]+parete.h||ptmp.Pin[2]+ptmp.h<=parete.Pin[2])
					continue;
				
				//faccio almeno una linea ogni 50 cm
				if(step<=0)
					step=500;
				
				//facendo linea del vento nella direzione x positiva  e negativa rispetto al riferimento della parete
				//se trovo intersezioni la verifico
				
				
				//cacolo normali
				double delta=parete.alfa-ptmp.alfa;
					//se parallele o quasi, lascio perdere
				if(Math.Abs(Math.Sin(delta))>Math.Cos(60*(Math.PI/180)))
					continue;

				double[] tmpp0=new double[]{ptmp.Pin[0],ptmp.Pin[1]};
				double[] tmpp1=new double[]{ptmp.Pfin[0],ptmp.Pfin[1]};

				//check pos
				if(b_pos_status==1)
				{
					currdist=step;
					double stot_pos_curr=0;

					while(currdist<parete.b)
					{					
						b1=geomPolar(parete.Pin, parete.alfa, currdist);
						
						// A 50000-long ray is cast from each sample point to one side, and it
						// counts as blocked where it crosses the other wall.
						p0=geomPolar(b1, alfa1, 50000);
						
						double[] inters1=geomInters(3,p0, b1,tmpp0,tmpp1);

						if(inters1==null)
							stot_pos_curr+=step;
						
						else
							stot_pos+=step;

						currdist+=step;
						// The blocked lengths add up over every wall examined. When more than 30%
						// of the length is blocked, that side is marked covered and no further
						// walls are checked against it.
						if(stot_pos>0.5*parete.b)
							break;
					}
					if(stot_pos>0.3*parete.b)
						b_pos_status=0;
				}
				//NEGATIVA
				if(b_neg_status==1)
				{
					currdist=step;
					double stot_neg_curr=0;

					while(currdist<parete.b)
					{					
						b1=geomPolar(parete.Pin, parete.alfa, currdist);
						
						p0=geomPolar(b1, alfa2, 50000);
						
						double[] inters2=geomInters(3,p0,b1,tmpp0,tmpp1);
						
						if(inters2==null)
							stot_neg_curr+=step;
						
						else
							stot_neg+=step;

						if(stot_neg>0.5*parete.b)
							break;

						currdist+=step;
					}

					if(stot_neg>0.3*parete.b)
						b_neg_status=0;
				}
				// Once both sides are covered, the result cannot change, so the scan stops.
				if(b_neg_status==0 && b_pos_status==0)
					break;
				//fine foreach(clParete_PlatformFrame ptmp in struttura.Pareti) 
			}
            if (b_neg_status == 0 && b_pos_status == 0)
            {
                parete.esterna = 0;
            }

            if (b_neg_status == 1 && b_pos_status == 0)
            {
                parete.esterna = -1;
            }

            if (b_neg_status == 0 && b_pos_status == 1)
            {
                parete.esterna = 1;
            }

			if(b_neg_status==1 &&  b_pos_status==1)
			{
				parete.esterna=2;
			}
			}
			catch(Exception ex)
			{
				MessageBox.Show("Errore in fase di calcolo della posizione della parete "+parete.numero.ToString()+":\n\n"+ex.Message,"posizione pareti",MessageBoxButtons.OK,MessageBoxIcon.Hand);
				return;
			}
		}


		//004
        public static clPiano find_piano_sup(ref clPiano piano0, ref List<clPiano> Piani)
        {
            clPiano res = null;
            foreach (clPiano candidate in Piani)
            {
                try
                {
                    // The floor above is the one whose base minus its storey height equals the
                    // given floor's base exactly. The comparison is exact on doubles, and null is
                    // returned when nothing matches.
                    if (candidate.h_fond - candidate.h_interpiano == piano0.h_fond)
                    {
                        return candidate;
                    }
                }
                catch { }
            }
            return res;
        }


		//005
        public static clSezione find_section_log(ref List<clSezione> Archivio, int numero, string id)
        {
            if (Archivio == null) return null;
            foreach (clSezione candidate in Archivio)
            {
                // A non-empty id that matches wins. Otherwise the first entry with an equal numero
                // is returned, in list order, so an earlier numero match can come before a later
                // id match.
                if (candidate.id == id && id != "")
                {
                    return candidate;
                }
                else if (candidate.numero == numero)
                {
                    return candidate;
                }
            }
            return null;
        }
    }
}
