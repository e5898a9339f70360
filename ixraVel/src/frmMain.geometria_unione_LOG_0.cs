/*
 * Checks and lays out a notched timber joint made of two crossing beams, an optional inner bar and
 * an optional anchorage of rods, then reports and draws it. A single frmMain method reads the
 * joint's parameters, places both beams and the connectors in 3D through the VD matrices, and
 * builds notched outlines for them. It then derives characteristic and design resistances for wind
 * and seismic cases and writes them as report messages and as XML print tables under
 * unione.xStampaExtra. When automatic checking is on, each node load combination is compared with
 * the resistances and the critical ratio is stored on the joint. Last, the 2D side and front views
 * are drawn as blocks in VD1.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Xml;
using System.Linq;
using System.Windows.Forms;
using VDProLib5;
using AxVDProLib5;

namespace ixraVel
{
    public partial class frmMain : Form
    {




    /// <summary>
    /// Returns false as soon as a required input is missing, after writing the reason to report and
    /// showing it in a message box; otherwise it goes through every stage and returns true at the
    /// end of the drawing stage. Calls such as calcolo_Rd_UB_legno_legno and compila_TV are made
    /// along the way, and the joint, its beams, its connectors and its print XML are all changed in
    /// place.
    /// </summary>
    private bool verifica_geometria_unione_LOG_0(ref clUnione unione, ref AxVDPro VD)
    {
       
      // msg holds report lines sent to unione.xml_add_msg, while msgInv holds the texts that stop
      // the method early.
      string msg="";
      string msgInv="";
      bool err = false;
      
      
     
      int I = 0;
      int J = 0;
      
      if (err)
      {
        msgInv = "numero di travi non congruente con il tipo di unione";
        report.Add(msgInv);
        System.Windows.Forms.MessageBox.Show(msgInv);
        return false;
      }
       
      // unione comes in by ref and is dereferenced right after, so a null joint has to stop the
      // method here.
      if (unione == null)
      {
        msgInv = "unione non impostata correttamente.\n impossibile proseguire con la verifica e il disegno";
        report.Add(msgInv);
        System.Windows.Forms.MessageBox.Show(msgInv);
        return false;
      }
      // The code reads travi[0] and travi[1] as the two beams, so fewer than two entries would
      // make those reads fail.
      if (unione.travi.Count < 2)
      {
        msgInv = "unione non impostata correttamente.\n manca la definizione della colonna in legno";
        report.Add(msgInv);
        System.Windows.Forms.MessageBox.Show(msgInv);
        return false;
      }


      // T is the beam that the joint's geometry is measured on; T2 crosses it inside the notch and
      // takes T's wood object, so both members are checked with the same material.
      clTrave T = unione.travi[0];
      clTrave T2 =  unione.travi[1];
      func_verifica_legno_trave(T);
      T2.legno = T.legno ;
      
      clBloccoAncoraggio ba = null;
      
      // Only the first anchorage block is used. An empty list leaves ba null and the method stops,
      // even when the anchorage flag read below is 0.
      if (unione.BlocchiAncoraggio.Count > 0) ba = unione.BlocchiAncoraggio[0];
      if (ba == null)
      {
        msgInv = "blocco ancoraggio non definito.\n ";
        report.Add(msgInv);
        System.Windows.Forms.MessageBox.Show(msgInv);
        return false;
      }



      double W = 0;
      double a = 0;
      double s = 0;
      
      clParametro P = null;
      // The anchorage flag is looked up by name in the joint's own parameter list. The length, by
      // contrast, is read from the first beam's parameters and the rod count from the block's
      // parameters.
      P = func_Find_parametro("ancoraggio_esiste", ref unione.Parametri);
      if (P == null)
      {
        msgInv = "unione non impostata correttamente.\n manca l'indicazione della presenza dell'ancoraggio";
        report.Add(msgInv);
        System.Windows.Forms.MessageBox.Show(msgInv);
        return false;
      }
      int ancoraggio_esiste = 0;
        
       // When the flag text cannot be converted, the error is shown and logged but the method goes
       // on with ancoraggio_esiste still 0, so the joint is then handled as having no anchorage.
       try
       {
            ancoraggio_esiste = clFunctionsGen.func_converti_string_to_int (P.value);
               
       }
       catch (Exception )
       {
           msgInv = "errore in fase di lettura dati ancoraggio";
            report.Add(msgInv);
            System.Windows.Forms.MessageBox.Show(msgInv);
               
       }
          
      
      // L_sporg gives the length of wood between the beam's start and the notch. The notch offset
      // dxxx and most of the geometry below are built from it.
      P = func_Find_parametro("L_sporg", ref T.Parametri);
      if (P == null)
      {
        msgInv = "unione non impostata correttamente.\n manca l'indicazione della sporgenza della nodo";
        report.Add(msgInv);
        System.Windows.Forms.MessageBox.Show(msgInv);
        return false;
      }
      // A negative value counts as a multiple of the beam height. For example, -0.5 with T.h = 200
      // gives dxxx = 100, while a positive 150 is kept as 150 mm.
      double xxx = clFunctionsGen.func_converti_string_to_db (P.value);
      double dxxx = xxx;
            if (xxx<0) dxxx = -xxx * T.h ;
      
      if (T == null) return false;
      func_verifica_legno_trave(T);
      // T gets a fresh matrix that is reset, rotated by PI/2 about Z and then about Y, and finally
      // moved to its pin point. Because matrix operations compose, changing this order would place
      // the beam differently.
      T.MatrX = (vdmatrix)VD.CreateInstance(VdConstObjectType.vdObject3DStudio_Matrix4x4);
      T.MatrX.Init();
      // W = dxxx + T.b / 2 puts the notch centre at the origin. For example, dxxx = 100 and b =
      // 120 give W = 160 and a pin at x = -160.
      W = dxxx + T.b / 2;
      a = 0 ;
      s = (0) * T.h; 
      double[] pT ={ -W, a, s };
      T.Pin = pT;
      T.MatrX.RotateZ(PI / 2);
      T.MatrX.RotateY(PI / 2);          // default per ruotare elemento
     
      T.MatrX.Translate(T.Pin[0], T.Pin[1], T.Pin[2]);


      // T2 gets its own matrix, rotated by -PI/2 about X, and is placed at (0, -W, h/2). This is
      // the same W offset along the other axis and lifted by half the height of T.
      T2.MatrX = (vdmatrix)VD.CreateInstance(VdConstObjectType.vdObject3DStudio_Matrix4x4);
      T2.MatrX.Init();
      a = 0 ;
      s = T.h / 2 ;
      double[] p2 = { 0, -W, s };
      T2.Pin = p2;
    
      T2.MatrX.RotateX( - PI / 2);          // default per ruotare elemento
     
      T2.MatrX.Translate(T2.Pin[0], T2.Pin[1], T2.Pin[2]);
     
      
      // Both beams are flagged to be drawn from their profile, which refers to the VertexList_long
      // outlines built just below.
      T.disegna_da_profilo = 1;
      T2.disegna_da_profilo = 1; 


      
      // T2's length covers both sides of the notch plus the crossed width plus 100, so dxxx = 100
      // and b = 120 give 2*100 + 120 + 100 = 420.
      T2.L = 2 * dxxx + T.b + 100;
      // T2 gets pg, tv and stampa set to 0, unlike T, which keeps its own values.
      T2.pg = 0;
      T2.tv = 0;
      T2.stampa = 0;
      
        // The 13-point outline is closed and runs along the top edge, down a notch of depth h/4
        // that is b wide and starts at dxxx, back up, and on to the beam end. The bottom half then
        // mirrors the top, and the last point repeats the first. With h = 200 the notch floor lies
        // at y = 50 and y = -50.
        double[,] VL = new double[13, 2];
        
        // w widens the notch on both sides of b. It is 0 here, so the notch is exactly b wide.
        double w = 0 ;
        I = 0 ;

        VL[I , 0] = 0;  VL[I, 1] = T.h / 2;
        I++;
        VL[I, 0] = dxxx - w;   VL[I, 1] = T.h / 2;
        I++;
        VL[I, 0] = dxxx - w;   VL[I, 1] = T.h / 4;
        I++;
        VL[I, 0] = T.b + dxxx + w;  VL[I, 1] = T.h / 4;
        I++;
         
        VL[I, 0] = T.b + dxxx + w; VL[I, 1] = T.h / 2;
        I++;
        VL[I, 0] = T.L;  VL[I, 1] = T.h / 2;
        



        I = 6;
        for (; I < 12; I++)
        {
            VL[I, 0] = VL[11-I, 0];
            VL[I, 1] = -VL[11-I, 1];

        }

        VL[I, 0] = 0;   VL[I, 1] = T.h / 2; 
       
        T.VertexList_long = VL;
        


      
      // T2 takes T's section before its outline is built, so the same notch depth and width are
      // used even when T2's own section was set differently.
      T2.b = T.b;
      T2.h = T.h;
      
      // T2's outline follows the same pattern with T2.L as its length. The notch offset and width
      // still come from dxxx and T2.b, which equals T.b.
      I = 0;
      VL = new double[13, 2];
      
      VL[I, 0] = 0; VL[I, 1] = T2.h / 2;
      I++;
      VL[I, 0] = dxxx - w; VL[I, 1] = T2.h / 2;
      I++;
      VL[I, 0] = dxxx - w; VL[I, 1] = T2.h / 4;
      I++;
      VL[I, 0] = T2.b + dxxx + w; VL[I, 1] = T2.h / 4;
      I++;
      VL[I, 0] = T2.b + dxxx + w; VL[I, 1] = T2.h / 2;
      I++;
      VL[I, 0] = T2.L; VL[I, 1] = T2.h / 2;






      I = 6;
      for (; I < 12; I++)
      {
          VL[I, 0] = VL[11 - I, 0];
          VL[I, 1] = -VL[11 - I, 1];

      }

      VL[I, 0] = 0; VL[I, 1] = T2.h / 2;

      T2.VertexList_long = VL;
      

            
      // When the joint has no bolt entry, a new connector is added and compila_TV("") is called.
      // From here on C always refers to bulloni[0], so the freshly built object is replaced by the
      // list entry.
      clConnettore C = new clConnettore();

      if (unione.bulloni.Count == 0) { unione.bulloni.Add(C); compila_TV(""); }
      C = unione.bulloni[0];
      // The bar sits at x = T.Pin[0] + T2.b/2 + dxxx = -(dxxx + b/2) + b/2 + dxxx = 0, which is
      // the notch centre. It starts at -h/2, and C.L = 2h gives it a length of twice the beam
      // height.
      C.Pins = new double[3] { T.Pin[0] + T2.b / 2 + dxxx, 0, -T.h/2 };
      C.L = 2 * T.h;
      // Type 5 connectors also need the glued-bar depth, angle and length, which are all set from
      // half the beam height.
      if (C.tipo == 5) { 
          
          C.barra_incollata_h=T.h / 2 ; C.barra_incollata_alfa=PI / 2; C.barra_incollata_lad=T.h / 2; 
      }
      
      clTirafondo tir = ba.tirafondo;
     
      // ntravi is the number of stacked beams that the anchor rods pass through, and it is read
      // from the anchorage block's parameters.
      P = func_Find_parametro("ntravi", ref ba.Parametri);
      
      if (P == null)
      {

          msgInv = "unione non impostata correttamente.\n manca l'indicazione del numero di travi in presa";
          report.Add(msgInv);
          System.Windows.Forms.MessageBox.Show(msgInv);
          return false;
      }
      
      double ntravi = clFunctionsGen.func_converti_string_to_db (P.value);
      
      // Values below 1 are raised to 1. The warning only informs the user, and the value is then
      // written back as text so that the stored parameter matches what is used.
      if (ntravi < 1) ntravi = 1;
            if (ntravi * T.h > tir.L)
                System.Windows.Forms.MessageBox.Show("numero di travi in presa dell'ancoraggio eccessive.\n Aumentare la lunghezza dell'ancoraggio o diminuire il numero di travi");
        
      P.value= ntravi.ToString();

      // nx is the number of rods along X, and it sets both the anchor point count and the
      // multiplier on anchorage shear resistance below.
      int nx = ba.tirafondi_numero_X;

      // With an anchorage, the washer outer diameter becomes 2d and the rod matrix is lifted by
      // (ntravi - 0.5) * h. For example, ntravi = 2 and h = 200 give s = 300.
      if (ancoraggio_esiste == 1)
      {
          ba.esiste = 1 ;
          tir.rondella.dext = 2*tir.d ;
          tir.MatrX = (vdmatrix)VD.CreateInstance(VdConstObjectType.vdObject3DStudio_Matrix4x4);
          tir.MatrX.Init();
         
          W = 0;
          a = 0;
          s = (ntravi- 1+0.5) * T.h ;

          tir.MatrX.Translate(W, a, s);


          
          // The rod's projecting length is 2.5d, and its net length is what remains after that and
          // after the stacked beams. For example, d = 16, L = 800, ntravi = 2 and h = 200 give
          // Lsvett = 40 and Lnetta = 360.
          tir.Lsvett = 2.5 * tir.d;
          tir.Lnetta = tir.L - tir.Lsvett - ntravi * T.h;

          // A new list holds one plate level, which is the underside of the beam stack at -ntravi
          // * h.
          tir.piastre_s = new System.Collections.Generic.List<double>();
          tir.piastre_s.Add(-ntravi * T.h);


          // The block's own pin is reset to the origin, and its anchor point list is cleared
          // before it is rebuilt, so repeated runs do not pile up points.
          ba.Pins = new double[3] { 0,0,0 };
          ba.tirafondo.Punti_Ancoraggio.Clear();
          ba.tirafondo.Punti_Ancoraggio.Add(new double[3] { 3*T.b/2, a, s });
          
          
          
          // Extra rods are spaced evenly from x = 3b/2 over T.L - dxxx - 3b. For example, L =
          // 2000, dxxx = 100, b = 120 and nx = 3 give dx = 770 and points at 180, 950 and 1720.
          if (nx > 1)
          {
              double dx = (T.L - dxxx - 3 * T.b) / (nx - 1);

              for (I = 1; I < nx; I++)
              {
                  ba.tirafondo.Punti_Ancoraggio.Add(new double[3] { 3 * T.b / 2 + I * dx, a, s });
              }
          }


           

      }
      else
      {
          ba.esiste = 0;
          
      }






      // Au is the shear area of wood before the notch (dxxx * b), and Ac is the bearing area of
      // the notch floor (h/4 * b). For example, dxxx = 100, b = 120 and h = 200 give Au = 12000
      // mm2 and Ac = 6000 mm2.
      double Au = dxxx * T.b;
      double Ac = T.h/4 * T.b;
      double Fax = 0;
      double Fv_rd = 0;

      clTrave T3 = null;

      // C0 and C1 are two separate copies that model one anchor rod as a type 4 connector with the
      // rod's diameter, steel class and washer. Their axial capacity is computed against T's wood,
      // and their length is T.L * ntravi.
      clConnettore C0 = new clConnettore();
      C0.d = ba.tirafondo.d;
      C0.classe = ba.tirafondo.acciaio_classe;
      C0.tipo = 4;
      C0.effetto_tirante = 1;
      C0.calcola_FaxRk(T.legno, 0);
      C0.rondella.esiste = 1;
      C0.rondella = ba.tirafondo.rondella;
      C0.L = T.L * ntravi;
      clConnettore C1 = new clConnettore();
      C1.d = ba.tirafondo.d;
      C1.classe = ba.tirafondo.acciaio_classe;
      C1.tipo = 4;
      C1.effetto_tirante = 1;
      C1.calcola_FaxRk(T.legno, 0);
      C1.rondella.esiste = 1;
      C1.rondella = ba.tirafondo.rondella;
      C1.L = T.L * ntravi;
      
      // Lv is a throwaway load of combination type 0 using the last entry of the duration list. It
      // exists only to yield the kmod and gammaM used for the wind figures.
      clCarico Lv = new clCarico();
      Lv.combinazione_tipo = 0;
      Lv.classe_servizio = unione.classe_servizio ;
      Lv.durata = Lv.Arr_durate_carico.Length - 1;

      // A uniform plate 200 mm thick is assumed for the steel-to-wood calculation with C1.
      clPiastra Pst = new clPiastra();
      Pst.s = 200; // spessore piastra unif. distr alla base in [mm]


      XmlNode xRes = null;
      // Three shear calculations run here: wood-wood with C0 over the full height, steel-wood with
      // C1, and wood-wood with the inner bar C over half the height. The figures read next
      // (C0.FvRk, C1.FvRk, C0.Vrdb, C.FvRk and C0.FaxkRk) are taken from these objects after the
      // calls. Only the first call's XML result is kept, for the Johansen summary.
      xRes = calcolo_Rd_UB_legno_legno(ref T, ref T2, ref T3, T.h, T.h, 0, ref C0,ref unione);
      calcolo_Rd_UB_acciaio_legno(ref T, T.h, T.h, ref Pst, 1, ref C1,ref unione,1);
      calcolo_Rd_UB_legno_legno(ref T, ref T2, ref T3, T.h / 2, T.h / 2, 0, ref C,ref unione);

      // X, the smaller of the two rod shear values, is used as the characteristic shear of one
      // wood-wood rod joint in both the wind and the seismic cases.
      double X = Math.Min(C0.FvRk, C1.FvRk);
      double Fv_dx = (C0.Vrdb);

      double fmod = Lv.Kmod(unione.Norma);
      double gmod = Lv.gammaMu(unione.Norma, T.legno.classe, T.legno.colonna_DM2018, unione.gM_sism_2018,1);
      // kmod_gmod scales characteristic strengths to design values for the wind case. For example,
      // kmod 0.9 and gammaM 1.5 give 0.6.
      double kmod_gmod = fmod / gmod;
      double fc000 = T.legno.fc90k * kmod_gmod;
      double fvd_vento = T.legno.fvk * kmod_gmod;
      // The rolling shear figure is taken as twice ft90k. It is printed but not used in any
      // capacity below.
      double FT90 = T.legno.ft90k * 2;

      double Fax_d = C.FvRk  ;

      // The design tension of one rod is the lower of the scaled withdrawal capacity and the rod's
      // own design tension Frtd.
      Fax = Math.Min(C0.FaxkRk * kmod_gmod, tir.Frtd);

      string sStore = "Caratteristiche_resistenza_maschiatura";
      string err_desc = "Caratteristiche di resistenza maschiatura \n";
      string err_extra = "";
      // Report messages are filed under "verifica", or under "controlli" when an anchorage exists.
      string FASE="verifica";
        if(ancoraggio_esiste==1)
            FASE="controlli";


      msg = "CARATTERISTICHE DI RESISTENZA";
      unione.xml_add_msg(msg, sStore, err_desc, FASE);

      msg = "MASCHIATURA : ";
      unione.xml_add_msg(msg, sStore, err_desc, FASE);


      msg = "fc,90,k  :  " + Math.Round(T.legno.fc90k,2).ToString() + " N/mm2 ; tensione resist. caratter. a compressione ortogonale alle fibre";
      unione.xml_add_msg(msg, sStore, err_desc, FASE);
      msg = "fvk   :  " + Math.Round(T.legno.fvk,2).ToString() + " N/mm2  : tensione resist. caratter. a taglio ";
      unione.xml_add_msg(msg, sStore, err_desc, FASE);
      msg = "fv,roll   :  " + Math.Round(FT90,2).ToString() + " N/mm2  : tensione resist. caratter. a taglio per \"rolling shear\"";
      unione.xml_add_msg(msg, sStore, err_desc, FASE);

      msg = "Area resist. taglio " + Au.ToString() + " mm2";
      unione.xml_add_msg(msg, sStore, err_desc, FASE);
      msg = "Area resist. compress ort. " + Ac.ToString() + " mm2";
      unione.xml_add_msg(msg, sStore, err_desc, FASE);

      msg = "Resistenza barre interne " + Math.Round(Fax_d / 1000.0,1).ToString() + " kN";
          unione.xml_add_msg(msg, sStore, err_desc, FASE);


        if(ancoraggio_esiste==1){

      
      msg = "Fvrk,J,1   :  " + Math.Round(X / 1000.0,1).ToString() + " kN  : resistenza caratteristica per singola unione legno-legno con tirafondo";
      unione.xml_add_msg(msg, sStore, err_desc, FASE);


      msg = "Fvrd,s   :  " + Math.Round(Fv_dx / 1000.0,1).ToString() + " kN  : resistenza di progetto a taglio del singolo tirafondo";
      unione.xml_add_msg(msg, sStore, err_desc, FASE);

      }
        msg = "\n CARATTERISTICHE DI PROGETTO per VENTO / MASCHIATURA";
        unione.xml_add_msg(msg, sStore, err_desc, FASE);
        

      msg = "fcd compr. vento  :  " + Math.Round(fc000,2).ToString() + " N/mm2 ; tensione resist. di prog. a compressione ortogonale per carico da vento";
      unione.xml_add_msg(msg, sStore, err_desc, FASE);
      msg = "fvd vento  :  " + Math.Round(fvd_vento,2).ToString() + " N/mm2  : tensione resist. di prog. a taglio per carico da vento";
      unione.xml_add_msg(msg, sStore, err_desc, FASE);

      msg = "Fcd compr. vento  :  " + Math.Round(fc000 * Ac / 1000,2).ToString() + " kN : resistenza a compressione ortogonale per carico da vento";
      unione.xml_add_msg(msg, sStore, err_desc, FASE);
      msg = "Fvd vento  :  " + Math.Round(fvd_vento * Au / 1000,2).ToString() + " kN  : resistenza a taglio per carico da vento";
      unione.xml_add_msg(msg, sStore, err_desc, FASE);

      Fv_rd = 0;
      if (ancoraggio_esiste == 1)
      {

            msg = "\n CARATTERISTICHE DI PROGETTO per VENTO / ANCORAGGIO";
            unione.xml_add_msg(msg, sStore, err_desc, FASE);

            // The anchorage shear total is nx times the lower of the scaled joint shear and the
            // rod's design shear. For example, nx = 3, X = 20000 N, ratio 0.6 and Fv_dx = 15000
            // give 3 * 12000 = 36000 N, printed as 36.0 kN.
            Fv_rd = nx * Math.Min(X * kmod_gmod, Fv_dx);
            
        
       msg = "Fvrd,J,tot   :  " + Math.Round(Fv_rd / 1000.0,1).ToString() + " kN  : resistenza di progetto a taglio dell'ancoraggio (" +  ba.tirafondi_numero_X.ToString() + " tirafondi)";
      unione.xml_add_msg(msg, sStore, err_desc, FASE);
      msg = "Nrd,1 vento  :  " + Math.Round(Fax / 1000,2).ToString() + " kN  : resistenza di prog. a trazione del singolo tirafondo";
      unione.xml_add_msg(msg, sStore, err_desc, FASE);
      }

 
     

      // Ls uses combination type 2, which the check loop below also treats as seismic, again with
      // the last duration. It supplies the seismic kmod and gammaM.
      clCarico Ls = new clCarico();
      Ls.combinazione_tipo =2;
      Ls.classe_servizio = unione.classe_servizio;
      Ls.durata = Ls.Arr_durate_carico.Length - 1;

      double fmod2 = Ls.Kmod(unione.Norma);
      double gmod2 = Ls.gammaMu(unione.Norma, T.legno.classe, T.legno.colonna_DM2018, unione.gM_sism_2018,1);
      double fg2 = fmod2 / gmod2;

      double fc00 = T.legno.fc90k * fg2;
      double fv2 = T.legno.fvk * fg2;

      // Rd_Max is the characteristic notch capacity in N, the lower of notch-floor bearing and
      // shear before the notch. Each combination scales it by its own factor in the check loop.
      double Rd_Max = Math.Min(T.legno.fc90k * Ac, T.legno.fvk * Au);

      double Fax_sism = Math.Min( C0.FaxkRk * fg2, tir.Frtd);



      msg = "\n CARATTERISTICHE DI PROGETTO per SISMA";
      unione.xml_add_msg(msg, sStore, err_desc, FASE);


      msg = "fcd compr. sisma  :  " + Math.Round(fc00,2).ToString() + " N/mm2 ; tensione resist. di prog. a compressione ortogonale per carico da sisma";
      unione.xml_add_msg(msg, sStore, err_desc, FASE);
      msg = "fvd sisma  :  " + Math.Round(fv2,2).ToString() + " N/mm2  : tensione resist. di prog. a taglio per carico da sisma";
      unione.xml_add_msg(msg, sStore, err_desc, FASE);

      msg = "Fcd compr. sisma  :  " + Math.Round(fc00 * Ac / 1000,1).ToString() + " [kN] : resist. di prog. a compressione ortogonale per carico da sisma";
      unione.xml_add_msg(msg, sStore, err_desc, FASE);
      msg = "Fvd sisma  :  " + Math.Round(fv2 * Au / 1000,2).ToString() + " [kN] : resist. di prog. a taglio per carico da sisma";
      unione.xml_add_msg(msg, sStore, err_desc, FASE);

      msg = "kmod sisma  :  " + fmod2.ToString() + " fattore kmod per azioni sismiche";
      unione.xml_add_msg(msg, sStore, err_desc, FASE);

      msg = "gamma, m  :  " + gmod2.ToString() + " coeff. parziale materiale per azioni sismiche";
      unione.xml_add_msg(msg, sStore, err_desc, FASE);

      double Fv_sd = 0;
      if (ancoraggio_esiste == 1)
      {

            msg = "\n CARATTERISTICHE DI PROGETTO per SISMA / ANCORAGGIO";
            unione.xml_add_msg(msg, sStore, err_desc, FASE);

            Fv_sd = nx * Math.Min(X * fg2 , Fv_dx);
      
       msg = "Fvrd,J,tot   :  " + Math.Round(Fv_sd / 1000,1).ToString() + " kN  : resistenza di progetto a taglio dell'ancoraggio (" + ba.tirafondi_numero_X.ToString() + " tirafondi)";
      unione.xml_add_msg(msg, sStore, err_desc, FASE);
      msg = "Nrd,1 sisma  :  " + Math.Round(Fax_sism / 1000,2).ToString() + " kN  : resistenza di prog. a trazione del singolo tirafondo";
      unione.xml_add_msg(msg, sStore, err_desc, FASE);

      }

     

      ((XmlElement)unione.xStampa).SetAttribute("imgDG", "3D|VISW|SHADEON");
      

      
      // Each print table is a string grid whose first row carries the title. It is handed to
      // stampa_xml_crea_tabella, and column widths go in as a pipe-separated list.
      int nr = 9;
      string tit = "";
      int nc = 0;
      string border = StampaSetting_Gen.tabella_borders;
      string align = "l";
      string csW = "";
      string[,] st;

      // The table is looked up by its nome attribute under xStampaExtra. When it is missing, a
      // heading marked to go after the wood beam data table is added and an empty tabella element
      // is appended. A table from an earlier run is refilled in place.
      XmlNode xTab = unione.xStampaExtra.SelectSingleNode("tabella[@nome='tabella_caratteristiche_maschiatura']");
      XmlNode xX;
      if (xTab == null)


      {
          tit = "CARATTERISTICHE MASCHIATURA";
          xX = stampa_xml_addText(tit, ref unione.xStampaExtra, "", "H1", 0, "", "l");
          ((XmlElement)xX).SetAttribute("insertafter", "tabella_dati_travi_legno");
          xTab = unione.XmlDoc.CreateElement("tabella");
          unione.xStampaExtra.AppendChild(xTab);

      }

      ((XmlElement)xTab).SetAttribute("align", align);
      ((XmlElement)xTab).SetAttribute("border", border);


      nc = 4;
      csW = "60|60|60|300";
      ((XmlElement)xTab).SetAttribute("colsw", csW);
      // The grid has 9 rows: the title, then seven resistance figures, then the rod count. Columns
      // hold the symbol, value, unit and description.
      st = new string[nr, nc];

     I = 0;
     st[I, 0] = "CARATTERISTICHE DI RESISTENZA"; I++;
     st[I, 0] = "fc,90,k"; I++;
     st[I, 0] = "fvk"; I++;
     st[I, 0] = "fvk,roll"; I++;

     st[I, 0] = "Av"; I++;
     st[I, 0] = "Ac"; I++;
     st[I, 0] = "Fvrk,j,1"; I++;
     st[I, 0] = "Fvrd,s,1"; I++;
     
      st[I, 0] = "num tiraf.";

     J = 1;
     I = 1;
     st[I, J] = T.legno.fc90k.ToString(); I++;
     st[I, J] = T.legno.fvk.ToString(); I++;
     st[I, J] = FT90.ToString(); I++;

     st[I, J] = Au.ToString(); I++;
     st[I, J] = Ac.ToString(); I++;
    
     st[I, J] = Math.Round(X / 1000, 2).ToString(); I++;
     st[I, J] = Math.Round(Fv_dx / 1000, 2).ToString(); I++;
     st[I, J] = nx.ToString();
      


      J = 2;
      I = 1;
      st[I, J] = "[N/mm2]"; I++;
      st[I, J] = "[N/mm2]"; I++;
      st[I, J] = "[N/mm2]"; I++;

      st[I, J] = "[mm2]"; I++;
      st[I, J] = "[mm2]"; I++;
      st[I, J] = "[kN]"; I++;
      st[I, J] = "[kN]"; I++;

      st[I, J] = "";
      
      
     
      J = 3;
      I = 1;
      st[I, J] = "tensione resist. caratter. a compressione ortogonale alle fibre"; I++;
    st[I, J] = "tensione resist. caratter. a taglio"; I++;
    st[I, J] = "tensione resist. caratter. a taglio per 'rolling shear'"; I++;
    
        st[I, J] = "Area resist. taglio"; I++;
    st[I, J] = "Area resist. compress ort."; I++;


    st[I, J] = "resistenza caratteristica per singola unione legno-legno con tirafondo"; I++;
    st[I, J] = "resistenza di progetto a taglio del singolo tirafondo"; I++;
 st[I, J] = "numero di tirafondi"; I++;
     nr = I;

      // After the table is created, the title cell of row 0 is merged across all nc columns and
      // set bold, and every later row gets its last, descriptive cell left aligned.
      stampa_xml_crea_tabella(ref unione.XmlDoc, ref xTab, st.GetLength(0), nc, "tabella_caratteristiche_maschiatura", csW, "c", border, "caratteristiche maschiatura", "", st);
      XmlNode xRow = xTab.ChildNodes[0].ChildNodes[0];
      ((XmlElement)xRow).SetAttribute("merge", nc.ToString() + "|1");
      ((XmlElement)xRow).SetAttribute("style", "bold");
      for (I = 1; I < nr; I++)
      {
          ((XmlElement)xTab.ChildNodes[I].ChildNodes[nc - 1]).SetAttribute("align", "left");
      }


      
      // The rod's fu and fy and its resistances are computed before the rod table reads fyk, fuk,
      // fdN and FtRd_ader from it.
      if (ancoraggio_esiste == 1)
      {


          ba.tirafondo.calcola_fu_fy();
          ba.tirafondo.calcola_resistenza_tirafondo();


          nr = 9;
          tit = "";
          nc = 0;
          border = StampaSetting_Gen.tabella_borders;
          align = "l";
          csW = "";


          xTab = unione.xStampaExtra.SelectSingleNode("tabella[@nome='tabella_dati_ancoraggi']");


          if (xTab == null)
          {
              tit = "Dati ancoraggi";
              xX = stampa_xml_addText(tit, ref unione.xStampaExtra, "", "H1", 0, "", "l");
              ((XmlElement)xX).SetAttribute("insertafter", "tabella_dati_travi_legno");
              xTab = unione.XmlDoc.CreateElement("tabella");
              unione.xStampaExtra.AppendChild(xTab);

          }

          ((XmlElement)xTab).SetAttribute("align", align);
          ((XmlElement)xTab).SetAttribute("border", border);
          
            
          nc = 4;
          csW = "60|120|50|270";
          ((XmlElement)xTab).SetAttribute("colsw", csW);
          st = new string[nr, nc];



          I = 0;
          st[I, 0] = "DATI TIRAFONDI/ANCORAGGI"; I++;
          st[I, 0] = "tipo e num"; I++;
          st[I, 0] = "d / L"; I++;
          st[I, 0] = "Fe"; I++;
          st[I, 0] = "cls"; I++;

          st[I, 0] = "Leq,anc"; I++;
          
          st[I, 0] = "Ftrd"; I++;
          st[I, 0] = "Ftrd,ader"; I++;
         
          st[I, 0] = "Faxrk"; I++;
          J = 1;
          I = 1;
          // The steel class, concrete class and anchorage type are shown through the rod's own
          // lookup arrays, indexed by the stored class and type numbers.
          st[I, J] = "n. " + nx.ToString() + " " + tir.ancoraggio_tipi[tir.ancoraggio_tipo]; I++;
          st[I, J] = tir.d.ToString() + " / " + tir.L.ToString(); I++;

          st[I, J] = tir.acciaio_classi[tir.acciaio_classe] + "/" + Math.Round(tir.fyk, 0).ToString() + " / " + Math.Round(tir.fuk, 0).ToString(); I++;
          st[I, J] = tir.cls_classi[tir.cls_classe] + " / " + Math.Round(tir.fck, 0).ToString(); I++;

          st[I, J] = tir.Leq_ancoraggio.ToString(); I++;
          st[I, J] = Math.Round(tir.fdN / 1000, 1).ToString(); I++;
          st[I, J] = Math.Round(tir.FtRd_ader / 1000, 1).ToString(); I++;

          W = Math.PI * (Math.Pow(tir.rondella.dext / 2, 2) - Math.Pow(tir.rondella.dint / 2, 2));
          W = 3 * W * T.legno.fc90k;
          st[I, J] = Math.Round(C0.FaxkRk / 1000, 1).ToString();


          J = 2;
          I = 1;
          st[I, J] = ""; I++;
          st[I, J] = "[mm]"; I++;
          st[I, J] = "[N/mm2]"; I++;
          st[I, J] = "[N/mm2]"; I++;
          st[I, J] = "[mm]"; I++;
          
          st[I, J] = "[kN]"; I++;
          st[I, J] = "[kN]"; I++;
          st[I, J] = "[kN]"; I++;
          

          
          J = 3;
          I = 1;
          
          st[I, J] = " : numero e tipo di ancoraggi"; I++;
          st[I, J] = " : diametro / Lunghezza tirafondo"; I++;
          st[I, J] = " : acciaio classe / fyk / fuk"; I++;
          st[I, J] = " : calcestruzzo classe / fck"; I++;
          
          st[I, J] = " : lunghezza equivalente di ancoraggio"; I++;

          st[I, J] = " : resistenza di progetto a trazione per rottura tirafondo"; I++;
          st[I, J] = " : resistenza di progetto a trazione per sfilamento"; I++;
          
          st[I, J] = " : resistenza caratteristica a trazione per estrazione"; I++;

         nr = I;

          stampa_xml_crea_tabella(ref unione.XmlDoc, ref xTab, st.GetLength(0), nc, "tabella_caratteristiche_tirafondi", csW, "c", border, "caratteristiche tirafondi/ancoraggi", "", st);
          xRow = xTab.ChildNodes[0].ChildNodes[0];
          ((XmlElement)xRow).SetAttribute("merge", nc.ToString() + "|1");
          ((XmlElement)xRow).SetAttribute("style", "bold");
          for (I = 1; I < nr; I++)
          {
              ((XmlElement)xTab.ChildNodes[I].ChildNodes[nc - 1]).SetAttribute("align", "left");
          }
      }
         

      // The design table is refilled in place when present. When new, it is appended without any
      // heading of its own.
      xTab = unione.xStampaExtra.SelectSingleNode("tabella[@nome='tabella_caratteristiche_progetto_maschiatura']");
      if (xTab == null)
      {

          xTab = unione.XmlDoc.CreateElement("tabella");
          unione.xStampaExtra.AppendChild(xTab);
      }
      nr = 12;
      border = StampaSetting_Gen.tabella_borders;
      align = "l";
      csW = "";

      ((XmlElement)xTab).SetAttribute("align", align);
      ((XmlElement)xTab).SetAttribute("border", border);


      nc = 5;
      csW = "50|50|70|70|270";
      ((XmlElement)xTab).SetAttribute("colsw", csW);


      // The three anchorage rows are added only when an anchorage exists, so later row indices and
      // the bold merge on row 12 depend on the same flag.
      if (ancoraggio_esiste == 1)
          nr = nr + 3;
      st = new string[nr, nc];

      I = 0;

      // The description column is filled first, and row 0 of this column holds the table title
      // that the merge below spreads across the row.
      J = 4;

      st[I, J] = "CARATTERISTICHE DI PROGETTO PER VENTO E SISMA"; I++;
      st[I, J] = ""; I++;
      st[I, J] = "fattore di modifica"; I++;
      st[I, J] = "coeff. parz. sic. legno"; I++;
      st[I, J] = "tipo combinazione"; I++;
      st[I, J] = "durata carico minimo"; I++;
      st[I, J] = ""; I++;

      st[I, J] = "resist. di prog. a compress.ort."; I++;
      st[I, J] = "resist. di prog. a taglio"; I++;
      st[I, J] = "resistenza di progetto a taglio maschiatura"; I++;
      st[I, J] = "resistenza di progetto barra interna"; I++;
      st[I, J] = "resistenza di progetto totale unione"; I++;
      if (ancoraggio_esiste == 1)
      {
          st[I, J] = ""; I++;
          st[I, J] = "resistenza di progetto a taglio complessiva dell'ancoraggio"; I++;
          st[I, J] = "resistenza di progetto a trazione per singolo tirante"; I++;
      }



      J = 0; I = 1;
      st[I, J] = ""; I++;
      st[I, J] = "kmod"; I++;
      st[I, J] = "gamma,m"; I++;
      st[I, J] = "comb."; I++;
      st[I, J] = "durata"; I++;
      st[I, J] = ""; I++;

      st[I, J] = "fcd compr."; I++;
      st[I, J] = "fvd"; I++;
      st[I, J] = "Vrd,m"; I++;
      
      st[I, J] = "Vrd,b"; I++;
      st[I, J] = "Vrd,j"; I++;
      if (ancoraggio_esiste == 1)
      {
          st[I, J] = ""; I++;
          st[I, J] = "Vrd,anc"; I++;
          st[I, J] = "Nrd,anc"; I++;
      }


      J = 1; I = 1;
      st[I, J] = ""; I++;
      st[I, J] = ""; I++;
      st[I, J] = ""; I++;
      st[I, J] = ""; I++;
      st[I, J] = ""; I++;
      st[I, J] = ""; I++;

      st[I, J] = "[N/mm2]"; I++;
      st[I, J] = "[N/mm2]"; I++;
      st[I, J] = "[kN]"; I++;
      st[I, J] = "[kN]"; I++;
      st[I, J] = "[kN]"; I++;
      if (ancoraggio_esiste == 1)
      {
          st[I, J] = ""; I++;
          st[I, J] = "[kN]"; I++;
      }


      // Column 2 holds the wind values and column 3 the seismic ones. Rows 6 and 12 carry the
      // section labels that are later merged across both columns.
      J = 2; I = 1;
      st[I, J] = "VENTO"; I++;
      st[I, J] = fmod.ToString(); I++;
      st[I, J] = gmod.ToString(); I++;
      st[I, J] = Lv.combinazione_tipi[Lv.combinazione_tipo]; I++;
      st[I, J] = Lv.Arr_durate_carico[Lv.durata]; I++;
      st[I, J] = "MASCHIATURA"; I++;
      st[I, J] = Math.Round(fc000, 2).ToString(); I++;
      st[I, J] = Math.Round(fvd_vento, 2).ToString(); I++;
      
      // The wind notch capacity is in kN. For example, fc000 = 1.5, Ac = 6000, fvd = 1.8 and Au =
      // 12000 give min(9000, 21600) / 1000 = 9 kN.
      W = (Math.Min(fc000 * Ac, fvd_vento * Au) / 1000.0);
      st[I, J] = Math.Round(W, 2).ToString(); I++;
      // The inner bar adds its scaled shear only when C.esiste is 1, because a 0 makes the term
      // vanish. The joint total is then the notch capacity plus the bar share.
      double Fax_s = C.esiste * Fax_d * kmod_gmod / 1000;
      st[I, J] = Math.Round(Fax_s, 2).ToString(); I++;
      st[I, J] = Math.Round(W + Fax_s, 2).ToString(); I++;
             
      if (ancoraggio_esiste == 1){
         st[I, J] = "ANCORAGGIO"; I++;
         st[I, J] = Math.Round(Fv_rd/1000,2).ToString(); I++;
         
         st[I, J] = Math.Round(Fax/1000,2).ToString(); I++;
      }

      J = 3; I = 1;
      

     st[I, J] = "SISMA"; I++;
     st[I, J] = fmod2.ToString(); I++;
     st[I, J] = gmod2.ToString(); I++;
     st[I, J] = Ls.combinazione_tipi[Ls.combinazione_tipo]; I++;
     st[I, J] = Ls.Arr_durate_carico[Ls.durata]; I++;
     st[I, J] = ""; I++;
     
     st[I, J] = Math.Round(fc00, 2).ToString(); I++;
     st[I, J] = Math.Round(fv2, 2).ToString(); I++;
      
     W = Math.Min(fc00 * Ac, fv2 * Au) / 1000.0;
      
      
      
    st[I, J] = Math.Round(W, 2).ToString(); I++;
    Fax_s = C.esiste * Fax_d * fg2 / 1000;
    st[I, J] = Math.Round(Fax_s, 2).ToString(); I++;
    st[I, J] = Math.Round(W + Fax_s, 2).ToString(); I++;
      
    if (ancoraggio_esiste == 1)
    {
        st[I, J] = ""; I++;
        st[I, J] = Math.Round(Fv_sd / 1000, 2).ToString(); I++;
       st[I,J]=Math.Round(Fax_sism/1000,2).ToString(); I++; 
    }   


      nr = I;
      stampa_xml_crea_tabella(ref unione.XmlDoc, ref xTab, nr, nc, "tabella_caratteristiche_progetto",
  csW, "c", border, "caratteristiche progetto unione", "", st);
      xRow = xTab.ChildNodes[0].ChildNodes[0];
      ((XmlElement)xRow).SetAttribute("merge", nc.ToString() + "|1");
      ((XmlElement)xRow).SetAttribute("style", "bold");
      // Row 6 ("MASCHIATURA") and, with an anchorage, row 12 ("ANCORAGGIO") have their value cells
      // merged over the wind and seismic columns as bold section labels.
      xRow = (xTab.ChildNodes[6] as XmlElement).ChildNodes[2];
      ((XmlElement)xRow).SetAttribute("merge", "2|1");
      ((XmlElement)xRow).SetAttribute("font", "bold");
      if (ancoraggio_esiste == 1)
      {
          xRow = (xTab.ChildNodes[12] as XmlElement).ChildNodes[2];
          ((XmlElement)xRow).SetAttribute("merge", "2|1");
          ((XmlElement)xRow).SetAttribute("font", "bold");
      }

      for (I = 1; I < nr; I++)
      {
          ((XmlElement)xTab.ChildNodes[I].ChildNodes[nc - 1]).SetAttribute("align", "left");
      }


      // The "|SistRif|" token is appended once per beam, since a beam already holding it is
      // skipped.
      foreach (clTrave t in unione.travi)
      {
          if (t != null && !t.pg1_show.Contains("|SistRif|")) t.pg1_show += "|SistRif|";
      }


      // With load type 1, the node loads are rebuilt from the beam's loads in its own axes. a1
      // comes from T.Rxy scaled by PI / 180, and a nonzero Rz only triggers a warning.
      if (unione.carichi_tipo == 1)
      {
        
        unione.carichiNodo.Clear();
        clCarico L_temp = new clCarico();
        
        // The mask keeps only the first two node components (Fx and Fy) and zeroes Fz, Mx, My and
        // Mz in every rebuilt load.
        int[] mat = new int[] {1,1,0,0,0,0};
        double a1 = T.Rxy  *PI / 180;
        double a2 = T.Rz  *PI / 180;
        if (a2 != 0) System.Windows.Forms.MessageBox.Show("Attenzione! verificare rotazione asta.\n Per questa tipologia di unione la trave in legno deve avere rotazione 0°");

        foreach (clCarico L in T.carichi)
        {
            L_temp = new clCarico();
            L_temp.copia_da_carico(L);
            mat = new int[] { 1, 1, 0, 0, 0, 0 };
            
            // When Carichi_opt_verifica_rif is 1, the six filter codes act on the beam's own
            // components before the axes are swapped. The filter writes into L itself, so the
            // entries of T.carichi change too. Code 1 drops negative values, 2 drops positive
            // ones, 3 drops the component and any other value keeps it.
            if (T.Carichi_opt_verifica_rif == 1)
            {
                I = 0;

                if (T.Carichi_opt_verifica_carichi[I] == 1 && L.Fx < 0) L.Fx = 0;
                if (T.Carichi_opt_verifica_carichi[I] == 2 && L.Fx > 0) L.Fx = 0;
                if (T.Carichi_opt_verifica_carichi[I] == 3) L.Fx = 0;
                I++;

                if (T.Carichi_opt_verifica_carichi[I] == 1 && L.Fy < 0) L.Fy = 0;
                if (T.Carichi_opt_verifica_carichi[I] == 2 && L.Fy > 0) L.Fy = 0;
                if (T.Carichi_opt_verifica_carichi[I] == 3) L.Fy = 0;
                I++;

                if (T.Carichi_opt_verifica_carichi[I] == 1 && L.Fz < 0) L.Fz = 0;
                if (T.Carichi_opt_verifica_carichi[I] == 2 && L.Fz > 0) L.Fz = 0;
                if (T.Carichi_opt_verifica_carichi[I] == 3) L.Fz = 0;
                I++;

                if (T.Carichi_opt_verifica_carichi[I] == 1 && L.Mx < 0) L.Mx = 0;
                if (T.Carichi_opt_verifica_carichi[I] == 2 && L.Mx > 0) L.Mx = 0;
                if (T.Carichi_opt_verifica_carichi[I] == 3) L.Mx = 0;
                I++;

                if (T.Carichi_opt_verifica_carichi[I] == 1 && L.My < 0) L.My = 0;
                if (T.Carichi_opt_verifica_carichi[I] == 2 && L.My > 0) L.My = 0;
                if (T.Carichi_opt_verifica_carichi[I] == 3) L.My = 0;
                I++;

                if (T.Carichi_opt_verifica_carichi[I] == 1 && L.Mz < 0) L.Mz = 0;
                if (T.Carichi_opt_verifica_carichi[I] == 2 && L.Mz > 0) L.Mz = 0;
                if (T.Carichi_opt_verifica_carichi[I] == 3) L.Mz = 0;


                I = 0;
                // The node Fx mixes the beam's Fz and Fy by a1, and the node Fy takes the beam's
                // Fx. With Rxy = 0, node Fx equals beam Fz and node Fy equals beam Fx.
                L_temp.Fx = (L.Fz * Math.Cos(a1) - L.Fy * Math.Sin(a1)) * mat[I++];
                L_temp.Fy = (L.Fx) * mat[I++];
                L_temp.Fz = (L.Fy * Math.Cos(a1) - L.Fz * Math.Sin(a1)) * mat[I++];
                L_temp.Mx = (L.Mz * Math.Cos(a1) - L.My * Math.Sin(a1)) * mat[I++];
                L_temp.My = (L.Mx) * mat[I++];
                L_temp.Mz = (L.My * Math.Cos(a1) + L.Mz * Math.Sin(a1)) * mat[I++];



            }
            else
            {
                I = 0;
                // In this branch the node Fx uses -Fz, and the same six filter codes are applied
                // afterward to the transformed node values, which leaves the beam's loads
                // unchanged.
                L_temp.Fx = (-L.Fz * Math.Cos(a1) - L.Fy * Math.Sin(a1)) * mat[I++];
                L_temp.Fy = (L.Fx) * mat[I++];
                L_temp.Fz = (L.Fy * Math.Cos(a1) + L.Fz * Math.Sin(a1)) * mat[I++];
                L_temp.Mx = (L.Mz * Math.Cos(a1) - L.My * Math.Sin(a1)) * mat[I++];
                L_temp.My = (L.Mx) * mat[I++];
                L_temp.Mz = (L.My * Math.Cos(a1) + L.Mz * Math.Sin(a1)) * mat[I++];

                I = 0;
              

                if (T.Carichi_opt_verifica_carichi[I] == 1 && L_temp.Fx < 0) L_temp.Fx = 0;
                if (T.Carichi_opt_verifica_carichi[I] == 2 && L_temp.Fx > 0) L_temp.Fx = 0;
                if (T.Carichi_opt_verifica_carichi[I] == 3) L_temp.Fx = 0;
                I++;

                if (T.Carichi_opt_verifica_carichi[I] == 1 && L_temp.Fy < 0) L_temp.Fy = 0;
                if (T.Carichi_opt_verifica_carichi[I] == 2 && L_temp.Fy > 0) L_temp.Fy = 0;
                if (T.Carichi_opt_verifica_carichi[I] == 3) L_temp.Fy = 0;
                I++;

                if (T.Carichi_opt_verifica_carichi[I] == 1 && L_temp.Fz < 0) L_temp.Fz = 0;
                if (T.Carichi_opt_verifica_carichi[I] == 2 && L_temp.Fz > 0) L_temp.Fz = 0;
                if (T.Carichi_opt_verifica_carichi[I] == 3) L_temp.Fz = 0;
                I++;

                if (T.Carichi_opt_verifica_carichi[I] == 1 && L_temp.Mx < 0) L_temp.Mx = 0;
                if (T.Carichi_opt_verifica_carichi[I] == 2 && L_temp.Mx > 0) L_temp.Mx = 0;
                if (T.Carichi_opt_verifica_carichi[I] == 3) L_temp.Mx = 0;
                I++;

                if (T.Carichi_opt_verifica_carichi[I] == 1 && L_temp.My < 0) L_temp.My = 0;
                if (T.Carichi_opt_verifica_carichi[I] == 2 && L_temp.My > 0) L_temp.My = 0;
                if (T.Carichi_opt_verifica_carichi[I] == 3) L_temp.My = 0;
                I++;

                if (T.Carichi_opt_verifica_carichi[I] == 1 && L_temp.Mz < 0) L_temp.Mz = 0;
                if (T.Carichi_opt_verifica_carichi[I] == 2 && L_temp.Mz > 0) L_temp.Mz = 0;
                if (T.Carichi_opt_verifica_carichi[I] == 3) L_temp.Mz = 0;


            }

            // Only active loads are added. numero is then the list count, so the first load added
            // gets 1.
            if (L.attiva == 1) unione.carichiNodo.Add(L_temp);
            L_temp.numero = unione.carichiNodo.Count;
        }
      }
      
     


      clConnettore Cn = new clConnettore();
      Cn.esiste = ancoraggio_esiste;
      // The inner bar's spacing inputs are set from the geometry, with large a1 and a2, a3 = dxxx
      // + b/2 and a4 = b/2. The minimum distances are then computed from the wood density rok.
      C.dist_a1 = 1000;
      C.dist_a2 = 1000;
      C.dist_a3 = dxxx + T2.b / 2; ;
      C.dist_a4 = T2.b / 2;
      C.calcola_dist_min(0, T.legno.rok, 0);
      List<string[]> xDistanze = null;

      sStore = "Verifica_distanze_connettore";
      err_desc = "verifica distanze " + C.tipi[C.tipo] + " \n";
      err_extra = "VERIFICA";
      FASE = "verifica";
      
      // dist_calcola_status receives the joint and beam T to produce the distance status for the
      // connector.
      xDistanze = C.dist_calcola_status(ref unione, ref T);
                 

      msg = "status verifica : " + err_extra;
      unione.xml_add_msg(msg, sStore, err_desc, FASE);

      double rho_m = 0;

      int I1 = 3;
      // The results table and its legend are set up only when there are node loads and automatic
      // checking is on.
      if (unione.carichiNodo.Count > 0 && VerificaAutomatica)
      {
        
          xTab = unione.xStampaExtra.SelectSingleNode("tabella[@nome='tabella_verifiche_connessioni']");
          if (xTab == null)
          {
              tit = "VERIFICA RESISTENZA UNIONE";
              xX = stampa_xml_addText(tit, ref unione.xStampaExtra, "", "H1", 0, "", "l");
              ((XmlElement)xX).SetAttribute("insertafter", "");


              // The legend has 10 rows, or 11 with an anchorage, each pairing a column symbol of
              // the results table with its meaning.
              st = new string[10, 2];
              if (ancoraggio_esiste == 1)
                  st = new string[11, 2];
              I = 0;
              I = 0; J = 0;
              st[I, J] = "cmb"; I++;
              st[I, J] = "tipo"; I++;
              st[I, J] = "dur. min"; I++;
              st[I, J] = "kmod"; I++;
              st[I, J] = "gm"; I++;
              st[I, J] = "Vsd"; I++;
              st[I, J] = "Vrd,m"; I++;
         
              st[I, J] = "Vrd,b"; I++;
              st[I, J] = "Vrd,j"; I++;
              if (ancoraggio_esiste == 1)
              {
                  st[I, J] = "Vrd,anc"; I++;
              }
              
              st[I, J] = "status";

              I = 0; J = 1;
              st[I, J] = "numero della combinazione di carico"; I++;
              st[I, J] = "tipo di combinazione : SLU, SLE, SISMA etc.."; I++;
              st[I, J] = "durata minima del carico"; I++;
              st[I, J] = "fattore di modifica kmod del carico"; I++;
              st[I, J] = "coeff. parz. materiale legno per la combinazione"; I++;
              st[I, J] = "Taglio risultante complessivo di progetto agente sul nodo [kN]"; I++;
              st[I, J] = "Taglio resistente di progetto della connessione (maschiatura)"; I++;
              
                         
              st[I, J] = "Taglio resistente di progetto della barra interna"; I++;
              st[I, J] = "Taglio resistente di progetto complessivo dell'unione (maschiatura + barra interna)";I++;
              if (ancoraggio_esiste == 1)
              {
                  st[I, J] = "Taglio resistente di progetto complessivo dell'ancoraggio"; I++;
              }
              
              st[I, J] = "risultato verifiche";


              xTab = stampa_xml_tab_legenda_gen(ref unione, ref unione.xStampaExtra, st, "legenda verifica unione", "verifica_unione", "legenda verifica unione");
              unione.xStampaExtra.AppendChild(xTab);

              // When a maximum number of printed checks is set, a sentence is added stating that
              // only the most severe combination is reported.
              if (unione.stampa_num_max_verifiche > 0)
              {
                  tit = "Si riportano di seguito i risultati delle verifiche per la combinazione di calcolo più gravosa (inviluppo).";
                  xX = stampa_xml_addText(tit, ref unione.xStampaExtra, "", "p", 0, "", "l");
                  ((XmlElement)xX).SetAttribute("insertafter", "");

              }






              xTab = unione.XmlDoc.CreateElement("tabella");
              unione.xStampaExtra.AppendChild(xTab);
          }

          ((XmlElement)xTab).SetAttribute("align", align);
          ((XmlElement)xTab).SetAttribute("border", border);
          
          // The results table has 10 or 11 columns, with widths 30, 60 and 60, then 38 for each
          // middle column and 50 for the status column. For nc = 10 that makes 3 + 6 + 1 = 10
          // widths.
          nc = 10;
          if (ancoraggio_esiste == 1)
              nc = 11;
          csW = "";
          csW = "30|60|60|" ;
          for (I = 3; I < nc - 1; I++)
              csW += "38|" ;
          csW += "50|" ;
          ((XmlElement)xTab).SetAttribute("colsw", csW);

          
          // Row 0 is the title, row 1 the headers and row 2 the units, so each combination gets a
          // row from index 3 (I1). num_cmb_crit is reset to -1 so the first combination checked
          // becomes critical.
          nr = unione.carichiNodo.Count + 3;
          I1 = 3;
          unione.num_cmb_crit = -1;
          st = new string[nr, nc];
          I = 0;
          st[0, 0] = "verifica connessione";
          J = 0;
            I++;
            st[I, J++] = "cmb";
            st[I, J++] = "tipo";
            st[I, J++] = "dur. min";
            st[I, J++] = "kmod";
            st[I, J++] = "gm";
            st[I, J++] = "Vsd";
            st[I, J++] = "Vrd,m";
         
            st[I, J++] = "Vrd,b";
            st[I, J++] = "Vrd,j";
            if (ancoraggio_esiste == 1)
                st[I, J++] = "Vrd,anc";
            
            st[I, J++] = "status";
            J = 0;
            I++;
            st[I, J++] = "n.";
            st[I, J++] = "";
            st[I, J++] = "";
            st[I, J++] = "";
            st[I, J++] = "";
            st[I, J++] = "[kN]";
            st[I, J++] = "[kN]";
            st[I, J++] = "[kN]";
            st[I, J++] = "[kN]";
            if (ancoraggio_esiste == 1)
                st[I, J++] = "[kN]";
            st[I, J++] = "verif.";
      }

            // The bar's slip modulus is computed with T's wood and kept for the connector data
            // messages.
            rho_m = C.Kser(T.legno, 0);
        
          //Verifica
          if (VerificaAutomatica)
          {
             
              int id = 0;
              string msgV = "";
              string msgI = "";

              // Rdd tracks the smallest capacity/demand ratio over all combinations, starting at
              // 999.
              double Rdd = 999;

              

              sStore = "Verifica_resistenza";
              err_desc = "verifiche di resistenza \n";
              err_extra = "VERIFICA";
              FASE = "verifica";
        

              foreach (clCarico E in unione.carichiNodo)  
              {
                  J = 0;
                  fmod = E.Kmod(unione.Norma);
                  gmod = E.gammaMu(unione.Norma, T.legno.classe, T.legno.colonna_DM2018, unione.gM_sism_2018,1);
          
                  
                double fmod_gmod = fmod / gmod;
                // The plain kmod/gammaM ratio is replaced by clFunctionsGen.cw, which also gets
                // the cyclic factor, the combination type, the required ductility and FC, so
                // seismic combinations can be scaled differently.
                fmod_gmod = clFunctionsGen.cw(fmod, gmod, unione.beta_cicl_sism, E.combinazione_tipo, unione.duttilita_richiesta, unione.FC);
          
                  // Capacities here are in kN: the scaled notch capacity plus the bar share gives
                  // Rd_Max__, the joint capacity for this combination.
                  double Fv_rd_ = Rd_Max * fmod_gmod/1000;

                  Fax_s = C.esiste * Fax_d * fmod_gmod / 1000;
                  
                  double Rd_Max__ = Fax_s + Fv_rd_;
                  double ax_Fax_s = 999;
                  msgI = "";

                  double R2 = 0;
                  msgV = "";
                  double ax_ = 999;

                  // The demand is the node load's Fx in kN, which takes either sign, so its
                  // magnitude is compared.
                  double Fv_surved = E.Fx ;
                  if (Math.Abs(Fv_surved)>Rd_Max__)
                   {
                    msgI +=  msgV +   "\n     non verifica la maschiatura : Vsd = " + Fv_surved.ToString() + " kN > Vrd,m = " + Math.Round(Rd_Max__,2).ToString() + " kN";
                   }
                   
                   // The ratio is capacity over demand. For example, Rd = 12 kN and Vsd = 8 kN
                   // give 1.5, a value below 1 means failure, and a zero demand is set to 999.
                   ax_ = Rd_Max__ / Math.Abs(Fv_surved); ;
                   if (Fv_surved == 0) ax_ = 999;
                                 
                    ax_Fax_s = Math.Min(ax_Fax_s, ax_);


                

                             if (ancoraggio_esiste == 1)
                              {

                                  // The anchorage capacity per combination is nx times the lower
                                  // of the scaled rod-joint shear and the rod design shear, in kN.
                                  // Its ratio enters the same minimum as the notch ratio.
                                  R2 = nx * Math.Min(X * fmod_gmod, Fv_dx) / 1000;
                                  
                                  if (Math.Abs(Fv_surved) > R2)
                                  {
                                      msgI += msgV + "\n     non verifica l'ancoraggio : Vsd = " + Fv_surved.ToString() + " kN > Vrd,j = " + Math.Round(R2,2).ToString() + " kN";
                                  }


                                  ax_ = R2 / Math.Abs(Fv_surved);
                                  if (Fv_surved == 0) ax_ = 999;

                                  ax_Fax_s = Math.Min(ax_Fax_s, ax_);
                              }


                
                         
                        
                              I++;
                              J = 0;
                              st[I, J++] = E.numero.ToString();
                              st[I, J++] = E.combinazione_tipi[E.combinazione_tipo];
                              st[I, J++] = E.Arr_durate_carico[E.durata];

                              st[I, J++] = fmod.ToString();
                              st[I, J++] = gmod.ToString();
                              st[I, J++] = Math.Round(E.Fx, 2).ToString();
                              st[I, J++] = Math.Round(Fv_rd_, 2).ToString();
                              st[I, J++] = Math.Round(Fax_s, 2).ToString();
                              st[I, J++] = Math.Round(Rd_Max__, 2).ToString();
                              if (ancoraggio_esiste == 1)
                              { R2 = nx * Math.Min(X * fmod_gmod, Fv_dx);
                                  st[I, J++] = Math.Round(R2 / 1000, 2).ToString();
                              }
    

          string reportX="OK";
          
                      
                   
                   // A failing combination gets its number as a prefix and is logged as a marked
                   // message. id counts such failures, and the row status turns to "No verif.".
                   if ((msgI.Length>0) && (msgV.Length>-1))
                            {
                              msgI =  "comb. num. "+E.numero.ToString() + " NON VERIFICA : " + msgI  ;
                          }
                              if((msgV.Length+msgI.Length)>0)
                              {
                               id++;
                               unione.xml_add_msg_marked(msgV + msgI, sStore, err_desc, FASE, true);
                               reportX="No verif.";
                              }


                      st[I, J++] = reportX;

                          
                          
                      // The lowest ratio and the number of its combination are kept on the joint
                      // as the critical combination.
                      if (ax_Fax_s < Rdd || unione.num_cmb_crit == -1)
                      {
                           Rdd = ax_Fax_s;
                           unione.num_cmb_crit  = E.numero;
                      }

                      // For type 2 combinations, status_verifica_csic_sism keeps the smallest
                      // non-negative ratio, and a negative stored value counts as not yet set.
                      if (E.combinazione_tipo == 2)
                      {
                          if (unione.status_verifica_csic_sism < 0 || ( unione.status_verifica_csic_sism > ax_Fax_s && ax_Fax_s >=0))
                          {
                              unione.status_verifica_csic_sism = ax_Fax_s; 
                          }
                      }

              }

              // When no combination failed, a single "Verifica" message is written.
              if (id == 0)
              {
                           unione.xml_add_msg("Verifica", sStore, err_desc, FASE);
              }
    
  
              // The overall status is the lowest ratio, and status_verifica_str is 1 when it is at
              // least 1. For example, 0.85 gives 0.
              unione.status_verifica_csic =  Rdd;
              unione.status_verifica_str = 1;
              if (unione.status_verifica_csic < 1)
              {
                  unione.status_verifica_str = 0;
              }
              if (unione.stampa_num_max_verifiche > 0 && unione.carichiNodo.Count > 0)
              {

                  // The rows are passed to ArrData_Tabulato_sintesi with the first data row and
                  // the critical combination number, in line with the envelope note added to the
                  // report.
                  st = clFunctionsGen.ArrData_Tabulato_sintesi(st, I1, 1, unione.num_cmb_crit, 0);

              }
        
              
              if (unione.carichiNodo.Count > 0)
              {
                  stampa_xml_crea_tabella(ref unione.XmlDoc, ref xTab, st.GetLength(0), nc, "tabella_verifica_sollecitazioni", csW, "c", border, "verifica sollecitazioni", "", st);
                  xRow = xTab.ChildNodes[0].ChildNodes[0];
                  ((XmlElement)xRow).SetAttribute("merge", nc.ToString() + "|1");
                  ((XmlElement)xRow).SetAttribute("style", "bold");
              }

          }
         


         

          sStore = "Dati_connettore";
          err_desc = "dati connettore \n";
          err_extra = "";
          FASE = "input";
          // The connector designation has the drawing diameter symbol replaced by "d" before it is
          // logged.
          msg = "designazione = " + C.designazione.Replace(Progetto.settings.dxf_symbol_fi, "d");
          unione.xml_add_msg(msg, sStore, err_desc, FASE);
          msg = "numero bulloni : " + C.numero_elementi.ToString();
          unione.xml_add_msg(msg, sStore, err_desc, FASE);

         

          msg =  "Myk [kNm] : " + C.Myk.ToString() + "   :   momento plastico caratteristico del connettore";
          unione.xml_add_msg(msg, sStore, err_desc, FASE);

          

          msg = "kser : " + rho_m.ToString() + "   :   modulo di scorrimento del singolo connettore";
          unione.xml_add_msg(msg, sStore, err_desc, FASE);
          

          
          
          sStore = "verifica_Johansen";
          err_desc = "Sintesi dati calcolo unione secondo Johansen \n";
          err_extra = "VERIFICA";
          FASE = "controlli";
          msg  = "\n "+div_report+" \n ";
          unione.xml_add_msg(msg, sStore, "", FASE);
          // Each "report" attribute found on the grandchildren of the first wood-wood
          // calculation's XML result is copied into the Johansen summary messages.
          if (xRes != null)
          {
              
              foreach (XmlNode x in xRes)
              {
                  if (x.HasChildNodes)
                  {
                      foreach (XmlNode y in x.ChildNodes)
                      {
                          msg = "";
                          if( y.Attributes.GetNamedItem("report")!=null )msg = y.Attributes.GetNamedItem("report").Value;
                          if (msg != "") unione.xml_add_msg(msg, sStore, err_desc, FASE);
                          
                      }
                  }
              }
          }
          

          


        vdmatrix VDmat0 = (vdmatrix)VD1.CreateInstance(VdConstObjectType.vdObject3DStudio_Matrix4x4);
          {
              



              double[] P1 = { 0, 0, 0 };
             
              double[] Pi = null;
              double[] Pr = null;
              double[] Pl = null;


              // L_sp starts as the offset of the dimensions below the side view, and later holds
              // the width of the bar label text.
              double L_sp = T.h;

              double dy2 = Progetto.settings.dxf_text_H3_sec;
              double dyy2 = dy2;



              // The 2D views are drawn into VD1 after clear_VD1. BLx collects the side view with
              // the notch, the section and the rods, and BL collects the front elevation.
              clear_VD1();

              VD1.ActiveDocument.Blocks.Add("blktemp", P0);

              VD1.ActiveDocument.Blocks.Add("blktemp", P0);

              vdBlock BL = VD1.ActiveDocument.Blocks.Add("blk_Vxz", P0);
              vdBlock BLx = VD1.ActiveDocument.Blocks.Add("blk_Vyz", P0);




            // Each extra stacked beam is drawn as a dash-dot copy of T's outline, raised by I * h.
            // For example, ntravi = 3 adds copies at +h and +2h.
            if (ntravi > 1)
            {
                for (I = 1; I < ntravi; I++)
                {
                    P1[0] = T.Pin[0];
                    P1[1] = T.Pin[2] + I * T.h;

                    vdPolyline X1 = BLx.AddPolyLine(T.VertexList_long);

                    X1.Move(new double[] { 0, 0 }, P1);
                    X1.LayerName = T.layername;
                    X1.PenStyle = VdConstPen.vdPenDashDot;
                    X1.LineTypeScale = 40;
                    X1.PenColor.StringValue = "(216,220,200)";

                }

            }
            // T's outline is placed at its pin in the X-Z plane. The filled rectangle at the notch
            // corner (Pin x + dxxx, Pin z - h/2) is the crossing beam's b by h section.
            vdPolyline X2 =  BLx.AddPolyLine(T.VertexList_long);
            
              X2.Move(new double[] { 0, 0 }, new double[] { T.Pin[0], T.Pin[2] });
              X2.LayerName = T.layername;
              Pi = new double[] { T.Pin[0] + dxxx, T.Pin[2] - T.h / 2 };


              




              vdRect RE = BLx.AddRect(Pi, T.b, T.h);
              RE.LayerName = T.layername;
              RE.FillColor.StringValue = "(216,220,200)";
              RE.FillMode = VdConstFill.vdConstFillSolid;

              // The section's width is dimensioned 50 below it and its height 50 to its right,
              // both with the shared dimension style and layer.
              Pr = new double[] {  Pi[0] + T.b, Pi[1] };
              Pl = new double[] {  Pi[0] , Pi[1]- 50 };
              vdDimension DIR2 = BLx.AddDimAligned(Pi, Pr, Pl);

              DIR2.StyleName = DimStyle2.StyleName;
              DIR2.LayerName = Layer_quote;

              Pi = new double[] { Pr[0], Pr[1] + T.h };
              Pl = new double[] { Pi[0] + 50, Pi[1] };
              DIR2 = BLx.AddDimAligned(Pi, Pr, Pl);

              DIR2.StyleName = DimStyle2.StyleName;
              DIR2.LayerName = Layer_quote;

              Pi = new double[] { Pr[0] - T.b, Pr[1] - 100 };

              string msgx = "LEGNO CLASSE " + T.legno.classe; 
                 
                              
              vdText BT = BLx.AddText(msgx, Pi, dyy2);
              BT.LayerName = Layer_testi;
           

              //Elevazione frontale della maschiatura
              try
              {
                  
                 
                  // The front view reuses the side outline's vertices. The far-end x of rows 5 and
                  // 6 is cut to at most 2h, so a beam of length 2000 and height 200 ends at 400,
                  // and then every x is negated to mirror the view.
                  double[,] ss = (double[,])X2.VertexList;
                  double e0 = ss[6,0];
                  e0 = Math.Min(T.h*2,e0);
                  ss[5,0]=e0;
                  ss[6, 0] = e0;

                  for (I = 0; I < ss.GetLength(0); I++)
                  {
                      ss[I, 0] = -ss[I, 0];
                  }
                                   

                  vdPolyline X1 = BL.AddPolyLine(ss);


                  

                  Pi = new double[] { T.Pin[0], T.Pin[2] + T.h / 2 };
                  X1.Move(new double[] { 0, 0 }, Pi);
                  X1.LayerName = T.layername;
                  X1.PenColor.StringValue = "(216,220,200)";
                   
                  
                  // In the front view, the upper beam is drawn dash-dot above the pin line and the
                  // solid, filled beam one height below it.
                  Pr = new double[] { Pi[0] - T.b / 2, Pi[1] };
                  
                  RE = BL.AddRect(Pr, T.b, T.h);
                  RE.LayerName = T.layername;
                  RE.PenStyle = VdConstPen.vdPenDashDot;
                  RE.LineTypeScale = 40;
                  RE.PenColor.StringValue = "(216,220,200)";
                  Pr[1] = Pr[1] - T.h;
                  RE = BL.AddRect(Pr, T.b, T.h);
                  RE.LayerName = T.layername;
                  RE.FillColor.StringValue = "(216,220,200)";
                  RE.FillMode = VdConstFill.vdConstFillSolid;

                  // With more than two stacked beams, the middle ones are added as dash-dot
                  // rectangles at Pi z + I * h for I = 1 to ntravi - 2.
                  if (ntravi > 2)
                  {
                      for (I = 1; I < (ntravi-1); I++)
                      {
                          Pr[0] = Pi[0] - T.b / 2;
                          Pr[1] = Pi[1] + I * T.h;

                          RE = BL.AddRect(Pr, T.b, T.h);
                          RE.LayerName = T.layername;
                          RE.PenStyle = VdConstPen.vdPenDashDot;
                          RE.LineTypeScale = 40;
                          RE.PenColor.StringValue = "(216,220,200)";
                      }

                  }
                  // The bar is drawn centred on the beam width, starting at its own z pin, with
                  // its length C.L.
                  if (C.esiste == 1)
                  {
                      //Bulloni
                      Pr[0] = Pr[0] + T.b / 2 - C.d / 2;
                      Pr[1] = C.Pins[2];
                      RE = BL.AddRect(Pr, C.d, C.L);
                      RE.LayerName = C.layername;
                  }
              }
              catch
              {

              }
                                                                             
              // Two chained dimensions run L_sp below the beam: the length before the notch (dxxx)
              // and then the notch width (b).
              Pi = new double[] { T.Pin[0], T.Pin[2] - T.h / 2 };
              Pr = new double[] { Pi[0] + dxxx, Pi[1] };
              Pl = new double[] { Pi[0], Pi[1]-L_sp };
              DIR2 = BLx.AddDimAligned(Pi, Pr, Pl);

              DIR2.StyleName = DimStyle2.StyleName;
              DIR2.LayerName = Layer_quote;

              Pi = new double[] { Pr[0] + T.b, T.Pin[2] - T.h / 2 };
              Pr[1] = Pi[1];
              Pl = new double[] { Pi[0], Pi[1]-L_sp };
              DIR2 = BLx.AddDimAligned(Pi, Pr, Pl);

              DIR2.StyleName = DimStyle2.StyleName;
              DIR2.LayerName = Layer_quote;
                                         
                  
                  // The bar label is right-aligned to its leader: the text's bounding box width is
                  // measured and the text moved left by it, and then a rule of that width plus 2
                  // is drawn under it.
                  if (C.esiste == 1)
                  {
                      Pi = new double[] { C.Pins[0] - C.d / 2, C.Pins[2] };
                      RE = BLx.AddRect(Pi, C.d, C.L);
                      RE.LayerName = C.layername;

                      Pi[1] = Pi[1] + C.L + 10;
                      Pi[0] = Pi[0] + C.d / 2;
                      Pr = new double[] { Pi[0] - 50, Pi[1] + 50 };
                      
                      vdLine DIR = BLx.AddLine(Pi, Pr);
                      DIR.LayerName = Layer_testi;


                      Pl = new double[] { Pr[0], Pr[1] + 10 };
                      
                      msg = "";
                      msg = "n. " + C.numero_elementi.ToString() + " " +
                       C.descrizione + " - " + C.classi_acciaio[C.classe];

                      vdText BT2 = BLx.AddText(msg, Pl, dyy2);
                      BT2.LayerName = Layer_testi;

                      double[] pm = (double[])BT2.GetBoundingBox();
                      L_sp = pm[2] - pm[0];
                      BT2.Move(Pl, new double[] { Pl[0] - L_sp, Pl[1] });
                      
                      Pi = new double[] { Pr[0] - L_sp - 2, Pr[1] };

                      DIR = BLx.AddLine(Pi, Pr);
                      DIR.LayerName = Layer_testi;

                  }

                // Each rod is a rectangle d wide that starts Lsvett above its anchor point and
                // runs down by its full length L.
                if (ancoraggio_esiste == 1)
                {
                    Pi[0] = ba.Pins[0];
                    Pi[1] = ba.Pins[2];

                    int Istart = 0;
                    foreach (double[] XV in tir.Punti_Ancoraggio)
                    {
                        Pl[0] = XV[0] - tir.d / 2;
                        Pl[1] = XV[2] + tir.Lsvett;
                        Pr = new double[] { Pl[0], Pl[1] };
                    
                    Pi[0] = Pl[0];
                    Pi[1] = Pl[1];
        
                                   
                    
                    
                    RE = BLx.AddRect(Pl, tir.d, -tir.L);
                    RE.LayerName = C.layername;
                        // On the second anchor point, the spacing between the first two points is
                        // dimensioned 50 above their tops. This runs only when a second point
                        // exists.
                        if (Istart==1)
                        {
                            Pl[0] = tir.Punti_Ancoraggio[0][0];
                    Pl[1] = tir.Punti_Ancoraggio[0][2] + tir.Lsvett + 50;

                    Pr[0] = tir.Punti_Ancoraggio[1][0]  ;
                    Pr[1] = tir.Punti_Ancoraggio[1][2] + tir.Lsvett + 50;
                     DIR2 = BLx.AddDimAligned(Pl, Pr, new double[] { Pl[0], Pl[1] + 50 });

                     DIR2.StyleName = DimStyle2.StyleName;
                     DIR2.LayerName = Layer_quote;
                        }
                        

                        Pi[0] = Pl[0];
                        Pi[1] = Pl[1];
                      Istart++;
                  }

                  // The rod leader and label sit at the second anchor point when there are
                  // several, otherwise at the first.
                  Istart = 0;
                  if (tir.Punti_Ancoraggio.Count > 1) Istart = 1;

                  Pi[0] = tir.Punti_Ancoraggio[Istart][0];
                    Pi[1] = tir.Punti_Ancoraggio[Istart][2];
                    Pl[0] = Pi[0] + 50;
                    Pl[1] = Pi[1] + 50;
                      
                      vdLine DIR = BLx.AddLine(Pi, Pl);
                      DIR.LayerName = Layer_testi;

                      Pr[0] = Pl[0];
                      Pr[1] = Pl[1] + 10;

              
                      msg = "";
                      // The label gives the number of anchor points, the block description, "M"
                      // with diameter by length, and the steel class.
                      msg = "n. " + tir.Punti_Ancoraggio.Count + " " +
                       ba.descrizione + " - M" + tir.d.ToString() + "x" + tir.L + " - " + tir.acciaio_classi[tir.acciaio_classe];

              
                     vdText BT2 = BLx.AddText(msg, Pr, dyy2);
                     BT2.LayerName = Layer_testi;

                      Pi[0] = Pl[0] + 200;
                      Pi[1] = Pl[1];
                                           
                      DIR = BLx.AddLine(Pi, Pl);
                      DIR.LayerName = Layer_testi;
                }



                      // Both p0 and p1 take the side view's bounding box before it is inserted at
                      // the origin and exploded. p1 then serves for placing the front view to its
                      // left and the connector table to its right.
                      double[] p0 = (double[])BLx.GetBoundingBox();
                      double[] p1 = (double[])BLx.GetBoundingBox();

                      P1[0] = 0;
                      P1[1] = 0;
                      vdInsert ic = VD1.ActiveDocument.Entities.InsertBlock(P1, BLx.Name, 1, 1, 0);
                          ic.Invalidate();
                          ic.Explode(false);
                    
                    
                    double[] p_ = (double[])BL.GetBoundingBox();

                    // The front view is shifted so its right edge falls 100 left of the side
                    // view's left edge. For example, a side view starting at x = -160 and a front
                    // view ending at x = 50 give an insertion x of -310.
                    Pi[0] = P1[0] + p1[0] - p_[2] - 100;
                    Pi[1] = P1[1];



                    ic = VD1.ActiveDocument.Entities.InsertBlock(Pi, BL.Name, 1, 1, 0);
                        ic.Invalidate();
                        ic.Explode(false);
                 

                      // When the checkbox is on, the connector table block is placed with its left
                      // edge 100 right of the side view's right edge, with y left at 0.
                      if (chkTabConn.Checked)
                      {
                          msg = disegna_tabella_connettori(ref unione,90, ref VD).Name;
                                     
                          vdBlock blkX = VD1.ActiveDocument.Blocks.FindName(msg);
                          if (blkX != null)
                          {
                              p0 = (double[])blkX.GetBoundingBox();
                              P1[0] = P1[0] + p1[2] + 100 - p0[0];
                              P1[1] = P1[1] + 0 * p1[1] - 0 * p0[1];
                              ic = VD1.ActiveDocument.Entities.InsertBlock(P1, blkX.Name, 1, 1, 0);
                              ic.Invalidate();
                              ic.Explode(false);
                          }
                      }
                    

                      // explode2D is set to 0 once the blocks have been exploded into the
                      // document.
                      unione.explode2D = 0;


                      // Zoom extents runs unless the no-zoom toolbar button is checked.
                      if (!tsbNoZoom2D_U.Checked) 
                      VD1.CommandAction.Zoom("E", "", "");

                      msg = "";
                      if (unione.xStampa != null)
                      {
                          if (unione.xStampa.Attributes.GetNamedItem("imgDGEsec") != null) msg = unione.xStampa.Attributes.GetNamedItem("imgDGEsec").Value;
                      }
                      // The print attribute imgDGEsec gets "|2D|" appended once, and is written
                      // back only when xStampa exists.
                      if (!msg.Contains("|2D|")) msg += "|2D|";
                      if (unione.xStampa != null) ((XmlElement)unione.xStampa).SetAttribute("imgDGEsec",  msg);

                      return true;

                  }







              }
          





    }
}
