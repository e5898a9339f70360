/*
 * Models a beam resting on a row of supports and derives span lengths, per-span beams and 3D
 * analysis nodes from it. clTraveappoggi holds a section template (trave), the support list with
 * each support's position x, and left/right overhangs. Supports are added or trimmed by
 * imposta_appoggi and Add_appoggio, moved by ricalcola_appoggi, and reordered by ordina. Each
 * support's Lsx and Ldx are derived from x and the overhangs by calcola_lunghezze_appoggi, so it
 * (or ordina) must run after positions or overhangs change and before ListLunghezze,
 * get_List_travi or the node builders read them. xml_write and xml_read persist positions and
 * settings but not the derived spans.
 */
using System;
using System.Collections.Generic;
using System.Xml;    
using System.Windows.Forms;

namespace ixraVel
{


    public class clTraveappoggi
    {
		/// <summary>
		/// Brings the support list to napp entries (at least two) spaced by L_campo_default and,
		/// when trave_orig is given, copies its section and wood into trave; returns 1.
		/// </summary>
		public int inizializza(int napp, clTrave trave_orig)
		{

			if (napp < 2)
				napp = 2;

			// A fresh list discards any previous supports, so imposta_appoggi rebuilds from one
			// support at x = 0: napp = 3 with L_campo_default 4000 gives x = 0, 4000, 8000. Spans
			// are not computed here.
			Appoggi = new List<clAppoggio>();
			imposta_appoggi(napp, -1);

			if (trave_orig == null)
				return 1;

			imposta_trave(ref trave_orig);
			
			return 1;

		}


        public int imposta_trave(ref clTrave trave_orig)
        {
            try
            {
                // trave is created only when missing, so its fields not copied below keep their
                // current values.
                if (trave== null)
                    trave = new clTrave();
 
                if (trave_orig == null)
					return 1;

                trave.b= trave_orig.b;
                trave.h= trave_orig.h;
                trave.legno.copia_da_legno(trave_orig.legno);
 
               return 1;
            
            }
            catch (Exception err)
            {
            }

            return 0;

        } //imposta trave


        /// <summary>
        /// Counts the supports whose scorrevole is 0, the value the node builders turn into a fixed
        /// "RY" node instead of a sliding node with a link node.
        /// </summary>
        public int controlla_vincoli()
        {
            int n_erronei = 0;

            foreach (clAppoggio app in Appoggi)
            {
                if (app.scorrevole == 0)
                    n_erronei++;
            }
            
            return n_erronei;
        }

		/// <summary>
		/// Grows or trims the list to napp supports (at least two). Trimming removes the highest
		/// indices whatever their x. Growing appends through Add_appoggio, each dist apart, using
		/// L_campo_default when dist &lt;= 0; a non-positive L_campo_default is first reset to 4000
		/// in the field itself. Returns 1 on every path, including a caught exception.
		/// </summary>
		public int imposta_appoggi(int napp, double dist)
		{
			if (napp < 2)
				napp = 2;
			if (L_campo_default <= 0)
				L_campo_default = 4000;
			
			if (dist <= 0)
				dist = L_campo_default;
			
			try
			{
				if (Appoggi == null)
					Appoggi = new List<clAppoggio>();
				
				//-------------------------------------------------
				//rimozioni addizioni
				
                if (Appoggi.Count == 0)
                {
                    //aggiungi
                    clAppoggio A = new clAppoggio();
                    // An empty list is seeded with one support numbered 1 at x = 0, the origin the
                    // appended supports are measured from.
                    A.numero = 1;
                    Appoggi.Add(A);
                }
                
                int ntemp = Appoggi.Count;
				if (ntemp > napp)
				{
					// Removing from the last index down keeps the remaining indices valid; spans
					// are not recalculated here.
					for (int i = ntemp - 1; i >= napp; i--)
						Appoggi.RemoveAt(i);
					return 1;
				}
				
				//aggiungi
				for(int i = ntemp; i< napp; i++)
					Add_appoggio(-1,dist, 0, -1, 0);

				return 1;
		}
		catch(Exception err)
		{
		}
		return 1;

	}

		/// <summary>
		/// Appends when prog is -1 or the list is empty: x = last x + Lsx, returning the new
		/// number. Otherwise inserts at x = prog after the support get_index_prec(prog) finds (first
		/// when none precedes it) and returns 1. Returns -numero if an exception is thrown. A
		/// negative b takes the last support's b, then b_default. A z of -1 takes the last
		/// support's z.
		/// </summary>
		public int Add_appoggio(double prog, double Lsx, double Ldx, double b, double z)
		{
			clAppoggio A = new clAppoggio();
			try
			{
                // This number is what the append path returns, and its negation is the failure
                // result.
                A.numero = clFunctionsGen.get_num_new_appoggio(ref Appoggi);
				
				if (Appoggi == null)
					Appoggi = new List<clAppoggio>();
				
				int n = Appoggi.Count;
				
				if (b < 0 && Appoggi.Count > 0)
					b = Appoggi[n-1].b;
				
				if (b < 0)
					b = b_default;
				
				A.b=b;
				
                // x_asse is the x of the last support in list order, not the largest x, so
                // appending to an unsorted list measures from whatever entry is last.
                double x_asse = 0;
                
                if(Appoggi.Count>0)
                    x_asse = Appoggi[n-1].x;

                if (z == -1 && Appoggi.Count > 0)
					z = Appoggi[n-1].z;
				
                A.z = z;

                if (prog == -1 || Appoggi.Count == 0)
				{
					// A negative Lsx reuses the last span: supports at 0 and 4000 with Lsx = -1
					// give Lsx = 4000 and a new support at 8000. Lsx = 0, or fewer than two
					// supports, falls back to L_campo_default, then 4000.
					if (Lsx < 0 && Appoggi.Count > 1)
						Lsx = Appoggi[n-1].x - Appoggi[n-2].x;

					if (Lsx <= 0)
                        Lsx = L_campo_default;
					
					if (Lsx <= 0)
						Lsx = 4000;

                    A.x = x_asse + Lsx;

					Appoggi.Add(A);
					return A.numero;
				}

				x_min_max();

                // For supports at 0, 4000, 8000 and prog = 5000, get_index_prec returns 1 and the
                // new support goes to index 2, keeping a sorted list sorted. A prog below every x
                // makes get_index_prec return n, so it goes to index 0. Spans are not updated, so
                // call ordina or calcola_lunghezze_appoggi afterwards.
                A.x = prog;
                int i_prec = get_index_prec(prog);
				
				//inserisci
				Appoggi.Insert(i_prec < n ? i_prec + 1 : 0, A);
				
				return 1;
				
			}
			catch (Exception err)
			{
			}
			return -A.numero;
		}

		
		/// <summary>
		/// Returns the index of the support with the largest x not above prog, keeping the first
		/// index on ties, or Appoggi.Count when every x exceeds prog. It scans every entry, so the
		/// list need not be sorted; x = 0, 4000, 8000 with prog = 4000 gives 1. Null or empty
		/// returns 0, which for an empty list equals the count.
		/// </summary>
		public int get_index_prec(double prog)
		{

			if (Appoggi == null)
				return 0;
			
			if (Appoggi.Count == 0)
				return 0;
			
            double diffmin = -1;
            int iprec = -1;

            for (int i = 0; i < Appoggi.Count; i++)
			{
				if (Appoggi[i].x <= prog)
				{
					double difftemp=prog-Appoggi[i].x;
					if ( diffmin <0 || difftemp < diffmin)
					{
						iprec = i;
						diffmin = difftemp;
					}
				} 
			}
			
			if (iprec == -1)
				return Appoggi.Count;
			
			return iprec;
		}
		
		/// <summary>
		/// Sorts supports by x ascending and then rewrites every Lsx/Ldx from the new order;
		/// returns 0 for a null list and 1 otherwise.
		/// </summary>
		public int ordina(int opt)
		{
			if (Appoggi == null)
				return 0;
			
			if (Appoggi.Count == 0)
				return 1;

			// List.Sort is not stable, so supports with equal x may change their relative order.
			Appoggi.Sort(
				delegate(clAppoggio f1, clAppoggio f2)
					{
						return Comparer<double>.Default.Compare(f1.x, f2.x);
					}
			);

			calcola_lunghezze_appoggi();
			
			return 1;
		}

        /// <summary>
        /// Two edits on the support at index_app. Lsx &gt; 0 sets its left span (also the previous
        /// support's Ldx) and shifts it and every later support so each keeps its stored Lsx: x =
        /// 0, 4000, 8000 with spans 4000, index 1 and Lsx 5000 give x = 0, 5000, 9000. x_prog &gt;
        /// 0 moves the support there and re-sorts. Lengths are then recomputed. An out-of-range
        /// index, or neither value positive, returns 1 with no change.
        /// </summary>
        public int ricalcola_appoggi(int index_app, double Lsx, double x_prog)
        {

            if (Lsx <= 0 && x_prog <= 0)
              return 1;
     
            if (index_app < 0 || index_app > Appoggi.Count - 1)
                return 1;

            clAppoggio app = Appoggi[index_app];

            if (Lsx > 0 && app != null)
            {
                app.Lsx = Lsx;
                double x_start = 0;
                
                // For index 0 the chain starts from 0, so the first support lands at x = Lsx
                // instead of staying in place.
                if (index_app > 0)
                {
                    x_start = Appoggi[index_app - 1].x;
                    Appoggi[index_app - 1].Ldx = app.Lsx;
                }

                // The shift relies on the later supports' Lsx being current from the last length
                // calculation.
                for (int i = index_app; i < Appoggi.Count; i++)
                {
                    Appoggi[i].x = x_start+Appoggi[i].Lsx;
                    x_start = Appoggi[i].x;
                }
            }
           
            // Runs after the shift, so when both arguments are positive this support takes x_prog
            // while later supports stay shifted.
            if (x_prog > 0)
            {
                app.x = x_prog;
                ordina(0);
            }

            calcola_lunghezze_appoggi();

            return 1;
        }

		/// <summary>
		/// Rebuilds each Lsx and Ldx from x in list order: inner spans are x differences, the first
		/// Lsx is sbalzo_sx and the last Ldx is sbalzo_dx. x = 0, 4000, 8000 with overhangs 1000
		/// give Lsx = 1000, 4000, 4000 and Ldx = 4000, 4000, 1000. Fewer than two supports are left
		/// untouched. Returns 0 only when an exception is caught.
		/// </summary>
		public int calcola_lunghezze_appoggi()
		{
			if (Appoggi == null)
				return 1;
			
			if (Appoggi.Count < 2)
				return 1;

            try
            {
                	Appoggi[0].Lsx = sbalzo_sx;
                    Appoggi[Appoggi.Count - 1].Ldx =sbalzo_dx;
                    for (int i = 1; i < Appoggi.Count; i++)
                    {
                        double length_loc = Appoggi[i].x - Appoggi[i - 1].x;
                        // A negative difference means the list is out of x order; clamping it to 0
                        // makes ListLunghezze and the node builders skip that span.
                        if (length_loc < 0)
                            length_loc = 0;

                        Appoggi[i - 1].Ldx = length_loc;
                        Appoggi[i].Lsx = length_loc;
                    }
                    Appoggi[Appoggi.Count - 1].Ldx = sbalzo_dx;

                return 1;
            }
            catch (Exception err)
            {
            }
            return 0;

		} //calcola lunghezze
		
		
		/// <summary>
		/// Returns [total, lengths...]: sbalzo_sx when positive, then each positive Ldx in list
		/// order; the spans above give [10000, 1000, 4000, 4000, 1000]. The total starts from the
		/// first support's Lsx, which equals sbalzo_sx once calcola_lunghezze_appoggi has run. A
		/// null or empty list gives [0].
		/// </summary>
		public  List <double> ListLunghezze()
		{
			List <double> lista = new List<double>();
			double Ltot = 0; 

            lista.Add(Ltot);
			
			if (Appoggi == null)
				return(lista);

            if (Appoggi.Count == 0)
				return(lista);
			
            if (sbalzo_sx > 0)
                lista.Add(sbalzo_sx);

            Ltot = Appoggi[0].Lsx; 
			foreach (clAppoggio A in Appoggi)
			{
				if (A.Ldx <= 0)
					continue;
				
				Ltot += A.Ldx; 
				lista.Add(A.Ldx);
			} 
            lista[0] = Ltot;
            return (lista);
		}

        
        /// <summary>
        /// Returns a chain of {a, 0, b} triples, where a and b are the two values
        /// clFunctionsGen.geomPolar returns. The start is {X0, 0, Y0}, then the end of a positive
        /// left overhang, then one point per support with positive Ldx, each from geomPolar on the
        /// previous point with angle alfaT and that length. Each such support's Nodo3D_numero is
        /// set to the list index of the point it produced.
        /// </summary>
        public List<double[]> get_coordinate_nodi(double alfaT, double X0, double Y0)
        {
            List <double[]> lista= new List<double[]> ();
            double Ltot = sbalzo_sx;
 
            double[] coord;
            coord = new double[3];
            coord[0] = X0;
            coord[2] = Y0;

            lista.Add(coord);
            // coord is reset to a two-element {X0, Y0} for geomPolar; the three-element array
            // already added keeps 0 at index 1.
            coord = new double[] { X0, Y0 };
            
            int num = 0;
            if (Ltot > 0)
            {
                coord = clFunctionsGen.geomPolar(coord, alfaT, Ltot);

                lista.Add(new double[3] { coord[0], 0, coord[1] });
                num++;
            }

            foreach (clAppoggio A in Appoggi)
            {
                if (A.Ldx <= 0)
                    continue;

                coord = clFunctionsGen.geomPolar(coord, alfaT, A.Ldx);

                lista.Add(new double[3] { coord[0], 0, coord[1] });

                num++;
                A.Nodo3D_numero = num;
            }

            return (lista);
        }

        /// <summary>
        /// Builds numbered 3D nodes by stepping with geomPolar at angle alfaT through each
        /// support's Ldx, so the Ldx values must be current, and Appoggi[0] is read without a
        /// guard, so at least one support must exist. Order: node 1 at {X0, 0, Y0}, support nodes
        /// from 2, an end node when sbalzo_dx &gt; 0, then the link nodes. Example: no left
        /// overhang, supports at 0, 4000, 8000 with the first fixed and the others sliding, and
        /// sbalzo_dx 1000 give numbers 1 (RY), 2, 3, 4, 1002, 1003.
        /// </summary>
        public List<clNodo3D> get_List_nodi3D(double alfaT, double X0 = 0, double Y0 = 0, int opt_link = 0, int i_appoggio = 0)
        {
            List<double[]> lista_coord = new List<double[]>();
            List<clNodo3D> lista = new List<clNodo3D>();
            if (lista_coord == null)
                return lista;

           List<clNodo3D> lista_link = new List<clNodo3D>();
            clNodo3D nodo = new clNodo3D();

            int num = 0;
            double DHZ = 10.0; //spostamento per creazione piano scorrevole

            double Ltot = sbalzo_sx;

            double[] coord;
            double[] coord_link;
            coord = new double[3];
            coord[0] = X0;
            coord[2] = Y0;

            lista_coord.Add(coord);
            coord = new double[] { X0, Y0 };


            nodo = new clNodo3D();
            nodo.x = X0;
            nodo.y = 0;
            nodo.z = Y0;
            nodo.numero = 1;
            num++;
            lista.Add(nodo);
            
            // With no left overhang node 1 is the first support itself, so it takes that support's
            // constraint: "RY" when fixed, or link node 1001 when sliding.
            if (Ltot== 0 && Appoggi[0].scorrevole==0)
            {
                nodo.constraints_descr = "RY";
                nodo.constraints_from_descr("RY");
            }


            int num_link = 0;
            if (Ltot == 0 && Appoggi[0].scorrevole == 1)
            {
                coord_link = new double[] {nodo.x,nodo.z};
                // The link node lies DHZ away from its node, at angle alfaT - π/2 through
                // geomPolar, and refers back to it through piano_num.
                coord_link = clFunctionsGen.geomPolar(coord_link, (alfaT- Math.PI/2), DHZ);

                num_link = nodo.numero +1000; 
                nodo = new clNodo3D();
                nodo.x = coord_link[0];
                nodo.y = 0;
                nodo.z = coord_link[1];
                nodo.constraints_descr = "as";
                nodo.numero = num_link;
                lista_link.Add(nodo);
                nodo.piano_num = 1;
                nodo.constraints_descr = "F";
                nodo.constraints_from_descr("F");
            }

            if (Ltot > 0)
            {
                coord = clFunctionsGen.geomPolar(coord, alfaT, Ltot);

                lista_coord.Add(new double[3] { coord[0], 0, coord[1] });

            }

            int num_app = -1;

            foreach (clAppoggio A in Appoggi)
            {
                num_app++;

                // When there is no left overhang the first support is already node 1, so only the
                // step to the next support is taken.
                if (num_app == 0 && Ltot <= 0)
                {
                    coord = clFunctionsGen.geomPolar(coord, alfaT, A.Ldx);
                    continue;
                }

                num++;
                // Nodo3D_numero ties the support to the node number used in the returned list.
                A.Nodo3D_numero =  num;
                
                nodo = new clNodo3D();
                nodo.x = coord[0];
                nodo.y = 0;
                nodo.z = coord[1];
                lista.Add(nodo);
                nodo.numero = num;
                num_link= num;

                if (A.scorrevole ==0)
                {
                    nodo.constraints_descr = "RY";
                    nodo.constraints_from_descr("RY");
                }
                else
                {
                    // A sliding support gets a link node numbered 1000 plus the support's node
                    // number, carrying the "F" constraints.
                    coord_link = new double[] { nodo.x, nodo.z };
                    coord_link = clFunctionsGen.geomPolar(coord_link, (alfaT - Math.PI / 2), DHZ);
 
                    nodo.constraints_descr = "R";
 
                    nodo = new clNodo3D();
                    nodo.x = coord_link[0];
                    nodo.y = 0;
                    nodo.z = coord_link[1];
                    lista_link.Add(nodo);
                    nodo.piano_num = num;
                    nodo.constraints_descr = "F";
                    nodo.constraints_from_descr("F");
                    nodo.numero = 1000+ num_link;
                }

                coord = clFunctionsGen.geomPolar(coord, alfaT, A.Ldx);

                lista_coord.Add(new double[3] { coord[0], 0, coord[1] });

            }

            // After the loop coord has stepped past the last support by its Ldx (sbalzo_dx after
            // calcola_lunghezze_appoggi), so this node is the free end; its number follows the
            // main nodes, before any link node.
            if (sbalzo_dx > 0)
            {
                nodo = new clNodo3D();
                nodo.x = coord[0];
                nodo.y = 0;
                nodo.z = coord[1];
                nodo.numero = lista.Count +1;
                lista.Add(nodo);
            }

            // Link nodes go last, so main node numbers stay consecutive from 1.
            foreach (clNodo3D N in lista_link)
            {
                N.label = "link";
                lista.Add(N);
            }

            return (lista);
        }


        /// <summary>
        /// Creates one beam per entry of ListLunghezze after the total, numbered from 1, with the
        /// template's section, wood, service class and deflection limits and L rounded to a whole
        /// number (Math.Round rounds halves to even). [10000, 1000, 4000, 4000, 1000] yields beams
        /// of 1000, 4000, 4000, 1000, the first tagged "mensolaI" and the last "mensolaF" because
        /// both overhangs are positive.
        /// </summary>
        public List<clTrave> get_List_travi()
        {
            List<clTrave> lista = new List<clTrave>();
            List<double> lista_length = ListLunghezze();
            int num_travi = lista_length.Count;
            for (int i = 0; i < num_travi - 1; i++)
            {
                clTrave trave_loc = new clTrave();
                trave_loc.numero = i+1;
 
                trave_loc.b = trave.b;
                trave_loc.h = trave.h;
                trave_loc.L = Math.Round(lista_length[i+1],0);
                trave_loc.legno = trave.legno;
                trave_loc.classe_servizio = trave.classe_servizio;

                trave_loc.freccia_rLsplim = trave.freccia_rLsplim;
                trave_loc.freccia_rLsplim_el = trave.freccia_rLsplim_el;
                trave_loc.freccia_rLsplim_sbalzo = trave.freccia_rLsplim_sbalzo;
                trave_loc.freccia_rLsplim_sbalzo_el = trave.freccia_rLsplim_sbalzo_el;


                lista.Add(trave_loc);
            }
            if (lista.Count == 0)
                return lista;
             if (sbalzo_sx > 0)
                lista[0].tag = "mensolaI";
            
            if (sbalzo_dx > 0)
                lista[lista.Count-1].tag = "mensolaF";

            return (lista);

        }

        /// <summary>
        /// Returns {min x, max x} over all supports in any order, or {0, 0} when there are none.
        /// </summary>
        public double[] x_min_max()
        {
            if (Appoggi == null)
                return new double[2];
            
            if (Appoggi.Count == 0)
                return new double[2];
            
            double[] res = new double[2] { Appoggi[0].x, Appoggi[0].x };

            for (int i = 1; i < Appoggi.Count; i++)
            {
                res[0] = Math.Min(Appoggi[i].x, res[0]);
                res[1] = Math.Max(Appoggi[i].x, res[1]);
            }
            return res;
        }
        #region XML
		/// <summary>
		/// Writes a "Traveappoggi" element with the settings as attributes and an "appoggi" child
		/// holding each support's element in list order. The "trave" child with b, h and the wood
		/// element is added only when btrave is true and trave exists. Attribute names here must
		/// match those xml_read looks for.
		/// </summary>
		public XmlNode xml_write(ref XmlDocument xDoc, bool btrave) 
		{
			
			XmlElement xTemp;
			XmlElement xMisto;

            xMisto = xDoc.CreateElement("Traveappoggi");
  
			xMisto.SetAttribute("numero", numero.ToString());
			xMisto.SetAttribute("nome", descrizione.ToString());
			xMisto.SetAttribute("descrizione", descrizione.ToString());
			xMisto.SetAttribute("esiste", esiste.ToString());
			
            xTemp = xDoc.CreateElement("appoggi");
			xMisto.AppendChild(xTemp);
			if (Appoggi!=null)
			{
				foreach(clAppoggio appoggio in Appoggi)
                    xTemp.AppendChild(appoggio.xml_write(ref xDoc));
			}

			xMisto.SetAttribute("sbalzo_sx", sbalzo_sx.ToString());
			xMisto.SetAttribute("sbalzo_dx", sbalzo_dx.ToString());
            xMisto.SetAttribute("Lcd", L_campo_default.ToString());
            xMisto.SetAttribute("bd", b_default.ToString());

            if (btrave == true && trave != null)
            {
                xTemp = xDoc.CreateElement("trave");
                xMisto.AppendChild(xTemp);
                xTemp.SetAttribute("b", trave.b.ToString());
                xTemp.SetAttribute("h", trave.h.ToString());

                XmlNode xLegno = trave.legno.xml_write(ref xDoc);
                xTemp.AppendChild(xLegno);

            }

            
            return xMisto;
		}
		
		
		/// <summary>
		/// Every attribute is optional: a missing one leaves its field as it was, and so does a
		/// conversion that throws, since the exception is caught.
		/// </summary>
		public void xml_read(XmlNode xN)
		{
				string s = "";
				
				if (xN.Attributes.GetNamedItem("numero") != null)
				{
					try {numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value);}catch (Exception err){}
				}
				if (xN.Attributes.GetNamedItem("nome") != null)
				{
					try {nome = xN.Attributes.GetNamedItem("nome").Value;}catch (Exception err){}
				}
				if (xN.Attributes.GetNamedItem("descrizione") != null)
				{
					try {descrizione = xN.Attributes.GetNamedItem("descrizione").Value;}catch (Exception err){}
				}
				if (xN.Attributes.GetNamedItem("esiste") != null)
				{
					try {esiste = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("esiste").Value);}catch (Exception err){}
				}
				
 
				if (xN.Attributes.GetNamedItem("bd") != null)
				{
					try {s = xN.Attributes.GetNamedItem("bd").Value; b_default = clFunctionsGen.func_converti_string_to_db(s);}
					catch (Exception err){}
				}
				if (xN.Attributes.GetNamedItem("Lcd") != null)
				{
					try {s = xN.Attributes.GetNamedItem("Lcd").Value; L_campo_default = clFunctionsGen.func_converti_string_to_db(s);}
					catch (Exception err){}
				}

                if (xN.Attributes.GetNamedItem("sbalzo_sx") != null)
                {
                    try { s = xN.Attributes.GetNamedItem("sbalzo_sx").Value; sbalzo_sx = clFunctionsGen.func_converti_string_to_db(s); }
                    catch (Exception err) { }
                }
                if (xN.Attributes.GetNamedItem("sbalzo_dx") != null)
                {
                    try { s = xN.Attributes.GetNamedItem("sbalzo_dx").Value; sbalzo_dx = clFunctionsGen.func_converti_string_to_db(s); }
                    catch (Exception err) { }
                }
                #region Appoggi
                // The support list is always replaced, so a node without an "appoggi" child leaves
                // no supports. Supports keep document order, and their Lsx/Ldx stay 0 until ordina
                // or calcola_lunghezze_appoggi runs.
                Appoggi = new List<clAppoggio>();
				
				//gestione appoggi
				XmlNode xTesteArray = xN.SelectSingleNode("appoggi");
				if (xTesteArray != null )
				{
					foreach (XmlNode xNodo in xTesteArray.SelectNodes("appoggio"))
					{
						clAppoggio appoggio = new clAppoggio();
						appoggio.xml_read(xNodo);
						
						if (appoggio != null)
						{
							Appoggi.Add(appoggio);
						}
					}
				}
                #endregion

                // Section and wood are read into the existing trave, created when null, and only
                // when a "trave" child exists.
                xTesteArray = xN.SelectSingleNode("trave");
                if (xTesteArray != null )
                {
                    if (trave == null)
                        trave = new clTrave();

                    if (xTesteArray.Attributes.GetNamedItem("b") != null)
                    {
                        try { trave.b = clFunctionsGen.func_converti_string_to_db(xTesteArray.Attributes.GetNamedItem("b").Value); }
                        catch (Exception err) { }
                    }

                    if (xTesteArray.Attributes.GetNamedItem("h") != null)
                    {
                        try { trave.h = clFunctionsGen.func_converti_string_to_db(xTesteArray.Attributes.GetNamedItem("h").Value); }
                        catch (Exception err) { }
                    }

                    if(xTesteArray.SelectSingleNode ("MaterialeLegno")!=null)
                    {
                        try { trave.legno.xml_read(xTesteArray.SelectSingleNode("MaterialeLegno")); }
                        catch (Exception err) { }
                    }


                } //se esiste trave
		}
		#endregion
		
		
		
		#region Dati
		public int numero = 0;
		public string nome = "";
        /// <summary>
        /// Section template copied into every beam that get_List_travi produces; imposta_trave and
        /// xml_read write into it instead of replacing it.
        /// </summary>
        public  clTrave trave = new clTrave();
        /// <summary>
        /// Supports in list order; x is the position, and Lsx/Ldx are the derived spans, which most
        /// methods assume match the current order.
        /// </summary>
        public List<clAppoggio> Appoggi = new List<clAppoggio>();
		public string descrizione = "";
		public int esiste = 1;

        /// <summary>
        /// Positive values add an overhang span at that end in ListLunghezze, get_List_travi and
        /// the node builders.
        /// </summary>
        public double sbalzo_sx = 1000;
        public double sbalzo_dx = 1000;

        /// <summary>
        /// Spacing used when supports are appended without a usable length; 0 or less falls back to
        /// 4000.
        /// </summary>
        public double L_campo_default = 4000;
        /// <summary>
        /// Width for a new support when b is negative and no support exists yet; 0 unless set or
        /// read from "bd".
        /// </summary>
        public double b_default;

        #endregion
    }

    #region CLAPPOGGIO
    /// <summary>
    /// One support along the beam: position x, z, width b, the spans on each side and the
    /// scorrevole flag read by the node builders.
    /// </summary>
    public class clAppoggio
    {
        public int numero=1;
        
        public string nome = "";
        public string descrizione = "";
        public int esiste = 1;

        public double b =0;
        public double L =0;
        public double s = 0;
        

        public double x = 0;
        public double z = 0;
        /// <summary>
        /// 0 gives a fixed "RY" node; 1, the default, gives a sliding node with a link node.
        /// </summary>
        public int scorrevole = 1;

        /// <summary>
        /// Spans to the right and left, written by calcola_lunghezze_appoggi and ricalcola_appoggi
        /// and not saved to XML.
        /// </summary>
        public double Ldx = 0;
        public double Lsx = 0;

   
        /// <summary>
        /// Node number last assigned by get_coordinate_nodi or get_List_nodi3D.
        /// </summary>
        public int Nodo3D_numero = 0;

        /// <summary>
        /// Returns an effective length from l1, or L when l1 &lt;= 0, and 0 when both are 0 or
        /// less. With L of 400 or more, or no positive span, l1 is returned unchanged. Otherwise
        /// each positive side adds min(h/6, span), capped at 2·l1 with both sides positive, at
        /// 1.5·l1 with only one, and at 400. Example: L = 200, l1 = 200, h = 600, Lsx = 3000, Ldx =
        /// 0 gives 200 + 100 = 300, which equals the 1.5·l1 cap.
        /// </summary>
        public double leff(double l1, double h)
        {
            //le fai priva di vincoli di rotazione
            if (l1 <= 0)
                l1 = this.L;

            if (l1 <= 0)
                return 0;

            if (this.L >= 400)
                return l1;

            if (this.Lsx <= 0 && this.Ldx <= 0)
                return l1;

            double ax = 0;
            double bx = 0;
            if (this.Lsx > 0)
                ax = Math.Min(h / 6, this.Lsx);

            if (this.Ldx > 0)
                bx = Math.Min(h / 6, this.Ldx);

            double lef = l1 + ax + bx;

            if (this.Lsx > 0 && this.Ldx > 0)
                lef = Math.Min(lef, 2 * l1);

            if (this.Lsx * this.Ldx <= 0)
                lef = Math.Min(lef, 1.5 * l1);

            lef = Math.Min(lef, 400);

            return lef;
        }

        #region XML
        /// <summary>
        /// Writes position, size and scorrevole (as "scorr") on an "appoggio" element; Lsx, Ldx and
        /// Nodo3D_numero are not stored.
        /// </summary>
        public XmlNode xml_write(ref XmlDocument xDoc)
        {
            XmlElement xMisto;


            xMisto = xDoc.CreateElement("appoggio");

            xMisto.SetAttribute("numero", numero.ToString());
            xMisto.SetAttribute("nome", descrizione.ToString());
            xMisto.SetAttribute("descrizione", descrizione.ToString());
            xMisto.SetAttribute("esiste", esiste.ToString());
            
            xMisto.SetAttribute("b", b.ToString());
            xMisto.SetAttribute("L", L.ToString());
            xMisto.SetAttribute("s", s.ToString());
            
            xMisto.SetAttribute("x", x.ToString());

            xMisto.SetAttribute("z", z.ToString());
            xMisto.SetAttribute("scorr", scorrevole.ToString());


            return xMisto;
        }


        /// <summary>
        /// Missing attributes leave fields unchanged; the local s shadows the field, hence this.s
        /// below.
        /// </summary>
        public void xml_read(XmlNode xN)
        {
                string s = "";

                if (xN.Attributes.GetNamedItem("numero") != null)
                {
                    try { numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value); }
                    catch (Exception err) { }
                }
                if (xN.Attributes.GetNamedItem("nome") != null)
                {
                    try { nome = xN.Attributes.GetNamedItem("nome").Value; }
                    catch (Exception err) { }
                }
                if (xN.Attributes.GetNamedItem("descrizione") != null)
                {
                    try { descrizione = xN.Attributes.GetNamedItem("descrizione").Value; }
                    catch (Exception err) { }
                }
                if (xN.Attributes.GetNamedItem("esiste") != null)
                {
                    try { esiste = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("esiste").Value); }
                    catch (Exception err) { }
                }

                if (xN.Attributes.GetNamedItem("b") != null)
                {
                    try { s = xN.Attributes.GetNamedItem("b").Value; b = clFunctionsGen.func_converti_string_to_db(s); }
                    catch (Exception err) { }
                }
                if (xN.Attributes.GetNamedItem("s") != null)
                {
                    try { s = xN.Attributes.GetNamedItem("s").Value; this.s = clFunctionsGen.func_converti_string_to_db(s); }
                    catch (Exception err) { }
                }
                // An "h" attribute fills L and sets s to 40.0; "L" is read next, so an "L"
                // attribute that is also present overrides that L while s stays 40.0.
                if (xN.Attributes.GetNamedItem("h") != null)
                {
                    try { s = xN.Attributes.GetNamedItem("h").Value; L = clFunctionsGen.func_converti_string_to_db(s); this.s = 40.0; }
                    catch (Exception err) { }
                }
                if (xN.Attributes.GetNamedItem("L") != null)
                {
                    try { s = xN.Attributes.GetNamedItem("L").Value; L = clFunctionsGen.func_converti_string_to_db(s); }
                    catch (Exception err) { }
                }
                if (xN.Attributes.GetNamedItem("x") != null)
                {
                    try { s = xN.Attributes.GetNamedItem("x").Value; x = clFunctionsGen.func_converti_string_to_db(s); }
                    catch (Exception err) { }
                }

                if (xN.Attributes.GetNamedItem("z") != null)
                {
                    try { s = xN.Attributes.GetNamedItem("z").Value; z = clFunctionsGen.func_converti_string_to_db(s); }
                    catch (Exception err) { }
                }
                if (xN.Attributes.GetNamedItem("scorr") != null)
                {
                    try { scorrevole = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("scorr").Value); }
                    catch (Exception err) { }
                }
        }
        #endregion
    }
    #endregion
}
