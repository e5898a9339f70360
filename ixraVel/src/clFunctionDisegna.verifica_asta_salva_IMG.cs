/*
 * Verifies and draws special beams (a curved beam, or a beam on supports whose loads come from a
 * floor) in a 2D front view and a 3D view, saves a VDPro drawing as an image, resizes image files
 * and highlights labelled figures by colour. verifica_asta_particolare fills the beam's shape
 * fields, rotation matrix and vertex list, and the 2D/3D drawing steps then read those fields from
 * the same object. salva_IMG_VD temporarily changes layer colours and pen widths for the save and
 * restores them afterwards. func_disegna_evidenzia_elemento explodes figures and relabels the
 * parts with an "_expl" suffix, so a later call can find them again by that suffix.
 */
using System;
using System.Collections.Generic;
using VDProLib5 ;
using System.Drawing;
using System.Security.Cryptography;
using System.IO;
using System.Windows.Forms;

namespace ixraVel
{
    partial class clFunctionDisegna
    {
        // -----------------------------------------------
        // verifica e disegna asta particolare (trave curva / trave su appoggi)
        // -----------------------------------------------
        public static string verifica_asta_particolare(ref clTrave asta, ref clUnione unione, ref AxVDProLib5.AxVDPro  VD3D, ref AxVDProLib5.AxVDPro VD2D, ref List < clMaterialeLegno > ArchivioMaterialeLegno, bool bdisegna2D, bool bdisegna3D, bool bclear2D, bool bclear3D, bool bzoom2D, ref List<clTrave> ListAste)
        {
            // Returns "" on success, a short code naming the missing argument ("null", "nullVD2",
            // "nullVD3", "nullAM") when an input is null, and "err" after any exception. The beam
            // passed by ref is changed in place: section sizes, material, tag, length, parameters,
            // MatrX and VertexList_long.
            string r = "";
            try
            {
                      if (asta == null) return "null";
                      if (VD2D == null) return "nullVD2";
                      if (VD3D == null) return "nullVD3";
                      if (ArchivioMaterialeLegno == null) return "nullAM";

                      // A non-positive section is replaced by 200 x 200 (the 2D text labels b and
                      // h as mm), so the later geometry never works with zero or negative
                      // thickness.
                      if (asta.h <= 0) asta.h = 200;
                      if (asta.b <= 0) asta.b = 200;
                      // The wood material is rebuilt from its strength class through the archive
                      // on every call, so the mechanical values such as E0m are current before the
                      // XLAM section uses them.
                      asta.legno = clFunctionsGen.legno_definisci_materiale_da_classe(asta.legno.classe, 0, ref ArchivioMaterialeLegno);

                      bool bSezXLAM = false;
                      // Type 2 is handled as an XLAM panel. A missing layer stack gets a default
                      // one and a width of 1000; the height is always reset to the stack
                      // thickness, so any h set by the user is overwritten.
                      if (asta.tipo == 2)
                      {
                          if (asta.SezXlam == null)
                          {
                              asta.SezXlam = new clSezXLAM();
                              asta.SezXlam.inzializza_default(5, 40);
                              asta.b = 1000;
                          }
                          asta.h = asta.SezXlam.spessore();
                          bSezXLAM = true;
                          asta.SezXlam.calcola_parametri_meccanici(0, asta.b, asta.legno.E0m, asta.legno, false);
                      }

                      // ------------
                      // CARICHI NEL SOLAIO
                      string s_fuoco;
                      // Only the "trave_appoggi" tag is handled here. This switch runs before a
                      // curved beam's tag is rewritten further down, so loads are set up using the
                      // tag the beam arrived with.
                      switch (asta.tag)
                      {
                          case "trave_appoggi":

                              // For an XLAM panel the floor strip carried by the beam is set to
                              // the panel width b.
                              if (bSezXLAM) asta.solaio_passo_travi = asta.b;
                              
                              // The fire data file for this beam is deleted first, so data from an
                              // earlier run is never left behind. It is written again only when
                              // the fire check option is above zero; the joint's fire object is
                              // created on demand in that case.
                              s_fuoco = asta.filename_fuoco_data(0);
                              if (File.Exists(s_fuoco) ) File.Delete(s_fuoco);
                              if (asta.fuoco_opt_verifica > 0 && unione.Fuoco == null) unione.Fuoco = new clFuoco();
                              if (asta.fuoco_opt_verifica > 0 && unione.Fuoco != null) unione.Fuoco.write_filedata(s_fuoco, false);

                              // Loads from the floor are computed (this may draw on VD2D), and
                              // then the beam length is taken from Ltravever.
                              asta.calcola_carichi_da_solaio(ref VD2D);
                              asta.L = asta.Ltravever;
                              break;
                      }

                      int aa = 0;
                      double[] traslazione = new double [2]{0,0};

                      List<double[]> ListBulge=new List<double[]>();

                      double Lrett1 = 0, Lrett2 = 0, LTot_parziale = 0;

                      // MaxRecord is the number of profile vertices. Curved beams use 8: four
                      // along each side of the section.
                      int MaxRecord = 10;
                      string dString = "";
                      // Curved-beam inputs are clamped: the angle becomes positive and at most 180
                      // degrees, the radius at least 0.5 m, and a lamella thickness of 1 mm or
                      // less becomes 40 mm.
                      if (asta.forma == 1)
                      {
                          if (asta.forma_alfa < 0) asta.forma_alfa = -asta.forma_alfa ;
                          if (asta.forma_alfa > 180) asta.forma_alfa = 180;
                          if (asta.forma_r_m <= 0.5) asta.forma_r_m = 0.5;
                          if (asta.forma_t <= 1) asta.forma_t = 40;

                          // Rewriting the tag means a curved beam never takes the "trave_appoggi"
                          // branches below, even if it entered with that tag.
                          asta.tag = "asta_particolare|trave_curva";
                          MaxRecord = 8;
                          string cat;
                          clParametro par;
                          cat = "parametri geometria";
                          // L1 is the length of the initial straight part, read from the beam's
                          // parameter list. Negative values are clamped to 0.
                          par=clFunctionsGen.func_Find_parametro("L1", ref asta.Parametri);
                          if (par!=null) Lrett1=clFunctionsGen.func_converti_string_to_db(par.value ) ;
                          if (par!=null) Lrett1=Math.Max ( 0, Lrett1);

                          // When L1 is missing, a parameter with value "1000" (mm) is added to
                          // asta.Parametri, so later calls read it from the list instead of
                          // creating it again.
                          if (par == null)
                          {
                              par = new clParametro();
                              par.num = clFunctionsGen.get_num_new_parametro(ref asta.Parametri);
                              par.descrizione = "Lunghezza del tratto rettilineo iniziale dell'asta";
                              par.titolo = "Lrett,in.";
                              par.tag = "L1";
                              par.UM = "mm";
                              par.value = "1000";
                              par.categoria = cat;
                              asta.Parametri.Add(par);
                              Lrett1 = clFunctionsGen.func_converti_string_to_db(par.value);
                          }

                          par = clFunctionsGen.func_Find_parametro("L2", ref asta.Parametri);
                          if (par != null) Lrett2 = clFunctionsGen.func_converti_string_to_db(par.value);
                          if (par != null) Lrett2 = Math.Max(0, Lrett2);
                          // Same handling as L1, applied to the final straight part L2.
                          if (par == null)
                          {
                              par = new clParametro();
                              par.num = clFunctionsGen.get_num_new_parametro(ref asta.Parametri);
                              par.descrizione = "Lunghezza del tratto rettilineo finale dell'asta";
                              par.titolo = "Lrett,fin.";
                              par.tag = "L2";
                              par.UM = "mm";
                              par.value = "1000";
                              par.categoria = cat;
                              asta.Parametri.Add(par);
                              Lrett2 = clFunctionsGen.func_converti_string_to_db(par.value);
                          }
                      }
                      
                      // s is the section height used as the profile thickness. alfa is the bend
                      // angle converted to radians. R converts the radius from metres to mm (for
                      // example 5 m becomes 5000).
                      double s = asta.h;
                      double alfa = asta.forma_alfa * PI / 180;
                      double R = asta.forma_r_m * 1000;
                      double Rotaz1 = 0, Rotaz3=0, LargCorda=0;
                      double Rotaz2 = 0, Angolo1 = 0;
                      asta.disegna_da_profilo = 0;
                      // MatrX is recreated and reset to identity on every call, so the rotations
                      // below never add up across repeated verifications.
                      asta.MatrX = (vdmatrix)VD3D.CreateInstance(VdConstObjectType.VdObject_Matrix);
                      asta.MatrX.Init();
                      asta.VertexList_long = null;
                      double[] Ptem = new double[2], P0 = new double[2];
                      if (asta.forma == 1)
                      {
                          double alfa_netto=PI/2;
                          if (alfa >= PI / 2) alfa_netto=PI   ;
                          // Column 0 and column 1 hold x and y. Column 3 holds the bulge of the
                          // segment leaving that vertex.
                          asta.VertexList_long = new double[MaxRecord, 4];
                          asta.disegna_da_profilo = 1;
                          // The axis length is the arc alfa*R plus both straight parts. For
                          // example, alfa 90 degrees, R 5000, L1 = L2 = 1000 gives 7854 + 2000, so
                          // L = 9854 mm.
                          LTot_parziale = alfa * R;
                          asta.L = Math.Round(Lrett1 + Lrett2 + LTot_parziale);

                          double lung;
                          // angolo verticale
                          lung = (alfa_netto - alfa)/2;
                          double lungT2 = R * Math.Tan(lung);
                        
                          P0= new double[2];
                          Ptem = new double[2];
                          Ptem[0] = P0[0];
                          // The axis starts at the origin P0 and runs up the y axis to P1, the end
                          // of the first straight part.
                          Ptem[1] = P0[1] + Lrett1;
                          double[] P1 = Ptem;
                          lung = R * Math.Tan(alfa / 2);
                          double[] P2 = { P1[0], P1[1] + lung };
                          Rotaz3 = PI / 2;
                          // Pr is the centre of curvature, R to the right of P1. Pr_curv is the
                          // arc end, reached at polar angle PI - alfa from that centre. With alfa
                          // 90 degrees, P1 = (0,1000) and R = 5000, Pr = (5000,1000) and Pr_curv =
                          // (5000,6000).
                          double[] Pr = { P1[0] + R, P1[1] };
                          double[] Pr_curv = clFunctionsGen.geomPolar(Pr, PI - alfa, R);
                          // Rotaz complessiva
                          lung = clFunctionsGen.geomAngle(P2, Pr_curv);
                          double angFin = PI / 2 - alfa / 2;
                          // Prf is the end of the axis after the final straight part. In the
                          // example P2 = (0,6000), so the direction from P2 to Pr_curv is 0 and
                          // Prf = (6000,6000). The chord from P0 is then about 8485 mm at 45
                          // degrees, which gives Rotaz1 = PI/4.
                          double[] Prf = clFunctionsGen.geomPolar(Pr_curv, lung, Lrett2);
                          Rotaz1 = PI / 2 - clFunctionsGen.geomAngle(P0, Prf);
                          LargCorda = clFunctionsGen.geomDistance(P0, Prf);

                          // profilo: primo lato
                          int count = 0;
                          // Vertices 0 to 3 run forward along the side offset +s/2 (toward the
                          // centre). Vertices 7 down to 4 are filled backward along the -s/2 side,
                          // so the closed polyline goes once around the outline.
                          double[] S_P0 = { P0[0] + s / 2, P0[1] };
                          asta.VertexList_long[count, 0] = S_P0[0];
                          asta.VertexList_long[count, 1] = S_P0[1];
                          count++;
                          // ListBulge collects the axis points for the dotted centre line. A third
                          // element, when present, is the bulge of the segment leaving that point.
                          ListBulge.Add(new double[2] { P0[0], P0[1] });

                          double[] S_P1 = { P1[0] + s / 2, P1[1] };
                          asta.VertexList_long[count, 0] = S_P1[0];
                          asta.VertexList_long[count, 1] = S_P1[1];
                          // A bulge of tan(angle/4) turns the next segment into an arc spanning
                          // alfa; for 90 degrees it is tan(22.5 degrees), about 0.414. The sign is
                          // negative because this side is traced in the arc's clockwise direction.
                          asta.VertexList_long[count, 3] = -Math.Tan(alfa / 4);
                          ListBulge.Add(new double[3] { P1[0], P1[1], asta.VertexList_long[count, 3] });
                          count++;

                          // elemento curvo
                          lung = (R - s / 2) * Math.Tan(alfa / 2);
                          double[] S_P2 = { S_P1[0], S_P1[1] + lung };
                          // The inner side of the arc ends on radius R - s/2 at the same polar
                          // angle as the axis arc end.
                          S_P2 = clFunctionsGen.geomPolar(Pr, PI - alfa, R - s / 2);
                          asta.VertexList_long[count, 0] = S_P2[0];
                          asta.VertexList_long[count, 1] = S_P2[1];
                          count++;

                          double [] PRraggio=clFunctionsGen.geomPolar(Pr, PI - alfa, R);
                          ListBulge.Add(new double[2] { PRraggio[0], PRraggio[1] });

                          // tratto finale
                          S_P2 = clFunctionsGen.geomPolar(S_P2, PI / 2 - alfa, Lrett2);
                          // The final straight part leaves at angle PI/2 - alfa, which is the
                          // tangent at the arc end. With alfa 90 degrees this is 0, so it runs
                          // along +x.
                          asta.VertexList_long[count, 0] = S_P2[0];
                          asta.VertexList_long[count, 1] = S_P2[1];
                          ListBulge.Add(clFunctionsGen.geomPolar(PRraggio, PI / 2 - alfa, Lrett2));
                          // Angolo1 keeps this tangent direction so the 2D centre line can be
                          // extended past its last point.
                          Angolo1 = PI / 2 - alfa;
                          count++;

                          // profilo: secondo lato, a ritroso dall'ultimo vertice
                          count = MaxRecord - 1;
                          S_P0 = new double[2] { P0[0] - s / 2, P0[1] };
                          asta.VertexList_long[count, 0] = S_P0[0];
                          asta.VertexList_long[count, 1] = S_P0[1];
                          count--;

                          S_P1 = new double[2] { P1[0] - s / 2, P1[1] };
                          asta.VertexList_long[count, 0] = S_P1[0];
                          asta.VertexList_long[count, 1] = S_P1[1];
                          count--;

                          // The outer side uses radius R + s/2. Its bulge is positive because
                          // these vertices are stored in reverse, so the outline runs through this
                          // arc in the opposite direction.
                          double[] S_Pr_curv = clFunctionsGen.geomPolar(Pr, PI - alfa, R + s / 2);
                          asta.VertexList_long[count, 0] = S_Pr_curv[0];
                          asta.VertexList_long[count, 1] = S_Pr_curv[1];
                          asta.VertexList_long[count, 3] = Math.Tan(alfa / 4);
                          count--;

                          S_Pr_curv = clFunctionsGen.geomPolar(S_Pr_curv, PI / 2 - alfa, Lrett2);
                          asta.VertexList_long[count, 0] = S_Pr_curv[0];
                          // The post-decrement stores the last vertex of the backward pass at
                          // index 4, where the forward pass stopped.
                          asta.VertexList_long[count--, 1] = S_Pr_curv[1];

                          // piano di rotazione verticale
                          asta.MatrX.RotateX(PI/2);
                          // Together with the X rotation just above, this stands the profile up in
                          // a vertical plane. The Y rotation then applies Rotaz2, which combines
                          // the chord inclination Rotaz1 with the plan rotation Rxy (degrees).
                          asta.MatrX.RotateZ(PI / 2);

                          // rotazione complessiva oraria effettiva da parallela all'asse x
                          Rotaz2 = PI / 2 - Rotaz1 - asta.Rxy * PI / 180;
                          asta.MatrX.RotateY(Rotaz2);
                      }

                      if (asta.tag == "trave_appoggi")
                      {
                          // rotazione per dir disegno
                          Rotaz3 = Math.PI * asta.carico_solaio_Rx_glob / 180;
                        // For a beam on supports, the drawing direction comes from
                        // carico_solaio_Rx_glob, given in degrees and converted to radians in
                        // Rotaz3.
                        asta.MatrX.RotateZ(Math.PI / 2);
                        asta.MatrX.RotateY(Math.PI / 2 - Rotaz3);
                      }
                

                // -------
                      // DISEGNA VISTA FRONTALE 2D
                      if (bdisegna2D)
                      {
                          // A beam on supports delegates its whole 2D drawing to
                          // disegna_trave_carichi_solaio. The other branch builds the front view
                          // itself inside a block.
                          if (bclear2D) clear_VD(ref VD2D);
                          if (asta.tag == "trave_appoggi")
                          {
                              // preparo i valori dei carichi da visualizzare/plottare
                              disegna_trave_carichi_solaio(ref asta, null, "", 0, 0, true, 0, true, true, "", false, ref VD2D, "");
                          }
                          else
                          {
                              vdmatrix VD2Dmatrix = (vdmatrix)VD2D.CreateInstance(VdConstObjectType.VdObject_Matrix);
                              double[] ptdiseg = new double[4];
                              double Kscala2D = 1;

                              clProgetto prog = null;
                              imposta_stili_disegno_2D(ref VD2D, ref prog, "", Kscala2D);

                              // Each dimension style is looked up by name and created only when
                              // missing, so repeated calls reuse the same styles.
                              VDProLib5.vdDimstyle stile = VD2D.ActiveDocument.DimStyles.FindName("stile_quota_dett");
                              if (stile == null) stile = VD2D.ActiveDocument.DimStyles.Add("stile_quota_dett");

                              VDProLib5.vdDimstyle stile_sez = VD2D.ActiveDocument.DimStyles.FindName("stile_quota_sez");
                              if (stile_sez == null) stile_sez = VD2D.ActiveDocument.DimStyles.Add("stile_quota_sez");
                              stile_sez.TextVerJust = VdConstDimTextVerJust.VdAbove;

                              // traslazione stays at (0,0), so the block base point, the rotations
                              // and the insertion below all use the origin.
                              VDProLib5.vdBlock blkFrontale = VD2D.ActiveDocument.Blocks.Add("blk_Frontale", (object)traslazione);

                              // vertici lungo la curva
                              if (ListBulge.Count > 0) P0 = new double[2] { ListBulge[0][0], ListBulge[0][1] };

                              // The centre line starts h beyond the first axis point, opposite to
                              // direction Rotaz3. For a curved beam Rotaz3 is PI/2, so this point
                              // is h below the start. When ListBulge is empty, P0 is still the
                              // origin.
                              Ptem = clFunctionsGen.geomPolar(P0, Rotaz3 + PI,  asta.h);
                              vdPolyline plineAsta = blkFrontale.AddPolyLine(Ptem);
                              plineAsta.AppendVertex(Ptem);

                              // aa is incremented before it is used, so the bulge of ListBulge[i]
                              // is stored at position i+1. The extra slots cover the added end
                              // points, which keep a zero bulge.
                              double[] pulsantibulge = new double[ListBulge.Count + 2];
                              aa = 0;
                              foreach (double[] DblBulge in ListBulge)
                              {
                                  aa++;
                                  if (DblBulge != null)
                                  {
                                      if (DblBulge.Length >= 2)
                                      {
                                          Ptem = new double[2] { DblBulge[0], DblBulge[1] };
                                          plineAsta.AppendVertex(Ptem);
                                          // verifica se c'anche il bulgeflag
                                          if (DblBulge.Length > 2)
                                          {
                                              pulsantibulge[aa] = DblBulge[2];
                                          }
                                      }
                                  }
                              }

                              // The centre line is extended h past its last point along the final
                              // tangent Angolo1.
                              Ptem = clFunctionsGen.geomPolar(Ptem, Angolo1, asta.h);
                              plineAsta.AppendVertex(Ptem);
                              plineAsta.BulgeList = pulsantibulge;

                              plineAsta.LayerName = Layer_linee_costruzione;
                              plineAsta.PenStyle = VdConstPen.VdDotted;
                              plineAsta.LineTypeScale = 10;
                              // The rotation by -Rotaz2 about the origin is also applied to the
                              // profile below, so the axis and the outline stay aligned in the
                              // front view.
                              plineAsta.Rotate(traslazione, -Rotaz2);

                              VDProLib5.vdText testo;
                              VDProLib5.vdLine dd;
                              vdDimension dimensione;

                              if (asta.forma == 1)
	                        	{
                                // DimDist is the offset of the dimension lines: at least max(500,
                                // h) and at most R. For example, h = 200 and R = 5000 give 500.
                                DimDist=Math.Max( 500, asta.h);
                				DimDist=Math.Min(DimDist, R) ;
                					
                                P0 = (double[])plineAsta.GetVertexAt(1);  // inizio tratto rettilineo
                                double[] P1 = (double[])plineAsta.GetVertexAt(2);

        						// disegno quota Lrett,iniz.
                                double Ang = clFunctionsGen.geomAngle(P0, P1);
                                // The tick across the end of the first straight part extends h/2 +
                                // h/10 to each side of the axis. For h = 200 that is 120 mm.
                                double dist = (asta.h / 2 + asta.h / 10);

                                double [] PT1 = clFunctionsGen.geomPolar(P1, Ang + PI / 2, dist);
                                double []PT2 = clFunctionsGen.geomPolar(P1, Ang - PI / 2, dist); ;
                                vdLine line = blkFrontale.AddLine(PT1, PT2);                	
                                line.LayerName = Layer_linee_costruzione;
                                line.PenStyle = VdConstPen.VdSolid;
                                line.LineTypeScale = 1;

                                PT2 = clFunctionsGen.geomPolar(P1, Ang - PI / 2, asta.h / 2 + DimDist);
                                dimensione = (vdDimension)blkFrontale.AddDimAligned(P0, P1, PT2);
                                dimensione.LayerName = Layer_quote;
                                dimensione.StyleName = stile_sez.StyleName;
                                // Lengths are shown in cm with one decimal, so Lrett1 = 1000 mm
                                // prints "Lin = 100 cm".
                                dimensione.dimText = "Lin = " + Math.Round(Lrett1 / 10, 1).ToString() + " cm";

                                // disegno quota Lrett,fin.
                                int numvert = plineAsta.GetNumVerticies() - 2;
                                double [] P05=(double [])plineAsta.GetVertexAt( (short)(numvert-1)  )    ;
                                double [] P06=(double [])plineAsta.GetVertexAt( (short)(numvert)  )    ;   // fine tratto rettilineo
                                double cAng = clFunctionsGen.geomAngle(P05, P06);

                                PT1 = clFunctionsGen.geomPolar(P06, cAng + PI / 2, 6 * asta.h / 10);
                                PT2 = clFunctionsGen.geomPolar(P06, cAng - PI / 2, asta.h / 2 + DimDist + asta.h / 10);
                                dd = blkFrontale.AddLine(PT1, PT2);
                                dd.LayerName = Layer_linee_costruzione;
                                dd.PenStyle = VdConstPen.VdSolid;
                                dd.LineTypeScale = 1;

                                PT2 = clFunctionsGen.geomPolar(P06, cAng - PI / 2, asta.h / 2 + DimDist);

                                dimensione = (vdDimension)blkFrontale.AddDimAligned(P05, P06, PT2);
                                dimensione.LayerName = Layer_quote;
                                dimensione.StyleName = stile_sez.StyleName;
                                dimensione.dimText = "Lfin = " + Math.Round(Lrett2 / 10, 1).ToString() + " cm";

       							// disegno quota R
                                P06 = (double[])plineAsta.GetVertexAt(2);
                                // PT3 lies R from the vertex, perpendicular to the first straight
                                // part, on the side of the centre. The angular dimension is built
                                // from that point.
                                var PT3 = clFunctionsGen.geomPolar(P06, Ang - PI / 2, R);
                                PT2 =clFunctionsGen.geomPolar(P06, Ang - PI / 2, asta.h / 2 + DimDist);
                                PT2[0] += 10;

                                dimensione = (vdDimension)blkFrontale.AddDimAngular(PT3, P06, P05, PT2);
                                dimensione.LayerName = Layer_quote;
                                dimensione.StyleName = stile_sez.StyleName;

                                // The radius leader starts from PT3 at an angle a third of alfa
                                // back from the perpendicular, so it falls inside the arc. It runs
                                // from R - 0.8*DimDist - h/2 out to R.
                                dist = Ang + PI / 2 - alfa / 3;
                                double mydist = R - 0.8 * DimDist - asta.h / 2;
                                P05 = clFunctionsGen.geomPolar(PT3, dist, mydist);
                                P06 = clFunctionsGen.geomPolar(PT3, dist, R );
                                var dimAng = clFunctionsGen.geomAngle(P05, P06);
                                dd = blkFrontale.AddLine(P05, P06);
                                dd.LayerName = Layer_quote;

                                // testo R
                                var P08 = clFunctionsGen.geomPolar(P05, dimAng - PI / 2, +50   + stile_sez.TextHeight);
                                // The radius text is not rounded: R = 5000 prints "R500 cm".
                                dString = "R" + (R / 10).ToString() + " cm";
                                testo = blkFrontale.AddText(dString, P08, stile_sez.TextHeight);
                                testo.LayerName = Layer_quote;
        						testo.Rotate(P08, dimAng);

                                // frecce asse R
                                P08 = clFunctionsGen.geomPolar(P06, dimAng - PI / 6, -100);
                                // The arrow at the arc end is two 100-long strokes at ±30 degrees
                                // from the leader. The negative length points them back toward the
                                // centre.
                                dd = blkFrontale.AddLine(P06, P08);
                                dd.LayerName = Layer_quote;
                                P08 = clFunctionsGen.geomPolar(P06, dimAng + PI / 6, -100);
                                dd = blkFrontale.AddLine(P06, P08);
                                dd.LayerName = Layer_quote;
                                }

                              // disegna profilo asta a partire dalla lista vertici
                              if (asta.VertexList_long != null && asta.disegna_da_profilo > 0)
                              {
                                  // The closed outline copies x, y and the bulge from
                                  // VertexList_long. The loop bound GetLength(0) equals MaxRecord,
                                  // which is 8 for a curved beam.
                                  double[,] vertici = new double[MaxRecord, 3];
                                  pulsantibulge = new double[MaxRecord];
                                  for (aa = 0; aa < asta.VertexList_long.GetLength(0); aa++)
                                  {
                                      vertici[aa, 0] = asta.VertexList_long[aa, 0];
                                      vertici[aa, 1] = asta.VertexList_long[aa, 1];
                                      pulsantibulge[aa] = asta.VertexList_long[aa, 3];
                                  }

                                  // disegno profilo curvo:
                                  plineAsta = blkFrontale.AddPolyLine(vertici);
                                  plineAsta.BulgeList = pulsantibulge;
                                  plineAsta.LayerName = asta.layername;
                                  plineAsta.Flag = VdConstPlineFlag.VdPolyline_Closed;   // close polyline
                                  plineAsta.Rotate(traslazione, -Rotaz2);
                              }

                              // -------
                              // INSERISCO BLOCCO DEFINITIVO
                              VDProLib5.vdInsert reDimension = VD2D.ActiveDocument.Entities.InsertBlock((object)traslazione, blkFrontale.Name, 1, 1, 0.0);
                              // The front-view block is inserted at the origin at scale 1 and then
                              // exploded.
                              reDimension.Explode(false);
                              reDimension.Invalidate();

                            // -------
                            // GENERO IL BLOCCO DEI TESTI DA STAMPARE IN 2D
                            vdBlock blkTesti = VD2D.ActiveDocument.Blocks.Add("blk_testi", (object)traslazione);
                            // Whatever value the check leaves, the next line sets the text height
                            // to 100. Rd = 150 is the line spacing, and each text line steps P0
                            // down by Rd.
                            if (Text_size <= 0)
                                Text_size = 50;
                            Text_size = 100;
                            double Rd = 1.5 * Text_size;
                            Ptem = new double[2];
                            P0 = new double[2] { Ptem[0], Ptem[1] };
                            dString = asta.nome + " (n. " + asta.numero.ToString() + ")";
                            testo = blkTesti.AddText(dString, (object)P0, Text_size);
                            testo.LayerName = Layer_testi;

                            // The description line appears only when it is not empty. It is
                            // indented 30 and moves P0 down one line.
                            if (asta.descrizione != "")
                            {
                                P0 = new double[2] { Ptem[0] + 30, P0[1] - Rd };
                                dString = asta.descrizione;
                                testo = blkTesti.AddText(dString, (object)P0, Text_size);
                                testo.LayerName = Layer_testi;
                            }

                            P0 = new double[2] { Ptem[0], P0[1] - Rd };
                            dString = "sezione bxh = " + asta.b.ToString() + " x " + asta.h.ToString() + " [mm]";
                            testo = blkTesti.AddText(dString, (object)P0, Text_size);
                            testo.LayerName = Layer_testi;

                            P0 = new double[2] { Ptem[0], P0[1] - Rd };
                            dString = "classe legno :  " + asta.legno.classe;
                            testo = blkTesti.AddText(dString, (object)P0, Text_size);
                            testo.LayerName = Layer_testi;

                            P0 = new double[2] { Ptem[0], P0[1] - Rd };
                            // The axis length is converted from mm to m with two decimals, so 9854
                            // prints "9.85 m".
                            dString = "L,tot (asse) : " + (Math.Round(asta.L / 1000, 2)).ToString() + " m";
                            testo = blkTesti.AddText(dString, (object)P0, Text_size);
                            testo.LayerName = Layer_testi;

                            // The header for the curvature parameters is preceded by a double gap
                            // (2*Rd). The lines under it are indented 50.
                            P0 = new double[2] { Ptem[0], P0[1] - Rd - Rd };
                            dString = "parametri curvatura:";
                            testo = blkTesti.AddText(dString, (object)P0, Text_size);
                            testo.LayerName = Layer_testi;

                            P0 = new double[2] { Ptem[0]+50, P0[1] - Rd  };
                            dString = "R = " + (Math.Round(R / 10, 2)).ToString() + " cm (Raggio curvatura)";
                            testo = blkTesti.AddText(dString, (object)P0, Text_size);
                            testo.LayerName = Layer_testi;

                            P0 = new double[2] { P0[0], P0[ 1] - Rd };
                            dString = "alfa = " + (Math.Round(alfa * 180 / PI, 2)).ToString() + "° (ampiezza tratto curvatura)";
                            testo = blkTesti.AddText(dString, (object)P0, Text_size);
                            testo.LayerName = Layer_testi;

                            P0 = new double[2] { P0[0], P0[1] - Rd };
                            // The chord is the straight distance from the start to the end of the
                            // axis, computed in the curved-beam geometry (8485 mm in the example,
                            // printed as 848.53 cm).
                            dString = "L,corda = " + (Math.Round(LargCorda/10, 2)).ToString() + " cm (lunghezza corda sull'asse)";
                            testo = blkTesti.AddText(dString, (object)P0, Text_size);
                            testo.LayerName = Layer_testi;

                            P0 = new double[2] { P0[0], P0[1] - Rd };
                            dString = "t,lam = " + (Math.Round(asta.forma_t)).ToString() + " mm (spessore lamelle)";
                            testo = blkTesti.AddText(dString, (object)P0, Text_size);
                            testo.LayerName = Layer_testi;

                            // inserisco testi
                            double[] BoundStampa=(double[])VD2D.ActiveDocument.GetBoundExtends ();
                            double[] BoundTesto = (double[])blkTesti.GetBoundingBox();
                            P0 = new double[2]{ BoundStampa[2] + 300- BoundTesto[0], BoundStampa[3] - BoundTesto[ 3] };
                            reDimension = VD2D.ActiveDocument.Entities.InsertBlock((object)P0, blkTesti.Name, 1, 1, 0.0);
                            reDimension.Explode(false);
                            reDimension.Invalidate();

                            // zoom su tutti gli oggetti
                            if (bzoom2D)
                                VD2D.CommandAction.Zoom("E", null, null);
                        }
                      }

                      // -------
                      // DISEGNA VISTA 3D
                      if (bdisegna3D)
                      {
                          // In 3D, an XLAM beam on supports is drawn with disegna_trave_xlam;
                          // every other beam uses disegna_trave, which reads the MatrX and
                          // VertexList_long prepared above.
                          if (bclear3D) clear_VD(ref VD3D);
                          if (asta.tag == "trave_appoggi" && asta.tipo == 2)
                              disegna_trave_xlam(asta, ref VD3D, false, false, true, null);
                          else
                              disegna_trave(asta, ref VD3D, false, false, true, null);

                          // zoom su tutti gli oggetti
                          VD_zoom_E(ref VD3D, 10, 0);
                          imposta_vista_VD(ref VD3D, "", "", "");
                          VD3D.CommandAction.Zoom("E", null, null);
                      }

                      return r;
            }
            catch (Exception ex)
            {
            // Any exception in the steps above ends here with a message box, and the method
            // returns "err".
            MessageBox.Show("Impossibile effettuare la verifica dell'unione:\n" + ex.Message, "verifica unione", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return "err";
            }
        }

        /// <summary>
        /// Writes a resized copy of an image file to NewFile. When OriginalFile does not exist it
        /// returns without doing anything; errors are shown in a message box and never thrown.
        /// </summary>
        public static void ResizeImage(string OriginalFile, string NewFile, int NewWidth, int MaxHeight, bool OnlyResizeIfWider)
        {
            if (!File.Exists(OriginalFile)) return;
            
            try
            {
                System.Drawing.Image FullsizeImage = System.Drawing.Image.FromFile(OriginalFile);
                // Prevent using images internal thumbnail
                FullsizeImage.RotateFlip(RotateFlipType.Rotate180FlipNone);
                // The two 180-degree turns cancel out, so the image is left unrotated.
                FullsizeImage.RotateFlip(RotateFlipType.Rotate180FlipNone);

                int height_orig=FullsizeImage.Height;
                int width_orig = FullsizeImage.Width;

                decimal increment = 0;
                int width = width_orig;
                int height = height_orig;
                // The width is reduced to NewWidth when the image is wider, or always when the
                // global resize_ifbigger setting is 0; in that second case smaller images are
                // enlarged. The height keeps the ratio, rounded down: 1600x800 with NewWidth 400
                // gives 400x200.
                if (width_orig > NewWidth || frmMain.StampaSetting_Gen.resize_ifbigger==0 )
                {
                   width = NewWidth;
                   increment =(decimal)( height_orig * width / width_orig);
                   increment= Math.Floor (increment);
                   height = clFunctionsGen.func_converti_string_to_int(increment.ToString());
                }
                if (!OnlyResizeIfWider)
                {
                    if (height > MaxHeight)
                    {
                        // Resize again for height
                        height = MaxHeight;
                        // A height above MaxHeight is capped only when OnlyResizeIfWider is false.
                        // The width is then recomputed from the original ratio: 800x1600 with
                        // MaxHeight 500 gives 250x500.
                        increment = (decimal)(width_orig * height / height_orig);
                        increment = Math.Floor(increment);
                        width = clFunctionsGen.func_converti_string_to_int(increment.ToString());
                    }
                }
                // GetThumbnailImage builds a separate image at the computed size, so the original
                // can be disposed before NewImage is saved.
                System.Drawing.Image NewImage = FullsizeImage.GetThumbnailImage(width, height, null, IntPtr.Zero);
                // Clear handle to original file so that we can overwrite it if necessary
                FullsizeImage.Dispose();

                // Save resized picture
                NewImage.Save(NewFile);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Impossibile salvare l'immagine.\n " + ex.Message);
            }
        }

        /// <summary>
        /// Saves the active document of a VDPro control as an image file and returns the path it
        /// composed. It returns "" only when the user cancels the save-as dialog. Only the image
        /// modes reach SaveAs; for any other mode the path is returned without a file being
        /// written.
        /// </summary>
        public static string salva_IMG_VD(string mode, ref AxVDProLib5.AxVDPro VD, string nome, string directory = "", bool show = false, bool bopendir = false, bool bTemp = false, bool bShowMsgResultBmp = false, bool bblack = false)
        {
            string dir=directory;

            // CONTROLLO ESISTENZA DIRECTORY DI SALVATAGGIO
            if (!Directory.Exists(dir) || bTemp)
            {
                // Temporary saves, and any folder that does not exist, are redirected to the
                // application's temp folder.
                dir =frmMain.DirTmp;
            }

            string resfile = "";
            bool bres = false;
            
            List<string[]> LayersModifCol=new List<string[]>();

            // For a black output, each layer's name and colour are recorded and then set to black.
            // The matching loop after the save restores them by layer name.
            if (bblack)
            {
                foreach (VDProLib5.vdLayer lay in VD.ActiveDocument.Layers)
                {
                    LayersModifCol.Add(new string[2] { lay.LayerName, lay.PenColor.StringValue });
                    lay.PenColor.StringValue = "(0,0,0)";
                }
                ((System.Windows.Forms.Control)VD).Refresh();
                VD.Redraw();
            }

            // Every entity is drawn with pen width 1 during the save. The widths are set back to
            // the shared PenWidth after a save in the image modes.
            foreach (VDProLib5.vdFigure q in VD.ActiveDocument.Entities)
            {
                q.PenWidth =1 ;
            }

            // NOME DEL FILE
            if (nome == "")
            {
                // An empty name becomes "tempImg_" followed by a random number, so consecutive
                // temporary saves seldom collide.
                Random rr = new Random();
                nome = "tempImg_" + rr.Next();
            }

            if (nome != "")
            {
                // The mode adds a missing extension: ".dxf" for dxf or dwg, and ".jpg" for img.
                if (!nome.EndsWith(".dxf") && (mode.Contains("dxf") || mode.Contains("dwg")))
                {
                    nome += ".dxf";
                }

                if (!nome.EndsWith(".jpg") && (mode.Contains ("img") ))
                {
                    nome += ".jpg"; 
                }
            }

            string filename = System.IO.Path.Combine(dir, nome);

            // An extension already present in the name overrides the mode, so "vista.png" is saved
            // as png whatever mode was passed.
            if (nome.ToLower().EndsWith(".jpg"))
                mode = "jpg";
            if (nome.ToLower().EndsWith(".bmp"))
                mode = "bmp";
            if (nome.ToLower().EndsWith(".png"))
                mode = "png";


            // controlli per .bmp o .img
            if (mode == "bmp" || mode == "immagine" || mode == "jpg" || mode == "img" || mode == "png")
            {
                // The file extension follows the mode; "immagine" falls back to bmp.
                string estensione = "bmp";
                if (mode == "jpg")
                    estensione = "jpg"; 
                if (mode == "img")
                    estensione = "img";
                if (mode == "png")
                    estensione = "png";

                if (!bopendir)
                {
                    if (!filename.ToLower().EndsWith("." + estensione))
                        filename = System.IO.Path.Combine(dir, nome + "." + estensione);
                }
                else
                {
                    // With bopendir, the path comes from a save-as dialog that starts in dir. An
                    // empty result is returned at once, before any colour or pen-width restore
                    // below.
                    filename = clFunctionExtra.file_salva_con_nome(estensione, dir, nome);
                    if (filename == "")
                        return filename;
                }

                foreach (VDProLib5.vdFigure q1 in VD.ActiveDocument.Entities)
                {
                    q1.PenWidth = 1;
                }

                // An existing file is deleted first. If the delete fails, the error is ignored and
                // SaveAs decides the outcome.
                if (File.Exists(filename))
                {

                    try
                    {
                        File.Delete(filename);

                    }
                    catch (Exception exx)
                    {
                    }
                }
                bres = VD.ActiveDocument.SaveAs(filename);
            

                if (bres)
                {
                    // After a successful save with bopendir, the folder containing the file is
                    // opened. Failures there are ignored.
                    if (bopendir)
                    {
                        try
                        {
                            System.IO.FileInfo fi = new System.IO.FileInfo(filename);
                            System.Diagnostics.Process.Start(fi.DirectoryName);
                        }
                        catch (Exception exx)
                        {
                        }
                    }
                }
                else
                {
                    // On failure, a message box is shown only when bShowMsgResultBmp is true.
                    if (bShowMsgResultBmp)
                        MessageBox.Show("Impossibile salvare il file \n" + filename);
                    if (!bShowMsgResultBmp)
                        resfile = "Impossibile salvare il file " + filename;
                }
                foreach (VDProLib5.vdFigure q1 in VD.ActiveDocument.Entities)
                {
                    q1.PenWidth = PenWidth;
                }
            }

            if (bblack)
            {
                foreach (VDProLib5.vdLayer lay in VD.ActiveDocument.Layers)
                {
                    foreach (string [] sLayMod in LayersModifCol)
                     {
                         if (lay.LayerName == sLayMod[0])
                         {
                             lay.PenColor.StringValue = sLayMod[1];
                             break;
                         }
                     }
                }
                ((System.Windows.Forms.Control)VD).Refresh();
                VD.Redraw();
                LayersModifCol.Clear();
                LayersModifCol=null ;
            }

            // SHOW DEL FILE
            if (show)
            {
                // With show set and the file present, the containing folder is opened and the path
                // returned. If opening fails, the error is shown and the same path is still
                // returned below.
                if (File.Exists(filename))
                {
                    try
                    {
                        System.IO.FileInfo fi = new System.IO.FileInfo(filename);
                        System.Diagnostics.Process.Start( fi.DirectoryName );
                        return filename;
                    }
                    catch (System.Exception ex)
                    {
                        MessageBox.Show("Impossibile aprire il file \n" + filename+"\n\n"+ex.Message);
                    }
                }
            }

            return filename;
        }

        /// <summary>
        /// Colours the figures whose label matches, after exploding them, and returns 1 on both
        /// paths; exceptions are swallowed. colorstring accepts "" for a default olive tone, "red",
        /// or a "(r,g,b)" string.
        /// </summary>
        public static int func_disegna_evidenzia_elemento(string  label, ref AxVDProLib5.AxVDPro VD, string colorstring, bool clearall    )
        {
            if (colorstring == "")  colorstring = "(120" + "," + 120 + "," + 60 + ")";
            if (colorstring == "red") colorstring = "(220" + "," + 0 + "," + 0 + ")";

            // A fresh beam object is created only to read the default beam layer name, which is
            // used when filtering wall parts.
            clTrave asta = new clTrave();
            string laytrave = asta.layername;
            string labelexpl = label + "_expl";

            try
            {
                // explode e ripistina a bylater
                if (clearall)
                {
                    // clearall first puts every figure with its own colour back to layer colour.
                    // Figures not yet exploded are also exploded and their parts set to layer
                    // colour, so an earlier highlight is removed before the new one.
                    foreach (VDProLib5.vdFigure fig in VD.ActiveDocument.Entities)
                    {
                        if (fig!=null && fig.PenColor.ByLayer == false)
                        {
                            fig.PenColor.ByLayer = true;
                            if (!fig.Label.EndsWith("_expl"))
                            {
                                var col = fig.Explode(false);
                                string ss = col.GetType().ToString();
                                foreach (VDProLib5.vdFigure fig2 in (object[])col)
                                {
                                    if (fig2!=null)
                                        fig2.PenColor.ByLayer = true;
                                }
                            }
                        }
                    }
                }

                // Wall labels starting with "paretePF-" take their own path. Every matching figure
                // is exploded, only parts on the panel or beam layers are coloured, and every part
                // is relabelled with "paretePF_expl" so the two kinds of label stay distinct.
                if (label.StartsWith("paretePF-"))
                {
                    foreach (VDProLib5.vdFigure fig in VD.ActiveDocument.Entities)
                    {
                        if (fig.Label == label)
                        {
                            var col=fig.Explode(false);
                            string ss = col.GetType().ToString();

                            foreach (VDProLib5.vdFigure figt in (object[])col)
                            {
                                if (figt != null)
                                {
                                    if (figt.LayerName == Layer_pannelli || figt.LayerName == Layer_travi || figt.LayerName == laytrave)
                                    {
                                        figt.PenColor.ByLayer = false;
                                        figt.PenColor.StringValue = colorstring;
                                    }
                                    figt.Label = label.Replace("paretePF","paretePF_expl");
                                }
                            }

                        }
                    }
                    VD_redraw(ref VD);
                    ((System.Windows.Forms.Control)VD).Refresh();
                    return 1;
                }

                foreach (VDProLib5.vdFigure fig in VD.ActiveDocument.Entities)
                {
                    if (fig != null)
                    {
                        if ( fig.Label != null)
                        {
                            // Matching also accepts label + "_expl", so parts exploded by an
                            // earlier call are coloured again without being exploded a second
                            // time.
                            if (fig.Label == label || fig.Label == labelexpl)
                            {
                                fig.PenColor.ByLayer = false;
                                fig.PenColor.StringValue = colorstring;
                                // Only a figure not yet exploded is split. Its parts all take the
                                // colour and the "_expl" label so later calls can find them.
                                if (!fig.Label.EndsWith("_expl"))
                                {
                                    var col = fig.Explode(false);
                                    string ss = col.GetType().ToString();

                                    foreach (VDProLib5.vdFigure figt in (object[])col)
                                    {
                                        if (figt != null)
                                        {
                                            figt.PenColor.ByLayer = false;
                                            figt.PenColor.StringValue = colorstring;
                                            figt.Label = labelexpl;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }

            // The redraw below runs even after a swallowed exception, so a partly applied
            // highlight is still shown.
            VD_redraw(ref VD);
            ((System.Windows.Forms.Control)VD).Refresh();
            return 1;
        }

        public static void VD_redraw(ref AxVDProLib5.AxVDPro VD)
        {
            // Only the control named "VD1" is redrawn; other controls are left to their callers
            // (for example the explicit Refresh calls above).
            if (((System.Windows.Forms.Control)VD).Name == "VD1")
                VD.Redraw(); 
        }

    }
}
