/*
 * Models one surcharge on a wall or beam. It is either a slab strip (solaio_numero > 0), whose
 * tributary outline is built from four side lengths measured from the base along solaio_alfa, or a
 * line load. The calculation methods turn the shared fields L, dXin, dXfin and the side lengths
 * into areas, a centroid Pg, a seismic mass and a weight, reading the unit loads from carico. L
 * has to be set first, by calcola_L_da_parete or through the beam length given to
 * calcola_geometria_caricho_solaio. get_Area_porzione clips the same outline to a stretch of wall,
 * and xml_write/xml_read persist the object, which copia_da_sovraccarico also uses for copying.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

//------------------------------------------------------------------------------
namespace ixraVel
{
    //------------------------------------------------------------------------------
    public class clSovraccarico
    {
        /// <summary>
        /// Unit loads (pp, perm, var, neve), their combination factors and the distributed flag;
        /// every mass and weight formula below reads them, and xml_write/xml_read persist them as a
        /// child element.
        /// </summary>
        public clCarico carico = new clCarico();
        /// <summary>
        /// Replaced with a fresh instance each time calcola_carichi_PG runs its slab branch; the
        /// line-load branch leaves it as it is.
        /// </summary>
        public clSollecitazione sollecitazione = new clSollecitazione();
        public List< clSollecitazione > Sollecitazioni = new List< clSollecitazione >();
        /// <summary>
        /// Written as the numero attribute; copia_da_sovraccarico keeps this object's value unless
        /// asked to take the source's.
        /// </summary>
        public int numero;

        public string descrizione = "";
        /// <summary>
        /// The value sovr_parete makes calcola_carichi_PG zero massa_sismica and return at once.
        /// </summary>
        public string tag = "";
        /// <summary>
        /// Trimmed off the total together with dXfin, so that L = total - dXin - dXfin; dXin is
        /// also the abscissa where the loaded base starts.
        /// </summary>
        public double dXin;                 //[mm] distanza dall'origine del riferimento globale + ingombro montanti
        public double dXfin;                //[mm] distanza dall'origine del riferimento globale + ingombro montanti
        

        /// <summary>
        /// One of four side lengths: _in at the start of the base, _fin at its end, _dx on one side
        /// and _sx on the other. Each is divided by sin(solaio_alfa) to place the outline corners,
        /// so with alfa 90 they are plain distances from the base.
        /// </summary>
        public double solaio_Lin_dx;       //[mm] lunghezza falda lato dx
        public double solaio_Lfin_dx;       //[mm] lunghezza falda lato dx
        public double solaio_Lin_sx;        //[mm] lunghezza falda lato sx
        public double solaio_Lfin_sx;        //[mm] lunghezza falda lato sx
        public double solaio_trave_X0;      //progressiva dell'origine del riferimento dell'elemento geom_da_punti==3
        /// <summary>
        /// Only stored and serialized here; no calculation in this class reads them.
        /// </summary>
        public double solaio_alfa_dx;       //[°]
        public double solaio_alfa_sx;       //[°]
        /// <summary>
        /// Set by the calculation methods in m2 and rounded to 3 decimals; calcola_carichi_PG
        /// derives A_dx as the total minus A_sx.
        /// </summary>
        public double solaio_A_dx;          //[m2]
        public double solaio_A_sx;          //[m2]
        /// <summary>
        /// Explicit areas that replace the computed ones when geom_da_punti == 2, with negatives
        /// clamped to 0; written as sAde and sAse.
        /// </summary>
        public double solaio_A_dx_espl;     //[m2]
        public double solaio_A_sx_espl;     //[m2]

        /// <summary>
        /// Split of L set by calcola_L_da_parete: L1 = L and L2 = 0, except on a ridged wall with a
        /// steep pitch, where each side of the ridge gets its own length.
        /// </summary>
        public double solaio_L1;
        public double solaio_L2;
        /// <summary>
        /// Point arrays of at least two values. The sign of index 1 picks the side in ListPt_DxSx
        /// (negative: sx, zero or positive: dx). xml_write stores them rounded to whole numbers.
        /// </summary>
        public List<double[]> ListPt; //spezzate per sovr tipo B4x

        /// <summary>
        /// Of these codes only 2 changes a calculation here, in calcola_carichi_PG.
        /// </summary>
        public int geom_da_punti = 0;        // 0:lati e angoli di inizio e fine; 1: dXin,dXfin,Lx,dX2in(analogo ad sApx ma con L. puo' essere negativo); 2: spezzata di punti user-defined
        


        /// <summary>
        /// Set only by calcola_carichi_PG for slabs, from the centroid of the drawn outline.
        /// </summary>
        public double[] Pg = new double[2];    //baricentro relativo al riferimento globale x0_0
        /// <summary>
        /// A value above 0 makes calcola_carichi_PG treat this object as a slab; otherwise it is
        /// computed as a line load.
        /// </summary>
        public int solaio_numero;
        public double  solaio_carico_automatico=1;//1:    lo stesso del primo solaio in input
                            //0:    input dal form
                            //2: calcolato da parete e falda non parallele 2 carichi cat A su due falde diverse
                            //3: solaio secondario di una falda in cui c'e' anche un primario + checkbox (+ Lin ecc)

        public double solaio_dz = 0;          //dislivello orizzontale del sovr. Se NEGATIVO solaio_Lx sono le effettive lunghezze di ip
        /// <summary>
        /// Read by calcola_L_da_parete: when 1 and solaio_dz is negative, L comes from the wall
        /// width b without the cordolo overhangs, and the split into solaio_L1/solaio_L2 is
        /// skipped.
        /// </summary>
        public int solaio_dz_orizz;      //se solaio_dz>0 1 : solaio_dz si mette in orizz altrimenti 0: solaio_dz si mette con pendenza indicata
        /// <summary>
        /// Angle in degrees between the base and the side lengths. Side lengths are divided by its
        /// sine, so at 0 calcola_carichi_PG switches to a trapezoid formula for the total.
        /// </summary>
        public double solaio_alfa = 90;
        /// <summary>
        /// Net loaded length in mm; calcola_L_da_parete sets it to 1 for loads that are not
        /// distributed.
        /// </summary>
        public double L;        //[mm] lunghezza di ogni sovraccarico lineare equivalente
        /// <summary>
        /// Replaces carico.carico_pp only when that is negative. The slab formulas accept it from 0
        /// up; the line-load formula accepts it only above 0.
        /// </summary>
        public double solaio_pp_calcolato = 0;  //kN/m2  computato con geompeso r se <0 considera carico.carico_pp

        /// <summary>
        /// Total tributary area in m2, the multiplier of the kN/m2 loads in massa_sismica and peso.
        /// </summary>
        public double solaio_Area;          //[m2]
        /// <summary>
        /// Only stored and serialized here.
        /// </summary>
        public double solaio_neve_alfa;     //[°]
        public double solaio_perm_calcolato = 0;//[kN/m2] alleggerimento calcolato in automatico nel caso (solaio_pp_calcolato>=0 && falda=='var').
                                              //carico.perm in INPUT di kg/m2 viene sostituito da solaio_perm_calcolato
        public int solaio_spingente = 0; //0: non spingente calcola normalmente; =1 spingente, non conta lo spostamento delle pareti monte+val presenti se solo una delle due e' presente
                                        //                                       non tiene conto del momento trasmesso da tale spinta
        public double solaio_Area_falda1 = 0; //[m2]
        public double solaio_Area_falda2 = 0; //[m2]

        /// <summary>
        /// Only stored and serialized here.
        /// </summary>
        public int condizione_var_numero; //numero categoria della variabile

        //quantita' trasmesse al solaio in cordolo o trave
        public double massa_sismica;//[kN] kN/m2
        /// <summary>
        /// Same sum as massa_sismica, but with the variable and snow loads taken at full value.
        /// </summary>
        public double peso;    //kN/m2
        /// <summary>
        /// Tributary widths in metres at the start and end of the base, scaled by rate_proiettato.
        /// They stay {1,1} until calcola_carichi_PG computes them, and return to it when L or the
        /// side sum is 0.
        /// </summary>
        public double[] distribuito_rate_in_fin = new double[] {1,1};

        /// <summary>
        /// Rebuilds ListPt as the sx points (index 1 &lt; 0), sorted with flag false, followed by
        /// the dx points (index 1 &gt;= 0), sorted with flag true. These are the flags ListPt_DxSx
        /// uses for descending and ascending order. Example: index-1 values -3, 5, -1, 2 become -1,
        /// -3, 2, 5. Lists with fewer than two points are left as they are, and the return value is
        /// 1 on every path.
        /// </summary>
        public int riordina_listPunti()
        {
            if (ListPt == null) return 1;
            if (ListPt.Count < 2) return 1;
            // opt_0 = 0 keeps points at exactly 0 out of the sx list, so they land only in the dx
            // list and no point appears twice.
            List< double[] > ListPt_Sx = ListPt_DxSx( 0, 0, 0);
            List< double[] > ListPt_Dx = ListPt_DxSx( 0, 0, 1 );
            ListPt_Sx = clFunctionsGen.func_ordina_List_double( ListPt_Sx, 1, false );
            ListPt_Dx = clFunctionsGen.func_ordina_List_double( ListPt_Dx, 1, true  );

            ListPt = new List< double[] >( );
            ListPt.AddRange ( ListPt_Sx );
            ListPt.AddRange ( ListPt_Dx );
            return 1;
        }

        //------------------------------------------------------------------------------
        //ottiene i punti destri o sinistri da clSovraccarico.ListPt
        //in funzionre dell'ordinata 1:ascendente -1: Discendente 0:non ordina
        // da sx a dx sia x crescente
        public List< double[] > ListPt_DxSx( int opt_ordinata, int opt_0, int optDx)
        {
            // Collects the arrays of ListPt whose index 1 falls on the requested side; the arrays
            // are shared, not copied. optDx 0 takes negatives, plus zeros when opt_0 is 1; any
            // other optDx takes zero and positives. opt_ordinata 1 or -1 sorts on index 1, and
            // other values keep ListPt order. A null or empty ListPt yields an empty list.
            List< double[] > lista;
            lista = new List< double [] >();
            if (ListPt == null) return lista;
            if (ListPt.Count < 1) return lista;

            foreach ( double[] Pt in ListPt)
            {
                // Entries that are null or shorter than two values are skipped, since index 1 is
                // read.
                if (Pt == null) continue;
                if (Pt.Length < 2 ) continue;
                if (optDx ==0 ) //prende i Pt sinistri
                {
                    if (Pt[1] < 0) lista.Add( Pt );
                    if (  (Pt[1] == 0) && opt_0==1  ) lista.Add( Pt ); //aggiunge i punti in xprogr=0
                }
                else  //prende i dx
                {
                   if (Pt[1] >= 0) lista.Add( Pt );
                }
            }
            if (opt_ordinata == 1) lista = clFunctionsGen.func_ordina_List_double (lista, 1, true);
            if (opt_ordinata ==-1) lista = clFunctionsGen.func_ordina_List_double (lista, 1, false);
            return lista ;
        }

        //------------------------------------------------------------------------------
        //genera un rettangolo orrizontale di ingombro
        public int ListPunti_genera_default( )
        {
            // Replaces any existing points with four {x, length, side} corners: start and end with
            // side 1, then end and start with side -1. Values are rounded to whole mm. Example: L
            // = 4999.6 and solaio_Lin_dx = 2000.4 give {0, 2000, 1} and an end x of 5000.
            ListPt = new List< double[] >( );
            ListPt.Add( new double [] { 0,                  Math.Round( solaio_Lin_dx ),    1 } ); //valori positivi a destra; perimetro chiuso in senso orario
            ListPt.Add( new double [] { Math.Round( L ),    Math.Round( solaio_Lfin_dx ),   1 } ); //valori positivi a destra; perimetro chiuso in senso orario
            ListPt.Add( new double [] { Math.Round( L ),    Math.Round( solaio_Lfin_sx ),   -1 } ); //valori positivi a sx     ; perimetro chiuso in senso orario
            ListPt.Add( new double [] { 0,                  Math.Round( solaio_Lin_sx ),    -1 } ); //valori positivi a sx     ; perimetro chiuso in senso orario
            return 1;
        }

        //------------------------------------------------------------------------------
        public void calcola_geometria_caricho_solaio( double Ltrave  )
        {
            // Computes the areas, seismic mass and weight without a drawing. The sx and dx
            // polygons are built on the same base Pts to Ptf, and both are offset in the same
            // direction along solaio_alfa.
            double[] a, b;
            double c; //variabili d'appoggio
            double rad = Math.PI;

            // A non-positive Ltrave keeps the current L, because the total is rebuilt from L plus
            // the trims and the next line gives L back. Example: Ltrave = 6000, dXin = 300 and
            // dXfin = 200 give L = 5500.
            if ( Ltrave <= 0 ) Ltrave = L + dXin + dXfin; //normalmente <= 0 per i solaii ma puo essere >0 per le travi es:parete con zero solai o in fil_test2 parete 4 e 5

            L = Ltrave  - dXin - dXfin;

            double[] Pts = new double [] { dXin, 0 };
            // The end point is placed at dXin+L, so the base spans the net loaded length L.
            double[] Ptf = new double [] {  dXin + L, 0 };

            solaio_A_dx = 0;
            solaio_A_sx = 0;
            solaio_Area = 0;

            List<double[]> listPt1 = new List < double[] > ();
            listPt1.Add( Pts); //base punto singolo destra

            // Dividing by sin(alfa) turns the side length into the slanted distance whose
            // component normal to the base equals solaio_Lin_sx. Example: alfa = 30 and Lin_sx =
            // 2000 give c = 4000; with alfa = 0 the sine is 0.
            c = solaio_Lin_sx / Math.Sin( (  solaio_alfa * rad / 180));
            a = clFunctionsGen.geomPolar( Pts , (  solaio_alfa * rad / 180) , c );
            listPt1.Add( a );

            c = solaio_Lfin_sx  / Math.Sin( (  solaio_alfa * rad / 180));
            b = clFunctionsGen.geomPolar( Ptf , (  solaio_alfa * rad / 180) , c );
            listPt1.Add( b );
            listPt1.Add( Ptf);
            // The polygon is Pts, its offset corner, the end's offset corner, then Ptf; its area
            // in mm2 divided by 1000000 gives m2.
            solaio_A_sx = clFunctionsGen.geom_get_Area_poligono_beta( null, listPt1 ) / 1000000; //m2


            // The dx polygon repeats the construction with the dx lengths, in the same direction
            // as the sx one.
            listPt1 = new List < double[] > ();
            listPt1.Add( Pts); //base punto singolo destra

            c = solaio_Lin_dx / Math.Sin( (  solaio_alfa * rad / 180));
            a = clFunctionsGen.geomPolar( Pts , (  solaio_alfa * rad / 180) , c );
            listPt1.Add( a );

            c = solaio_Lfin_dx  / Math.Sin( (  solaio_alfa * rad / 180));
            b = clFunctionsGen.geomPolar( Ptf , (  solaio_alfa * rad / 180) , c );
            listPt1.Add( b );
            listPt1.Add( Ptf);

            solaio_A_dx = clFunctionsGen.geom_get_Area_poligono_beta( null, listPt1 ) / 1000000; //m2
            listPt1 = null;

            // Rounding happens after both areas are computed, so solaio_Area is the rounded sum of
            // the rounded parts.
            L = Math. Round(L , 2 );
            solaio_A_sx = Math.Round( solaio_A_sx, 3);
            solaio_A_dx = Math.Round( solaio_A_dx, 3 );
            solaio_Area = Math.Round( solaio_A_dx + solaio_A_sx , 3);

            // A negative carico_pp marks automatic lightening; the computed solaio_pp_calcolato is
            // then used if it is 0 or more.
            double qpp = carico.carico_pp;
            if (carico.carico_pp < 0 ) //alleggerimento automatico
            {
                if (solaio_pp_calcolato >= 0) qpp = solaio_pp_calcolato;
            }

            // Same rule for the permanent load, using solaio_perm_calcolato.
            double qperm = carico.carico_perm;
            if (qperm < 0 ) //alleggerimento automatico
            {
                if (solaio_perm_calcolato >= 0) qperm = solaio_perm_calcolato;
            }

            // The factor for the variable load is read from ArrValPsi2 at position cat_var + 2, so
            // that index has to lie inside the array.
            double psi = carico.ArrValPsi2[ carico.cat_var + 2 ];

            // Example: qpp 2, qperm 1, var 2 with psi 0.3, neve 1.2 with psi_neve 0 and area 20 m2
            // give massa_sismica (2 + 1 + 0.6 + 0) * 20 = 72 kN and peso (2 + 1 + 2 + 1.2) * 20 =
            // 124 kN.
            massa_sismica = (  qpp + qperm + (  carico.carico_var * psi ) + (  carico.carico_neve * carico.carico_psi_neve )  ) * solaio_Area ; //[kN/m2] * m2
            peso = (  qpp + qperm + carico.carico_var  + carico.carico_neve   ) * solaio_Area ; //[kN/m2] * m2
        }

        //------------------------------------------------------------------------------
        public void calcola_carichi_PG(ref AxVDProLib5.AxVDPro VD, double parete_s )
        {
            // Draws the tributary outline as a temporary polyline in the VD document, so that the
            // drawing library supplies its areas and centroid, then computes mass and weight. Line
            // loads skip the drawing and multiply by a length factor instead.
            double[] a = new double[2];
            double c, ss; //variabili d'appoggio
            double[] b;
            double rad = Math.PI;
            double rate_proiettato;

            // Wall surcharges return early: only massa_sismica is reset, while peso and the other
            // fields keep their values.
            if (tag == "sovr_parete" )
            {
                massa_sismica = 0;
                return;
            }

            if (solaio_numero > 0)
            {
                // The polyline is built in local coordinates, with the base running from x = 0 to
                // x = L rather than from dXin.
                VDProLib5.vdBlock blkTmp = VD.ActiveDocument.Blocks.Add ( "blktemp", new double[2] { 0, 0} ) ;
                VDProLib5.vdPolyline plTmp = blkTmp.AddPolyLine (a);
                plTmp.AppendVertex (a);

                // Vertices go origin, sx corner at start, sx corner at end, end of base. At that
                // point the outline is the sx polygon alone, so its Area is read before the dx
                // vertices are appended.
                c = solaio_Lin_sx  / Math.Sin((  solaio_alfa * rad / 180));
                a = clFunctionsGen.geomPolar( a , (  solaio_alfa * rad / 180) , c );
                plTmp.AppendVertex( a );

                b = new double [] { L, 0 };
                c = solaio_Lfin_sx  / Math.Sin((  solaio_alfa * rad / 180));
                a = clFunctionsGen.geomPolar( b , (  solaio_alfa * rad / 180) , c );
                plTmp.AppendVertex( a ); //1x
                plTmp.AppendVertex( b ); //2

                // The polyline area is in mm2; dividing by 1000000 gives m2.
                solaio_A_sx = plTmp.Area / 1000000; //m2

                c = solaio_Lfin_dx  / Math.Sin((  solaio_alfa * rad / 180));
                // The negative distance puts the dx corners on the other side of the base from the
                // sx ones. The outline then runs end, dx end corner, dx start corner, and back to
                // the origin.
                a = clFunctionsGen.geomPolar( b , (  solaio_alfa * rad / 180) , -c );
                plTmp.AppendVertex( a ); //3

                b = new double [] { 0, 0 }; //4
                c = solaio_Lin_dx  / Math.Sin((  solaio_alfa * rad / 180));
                a = clFunctionsGen.geomPolar( b , (  solaio_alfa * rad / 180) , -c );
                plTmp.AppendVertex( a );//5x
                plTmp.AppendVertex( b ); //6

                // Area of the full outline, sx plus dx, since both halves share the base.
                solaio_Area = plTmp.Area / 1000000; //m2
                // With alfa 0 the sine above is 0, so the total becomes base L times the mean side
                // length. Example: all four sides 2000 and L 5000 give 0.5 * 8000 * 5000 / 1000000
                // = 20 m2. A_sx is not recomputed in this case.
                if ( solaio_alfa == 0 )
                {
                    solaio_Area = 0.5 * ( solaio_Lin_sx + solaio_Lin_dx + solaio_Lfin_sx + solaio_Lfin_dx ) * L / 1000000;
                }
                ss = (solaio_Lin_sx + solaio_Lin_dx + solaio_Lfin_sx + solaio_Lfin_dx);
                // Ratio of the outline area to the trapezoid L * ss / 2. Example: alfa 90, all
                // sides 2000, L 5000 give area 20000000 mm2, ss 8000 and rate 2 * 20000000 / (5000
                // * 8000) = 1, so distribuito_rate_in_fin becomes {4, 4} m.
                rate_proiettato = ( 2  * ( solaio_Area * 1000000 )) / (  L  * ss );
                // When L or the side sum is 0 the ratio cannot be used, so both widths fall back
                // to 1.
                if ( L * ss == 0) distribuito_rate_in_fin = new double[] {1,1};
                else distribuito_rate_in_fin = new double[] {  rate_proiettato * (solaio_Lin_sx + solaio_Lin_dx ) / 1000,  rate_proiettato * (solaio_Lfin_sx + solaio_Lfin_dx ) / 1000  };
                // The centroid comes from the full outline, read before the polyline is erased.
                Pg = clFunctionsGen.func_calcola_baricentro_pl( plTmp );
                // The centroid is computed on a polyline that starts at x=0, then shifted
                // by dXin into the base reference.
                Pg[ 0 ] = Pg[ 0 ] +  dXin;
                // Erase is called only once the area and the centroid have been read.
                plTmp.Erase();
                // A_dx is found by difference, so in the alfa 0 case it takes up all of the gap
                // between the trapezoid total and A_sx.
                solaio_A_dx = solaio_Area - solaio_A_sx;

                // geom_da_punti 2 overrides the drawn areas with the explicit ones; the centroid
                // and the distribution widths still come from the drawn outline.
                if ( geom_da_punti == 2 )
                {
                    solaio_A_sx = Math.Max( 0, solaio_A_sx_espl );
                    solaio_A_dx = Math.Max( 0, solaio_A_dx_espl );
                    solaio_Area = solaio_A_dx + solaio_A_sx;
                }

                // Rounding to 3 decimals happens after any override.
                solaio_A_sx = Math.Round( solaio_A_sx, 3);
                solaio_A_dx = Math.Round( solaio_A_dx, 3 );
                solaio_Area = Math.Round( solaio_Area, 3);

                // Unit-load selection and the mass and weight sums are the same as in
                // calcola_geometria_caricho_solaio.
                double qpp = carico.carico_pp;
                if (carico.carico_pp < 0 ) //alleggerimento automatico
                {
                    if (solaio_pp_calcolato >= 0) qpp = solaio_pp_calcolato;
                }

                double qperm = carico.carico_perm;
                if (qperm < 0 ) //alleggerimento automatico
                {
                    if (solaio_perm_calcolato >= 0) qperm = solaio_perm_calcolato;
                }

                double psi = carico.ArrValPsi2[ carico.cat_var + 2 ];

                massa_sismica = (  qpp + qperm + (  carico.carico_var * psi ) + (  carico.carico_neve * carico.carico_psi_neve )  ) * solaio_Area ; //[kN/m2] * m2
                peso = (  qpp + qperm + carico.carico_var  + carico.carico_neve   ) * solaio_Area ; //[kN/m2] * m2

                // A new empty instance replaces the previous result.
                sollecitazione = new clSollecitazione();

            } //END solaio

            else //LINEA CARICO
            {
                // For a line load the unit loads are multiplied by 1, or by L in metres when the
                // load is distributed. Example: L 4000 mm gives c = 4.
                c = ( 1 );//lineare equivalente
                if ( this.carico.distribuito == true ) {
                    c = L / 1000; //in solaii m   // l'area in m2
                }

                double qpp = carico.carico_pp;
                if (carico.carico_pp < 0 ) //alleggerimento automatico
                {
                    // Here the computed value replaces a negative carico_pp only when strictly
                    // positive, whereas the slab branch also accepts 0.
                    if (solaio_pp_calcolato > 0) qpp = solaio_pp_calcolato;
                }

                double qperm = carico.carico_perm;
                if (qperm < 0 ) //alleggerimento automatico
                {
                    if (solaio_perm_calcolato >= 0) qperm = solaio_perm_calcolato;
                }

                // Same combination as the slab branch, with c in place of the area.
                massa_sismica = ( c ) * (  qpp + qperm  + (  carico.carico_var * (  carico.ArrValPsi2[ carico.cat_var + 2 ] )) + (  carico.carico_neve *  carico.carico_psi_neve  )  );
                peso = (  c ) * (  qpp + qperm  + (  carico.carico_var * 1 ) + (  carico.carico_neve *   1  )  );

            } //END CARICO PARETE
        }

        //------------------------------------------------------------------------------
        public void copia_da_sovraccarico( clSovraccarico sovrOr, ref XmlDocument xDoc, bool b_numero = false)
        {
            // Copies through XML: the source writes itself into a node made from xDoc, and this
            // object reads it back. Only fields that xml_write emits carry over, so Pg,
            // massa_sismica, peso, solaio_A_dx, solaio_A_sx, solaio_L1 and solaio_L2 keep this
            // object's values. ListPt is replaced only if the source has one, and its values pass
            // through whole-number rounding.
            int numero_or = this.numero ;
            XmlNode xN = sovrOr.xml_write( ref xDoc);
            xml_read(xN);
            // Unless b_numero is true, the original numero is restored, because xml_read overwrote
            // it.
            if (!b_numero) this.numero = numero_or;
        }



        //------------------------------------------------------------------------------
        public void calcola_L_da_parete(ref clParete_PlatformFrame parete)
        {
            // Loads that are not distributed get L = 1, and nothing else is set.
            if (carico.distribuito == false) { L = 1; return; }

            // Cordolo overhangs at the two ends, clamped at 0. They are added to L only for walls
            // not tagged trave, with num_archivio_std >= 0 and an existing cordolo.
            double ssyy0 = 0;
            double ssyy = 0;
            if ( parete.tag != "trave" )
            {
                if ( parete.num_archivio_std >= 0)
                {
                    if ( parete.cordolo_solaio.esiste == 1  )
                    {

                            ssyy0 = Math.Max ( parete.cordolo_solaio.scostamenti_fili[ 0 ] , 0 ) ;
                            ssyy = Math.Max ( parete.cordolo_solaio.scostamenti_fili[ 2 ] , 0 ) ;

                    }
                }
            }
            // Example: b_top 5000, dXin 100, dXfin 100 and overhangs of 50 and 50 give L = 4900.
            L = parete.b_top() - dXin - dXfin + ssyy0 + ssyy;
            // Early return: L uses the plain width b without overhangs, and solaio_L1 and
            // solaio_L2 keep their earlier values.
            if (solaio_dz_orizz == 1 && solaio_dz < 0) { L = parete.b - dXin - dXfin; return; }
            solaio_L1 = L;
            solaio_L2 = 0;
            // Cosines of the two top angles from alfa_top; a value below 0.1 means the angle is
            // within about 5.7 degrees of vertical.
            double[] a = parete.alfa_top();
            double k1 = Math.Cos( a[0] ); //alfaD
            double k2 = Math.Cos( a[1] ); //alfaS

            // Only ridged walls with at least one steep side change L. Each side that is not steep
            // contributes its sloped length from the wall end to the ridge, and a steep side
            // contributes 0.
            if (parete.colmo_h > 0)
            {
                if (k1 < 0.1 || k2 < 0.1)//parete colmo contro il ventto
                {
                    // Points: the left top corner, the ridge at colmo_x raised colmo_h above the
                    // left top height, and the right top corner.
                    var P1 = new double [] { 0, parete.scostamenti_z_sup[0] };
                    var PtC = new double [] { parete.colmo_x, parete.scostamenti_z_sup[0] + parete.colmo_h };
                    var P2 = new double [] { parete.b, parete.scostamenti_z_sup[1] };
                    double s1 = 0, s2 = 0;
                    if ( k1 >= 0.1 ) s1 = clFunctionsGen.geomDistance(P1, PtC);
                    if ( k2 >= 0.1 ) s2 = clFunctionsGen.geomDistance(P2, PtC);
                    // Example: k1 steep, s2 = 3000, dXin 100, dXfin 100, no overhangs give L =
                    // 2800, solaio_L1 = max(0, -100) = 0 and solaio_L2 = 2900.
                    L = s1 + s2 - dXin - dXfin + ssyy0 + ssyy;
                    solaio_L1 = Math.Max(0, s1 - dXin + ssyy0);
                    solaio_L2 = Math.Max(0, s2 - dXfin + ssyy);
                }
            }
        }

        //------------------------------------------------------------------------------
        //calcola l'area del solaio corrispondente ad up e down
        public double get_Area_porzione( double x_prog_parete_in, double x_prog_parete_fin, clParete_PlatformFrame parete)
        {
            // Returns the area of this slab's outline lying between two wall abscissas. It is in
            // the squared units of the coordinates (no division by 1000000 here), rounded to whole
            // units. Each part is a quadrilateral between the wall segment and one slab edge,
            // bounded by lines through the two abscissas drawn along solaio_alfa.
            double area_porzione = 0;
            // A non-positive loaded length yields 0 at once.
            if ( L <= 0 ) return 0;

            double Area_trapezioP = 0;
            double ssyy0 = 0;
            double ssyy = 0;

            // Overhangs at the start and end, used only under the same wall and cordolo conditions
            // as in calcola_L_da_parete.
            double[] a02 = parete.max_sporgenze_in_fin( 0);
            if ( parete != null )
            {
                if ( parete.tag != "trave" )
                {
                    if ( parete.num_archivio_std >= 0)
                    {
                        if ( parete.cordolo_solaio.esiste == 1  )
                        {
                            ssyy0 = a02[0];
                            ssyy = a02[1];
                        }
                    }
                }
            }

            var x_xon = dXin - ssyy0; //170923 non sposto il punto iniziale ma il perimetro esterno del solaio
            // The loaded interval runs from dXin to dXin + L; the overhang does not shift its
            // start.
            x_xon = dXin; //
            var x_prog_parete_max = x_xon + L;

            // -1 means an open end: the start moves to -ssyy0 and the end to b + ssyy, covering
            // the wall plus its overhangs.
            if ( x_prog_parete_in == -1 ) x_prog_parete_in = -ssyy0;
            if ( x_prog_parete_fin == -1 ) x_prog_parete_fin = parete.b + ssyy;

            // A request that does not overlap the loaded interval returns 0; otherwise the
            // interval is clipped to it. Example: load from 500 to 4500 and request from 3000 to
            // 6000 give 3000 to 4500.
            if (x_prog_parete_in > x_prog_parete_max) return 0; //x_prog_parete_in tolto da max()

            if (x_prog_parete_fin < x_xon) return 0;
            x_xon = Math.Max(x_xon, x_prog_parete_in); //x_prog_parete_in tolto da max()
            x_prog_parete_max = Math.Min(x_prog_parete_max, x_prog_parete_fin);
            if (x_prog_parete_max < x_xon) return 0;


            var Pmin = new double [] { x_xon, 0 }; //a sx
            var Pmax = new double [] { x_prog_parete_max, 0 }; //a dx

            // Degrees to radians; as in the other methods, each side length is divided by the sine
            // of this angle.
            double alfa_solaio = solaio_alfa * Math.PI / 180;

            // Negative side lengths count as 0. The sx lengths go to the down edge with a negative
            // distance, the dx lengths to the up edge.
            var s = ((Math.Max(0 ,solaio_Lin_sx)))  / (Math.Sin( alfa_solaio ));
            var Pmin_down = clFunctionsGen.geomPolar(Pmin, ( alfa_solaio ), -s );

            s = ((Math.Max(0 ,solaio_Lfin_sx ))) / (Math.Sin( alfa_solaio ));
            var Pmax_down = clFunctionsGen.geomPolar(Pmax, ( alfa_solaio ),  -s );

            s = ((Math.Max(0 ,solaio_Lin_dx ))) / (Math.Sin( alfa_solaio ));
            var Pmin_up = clFunctionsGen.geomPolar(Pmin, ( alfa_solaio ), s );

            s = ((Math.Max(0 ,solaio_Lfin_dx ))) / (Math.Sin( alfa_solaio ));
            var Pmax_up = clFunctionsGen.geomPolar(Pmax, ( alfa_solaio ),  s );

            // Cut points sit at the requested abscissas, not the clipped ones, so they can lie
            // outside the loaded interval.
            var Pmin_0 = new double [] { x_prog_parete_in, 0 }; //a x_parete_in
            var Pmax_0 = new double [] { x_prog_parete_fin, 0 }; //a x_parete_fin

            // Each cut line is defined by its base point plus a point 1000 away along alfa, on
            // either side.
            var Pmin_1 =  clFunctionsGen.geomPolar(Pmin_0, alfa_solaio, -1000); //completa la retta
            var Pmin_2 =  clFunctionsGen.geomPolar(Pmin_0, alfa_solaio, 1000); //completa la retta
            var Pmax_1 =  clFunctionsGen.geomPolar(Pmax_0, alfa_solaio, -1000); //completa la retta
            var Pmax_2 =  clFunctionsGen.geomPolar(Pmax_0, alfa_solaio, 1000); //completa la retta

            //------------------valuta area sopra

            var Pin_up = clFunctionsGen.geomInters(0, Pmin_0, Pmin_1, Pmin_up, Pmax_up); //punti di inters parete/solaio
            var Pfin_up = clFunctionsGen.geomInters(0, Pmax_0, Pmax_1, Pmin_up, Pmax_up); //punti di inters parete/solaio

            // Upper part: the quadrilateral Pmin_0, Pmax_0, end cut on the up edge, start cut on
            // the up edge. If either intersection is null, this part counts 0.
            double area_up = 0; //tra parete e geometria retta maggiorata
            var vLis = new List<double[]>();
            vLis.Add( Pmin_0);
            vLis.Add( Pmax_0);

            if ( Pin_up != null && Pfin_up != null ) //parete dentro o fuori
            {
                vLis.Add( Pfin_up);
                vLis.Add(Pin_up);
                area_up = clFunctionsGen.geom_get_Area_poligono_beta( null, vLis, "gAP,1 : " + parete.numero.ToString());
            }

            //-----------------valuta area sotto

            var Pin_down = clFunctionsGen.geomInters(0, Pmin_0, Pmin_2, Pmin_down, Pmax_down); //punti di inters parete/solaio
            var Pfin_down = clFunctionsGen.geomInters(0, Pmax_0, Pmax_2, Pmin_down, Pmax_down); //punti di inters parete/solaio

            // The lower part is built the same way against the down edge, with the vertex order
            // reversed.
            double area_down = 0;
            vLis = new List<double[]>();
            vLis.Add( Pmax_0);
            vLis.Add( Pmin_0);

            if ( Pin_down != null && Pfin_down != null ) //parete dentro o fuori
            {
                vLis.Add( Pin_down);
                vLis.Add(Pfin_down);
                area_down = clFunctionsGen.geom_get_Area_poligono_beta( null, vLis, "gAP,2 : " + parete.numero.ToString());
            }

            //-------------------sporgenze laterali in area
            Area_trapezioP = 0;
            // When the requested start lies before the loaded start, the quadrilaterals above also
            // cover the strip between the cut line and the slab's own start edge. The up and down
            // pieces between Pmin_0 and Pmin are gathered in Area_trapezioP so they can be
            // subtracted.
            if ( Pmin_0[0] < Pmin[0] ) //a sinistra
            {//aggiunge l'area trapezoidale del secondo triangolo
                //il secondo triangolo e' generato da help dx nel caso di geom con help(trapezoidi)
                vLis = new List<double[]>();
                vLis.Add( Pmin); 
                vLis.Add( Pmin_0); 
                vLis.Add( Pin_up); 
                vLis.Add( Pmin_up);
                var Area_trapezioP2 = clFunctionsGen.geom_get_Area_poligono_beta( null, vLis , "gAP,3 : " + parete.numero.ToString());
                Area_trapezioP += Area_trapezioP2;

                vLis = new List<double[]>();
                vLis.Add( Pmin); 
                vLis.Add( Pmin_0); 
                vLis.Add( Pin_down); 
                vLis.Add( Pmin_down);
                var Area_trapezioP1 = clFunctionsGen.geom_get_Area_poligono_beta( null, vLis , "gAP,4 : " + parete.numero.ToString());
                Area_trapezioP += Area_trapezioP1;
            }

            // Same correction at the end, when the requested end lies beyond the loaded end.
            if ( Pmax_0[0] > Pmax[0] )
            {
                vLis = new List<double[]>();
                vLis.Add( Pmax); 
                vLis.Add( Pmax_0); 
                vLis.Add( Pfin_up); 
                vLis.Add( Pmax_up);
                var Area_trapezioP2 = clFunctionsGen.geom_get_Area_poligono_beta( null, vLis, "gAP,5 : " + parete.numero.ToString() );
                Area_trapezioP += Area_trapezioP2;

                vLis = new List<double[]>();
                vLis.Add( Pmax); 
                vLis.Add( Pmax_0); 
                vLis.Add( Pfin_down); 
                vLis.Add( Pmax_down);
                var Area_trapezioP1 = clFunctionsGen.geom_get_Area_poligono_beta( null, vLis , "gAP,6 : " + parete.numero.ToString());
                Area_trapezioP += Area_trapezioP1;
            }

            // Example: dXin 0, L 4000, all sides 1000, alfa 90 and a request from 0 to 4000 give
            // 4000000 + 4000000 - 0 = 8000000, which is 8 m2 in mm2.
            area_porzione = area_down + area_up - Area_trapezioP;

            return System.Math.Round(area_porzione, 0);

        }

        //------------------------------------------------------------------------------
        //descrizioni delle categorie di variabile nel form
        public List<string> carichi_solaio_List_descr( int opt_all)
        {
            //qualsiasi modifica nel testo comporta revisione di csCategorie in fcstampa
            var l = new List<string>();
            // Positions 0 to 3 are always present; 4 (vento) and 5 (sisma) are added only when
            // opt_all is 1.
            l.Add("peso proprio"); //0
            l.Add("permanente"); //1

            // The variable-load label takes the category text at cat_var from ArrCat1str.
            string s1 = "var. " + carico.ArrCat1str[ carico.cat_var ];
            l.Add(s1);

            s1 = "neve";
            // The snow label gets an altitude suffix for category 0 or 1; any other value leaves
            // it as plain neve.
            if ( carico.carico_neve_cat == 0 ) s1 += "(<= 1000 mslm)";
            if ( carico.carico_neve_cat == 1 ) s1 += "(> 1000 mslm)";
            l.Add(s1); //3

            if (opt_all == 1) l.Add("vento"); //4

            if (opt_all == 1) l.Add("sisma"); //5
            return l;

        }

        //------------------------------------------------------------------------------
        public XmlNode xml_write(ref XmlDocument xDoc)
        {
            // Builds a sovraccarico element from xDoc without appending it to the document; the
            // caller places the returned node. Scalars become attributes through ToString(), the
            // explicit areas go under the short names sAde and sAse, points go to a ListPt child,
            // and carico becomes its own child, added last. Computed results such as Pg,
            // massa_sismica and peso are not written.
            XmlNode xNode = xDoc.CreateElement("sovraccarico");
            ((XmlElement)xNode).SetAttribute("numero", this.numero.ToString());
            ((XmlElement)xNode).SetAttribute("descrizione", this.descrizione);
            ((XmlElement)xNode).SetAttribute("tag", this.tag);

            ((XmlElement)xNode).SetAttribute("dXin", this.dXin.ToString());
            ((XmlElement)xNode).SetAttribute("dXfin", this.dXfin.ToString());

            ((XmlElement)xNode).SetAttribute("solaio_Lin_dx", ( this.solaio_Lin_dx ).ToString());
            ((XmlElement)xNode).SetAttribute("solaio_Lfin_dx", ( this.solaio_Lfin_dx ).ToString());
            ((XmlElement)xNode).SetAttribute("solaio_Lin_sx", ( this.solaio_Lin_sx ).ToString());
            ((XmlElement)xNode).SetAttribute("solaio_Lfin_sx", ( this.solaio_Lfin_sx ).ToString());
            ((XmlElement)xNode).SetAttribute("solaio_neve_alfa", this.solaio_neve_alfa.ToString());
            ((XmlElement)xNode).SetAttribute("solaio_carico_automatico", this.solaio_carico_automatico.ToString());
            ((XmlElement)xNode).SetAttribute("solaio_alfa_dx", ( this.solaio_alfa_dx ).ToString());
            ((XmlElement)xNode).SetAttribute("solaio_alfa_sx", ( this.solaio_alfa_sx ).ToString());
            ((XmlElement)xNode).SetAttribute("solaio_pp_calcolato", this.solaio_pp_calcolato.ToString());
            ((XmlElement)xNode).SetAttribute("condizione_var_numero", this.condizione_var_numero.ToString());
            ((XmlElement)xNode).SetAttribute("solaio_perm_calcolato", this.solaio_perm_calcolato.ToString());
            ((XmlElement)xNode).SetAttribute("sAde", this.solaio_A_dx_espl.ToString());
            ((XmlElement)xNode).SetAttribute("sAse", this.solaio_A_sx_espl.ToString());

            ((XmlElement)xNode).SetAttribute("L", (this.L ).ToString()); //m
            ((XmlElement)xNode).SetAttribute("geom_da_punti", (
                this.geom_da_punti
                ).ToString());


            // A null ListPt writes no child, so a later xml_read leaves the reader's points as
            // they were. geom_da_punti is also repeated on the child.
            if (ListPt != null)
            {
                XmlNode xN2 = xDoc.CreateElement("ListPt");
                ((XmlElement)xN2).SetAttribute("geom_da_punti", (this.geom_da_punti).ToString());
                xNode.AppendChild(xN2);
                // Example: points {0, 2000, 1} and {5000, -2000, -1} give the text
                // 0-2000-1|5000--2000--1|.
                foreach ( var p in ListPt)
                {
                    if (p == null) continue;
                    if (p.Length< 2) continue;
                    for (var j = 0; j <= p.Length - 1; j++)
                    {
                        // Coordinates are joined with "-" and points ended with "|"; values are
                        // rounded to whole units, so decimals are lost; a negative value keeps its
                        // sign after the joining "-", and the reader splits only on a "-" that
                        // follows a digit.
                        if ( j > 0 ) { xN2.InnerText += "-"; }
                        xN2.InnerText += Math.Round( p[j] , 0 ).ToString();
                    }
                    xN2.InnerText += "|";
                }
            }

            ((XmlElement)xNode).SetAttribute("solaio_numero", this.solaio_numero.ToString());
            ((XmlElement)xNode).SetAttribute("solaio_alfa", this.solaio_alfa.ToString());
            ((XmlElement)xNode).SetAttribute("solaio_trave_X0", this.solaio_trave_X0.ToString());
            ((XmlElement)xNode).SetAttribute("solaio_Area", this.solaio_Area.ToString());
            ((XmlElement)xNode).SetAttribute("solaio_dz", this.solaio_dz.ToString());
            ((XmlElement)xNode).SetAttribute("solaio_dz_orizz", this.solaio_dz_orizz.ToString());
            ((XmlElement)xNode).SetAttribute("solaio_spingente", this.solaio_spingente.ToString());


            // xml_read looks for a child named carico to restore these loads.
            xNode.AppendChild( carico.xml_write ( ref xDoc ));



            return xNode;
        }

        //------------------------------------------------------------------------------
        public void xml_read(XmlNode xN)
        {
            // Every attribute is optional, and a missing one leaves the current field value. A
            // conversion error shows a MessageBox and reading moves on to the next attribute; for
            // sAde, sAse, solaio_perm_calcolato and geom_da_punti such errors are ignored without
            // a message.
            string s = "";

            if (xN.Attributes.GetNamedItem( "numero" ) != null)
            {
                try
                {
                    this.numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem( "numero" ).Value);
                }
                catch (Exception e1 )
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del sovraccarico.\n " + "Errore in fase di lettura.\n\n" + e1.Message);
                }
            }

            if (xN.Attributes.GetNamedItem( "descrizione" ) != null)
            {
                try
                {
                    this.descrizione = xN.Attributes.GetNamedItem( "descrizione" ).Value;
                }
                catch (Exception e1 )
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del sovraccarico.\n " + "Errore in fase di lettura.\n\n" + e1.Message);
                }
            }

            if (xN.Attributes.GetNamedItem( "tag" ) != null)
            {
                try
                {
                    this.tag = xN.Attributes.GetNamedItem( "tag" ).Value;
                }
                catch (Exception e1 )
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del sovraccarico.\n " + "Errore in fase di lettura.\n\n" + e1.Message);
                }
            }

            // carico is read right after numero, descrizione and tag, so the message for a missing
            // child can already show the numero just read.
            XmlNode xN2 = xN.SelectSingleNode(  "carico"  );
            if ( xN2 == null )
            {
                MessageBox.Show( "Impossibile leggere i dati del carico " + this.numero.ToString() );
            }
            else
            {
                carico.xml_read( xN2);
            }
            if (xN.Attributes.GetNamedItem( "dXin" ) != null)
            {
                try
                {
                    this.dXin = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem( "dXin" ).Value);
                }
                catch (Exception e1 )
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del sovraccarico.\n " + "Errore in fase di lettura.\n\n" + e1.Message);
                }
            }

            if (xN.Attributes.GetNamedItem( "dXfin" ) != null)
            {
                try
                {
                    this.dXfin = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem( "dXfin" ).Value);
                }
                catch (Exception e1 )
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del sovraccarico.\n " + "Errore in fase di lettura.\n\n" + e1.Message);
                }
            }

            if (xN.Attributes.GetNamedItem( "solaio_Lin_dx" ) != null)
            {
                try
                {
                    this.solaio_Lin_dx = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem( "solaio_Lin_dx" ).Value);
                }
                catch (Exception e1 )
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del sovraccarico.\n " + "Errore in fase di lettura.\n\n" + e1.Message);
                }
            }
            if (xN.Attributes.GetNamedItem( "solaio_Lfin_dx" ) != null)
            {
                try
                {
                    this.solaio_Lfin_dx = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem( "solaio_Lfin_dx" ).Value);
                }
                catch (Exception e1 )
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del sovraccarico.\n " + "Errore in fase di lettura.\n\n" + e1.Message);
                }
            }
            if (xN.Attributes.GetNamedItem( "solaio_Lin_sx" ) != null)
            {
                try
                {
                    this.solaio_Lin_sx = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem( "solaio_Lin_sx" ).Value);
                }
                catch (Exception e1 )
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del sovraccarico.\n " + "Errore in fase di lettura.\n\n" + e1.Message);
                }
            }
            if (xN.Attributes.GetNamedItem( "solaio_Lfin_sx" ) != null)
            {
                try
                {
                    this.solaio_Lfin_sx = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem( "solaio_Lfin_sx" ).Value);
                }
                catch (Exception e1 )
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del sovraccarico.\n " + "Errore in fase di lettura.\n\n" + e1.Message);
                }
            }
            if (xN.Attributes.GetNamedItem( "solaio_neve_alfa" ) != null)
            {
                try
                {
                    this.solaio_neve_alfa = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem( "solaio_neve_alfa" ).Value);
                }
                catch (Exception e1 )
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del sovraccarico.\n " + "Errore in fase di lettura.\n\n" + e1.Message);
                }
            }

            if (xN.Attributes.GetNamedItem( "solaio_alfa_dx" ) != null)
            {
                try
                {
                    this.solaio_alfa_dx = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem( "solaio_alfa_dx" ).Value);
                }
                catch (Exception e1 )
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del sovraccarico.\n " + "Errore in fase di lettura.\n\n" + e1.Message);
                }
            }
            if (xN.Attributes.GetNamedItem( "solaio_alfa_sx" ) != null)
            {
                try
                {
                    this.solaio_alfa_sx = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem( "solaio_alfa_sx" ).Value);
                }
                catch (Exception e1 )
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del sovraccarico.\n " + "Errore in fase di lettura.\n\n" + e1.Message);
                }
            }

            // Explicit areas used when geom_da_punti is 2; conversion failures are ignored without
            // a message.
            if (xN.Attributes.GetNamedItem( "sAde" ) != null)
            {
                try
                {
                    this.solaio_A_dx_espl = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem( "sAde" ).Value);
                }
                catch (Exception ) { }
            }
            if (xN.Attributes.GetNamedItem( "sAse" ) != null)
            {
                try
                {
                    this.solaio_A_sx_espl = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem( "sAse" ).Value);
                }
                catch (Exception ) { }
            }

            if (xN.Attributes.GetNamedItem( "solaio_carico_automatico" ) != null)
            {
                try
                {
                    this.solaio_carico_automatico = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem( "solaio_carico_automatico" ).Value);
                }
                catch (Exception e1 )
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del sovraccarico.\n " + "Errore in fase di lettura.\n\n" + e1.Message);
                }
            }

            if (xN.Attributes.GetNamedItem( "solaio_pp_calcolato" ) != null)
            {
                try
                {
                    this.solaio_pp_calcolato = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem( "solaio_pp_calcolato" ).Value);
                }
                catch (Exception e1 )
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del sovraccarico.\n " + "Errore in fase di lettura.\n\n" + e1.Message);
                }
            }

            if (xN.Attributes.GetNamedItem( "solaio_perm_calcolato" ) != null)
            {
                try
                {
                    this.solaio_perm_calcolato = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem( "solaio_perm_calcolato" ).Value);
                }
                catch (Exception ) { }
            }

            if (xN.Attributes.GetNamedItem( "L" ) != null)
            {
                try  //m
                {
                    this.L = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem( "L" ).Value );
                }
                catch (Exception e1 )
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del sovraccarico.\n " + "Errore in fase di lettura.\n\n" + e1.Message);
                }
            }

            if (xN.Attributes.GetNamedItem( "solaio_numero" ) != null)
            {
                try
                {
                    this.solaio_numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem( "solaio_numero" ).Value);
                }
                catch (Exception e1 )
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del sovraccarico.\n " + "Errore in fase di lettura.\n\n" + e1.Message);
                }
            }

            if (xN.Attributes.GetNamedItem( "solaio_alfa" ) != null)
            {
                try
                {
                    this.solaio_alfa = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem( "solaio_alfa" ).Value);
                }
                catch (Exception e1 )
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del sovraccarico.\n " + "Errore in fase di lettura.\n\n" + e1.Message);
                }
            }

            if (xN.Attributes.GetNamedItem( "solaio_spingente" ) != null)
            {
                try
                {
                    this.solaio_spingente = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem( "solaio_spingente" ).Value);
                }
                catch (Exception e1 )
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del sovraccarico.\n " + "Errore in fase di lettura.\n\n" + e1.Message);
                }
            }

            if (xN.Attributes.GetNamedItem( "solaio_Area" ) != null)
            {
                try
                {
                    this.solaio_Area = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem( "solaio_Area" ).Value);
                }
                catch (Exception e1 )
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del sovraccarico.\n " + "Errore in fase di lettura.\n\n" + e1.Message);
                }
            }


            if (xN.Attributes.GetNamedItem( "solaio_trave_X0" ) != null)
            {
                try
                {
                    this.solaio_trave_X0 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem( "solaio_trave_X0" ).Value);
                }
                catch (Exception e1 )
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del sovraccarico.\n " + "Errore in fase di lettura.\n\n" + e1.Message);
                }
            }


            if (xN.Attributes.GetNamedItem( "solaio_dz" ) != null)
            {
                try
                {
                    this.solaio_dz = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem( "solaio_dz" ).Value);
                }
                catch (Exception e1 )
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del sovraccarico.\n " + "Errore in fase di lettura.\n\n" + e1.Message);
                }
            }

            if (xN.Attributes.GetNamedItem( "solaio_dz_orizz" ) != null)
            {
                try
                {
                    this.solaio_dz_orizz = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem( "solaio_dz_orizz" ).Value);
                }
                catch (Exception e1 )
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del sovraccarico.\n " + "Errore in fase di lettura.\n\n" + e1.Message);
                }
            }

            if (xN.Attributes.GetNamedItem( "condizione_var_numero" ) != null)
            {
                try
                {
                    this.condizione_var_numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem( "condizione_var_numero" ).Value);
                }
                catch (Exception e1)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del sovraccarico.\n " + "Errore in fase di lettura.\n\n" + e1.Message);
                }
            }

            if (xN.Attributes.GetNamedItem( "geom_da_punti" ) != null)
            {
                try
                {
                    this.geom_da_punti = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem( "geom_da_punti" ).Value);
                }
                catch (Exception ) { }
            }

            // ListPt is rebuilt only when the child exists; otherwise the current points stay.
            XmlNode xN3 = xN.SelectSingleNode(  "ListPt"  );
            if ( xN3 != null)
            {
                // geom_da_punti is read again, from the parent element's attribute and not from
                // the child.
                if (xN.Attributes.GetNamedItem( "geom_da_punti" ) != null)
                {
                    this.geom_da_punti = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem( "geom_da_punti" ).Value);
                }

                s = xN3.InnerText ;
                // Each '|' ends one point; empty pieces, such as the one after the final '|', are
                // skipped.
                var ss = s.Split( '|' );
                this.ListPt = new List<double[]>();
                for (var i = 0; i < ss.Length; i++)
                {
                    s = ss[ i ].Trim();
                    if ( s == "" ) continue;
                    // The regex turns a '-' that follows a digit into '|', so 5000--2000--1
                    // becomes 5000|-2000|-1 while the minus signs of the values stay.
                    // Array_db_from_str then converts the text, and only arrays of two or more
                    // values are kept.
                    var val = clFunctionsGen.Array_db_from_str( System.Text.RegularExpressions.Regex.Replace( s, "(?<=[0-9])-", "|" ) );
                    if ( val != null)
                    {
                        if ( val.Length >= 2 ) this.ListPt.Add( val);
                    }

                }
            }



        }
        //------------------------------------------------------------------------------



    }
    //------------------------------------------------------------------------------
}
