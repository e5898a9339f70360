/*
 * Wraps a clTrave with the beam's section and material indices, end-constraint strings, label and
 * tag. Two methods replace the wrapped clTrave with a fresh copy of a source beam, taking its
 * cross-section, material and selected end offsets. set_from_line instead fills the current beam
 * from one semicolon-separated text record. The methods return 0 on null input and 1 otherwise. A
 * copy method called after set_from_line discards the node numbers and length that the parse wrote
 * into the old clTrave.
 */
using System;
using wf=System.Windows.Forms;

namespace ixraVel
{
	public class clBeam : IDisposable
	{
		public int numero;   // --> numero dell'asta nell'elenco generale di progetto kipTool
		public string descrizione = "";
		public clTrave trave = new clTrave();
        public int num_sez = 1;
        public int num_mat = 1;
        public string constrainI = "";
        public string constrainF = "";
        public double[] constrainI_arr = new double[6];
        public double[] constrainF_arr = new double[6];
        public string label = "";
        public string tag = "";
        // --> metodi costruxctor
        public clBeam()
        {
        }
		public void Dispose()
		{
		    // Releases nothing itself; it only tells the garbage collector to skip finalization
		    // for this instance.
		    GC.SuppressFinalize(this);
		}
		
		// -->>  METODI
		public int genera_from_trave(ref clTrave trave_orig, clNodo3D nodoI, clNodo3D nodoF, int numero_new, int opt_scost, double Lnew)
		{
			// The replacement happens before the null check, so a null source still leaves a blank
			// default clTrave in place while returning 0.
			this.trave = new clTrave();
			if (trave_orig == null)
				return 0;
			this.trave.legno = trave_orig.legno;
			this.trave.b = trave_orig.b;
			this.trave.h = trave_orig.h;
			this.trave.nodo3D_in = nodoI;
			this.trave.numero = trave_orig.numero;
			this.trave.descrizione = trave_orig.descrizione;
			this.trave.nome = trave_orig.nome;
			this.trave.tag = trave_orig.tag;
			this.trave.capriata_numero = trave_orig.capriata_numero;
			this.trave.nodo3D_in = nodoI;
			this.trave.nodo3D_fin = nodoF;
			// Passing null for a node keeps the source beam's node at that end, so a caller can
			// re-attach just one end.
			if (nodoI == null)
				this.trave.nodo3D_in = trave_orig.nodo3D_in;
			if (nodoF == null)
				this.trave.nodo3D_fin = trave_orig.nodo3D_fin;
			if (this.trave.nodo3D_in != null)
				this.trave.Pin = new double[] {this.trave.nodo3D_in.x, this.trave.nodo3D_in.y, this.trave.nodo3D_in.z };
			if (this.trave.nodo3D_fin != null)
				this.trave.Pfin = new double[] {this.trave.nodo3D_fin.x, this.trave.nodo3D_fin.y, this.trave.nodo3D_fin.z };
			// Length is the node distance rounded to whole units, e.g. nodes at (0,0,0) and
			// (3000,4000,0) give 5000. Without both nodes the source length is used, and a
			// positive Lnew overrides either.
			if (this.trave.nodo3D_in != null && this.trave.nodo3D_fin != null)
				this.trave.L = Math.Round(clFunctionsGen.geomDistance3DPoints(this.trave.nodo3D_in, this.trave.nodo3D_fin),0);
			else
				this.trave.L = trave_orig.L;
			if (Lnew > 0)
				this.trave.L = Lnew;
			if (this.trave.nodo3D_in != null)
				this.trave.Pin = new double[]{this.trave.nodo3D_in.x, this.trave.nodo3D_in.y, this.trave.nodo3D_in.z};
			if (this.trave.nodo3D_fin != null)
				this.trave.Pfin = new double[]{this.trave.nodo3D_fin.x, this.trave.nodo3D_fin.y, this.trave.nodo3D_fin.z};
			this.trave.freccia_def_taglio = trave_orig.freccia_def_taglio;
			this.trave.freccia_lim = trave_orig.freccia_lim;
			this.trave.freccia_lim_el = trave_orig.freccia_lim_el;
			this.trave.freccia_lim_sbalzo = trave_orig.freccia_lim_sbalzo;
			this.trave.freccia_rLsplim = trave_orig.freccia_rLsplim;
			this.trave.freccia_rLsplim_el = trave_orig.freccia_rLsplim_el;
			this.trave.freccia_rLsplim_sbalzo = trave_orig.freccia_rLsplim_sbalzo;
			this.trave.freccia_rLsplim_sbalzo_el = trave_orig.freccia_rLsplim_sbalzo_el;
			// opt_scost picks the ends whose offsets are copied: 1 is the initial end (fili 0–1,
			// z_sup 0), 2 is the final end (fili 2–3, z_sup 1), and 3 is both. Any other value
			// leaves the new beam's offset arrays at their defaults. Wire offsets are copied only
			// when the source holds more than three of them.
			if (opt_scost == 1 || opt_scost == 3)
			{
				if (trave_orig.scostamenti_fili.Length > 3)
				{
					this.trave.scostamenti_fili[0] = trave_orig.scostamenti_fili[0];
					this.trave.scostamenti_fili[1] = trave_orig.scostamenti_fili[1];
				}
				this.trave.scostamenti_z_sup[0] = trave_orig.scostamenti_z_sup[0];
			}
			if (opt_scost == 2 || opt_scost == 3)
			{
				if (trave_orig.scostamenti_fili.Length > 3)
				{
					this.trave.scostamenti_fili[2] = trave_orig.scostamenti_fili[2];
					this.trave.scostamenti_fili[3] = trave_orig.scostamenti_fili[3];
				}
				this.trave.scostamenti_z_sup[1] = trave_orig.scostamenti_z_sup[1];
			}
			// Sets this wrapper's numero, whereas trave_from_trave renumbers the inner trave; zero
			// or negative keeps the current number.
			if (numero_new > 0)
				this.numero = numero_new;
			return 1;
		}
		//
		public int trave_from_trave(ref clTrave trave_orig, double Lnew, int opt_scost, int numero_new)
		{
			this.trave = new clTrave();
			if (trave_orig == null)
				return 0;
			this.trave.legno = trave_orig.legno;
			this.trave.b = trave_orig.b;
			this.trave.h = trave_orig.h;
			// Only tipo 2 carries its tipo and SezXlam over; every other source leaves the new
			// clTrave's defaults.
			if (trave_orig.tipo == 2) { this.trave.tipo = 2; this.trave.SezXlam = trave_orig.SezXlam; } // X-Lam: its pieces checked on the panel
			this.trave.numero = trave_orig.numero;
			// Only a negative Lnew falls back to the source length; Lnew = 0 gives a beam of
			// length 0.
			this.trave.L = Lnew;
			if (Lnew < 0)
				this.trave.L = trave_orig.L;
			if (opt_scost == 1 || opt_scost == 3)
			{
				if (trave_orig.scostamenti_fili.Length > 3)
				{
					this.trave.scostamenti_fili[0] = trave_orig.scostamenti_fili[0];
					this.trave.scostamenti_fili[1] = trave_orig.scostamenti_fili[1];
				}
				this.trave.scostamenti_z_sup[0] = trave_orig.scostamenti_z_sup[0];
			}
			if (opt_scost == 2 || opt_scost == 3)
			{
				if (trave_orig.scostamenti_fili.Length > 3)
				{
					this.trave.scostamenti_fili[2] = trave_orig.scostamenti_fili[2];
					this.trave.scostamenti_fili[3] = trave_orig.scostamenti_fili[3];
				}
				this.trave.scostamenti_z_sup[1] = trave_orig.scostamenti_z_sup[1];
			}
			if (numero_new > 0)
				this.trave.numero = numero_new;
			return 1;
		}
		//
		public int set_from_line(string line)
		{
			// Any non-null line returns 1, even when no token is recognised.
			if (line == null)
				return 0;
			int num = 0;
			string[] cinput = line.Split(new char[]{';'});
			for (int i = 0; i < cinput.Length; i++)
			{
				// For example "bar:12;Ni=3;Nf=7;mat=2" sets numero 12, node numbers 3 and 7 and
				// num_mat 2. Keys absent from the line keep their earlier values.
				if (cinput[i].StartsWith("bar:") || cinput[i].StartsWith("beam:"))
					this.numero = clFunctionsGen.func_converti_string_to_int(cinput[i].Replace("bar:","").Replace("beam:",""));
				else
				{
					// Only the text between the first and second '=' is used, so "label=a=b"
					// stores "a".
					string[] cp = cinput[i].Split('=');
					if (cp.Length >= 2)
					{
						if (cp[0] == "Ni")
						{
							num = clFunctionsGen.func_converti_string_to_int(cp[1]);
							// The new node carries only its number; its coordinates are not set by
							// this parse.
							this.trave.nodo3D_in = new clNodo3D();
							this.trave.nodo3D_in.numero = num;
						}
						if (cp[0] == "Nf")
						{
							num = clFunctionsGen.func_converti_string_to_int(cp[1]);
							this.trave.nodo3D_fin = new clNodo3D();
							this.trave.nodo3D_fin.numero = num;
						}
						if (cp[0] == "Nf")
						{
							num = clFunctionsGen.func_converti_string_to_int(cp[1]);
							this.trave.nodo3D_fin = new clNodo3D();
							this.trave.nodo3D_fin.numero = num;
						}
						if (cp[0] == "mat")
							this.num_mat = clFunctionsGen.func_converti_string_to_int(cp[1]);
						if (cp[0] == "section")
							this.num_sez = clFunctionsGen.func_converti_string_to_int(cp[1]);
						if (cp[0] == "label")
							this.label = cp[1];
						if (cp[0] == "tag")
							this.tag = cp[1];
						// "trave" and "trave_num" write the same field, so whichever appears later
						// in the line wins.
						if (cp[0] == "trave")
						{
							num = clFunctionsGen.func_converti_string_to_int(cp[1]);
							this.trave.numero = num;
						}
						if (cp[0] == "trave_num")
						{
							num = clFunctionsGen.func_converti_string_to_int(cp[1]);
							this.trave.numero = num;
						}
						if (cp[0] == "L")
							this.trave.L = clFunctionsGen.func_converti_string_to_db(cp[1]);
						if (cp[0] == "constrainI")
							this.constrainI = cp[1];
						if (cp[0] == "constrainF")
							this.constrainF = cp[1];
					}
				}
			}
			return 1;
		}
		//
	}
}
