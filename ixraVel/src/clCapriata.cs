using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;


using System.IO;

namespace ixraVel
{
    /// <summary>
    /// Timber roof truss: holds its member beams (tie, rafters, king post, struts, ridge beams,
    /// lateral rafters), the two supports, the load conditions and the ULS/SLS combinations. It
    /// reads and writes itself as a "capriata" XML node.
    /// </summary>
    public class clCapriata //--------------------------------------------
    {
        //variabili membro
        //dati parametrici
        public int numero;
        /// <summary>
        /// Layout selector. tipo_changed handles 0 as the classic truss with tie and king post and
        /// 1 as the scissors variant, matching the two names in tipi. calcola_lunghezze takes its
        /// face-referenced branch only when this is 0.
        /// </summary>
        public int tipo;
        /// <summary>
        /// Read by calcola_lunghezze. With 1, the apex is placed where the two slope rays meet, and
        /// H and eccCorr are derived from it. With 0, the slope angles are derived from L, H and
        /// eccCorr. Any other value runs neither branch, so the stored angles stay as they are.
        /// calcola_lunghezze itself forces 0 when an angle is out of range.
        /// </summary>
        public int tipo_dimensionamento;
        /// <summary>
        /// A value of 1, together with tipo 0 and tipo_dimensionamento 0, makes calcola_lunghezze
        /// rebuild the rafter geometry from member faces (tie top face, king post side face)
        /// instead of from the member axes.
        /// </summary>
        public int riferimento_dimensioni;
        public double Hax;
        public double Htot;
        public double Lax;
        /// <summary>
        /// Horizontal shift of the apex from midspan, in mm. Every geometry method computes the
        /// left horizontal run as L/2 + eccCorr. Example: L 8000 with eccCorr 500 puts the apex at
        /// x 4500 and leaves 3500 for the right rafter.
        /// </summary>
        public double eccCorr;
        /// <summary>
        /// Slope of the right rafter in degrees; alfafin_rad converts it to radians.
        /// calcola_lunghezze reads it in mode 1 and overwrites it, rounded to 2 decimals, in mode
        /// 0.
        /// </summary>
        public double alfafin;
        /// <summary>
        /// Slope of the left rafter in degrees, read and overwritten under the same rules as
        /// alfafin. imposta_unioni copies it into the rotation of the left rafter inside the left
        /// tie joint.
        /// </summary>
        public double alfain;
        /// <summary>
        /// Support switch for genera_modello. 1 releases the horizontal constraint of node 1 (left
        /// support), 2 releases that of node 2 (right support), and any other value leaves both
        /// supports with the full descriptor.
        /// </summary>
        public int carrello;
        /// <summary>
        /// Written to XML rounded to 3 decimals and read back. sisma_Fa_Wa below follows the same
        /// rule and starts at -1.
        /// </summary>
        public double sisma_Fa_Wa_espl;
        public int opt_sollecitazioni;
        public int opt_tratti_rigidi;
        public double alfa_xy;
        /// <summary>
        /// Set back to 0 at the start of every get_bar_loads call.
        /// </summary>
        public double massa_sismica;
        /// <summary>
        /// The three wind values are filled by vento_calcola_parametri from the project wind data.
        /// The two pressures are saved rounded to 3 decimals; vento_rad is saved without rounding.
        /// get_bar_loads and get_nodal_loads multiply vento_sopravento and vento_sottovento by deck
        /// areas to get the wind forces. When wind is off in the project, all three keep their
        /// previous values.
        /// </summary>
        public double vento_rad;
        public double vento_sopravento;
        public double vento_sottovento;
        public string descrizione = "capriata";
        public string nome = "capriata";
        public string materiale = "legno";
        /// <summary>
        /// 1 marks the truss as present; it is saved and read as the "esiste" attribute.
        /// </summary>
        public int    esiste      = 1;
        /// <summary>
        /// Timber grade of the whole truss. inizializza copies its classe onto every member, and
        /// imposta_unione0 copies it onto the members of unione0.
        /// </summary>
        public clMaterialeLegno legno = new clMaterialeLegno();
        /// <summary>
        /// Display names indexed by tipo: index 0 is the classic layout, index 1 the scissors one.
        /// </summary>
        public string[] tipi = { "classica", "scissors"};
        //variabili non salvate
        public int tv = 1;
        public int pg = 1;
        public int stampa = 1;
        public string tag = "";
        /// <summary>
        /// Both symmetry switches are saved. With simmetria_carichi equal to 1, get_bar_loads
        /// copies the right rafter's deck spans onto the left rafter before computing its deck
        /// geometry.
        /// </summary>
        public int simmetria_geom = 1;
        public int simmetria_carichi = 1;
        /// <summary>
        /// Saved and read as an attribute.
        /// </summary>
        public int Lsolai_puntoni_auto = 1;
        /// <summary>
        /// Span and rise in mm. calcola_lunghezze raises them to at least 1000 and 200.
        /// </summary>
        public double L      = 8000.0;
        public double H      = 2000.0;
        /// <summary>
        /// Support data. inizializza writes indices 0, 1, 3 and 4, and copies app_in[0] into both
        /// width and height of both support beams.
        /// </summary>
        public double[] app_in = new double[]{ 200, 200, 600, 0, 0, 0};
        /// <summary>
        /// Data of the right support, laid out like app_in. inizializza copies indices 0, 1 and 3
        /// from app_in and sets index 4 to 10.
        /// </summary>
        public double[] app_fin = new double[]{200, 200, 600, 0, 0, 0 };
        /// <summary>
        /// Saved and read as an attribute only.
        /// </summary>
        public int opt_sagomature = 1;
        /// <summary>
        /// Support members. inizializza numbers them from the truss number and sizes both from
        /// app_in and app_fin. xml_write skips a support that is null.
        /// </summary>
        public clAstaGen appoggio_iniziale = new clAstaGen();
        public clAstaGen appoggio_finale = new clAstaGen();

        /// <summary>
        /// Reference joint of the truss. It holds the support reinforcement connectors, the service
        /// class and ductility that imposta_unioni copies to every joint of this truss, the check
        /// status fields, and the report XML that many methods append messages to.
        /// </summary>
        public clUnione unione0  = new clUnione();
        /// <summary>
        /// Member objects of the truss. genera_modello turns the tie, rafters, king post and struts
        /// into frame beams. The two ridge beams and the lateral rafters are not modelled: they
        /// only feed loads to the apex through get_nodal_loads and get_bar_loads.
        /// </summary>
        public clTrave catena    = new clTrave();
        public clTrave puntone_dx = new clTrave();
        public clTrave puntone_sx = new clTrave();
        public clTrave monaco    = new clTrave();
        public clTrave saetta_dx = new clTrave();
        public clTrave saetta_sx = new clTrave();
        public clTrave colmo     = new clTrave();
        public clTrave colmo2     = new clTrave();
        public clTrave puntone_laterale = new clTrave();
        /// <summary>
        /// Saved and read as an attribute.
        /// </summary>
        public int solai_simmetrici = 1;

        /// <summary>
        /// Default section depth and width in mm. inizializza first replaces non-positive values
        /// with 240 and 200, assigns the pair to every member, and then gives the rafters and the
        /// tie their own depths.
        /// </summary>
        public double h_tipo = 200;
        public double b_tipo = 200;
        /// <summary>
        /// Truss-level loads, saved and read under a "carichi" node. The load-building methods read
        /// each member's own carichi list instead.
        /// </summary>
        public List<clCarico> carichi = new List<clCarico>();
   
        /// <summary>
        /// Load source. 0 means member forces are given directly and no conditions are needed; 1
        /// means the deck load is carried along the rafters; 2 means it is carried by the ridge
        /// beams. genera_condizioni_calcolo_default picks the deck from the right rafter or from
        /// the first ridge beam to match.
        /// </summary>
        public int carichi_opt        = 1;
        /// <summary>
        /// Each of these three switches, when above 0, makes genera_condizioni_calcolo_default
        /// create the wind, snow or seismic conditions in turn.
        /// </summary>
        public int carico_vento_opt = 1;
        public int carico_neve_opt = 1;
        public int carico_sisma_opt = 1;
        /// <summary>
        /// With carico_sisma_opt above 0, a positive value adds a Y seismic condition and the extra
        /// rows of the seismic combination matrix.
        /// </summary>
        public int sisma_Y_opt = 1;
        public double r_Aeffcolmo = 0.25;
        public double sisma_Fa_Wa = -1;
        /// <summary>
        /// Seven display options, not saved.
        /// </summary>
        public double[] opt_visualizza = new double[7];
        /// <summary>
        /// ULS combinations. Each coeff_comb has one entry per load condition, matched by position
        /// in Condizioni_Carico. Under the default order, indices 0 and 1 are therefore self weight
        /// and permanent.
        /// </summary>
        public List<clCombinazioneCarico> Combinazioni_Carico = new List<clCombinazioneCarico>();
        /// <summary>
        /// Load conditions in the order built by genera_condizioni_calcolo_default. A condition's
        /// position is its index into every combination's coefficient array.
        /// </summary>
        public List<clCondizioneCarico> Condizioni_Carico     = new List<clCondizioneCarico>();
        /// <summary>
        /// SLS combinations, rebuilt by genera_combinazioni_calcolo_default as one rare and one
        /// quasi-permanent combination.
        /// </summary>
        public List<clCombinazioneCarico> Combinazioni_Carico_SLE = new List<clCombinazioneCarico>();

        //risultati di calcolo
        public double[] coeff_sicurezza_SLU = new double[] {-1, -1, -1, -1};
        /// <summary>
        /// As in the SLU array above, -1 means not computed. imposta_report_verifiche treats an SLE
        /// value in [0, 1) as a failure and a negative one as not run.
        /// </summary>
        public double   coeff_sicurezza_SLE = -1;

        /// <summary>
        /// Anchoring point triple (x, y, z). It is saved and read back as the "Pin" attribute.
        /// </summary>
        private double[] _Pin = new double[3];  //terna di ancoraggio
        /// <summary>
        /// End point triple, saved and read as the "Pfin" attribute in the same '|'-joined form as
        /// Pin.
        /// </summary>
        public double[] Pfin = new double[3];
        public List<double[]> Transformations = new List<double[]>();
        /// <summary>
        /// Sized to Condizioni_Carico.Count + 1 by the load methods, one slot more than there are
        /// conditions.
        /// </summary>
        public double[] Pesi = new double[1];
        /// <summary>
        /// Member list of the truss in the order the methods expect. The load, report and volume
        /// loops walk through it and skip entries whose esiste is 0.
        /// </summary>
        public List<clTrave> travi = new List<clTrave>();
        /// <summary>
        /// Joints belonging to this truss. genera_unioni refills it and tipo_changed empties it.
        /// </summary>
        public List<clUnione> Unioni = new List<clUnione>();
        public string blkname
        {
            // The block name follows numero, so renumbering a truss changes its block name.
            get { return "capriata-" + numero.ToString(); } set {}
        }
        //calcola angolo iniziale in radianti a partire dal valore in gradi
        public double alfain_rad()
        {
            // Example: alfain 30 gives 30·π/180 ≈ 0.5236 rad.
            return (Math.PI * alfain / 180.0);
        }
        //calcola angolo finale in radianti a partire dal valore in gradi
        public double alfafin_rad()
        {
            return (Math.PI * alfafin / 180.0);
        }
        //metodi
        //ritorna la lunghezza massima totale del corrente
        public double Lmax()
        {
            //puntoni
            double dx_sx = puntone_sx.Pin[0] - (0.5 * puntone_sx.h / Math.Sin(Math.Abs(puntone_sx.pendenza())));
            // Each rafter end is pushed outward by half the rafter depth divided by the sine of
            // its slope: the left end to the left, the right end to the right. Example: depth 320
            // at a slope of 30° adds 160/0.5 = 320 mm beyond Pin[0].
            double dx_dx = puntone_dx.Pin[0] + (0.5 * puntone_dx.h / Math.Sin(Math.Abs(puntone_dx.pendenza())));

            //min(dx_sx, catena_pin_x) ; max(dx_dx , catena_pfin_x)
            double x0 = Math.Min(dx_sx, catena.Pin[0]);
            // With no tie, only the rafter edges set the ends.
            if (catena.esiste == 0) x0 = dx_sx;
            // The right end is the larger of the right rafter edge and the tie end; the result is
            // the horizontal distance between the two ends. Example: x0 = -320 and x1 = 8320 give
            // 8640.
            double x1 = Math.Max(dx_dx, catena.Pfin[0]);
            if (catena.esiste == 0) x1 = dx_dx;
            return (x1 - x0);
        }
        /// <summary>
        /// Wraps _Pin. The setter stores the given array itself, so the caller and the truss share
        /// the same array.
        /// </summary>
        public double[] Pin
        {
            get { return _Pin; }
            set { _Pin = value; }
        } 
        /// <summary>
        /// Example: numero 3 gives capriata_input_3.dax inside frmMain.DirTmp. The setter discards
        /// any value.
        /// </summary>
        public string filename_dati_input
        {
            get
            {
                string filename_tmp = "capriata_input_" + numero.ToString() + ".dax";
                return System.IO.Path.Combine(frmMain.DirTmp, filename_tmp);
            }
            set { }
        }
        /// <summary>
        /// All temp files live in frmMain.DirTmp. Example: numero 3, tipo_tab "N", bar 2 gives
        /// capriata_out_3_N_bar2.dax.
        /// </summary>
        public string filename_datibar_out(int num_bar,string tipo_tab)
        {
            string filename_tmp = "capriata_out_" + numero.ToString() + "_" + tipo_tab + "_bar" + num_bar.ToString() + ".dax";
            return System.IO.Path.Combine(frmMain.DirTmp, filename_tmp);
        }
        /// <summary>
        /// Example: numero 2 and numtrave 5 give capriata_2_vertrave_5.dax in frmMain.DirTmp.
        /// </summary>
        public string filename_dati_verifica_trave(int numtrave)
        {
            string filename_tmp = "capriata_" + numero.ToString() + "_vertrave_" + numtrave.ToString() + ".dax";
            return System.IO.Path.Combine(frmMain.DirTmp, filename_tmp);
        }
        /// <summary>
        /// Example: numero 2 gives capriata_2_ctb.dax in frmMain.DirTmp.
        /// </summary>
        public string filename_corrispondenza_travi_beam()
        {
            string filename_tmp = "capriata_" + numero.ToString() + "_ctb.dax";
            return System.IO.Path.Combine(frmMain.DirTmp, filename_tmp);
        }
        /// <summary>
        /// An empty in_out drops that part. Example: numero 3 with "" gives "capriata_3_", with
        /// "out" gives "capriata_out_3_".
        /// </summary>
        public string filename_basename(string in_out)
        {
            string basename= "capriata_";
            if(in_out != "") basename += in_out + "_";
            basename += numero.ToString() + "_";
            return basename; 
        }
        /// <summary>
        /// Example: numero 3 gives capriata_out_3.dax. The setter discards any value.
        /// </summary>
        public string filename_dati_output
        {
            get
            {
                string filename_tmp = "capriata_out_" + numero.ToString() + ".dax";
                return System.IO.Path.Combine(frmMain.DirTmp, filename_tmp);
            }
            set { }
        }
        /// <summary>
        /// Modello di calcolo della capriata classica sugli assi delle aste, nel piano XZ (mm): nodo 1 appoggio
        /// sinistro, 2 destro, 3 colmo (dove get_nodal_loads porta i carichi del colmo), 4 piede del monaco sulla
        /// catena, 5 e 6 sui puntoni dove arrivano le saette (inclinate di saetta.Rxy sulla verticale, 45° fuori da
        /// 30..90). Cerniere nel piano (RY) al piede dei puntoni, al colmo del puntone destro, ai capi di monaco e
        /// saette; catena continua. Appoggi a cerniera, a carrello (X libera) quello indicato da carrello. Imposta
        /// Pin, Pfin, L, Ltravever, vincoli e nodi delle aste (e la posizione dei colmi) e restituisce i beam
        /// (numero 1000*asta+k).
        /// </summary>
        public List<clBeam> genera_modello(List<clNodo3D> nodi)
        {
            // x of the apex and of the king post foot. Example: L 8000 with eccCorr 0 gives 4000,
            // so node 3 sits at (4000, 0, H).
            double Lin = L / 2.0 + eccCorr;
            // Creates a node with the given number and x, z coordinates (y keeps its default),
            // appends it to the caller's list and returns it. nodi therefore ends up holding every
            // node in creation order.
            Func<int, double, double, clNodo3D> nodo = (n, x, z) => { clNodo3D nd = new clNodo3D(); nd.numero = n; nd.x = x; nd.z = z; nodi.Add(nd); return nd; };
            clNodo3D n1 = nodo(1, 0, 0), n2 = nodo(2, L, 0), n3 = nodo(3, Lin, H);
            // Both supports start from the "RY" descriptor. Only the one chosen by carrello is
            // then turned into a roller by zeroing constraints[0].
            n1.constraints_from_descr("RY");
            n2.constraints_from_descr("RY");
            if (carrello == 1) n1.constraints[0] = 0;
            if (carrello == 2) n2.constraints[0] = 0;
            // Struts enter the model only together with the tie, and only when at least one of
            // them exists.
            bool bsaette = catena.esiste == 1 && saetta_sx.esiste + saetta_dx.esiste > 0;
            // Node 4 is the point on the tie under the apex. It exists when both the tie and the
            // king post exist, or when struts are modelled; otherwise it stays null, and the
            // members that need it are skipped further down.
            clNodo3D n4 = (catena.esiste == 1 && monaco.esiste == 1) || bsaette ? nodo(4, Lin, 0) : null;
            clNodo3D n5 = null, n6 = null;
            if (bsaette && saetta_sx.esiste == 1)
            {
                // Strut angle from the vertical, in radians. Rxy is used only from 30 up to 90 (90
                // excluded); any other value falls back to 45°.
                double a = (saetta_sx.Rxy >= 30 && saetta_sx.Rxy < 90 ? saetta_sx.Rxy : 45) * Math.PI / 180;
                // Length along the strut from node 4 to where it meets the left rafter, from
                // solving t·cos a = H·(Lin − t·sin a)/Lin. Example: L 8000, H 2000, a 45° gives t
                // ≈ 1885.6, so node 5 lands at about (2666.7, 1333.3), which lies on the rafter
                // line z = H·x/Lin.
                double t = H / (Math.Cos(a) + H * Math.Sin(a) / Lin);
                n5 = nodo(5, Lin - t * Math.Sin(a), t * Math.Cos(a));
            }
            if (bsaette && saetta_dx.esiste == 1)
            {
                double a = (saetta_dx.Rxy >= 30 && saetta_dx.Rxy < 90 ? saetta_dx.Rxy : 45) * Math.PI / 180;
                // The same solution mirrored for the right rafter, using the right run L − Lin;
                // node 6 is placed to the right of node 4.
                double t = H / (Math.Cos(a) + H * Math.Sin(a) / (L - Lin));
                n6 = nodo(6, Lin + t * Math.Sin(a), t * Math.Cos(a));
            }
            // ridge beams (not in the model: their loads reach node 3): from the ridge along +Y and -Y, sloping down by Rxy
            colmo.Pin = new double[] { Lin, 0, H };
            // Example: colmo.L 3000 with Rxy 0 gives Pfin (Lin, 3000, H). With Rxy 10 the end
            // moves to y ≈ 2954 and drops by 3000·sin 10° ≈ 521 mm.
            colmo.Pfin = new double[] { Lin, colmo.L * Math.Cos(colmo.Rxy * Math.PI / 180), H - colmo.L * Math.Sin(colmo.Rxy * Math.PI / 180) };
            colmo2.Pin = new double[] { Lin, 0, H };
            // colmo2 mirrors colmo on the negative Y side, using its own length and Rxy.
            colmo2.Pfin = new double[] { Lin, -colmo2.L * Math.Cos(colmo2.Rxy * Math.PI / 180), H - colmo2.L * Math.Sin(colmo2.Rxy * Math.PI / 180) };
            List<clBeam> beams = new List<clBeam>();
            // One row per modelled member: the member, its end release at the start, its end
            // release at the end, and its node chain from start to end. Null nodes in a chain are
            // dropped in the loop below.
            List<object[]> aste = new List<object[]>
            {
                new object[] { catena, "", "", new[] { n1, n4, n2 } },
                new object[] { puntone_sx, "RY", "", new[] { n1, n5, n3 } },
                new object[] { puntone_dx, "RY", "RY", new[] { n2, n6, n3 } },
                new object[] { monaco, "RY", "RY", new[] { n4, n3 } },
                new object[] { saetta_sx, "RY", "RY", new[] { n4, n5 } },
                new object[] { saetta_dx, "RY", "RY", new[] { n4, n6 } },
            };
            foreach (object[] a in aste)
            {
                clTrave t = (clTrave)a[0];
                // Absent intermediate nodes are removed. Example: a rafter with no strut node
                // becomes the single chain n1 to n3.
                List<clNodo3D> nt = ((clNodo3D[])a[3]).Where(n => n != null).ToList();
                // A member that is disabled, or whose chain keeps fewer than two nodes (such as
                // the king post when node 4 is null), produces no beams and keeps its previous
                // geometry.
                if (t.esiste != 1 || nt.Count < 2) continue;
                t.constrainI = (string)a[1];
                t.constrainF = (string)a[2];
                // The ends are the first and last nodes of the chain; intermediate nodes only
                // split the member into several beams.
                t.nodo3D_in = nt[0];
                t.nodo3D_fin = nt[nt.Count - 1];
                t.Pin = new double[] { t.nodo3D_in.x, 0, t.nodo3D_in.z };
                t.Pfin = new double[] { t.nodo3D_fin.x, 0, t.nodo3D_fin.z };
                // Length rounded to the millimetre. Ltravever gets the same value; get_bar_loads
                // later divides deck forces by Ltravever to get loads per metre. Example: n1 (0,
                // 0) to n3 (4000, 2000) gives 4472.
                t.L = Math.Round(clFunctionsGen.geomDistance3DPoints(t.nodo3D_in, t.nodo3D_fin), 0);
                t.Ltravever = t.L;
                t.MatrX = null;
                t.capriata_numero = numero;
                // Beams built from the member and its node chain. Each beam takes the member
                // number as both its material number and its section number.
                foreach (clBeam b in clFunctionExtra.trave_get_list_beam_from_ListNodi3D(t, nt, 0, 1, ""))
                {
                    b.num_mat = t.numero;
                    b.num_sez = t.numero;
                    beams.Add(b);
                }
            }
            return beams;
        }
        /// <summary>
        /// ricalcola lunghezze travi inclinate
        /// modifica luci per rendere uguali i tetti (caso pendenza1=pendenza2)
        /// </summary>
        public void calcola_lunghezze()
        {
            // Left horizontal run, computed further down once eccCorr is settled.
            double Lin;

            // Local support points for mode 1: the left support at the origin and the right
            // support at (L, 0). This local Pin hides the property of the same name inside this
            // method.
            double[] Pin = new double[]{ 0,0};
            double[] Pcol = new double[] { L, 0 };

            double alfa_in = alfain_rad();
            double alfa_fin = alfafin_rad();

            double[] Puntoni_ptaIn;
            double[] Puntoni_Ptaint;
            double[] PuntoniIn_dxx;

            //controllo globale sulla geometria della capriata
            if (L <= 1000) L = 1000;
            if (H <= 200) H = 200;
            // Angles of 3° or less, or above 60°, fall back to deriving the angles from L and H
            // (mode 0).
            if (alfafin <= 3 || alfain <= 3) tipo_dimensionamento = 0;
            if(alfafin > 60 || alfain > 60) tipo_dimensionamento = 0;
            
            // Mode 1: the apex is where two rays from the supports, at the given angles, meet. The
            // rays are 1e4 mm long, so they must cross within that reach.
            if (tipo_dimensionamento == 1 )
            {
                //ripartizione rettangolo -> parametri punto di intersezione
                Puntoni_ptaIn = clFunctionsGen.geomPolar(Pin, alfa_in, 1e4);
                // Ray from the right support at π − alfa_fin, pointing back over the span.
                // Example: both angles 30° and L 8000 make the rays meet at (4000, 2309.4), giving
                // H 2309.4 and eccCorr 0.
                PuntoniIn_dxx = clFunctionsGen.geomPolar(Pcol, Math.PI - alfa_fin, 1e4);

                Puntoni_Ptaint = clFunctionsGen.geomInters(0, Pin, Puntoni_ptaIn, Pcol, PuntoniIn_dxx);
                // The rays do not meet (e.g. parallel), so the code falls back to mode 0 with the
                // current H.
                if (Puntoni_Ptaint == null)
                {
                    tipo_dimensionamento = 0;
                }
                else
                {
                    // H is the height of the meeting point above the left support, and eccCorr is
                    // its offset from midspan. Example: alfain 45°, alfafin 30°, L 8000: x = (8000
                    // − x)·tan 30° gives x ≈ 2928, so H ≈ 2928 and eccCorr ≈ −1072.
                    H = Puntoni_Ptaint[1] - Pin[1];
                    eccCorr = Puntoni_Ptaint[0] - L / 2.0;
                }
                //controllo lunghezza effettiva puntoni
                //verifica che la lunghezza di ogni puntone non sia
                //superiore alla luce
                if (Math.Abs(eccCorr) >= L / 2.0) eccCorr = 0;
            }
            //---
            Lin = (L / 2.0) + eccCorr;
            // Also runs when mode 1 or the angle limits switched to 0 above; the angles are then
            // rebuilt from the current H and eccCorr.
            if (tipo_dimensionamento == 0 )
            {
                // Example: L = 8000, H = 2000, eccCorr = 0 gives atan(2000/4000) = 26.57° on both
                // sides.
                alfa_in = Math.Atan(H / Lin);
                // Right slope from the right run L − Lin.
                alfa_fin = Math.Atan(H / (L - Lin));
                // Angles stored in degrees, rounded to 2 decimals. Example: atan(0.5) = 0.46365
                // rad gives 26.57.
                alfain = Math.Round((180 * alfa_in / Math.PI), 2);
                alfafin = Math.Round((180 * alfa_fin / Math.PI), 2);
            }
            
            // Axis lengths: the tie equals the span, and each rafter is the hypotenuse of its run
            // and H. Example: Lin 4000 and H 2000 give sqrt(4000² + 2000²) ≈ 4472.1 for the left
            // rafter.
            catena.L = L;
            puntone_sx.L = Math.Sqrt((Lin * Lin) + (H * H));
            Lin = (L / 2.0) + eccCorr;
            // Example: eccCorr 500 and L 8000 leave a right run of 3500, giving sqrt(3500² +
            // 2000²) ≈ 4031.1.
            puntone_dx.L = Math.Sqrt((L - Lin) * (L - Lin) + (H * H));
            // King post length runs from the tie (its half depth and elevation removed) up to the
            // apex height.
            monaco.L = H - (catena.h / 2.0) - catena.Pin[2];

            // Classic truss measured to member faces. The rafter axes are rebuilt from the tie top
            // face and the king post side face, which overrides the axis lengths computed just
            // above.
            if (tipo_dimensionamento == 0 && tipo == 0 && riferimento_dimensioni == 1)
            {
                // Vertical rise from the tie top face to the king post offset point under the
                // apex. The esiste factors drop the term of a missing tie or king post. Example: H
                // 2000, tie depth 240, king post offset 200 give 1560.
                double tmp_deltaH = H - (catena.esiste * catena.h) - (monaco.esiste * monaco.scostamenti_fili[2]);
                double tmp_deltaL_sx = (L / 2.0) + eccCorr - (catena.esiste * catena.scostamenti_fili[0]) - (monaco.esiste * monaco.h / 2.0);
                alfain = Math.Atan(tmp_deltaH / tmp_deltaL_sx);
                // A non-positive horizontal run would make atan meaningless, so the angle is
                // forced vertical.
                if (tmp_deltaL_sx <= 0) alfain = Math.PI / 2.0;
                // Right run measured from the right support: half the span minus eccCorr, less the
                // tie end offset and half the king post width. Example: L 8000, eccCorr 0, offset
                // 200, king post depth 240 give 3680.
                double tmp_deltaL_dx = ((L / 2.0) - eccCorr) - (catena.esiste * catena.scostamenti_fili[2]) - (monaco.esiste * monaco.h / 2.0);
                alfafin = Math.Atan(tmp_deltaH / tmp_deltaL_dx);
                if (tmp_deltaL_dx <= 0) alfafin = Math.PI;

                //gestione solo per Puntone sx
                double[] p1 = new double[] { (catena.esiste * catena.scostamenti_fili[0]), (catena.esiste * catena.h) };
                //punto generico su asse x che rappresenta l'estremità superiore dell'elemento giuntante....
                double[] p2 = new double[] { p1[0] + 1000, p1[1] + 0 };
                // Upper reference point of the left rafter: the king post's left face, at the apex
                // height minus the king post offset. Example: L 8000, eccCorr 0, king post depth
                // 240, H 2000 and offset 200 give (3880, 1800), while p1 with tie offset 200 and
                // tie depth 240 is (200, 240).
                double[] p1p = new double[] { ((L / 2.0) + eccCorr) - (monaco.esiste * monaco.h / 2.0), H - (monaco.esiste * monaco.scostamenti_fili[2]) };
                //punto generico su asse x che rappresenta l'inizio del puntone sx
                double[] p2p = new double[] { p1p[0] + 0, p1p[1] - 1000 };
                // gestione retta con intersezioni asse centrale puntone
                alfain = clFunctionsGen.geomAngle(p1, p1p);
                // Offset by half the rafter depth perpendicular to the face, giving the rafter
                // centreline.
                double[] p1_agg = clFunctionsGen.geomPolar(p1, alfain - (Math.PI / 2.0), puntone_sx.h / 2.0);
                // A second point 1000 mm further along the face direction, so that the two points
                // define the rafter centreline.
                double[] p2_agg = clFunctionsGen.geomPolar(p1_agg, alfain, 1000);
                // The centreline is clipped between the tie top line and the king post face. Its
                // length and start point become the rafter geometry.
                p1_agg = clFunctionsGen.geomInters(0, p1_agg, p2_agg, p1, p2);
                // Upper end of the centreline, where it crosses the vertical line of the king post
                // face. The previous call has already moved p1_agg onto the tie top line, so both
                // clipped ends are in place before the length is taken.
                p2_agg = clFunctionsGen.geomInters(0, p1_agg, p2_agg, p1p, p2p);
                // Example with the numbers above: the face line from (200, 240) to (3880, 1800)
                // has slope atan(1560/3680) ≈ 22.97°. The rafter length is the distance between
                // the two clipped points, rounded to the mm.
                puntone_sx.L = Math.Round(clFunctionsGen.geomDistance(p1_agg, p2_agg), 0);
                // Only the rafter's start point is set here, with y 0; its end point keeps its
                // previous value.
                puntone_sx.Pin = new double[] { p1_agg[0], 0, p1_agg[1] };

                // The right rafter is worked in a frame measured from the right support: x values
                // here are distances from that support, mirroring the left-rafter construction.
                double[] p1p_dx = new double[] { ((L / 2.0) - eccCorr) - (monaco.esiste * monaco.h / 2.0), H - (monaco.esiste * monaco.scostamenti_fili[2]) };
                //punto generico su asse x che rappresenta l'inizio del puntone dx
                double[] p2p_dx = new double[] { p1p_dx[0], p1p_dx[1] - 1000 };
                p1 = new double[] { (catena.esiste * catena.scostamenti_fili[2]), (catena.esiste * catena.h) };
                //punto generico su asse x che rappresenta l'estremità superiore dell'elemento giuntante....
                p2 = new double[] { p1[0] + 1000, p1[1] + 0 };
                // Face slope of the right rafter, found like the left one: from the tie offset
                // point to the king post face point.
                alfafin = clFunctionsGen.geomAngle(p1, p1p_dx);
                p1_agg = clFunctionsGen.geomPolar(p1, alfafin - (Math.PI / 2.0), puntone_dx.h / 2.0);
                p2_agg = clFunctionsGen.geomPolar(p1_agg, alfafin, 1000);
                p1_agg = clFunctionsGen.geomInters(0, p1_agg, p2_agg, p1, p2);
                p2_agg = clFunctionsGen.geomInters(0, p1_agg, p2_agg, p1p_dx, p2p_dx);
                puntone_dx.L = Math.Round(clFunctionsGen.geomDistance(p1_agg, p2_agg), 0);
                // Pin x comes from the mirrored frame, so it holds a distance from the right
                // support.
                puntone_dx.Pin = new double[] { p1_agg[0], 0, p1_agg[1] };

                // geomAngle gives radians here. The values are stored back in degrees rounded to 2
                // decimals, as the rest of the class expects.
                alfain = Math.Round((180 * alfain / Math.PI), 2);
                // Example: 0.4009 rad becomes 22.97°.
                alfafin = Math.Round((180 * alfafin / Math.PI), 2);
            }
            return;
        }
        /// <summary>
        /// Derives the windward, leeward and friction wind values on the two pitches from the
        /// project wind data and the current rafter slopes. The results are the per-area wind
        /// values that get_bar_loads and get_nodal_loads use.
        /// </summary>
        public void vento_calcola_parametri(ref clProgetto Progetto)
        {
            // Wind off: the three wind fields keep whatever values they already had.
            if (Progetto.ParametriCalcolo.vento_esiste == 0) return;
            //defnizione condizioni vento
            double angolo_sx    = puntone_sx.pendenza();
            // Both slopes are taken from the rafter objects as they are at the time of the call.
            double angolo_dx = puntone_dx.pendenza();
           
            // Number of existing rafters, passed to the pressure coefficient lookup.
            int count = puntone_dx.esiste + puntone_sx.esiste;

            // The two lookups differ only in the slope passed and in the boolean: true for the
            // left rafter, false for the right one. Each coefficient is rounded to 2 decimals.
            double cp10 = clFunctionsGen.vento_coeff_cp_parete(0, angolo_sx, true, count, 0, 2);
            cp10 = Math.Round(cp10, 2);
            double cp20 = clFunctionsGen.vento_coeff_cp_parete(0, angolo_dx, false, count, 0, 2);
            cp20 = Math.Round(cp20, 2);
            //riassetto
            double vento_parilassa = Progetto.ParametriCalcolo.vento_pressione;
            if (Progetto.ParametriCalcolo.vento_cp > 0)
                vento_parilassa /= Progetto.ParametriCalcolo.vento_cp;
            if (Progetto.ParametriCalcolo.vento_pressione_espl > 0)
                vento_parilassa = Progetto.ParametriCalcolo.vento_pressione_espl;

            // Divided by 1000 and rounded to 2 decimals. Example: base 1000 with cp10 = 0.4 gives
            // 0.40.
            vento_sopravento = Math.Round(cp10 * vento_parilassa / 1000.0,2);
            vento_sottovento = Math.Round(cp20  * vento_parilassa / 1000.0,2);
            // Friction term on the same reference pressure. Example: coefficient 0.04 on 750 gives
            // 0.03.
            vento_rad = Math.Round(Progetto.ParametriCalcolo.vento_coeff_attrito * vento_parilassa / 1000.0,2);
        }
        /// <summary>
        /// Returns the support reinforcement connector of unione0, creating it only when absent. It
        /// is called on init and after xml_read, so repeated calls do not add duplicates.
        /// </summary>
        public clConnettore rinforzi_appoggi()
        {
            //cerca viti su unione 0
            clConnettore vb = clFunctionsGen.func_find_connettore("tag-connettore_appoggi",0,ref unione0.bulloni);
            // A connector that is found is returned as it stands; its size and spacing are not
            // reset.
            if (vb != null) return vb;
            //creo un pacco viti (100 mm rispetto all'estremità del puntone)
            vb = new clConnettore();
            // New connector with 160 mm screws of diameter 7. Both dist_a1 and dist_a2 are 100,
            // the 100 mm named in the comment above.
            vb.tipo = 2;
            vb.vite_gambo = 0;
            vb.L = 160;
            vb.Lsec = 160;
            vb.d = 7;
            vb.tag = "connettore_appoggi";
            // Takes the next free connector number in unione0.bulloni.
            vb.numero = clFunctionsGen.get_num_new_connettore(ref unione0.bulloni,1);
            vb.tipi_esclusi = "01346";
            vb.nome = "rinforzo appoggi";
            vb.descrizione = "connettori di rinforzo agli appoggi";
            vb.dist_a1 = 100;
            vb.dist_a2 = 100;
            vb.esiste_show = 1;
            vb.pg1_show = "|a1|a2|gamboF|";
            unione0.bulloni.Add(vb);
            return vb;
        }
        /// <summary>
        /// Resets the truss to defaults. Most members become new objects, but saetta_sx and
        /// puntone_laterale keep their instances. travi is rebuilt in a fixed order.
        /// </summary>
        public void inizializza(ref clProgetto Progetto)
        {
            // Works on the current unione0. This method replaces unione0 only when it is null, so
            // the support connector added here survives the reset.
            rinforzi_appoggi();
            catena    = new clTrave();
            puntone_dx = new clTrave();
            puntone_sx = new clTrave();
            monaco    = new clTrave();
            saetta_dx = new clTrave();
            colmo     = new clTrave();
            colmo2     = new clTrave();
            colmo2.esiste = 0;
            puntone_laterale.esiste = 0;
            // The list is emptied before it is refilled, so member objects replaced above are no
            // longer reachable through travi.
            travi.Clear();
            travi.Add(catena);
            travi.Add(puntone_sx);
            travi.Add(puntone_dx);
            travi.Add(monaco);
            travi.Add(saetta_sx);
            travi.Add(saetta_dx);
            travi.Add(colmo);
            travi.Add(colmo2);
            travi.Add(puntone_laterale);

            // Non-positive defaults are replaced before they are copied into every member: width
            // 200, depth 240.
            if (b_tipo <= 0) b_tipo = 200;
            if (h_tipo <= 0) h_tipo = 240;
            //numero travi
            int i   = 0;
            catena.nome    = "catena";
            puntone_dx.nome = "puntone_dx";
            puntone_sx.nome = "puntone_sx";
            monaco.nome    = "monaco";
            saetta_dx.nome = "saetta_dx";
            saetta_sx.nome = "saetta_sx";
            colmo.nome     = "colmo";
            colmo2.nome = "colmo 2";
            puntone_laterale.tag = "puntoni_laterali";
            puntone_laterale.nome = "puntoni_laterali";
            // forma 3 makes get_nodal_loads count three lateral rafters when it sums their self
            // weight.
            puntone_laterale.forma = 3;
            // The tie gets a fresh steel data object on every reset.
            catena.asta_acciaio_data = new clAstaAcciaio();
            // Numbering follows list order: catena 1, puntone_sx 2, puntone_dx 3, monaco 4,
            // saetta_sx 5, saetta_dx 6, colmo 7, colmo 2 8, lateral rafters 9.
            foreach (clTrave t in travi)
            {
                i++;
                t.numero = i;
                t.b = b_tipo;
                t.h = h_tipo; ;
                t.legno.classe = legno.classe;
                // Tags equal the names, e.g. "puntone_sx". get_bar_loads tests name prefixes such
                // as "puntone" and "colmo", and the tag prefix "puntoni_laterali".
                t.tag = t.nome;
            }
            // Set after the common loop so the rafters (320) and the tie (240) differ from h_tipo.
            puntone_dx.h = 320;
            puntone_sx.h = 320;
            catena.h = 240;
            puntone_dx.carico_solaio_opt = 1;
            puntone_sx.carico_solaio_opt = 1;
            // In face mode calcola_lunghezze reads the tie offsets at indices 0 and 2 as the x
            // positions of the left and right tie top-face points.
            catena.scostamenti_fili[0] = 200;
            catena.scostamenti_fili[2] = 200;

            saetta_dx.scostamenti_fili[0] = 200;
            saetta_sx.scostamenti_fili[0] = 200;

            saetta_sx.scostamenti_z_sup[0] = 50;
            saetta_dx.scostamenti_z_sup[0] = 50;

            // calcola_lunghezze subtracts this 200 mm offset from H in face mode. The first ridge
            // beam gets offset 0 and tipo 1.
            monaco.scostamenti_fili[2] = 200;
            colmo.scostamenti_fili[0] = 0;
            colmo.tipo = 1;

            //solai per carichi linearizzati
            double L_tmp_dx = 3000;
            // Deck spans of 3000 mm on both sides and at both ends of each rafter. get_bar_loads
            // may later overwrite the left rafter's spans from the right one.
            double L_tmp_sx = 3000;
            puntone_dx.Carico_solaio.solaio_Lfin_dx = L_tmp_dx;
            puntone_dx.Carico_solaio.solaio_Lfin_sx = L_tmp_sx;
            puntone_dx.Carico_solaio.solaio_Lin_dx = L_tmp_dx;
            puntone_dx.Carico_solaio.solaio_Lin_sx = L_tmp_sx;
            puntone_sx.Carico_solaio.solaio_Lfin_dx = L_tmp_dx;
            puntone_sx.Carico_solaio.solaio_Lfin_sx = L_tmp_sx;
            puntone_sx.Carico_solaio.solaio_Lin_dx = L_tmp_dx;
            puntone_sx.Carico_solaio.solaio_Lin_sx = L_tmp_sx;

            //assegnazione numerica legata alla capriata
            appoggio_finale.numero = (numero*100) + 1;
            appoggio_iniziale.numero = (numero * 100) + 2;

            appoggio_finale.esiste = 1;
            appoggio_iniziale.esiste = 1;
            // app_in indices 0 and 1 become 350 and 250 and are mirrored into app_fin together
            // with index 3 = −1. Index 4 is set to 10 on both sides, and index 2 keeps its
            // previous value.
            app_in[0] = 350;
            app_in[1] = 250;
            app_in[3] = -1;
            app_fin[0] = app_in[0];
            app_fin[1] = app_in[1];
            app_fin[3] = app_in[3];
            app_in[4] = 10;
            app_fin[4] = 10;
            appoggio_iniziale.tipo_asta  = 2;
            appoggio_finale.tipo_asta = 2;

            // Both supports take app_in[0] as width and app_fin[0] as depth, both 350 after the
            // lines above.
            appoggio_iniziale.b = app_in[0];
            appoggio_finale.b = app_in[0];
            appoggio_iniziale.h = app_fin[0];
            appoggio_finale.h = app_fin[0];

            // unione0 is rebuilt only when null; it then receives the standard, the service class
            // and the required ductility from the project.
            if (unione0 == null) unione0 = new clUnione();
            unione0.Norma = Progetto.ParametriCalcolo.Norma;
            unione0.classe_servizio = Progetto.ParametriCalcolo.classe_servizio;
            unione0.duttilita_richiesta = Progetto.ParametriCalcolo.duttilita_richiesta_unioni;
            // Set both before and after inizializza_default, so these values hold whatever that
            // call assigns.
            unione0.fuoco_show = 1;
            unione0.fuoco_tf = 30;
            unione0.fuoco_verifica_opt = 1;
            // "capriata_tipo" is the placeholder type that imposta_unione0 treats as not yet set
            // up, so a later imposta_unione0 call reinitialises this joint.
            unione0.tipo = "capriata_tipo";
            unione0.inizializza_default();
            unione0.fuoco_show = 1;
            unione0.fuoco_tf = 30;
            unione0.fuoco_verifica_opt = 1;
            //flag capriata
            unione0.capriata_num = numero;
            unione0.tag = "unione0";
            // Every member records the truss number, as genera_modello also does.
            foreach (clTrave t in travi) t.capriata_numero = numero;
        } // -------------------------------fine inizializza
        /// <summary>
        /// Copies the computed member forces of the linked truss member into trave.carichi. Return
        /// values: the number of loads copied on success; 1 if trave is not linked (empty
        /// CDS_asta3D_num); 0 if trave is null; -2 member not found, -3 member disabled, -4 no
        /// computed forces.
        /// </summary>
        public int trave_importa_sollecitazioni_da_capriata(ref clTrave trave,bool bmessage,bool bcopy_geom)
        {
            if (trave == null) return 0;
            if (trave.CDS_asta3D_num == "") return 1;
            int ret = 0; //0 trave importata; -1 capriata non definita; -2 trave non trovata
            //dettagli trave
            int num_trave = clFunctionsGen.func_converti_string_to_int(trave.CDS_asta3D_num);
            clTrave trave_capriata = clFunctionsGen.func_Find_trave_legno("", num_trave, ref travi);
            if (trave_capriata == null) ret = -2;
            else if (trave_capriata.esiste == 0) ret = -3;
            else if (trave_capriata.carichiCDS == null) ret = -4;
            else
            {
                // With bcopy_geom, the section and the timber class are copied as well as the
                // forces.
                if (bcopy_geom)
                {
                    trave.b = trave_capriata.b;
                    trave.h = trave_capriata.h;
                    trave.legno.classe = trave_capriata.legno.classe;
                }
                //acquisizione delle sollecitazioni principali globali
                trave.carichi.Clear();  
                foreach (clCarico c in trave_capriata.carichiCDS)
                {
                    // CDS_nodoIn selects the end: -1 imports nothing, 1 keeps only loads at the
                    // start (xpos_abs 0), 0 keeps only loads past the start.
                    if (trave.CDS_nodoIn == -1) break;
                    if (trave.CDS_nodoIn == 1 && c.xpos_abs > 0) continue;
                    if (trave.CDS_nodoIn == 0 && c.xpos_abs == 0) continue;
                        // The same load objects are added, not copies, so a later change to one of
                        // them shows up in both members.
                        trave.carichi.Add(c);
                }
                // Example: with CDS_nodoIn −1 the loop stops at once and ret is 0. Because the
                // warning below needs CDS_nodoIn >= 0, no message appears.
                ret = trave.carichi.Count;
            }
            // Warns only for linked ends (CDS_nodoIn >= 0). When ret is 0 the header is replaced
            // by the short text.
            if (bmessage && ret <= 0 && trave.CDS_nodoIn >= 0)
            {
                string msg = "Attenzione! Impossibile importare le sollecitazioni dalla capriata per la trave n. " + trave.numero.ToString() + ":\n";
                if (ret == -2) msg += " trave " + trave.CDS_asta3D_num + " della capriata non trovata";
                if (ret == -3) msg += " trave " + trave.CDS_asta3D_num + " della capriata non esiste nel modello";
                if (ret == -4) msg += " trave " + trave.CDS_asta3D_num + " della capriata non ha sollecitazioni calcolate";
                if (ret == 0) msg = " trave " + trave.CDS_asta3D_num + " della capriata non ha sollecitazioni calcolate";
                System.Windows.Forms.MessageBox.Show(msg, "import carichi da capriata", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return ret;
        }
        /// <summary>
        /// Copies only the section and timber class from the linked member. Return codes match
        /// trave_importa_sollecitazioni_da_capriata, with 0 also covering a completed copy.
        /// </summary>
        public int trave_copia_da_capriata(ref clTrave trave, bool bmessage, bool bcopy_geom)
        {
            // There is no early return for an empty CDS_asta3D_num here; the text goes through the
            // same conversion and lookup as any other.
            if (trave == null) return 0;
            int ret = 0; //0 trave importata; -1 capriata non definita; -2 trave non trovata
            //dettagli trave
            int num_trave = clFunctionsGen.func_converti_string_to_int(trave.CDS_asta3D_num);
            clTrave trave_capriata = clFunctionsGen.func_Find_trave_legno("", num_trave, ref travi);
            // A member with no computed forces blocks even this geometry-only copy, returning −4.
            if (trave_capriata == null) ret = -2;
            else if (trave_capriata.esiste == 0) ret = -3;
            else if (trave_capriata.carichiCDS == null) ret = -4;
            else
            {
                // Section and timber class are copied; the target member's loads are left
                // untouched.
                trave.b = trave_capriata.b;
                trave.h = trave_capriata.h;
                trave.legno.classe = trave_capriata.legno.classe;
            }
            if (bmessage && ret <= 0)
            {
                string msg = "Attenzione! Impossibile copiare i dati dalla capriata per la trave n. " + trave.numero.ToString() + ":\n";
                if (ret == -2) msg += " trave " + trave.CDS_asta3D_num + " della capriata non trovata";
                if (ret == -3) msg += " trave " + trave.CDS_asta3D_num + " della capriata non esiste nel modello";
                if (ret == -4) msg += " trave " + trave.CDS_asta3D_num + " della capriata non ha sollecitazioni calcolate";
                if (ret == 0) msg = " trave " + trave.CDS_asta3D_num + " della capriata non ha sollecitazioni calcolate";
                System.Windows.Forms.MessageBox.Show(msg, "import dati da capriata", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return ret;
        }
        /// <summary>
        /// tipo 0 is the classic truss with tie and king post. tipo 1 (scissors) has neither, and
        /// its struts act as lower chords. Joints are cleared in both cases.
        /// </summary>
        public void tipo_changed()
        {
            // Joints depend on the layout, so any change of tipo discards them; genera_unioni
            // builds them again.
            Unioni.Clear();
            if (tipo == 0)
            {
                saetta_dx.descrizione = "saetta destra";
                saetta_sx.descrizione = "saetta sinistra";
                // For the classic layout the struts keep their existence flags and angles; only
                // the tie and the king post are switched back on.
                catena.esiste = 1;
                monaco.esiste = 1;
            }
            if (tipo == 1)
            {
                catena.esiste = 0;
                monaco.esiste = 0;
                saetta_dx.esiste = 1;
                saetta_sx.esiste = 1;
                // −1 lies outside 30..90, so wherever genera_modello models these members it uses
                // its 45° fallback for them.
                saetta_dx.Rxy = -1;
                saetta_sx.Rxy = -1;
                saetta_dx.descrizione = "corrente inf. dx";
                saetta_sx.descrizione = "corrente inf. sx";
            }
        }
        /// <summary>
        /// Checks that conditions and combinations cover every load present and regenerates them
        /// when they do not. Returns 0 if nothing changed, 1 if regenerated or if forces are given
        /// directly (carichi_opt 0), 2 if there are still no conditions.
        /// </summary>
        public int verifica_condizioni_calcolo(ref clParCalcolo ParCalcolo, ref clStruttura_platform_frame struttura_platformframe)
        {
            // res turns false when a member load has no matching condition. ret is the value
            // returned at the end.
            bool res = true;
            int ret = 0;
            clCondizioneCarico ccar;
            if (Condizioni_Carico == null) genera_condizioni_calcolo_default(ref ParCalcolo,ref struttura_platformframe);
            if (carichi_opt == 0) return 1;  //sollecitazioni già calcolate.. non c'è bisogno di condizioni e combinazioni
            if (Condizioni_Carico.Count == 0)
            {
                genera_condizioni_calcolo_default(ref ParCalcolo,ref struttura_platformframe);
            }
            if (Condizioni_Carico == null) return 2;
            if (Condizioni_Carico.Count == 0) return 2;
            //
            bool b_pp = true;
            // Lookup keys have the form "tag-" plus the condition tag. These four flags record
            // which basic conditions exist before the member loads are scanned.
            if (clFunctionsGen.func_find_condizione("tag-pp", 0, ref Condizioni_Carico) == null) b_pp = false;
            bool b_perm = true;
            if (clFunctionsGen.func_find_condizione("tag-perm",0, ref Condizioni_Carico) == null) b_perm = false;
            bool b_neve = true; 
            if (clFunctionsGen.func_find_condizione("tag-neve", 0, ref Condizioni_Carico) == null) b_neve = false;
            bool b_sisma = true; 
            if (clFunctionsGen.func_find_condizione("tag-sisma", 0, ref Condizioni_Carico) == null) b_sisma = false;
            //allineamento classe di servizio delle condizioni
            foreach (clCondizioneCarico c in Condizioni_Carico)
                c.carico.classe_servizio = ParCalcolo.classe_servizio;
            // Only enabled members count. A missing condition for any of their loads marks the set
            // as stale.
            foreach (clTrave trave in travi)
            {
                if (trave == null) continue;
                if (trave.esiste == 0) continue;
                foreach (clCarico c in trave.carichi)
                {
                    string tag_var = "";
                    // Any load kind without a matching condition marks the set as stale.
                    if (c.carico_pp != 0) if (!b_pp) res = false; 
                    if (c.carico_perm != 0) if (!b_perm) res = false;
                    if (c.carico_neve_espl != 0) if (!b_neve) res = false;
                    // With seismic analysis on, any load on an enabled member requires the seismic
                    // condition.
                    if (ParCalcolo.calcolo_sismico == 1) if (!b_sisma) res = false;
                    if (c.carico_var != 0)
                    {
                        // Example: cat_var 2 builds "tag-variabile-2", the key for the tag
                        // "variabile-2" that genera_condizioni_calcolo_default gives such
                        // conditions.
                        tag_var = "tag-variabile-" + c.cat_var.ToString();
                        ccar = clFunctionsGen.func_find_condizione(tag_var, 0, ref Condizioni_Carico);
                        if (ccar == null)
                        {
                            res = false;
                            // break leaves only this member's load loop. res stays false, so for
                            // every later member the check below stops the loop at its first load.
                            break;
                        }
                    }
                    if (c.carico_neve != 0 || c.carico_neve_espl  != 0)
                    {
                        tag_var = "tag-neve";
                        ccar = clFunctionsGen.func_find_condizione(tag_var, 0, ref Condizioni_Carico);
                        if (ccar == null)
                        {
                            res = false;
                            break;
                        }
                    }
                    if (res == false) break;
                } //carichi trave
            } //travi capriata
            //possibili carichi da vento nodali
            bool bo = true;
            clCondizioneCarico cn;
            // With wind off in the project, each wind condition found under "tag-vento-" plus an
            // index is removed, and its removal forces regeneration.
            if (ParCalcolo.vento_esiste == 0)
            {
                for (int w = 0; w < ParCalcolo.vento_condizioni.Count; w++)
                {
                    cn = clFunctionsGen.func_find_condizione("tag-vento-" + w.ToString(), 0, ref Condizioni_Carico);
                    if (cn != null)
                    {
                        Condizioni_Carico.Remove(cn);
                        bo = false;
                    }
                }
            }
            else
            {
                // With wind on, every index of vento_condizioni must find a condition; a miss
                // forces regeneration.
                for (int w = 0; w < ParCalcolo.vento_condizioni.Count; w++)
                {
                    cn = clFunctionsGen.func_find_condizione("tag-vento-" + w.ToString(), 0, ref Condizioni_Carico);
                    if (cn == null)
                    {
                        bo = false;
                    }
                }
            }
            //

            if (res == false || bo == false)
            {
                // Both lists are regenerated after the dialog. genera_condizioni_calcolo_default
                // may itself ask about user conditions, and cancelling that question keeps the
                // existing conditions.
                System.Windows.Forms.MessageBox.Show("Attenzione ! Sono state inserite delle nuove condizioni di carico.\n Le combinazioni verranno rigenerate in automatico",
                    "controllo combinazioni", MessageBoxButtons.OK);
                genera_condizioni_calcolo_default(ref ParCalcolo, ref struttura_platformframe);
                genera_combinazioni_calcolo_default(ref ParCalcolo, ref struttura_platformframe,true);
                ret = 1;
            }           
            //rigenera automatico combinazioni
            if (Combinazioni_Carico.Count == 0 || (ParCalcolo.calcolo_sismico == 1 && Combinazioni_Carico.Count < 9))
            {
                // Seismic analysis with fewer than 9 ULS combinations also triggers regeneration,
                // of the combinations only.
                genera_combinazioni_calcolo_default(ref ParCalcolo, ref struttura_platformframe,true);
                ret = 1; 
            }
            //rigenera automatico condizioni e combinazioni
            bool bfound = false;
            foreach(clCondizioneCarico c in Condizioni_Carico)
            {
                // Eccentricity conditions are valid only when sisma_ecc_acc_tipo is 1. Finding one
                // under type 0 regenerates everything and returns at once.
                if (c.tag.StartsWith("eccsisma") && ParCalcolo.sisma_ecc_acc_tipo == 0 && ParCalcolo.calcolo_sismico == 1)
                {
                    genera_condizioni_calcolo_default(ref ParCalcolo, ref struttura_platformframe);
                    genera_combinazioni_calcolo_default(ref ParCalcolo, ref struttura_platformframe,true);
                    MessageBox.Show("Sono state rigenerate le condizioni e le combinazioni di calcolo di default");
                    return 1;
                }
                if (c.tag.StartsWith("eccsisma")) bfound = true;   //una condizione "eccentricità" trovata
            }
            // No accidental-eccentricity conditions are asked for: the truss's default conditions make none (its
            // seismic loads go to every "sism" condition), so asking for them regenerated everything at each run.
            return ret;
        }
        /// <summary>
        /// Adds a user condition in family 1 and returns its new number.
        /// </summary>
        public int condizione_add()
        {
            clCondizioneCarico c = new clCondizioneCarico();
            // The number comes from get_num_new_condizione over the current list.
            int num = clFunctionsGen.get_num_new_condizione(ref Condizioni_Carico);
            c.numero = num;
            c.descrizione = "cond. utente n." + num.ToString();
            c.famiglia = 1;
            Condizioni_Carico.Add(c);
            return num;
        }
        public int combinazione_add()
        {
            clCombinazioneCarico comb = new clCombinazioneCarico();
            // Next free number among the existing combinations.
            int num = clFunctionsGen.get_num_new_combinazione(ref Combinazioni_Carico);
            comb.numero = num;
            comb.descrizione = "comb n." + num.ToString();
            // Sized to the current condition count. Conditions added later are not covered.
            comb.coeff_comb = new double[Condizioni_Carico.Count];
            comb.tipo = 0;
            // With 0 or 1 conditions every coefficient stays 0.
            if (Condizioni_Carico.Count > 1)
            {
                // Defaults assume index 0 is self weight (1.3) and index 1 is permanent (1.5).
                comb.coeff_comb[0] = 1.3;
                comb.coeff_comb[1] = 1.5;
            }
            Combinazioni_Carico.Add(comb);
            return num;
        }
        /// <summary>
        /// Rebuilds the default conditions. The fixed order matters: index 0 is self weight and
        /// index 1 is permanent, and genera_combinazioni_calcolo_default writes its 1.3 and 1.5 at
        /// those positions. Each variable group gets its own famiglia, which decides which loads
        /// lead together in a combination.
        /// </summary>
        public void genera_condizioni_calcolo_default(ref clParCalcolo ParCalcolo, ref clStruttura_platform_frame struttura)
        {
            int cs = Condizioni_Carico.Count;
            List<clCondizioneCarico> condizioni_utente = new List<clCondizioneCarico>();
            string msg = "";
            foreach (clCondizioneCarico c in Condizioni_Carico)
            {
                // Collects the conditions flagged utente. The question below is asked only when
                // there is at least one.
                if (c.utente) condizioni_utente.Add(c);
            }
            DialogResult dres;
            if (condizioni_utente.Count > 0)           
            {
                msg = "Sono presenti condizioni di carico definite 'utente'.\nVuoi mantenerle (SI) o eliminarle (NO)?";
                dres = MessageBox.Show(msg, "rigenera condizioni di carico", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                // Cancel leaves the existing conditions untouched. No leaves only the defaults.
                if (dres == DialogResult.Cancel) return;
                if (dres == DialogResult.No) condizioni_utente.Clear();
            }
            // From here the list is rebuilt in order: pp, perm, deck variable, snow, wind
            // directions, seismic, then one condition per load category found on the members.
            Condizioni_Carico.Clear();
            //creo condizioni di carico
            //pp
            clCondizioneCarico cc = new clCondizioneCarico();
            // Self weight: number 1, category 0, durata 0, famiglia 0. The permanent condition
            // follows with number 2, category 1 and the same durata and famiglia.
            cc.numero = 1;
            cc.ncat = 0;
            cc.descrizione = "peso proprio";
            cc.tag = "pp";
            cc.carico.durata = 0;
            cc.famiglia = 0;
            Condizioni_Carico.Add(cc);
            //perm
            cc = new clCondizioneCarico();
            cc.numero = 2;
            cc.ncat = 1;
            cc.descrizione = "permanente";
            cc.tag = "perm";
            cc.carico.durata = 0;
            cc.famiglia = 0;
            Condizioni_Carico.Add(cc);
            //loop solaio
            string key_cat = "";
            //var
            List<int> fam_list = new List<int>();
            // Each generated variable group increments fam_start before use, so the first group
            // gets famiglia 2. Example with deck, snow, two wind directions and seismic: families
            // 2, 3, 4, 5 and 6.
            int fam_start = 1;
            // Deck used for the roof variable load. It stays null when carichi_opt is 0, and then
            // no roof variable condition is made.
            clSolaioLegno solaio_loaded = null;
            // Without structure data the list holds only pp and perm, and no combinations are
            // rebuilt.
            if (struttura == null)
            {
                unione0.xml_add_msg_marked("Impossibile generare le condizioni di carico:\n dati strruttura mancanti", "genera_condizioni", "genera condizioni di carico", "verifica", true);
                return;
            }
            // Called whenever loads come from decks, before any deck is looked up.
            if (carichi_opt > 0) struttura.archivio_solai_check(1);
            //puntone dx 
            if (carichi_opt == 1)
            {
                // With carichi_opt 1 the deck is the one whose number is stored on the right
                // rafter. An unknown number falls back to the first deck, whose number is then
                // written back.
                solaio_loaded = clFunctionsGen.func_find_solaioLegno("", puntone_dx.Carico_solaio.solaio_numero, ref struttura.SolaiLegno);
                if (solaio_loaded == null)
                {
                    // Falls back to the first deck. This requires at least one deck in
                    // struttura.SolaiLegno.
                    solaio_loaded = struttura.SolaiLegno[0];
                    puntone_dx.Carico_solaio.solaio_numero = solaio_loaded.numero;
                }
            }
            // With carichi_opt 2 the deck comes from the first ridge beam. On fallback both ridge
            // beams receive the first deck's number.
            if (carichi_opt == 2)
            {
                solaio_loaded = clFunctionsGen.func_find_solaioLegno("", colmo.Carico_solaio.solaio_numero, ref struttura.SolaiLegno);
                if (solaio_loaded == null)
                {
                    solaio_loaded = struttura.SolaiLegno[0];
                    colmo.Carico_solaio.solaio_numero = solaio_loaded.numero;
                    colmo2.Carico_solaio.solaio_numero = solaio_loaded.numero;
                }
            }
            if (solaio_loaded != null)
            {
                // Roof variable load: category 9, tag "var", and durata taken from the deck's
                // variable-load durata.
                fam_start++;
                cc = new clCondizioneCarico();
                cc.numero = clFunctionsGen.get_num_new_condizione(ref Condizioni_Carico);
                cc.ncat = 9;
                cc.descrizione = "variabile copertura";
                cc.tag = "var";
                cc.carico.durata = solaio_loaded.carico.carico_var_durata;
                cc.famiglia = fam_start;
                Condizioni_Carico.Add(cc);
            }
            if (carico_neve_opt > 0)
            {
                fam_start++;
                cc = new clCondizioneCarico();
                cc.numero = clFunctionsGen.get_num_new_condizione(ref Condizioni_Carico);
                cc.ncat = 11;
                cc.descrizione = "neve";
                // Altitude above 1000 m selects snow category 12 instead of 11, which changes the
                // psi factors.
                if (ParCalcolo.neve_z_slm > 1000)
                {
                    cc.descrizione += " > 1000 mlsm";
                    cc.ncat = 12;
                }
                if (ParCalcolo.neve_z_slm <= 1000)
                {
                    cc.descrizione += " <= 1000 mlsm";
                }
                cc.tag = "neve";
                // Snow takes durata 3, which makes it an ordinary variable load in the combination
                // generator.
                cc.carico.durata = 3;
                cc.famiglia = fam_start;
                Condizioni_Carico.Add(cc);
            }
            //vento
            if (carico_vento_opt > 0)
            {
                if (ParCalcolo.vento_condizioni == null)
                    ParCalcolo.vento_condizioni = new List<clVentoCondizione>();
                // With no wind directions defined, two defaults (0° and 180°) are added to the
                // shared ParCalcolo, so other users see them too.
                if (ParCalcolo.vento_condizioni.Count < 1)
                {
                    clVentoCondizione cvento = new clVentoCondizione();
                    cvento.numero = 1;
                    cvento.direzione = 0;
                    cvento.descrizione = "vento +X";
                    ParCalcolo.vento_condizioni.Add(cvento);
                    cvento = new clVentoCondizione();
                    cvento.numero = 2;
                    cvento.descrizione = "vento -X";
                    cvento.direzione = 180;
                    ParCalcolo.vento_condizioni.Add(cvento);
                }
                // One condition per wind direction, each in its own family. Example: the two
                // default directions give the tags "vento_0" and "vento_180".
                foreach (clVentoCondizione cvento in ParCalcolo.vento_condizioni)
                {
                    fam_start++;
                    cc = new clCondizioneCarico();
                    cc.numero = clFunctionsGen.get_num_new_condizione(ref Condizioni_Carico);
                    cc.ncat = 10;
                    cc.descrizione = cvento.descrizione;
                    if (cc.descrizione == "")
                        cc.descrizione = "vento " + cvento.direzione.ToString() + "°";
                    // Tags "vento_0" and "vento_180" are the keys the load methods look for.
                    cc.tag = "vento_" + cvento.direzione.ToString();
                    cc.carico.durata = 3;
                    cc.famiglia = fam_start;
                    Condizioni_Carico.Add(cc);
                }
            }
            //sisma
            if (carico_sisma_opt > 0)
            {
                // Seismic X: category 14 and durata 4. Durata 4 keeps it out of the ordinary ULS
                // leads.
                fam_start++;
                cc = new clCondizioneCarico();
                cc.numero = clFunctionsGen.get_num_new_condizione(ref Condizioni_Carico);
                cc.ncat = 14;
                cc.descrizione = "sisma X";
                cc.tag = "sismaX";
                cc.carico.durata = 4;
                cc.famiglia = fam_start;
                Condizioni_Carico.Add(cc);
                // Y and vertical seismic share the family of X, so they never lead against each
                // other.
                if (sisma_Y_opt > 0)
                {
                    cc = new clCondizioneCarico();
                    cc.numero = clFunctionsGen.get_num_new_condizione(ref Condizioni_Carico);
                    cc.ncat = 14;
                    cc.descrizione = "sisma Y";
                    cc.tag = "sismaY";
                    cc.carico.durata = 4;
                    cc.famiglia = fam_start;
                    Condizioni_Carico.Add(cc);
                }
                // Vertical seismic condition, only when the project enables it.
                if (ParCalcolo.sisma_verticale_opt > 0)
                {
                    cc = new clCondizioneCarico();
                    cc.numero = clFunctionsGen.get_num_new_condizione(ref Condizioni_Carico);
                    cc.ncat = 14;
                    cc.descrizione = "sisma vert.";
                    cc.tag = "sismaZ";
                    cc.carico.durata = 4;
                    cc.famiglia = fam_start;
                    Condizioni_Carico.Add(cc);
                }
            }
            //creo condizioni di carico che non esistono ancora
            foreach (clTrave trave in travi)
            {
                // Only loads of enabled members can create extra conditions.
                if (trave == null) continue;
                if (trave.esiste == 0) continue;
                foreach (clCarico c in trave.carichi)
                {
                    key_cat = "";
                    // Example: a load tagged "perm" builds "tag-perm" and finds the permanent
                    // condition, so nothing is added for it.
                    key_cat = "tag-" + c.tag;
                    // Variable loads are matched by category: ncat = cat_var + 2.
                    if (c.tag.StartsWith("var")) key_cat = "ncat-" + (c.cat_var + 2).ToString();
                    cc = clFunctionsGen.func_find_condizione(key_cat, 0, ref Condizioni_Carico);
                    if (cc == null)
                    {
                        cc = new clCondizioneCarico();
                        cc.numero = clFunctionsGen.get_num_new_condizione(ref Condizioni_Carico);
                        cc.carico.cat_var = c.cat_var;
                        // Example: cat_var 1 gives ncat 3, and the description comes from
                        // Arr_categoria[3].
                        cc.ncat = cc.carico.cat_var + 2;
                        // Description indexed by category, so Arr_categoria must have an entry at
                        // cat_var + 2.
                        cc.descrizione = cc.carico.Arr_categoria[cc.ncat];
                        // Families here count from 1 by the number of conditions added in this
                        // loop, independent of fam_start: the first gets 1, the second 2.
                        cc.famiglia = fam_list.Count + 1;
                        fam_list.Add(cc.famiglia);
                        // Every category condition created here gets durata 2.
                        cc.carico.durata = 2;
                        // Only categories 0..7 have a readable name. A failed lookup keeps the
                        // plain category description.
                        if (cc.carico.cat_var > -1 && cc.carico.cat_var < 8)
                        {
                            try
                            {
                                cc.descrizione = "var. " + cc.carico.ArrCat1str[cc.carico.cat_var] + "(" + cc.carico.Arr_categoria[cc.ncat] + ")";
                            } catch { }
                        }
                        Condizioni_Carico.Add(cc);
                        // The tag is set after the condition is added: "variabile-" plus cat_var,
                        // e.g. "variabile-1", the form verifica_condizioni_calcolo searches for.
                        cc.tag = "variabile-" + cc.carico.cat_var.ToString();
                    }
                }
            }//fine loop condizioni
            if (Condizioni_Carico.Count == 0)
            {
                if (Combinazioni_Carico != null)
                    Combinazioni_Carico.Clear();
                return;
            }
            // Combinations are rebuilt, with clearing, after every completed regeneration.
            genera_combinazioni_calcolo_default(ref ParCalcolo,ref struttura,true);
        }
        /// <summary>
        /// Builds the ULS list from scratch and two SLS combinations. Weights: 1.3 self weight, 1.5
        /// permanent, 1.5 for the leading variable, 1.5·psi0 for accompanying ones (rounded to 2
        /// decimals), and 1 for everything with psi2 on the variables in seismic combinations.
        /// Example: psi0 = 0.7 gives 1.05.
        /// </summary>
        public void genera_combinazioni_calcolo_default(ref clParCalcolo ParCalcolo,ref clStruttura_platform_frame struttura,bool bclearall)
        {
            int cs = Combinazioni_Carico.Count;
            // A new list replaces the old one, so earlier combinations are dropped even when
            // bclearall is false.
            Combinazioni_Carico = new List<clCombinazioneCarico>();
            if (Condizioni_Carico == null)
                genera_condizioni_calcolo_default(ref ParCalcolo,ref struttura);
            if(Condizioni_Carico.Count == 0)
                genera_condizioni_calcolo_default(ref ParCalcolo,ref struttura);
            //combinazioni SLE
            Combinazioni_Carico_SLE = new List<clCombinazioneCarico>();
            clCombinazioneCarico comb = new clCombinazioneCarico();
            //SLU
            ParCalcolo.opt_genera_cmb_SLU_default = 1;
            if (bclearall)
                Combinazioni_Carico.Clear();
            clCondizioneCarico cc;
            // Every coeff_comb below is sized to this count; entry k belongs to
            // Condizioni_Carico[k].
            int num_cond = Condizioni_Carico.Count;
            int nc = 0;
            double psi_tmp = 0;
            bool b_done_neve = false;
            // One wind condition is assumed per entry of vento_condizioni.
            int nvento = ParCalcolo.vento_condizioni.Count;
            // With wind disabled on the truss, nvento is 0 and the blocks that loop over wind
            // indices produce nothing.
            if (carico_vento_opt == 0) nvento = 0;
            for (int w = 0; w < Condizioni_Carico.Count; w++)
            {
                // True when any condition tag contains "neve".
                if (Condizioni_Carico[w].tag.Contains("neve")) b_done_neve = true;
            }
            //solo permanenti
            comb = new clCombinazioneCarico();
            // numero first takes nc and is overwritten after Add with the list count, so
            // combinations end up numbered 1, 2, 3 in list order.
            comb.numero = nc++;
            comb.coeff_comb = new double[num_cond];
            comb.tipo = 0;
            // Index 0 is assumed to be self weight, as the default order gives.
            comb.coeff_comb[0] = 1.3;
            // Permanent-only combination. With the default list, perm gets 1.5 and every variable,
            // wind and seismic condition gets 0.
            for (int w = 1; w < Condizioni_Carico.Count; w++)
            {
                // Only conditions with durata 0 (permanent) are loaded in this combination.
                if (Condizioni_Carico[w].tipo == 0 && Condizioni_Carico[w].carico.durata == 0)
                    comb.coeff_comb[w] = 1.5;
                else
                    comb.coeff_comb[w] = 0;
            }
            comb.descrizione = "SLU solo permanenti";
            Combinazioni_Carico.Add(comb);
            comb.numero = Combinazioni_Carico.Count;
            //2
            bool boVar = false;
            for (int w = 1; w < Condizioni_Carico.Count; w++)
            {
                // Ordinary variable loads have durata 1 to 3; durata-4 conditions do not count.
                // Example: the default snow and wind conditions have durata 3, so either of them
                // makes boVar true.
                if (Condizioni_Carico[w].tipo == 0 && Condizioni_Carico[w].carico.durata < 4 && Condizioni_Carico[w].carico.durata > 0)
                {
                    boVar = true;
                }
            }
            if (boVar)
            {
                if (ParCalcolo.opt_genera_cmb_SLU_default == 0)
                {
                    comb = new clCombinazioneCarico();
                    comb.numero = nc++;
                    comb.coeff_comb = new double[num_cond];
                    comb.tipo = 0;
                    comb.coeff_comb[0] = 1.3;
                    for (int w = 1; w < Condizioni_Carico.Count; w++)
                    {
                        if (Condizioni_Carico[w].tipo == 0 && Condizioni_Carico[w].carico.durata < 4)
                            comb.coeff_comb[w] = 1.5;
                        else
                            comb.coeff_comb[w] = 0;
                    }
                    Combinazioni_Carico.Add(comb);
                    comb.numero = Combinazioni_Carico.Count;
                }
                //--------------------
                if (ParCalcolo.opt_genera_cmb_SLU_default == 1)
                {
                    // Starts at 2 to skip self weight and permanent, which keep fixed factors.
                    for (int w = 2; w < Condizioni_Carico.Count; w++)
                    {
                        // Each ordinary variable condition leads one combination; wind, seismic
                        // and durata-4 conditions never lead here.
                        cc = Condizioni_Carico[w];
                        if (cc.tag.Contains("sisma") || cc.tag.Contains("vento")) continue;
                        if (cc.carico.durata == 4) continue;
                        comb = new clCombinazioneCarico();
                        comb.numero = nc++;
                        comb.coeff_comb = new double[num_cond];
                        comb.tipo = 0;
                        comb.coeff_comb[0] = 1.3;
                        comb.coeff_comb[1] = 1.5;
                        // The description starts with the leading condition and collects the names
                        // of the conditions in the same family.
                        string key_comp = "SLU " + cc.descrizione;
                        for (int z = 2; z < Condizioni_Carico.Count; z++)
                        {
                            // Every condition from index 2 starts at 1.5; seismic, wind and
                            // durata-4 conditions are then set to 0.
                            comb.coeff_comb[z] = 1.5;
                            if (Condizioni_Carico[z].tag.Contains("sisma")) comb.coeff_comb[z] = 0;
                            if (Condizioni_Carico[z].tag.Contains("vento")) comb.coeff_comb[z] = 0;
                            if (Condizioni_Carico[z].carico.durata == 4) comb.coeff_comb[z] = 0;
                            // Loads of the same family as the leading one keep 1.5 and are named
                            // in the description. Other families are reduced by psi0.
                            if (w != z && comb.coeff_comb[z] > 0)
                            {
                                if (cc.famiglia != Condizioni_Carico[z].famiglia)
                                {
                                    // Example: the roof variable load leads in family 2, and snow
                                    // in family 3 with psi0 0.5 gets round(1.5·0.5, 2) = 0.75.
                                    psi_tmp = Condizioni_Carico[z].carico.ArrValPsi0[Condizioni_Carico[z].ncat];
                                    comb.coeff_comb[z] = Math.Round(1.5 * psi_tmp, 2);
                                }
                                else
                                    key_comp += " + " + Condizioni_Carico[z].descrizione;
                            }
                        }
                        comb.descrizione = key_comp;
                        Combinazioni_Carico.Add(comb);
                        comb.numero = Combinazioni_Carico.Count;
                    } //fine --- ciclo per 2 in SLU
                    //accidentali eccezionali da usare come principali
                    for (int w = 2; w < Condizioni_Carico.Count; w++)
                    {
                        cc = Condizioni_Carico[w];
                        if (cc.tag.Contains("sisma") || cc.tag.Contains("vento")) continue;
                        // Only durata 4 loads lead here. They are the exceptional ones skipped by
                        // the previous loop.
                        if (cc.carico.durata < 4) continue;
                        comb = new clCombinazioneCarico();
                        comb.numero = nc++;
                        comb.coeff_comb = new double[num_cond];
                        comb.tipo = 0;
                        comb.coeff_comb[0] = 1.3;
                        comb.coeff_comb[1] = 1.5;
                        string key_comp = "SLU " + cc.descrizione;
                        for (int z = 2; z < Condizioni_Carico.Count; z++)
                        {
                            comb.coeff_comb[z] = 1.5;
                            if (Condizioni_Carico[z].tag.Contains("sisma")) comb.coeff_comb[z] = 0;
                            if (Condizioni_Carico[z].tag.Contains("vento")) comb.coeff_comb[z] = 0;
                            if (cc.famiglia != Condizioni_Carico[z].famiglia)
                            {
                                psi_tmp = Condizioni_Carico[z].carico.ArrValPsi0[Condizioni_Carico[z].ncat];
                                comb.coeff_comb[z] = Math.Round(1.5 * psi_tmp, 2);
                            }
                            else
                                key_comp += " + " + Condizioni_Carico[z].descrizione;
                        }
                        comb.descrizione = key_comp;
                        Combinazioni_Carico.Add(comb);
                        comb.numero = Combinazioni_Carico.Count;
                    } //fine --- ciclo per 2 in SLU
                    //vento principale
                    List<int> index_vento = new List<int>();
                    // Wind conditions are found by tag prefix from index 2 on.
                    for (int w = 2; w < Condizioni_Carico.Count; w++)
                    {
                        // Replacing "-" with "_" lets both tag spellings count as wind.
                        if (Condizioni_Carico[w].tag.Replace("-","_").StartsWith("vento_")) index_vento.Add(w);
                    }
                    for(int o = 0;o < index_vento.Count; o++)
                    {
                        // Position of the wind condition that leads this pair.
                        int oo = index_vento[o];
                        clCondizioneCarico vv = Condizioni_Carico[oo];
                        comb = new clCombinazioneCarico();
                        comb.numero = nc++;
                        comb.coeff_comb = new double[num_cond];
                        comb.tipo = 0;
                        // Wind-leading pair. Self weight at 1 and permanent at 0.8 for the
                        // favourable permanent case. The first combination has wind at 1.5, the
                        // second at 0.9.
                        comb.coeff_comb[0] = 1;
                        comb.coeff_comb[1] = 0.8;
                        // The first combination of the pair takes its minimum load duration from
                        // the project wind load.
                        comb.idurata_car_min = ParCalcolo.vento_carico.durata;
                        string key_comp1 = "SLU " + vv.descrizione + " (sfav.)";
                        for (int z = 2; z < Condizioni_Carico.Count; z++)
                        {
                            // First of the pair: non-wind, non-seismic conditions take 1.5·psi0,
                            // other wind directions 0, and the leading wind 1.5. Example: psi0 0.7
                            // gives 1.05.
                            comb.coeff_comb[z] = 0;
                            if (Condizioni_Carico[z].tag.StartsWith("sisma")) continue;
                            if (!Condizioni_Carico[z].tag.StartsWith("vento") && !Condizioni_Carico[z].tag.StartsWith("sisma"))
                            {
                                psi_tmp = Condizioni_Carico[z].carico.ArrValPsi0[Condizioni_Carico[z].ncat];
                                comb.coeff_comb[z] = Math.Round(1.5 * psi_tmp, 2);
                            }
                            if (Condizioni_Carico[z].tag.Contains("sisma")) comb.coeff_comb[z] = 0;
                            if (Condizioni_Carico[z].tag.Contains("vento") && z != oo) comb.coeff_comb[z] = 0;
                            if (Condizioni_Carico[z].tag.Contains("vento") && z == oo) comb.coeff_comb[z] = 1.5;
                        }
                        comb.descrizione = key_comp1;
                        Combinazioni_Carico.Add(comb);
                        comb.numero = Combinazioni_Carico.Count;
                        //
                        comb = new clCombinazioneCarico();
                        comb.numero = nc++;
                        comb.coeff_comb = new double[num_cond];
                        comb.tipo = 0;
                        comb.coeff_comb[0] = 1;
                        comb.coeff_comb[1] = 0.8;
                        key_comp1 = "SLU " + vv.descrizione + " (fav.)";
                        for (int z = 2; z < Condizioni_Carico.Count; z++)
                        {
                            // Second of the pair: the same accompanying values, the leading wind
                            // at 0.9, other winds and seismic at 0.
                            comb.coeff_comb[z] = 1.5;
                            if (Condizioni_Carico[z].tag.Contains("sisma")) { comb.coeff_comb[z] = 0; continue; }
                            if (!Condizioni_Carico[z].tag.StartsWith("vento"))
                            {
                                psi_tmp = Condizioni_Carico[z].carico.ArrValPsi0[Condizioni_Carico[z].ncat];
                                comb.coeff_comb[z] = Math.Round(1.5 * psi_tmp, 2);
                            }
                            if (Condizioni_Carico[z].tag.Contains("vento") && z != oo) comb.coeff_comb[z] = 0;
                            if (Condizioni_Carico[z].tag.Contains("vento") && z == oo) comb.coeff_comb[z] = 0.9;
                        }
                        comb.descrizione = key_comp1;
                        Combinazioni_Carico.Add(comb);
                        comb.numero = Combinazioni_Carico.Count;
                    } //fine --- ciclo per 2 in SLU
                } //fine if per versione definizione automatica geometri 2 no NTC
                //--------------------
            } //solo se ci sono accidentali con durata inferiore a 4 (no sisma, no neve, no vento)
            // Older wind and snow scheme, generated only when opt_genera_cmb_SLU_default is 0.
            if (ParCalcolo.opt_genera_cmb_SLU_default == 0)
            {
                //------------------------------------
                //combinazioni con vento
                //sfav
                if (nvento > 0)
                {
                    // Category index for snow in the psi table: 10 above 1000 m, 9 otherwise,
                    // offset by 2 at use.
                    int iiv = 9;
                    if (ParCalcolo.neve_z_slm > 1000) iiv = 10;
                    // With snow present, one combination per wind index j: everything at 1.5
                    // except seismic (0) and wind. Among the wind conditions, only the one whose
                    // tag, with "-" turned into "_", equals "vento_" plus j gets 1.5·psi0 from the
                    // project wind load.
                    if (b_done_neve)
                    {
                        for (int j = 0; j < nvento; j++)
                        {
                            comb = new clCombinazioneCarico();
                            comb.numero = nc++;
                            comb.coeff_comb = new double[num_cond];
                            comb.tipo = 0;

                            comb.coeff_comb[0] = 1.3;
                            comb.coeff_comb[1] = 1.5;
                            for (int k = 2; k < Condizioni_Carico.Count; k++)
                            {
                                comb.coeff_comb[k] = 1.5;
                                if (Condizioni_Carico[k].tag.Contains("sisma"))
                                    comb.coeff_comb[k] = 0;
                                else if (Condizioni_Carico[k].tag.Contains("vento"))
                                {
                                    comb.coeff_comb[k] = 0.0;
                                    if (Condizioni_Carico[k].tag.Replace("-", "_") == "vento_" + j.ToString())
                                    {
                                        // psi0 is read at index 2 + cat_var of the project wind
                                        // load.
                                        psi_tmp = 1.5 * ParCalcolo.vento_carico.ArrValPsi0[2 + ParCalcolo.vento_carico.cat_var];
                                        comb.coeff_comb[k] = Math.Round(psi_tmp, 2);
                                    }
                                }
                            }
                            Combinazioni_Carico.Add(comb);
                            comb.numero = Combinazioni_Carico.Count;
                        }
                    }
                    //favorevoli + neve
                    for (int j = 0; j < nvento; j++)
                    {
                        // Second set per wind index: snow at 1.5·psi0 of entry 2 + iiv, the
                        // matching wind at 1.5, other winds at 0, seismic at 0.
                        comb = new clCombinazioneCarico();
                        comb.numero = nc++;
                        comb.coeff_comb = new double[num_cond];
                        comb.tipo = 0;
                        comb.coeff_comb[0] = 1.3;
                        comb.coeff_comb[1] = 1.5;
                        for (int k = 2; k < Condizioni_Carico.Count; k++)
                        {
                            comb.coeff_comb[k] = 1.5;
                            if (Condizioni_Carico[k].tag.Contains("sisma"))
                                comb.coeff_comb[k] = 0;
                            else
                            {
                                if (Condizioni_Carico[k].tag.Contains("neve"))
                                {
                                    comb.coeff_comb[k] = Math.Round(1.5 * ParCalcolo.vento_carico.ArrValPsi0[2 + iiv], 2);
                                }
                                if (Condizioni_Carico[k].tag.Contains("vento"))
                                {
                                    comb.coeff_comb[k] = 0.0;
                                    if (Condizioni_Carico[k].tag.Replace("-", "_") == "vento_" + j.ToString())
                                    {
                                        comb.coeff_comb[k] = 1.5;
                                    }
                                }
                            }
                        }
                        Combinazioni_Carico.Add(comb);
                        comb.numero = Combinazioni_Carico.Count;
                    }
                }
                else //le combinazioni migliori se NON c'è vento (se non c'è vento tutto 1.5
                {
                    // Without wind: a single combination with every condition from index 2 at 1.5,
                    // seismic excluded.
                    comb = new clCombinazioneCarico();
                    comb.numero = nc++;
                    comb.coeff_comb = new double[num_cond];
                    comb.tipo = 0;
                    comb.coeff_comb[0] = 1.3;
                    comb.coeff_comb[1] = 1.5;
                    for (int k = 2; k < Condizioni_Carico.Count; k++)
                    {
                        comb.coeff_comb[k] = 1.5;
                        if (Condizioni_Carico[k].tag.Contains("sisma"))
                            comb.coeff_comb[k] = 0;
                    }
                    Combinazioni_Carico.Add(comb);
                    comb.numero = Combinazioni_Carico.Count;
                }
                //--------------------
                //definisco le combinazioni principali
                List<int> fams_list = new List<int>();
                // Families of conditions with tipo up to 1 and category 2 or higher. A family
                // above 0 enters the list only once.
                foreach (clCondizioneCarico cnd in Condizioni_Carico)
                    if (cnd.tipo <= 1 && cnd.ncat >= 2)
                    {
                        bool btmp = false;
                        foreach (int jj in fams_list)
                            if (jj == cnd.famiglia && jj > 0) btmp = true;
                        if (!btmp) fams_list.Add(cnd.famiglia);
                    }
                    
                // With more than one family, each family leads in turn at 1.5 while the others
                // drop to 1.5·psi0; seismic stays at 0.
                if (fams_list.Count > 1)
                {
                    foreach (int ll in fams_list)
                    {
                        comb = new clCombinazioneCarico();
                        comb.numero = nc++;
                        comb.coeff_comb = new double[num_cond];
                        comb.tipo = 0;

                        comb.coeff_comb[0] = 1.3;
                        comb.coeff_comb[1] = 1.5;
                        for (int k = 2; k < Condizioni_Carico.Count; k++)
                        {
                            comb.coeff_comb[k] = 1.5;
                            if (Condizioni_Carico[k].tag.Contains("sisma"))
                                comb.coeff_comb[k] = 0;
                            else
                            {
                                if (Condizioni_Carico[k].famiglia != ll)
                                {
                                    psi_tmp = Condizioni_Carico[k].carico.ArrValPsi0[Condizioni_Carico[k].ncat];
                                    comb.coeff_comb[k] = Math.Round(1.5 * psi_tmp, 2);
                                }
                                if (Condizioni_Carico[k].tag.ToLower().Contains("sisma"))
                                    comb.coeff_comb[k] = 0;
                            }
                        }
                        Combinazioni_Carico.Add(comb);
                        comb.numero = Combinazioni_Carico.Count;
                    }
                }
            }
            //sisma
            if (carico_sisma_opt > 0)
            {
                //incidenza direzione principale 1 ; altre 0,3
                double[,] Hsisma = new double[1, 3];
                // Default is a single row with X at 1, used when sisma_Y_opt is 0.
                Hsisma[0, 0] = 1;
                List<double[]> righe_sisma = new List<double[]>();
                int cnt = 1;
                // With Y and vertical seismic on: three rows, each with 1 on its own direction and
                // 0.3 on the other two.
                if (ParCalcolo.sisma_verticale_opt == 1 && sisma_Y_opt > 0)
                {
                    cnt = 3;
                    righe_sisma = new List<double[]>();
                    righe_sisma.Add(new double[] { 1, 0.3, 0.3 });
                    righe_sisma.Add(new double[] { 0.3, 1, 0.3 });
                    righe_sisma.Add(new double[] { 0.3, 0.3, 1 });
                }
                if (ParCalcolo.sisma_verticale_opt == 0 && sisma_Y_opt > 0)
                {
                    // Y without vertical: two rows in X and Y only, with the third column at 0.
                    cnt = 2;
                    righe_sisma = new List<double[]>();
                    righe_sisma.Add(new double[] { 1, 0.3, 0 });
                    righe_sisma.Add(new double[] { 0.3, 1, 0 });
                }
                if (righe_sisma.Count > 0)
                {
                    // Rows are copied into the matrix; one seismic combination per row follows.
                    Hsisma = new double[righe_sisma.Count, cnt];
                    for (int rr = 0; rr < righe_sisma.Count; rr++)
                        for (int col = 0; col < cnt; col++)
                            Hsisma[rr, col] = righe_sisma[rr][col];
                }
                // Sign patterns for accidental eccentricity. Rows 1..3 are used, since row 0
                // matches the base combination.
                double[,] Vsisma = new double[,] { { 1, 1, }, { 1, -1 }, { -1, 1 }, { -1, -1 } };
                double ecc_x_lin = 0, ecc_y_rt = 0, sisma_z = 0;
                bool b_do_ecc = false;
                bool b_do_sisma_z = false;
                // Z terms are used only with vertical seismic enabled.
                if (ParCalcolo.sisma_verticale_opt == 1) b_do_sisma_z = true;
                // Vertical seismic action needs a third column. With sisma_Y_opt 0 the matrix is
                // 1×3 with only the X term set.
                if (ParCalcolo.sisma_verticale_opt == 1 && Hsisma.GetLength(1) < 3)
                {
                    b_do_sisma_z = false;
                    MessageBox.Show("Errore 8844: impossibile generare la matrice delle combinazioni sismiche con sisma verticale attivato!\n\nContattare il servizio di assistenza.", "combinazioni sisma verticale", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // Example with Y on and vertical off: row 0 gives sismaX 1 and sismaY 0.3 with
                // description "SLV sisma  X", and row 1 the reverse with " Y".
                for (int j = 0; j < Hsisma.GetLength(0); j++)
                {
                    comb = new clCombinazioneCarico();
                    comb.numero = nc++;
                    comb.coeff_comb = new double[num_cond];
                    // tipo 1 marks seismic combinations; self weight and permanent both enter at
                    // 1.
                    comb.tipo = 1;
                    comb.coeff_comb[0] = 1;
                    comb.coeff_comb[1] = 1;
                    // Short-duration class for seismic combinations.
                    comb.idurata_car_min = 4;  // duarata breve

                    string key_comp_sx = "SLV sisma ";
                    for (int k = 2; k < Condizioni_Carico.Count; k++)
                    {
                        // Each other condition starts at the psi2 of its category; the seismic
                        // terms then override their own entries.
                        int ncat = Condizioni_Carico[k].ncat;
                        // psi2 defaults to 1 when the category index is outside the table.
                        psi_tmp = 1; // psi2
                        if (ncat >= 0 && ncat < Condizioni_Carico[k].carico.ArrValPsi2.Length)
                            psi_tmp = Condizioni_Carico[k].carico.ArrValPsi2[ncat];
                        comb.coeff_comb[k] = psi_tmp;
                        if (Condizioni_Carico[k].tag == "sismaX")
                        {
                            ecc_x_lin = Hsisma[j, 0];
                            // Only directions with a coefficient of at least 1 are named, so the
                            // 0.3 terms stay out of the description.
                            if (ecc_x_lin >= 1.0) key_comp_sx += " X";
                            comb.coeff_comb[k] = Hsisma[j, 0];
                        }
                        if (Condizioni_Carico[k].tag == "sismaY")
                        {
                            ecc_y_rt = Hsisma[j, 1];
                            if (ecc_y_rt >= 1.0) key_comp_sx += " Y";
                            comb.coeff_comb[k] = Hsisma[j, 1];
                        }
                        if (Condizioni_Carico[k].tag == "sismaZ")
                        {
                            if (b_do_sisma_z)
                            {
                                sisma_z = Hsisma[j, 2];
                                if (sisma_z >= 1.0) key_comp_sx += " Z";
                                comb.coeff_comb[k] = Hsisma[j, 2];
                            }
                        }
                        if (b_do_ecc && Condizioni_Carico[k].tag == "eccsismaX") comb.coeff_comb[k] = ecc_x_lin;
                        if (b_do_ecc && Condizioni_Carico[k].tag == "eccsismaY") comb.coeff_comb[k] = ecc_y_rt;
                    }
                    comb.descrizione = key_comp_sx;
                    Combinazioni_Carico.Add(comb);
                    comb.numero = Combinazioni_Carico.Count;
                    if (ParCalcolo.sisma_ecc_acc > 0)
                        if (b_do_ecc)  //eccentricità accidentali
                        {
                            for (int oe = 1; oe < 4; oe++)
                            {
                                clCombinazioneCarico combs = new clCombinazioneCarico();
                                combs = new clCombinazioneCarico();
                                combs.numero = nc++;
                                combs.coeff_comb = new double[num_cond];
                                combs.tipo = 1;
                                combs.coeff_comb[0] = 1;
                                combs.coeff_comb[1] = 1;
                                combs.idurata_car_min = 4;  // duarata breve
                                for (int oo = 0; oo < num_cond; oo++)
                                {
                                    if (Condizioni_Carico[oo].tag == "eccsismaX")
                                    {
                                        // Same coefficients as the base combination, with the
                                        // eccentricity terms flipped by the sign row.
                                        combs.coeff_comb[oo] = Vsisma[oe, 0] * comb.coeff_comb[oo];
                                        continue;
                                    }
                                    if (Condizioni_Carico[oo].tag == "eccsismaY")
                                    {
                                        combs.coeff_comb[oo] = Vsisma[oe, 1] * comb.coeff_comb[oo];
                                        continue;
                                    }
                                    combs.coeff_comb[oo] = comb.coeff_comb[oo];
                                }
                                Combinazioni_Carico.Add(combs);
                                combs.numero = Combinazioni_Carico.Count;
                            }
                        }
                }
            }
            //SLE
            comb = new clCombinazioneCarico();
            // SLS rare combination: number 1, tipo 2, one coefficient per condition taken from
            // that condition's psi0, self weight and permanent included.
            comb.numero = 1;
            comb.tipo = 2;
            comb.coeff_comb = new double[Condizioni_Carico.Count];
            comb.descrizione = "SLE rara";
            int kk = 0;
            foreach (clCondizioneCarico c in Condizioni_Carico)
            {
                comb.coeff_comb[kk++] = c.psi0;
            }
            Combinazioni_Carico_SLE.Add(comb);

            comb = new clCombinazioneCarico();
            // Quasi-permanent combination: number 2, coefficients from each condition's psi2.
            comb.numero = 2;
            comb.tipo = 2;
            comb.coeff_comb = new double[Condizioni_Carico.Count];
            comb.descrizione = "SLE quasi permanente";
            kk = 0;
            foreach (clCondizioneCarico c in Condizioni_Carico)
            {
                comb.coeff_comb[kk++] = c.psi2;
            }
            Combinazioni_Carico_SLE.Add(comb);
        }
        /// <summary>
        /// Removes every joint of this truss from the shared list and rebuilds the seven standard
        /// ones. Numbers are requested from 1000·numero + 1, e.g. from 2001 for truss 2. Answering
        /// anything but Yes leaves all joints unchanged.
        /// </summary>
        public void genera_unioni(ref List<clUnione> ListUnioni)
        {
            string msg = "Procedura in fase di completamento, non tutte le funzioni di dimensionamento automatico sono già disponibili\n";
            msg += "Vuoi continuare lo stesso con la generazione delle unioni?";
            DialogResult dmsg = System.Windows.Forms.MessageBox.Show(msg, "generazione unioni capriata", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (dmsg != DialogResult.Yes) return;
            int mm = 1000 * numero + 1;
            List<clUnione> ListUnioniCap = new List<clUnione>();
            // Joints are collected first and removed in a second loop, because removing items from
            // ListUnioni while a foreach runs over it would throw.
            foreach(clUnione c in ListUnioni)
                if(c.capriata_num == numero)
                {
                    ListUnioniCap.Add(c);
                }
            foreach(clUnione c in ListUnioniCap)
            {
                ListUnioni.Remove(c);
            }
            ListUnioniCap.Clear();
            // The truss's own joint list is emptied as well.
            Unioni.Clear();

            //unione catena - puntone sx
            clUnione un = new clUnione();
            // Joint numbers come from get_numero_unione_new, starting at mm.
            un.numero = clFunctionsGen.get_numero_unione_new(ref ListUnioni, mm);
            un.capriata_tipo_unione = "cpsx";
            un.capriata_num = numero;
            // The type fields are set before inizializza_default is called to fill the joint.
            un.tipo = "CAPR_01";
            un.tipo2 = "tradizionale_01";
            un.tipo3 = "0";
            un.inizializza_default();
            un.descrizione = "catena-puntone sx";
            // Each joint goes into the shared list and into Unioni.
            ListUnioni.Add(un);
            Unioni.Add(un);
            // Members inside the joint are matched by name substrings coming from
            // inizializza_default. Renaming them there breaks these links.
            foreach (clTrave t in un.travi)
            {
                if (t == null) continue;
                //catena
                if(t.nome.Contains("puntone")) t.CDS_asta3D_num = puntone_sx.numero.ToString();  
                // Joint members whose name contains "puntone" point to the left rafter, those with
                // "caten" to the tie. trave_importa_sollecitazioni_da_capriata later resolves
                // these numbers.
                if(t.nome.Contains("caten")) t.CDS_asta3D_num = catena.numero.ToString();
            }
            //catena - puntone dx
            un = new clUnione();
            un.numero = clFunctionsGen.get_numero_unione_new(ref ListUnioni,mm);
            un.capriata_num = numero;
            un.capriata_tipo_unione = "cpdx";
            un.tipo = "CAPR_01";
            un.tipo2 = "tradizionale_01";
            un.tipo3 = "0";
            un.inizializza_default();
            un.descrizione = "catena-puntone dx";
            ListUnioni.Add(un);
            Unioni.Add(un);
            foreach (clTrave t in un.travi)
            {
                if (t == null) continue;
                //catena
                if (t.nome.Contains("puntone")) t.CDS_asta3D_num = puntone_dx.numero.ToString();
                // Same mapping, with the right rafter.
                if (t.nome.Contains("caten")) t.CDS_asta3D_num = catena.numero.ToString();
            }
            //colmo
            un = new clUnione();
            un.numero = clFunctionsGen.get_numero_unione_new(ref ListUnioni, mm);
            un.capriata_num = numero;
            // Ridge joint coded "colmo"; imposta_unioni finds it by this code.
            un.capriata_tipo_unione = "colmo";
            un.tipo = "Capriata";
            un.tipo2 = "mon_punt";
            un.tipo3 = "0";
            un.inizializza_default();
            un.descrizione = "monaco-puntoni";
            ListUnioni.Add(un);
            Unioni.Add(un);
            foreach (clTrave t in un.travi)
            {
                if (t == null) continue;
                // At the ridge, rafters and king post take CDS_nodoIn 0, so only forces at
                // positions past the start of each member are imported.
                if (t.nome.Contains("puntone dx"))
                {
                    t.CDS_asta3D_num = puntone_dx.numero.ToString();
                    t.CDS_nodoIn = 0;
                }
                if (t.nome.Contains("puntone sx"))
                {
                    t.CDS_asta3D_num = puntone_sx.numero.ToString();
                    t.CDS_nodoIn = 0;
                }
                if (t.nome.Contains("monaco"))
                {
                    t.CDS_asta3D_num = monaco.numero.ToString();
                    t.CDS_nodoIn = 0;
                }
            }
            //monaco - catena - saette
            un = new clUnione();
            un.numero = clFunctionsGen.get_numero_unione_new(ref ListUnioni, mm);
            un.capriata_num = numero;
            un.capriata_tipo_unione = "cm";
            un.tipo = "Testa";
            un.tipo2 = "retbot01";
            un.tipo3 = "0";
            // The type fields are assigned twice; the later pair, "Capriata" and "mon_saette", is
            // the one inizializza_default sees.
            un.tipo = "Capriata";
            un.tipo2 = "mon_saette";
            un.inizializza_default();
            un.descrizione = "catena-monaco-saette";
            ListUnioni.Add(un);
            Unioni.Add(un);

            foreach (clTrave t in un.travi)
            {
                if (t == null) continue;
                // Tie pieces, whether named "catena" or "corrente", point to the tie with
                // CDS_nodoIn 0. "montante" points to the king post, and diagonals or "puntone"
                // members to the struts, all with CDS_nodoIn 1 (start forces only).
                if(t.nome.Contains("catena"))
                {
                    t.CDS_asta3D_num = catena.numero.ToString();
                    t.CDS_nodoIn = 0;
                }
                {
                    if (t.nome.Contains("corrente sx"))
                    {
                        t.CDS_asta3D_num = catena.numero.ToString();
                        t.CDS_nodoIn = 0;
                    }
                    if (t.nome.Contains("corrente dx"))
                    {
                        t.CDS_asta3D_num = catena.numero.ToString();
                        t.CDS_nodoIn = 0;
                    }
                    if(t.nome.Contains("montante"))
                    {
                        t.CDS_asta3D_num = monaco.numero.ToString();
                        t.CDS_nodoIn = 1;
                    }
                    if (t.nome.Contains("diagonale dx") || t.nome.Contains("puntone dx"))
                    {
                        t.CDS_asta3D_num = saetta_dx.numero.ToString();
                        t.CDS_nodoIn = 1;
                    }
                    if (t.nome.Contains("diagonale sx") || t.nome.Contains("puntone sx"))
                    {
                        t.CDS_asta3D_num = saetta_sx.numero.ToString();
                        t.CDS_nodoIn = 1;
                    }
                }
            }
            // Marks the lower chord as one continuous member in the centre joint, when that
            // parameter exists.
            clParametro pp = clFunctionsGen.func_Find_parametro("corrente_unico", ref un.Parametri);
            if (pp != null) pp.value = "1";
            {
                //unione puntone sinistro - saetta sx
                un = new clUnione();
                un.numero = clFunctionsGen.get_numero_unione_new(ref ListUnioni, mm);
                un.capriata_num = numero;
                un.capriata_tipo_unione = "spsx";
                un.tipo = "Capriata";
                un.tipo2 = "saet_punt";
                un.tipo3 = "0";
                un.inizializza_default();
                un.descrizione = "saetta-puntone sx";
                ListUnioni.Add(un);
                Unioni.Add(un);
                foreach (clTrave t in un.travi)
                {
                    if (t == null) continue;
                    // Joint member 1 is the rafter, with CDS_nodoIn −1, so no forces are imported
                    // for it. Member 2 is the strut, which imports its start forces.
                    if (t.numero == 1)
                    {
                        t.CDS_asta3D_num = puntone_sx.numero.ToString();
                        t.CDS_nodoIn = -1;
                    }
                    if (t.nome.Contains("trave 2")  || t.numero == 2)
                    {
                        t.CDS_asta3D_num = saetta_sx.numero.ToString();
                        t.CDS_nodoIn = 1;
                    }                    
                }
                // The strut joint is printed only when the left strut exists.
                un.stampa_relazione = saetta_sx.esiste;
                // Right strut joint, built like the left one.
                un = new clUnione();
                un.numero = clFunctionsGen.get_numero_unione_new(ref ListUnioni, mm);
                un.capriata_num = numero;
                un.capriata_tipo_unione = "spdx";
                un.tipo = "Capriata";
                un.tipo2 = "saet_punt";
                un.tipo3 = "0";
                un.inizializza_default();
                un.descrizione = "saetta-puntone dx";
                ListUnioni.Add(un);
                Unioni.Add(un);
                foreach (clTrave t in un.travi)
                {
                    if (t == null) continue;
                    if (t.numero == 1)
                    {
                        t.CDS_asta3D_num = puntone_dx.numero.ToString();
                        t.CDS_nodoIn = -1;
                    }
                    if (t.nome.Contains("trave 2") || t.numero == 2)
                    {
                        t.CDS_asta3D_num = saetta_dx.numero.ToString();
                        t.CDS_nodoIn = 1;
                    }
                }
            }
        }
        //imposta unione 0 che fito gli altri dati e controlla ci sia il tipo capriata
        public void imposta_unione0()
        {
            // Initialises unione0 only while it has no type or still has the placeholder
            // "capriata_tipo". Its second subtype is set from the truss type.
            if (unione0 == null) unione0 = new clUnione();
            if(unione0.tipo == "" || unione0.tipo == "capriata_tipo")
            {
                // The order matters: inizializza_unione first, then tipo2 from the truss type,
                // then inizializza_default. The timber class of the resulting members is aligned
                // next.
                unione0.inizializza_unione();
                unione0.tipo2 = tipo.ToString();
                unione0.inizializza_default();
                foreach (clTrave t in unione0.travi)
                    t.legno.classe = legno.classe;
                // Requires unione0.bulloni to hold at least one connector after initialisation.
                clConnettore cb = unione0.bulloni[0];
                // Example: truss 2 tags the first connector "capriata-2", the same text as
                // blkname.
                cb.tag = "capriata-" + numero.ToString();
            }
            // Set on every call, even when the joint was already initialised.
            unione0.capriata_num = numero;
        }
        //sincronizza trave - unioni - capriata
        public void imposta_unioni(ref List<clUnione> ListUnioni)
        {
            //unione catena - puntone sx
            clUnione un1 = clFunctionsGen.find_unione_capriata("cpsx",numero,ref ListUnioni);
            //catena - puntone dx
            clUnione un2 = clFunctionsGen.find_unione_capriata("cpdx", numero, ref ListUnioni);
            //colmo
            clUnione un3 = clFunctionsGen.find_unione_capriata("colmo", numero, ref ListUnioni);
            //colmo2
            clUnione un3_2 = clFunctionsGen.find_unione_capriata("colmo2", numero, ref ListUnioni);
            //monaco - catena - saette
            clUnione un4 = clFunctionsGen.find_unione_capriata("cm", numero, ref ListUnioni);
            //unione puntone sinistro - saetta sx
            clUnione un5 = clFunctionsGen.find_unione_capriata("spsx", numero, ref ListUnioni);
            //unione puntone destro - saetta dx
            clUnione un6 = clFunctionsGen.find_unione_capriata("spdx", numero, ref ListUnioni);
            // Left tie joint: members matched by tag or name prefix get the number, timber class
            // and section of the left rafter or of the tie.
            if (un1 != null)
            {
                foreach (clTrave t in un1.travi)
                {
                    if (t == null) continue;
                    if (t.esiste == 0) continue;
                    t.capriata_numero = numero;
                    // Disabled members are skipped before anything is copied.
                    if (t.tag.StartsWith("puntone") || t.nome.Contains("puntone"))
                    {
                        t.tag = puntone_sx.tag;
                        t.CDS_asta3D_num = puntone_sx.numero.ToString();
                        // CDS_nodoIn 1 limits the import to forces at the start of the rafter.
                        t.CDS_nodoIn = 1;
                        t.legno.classe = puntone_sx.legno.classe;
                        t.b = puntone_sx.b;
                        t.h = puntone_sx.h;
                        t.classe_servizio = unione0.classe_servizio;
                        // The joint rotation takes the rafter slope in degrees.
                        t.Rxy = alfain;
                    }
                    if (t.tag.StartsWith("catena") || t.nome.Contains("catena"))
                    {
                        t.tag = catena.tag;
                        t.CDS_asta3D_num = catena.numero.ToString();
                        t.legno.classe = catena.legno.classe;
                        t.b = catena.b;
                        t.h = catena.h;
                        t.classe_servizio = unione0.classe_servizio;
                    }
                }
            }
            if (un2 != null)
            {
                // Right tie joint, matched by tag prefix only. Here capriata_numero is set even on
                // disabled members.
                foreach (clTrave t in un2.travi)
                {
                    if (t == null) continue;
                    t.capriata_numero = numero;
                    if (t.esiste == 0) continue;
                    if (t.tag.StartsWith("puntone"))
                    {
                        t.CDS_asta3D_num = puntone_dx.numero.ToString();
                        t.CDS_nodoIn = 1;
                        t.legno.classe = puntone_dx.legno.classe;
                        t.b = puntone_dx.b;
                        t.h = puntone_dx.h;
                        t.classe_servizio = unione0.classe_servizio;
                        // The rotation takes the right slope in degrees.
                        t.Rxy = alfafin;
                    }
                    if (t.tag.StartsWith("catena"))
                    {
                        t.CDS_asta3D_num = catena.numero.ToString();
                        t.legno.classe = catena.legno.classe;
                        t.b = catena.b;
                        t.h = catena.h; ;
                        t.classe_servizio = unione0.classe_servizio;
                    }
                }
            }
            // Centre joint coded "cm": tie and king post import start forces, and the struts have
            // their section, angle and existence copied.
            if (un4 != null)
            {
                foreach (clTrave t in un4.travi)
                {
                    if (t == null) continue;
                    t.capriata_numero = numero;
                    if (t.esiste == 0) continue;
                    if (t.tag.StartsWith("catena"))
                    {
                        t.CDS_asta3D_num = catena.numero.ToString();
                        t.CDS_nodoIn = 1;
                        t.legno.classe = catena.legno.classe;
                        t.b = catena.b;
                        t.h = catena.h; ;
                        t.classe_servizio = unione0.classe_servizio;
                    }
                    if (t.tag.StartsWith("monaco"))
                    {
                        t.CDS_asta3D_num = monaco.numero.ToString();
                        t.CDS_nodoIn = 1;
                        t.legno.classe = monaco.legno.classe;
                        t.b = monaco.b;
                        t.h = monaco.h; ;
                        t.classe_servizio = unione0.classe_servizio;
                    }
                    if (t.tag.StartsWith("saetta_sx") || t.tag.StartsWith("diagonale_sx"))
                    {
                        t.CDS_asta3D_num = saetta_sx.numero.ToString();
                        t.legno.classe = saetta_sx.legno.classe;
                        t.b = saetta_sx.b;
                        t.h = saetta_sx.h; ;
                        t.Rxy = saetta_sx.Rxy;
                        t.classe_servizio = unione0.classe_servizio;
                        // The joint member follows the strut's existence, so a removed strut
                        // disables it.
                        t.esiste = saetta_sx.esiste;
                    }
                    if (t.tag.StartsWith("saetta_dx") || t.tag.StartsWith("diagonale_dx"))
                    {
                        t.CDS_asta3D_num = saetta_dx.numero.ToString();
                        t.legno.classe = saetta_dx.legno.classe;
                        t.b = saetta_dx.b;
                        t.h = saetta_dx.h; ;
                        t.Rxy = saetta_dx.Rxy;
                        t.classe_servizio = unione0.classe_servizio;
                        t.esiste = saetta_dx.esiste;
                    }
                }
            }
            // Left strut joint coded "spsx".
            if (un5 != null)
            {
                foreach (clTrave t in un5.travi)
                {
                    if (t == null) continue;
                    t.capriata_numero = numero;
                    if (t.esiste == 0) continue;
                    if (t.tag.StartsWith("puntone_sx"))
                    {
                        t.CDS_asta3D_num = puntone_sx.numero.ToString();
                        t.CDS_nodoIn = 1;
                        t.legno.classe = puntone_sx.legno.classe;
                        t.b = puntone_sx.b;
                        t.h = puntone_sx.h;
                        t.classe_servizio = unione0.classe_servizio;
                    }
                    if (t.tag.StartsWith("saetta_sx"))
                    {
                        t.CDS_asta3D_num = saetta_sx.numero.ToString();
                        t.legno.classe = saetta_sx.legno.classe;
                        t.b = saetta_sx.b;
                        t.h = saetta_sx.h;
                        // Example: strut Rxy 45 and alfain 26.57 give 90 − 45 + 26.57 = 71.57.
                        t.Rxy = 90 - saetta_sx.Rxy + alfain;
                        t.classe_servizio = unione0.classe_servizio;
                    }
                }
            }
            //colmo e puntone destro - saetta dx: le loro aste prendono le sollecitazioni della capriata
            foreach (clUnione unc in new clUnione[] { un3, un6 })
                if (unc != null)
                    foreach (clTrave t in unc.travi)
                        if (t != null) t.capriata_numero = numero;
            // Every joint of this truss gets the service class and ductility of unione0.
            foreach (clUnione un in ListUnioni)
            {
                if (un == null) continue;
                if (un.capriata_num == numero)
                {
                    // Only joints of this truss take the service class and ductility. The member
                    // loop below runs over every joint in the list and selects members by
                    // capriata_numero.
                    un.classe_servizio = unione0.classe_servizio;
                    un.duttilita_richiesta = unione0.duttilita_richiesta;
                }
                foreach (clTrave trave in un.travi)
                {
                    clTrave tr = trave;
                    if (trave == null) continue;
                    if (trave.capriata_numero != numero) continue;
                    if (trave.esiste == 0) continue;
                    // Each linked member re-imports its forces and section; a warning dialog
                    // appears for every linked member whose import fails.
                    trave_importa_sollecitazioni_da_capriata(ref tr, true,true);
                }
            }
        }
        /// <summary>
        /// Writes the summary and details into unione0's report XML. Status codes: 1 passes, 0
        /// fails, -1 not run. SLU index 0 is overall, 1 combined bending, 2 shear/torsion, 3
        /// supports. Negative values mean "not run".
        /// </summary>
        public void imposta_report_verifiche()
        {
            // No report is written without unione0.
            if (unione0 == null) return;
            string color_green = "green";
            string color_red = "red";
            string color_black = "black";
            string valore = "";
            string val1 = "";
            string val2 = "";
            string nome_xml = "";

            // Example: SLU[0] 1.2 with SLE 0.8 gives 0; SLU[0] −1 gives −1 whatever SLE is.
            unione0.status_verifica = 1;
            if (coeff_sicurezza_SLU[0] < 1.0) unione0.status_verifica = 0;
            if (coeff_sicurezza_SLE < 1.0 && coeff_sicurezza_SLE >= 0) unione0.status_verifica = 0;
            // A negative overall SLU value overrides a pass or fail, marking the check as not run.
            if (coeff_sicurezza_SLU[0] < 0) unione0.status_verifica = -1;
            // evidenziamo intere verifiche:
            foreach (XmlNode xM in unione0.xVerifiche.SelectNodes("messaggio"))
            {
                // Any message whose report text contains "non ver", in any letter case, gets
                // marked="1" once; an existing marked attribute is left alone.
                if (xM.Attributes.GetNamedItem("report") != null)
                {
                    valore = xM.Attributes.GetNamedItem("report").Value;
                    if (valore.ToLower().Contains("non ver"))
                        if (xM.Attributes.GetNamedItem("marked") == null) ((XmlElement)xM).SetAttribute("marked", "1");
                }
            }
            // Summary table whose rows are named by their "name" attribute. If the table is
            // missing, the whole block is skipped.
            XmlNode xVerif = unione0.xVerifiche.SelectSingleNode("table[@name='tab_sintesi']");
            XmlNode xCel, xCel1, xCel2;
            if (xVerif != null)
                foreach (XmlNode xRow in xVerif.SelectNodes("tr"))
                {
                    // Rows need three cells: label, outcome, detail.
                    if (xRow.SelectNodes("td").Count < 3) continue;
                    if (xRow.Attributes.GetNamedItem("name") == null) continue;
                    // First, second and third cells of the row: label, outcome and detail.
                    xCel = xRow.SelectSingleNode("td");
                    xCel1 = xRow.SelectNodes("td")[1];
                    xCel2 = xRow.SelectNodes("td")[2];
                    nome_xml = xRow.Attributes.GetNamedItem("name").Value;
                    if (xCel != null)
                    {
                        valore = xCel.InnerText;
                        val1 = "";
                        val2 = "";
                        ((XmlElement)xCel).SetAttribute("id", color_black);
                        ((XmlElement)xCel1).SetAttribute("id", color_black);
                        // Each row name maps one status field to text and colour. Cells start
                        // black; a failing result sets their id to "marked".
                        switch (nome_xml)
                        {
                            // General row: VERIFICA with green cells for 1, "Non effettuata" for
                            // −1, and NON VERIFICA with marked cells and a pointer to the details
                            // for 0.
                            case "sint_ver_gen":
                                if (unione0.status_verifica == 1)
                                {
                                    val1 = " VERIFICA";
                                    ((XmlElement)xCel).SetAttribute("id", color_green);
                                    ((XmlElement)xCel1).SetAttribute("id", color_green);
                                }
                                if (unione0.status_verifica == -1)
                                    val1 = "Non effettuata";
                                if (unione0.status_verifica == 0)
                                {
                                    val1 = " NON VERIFICA";
                                    ((XmlElement)xCel).SetAttribute("id", "marked");
                                    ((XmlElement)xCel1).SetAttribute("id", "marked");
                                    val2 = "(vedi dettagli verifiche)";
                                }
                                break;
                            // Strength row from status_verifica_str. The detail shows the minimum
                            // safety factor and, when positive, the number of the critical
                            // combination.
                            case "sint_ver_resistenza":
                                if (unione0.status_verifica_str == 1)
                                {
                                    val1 = " VERIFICA";
                                    ((XmlElement)xCel).SetAttribute("id", color_green);
                                    ((XmlElement)xCel1).SetAttribute("id", color_green);
                                }
                                if (unione0.status_verifica_str == -1)
                                    val1 = " Non effettuata";
                                if (unione0.status_verifica_str == 0)
                                {
                                    val1 = " NON VERIFICA";
                                }
                                if (unione0.status_verifica_str == 0)
                                {
                                    ((XmlElement)xCel).SetAttribute("id", "marked");
                                    ((XmlElement)xCel1).SetAttribute("id", "marked");
                                    ((XmlElement)xRow.SelectNodes("td")[2]).SetAttribute("id", "marked");
                                }
                                //
                                if (unione0.status_verifica_csic > 0)
                                    val2 = "coeff. sic minimo = " + Math.Round(unione0.status_verifica_csic, 3).ToString();
                                // Example: csic 1.2346 with num_cmb_crit 7 gives "coeff. sic
                                // minimo = 1.235 (comb. : 7)".
                                if (unione0.status_verifica_csic > 0 && unione0.num_cmb_crit > 0)
                                    val2 += " (comb. : " + unione0.num_cmb_crit.ToString() + ")";
                                break;
                            // Connector spacing row, with the same three outcomes.
                            case "sint_ver_dist_conn":
                                if (unione0.status_verifica_dist == 1)
                                {
                                    val1 = " VERIFICA";
                                    ((XmlElement)xCel).SetAttribute("id", color_green);
                                    ((XmlElement)xCel1).SetAttribute("id", color_green);
                                }
                                if (unione0.status_verifica_dist == -1)
                                    val1 = " Non effettuata";
                                if (unione0.status_verifica_dist == 0)
                                {
                                    val1 = " NON VERIFICA";
                                    ((XmlElement)xCel).SetAttribute("id", "marked");
                                    ((XmlElement)xCel1).SetAttribute("id", "marked");
                                    ((XmlElement)xCel2).SetAttribute("id", "marked");
                                }
                                break;
                            // Plate hole spacing row; −1 prints " N/A".
                            case "sint_ver_dist_fori_piastre":
                                if (unione0.status_verifica_dist_fori_piastre == 1)
                                {
                                    val1 = " VERIFICA";
                                    ((XmlElement)xCel).SetAttribute("id", color_green);
                                    ((XmlElement)xCel1).SetAttribute("id", color_green);
                                }
                                if (unione0.status_verifica_dist_fori_piastre == -1)
                                    val1 = " N/A";
                                if (unione0.status_verifica_dist_fori_piastre == 0)
                                {
                                    val1 = " NON VERIFICA";
                                    ((XmlElement)xCel).SetAttribute("id", "marked");
                                    ((XmlElement)xCel1).SetAttribute("id", "marked");
                                    ((XmlElement)xCel2).SetAttribute("id", "marked");
                                }
                                break;
                            // Ductility row: a required or computed value of −1 gives NON
                            // EFFETTUATA. A missing required value also marks the cells and adds a
                            // hint to set it.
                            case "sint_ver_dutt":
                                if (unione0.duttilita_richiesta == -1) val1 = " NON EFFETTUATA";
                                if (unione0.duttilita_calcolata == -1) val1 = " NON EFFETTUATA";
                                if (unione0.status_verifica_dutt == 1 && unione0.duttilita_richiesta != -1)
                                {
                                    val1 = " VERIFICA";
                                    ((XmlElement)xCel).SetAttribute("id", color_green);
                                    ((XmlElement)xCel1).SetAttribute("id", color_green);
                                }
                                if (unione0.status_verifica_dutt == 0 && unione0.duttilita_richiesta != -1 && unione0.duttilita_calcolata != -1)
                                    val1 = " NON VERIFICA";
                                if (unione0.status_verifica_dutt == 0 && unione0.duttilita_richiesta != -1 && unione0.duttilita_calcolata != -1)
                                {
                                    ((XmlElement)xCel).SetAttribute("id", "marked");
                                    ((XmlElement)xCel1).SetAttribute("id", "marked");
                                    ((XmlElement)xRow.SelectNodes("td")[2]).SetAttribute("id", "marked");
                                }
                                if (unione0.duttilita_richiesta == -1)
                                {
                                    ((XmlElement)xCel).SetAttribute("id", "marked");
                                    ((XmlElement)xCel1).SetAttribute("id", "marked");
                                    ((XmlElement)xRow.SelectNodes("td")[2]).SetAttribute("id", "marked");
                                }
                                // Detail text by computed ductility: 2 ductile, 1 reduced
                                // ductility, 0 non-dissipative.
                                if (unione0.duttilita_calcolata == 2)
                                    val2 = "duttile";
                                if (unione0.duttilita_calcolata == 1)
                                    val2 = "duttilità ridotta";
                                if (unione0.duttilita_calcolata == 0)
                                    val2 = "non dissipativa";
                                if (unione0.duttilita_richiesta == -1)
                                    val2 += "\n(verifica non eseguita => imposta duttilità richiesta in 'dati generali unione')";
                                break;
                            // Overstrength row: the detail compares the seismic safety factor with
                            // gRd. Example of a failure: "c.sic.sism = 1.1 < gRd = 1.3".
                            case "sint_ver_sovrres":
                                if (unione0.status_verifica_sovrres == 1)
                                {
                                    val1 = " VERIFICA";
                                    ((XmlElement)xCel).SetAttribute("id", color_green);
                                    ((XmlElement)xCel1).SetAttribute("id", color_green);
                                }
                                if (unione0.status_verifica_sovrres == -1)
                                    val1 = " Non richiesta";
                                if (unione0.status_verifica_sovrres == 0)
                                    val1 = " NON VERIFICA";
                                if (unione0.status_verifica_sovrres == 0)
                                {
                                    ((XmlElement)xCel).SetAttribute("id", "marked");
                                    ((XmlElement)xCel1).SetAttribute("id", "marked");
                                    ((XmlElement)xRow.SelectNodes("td")[2]).SetAttribute("id", "marked");
                                }
                                if (unione0.status_verifica_sovrres == 0)
                                    val2 = "c.sic.sism = " + Math.Round(unione0.status_verifica_csic_sism, 2).ToString() + " < gRd = " +
                                                          Math.Round(unione0.gRd, 2) + " (fatt. sovrares.)";
                                if (unione0.status_verifica_sovrres == 1)
                                    val2 = "gRd = " + Math.Round(unione0.gRd, 2).ToString() + " < coeff. sic.sism. = " + Math.Round(unione0.status_verifica_csic_sism, 2);
                                break;
                            // Plate row: a factor of 1 or more passes, [0, 1) fails, and a
                            // negative value leaves the outcome empty.
                            case "sint_ver_piastre":
                                if (unione0.status_verifica_piastre >= 1.0)
                                {
                                    val1 = " VERIFICA";
                                    ((XmlElement)xCel).SetAttribute("id", color_green);
                                    ((XmlElement)xCel1).SetAttribute("id", color_green);
                                    val2 = "c.sic.piastre = " + Math.Round(unione0.status_verifica_piastre, 2).ToString();
                                }
                                if (unione0.status_verifica_piastre >= 0 && unione0.status_verifica_piastre < 1.0)
                                {
                                    ((XmlElement)xCel).SetAttribute("id", "marked");
                                    ((XmlElement)xCel1).SetAttribute("id", "marked");
                                    ((XmlElement)xRow.SelectNodes("td")[2]).SetAttribute("id", "marked");
                                    val2 = "c.sic.piastre = " + Math.Round(unione0.status_verifica_piastre, 2).ToString();
                                }
                                break;
                            case "sint_ver_fuoco":
                                // Detail value is −1 unless a Fuoco object exists; the outcome
                                // text reads fuoco_verifica_status directly.
                                double tmpdb = -1;
                                if (unione0.Fuoco != null) tmpdb = unione0.fuoco_verifica_status;
                                if (unione0.fuoco_verifica_status >= 1.0)
                                {
                                    val1 = " VERIFICA";
                                    ((XmlElement)xCel).SetAttribute("id", color_green);
                                    ((XmlElement)xCel1).SetAttribute("id", color_green);
                                }
                                if (unione0.fuoco_verifica_status < 1.0)
                                    val1 = " NON VERIFICA";
                                if (unione0.fuoco_verifica_status == -1)
                                    val1 = " Non effettuata";
                                if (unione0.fuoco_verifica_status >= 0 && unione0.fuoco_verifica_status < 1.0)
                                {
                                    ((XmlElement)xCel).SetAttribute("id", "marked");
                                    ((XmlElement)xCel1).SetAttribute("id", "marked");
                                    ((XmlElement)xRow.SelectNodes("td")[2]).SetAttribute("id", "marked");
                                }
                                if (unione0.fuoco_verifica_status >= 0)
                                    val2 = "c.sic.fuoco = " + Math.Round(tmpdb, 2).ToString();
                                if (unione0.Fuoco != null)
                                {
                                    if (unione0.Fuoco.status_verifica_distanza == 0)
                                        val2 += " - Ver.dist. : NO";
                                    if (unione0.Fuoco.status_verifica_distanza == 1)
                                        val2 += " - Ver.dist : OK";
                                }
                                break;
                            // Combined bending row from coeff_sicurezza_SLU[1]: −1 reads "Non
                            // effettuata", values in [0, 1) are marked, and any value from 0 up is
                            // shown as c.sic.min.
                            case "sint_ver_slu_pf":
                                tmpdb = coeff_sicurezza_SLU[1];
                                if (tmpdb >= 1.0)
                                {
                                    val1 = " VERIFICA";
                                    ((XmlElement)xCel).SetAttribute("id", color_green);
                                    ((XmlElement)xCel1).SetAttribute("id", color_green);
                                }
                                if (tmpdb < 1.0)
                                    val1 = " NON VERIFICA";
                                if (tmpdb == -1)
                                    val1 = " Non effettuata";
                                if (tmpdb >= 0 && tmpdb < 1.0)
                                {
                                    ((XmlElement)xCel).SetAttribute("id", "marked");
                                    ((XmlElement)xCel1).SetAttribute("id", "marked");
                                    ((XmlElement)xRow.SelectNodes("td")[2]).SetAttribute("id", "marked");
                                }
                                if (tmpdb >= 0)
                                    val2 = "c.sic.min = " + Math.Round(tmpdb, 2).ToString();
                                break;
                            // Shear and torsion row from index 2, with the same rules.
                            case "sint_ver_slu_vt":
                                tmpdb = coeff_sicurezza_SLU[2];
                                if (tmpdb >= 1.0)
                                {
                                    val1 = " VERIFICA";
                                    ((XmlElement)xCel).SetAttribute("id", color_green);
                                    ((XmlElement)xCel1).SetAttribute("id", color_green);
                                }
                                if (tmpdb < 1.0)
                                    val1 = " NON VERIFICA";
                                if (tmpdb == -1)
                                    val1 = " Non effettuata";
                                if (tmpdb >= 0 && tmpdb < 1.0)
                                {
                                    ((XmlElement)xCel).SetAttribute("id", "marked");
                                    ((XmlElement)xCel1).SetAttribute("id", "marked");
                                    ((XmlElement)xRow.SelectNodes("td")[2]).SetAttribute("id", "marked");
                                }
                                if (tmpdb >= 0)
                                    val2 = "c.sic.min = " + Math.Round(tmpdb, 2).ToString();
                                break;
                            // Support row from index 3, with the same rules.
                            case "sint_ver_slu_app":
                                tmpdb = coeff_sicurezza_SLU[3];
                                if (tmpdb >= 1.0)
                                {
                                    val1 = " VERIFICA";
                                    ((XmlElement)xCel).SetAttribute("id", color_green);
                                    ((XmlElement)xCel1).SetAttribute("id", color_green);
                                }
                                if (tmpdb < 1.0)
                                    val1 = " NON VERIFICA";
                                if (tmpdb == -1)
                                    val1 = " Non effettuata";
                                if (tmpdb >= 0 && tmpdb < 1.0)
                                {
                                    ((XmlElement)xCel).SetAttribute("id", "marked");
                                    ((XmlElement)xCel1).SetAttribute("id", "marked");
                                    ((XmlElement)xRow.SelectNodes("td")[2]).SetAttribute("id", "marked");
                                }
                                if (tmpdb >= 0)
                                    val2 = "c.sic.min = " + Math.Round(tmpdb, 2).ToString();
                                break;
                            // Deflection row from coeff_sicurezza_SLE, with the same rules.
                            case "sint_ver_sle_freccia":
                                tmpdb = coeff_sicurezza_SLE;
                                if (tmpdb >= 1.0)
                                {
                                    val1 = " VERIFICA";
                                    ((XmlElement)xCel).SetAttribute("id", color_green);
                                    ((XmlElement)xCel1).SetAttribute("id", color_green);
                                }
                                if (tmpdb < 1.0)
                                    val1 = " NON VERIFICA";
                                if (tmpdb == -1)
                                    val1 = " Non effettuata";
                                if (tmpdb >= 0 && tmpdb < 1.0)
                                {
                                    ((XmlElement)xCel).SetAttribute("id", "marked");
                                    ((XmlElement)xCel1).SetAttribute("id", "marked");
                                    ((XmlElement)xRow.SelectNodes("td")[2]).SetAttribute("id", "marked");
                                }
                                if (tmpdb >= 0)
                                    val2 = "c.sic.min = " + Math.Round(tmpdb, 2).ToString();
                                break;
                            default:
                                // Unknown rows are left as they are. continue skips writing their
                                // cells.
                                continue;
                        }
                        // The outcome and detail texts overwrite the two cells.
                        xCel1.InnerText = val1;
                        xCel2.InnerText = val2;
                    }
                }
            //aggiungo al report il dettaglio della verifiche condotte
            string section = "controlli";
            {
                // Detail section "controlli": for each check, one overall line, one line per
                // enabled member and a separator.
                bool bmarked = false;
                nome_xml = "ver";
                string titolo_section = "Verifiche SLU a presso-flessione:";
                //click per visualizzare risultati SLU

                valore = " c.sic.min = " + Math.Round(coeff_sicurezza_SLU[1], 2).ToString();
                // Overall line: from 1 it passes, below 0 it reads "non effettuate", otherwise it
                // is marked as failing. Example: 0.87 gives " c.sic.min = 0.87 (NON VERIFICATO)",
                // marked.
                bmarked = false;
                if (coeff_sicurezza_SLU[1] >= 1)
                {
                    valore += " (VERIFICATO)";
                }
                else if (coeff_sicurezza_SLU[1] < 0)
                {
                    valore = "non effettuate";
                }
                else
                {
                    valore += " (NON VERIFICATO)";
                    bmarked = true;
                }
                unione0.xml_add_msg_marked(valore, nome_xml, titolo_section, section, bmarked);
                foreach (clTrave t in travi)
                {
                    if (t == null) continue;
                    if (t.esiste == 0) continue;
                    // Member line: "non effettuata" when the member's value is negative, else its
                    // factor rounded to 2 decimals; values in [0, 1) are marked.
                    valore = " - " + t.nome + " : ";
                    if (t.coeff_sicurezza_SLU[1] < 0)
                    {
                        valore += "non effettuata";
                    }
                    else
                    {
                        valore += "c.sic = " + Math.Round(t.coeff_sicurezza_SLU[1], 2).ToString();
                    }
                    bmarked = false;
                    if (t.coeff_sicurezza_SLU[1] >= 0 && t.coeff_sicurezza_SLU[1] < 1) bmarked = true;
                    unione0.xml_add_msg_marked(valore, nome_xml, titolo_section, section, bmarked);
                }
                unione0.xml_add_msg_marked("---------------------------------", nome_xml, titolo_section, section);
                //click per visualizzare risultati SLU
                titolo_section = "Verifiche SLU a taglio torsione:";
                // Same layout for shear and torsion, index 2.
                valore = " c.sic.min = " + Math.Round(coeff_sicurezza_SLU[2], 2).ToString();
                bmarked = false;
                if (coeff_sicurezza_SLU[2] >= 1)
                {
                    valore += " (VERIFICATO)";
                }
                else if (coeff_sicurezza_SLU[2] < 0)
                {
                    valore = "non effettuate";
                }
                else
                {
                    valore += " (NON VERIFICATO)";
                    bmarked = true;
                }
                unione0.xml_add_msg_marked(valore, nome_xml, titolo_section, section, bmarked);
                foreach (clTrave t in travi)
                {
                    if (t == null) continue;
                    if (t.esiste == 0) continue;
                    valore = " - " + t.nome + " : ";
                    if (t.coeff_sicurezza_SLU[2] < 0)
                    {
                        valore += "non effettuata";
                    }
                    else
                    {
                        valore += "c.sic = " + Math.Round(t.coeff_sicurezza_SLU[2], 2).ToString();
                    }
                    bmarked = false;
                    if (t.coeff_sicurezza_SLU[2] >= 0 && t.coeff_sicurezza_SLU[2] < 1) bmarked = true;
                    unione0.xml_add_msg_marked(valore, nome_xml, titolo_section, section, bmarked);
                }
                unione0.xml_add_msg_marked("---------------------------------", nome_xml, titolo_section, section);
                //click per visualizzare risultati SLE
                titolo_section = "Verifiche SLE deformabilità (freccia) : ";
                // Same layout for deflection, using the SLE factors.
                valore = " c.sic.min = " + Math.Round(coeff_sicurezza_SLE, 2).ToString();
                bmarked = false;
                if (coeff_sicurezza_SLE >= 1)
                {
                    valore += " (VERIFICATO)";
                }
                else if (coeff_sicurezza_SLE < 0)
                {
                    valore = "non effettuate";
                }
                else
                {
                    valore += " (NON VERIFICATO)";
                    bmarked = true;
                }
                unione0.xml_add_msg_marked(valore, nome_xml, titolo_section, section, bmarked);
                foreach (clTrave t in travi)
                {
                    if (t == null) continue;
                    if (t.esiste == 0) continue;
                    valore = " - " + t.nome + " : ";
                    if (t.coeff_sicurezza_SLE < 0)
                    {
                        valore += "non effettuata";
                    }
                    else
                    {
                        valore += "c.sic = " + Math.Round(t.coeff_sicurezza_SLE, 2).ToString();
                    }
                    bmarked = false;
                    if (t.coeff_sicurezza_SLE >= 0 && t.coeff_sicurezza_SLE < 1) bmarked = true;
                    unione0.xml_add_msg_marked(valore, nome_xml, titolo_section, section, bmarked);
                }
                unione0.xml_add_msg_marked("---------------------------------", nome_xml, titolo_section, section);
            }
        }//fine imposta report verifiche
        /// <summary>
        /// Ottiene ial lista dei carichi nodali per punti speciali della capriata
        /// (colmo e/o colmi esterni ai puntoni)
        ///</summary>
        public List<clCarico> get_nodal_loads(clSolaioLegno solaio, clProgetto Progetto)
        {
            List<clCarico> ret = new List<clCarico>();
            // Without a deck, no loads are built.
            if (solaio == null) return ret;
            clCondizioneCarico cnd;
            string titolo = "calcolo carichi nodali";
            string msg = "";
            
            // A null Progetto is replaced by frmMain.Progetto.
            if (Progetto == null)
                Progetto = frmMain.Progetto;
            // Spectral acceleration used for every seismic nodal force.
            double sisma_acc = clFunctionsGen.Sa_78152(-1, 1, -1, Progetto.ParametriCalcolo); 
            //
            if (Pesi == null)
                Pesi = new double[Condizioni_Carico.Count + 1];
            // Keeps Pesi sized to the condition count plus one.
            if (Pesi.Length != Condizioni_Carico.Count + 1)
                Pesi = new double[Condizioni_Carico.Count + 1];
            double Fv, Fh, area_finale, L2_sx, L2_dx;
            // Seismic mass in kN, summed as |Fz|·psi2 over the loads built here.
            double massa_fissa = 0;
            clCarico c1;
            // Share of the deck area taken as effective, 0.25; it is logged below as the Aeff/Atot
            // ratio.
            double Aeff_rap = 0.25;
            // Lateral rafters, when enabled: one apex load per load on them, built from the deck
            // area those rafters carry, half of it going to this truss.
            if (puntone_laterale.esiste == 1)
            {
                area_finale = puntone_laterale.Carico_solaio.solaio_Area;
                foreach (clCarico c in puntone_laterale.carichi)
                {
                    // The condition is found by number c.numero with an empty key. A load whose
                    // condition is gone is reported and skipped.
                    cnd = clFunctionsGen.func_find_condizione("", c.numero, ref Condizioni_Carico);
                    if (cnd == null)
                    {
                        msg = "Impossibile calcolare i carichi nodali del colmo per la condizione " + c.descrizione;
                        unione0.xml_add_msg_marked(msg, "", titolo, "verifiche", true);
                        continue;
                    }
                    c1 = new clCarico();
                    // The new load copies the condition data. Only Fz is then set, by tag; for
                    // tags other than pp, perm, var and neve, Fz stays as imposta_da_condizione
                    // left it.
                    c1.imposta_da_condizione(cnd);
                    ret.Add(c1);
                    if (c.tag == "pp")
                    {
                        // forma multiplies the weight of one lateral rafter. Half of each load
                        // goes to this truss node.
                        Fv = puntone_laterale.forma * puntone_laterale.peso_proprio_kN(0);
                        c1.Fz = -0.5 * Fv;
                    }
                    if (c.tag == "perm")
                    {
                        // Example: (1.2 + 0.3) kN/m² over 10 m² gives 0.5·15 = 7.5 kN, so Fz =
                        // −7.5.
                        Fv = solaio.permanente_kNmq() + solaio.peso_proprio_KNmq();
                        Fv = 0.5 * Fv * area_finale;
                        c1.Fz = -Fv;
                    }
                    if (c.tag == "var")
                    {
                        Fv = solaio.carico.carico_var;
                        Fv = 0.5 * Fv * area_finale;
                        c1.Fz = -Fv;
                    }
                    if (c.tag == "neve")
                    {
                        // Snow on plan, reduced by the cosine of the left slope. Example: 1.2
                        // kN/m² at 30° gives 1.04, and half of that times the area is applied.
                        Fv = solaio.carico.carico_neve * Math.Cos(puntone_sx.pendenza());
                        Fv = 0.5 * Fv * 1.0 * area_finale;
                        c1.Fz = -Fv;
                    }
                    // Wind is left out of the seismic mass.
                    if (c.tag != "vento_0" && c.tag != "vento_180")
                        massa_fissa+=Math.Abs(c1.Fz) * cnd.psi2;
                }
                // With carichi_opt 1, every load built so far goes to apex node 3, and the seismic
                // ones get their horizontal force.
                if (carichi_opt == 1)
                    foreach (clCarico c in ret)
                    {
                        c.nodo3Dnum = 3;
                        if (c.tag.ToLower().Contains("sism"))
                        {
                            // Horizontal seismic force = acceleration × Σ|Fz|·psi2. A "-" in the
                            // tag reverses it, and "x"/"y" in the tag picks the axis.
                            Fh=sisma_acc * massa_fissa;
                            if (c.tag.Contains("-")) Fh = -Fh;
                            Fh = Math.Round(Fh, 3);
                            // Example: sisma_acc 0.2 and mass 50 kN give 10 kN; tag "sismaX" sets
                            // Fx.
                            if (c.tag.ToLower().Contains("x")) c.Fx = Fh;
                            if (c.tag.ToLower().Contains("y")) c.Fy = Fh;
                        }
                    }
            }
            // With rafter-borne decks only the lateral-rafter loads are returned; the ridge-beam
            // part below runs for the other load options.
            if (carichi_opt == 1)
                return ret;
            //
            //gestione geometria particolare del colmo - gestione viste
            //caso puntoni classici - colmo etc oppure capriata traliccio
            double Lcolmo2 = 0, Lcolmo1 = 0;
            // Lengths drop to 0 for absent ridge beams, so their areas vanish.
            Lcolmo1 = colmo.esiste * colmo.L;
            Lcolmo2 = colmo2.esiste * colmo2.L;
            //calcolo inclinazione colmi
            double ratng1 = colmo.Rxy * Math.PI / 180.0;
            double ratng2 = colmo2.Rxy * Math.PI / 180.0;
            // Vertical section under the first ridge beam: p1 is its top at the apex, p2 its far
            // end sloping down by Rxy, and p3 and p4 the points below them, half the tie depth
            // under the support level.
            double[] p1 = new double[] { colmo.Pin[0], (colmo.Pin[2] + (colmo.h / 2.0)) };
            double[] p2 = clFunctionsGen.geomPolar(p1, -ratng1, Lcolmo1);
            double[] p3 = new double[] { p1[0], -catena.esiste * (catena.h / 2.0) };
            double[] p4 = new double[] { p2[0], p3[1] };
            double basex = p1[0] - p2[0];
            double basey1 = p1[1] - p3[1];
            double basey2 = p2[1] - p4[1];
            // Trapezoid area under a ridge beam, mm² to m². Example: base 4000, heights 2000 and
            // 1000 gives 6.00 m².
            double inter_sx = Math.Abs(basex * (basey1 + basey2) / 2.0) / 1000000.0; //m2
            // Sines of the two slopes, used to turn the vertical area into sloping deck area.
            double angl1 = Math.Sin(alfain_rad());
            double angl2 = Math.Sin(alfafin_rad());
            // --------        ----------
            //  ^   ..------
            //  |L2..
            //  |..
            // --------
            L2_sx = puntone_dx.esiste * Math.Abs(inter_sx / angl1);
            // Vertical area divided by the sine of a slope gives the deck area on that pitch, each
            // multiplied by a rafter existence flag. Example: 6 m² at 30° gives 12 m².
            L2_dx = puntone_sx.esiste * Math.Abs(inter_sx / angl2);

            //----
            //secondo colmo x capriata classica
            //colmo dx
            p1 = new double[] { colmo2.Pin[0], (colmo2.Pin[2] + (colmo2.h / 2.0)) };
            // Second ridge beam, same construction with its own length, slope and start point.
            p2 = clFunctionsGen.geomPolar(p1, -ratng2, Lcolmo2);
            p3 = new double[] { p1[0], -catena.esiste * (catena.h / 2.0) };
            p4 = new double[] { p2[0], p3[1] };
            basex = p1[0] - p2[0];
            basey1 = p1[1] - p3[1];
            basey2 = p2[1] - p4[1];
            double inter_dx = Math.Abs(basex * (basey1 + basey2) / 2.0) / 1000000.0; //m2
            angl1 = Math.Sin(alfain_rad());
            angl2 = Math.Sin(alfafin_rad());
            double L2_sx1 = puntone_dx.esiste * Math.Abs(inter_dx / angl1);
            double L2_dx1 = puntone_sx.esiste * Math.Abs(inter_dx / angl2);

            //sommatoria delle aree sul lato 
            double area_finale2 = (L2_sx + L2_dx + L2_sx1 + L2_dx1) * Aeff_rap;
            //finale dipende da colmo esterno ai puntoni
            double ang_param_idr1 = Math.Abs(alfain_rad());
            // Absolute slopes, used to split the wind into sine and cosine parts.
            double ang_param_idr2 = Math.Abs(alfafin_rad());
            List<string> log_tmp = new List<string>();
            // Log of areas and ratios; it is written into unione0's report after the loads are
            // built.
            log_tmp.Add("Atot,efficace = " + Math.Round(area_finale2,2).ToString("0.00") + " mq - area efficace totale");
            log_tmp.Add("Atot,solaio = " + Math.Round(area_finale2 / Aeff_rap, 2).ToString("0.00") + " mq - area totale solaio di copertura");
            log_tmp.Add("rapp. Aeff/Atot = " + Math.Round(Aeff_rap,2).ToString("0.00") + " rapporto Aeff/Asolaio");
            log_tmp.Add("dettaglio :\n");
            log_tmp.Add("Av1 = " + Math.Round(inter_sx, 2).ToString("0.00") + " area sottesa dal colmo 1 (piano verticale)");
            log_tmp.Add("A1sx = " + Math.Round(L2_dx, 2).ToString("0.00") + " area totale del solaio sul lato sinistro (colmo 1)");
            log_tmp.Add("A1dx = " + Math.Round(L2_sx, 2).ToString("0.00") + " area totale del solaio sul lato destro (colmo 1)");
            log_tmp.Add("Av2 = " + Math.Round(inter_dx, 2).ToString("0.00") + " area sottesa dal colmo 2 (piano verticale)");
            log_tmp.Add("A2sx = " + Math.Round(L2_dx1, 2).ToString("0.00") + " area totale del solaio sul lato sinistro (colmo 2)");
            log_tmp.Add("A2dx = " + Math.Round(L2_sx1, 2).ToString("0.00") + " area totale del solaio sul lato destro (colmo 2)");

            // Apex loads come from the first ridge beam's load list. Each becomes one load on node
            // 3 that covers both ridge beams.
            if (colmo.esiste + colmo2.esiste > 0)
            {
                //colmi
                foreach (clCarico c in colmo.carichi)
                {
                    cnd = clFunctionsGen.func_find_condizione("", c.numero, ref Condizioni_Carico);
                    if (cnd == null)
                    {
                        msg = "Impossibile calcolare i carichi nodali del colmo per la condizione " + c.descrizione;
                        unione0.xml_add_msg_marked(msg, "", titolo, "verifiche", true);
                        continue;
                    }
                    c1 = new clCarico();
                    c1.imposta_da_condizione(cnd);
                    ret.Add(c1);
                    if (c.tag == "pp")
                    {
                        // Self weight of both ridge beams, each counted only when it exists; Fh
                        // serves here only as a temporary.
                        Fv = colmo.esiste * colmo.peso_proprio_kN(0);
                        Fh = colmo2.esiste * colmo2.peso_proprio_kN(0);
                        c1.Fz = -Fv - Fh;
                    }
                    if (c.tag == "perm")
                    {
                        Fv = solaio.permanente_kNmq() + solaio.peso_proprio_KNmq();
                        // The full effective area is used here. Example: 1.5 kN/m² on 6 m² gives
                        // Fz = −9 kN.
                        Fv = Fv * area_finale2;
                        c1.Fz = -Fv;
                    }
                    if (c.tag == "var")
                    {
                        Fv = solaio.carico.carico_var;
                        Fv = Fv * area_finale2;
                        c1.Fz = -Fv;
                    }
                    if (c.tag == "neve")
                    {
                        // Snow is split by pitch: the first ridge beam's areas use the left slope,
                        // the second's the right slope.
                        Fv = solaio.carico.carico_neve * Math.Cos(puntone_sx.pendenza());
                        Fv = Fv * Aeff_rap * (L2_sx + L2_dx);
                        c1.Fz = -Fv;
                        Fv = solaio.carico.carico_neve * Math.Cos(puntone_dx.pendenza());
                        Fv = Fv * Aeff_rap * (L2_sx1 + L2_dx1);
                        c1.Fz += -Fv;
                    }
                    // Wind along +X: the terms built with sines go into Fx and the terms built
                    // with cosines into Fz.
                    if (c.tag == "vento_0")
                    {
                        Fv = vento_sopravento * L2_dx * Aeff_rap * Math.Sin(ang_param_idr1);
                        Fv += -vento_sottovento * L2_sx * Aeff_rap * Math.Sin(ang_param_idr2);
                        Fv += vento_sopravento * L2_dx1 * Aeff_rap * Math.Sin(ang_param_idr1);
                        Fv += -vento_sottovento * L2_sx1 * Aeff_rap * Math.Sin(ang_param_idr2);
                        Fh = (-vento_sopravento * L2_dx * Aeff_rap * Math.Cos(ang_param_idr1));
                        Fh += (-vento_sottovento * L2_sx * Aeff_rap * Math.Cos(ang_param_idr2));
                        Fh += (-vento_sopravento * L2_dx1 * Aeff_rap * Math.Cos(ang_param_idr1));
                        Fh += (-vento_sottovento * L2_sx1 * Aeff_rap * Math.Cos(ang_param_idr2));
                        c1.Fx = Fv;
                        c1.Fz = Fh;
                    }
                    // Wind along −X, built from the same area and slope terms in another pairing.
                    if (c.tag == "vento_180")
                    {
                        Fv = vento_sopravento * L2_sx * Aeff_rap * Math.Sin(ang_param_idr2);
                        Fv += -vento_sottovento * L2_sx * Aeff_rap * Math.Sin(ang_param_idr2);
                        Fv += vento_sopravento * L2_dx1 * Aeff_rap * Math.Sin(ang_param_idr1);
                        Fv += -vento_sottovento * L2_sx1 * Aeff_rap * Math.Sin(ang_param_idr2);
                        Fh = (-vento_sopravento * L2_dx * Aeff_rap * Math.Cos(ang_param_idr1));
                        Fh += (-vento_sottovento * L2_sx * Aeff_rap * Math.Cos(ang_param_idr2));
                        Fh += (-vento_sopravento * L2_dx1 * Aeff_rap * Math.Cos(ang_param_idr1));
                        Fh += (-vento_sottovento * L2_sx1 * Aeff_rap * Math.Cos(ang_param_idr2));
                        c1.Fx = Fv;
                        c1.Fz = Fh;
                    }
                    // Each ridge load adds |Fz|·psi2 of its condition to the seismic mass.
                    massa_fissa+=Math.Abs(c1.Fz) * cnd.psi2;
                }
                //imposta carichi sisma nodali
                foreach (clCarico c in ret)
                {
                    // Every load, including the lateral-rafter ones, goes to node 3; seismic ones
                    // get Fh in X or Y according to the tag.
                    c.nodo3Dnum = 3;
                    if (c.tag.ToLower().Contains("sism"))
                    {
                        Fh = sisma_acc * massa_fissa;
                        if (c.tag.Contains("-")) Fh = -Fh;
                        Fh = Math.Round(Fh, 3);
                        if (c.tag.ToLower().Contains("x")) c.Fx = Fh;
                        if (c.tag.ToLower().Contains("y")) c.Fy = Fh;
                    }
                }
            }
            log_tmp.Add("\nCarichi concetrati sulla capriata dovuto al colmo:");
            // One log line per load, with Fx and Fz in kN.
            foreach (clCarico c in ret)
            {
                log_tmp.Add(c.descrizione + " : Fx = " + Math.Round(c.Fx, 2).ToString("0.00") + " ; Fz = " + Math.Round(c.Fz, 2).ToString("0.00") + " [kN]");
            }
            // kN divided by 10 is logged as tonnes.
            log_tmp.Add("massa sismica copertura = " + Math.Round(massa_fissa / 10.0, 2).ToString("0.00") + " t ");
            // Seismic force = mass × acceleration. Example: 40 kN and 0.25 give 10 kN.
            log_tmp.Add("F,sisma = " + Math.Round((massa_fissa * sisma_acc), 2).ToString("0.00") + " kN "); 
            titolo = "Dati calcolo solaio copertura su travi di colmo:";
            foreach (string s in log_tmp)
                unione0.xml_add_msg_marked(s, "cat", titolo, "controlli", false);
            //-----
            return ret;
        } // fine get nodal loads

        /// <summary>
        /// Ottiene la lista dei carichi distribuiti sulla capriata
        ///</summary>
        public List<clBar_Load> get_bar_loads(clSolaioLegno solaio, clProgetto Progetto)
        {
            string msg = "";
            List<clBar_Load> barloads = new List<clBar_Load>();
            if (Progetto == null) Progetto = frmMain.Progetto;
            clBar_Load bl;
            clCondizioneCarico cnd;
            // Same spectral acceleration as in get_nodal_loads.
            double sism_acc = clFunctionsGen.Sa_78152(-1, 1, -1, Progetto.ParametriCalcolo);
          
            //passo solaio
            Pesi = new double[Condizioni_Carico.Count + 1];
            massa_sismica = 0;
            double h1, xh1;
            // Any exception inside is shown in a dialog and logged, and the loads built up to that
            // point are still returned.
            try
            {
                // il passo dei solai e' diverso tra
                // puntone sx e dx (a causa della diversa area di influenza)
                // passo = A
                // Ainfluenza solaio = (A/2 L +  A/2 L) Cos(alfa)
                // carico = Ainfluenza_solaio * q 
                puntone_sx.Carico_solaio.carico.copia_da_carico(solaio.carico);
                // Both rafters copy the deck's load data before their deck geometry is computed.
                puntone_dx.Carico_solaio.carico.copia_da_carico(solaio.carico);

                puntone_dx.carico_distribuito = 1;
                // Deck geometry from the rafter length; the snow slope is the rafter slope.
                puntone_dx.Carico_solaio.calcola_geometria_caricho_solaio(puntone_dx.L);
                puntone_dx.Carico_solaio.solaio_neve_alfa = puntone_dx.pendenza();
                //
                //corrente?
                if (puntone_laterale.esiste == 1)
                {
                    // Lateral rafters get the deck's loads and their snow slope, but no geometry
                    // call here.
                    puntone_laterale.Carico_solaio.carico.copia_da_carico(solaio.carico);
                    puntone_laterale.carico_distribuito = 1;
                    puntone_laterale.Carico_solaio.solaio_neve_alfa = puntone_laterale.pendenza();
                }
                //


                //gestione simmetria dei carichi -->solaio dx definisce quello sx
                if (simmetria_carichi == 1)
                {
                    // Mirror copy: the left rafter's left spans come from the right rafter's right
                    // spans and the other way round. Example: right rafter Lin_dx 3000 and Lin_sx
                    // 2500 give the left rafter Lin_sx 3000 and Lin_dx 2500.
                    puntone_sx.Carico_solaio.solaio_Lin_sx = puntone_dx.Carico_solaio.solaio_Lin_dx;
                    puntone_sx.Carico_solaio.solaio_Lin_dx = puntone_dx.Carico_solaio.solaio_Lin_sx;
                    puntone_sx.Carico_solaio.solaio_Lfin_sx = puntone_dx.Carico_solaio.solaio_Lfin_dx;
                    puntone_sx.Carico_solaio.solaio_Lfin_dx = puntone_dx.Carico_solaio.solaio_Lfin_sx;
                    puntone_sx.Carico_solaio.dXin = puntone_dx.Carico_solaio.dXin;
                    puntone_sx.Carico_solaio.dXfin = puntone_dx.Carico_solaio.dXfin;
                    puntone_sx.Carico_solaio.solaio_alfa = puntone_dx.Carico_solaio.solaio_alfa; 
                }
                //
                puntone_sx.Carico_solaio.calcola_geometria_caricho_solaio(puntone_sx.L);
                // The left geometry is computed after the copy, so it uses the copied spans.
                puntone_sx.Carico_solaio.solaio_neve_alfa = puntone_sx.pendenza();
                //
                //
                if (carichi_opt == 1)
                {
                    //gestione solaio puntone sx
                    puntone_sx.Carico_solaio.carico.copia_da_carico(solaio.carico);

                    //gestione solaio puntone dx
                    puntone_dx.Carico_solaio.carico.copia_da_carico(solaio.carico);
                    // With carichi_opt 1, the deck copy and geometry steps are repeated before the
                    // loads are built.
                    puntone_dx.carico_distribuito = 1;
                    puntone_dx.Carico_solaio.calcola_geometria_caricho_solaio(puntone_dx.L);
                    puntone_dx.Carico_solaio.solaio_neve_alfa = puntone_dx.pendenza();
                    //
                    // 
                    //gestione simmetria dei carichi -->solaio dx definisce quello sx
                    if (simmetria_carichi == 1)
                    {
                        // In this second pass each span is copied to the same side. It runs after
                        // the mirror copy above, so these are the values the left geometry uses.
                        puntone_sx.Carico_solaio.solaio_Lin_sx = puntone_dx.Carico_solaio.solaio_Lin_sx;
                        puntone_sx.Carico_solaio.solaio_Lin_dx = puntone_dx.Carico_solaio.solaio_Lin_dx;
                        puntone_sx.Carico_solaio.solaio_Lfin_sx = puntone_dx.Carico_solaio.solaio_Lfin_sx;
                        puntone_sx.Carico_solaio.solaio_Lfin_dx = puntone_dx.Carico_solaio.solaio_Lfin_dx;
                        puntone_sx.Carico_solaio.dXin = puntone_dx.Carico_solaio.dXin;
                        puntone_sx.Carico_solaio.dXfin = puntone_dx.Carico_solaio.dXfin;
                        puntone_sx.Carico_solaio.solaio_alfa = puntone_dx.Carico_solaio.solaio_alfa;
                    }
                    //
                    puntone_sx.Carico_solaio.calcola_geometria_caricho_solaio(puntone_sx.L);
                    puntone_sx.Carico_solaio.solaio_neve_alfa = puntone_sx.pendenza();
                    //
                    //il resto dipende
                    //
                    double area_finale = 1;
                    
                    // Both rafters use the right rafter's deck area.
                    double area_solaio_dx = puntone_dx.Carico_solaio.solaio_Area;

                    if (puntone_sx.esiste == 1)
                    {
                        foreach (clCarico c in puntone_sx.carichi)
                        {
                            // Seismic loads are skipped here; the loop at the end adds them per
                            // member.
                            if (c.tag.ToLower().StartsWith("sism")) continue;
                            // Condition looked up by number. When it is missing, the bar load
                            // keeps its defaults but is still added.
                            cnd = clFunctionsGen.func_find_condizione("", c.numero, ref Condizioni_Carico);
                            bl = new clBar_Load();
                            barloads.Add(bl);
                            bl.descr = c.descrizione;
                            bl.bar_num = puntone_sx.numero;
                            bl.case_num = c.numero;
                            if (cnd != null)
                                bl.imposta_da_condizione(cnd);
                            if (c.tag == "pp")
                            {
                                // Self weight per metre: N/m divided by 1000 gives kN/m, negative
                                // meaning downward. Example: 250 N/m gives −0.25.
                                double ltmp = -puntone_sx.peso_proprio_N_m() / 1000.0;
                                bl.qz_in = ltmp;
                                bl.qz_fin = ltmp;
                                bl.type = "U";
                                bl.sr = "global";
                                bl.qzsle_in = ltmp;
                                bl.qzsle_fin = ltmp;
                            }
                            if (c.tag == "perm")
                            {
                                double q = solaio.permanente_kNmq() + solaio.peso_proprio_KNmq();
                                // Example: 2 kN/m² on 6 m² gives 12 kN. With Ltravever = 4000 mm,
                                // q = -3 kN/m.
                                q = q * area_solaio_dx * area_finale;
                                q =  -1000 * q / puntone_sx.Ltravever;
                                bl.qz_in = q;
                                bl.qz_fin = q;
                                bl.type = "U";
                                bl.sr = "global";
                                bl.qzsle_in = q;
                                bl.qzsle_fin = q;
                            }
                            if (c.tag == "var")
                            {
                                double q = solaio.carico.carico_var;
                                q = -q * area_solaio_dx * area_finale;
                                // Example: 2 kN/m² on 6 m² with Ltravever 4000 gives −3 kN/m, the
                                // same form as the permanent case.
                                q = 1000 * q / puntone_sx.Ltravever;
                                bl.qz_in = q;
                                bl.qz_fin = q;
                                bl.type = "U";
                                bl.sr = "global";
                                bl.qzsle_in = q;
                                bl.qzsle_fin = q;
                            }
                            if (c.tag == "neve")
                            {
                                // Snow on plan, multiplied by the cosine of the left slope before
                                // being spread along the rafter.
                                double q = solaio.carico.carico_neve * Math.Cos(puntone_sx.pendenza());
                                q = -q * area_solaio_dx * area_finale;
                                q = 1000 * q / puntone_sx.Ltravever;
                                bl.qz_in = q;
                                bl.qz_fin = q;
                                bl.type = "U";
                                bl.sr = "global";
                                bl.qzsle_in = q;
                                bl.qzsle_fin = q;
                            }
                            // Wind acts in the member's local frame ("local"), while gravity loads
                            // use the global frame.
                            if (c.tag == "vento_0")
                            {
                                double q = vento_sopravento * area_solaio_dx * area_finale;
                                q = -1000 * q / puntone_sx.Ltravever;
                                bl.qz_in = q;
                                bl.qz_fin = q;
                                bl.type = "U";
                                bl.sr = "local";
                                bl.qzsle_in = q;
                                bl.qzsle_fin = q;
                                // Records the windward value on the rafter's deck load.
                                puntone_sx.Carico_solaio.carico.carico_vento = vento_sopravento;
                            }
                            if (c.tag == "vento_180")
                            {
                                double q = vento_sottovento * area_solaio_dx * area_finale;
                                q = -1000 * q / puntone_sx.Ltravever;
                                bl.qz_in = q;
                                bl.qz_fin = q;
                                bl.type = "U";
                                bl.sr = "local";
                                bl.qzsle_in = q;
                                bl.qzsle_fin = q;
                            }
                            // All values rounded to 2 decimals.
                            bl.round(2);
                        }
                    }
                    if (puntone_dx.esiste == 1)
                    {
                        foreach (clCarico c in puntone_dx.carichi)
                        {
                            // Right rafter, same rules with its own slope and Ltravever.
                            cnd = clFunctionsGen.func_find_condizione("", c.numero, ref Condizioni_Carico);
                            if (c.tag.ToLower().StartsWith("sism")) continue;
                            bl = new clBar_Load();
                            barloads.Add(bl);
                            bl.descr = c.descrizione;
                            bl.bar_num = puntone_dx.numero;
                            bl.case_num = c.numero;
                            if (cnd != null)
                                bl.imposta_da_condizione(cnd);
                            if (c.tag == "pp")
                            {
                                double ltmp = -puntone_dx.peso_proprio_N_m() / 1000.0;
                                bl.qz_in = ltmp;
                                bl.qz_fin = ltmp;
                                bl.type = "U";
                                bl.sr = "global";
                                bl.qzsle_in = ltmp;
                                bl.qzsle_fin = ltmp;
                            }
                            if (c.tag == "perm")
                            {
                                double q = solaio.permanente_kNmq() + solaio.peso_proprio_KNmq();
                                q = q * area_solaio_dx * area_finale;
                                q = -1000 * q / puntone_dx.Ltravever;
                                bl.qz_in = q;
                                bl.qz_fin = q;
                                bl.type = "U";
                                bl.sr = "global";
                                bl.qzsle_in = q;
                                bl.qzsle_fin = q;
                            }
                            if (c.tag == "var")
                            {
                                double q = solaio.carico.carico_var;
                                q = q * area_solaio_dx * area_finale;
                                q = -1000 * q / puntone_dx.Ltravever;
                                bl.qz_in = q;
                                bl.qz_fin = q;
                                bl.type = "U";
                                bl.sr = "global";
                                bl.qzsle_in = q;
                                bl.qzsle_fin = q;
                            }
                            if (c.tag == "neve")
                            {
                                double q = solaio.carico.carico_neve * Math.Cos(puntone_dx.pendenza());
                                q = q * area_solaio_dx * area_finale;
                                q = -1000 * q / puntone_dx.Ltravever;
                                bl.qz_in = q;
                                bl.qz_fin = q;
                                bl.type = "U";
                                bl.sr = "global";
                                bl.qzsle_in = q;
                                bl.qzsle_fin = q;
                            }
                            if (c.tag == "vento_0")
                            {
                                double q = vento_sopravento * area_solaio_dx * area_finale;
                                q = -1000 * q / puntone_dx.Ltravever;
                                bl.qz_in = q;
                                bl.qz_fin = q;
                                bl.type = "U";
                                bl.sr = "local";
                                bl.qzsle_in = q;
                                bl.qzsle_fin = q;
                                puntone_dx.Carico_solaio.carico.carico_vento = vento_sopravento;
                            }
                            if (c.tag == "vento_180")
                            {
                                double q = vento_sottovento * area_solaio_dx * area_finale;
                                q = -1000 * q / puntone_dx.Ltravever;
                                bl.qz_in = q;
                                bl.qz_fin = q;
                                bl.type = "U";
                                bl.sr = "local";
                                bl.qzsle_in = q;
                                bl.qzsle_fin = q;
                            }
                            bl.round(2);
                        }
                    }
                }
                //**colmo ------------------------------------------------------
                //
                if (carichi_opt == 2)
                {
                    // Ridge-borne deck (carichi_opt 2): both ridge beams copy the deck loads.
                    colmo.Carico_solaio.carico.copia_da_carico(solaio.carico);
                    colmo2.Carico_solaio.carico.copia_da_carico(solaio.carico);

                    //colmo
                    colmo.carico_distribuito = 1;
                    colmo.Carico_solaio.calcola_geometria_caricho_solaio(colmo.L);
                    // The snow slope of the first ridge beam is taken from the right rafter.
                    colmo.Carico_solaio.solaio_neve_alfa = puntone_dx.pendenza();
                    // Height of the ridge edge over the tie, divided by the roof slope sine to get
                    // the sloping deck span. A zero sine is replaced by 1 to avoid dividing by
                    // zero.
                    h1 = colmo.Pin[2] + (colmo.h / 2.0) - catena.Pin[2] + (catena.h / 2.0);
                    // Example: ridge Pin z 2000 and depth 200, tie at z 0 with depth 240: h1 =
                    // 2000 + 100 − 0 + 120 = 2220. At 26.57° the sine is 0.447, so the span is
                    // about 4964 mm.
                    xh1 = Math.Sin(alfafin_rad());
                    if (xh1 == 0) xh1 = 1;
                    xh1 = h1 / xh1;
                    colmo.Carico_solaio.L = colmo.L;
                    colmo.Carico_solaio.solaio_Lin_dx = xh1;
                    colmo.Carico_solaio.solaio_alfa_dx = alfafin_rad();

                    // Same at the far end using Pfin z, so the span shrinks as the ridge beam
                    // slopes down.
                    h1 = colmo.Pfin[2] + (colmo.h / 2.0) - catena.Pin[2] + (catena.h / 2.0);
                    xh1 = Math.Sin(alfafin_rad());
                    if (xh1 == 0) xh1 = 1;
                    xh1 = h1 / xh1;
                    colmo.Carico_solaio.solaio_Lfin_dx = xh1;

                    h1 = colmo.Pin[2] + (colmo.h / 2.0) - catena.Pin[2] + (catena.h / 2.0);
                    // The left pitch spans come from the left slope.
                    xh1 = Math.Sin(alfain_rad());
                    if (xh1 == 0) xh1 = 1;
                    xh1 = h1 / xh1;
                    colmo.Carico_solaio.solaio_Lin_sx = xh1;
                    colmo.Carico_solaio.solaio_alfa_sx = alfain_rad();

                    h1 = colmo.Pfin[2] + (colmo.h / 2.0) - catena.Pin[2] + (catena.h / 2.0);
                    xh1 = Math.Sin(alfain_rad());
                    if (xh1 == 0) xh1 = 1;
                    xh1 = h1 / xh1;
                    colmo.Carico_solaio.solaio_Lfin_sx = xh1;

                    // Geometry recomputed once all four spans and both slopes are set.
                    colmo.Carico_solaio.calcola_geometria_caricho_solaio(colmo.L);
                    //colmo 2
                    if (colmo2.esiste == 1)
                    {

                        h1 = colmo2.Pin[2] + (colmo2.h / 2.0) - catena.Pin[2] + (catena.h / 2.0);
                        xh1 = Math.Sin(alfafin_rad());
                        if (xh1 == 0) xh1 = 1;
                        xh1 = h1 / xh1;
                        // For the second ridge beam the sides are swapped: its left spans use the
                        // right slope and its right spans the left slope. Its Carico_solaio.L is
                        // set from the first ridge beam's length.
                        colmo2.Carico_solaio.L = colmo.L;
                        colmo2.Carico_solaio.solaio_Lin_sx = xh1;
                        colmo2.Carico_solaio.solaio_alfa_sx = alfafin_rad();

                        h1 = colmo2.Pfin[2] + (colmo2.h / 2.0) - catena.Pin[2] + (catena.h / 2.0);
                        xh1 = Math.Sin(alfafin_rad());
                        if (xh1 == 0) xh1 = 1;
                        xh1 = h1 / xh1;
                        colmo2.Carico_solaio.solaio_Lfin_sx = xh1;

                        h1 = colmo2.Pin[2] + (colmo2.h / 2.0) - catena.Pin[2] + (catena.h / 2.0);
                        xh1 = Math.Sin(alfain_rad());
                        if (xh1 == 0) xh1 = 1;
                        xh1 = h1 / xh1;
                        colmo2.Carico_solaio.solaio_Lin_dx = xh1;
                        colmo2.Carico_solaio.solaio_alfa_dx = alfain_rad();

                        h1 = colmo2.Pfin[2] + (colmo2.h / 2.0) - catena.Pin[2] + (catena.h / 2.0);
                        xh1 = Math.Sin(alfain_rad());
                        if (xh1 == 0) xh1 = 1;
                        xh1 = h1 / xh1;
                        colmo2.Carico_solaio.solaio_Lfin_dx = xh1;

                        colmo2.Carico_solaio.calcola_geometria_caricho_solaio(colmo2.L);
                    }
                }
                //
                //
                foreach (clTrave t in travi)
                {
                    if (t == null) continue;
                    if (t.esiste == 0) continue;
                    // Self weight is skipped for rafters when carichi_opt is 1 (their own pp load
                    // case already covers it), for ridge beams when carichi_opt is 0, and always
                    // for lateral rafters.
                    bool bskip_pp = (t.nome.StartsWith("puntone") && carichi_opt == 1)
                        || (t.nome.StartsWith("colmo") && carichi_opt == 0)
                        || t.tag.StartsWith("puntoni_laterali");
                    if (!bskip_pp)
                    {
                        //peso proprio travi
                        cnd = clFunctionsGen.func_find_condizione("pp", 0, ref Condizioni_Carico);
                        // Falls back to the first condition, which is self weight under the
                        // default order.
                        if (cnd == null) cnd = Condizioni_Carico[0];
                        // A self-weight bar load is added to every enabled member not excluded
                        // above.
                        bl = new clBar_Load();
                        barloads.Add(bl);
                        bl.descr = cnd.descrizione;
                        bl.bar_num = t.numero;
                        bl.case_num = cnd.numero;
                        if (cnd != null)
                            bl.imposta_da_condizione(cnd);
                        // Example: a member weighing 300 N/m gets qz −0.3 kN/m in the global
                        // frame.
                        double qq = -t.peso_proprio_N_m() / 1000.0;
                        bl.qz_in = qq;
                        bl.qz_fin = qq;
                        bl.type = "U";
                        bl.sr = "global";
                        bl.qzsle_in = qq;
                        bl.qzsle_fin = qq;
                    }
                    //carichi sismici
                    foreach (clCondizioneCarico c in Condizioni_Carico)
                    {
                        // Seismic line loads only on members carrying deck area, from their
                        // seismic mass spread over Ltravever.
                        if (c.tag.ToLower().Contains("sism") && t.Carico_solaio.solaio_Area > 0)
                        {
                            // One seismic line load per seismic condition on each member that
                            // carries deck area.
                            bl = new clBar_Load();
                            barloads.Add(bl);
                            bl.descr = c.descrizione;
                            bl.bar_num = t.numero;
                            bl.case_num = c.numero;
                            bl.imposta_da_condizione(c);
                            double q = t.Carico_solaio.massa_sismica;
                            q = 1000.0 * q / t.Ltravever;
                            // Example: seismic mass 5 over Ltravever 4000 gives 1.25 per metre,
                            // and acceleration 0.2 makes it 0.25.
                            q = sism_acc * q;
                            // A "-" in the tag reverses the load; "x" or "y" in the lower-case tag
                            // picks the axis.
                            if (c.tag.Contains("-")) q = -q;
                            q = Math.Round(q, 3);
                            bl.type = "U";
                            bl.sr = "global";
                            if (c.tag.ToLower().Contains("x"))
                            {
                                bl.qx_in = q;
                                bl.qx_fin = q;
                            }
                            if (c.tag.ToLower().Contains("y"))
                            {
                                bl.qy_in = q;
                                bl.qy_fin = q;
                            }
                        }
                    }
                }
                // Normal exit; the report line after the catch is not reached.
                return barloads;
            }
            catch (Exception e)
            {
                msg = "Errore in fase di calcolo dei carichi da solaio:\n" + e.Message;
                System.Windows.Forms.MessageBox.Show(msg, "calcolo carichi da solaiO", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            
            // Reached only after an exception, logging the same message in the report.
            unione0.xml_add_msg_marked(msg, "carico_solai", "calcolo carichi da solaio", "verifiche", true);
            return barloads;
        }

        /// <summary>
        /// Calcola il volume di carpenteria
        ///</summary>
        public double Volume
        {
            get
            {
                // Sum of member volumes over enabled members only; the setter discards values.
                double ret = 0;
                foreach (clTrave t in travi)
                {
                    if (t.esiste == 1)
                        ret += t.Volume;
                }
                return ret;
            }
            set { }
        }
        /// <summary>
        /// Scrive i dati su nodo x
        ///</summary>
        public XmlNode xml_write(ref XmlDocument xDoc)
        {
            // Root element "capriata"; the attributes and child nodes below are read back by
            // xml_read.
            XmlNode xReturn = xDoc.CreateElement("capriata");
            // Any exception shows a dialog, and the partly filled node is still returned.
            try
            {
                ((XmlElement)xReturn).SetAttribute("numero", numero.ToString());
                ((XmlElement)xReturn).SetAttribute("descrizione", descrizione);
                ((XmlElement)xReturn).SetAttribute("nome", nome);
                ((XmlElement)xReturn).SetAttribute("tipo", tipo.ToString());
                ((XmlElement)xReturn).SetAttribute("materiale", materiale);
                ((XmlElement)xReturn).SetAttribute("esiste", esiste.ToString());
                // Timber grade as a child node; xml_read reads it back from "MaterialeLegno".
                XmlNode xN = legno.xml_write(ref xDoc);
                xReturn.AppendChild(xN);

                ((XmlElement)xReturn).SetAttribute("stampa", stampa.ToString());
                ((XmlElement)xReturn).SetAttribute("tag", tag);
                ((XmlElement)xReturn).SetAttribute("simmetria_geom", simmetria_geom.ToString());
                ((XmlElement)xReturn).SetAttribute("simmetria_carichi", simmetria_carichi.ToString());
                ((XmlElement)xReturn).SetAttribute("Lsolai_puntoni_auto", Lsolai_puntoni_auto.ToString());
                ((XmlElement)xReturn).SetAttribute("tipo_dimensionamento", tipo_dimensionamento.ToString());
                ((XmlElement)xReturn).SetAttribute("riferimento_dimensioni", riferimento_dimensioni.ToString());
                ((XmlElement)xReturn).SetAttribute("opt_sagomature", opt_sagomature.ToString());
                ((XmlElement)xReturn).SetAttribute("carrello", carrello.ToString());
                ((XmlElement)xReturn).SetAttribute("L", L.ToString());
                ((XmlElement)xReturn).SetAttribute("H", H.ToString());
                ((XmlElement)xReturn).SetAttribute("eccCorr", eccCorr.ToString());
                ((XmlElement)xReturn).SetAttribute("alfafin", alfafin.ToString());
                ((XmlElement)xReturn).SetAttribute("alfain", alfain.ToString());
                ((XmlElement)xReturn).SetAttribute("app_in", clFunctionsGen.Array_to_string(app_in, "db", "|", 1));
                ((XmlElement)xReturn).SetAttribute("app_fin", clFunctionsGen.Array_to_string(app_fin, "db", "|", 1));
                ((XmlElement)xReturn).SetAttribute("vento_rad", vento_rad.ToString());
                ((XmlElement)xReturn).SetAttribute("vento_sopravento", Math.Round(vento_sopravento,3).ToString());
                ((XmlElement)xReturn).SetAttribute("vento_sottovento", Math.Round(vento_sottovento, 3).ToString());
                ((XmlElement)xReturn).SetAttribute("sisma_Fa_Wa", Math.Round(sisma_Fa_Wa,3).ToString());
                ((XmlElement)xReturn).SetAttribute("sisma_Fa_Wa_espl", Math.Round(sisma_Fa_Wa_espl,3).ToString());

                // Each member is wrapped in an element named after its field; xml_read looks them
                // up with paths such as "catena/trave".
                xN = xDoc.CreateElement("unione0");
                xReturn.AppendChild(xN);
                // unione0's own node sits inside the "unione0" wrapper and is read back from
                // "unione0/UNIONE".
                XmlNode xn = unione0.xml_write(ref xDoc);
                xN.AppendChild(xn);

                xN = xDoc.CreateElement("catena");
                xReturn.AppendChild(xN);
                xn = catena.xml_write(ref xDoc);
                xN.AppendChild(xn);

                xN = xDoc.CreateElement("puntone_dx");
                xReturn.AppendChild(xN);
                xn = puntone_dx.xml_write(ref xDoc);
                xN.AppendChild(xn);

                xN = xDoc.CreateElement("puntone_sx");
                xReturn.AppendChild(xN);
                xn = puntone_sx.xml_write(ref xDoc);
                xN.AppendChild(xn);

                xN = xDoc.CreateElement("monaco");
                xReturn.AppendChild(xN);
                xn = monaco.xml_write(ref xDoc);
                xN.AppendChild(xn);

                xN = xDoc.CreateElement("saetta_dx");
                xReturn.AppendChild(xN);
                xn = saetta_dx.xml_write(ref xDoc);
                xN.AppendChild(xn);

                xN = xDoc.CreateElement("saetta_sx");
                xReturn.AppendChild(xN);
                xn = saetta_sx.xml_write(ref xDoc);
                xN.AppendChild(xn);

                xN = xDoc.CreateElement("colmo");
                xReturn.AppendChild(xN);
                xn = colmo.xml_write(ref xDoc);
                xN.AppendChild(xn);

                xN = xDoc.CreateElement("colmo2");
                xReturn.AppendChild(xN);
                xn = colmo2.xml_write(ref xDoc);
                xN.AppendChild(xn);

                xN = xDoc.CreateElement("puntone_laterale");
                xReturn.AppendChild(xN);
                xn = puntone_laterale.xml_write(ref xDoc);
                xN.AppendChild(xn);

                // Supports are written only when present.
                if (appoggio_iniziale != null)
                {
                    xN = xDoc.CreateElement("appoggio_iniziale");
                    xReturn.AppendChild(xN);
                    xn = appoggio_iniziale.xml_write(ref xDoc);
                    xN.AppendChild(xn);
                }
                if (appoggio_finale != null)
                {
                    xN = xDoc.CreateElement("appoggio_finale");
                    xReturn.AppendChild(xN);
                    xn = appoggio_finale.xml_write(ref xDoc);
                    xN.AppendChild(xn);
                }
                ((XmlElement)xReturn).SetAttribute("solai_simmetrici", solai_simmetrici.ToString());
                ((XmlElement)xReturn).SetAttribute("h_tipo", h_tipo.ToString());
                ((XmlElement)xReturn).SetAttribute("b_tipo", b_tipo.ToString());
                ((XmlElement)xReturn).SetAttribute("alfa_xy", alfa_xy.ToString());
                ((XmlElement)xReturn).SetAttribute("Pin", clFunctionsGen.Array_to_string(Pin, "db", "|", 1));
                ((XmlElement)xReturn).SetAttribute("Pfin", clFunctionsGen.Array_to_string(Pfin, "db", "|", 1));
                ((XmlElement)xReturn).SetAttribute("carichi_opt", carichi_opt.ToString());
                ((XmlElement)xReturn).SetAttribute("carico_neve_opt", carico_neve_opt.ToString());
                ((XmlElement)xReturn).SetAttribute("carico_sisma_opt", carico_sisma_opt.ToString());
                ((XmlElement)xReturn).SetAttribute("sisma_Y_opt", sisma_Y_opt.ToString());
                ((XmlElement)xReturn).SetAttribute("carico_vento_opt", carico_vento_opt.ToString());
                ((XmlElement)xReturn).SetAttribute("r_Aeffcolmo", r_Aeffcolmo.ToString());

                ((XmlElement)xReturn).SetAttribute("opt_sollecitazioni", opt_sollecitazioni.ToString());
                ((XmlElement)xReturn).SetAttribute("opt_tratti_rigidi", opt_tratti_rigidi.ToString());

                // Truss loads, conditions, ULS and SLS combinations each go under their own node,
                // in list order, with null items skipped.
                xN = xDoc.CreateElement("carichi");
                xReturn.AppendChild(xN);
                foreach (clCarico c in carichi)
                {
                    if (c == null) continue;
                    xn = c.xml_write(ref xDoc);
                    xN.AppendChild(xn);
                }

                xN = xDoc.CreateElement("condizioni_carico");
                xReturn.AppendChild(xN);
                foreach (clCondizioneCarico c in Condizioni_Carico)
                {
                    if (c == null) continue;
                    xn = c.xml_write(ref xDoc);
                    xN.AppendChild(xn);
                }
                // ULS combinations go under "combinazioni_SLU" and SLS ones under
                // "combinazioni_SLE"; xml_read uses these names.
                xN = xDoc.CreateElement("combinazioni_SLU");
                xReturn.AppendChild(xN);
                foreach (clCombinazioneCarico c in Combinazioni_Carico)
                {
                    if (c == null) continue;
                    xn = c.xml_write(ref xDoc);
                    xN.AppendChild(xn);
                }
                xN = xDoc.CreateElement("combinazioni_SLE");
                xReturn.AppendChild(xN);
                foreach (clCombinazioneCarico c in Combinazioni_Carico_SLE)
                {
                    if (c == null) continue;
                    xn = c.xml_write(ref xDoc);
                    xN.AppendChild(xn);
                }

            }
            catch (Exception e1)
            {
                System.Windows.Forms.MessageBox.Show("Errore in fase di scrittura dei dati della capriata " + numero.ToString() + ":\n" + e1.Message, "lettura dati", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return xReturn;
        }
        /// <summary>
        /// Legge i dati da nodo x
        ///</summary>
        public void xml_read(XmlNode xN)
        {
            XmlNode xn;
            // Names of missing or unreadable items, shown together in one warning at the end.
            List<string> errori = new List<string>();
            // The first five attributes each have their own try, so a bad value there does not
            // stop the rest of the read.
            if (xN.Attributes.GetNamedItem("numero") != null)
                try
                {
                    numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value);
                }
                catch (Exception e1)
                {
                    errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + e1.Message);
                }
            if (xN.Attributes.GetNamedItem("descrizione") != null)
                try
                {
                    descrizione = xN.Attributes.GetNamedItem("descrizione").Value;
                }
                catch (Exception)
                {
                }
            if (xN.Attributes.GetNamedItem("nome") != null)
                try
                {
                    nome = xN.Attributes.GetNamedItem("nome").Value;
                }
                catch (Exception e3)
                {
                    errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + e3.Message);
                }
            if (xN.Attributes.GetNamedItem("tipo") != null)
                try
                {
                    tipo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tipo").Value);
                }
                catch (Exception e4)
                {
                    errori.Add("Impossibile caricare correttamente i dati della staffa.\n Errore in fase di lettura.\n\n" + e4.Message);
                }
            if (xN.Attributes.GetNamedItem("materiale") != null)
                try
                {
                    materiale = xN.Attributes.GetNamedItem("materiale").Value;
                }
                catch (Exception)
                {
                }

            // From here one try covers everything: an exception stops the read, and fields not yet
            // read keep their current values.
            try
            {
                // A missing attribute adds its name to errori. Options without an else branch are
                // read only when present and report nothing when absent.
                if (xN.Attributes.GetNamedItem("materiale") != null) materiale = xN.Attributes.GetNamedItem("materiale").Value;
                else errori.Add("materiale");
                if (xN.Attributes.GetNamedItem("esiste") != null) esiste = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("esiste").Value);
                else errori.Add("esiste");

                xn = xN.SelectSingleNode("MaterialeLegno");
                if (xn != null) legno.xml_read(xn);
                else errori.Add("caratteristiche legno");
                if (xN.Attributes.GetNamedItem("stampa") != null) stampa = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("stampa").Value);
                else errori.Add("stampa");
                if (xN.Attributes.GetNamedItem("tag") != null) tag = xN.Attributes.GetNamedItem("tag").Value;
                else errori.Add("tag");
                if (xN.Attributes.GetNamedItem("simmetria_geom") != null) simmetria_geom = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("simmetria_geom").Value);
                else errori.Add("simmetria_geom");
                if (xN.Attributes.GetNamedItem("opt_sagomature") != null) opt_sagomature = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("opt_sagomature").Value);
                if (xN.Attributes.GetNamedItem("carrello") != null) carrello = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("carrello").Value);
                if (xN.Attributes.GetNamedItem("simmetria_carichi") != null) simmetria_carichi = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("simmetria_carichi").Value);
                else errori.Add("Lsolai_puntoni_auto");
                if (xN.Attributes.GetNamedItem("Lsolai_puntoni_auto") != null) Lsolai_puntoni_auto = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("Lsolai_puntoni_auto").Value);
                if (xN.Attributes.GetNamedItem("tipo_dimensionamento") != null) tipo_dimensionamento = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tipo_dimensionamento").Value);
                else errori.Add("tipo_dimensionamento");
                if (xN.Attributes.GetNamedItem("riferimento_dimensioni") != null) riferimento_dimensioni = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("riferimento_dimensioni").Value);
                else errori.Add("riferimento_dimensioni");
                // Numbers go through func_converti_string_to_db.
                if (xN.Attributes.GetNamedItem("L") != null) L = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("L").Value);
                else errori.Add("L");
                if (xN.Attributes.GetNamedItem("H") != null) H = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("H").Value);
                else errori.Add("H");
                if (xN.Attributes.GetNamedItem("eccCorr") != null) eccCorr = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("eccCorr").Value);
                else errori.Add("eccCorr");
                if (xN.Attributes.GetNamedItem("alfafin") != null) alfafin = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("alfafin").Value);
                else errori.Add("alfafin");
                if (xN.Attributes.GetNamedItem("alfain") != null) alfain = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("alfain").Value);
                else errori.Add("alfain");
                // Arrays are split on '|', so their length follows the stored text rather than the
                // six default entries.
                if (xN.Attributes.GetNamedItem("app_in") != null) app_in = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("app_in").Value, new char[] { '|' }, true);
                else errori.Add("app_in");
                if (xN.Attributes.GetNamedItem("app_fin") != null) app_fin = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("app_fin").Value, new char[] { '|' }, true);
                else errori.Add("app_fin");
                if (xN.Attributes.GetNamedItem("solai_simmetrici") != null) solai_simmetrici = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("solai_simmetrici").Value);
                if (xN.Attributes.GetNamedItem("h_tipo") != null) h_tipo = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("h_tipo").Value);
                else errori.Add("h_tipo");
                if (xN.Attributes.GetNamedItem("b_tipo") != null) b_tipo = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("b_tipo").Value);
                else errori.Add("b_tipo");
                if (xN.Attributes.GetNamedItem("alfa_xy") != null) alfa_xy = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("alfa_xy").Value);
                else errori.Add("alfa_xy");
                //
                if (xN.Attributes.GetNamedItem("vento_sottovento") != null) vento_sottovento = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("vento_sottovento").Value);
                if (xN.Attributes.GetNamedItem("vento_sopravento") != null) vento_sopravento = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("vento_sopravento").Value);
                if (xN.Attributes.GetNamedItem("vento_rad") != null) vento_rad = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("vento_rad").Value);
                if (xN.Attributes.GetNamedItem("sisma_Fa_Wa_espl") != null) sisma_Fa_Wa_espl = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("sisma_Fa_Wa_espl").Value);
                if (xN.Attributes.GetNamedItem("sisma_Fa_Wa") != null) sisma_Fa_Wa = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("sisma_Fa_Wa").Value);

                // unione0 is read into the existing object.
                xn = xN.SelectSingleNode("unione0/UNIONE");
                if (xn != null) unione0.xml_read(xn);
                else errori.Add("dati unione 0");
                if (unione0 == null) unione0 = new clUnione();

                // Each member is read into its existing object, which keeps its current fields
                // when the node is missing.
                xn = xN.SelectSingleNode("catena/trave");
                if (xn != null) catena.xml_read(xn);
                else errori.Add("dati catena");
                if (catena == null)
                {
                    catena = new clTrave();
                    errori.Add("dati catena");
                }
                // Order of travi follows read order: tie, right rafter, left rafter, king post,
                // struts, ridges, lateral rafters.
                travi.Add(catena);

                xn = xN.SelectSingleNode("puntone_dx/trave");
                if (xn != null) puntone_dx.xml_read(xn);
                else errori.Add("dati puntone_dx");
                if (puntone_dx == null)
                {
                    puntone_dx = new clTrave();
                    errori.Add("dati puntone_dx");
                }
                travi.Add(puntone_dx);

                xn = xN.SelectSingleNode("puntone_sx/trave");
                if (xn != null) puntone_sx.xml_read(xn);
                else errori.Add("dati puntone_sx");
                if (puntone_sx == null)
                {
                    puntone_sx = new clTrave();
                    errori.Add("dati puntone_sx");
                }
                travi.Add(puntone_sx);

                xn = xN.SelectSingleNode("monaco/trave");
                if (xn != null) monaco.xml_read(xn);
                else errori.Add("dati monaco");
                if (monaco == null)
                {
                    monaco = new clTrave();
                    errori.Add("dati monaco");
                }
                travi.Add(monaco);

                xn = xN.SelectSingleNode("saetta_dx/trave");
                if (xn != null) saetta_dx.xml_read(xn);
                else errori.Add("dati saetta_dx");
                if (saetta_dx == null)
                {
                    saetta_dx = new clTrave();
                    errori.Add("dati saetta_dx");
                }
                travi.Add(saetta_dx);

                xn = xN.SelectSingleNode("saetta_sx/trave");
                if (xn != null) saetta_sx.xml_read(xn);
                else errori.Add("dati saetta_sx");
                if (saetta_sx == null)
                {
                    saetta_sx = new clTrave();
                    errori.Add("dati saetta_sx");
                }
                travi.Add(saetta_sx);

                xn = xN.SelectSingleNode("colmo/trave");
                if (xn != null) colmo.xml_read(xn);
                else errori.Add("colmo");
                if (colmo == null)
                {
                    colmo = new clTrave();
                    errori.Add("dati colmo");
                }
                travi.Add(colmo);

                xn = xN.SelectSingleNode("colmo2/trave");
                if (xn != null) colmo2.xml_read(xn);
                else errori.Add("colmo2");
                if (colmo2 == null)
                {
                    colmo2 = new clTrave();
                    errori.Add("dati colmo2");
                }
                travi.Add(colmo2);

                xn = xN.SelectSingleNode("puntone_laterale/trave");
                if (xn != null) puntone_laterale.xml_read(xn);
                else
                {
                    // Files without lateral rafters get a disabled default sized like the right
                    // rafter, numbered after the existing members.
                    puntone_laterale = new clTrave();
                    // Numbered after the members already in travi.
                    puntone_laterale.numero = clFunctionsGen.get_num_new_asta(ref travi);
                    puntone_laterale.tag = "puntoni_laterali";
                    puntone_laterale.nome = "puntoni_laterali";
                    puntone_laterale.b = puntone_dx.b;
                    puntone_laterale.h = puntone_dx.h;
                    if (puntone_laterale.legno == null) puntone_laterale.legno = new clMaterialeLegno();
                    puntone_laterale.legno.classe = puntone_dx.legno.classe;
                    puntone_laterale.esiste = 0;
                    puntone_laterale.forma = 3;
                    // Default offset of 3000 mm at index 0 for the lateral rafters.
                    puntone_laterale.scostamenti_fili[0] = 3000;
                }
                travi.Add(puntone_laterale);

                // Supports stored under "trave" are read first.
                xn = xN.SelectSingleNode("appoggio_iniziale/trave");
                if (xn != null) appoggio_iniziale.xml_read(xn);
                xn = xN.SelectSingleNode("appoggio_finale/trave");
                if (xn != null) appoggio_finale.xml_read(xn);
                // Supports may be stored as "trave" or "AstaGen". When both exist, AstaGen is read
                // last and wins.
                xn = xN.SelectSingleNode("appoggio_iniziale/AstaGen");
                if (xn != null) appoggio_iniziale.xml_read(xn);
                xn = xN.SelectSingleNode("appoggio_finale/AstaGen");
                if (xn != null) appoggio_finale.xml_read(xn);

                // Anchor and end points, split on '|' like the other arrays.
                if (xN.Attributes.GetNamedItem("Pin") != null) Pin = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("Pin").Value, new char[] { '|' }, true);
                else errori.Add("Pin");
                if (xN.Attributes.GetNamedItem("Pfin") != null) Pfin = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("Pfin").Value, new char[] { '|' }, true);
                else errori.Add("Pfin");
                if (xN.Attributes.GetNamedItem("carico_sisma_opt") != null) carico_sisma_opt = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("carico_sisma_opt").Value);
                if (xN.Attributes.GetNamedItem("carico_neve_opt") != null) carico_neve_opt = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("carico_neve_opt").Value);
                if (xN.Attributes.GetNamedItem("carico_vento_opt") != null) carico_vento_opt = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("carico_vento_opt").Value);
                // Load options are read only when present, with no error entry when absent.
                if (xN.Attributes.GetNamedItem("carichi_opt") != null) carichi_opt = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("carichi_opt").Value);
                if (xN.Attributes.GetNamedItem("sisma_Y_opt") != null) sisma_Y_opt = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("sisma_Y_opt").Value);
                if (xN.Attributes.GetNamedItem("r_Aeffcolmo") != null) r_Aeffcolmo = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("r_Aeffcolmo").Value);
                if (xN.Attributes.GetNamedItem("opt_sollecitazioni") != null) opt_sollecitazioni = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("opt_sollecitazioni").Value);
                if (xN.Attributes.GetNamedItem("opt_tratti_rigidi") != null) opt_tratti_rigidi = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("opt_tratti_rigidi").Value);

                //
                xn = xN.SelectSingleNode("carichi");
                if (xn != null)
                {
                    // Lists are replaced only when their node is present. Otherwise the current
                    // contents stay.
                    carichi.Clear();
                    // Every child node becomes one item of the list.
                    foreach (XmlNode xNn in xn)
                    {
                        clCarico tmp = new clCarico();
                        tmp.xml_read(xNn);
                        carichi.Add(tmp);
                    }
                } else errori.Add("carichi");
                xn = xN.SelectSingleNode("condizioni_carico");
                if (xn != null)
                {
                    Condizioni_Carico.Clear();
                    foreach (XmlNode xNn in xn)
                    {
                        clCondizioneCarico tmp = new clCondizioneCarico();
                        tmp.xml_read(xNn);
                        Condizioni_Carico.Add(tmp);
                    }
                } else errori.Add("condizioni carico");
                xn = xN.SelectSingleNode("combinazioni_SLU");
                if (xn != null)
                {
                    Combinazioni_Carico.Clear();
                    foreach (XmlNode xNn in xn)
                    {
                        clCombinazioneCarico tmp = new clCombinazioneCarico();
                        tmp.xml_read(xNn);
                        Combinazioni_Carico.Add(tmp);
                    }
                }
                else errori.Add("combinazioni calcolo");
                xn = xN.SelectSingleNode("combinazioni_SLE");
                if (xn != null)
                {
                    Combinazioni_Carico_SLE.Clear();
                    foreach (XmlNode xNn in xn)
                    {
                        clCombinazioneCarico tmp = new clCombinazioneCarico();
                        tmp.xml_read(xNn);
                        Combinazioni_Carico_SLE.Add(tmp);
                    }
                }
                else errori.Add("combinazioni calcolo SLE");
                //right ricorsive definitions
                rinforzi_appoggi();
            }
            catch (Exception e1)
            {
                // Any exception is shown in a dialog. In that case rinforzi_appoggi, which closes
                // the try and makes sure unione0 holds its support connector, does not run.
                System.Windows.Forms.MessageBox.Show("Errore in fase di lettura dei dati della capriata:\n" + e1.Message, "lettura dati", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // The collected names are listed in one warning, together with the truss number read
            // above.
            if (errori.Count > 0)
            {
                string msg = "Attenzione, non è stato possibile caricare tutti i dati della capriata " + numero.ToString() + ":\n";
                foreach (string s in errori)
                    msg += "\n - " + s;
                System.Windows.Forms.MessageBox.Show(msg, "lettura dati", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }//-------------------fine clCapriata
}
