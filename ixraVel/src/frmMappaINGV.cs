/*
 * Looks up seismic hazard parameters for a site on a web map and copies them into the main
 * project. Loaded values and grid edits go into the working copy ProgettoL, which inizializza
 * fills from frmMain.Progetto and only salva_dati writes back. A map load in wB1 triggers
 * cursor_default, which calls importa_dati_googlemap; that reads the coordinates from the map page
 * and loads a data page in the hidden wB2. When wB2 finishes, Leggidati_wB2 reads a three-by-nine
 * table of ag, Fo and Tc* values, calcola_parametri_sismici interpolates them at each limit
 * state's return period, and carica_GD redraws the property grid. Edits in PG2_ValueChanged update
 * ProgettoL, copy some values into the map page and start a new import.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace ixraVel
{
    public partial class frmMappaINGV : Form
    {
        #region - Delegate -
        /// <summary>
        /// Signature of the notification sent to the owner of the form; salva_dati passes the
        /// action "PG1_parametrisismici", an empty tag and a null object.
        /// </summary>
        public delegate void Communicate(string action, string tag, Object Obj);//Obj è Progetto
        /// <summary>
        /// Raised by salva_dati after the main project has been updated, so the subscriber can
        /// refresh its own view of the seismic parameters.
        /// </summary>
        public event Communicate CommunicateEvent = null;
        #endregion - Delegate -

        public string fileINGV = "ingv2004.txt";
        List<clINGVPoint> MappaPunti = new List<clINGVPoint>();
        /// <summary>
        /// Starts as "." but inizializza replaces it with the current culture's decimal separator,
        /// which Leggidati_wB2 and disegna_PuntiMappa_old put in place of the "." of page numbers
        /// before calling double.Parse.
        /// </summary>
        public string Virgoladecimale = ".";

        /// <summary>
        /// Working copy of the seismic parameters. Reads, edits and interpolation all change this
        /// object, and frmMain.Progetto stays untouched until salva_dati copies the values back.
        /// </summary>
        clProgetto ProgettoL = new clProgetto();

        // Set when a save must wait for the wB2 data requested by importa_dati_googlemap.
        bool salvaDopoImportazione = false;

        /// <summary>
        /// The order matters: the controls must exist before inizializza starts the map load and
        /// fills the grid, and the wB2 handler is attached before any import can navigate wB2.
        /// </summary>
        public frmMappaINGV()
        {
            InitializeComponent();
            inizializza();          
            carica_GD();
            //Nascondo il secondo browser
            splitContainer2.Panel2Collapsed = true;
            // Leggidati_wB2 runs for every document wB2 completes, including the blank page that
            // Leggidati_wB2 itself loads at its end; its own guard on the "ag30" element makes
            // that second call return at once.
            this.wB2.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(Leggidati_wB2);

            // The warning text says the coordinates are WGS84 and are not converted to ED50; it is
            // shown modally, so the form appears only after the user closes it.
            string messaggio="Attenzione! Questa applicazione Web lavora attualmente con coordinate WGS84,\n";
            messaggio+="senza effettuare alcuna conversione nel sistema di riferimento ED50 \n";
            messaggio += "previsto dalla NTC.";

            MessageBox.Show(messaggio);
        }

        /// <summary>
        /// Copies the project's seismic inputs into ProgettoL and then loads the map for those
        /// coordinates. It runs from the constructor and again from frmMappaINGV_Load, so each run
        /// resets ProgettoL to the project's values.
        /// </summary>
        private void inizializza(){
            // NumberDecimalSeparator is "," under an Italian culture and "." under an English one;
            // later parsing swaps the page's "." for this value so double.Parse reads the number
            // under the current culture.
            Virgoladecimale = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
       
            //copia i parametri sismici dal progetto
            ProgettoL.ParametriCalcolo.latitudine = frmMain.Progetto.ParametriCalcolo.latitudine;            
            ProgettoL.ParametriCalcolo.longitudine = frmMain.Progetto.ParametriCalcolo.longitudine;            
            ProgettoL.ParametriCalcolo.Vn = frmMain.Progetto.ParametriCalcolo.Vn;
            ProgettoL.ParametriCalcolo.Cluso = frmMain.Progetto.ParametriCalcolo.Cluso;
            ProgettoL.ParametriCalcolo.Vr = frmMain.Progetto.ParametriCalcolo.Vr;
            // A zero Vrmod means no manual override, so carica_GD shows the project's Vr rather
            // than a value typed in a previous session.
            ProgettoL.ParametriCalcolo.Vrmod = 0;
            ProgettoL.ParametriCalcolo.CatTerr = frmMain.Progetto.ParametriCalcolo.CatTerr;
            ProgettoL.ParametriCalcolo.St = frmMain.Progetto.ParametriCalcolo.St;
            ProgettoL.ParametriCalcolo.nSt = frmMain.Progetto.ParametriCalcolo.nSt;
            ProgettoL.ParametriCalcolo.AgSLO = frmMain.Progetto.ParametriCalcolo.AgSLO;
            ProgettoL.ParametriCalcolo.AgSLD = frmMain.Progetto.ParametriCalcolo.AgSLD;
            ProgettoL.ParametriCalcolo.AgSLV = frmMain.Progetto.ParametriCalcolo.AgSLV;
            ProgettoL.ParametriCalcolo.AgSLC = frmMain.Progetto.ParametriCalcolo.AgSLC;
            ProgettoL.ParametriCalcolo.q0 = frmMain.Progetto.ParametriCalcolo.q0;
            ProgettoL.ParametriCalcolo.q = frmMain.Progetto.ParametriCalcolo.q;
            ProgettoL.ParametriCalcolo.regH = frmMain.Progetto.ParametriCalcolo.regH;
            ProgettoL.ParametriCalcolo.kr = frmMain.Progetto.ParametriCalcolo.kr;
            // The matrix is copied element by element into ProgettoL's own array, and the loop
            // bounds come from ProgettoL, so the project's matrix must have at least as many rows
            // and columns.
            for (int i=0;i<ProgettoL.ParametriCalcolo.MatrixParSis.GetLength(0);i++){
                for (int j=0;j<ProgettoL.ParametriCalcolo.MatrixParSis.GetLength(1);j++){                  
                    ProgettoL.ParametriCalcolo.MatrixParSis[i, j] = frmMain.Progetto.ParametriCalcolo.MatrixParSis[i, j];
                }
            }
            // The same element-wise copy holds for Tr, F0, Tcstar and Ss: the lengths of
            // ProgettoL's arrays set the count, and the project's arrays must be at least as long.
            for (int j = 0; j < ProgettoL.ParametriCalcolo.Tr.Length; j++)
            {
                ProgettoL.ParametriCalcolo.Tr[j] = frmMain.Progetto.ParametriCalcolo.Tr[j];
            }
            for (int j = 0; j < ProgettoL.ParametriCalcolo.F0.Length; j++)
            {
                ProgettoL.ParametriCalcolo.F0[j] = frmMain.Progetto.ParametriCalcolo.F0[j];
            }
            for (int j = 0; j < ProgettoL.ParametriCalcolo.Tcstar.Length; j++)
            {
                ProgettoL.ParametriCalcolo.Tcstar[j] = frmMain.Progetto.ParametriCalcolo.Tcstar[j];
            }
            for (int j = 0; j < ProgettoL.ParametriCalcolo.Ss.Length; j++)
            {
                ProgettoL.ParametriCalcolo.Ss[j] = frmMain.Progetto.ParametriCalcolo.Ss[j];
            }
           
            // cu is copied after the arrays because carica_googlemap, called next, puts it into
            // the map page's query string.
            ProgettoL.ParametriCalcolo.cu = frmMain.Progetto.ParametriCalcolo.cu;
            ProgettoL.ParametriCalcolo.Agmin = frmMain.Progetto.ParametriCalcolo.Agmin;
            ProgettoL.ParametriCalcolo.Agmax = frmMain.Progetto.ParametriCalcolo.Agmax;

            // An empty link makes carica_googlemap build the map address from the values just
            // copied.
            carica_googlemap("");
        }

        /// <summary>
        /// Writes ProgettoL back into frmMain.Progetto and notifies the owner. The import started
        /// on the first line finishes only later through Leggidati_wB2, so the values copied here
        /// are those ProgettoL holds when this method runs.
        /// </summary>
        private void salva_dati()
        {
            // This call only starts a wB2 navigation and returns; the freshly read matrix reaches
            // ProgettoL after this method has finished.
            importa_dati_googlemap();

            //salvataggio dati di categoria terreno, topografica, classe d'uso, Vn
            frmMain.Progetto.ParametriCalcolo.latitudine = ProgettoL.ParametriCalcolo.latitudine;
            frmMain.Progetto.ParametriCalcolo.longitudine = ProgettoL.ParametriCalcolo.longitudine;
            frmMain.Progetto.ParametriCalcolo.Vn = ProgettoL.ParametriCalcolo.Vn;
            frmMain.Progetto.ParametriCalcolo.Cluso = ProgettoL.ParametriCalcolo.Cluso;
            frmMain.Progetto.ParametriCalcolo.Vr = ProgettoL.ParametriCalcolo.Vr;
            frmMain.Progetto.ParametriCalcolo.Vrmod = ProgettoL.ParametriCalcolo.Vrmod;
            frmMain.Progetto.ParametriCalcolo.CatTerr = ProgettoL.ParametriCalcolo.CatTerr;
            frmMain.Progetto.ParametriCalcolo.St = ProgettoL.ParametriCalcolo.St;
            frmMain.Progetto.ParametriCalcolo.nSt = ProgettoL.ParametriCalcolo.nSt;
            frmMain.Progetto.ParametriCalcolo.AgSLO = ProgettoL.ParametriCalcolo.AgSLO;
            frmMain.Progetto.ParametriCalcolo.AgSLD = ProgettoL.ParametriCalcolo.AgSLD;
            frmMain.Progetto.ParametriCalcolo.AgSLV = ProgettoL.ParametriCalcolo.AgSLV;
            frmMain.Progetto.ParametriCalcolo.AgSLC = ProgettoL.ParametriCalcolo.AgSLC;            
            frmMain.Progetto.ParametriCalcolo.kr = ProgettoL.ParametriCalcolo.kr;
            frmMain.Progetto.ParametriCalcolo.q0 = ProgettoL.ParametriCalcolo.q0;
            frmMain.Progetto.ParametriCalcolo.q = ProgettoL.ParametriCalcolo.q;
            frmMain.Progetto.ParametriCalcolo.regH = ProgettoL.ParametriCalcolo.regH;

            // Agmin and Agmax are taken from columns 0 and 8 of the matrix row for ag, as set by
            // calcola_parametri_sismici.
            frmMain.Progetto.ParametriCalcolo.Agmax = ProgettoL.ParametriCalcolo.Agmax;
            frmMain.Progetto.ParametriCalcolo.Agmin = ProgettoL.ParametriCalcolo.Agmin;
            for (int i = 0; i < ProgettoL.ParametriCalcolo.MatrixParSis.GetLength(0); i++)
            {
                for (int j = 0; j < ProgettoL.ParametriCalcolo.MatrixParSis.GetLength(1); j++)
                {
                    frmMain.Progetto.ParametriCalcolo.MatrixParSis[i, j] = ProgettoL.ParametriCalcolo.MatrixParSis[i, j];
                }
            }
            // Tr, F0 and Tcstar are copied over, but Ss is not; the stratigraphic coefficients are
            // recomputed on the main project just below instead.
            for (int j = 0; j < ProgettoL.ParametriCalcolo.Tr.Length; j++)
            {
                frmMain.Progetto.ParametriCalcolo.Tr[j] = ProgettoL.ParametriCalcolo.Tr[j];
            }
            for (int j = 0; j < ProgettoL.ParametriCalcolo.F0.Length; j++)
            {
                frmMain.Progetto.ParametriCalcolo.F0[j] = ProgettoL.ParametriCalcolo.F0[j];
            }
            for (int j = 0; j < ProgettoL.ParametriCalcolo.Tcstar.Length; j++)
            {
                frmMain.Progetto.ParametriCalcolo.Tcstar[j] = ProgettoL.ParametriCalcolo.Tcstar[j];
            }
            //calcolo dei coeffiocienti stratigrafici 
            frmMain.Progetto.ParametriCalcolo.calcola_Ss();

            //azzero i valori degli stati non utilizzati dai caso di legno
            for (int j = 4; j < 7; j++)
            {
                // Indexes 4 to 6 of Ss are set to zero after calcola_Ss, so whatever that
                // computation put there is replaced.
                frmMain.Progetto.ParametriCalcolo.Ss[j] = 0;
            }

            // The owner is told only after every field, including the recomputed Ss, has been
            // written.
            CommunicateEvent("PG1_parametrisismici","", null);
        }

        /// <summary>
        /// Loads the map page in wB1. An empty link builds the address from ProgettoL's
        /// coordinates, Vn, cu, q and Vr; any other link is used as given. The import is driven by
        /// cursor_default when the page completes.
        /// </summary>
        public void carica_googlemap(string link)
        {

            // The wait cursor is set back to the default in cursor_default once wB1 finishes
            // loading.
            Cursor.Current = Cursors.WaitCursor;
            #region - Calcolo Latitudine e longitudine -

            // Coordinates go through kf_format_str_number and then a comma-to-dot replace, so a
            // latitude printed as "45,5" under an Italian culture is sent as "45.5".
            string LatitudineApp = clFunctionsGen.kf_format_str_number(ProgettoL.ParametriCalcolo.latitudine.ToString());
            string LongitudineApp = clFunctionsGen.kf_format_str_number(ProgettoL.ParametriCalcolo.longitudine.ToString());
            #endregion - Calcolo Latitudine e longitudine -

           
            // Writes the string "10001" under current-user subkeys named after the executable and
            // its hosting-process variant, before wB1 navigates.
            Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("ixraVel.exe");
            rk.SetValue("ixraVel.exe", "10001");
            rk.Close();

            rk = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("ixraVel.vshost.exe");
            rk.SetValue("ixraVel.vshost.exe", "10001");
            rk.Close();
         
            // Only an empty string triggers the default address; a null link is not caught here
            // and reaches new Uri.
            if (link == "")
            {
                link = "https://www.mappe-sismiche.example/public/app/ingv/mappa5.php?";
                link += "lat=" + LatitudineApp.Replace(",", ".");
                link += "&lon=" + LongitudineApp.Replace(",", ".");
                link += "&Vn=" + clFunctionsGen.kf_format_str_number(ProgettoL.ParametriCalcolo.Vn.ToString());
                link += "&cu=" + clFunctionsGen.kf_format_str_number(ProgettoL.ParametriCalcolo.cu.ToString());
                link += "&q=" + clFunctionsGen.kf_format_str_number(ProgettoL.ParametriCalcolo.q.ToString());
                // Vr is appended with plain ToString, without the number formatting or comma
                // replacement used for the other values.
                link += "&Vr=" + ProgettoL.ParametriCalcolo.Vr.ToString();
            }
            // new Uri throws on a malformed string, so a link passed in must be absolute.
            this.wB1.Navigate(new Uri(link));

            // Removing before adding keeps exactly one subscription however many times this method
            // runs, because delegates for the same target and method compare equal; without it
            // each reload would run the import once more per earlier call.
            this.wB1.DocumentCompleted -= new WebBrowserDocumentCompletedEventHandler(cursor_default);
            this.wB1.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(cursor_default);

            // Shows the address just loaded in the toolbar text box.
            DisegnaMappatoolStripLink.Text = link;
        }

        /// <summary>
        /// Handler for wB1 DocumentCompleted: restores the cursor, starts reading the page's
        /// coordinates into a wB2 request, and redraws the grid with the values ProgettoL holds
        /// now.
        /// </summary>
        void cursor_default(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            Cursor.Current = Cursors.Default;                      
            // The wB2 data this starts arrives later, so the grid redraw on the next line still
            // shows the previous numbers until Leggidati_wB2 redraws it.
            importa_dati_googlemap();
            carica_GD();
        }


        //calcola i parametri sismici, interpolando i valori della matrice
        // Tr---0--> SLO
        // Tr---1--> SLD
        // Tr---2--> SLV
        // Tr---3--> SLC
        public void calcola_parametri_sismici()
        {            
            // Columns 0 to 8 of MatrixParSis hold the values at return periods 30, 50, 72, 101,
            // 140, 201, 475, 975 and 2475, as filled by Leggidati_wB2; row 0 is ag, row 1 Fo and
            // row 2 Tc*.
            double x1, x2, x01, x02;
            double x;
            double[] ArrAg ={0,0,0,0} ;

            // Agmin and Agmax are the ag values at the shortest and longest return periods in the
            // table, whatever Tr is.
            ProgettoL.ParametriCalcolo.Agmin = ProgettoL.ParametriCalcolo.MatrixParSis[0, 0];
            ProgettoL.ParametriCalcolo.Agmin = ProgettoL.ParametriCalcolo.MatrixParSis[0, 0];
            ProgettoL.ParametriCalcolo.Agmax = ProgettoL.ParametriCalcolo.MatrixParSis[0, 8];
            // Only the first four entries of Tr are used, one per limit state; their results go
            // into ArrAg and into F0 and Tcstar at the same index.
            for(int i=0;i<4;i++)
            {
                   x = ProgettoL.ParametriCalcolo.Tr[i];
                    // Below or at 30 the values are clamped to the first column; no extrapolation
                    // is done.
                    if (x <= 30)
                    {
                        ArrAg[i] = ProgettoL.ParametriCalcolo.MatrixParSis[0, 0];
                        ProgettoL.ParametriCalcolo.F0[i] = ProgettoL.ParametriCalcolo.MatrixParSis[1, 0];
                        ProgettoL.ParametriCalcolo.Tcstar[i] = ProgettoL.ParametriCalcolo.MatrixParSis[2, 0];
                    }
                    // Exact table periods are matched with ==, so a Tr of 50 takes column 1
                    // directly; a Tr such as 50.0001 goes to the interpolation branch for 50 to 72
                    // instead.
                    if (x == 50)
                    {
                        ArrAg[i] = ProgettoL.ParametriCalcolo.MatrixParSis[0, 1];
                        ProgettoL.ParametriCalcolo.F0[i] = ProgettoL.ParametriCalcolo.MatrixParSis[1, 1];
                        ProgettoL.ParametriCalcolo.Tcstar[i] = ProgettoL.ParametriCalcolo.MatrixParSis[2, 1];
                    }
                    if (x == 72)
                    {
                        ArrAg[i] = ProgettoL.ParametriCalcolo.MatrixParSis[0, 2];
                        ProgettoL.ParametriCalcolo.F0[i] = ProgettoL.ParametriCalcolo.MatrixParSis[1, 2];
                        ProgettoL.ParametriCalcolo.Tcstar[i] = ProgettoL.ParametriCalcolo.MatrixParSis[2, 2];
                    }
                    if (x == 101)
                    {
                        ArrAg[i] = ProgettoL.ParametriCalcolo.MatrixParSis[0, 3];
                        ProgettoL.ParametriCalcolo.F0[i] = ProgettoL.ParametriCalcolo.MatrixParSis[1, 3];
                        ProgettoL.ParametriCalcolo.Tcstar[i] = ProgettoL.ParametriCalcolo.MatrixParSis[2, 3];
                    }
                    if (x == 140)
                    {
                        ArrAg[i] = ProgettoL.ParametriCalcolo.MatrixParSis[0, 4];
                        ProgettoL.ParametriCalcolo.F0[i] = ProgettoL.ParametriCalcolo.MatrixParSis[1, 4];
                        ProgettoL.ParametriCalcolo.Tcstar[i] = ProgettoL.ParametriCalcolo.MatrixParSis[2, 4];
                    }
                    if (x == 201)
                    {
                        ArrAg[i] = ProgettoL.ParametriCalcolo.MatrixParSis[0, 5];
                        ProgettoL.ParametriCalcolo.F0[i] = ProgettoL.ParametriCalcolo.MatrixParSis[1, 5];
                        ProgettoL.ParametriCalcolo.Tcstar[i] = ProgettoL.ParametriCalcolo.MatrixParSis[2, 5];
                    }
                    if (x == 475)
                    {
                        ArrAg[i] = ProgettoL.ParametriCalcolo.MatrixParSis[0, 6];
                        ProgettoL.ParametriCalcolo.F0[i] = ProgettoL.ParametriCalcolo.MatrixParSis[1, 6];
                        ProgettoL.ParametriCalcolo.Tcstar[i] = ProgettoL.ParametriCalcolo.MatrixParSis[2, 6];
                    }
                    if (x == 975)
                    {
                        ArrAg[i] = ProgettoL.ParametriCalcolo.MatrixParSis[0, 7];
                        ProgettoL.ParametriCalcolo.F0[i] = ProgettoL.ParametriCalcolo.MatrixParSis[1, 7];
                        ProgettoL.ParametriCalcolo.Tcstar[i] = ProgettoL.ParametriCalcolo.MatrixParSis[2, 7];
                    }
                    // At or above 2475 the values are clamped to the last column. Together with
                    // the exact matches and the open ranges below, each finite Tr falls into
                    // exactly one branch.
                    if (x >= 2475)
                    {
                        ArrAg[i] = ProgettoL.ParametriCalcolo.MatrixParSis[0, 8];
                        ProgettoL.ParametriCalcolo.F0[i] = ProgettoL.ParametriCalcolo.MatrixParSis[1, 8];
                        ProgettoL.ParametriCalcolo.Tcstar[i] = ProgettoL.ParametriCalcolo.MatrixParSis[2, 8];
                    }

                    ProgettoL.ParametriCalcolo.Agmax = ProgettoL.ParametriCalcolo.MatrixParSis[0, 8];

                    // Between two table periods the three values are interpolated separately with
                    // interpola, using the two neighbouring columns j and k and their periods as
                    // the bounds.
                    if (x > 30 && x < 50)
                    {
                        int j = 0;//30
                        int k = 1;//50
                        x1 = ProgettoL.ParametriCalcolo.MatrixParSis[0, j];
                        x2 = ProgettoL.ParametriCalcolo.MatrixParSis[0, k];
                        x01 = 30;
                        x02 = 50;
                        ArrAg[i] = interpola(x1, x2, x01, x02, x);
                        x1 = ProgettoL.ParametriCalcolo.MatrixParSis[1, j];
                        x2 = ProgettoL.ParametriCalcolo.MatrixParSis[1, k];
                        ProgettoL.ParametriCalcolo.F0[i] = interpola(x1, x2, x01, x02, x);
                        x1 = ProgettoL.ParametriCalcolo.MatrixParSis[2, j];
                        x2 = ProgettoL.ParametriCalcolo.MatrixParSis[2, k];
                        ProgettoL.ParametriCalcolo.Tcstar[i] = interpola(x1, x2, x01, x02, x);
                    }

                    if (x > 50 && x < 72)
                    {
                        int j = 1;//50
                        int k = 2;//72
                        x1 = ProgettoL.ParametriCalcolo.MatrixParSis[0, j];
                        x2 = ProgettoL.ParametriCalcolo.MatrixParSis[0, k];
                        x01 = 50;
                        x02 = 72;
                        ArrAg[i] = interpola(x1, x2, x01, x02, x);
                        x1 = ProgettoL.ParametriCalcolo.MatrixParSis[1, j];
                        x2 = ProgettoL.ParametriCalcolo.MatrixParSis[1, k];
                        ProgettoL.ParametriCalcolo.F0[i] = interpola(x1, x2, x01, x02, x);
                        x1 = ProgettoL.ParametriCalcolo.MatrixParSis[2, j];
                        x2 = ProgettoL.ParametriCalcolo.MatrixParSis[2, k];
                        ProgettoL.ParametriCalcolo.Tcstar[i] = interpola(x1, x2, x01, x02, x);
                    }

                    if (x > 72 && x < 101)
                    {
                        int j = 2;//72
                        int k = 3;//101
                        x1 = ProgettoL.ParametriCalcolo.MatrixParSis[0, j];
                        x2 = ProgettoL.ParametriCalcolo.MatrixParSis[0, k];
                        x01 = 72;
                        x02 = 101;
                        ArrAg[i] = interpola(x1, x2, x01, x02, x);
                        x1 = ProgettoL.ParametriCalcolo.MatrixParSis[1, j];
                        x2 = ProgettoL.ParametriCalcolo.MatrixParSis[1, k];
                        ProgettoL.ParametriCalcolo.F0[i] = interpola(x1, x2, x01, x02, x);
                        x1 = ProgettoL.ParametriCalcolo.MatrixParSis[2, j];
                        x2 = ProgettoL.ParametriCalcolo.MatrixParSis[2, k];
                        ProgettoL.ParametriCalcolo.Tcstar[i] = interpola(x1, x2, x01, x02, x);
                    }

                    if (x > 101 && x < 140)
                    {
                        int j = 3;//101
                        int k = 4;//140
                        x1 = ProgettoL.ParametriCalcolo.MatrixParSis[0, j];
                        x2 = ProgettoL.ParametriCalcolo.MatrixParSis[0, k];
                        x01 = 101;
                        x02 = 140;
                        ArrAg[i] = interpola(x1, x2, x01, x02, x);
                        x1 = ProgettoL.ParametriCalcolo.MatrixParSis[1, j];
                        x2 = ProgettoL.ParametriCalcolo.MatrixParSis[1, k];
                        ProgettoL.ParametriCalcolo.F0[i] = interpola(x1, x2, x01, x02, x);
                        x1 = ProgettoL.ParametriCalcolo.MatrixParSis[2, j];
                        x2 = ProgettoL.ParametriCalcolo.MatrixParSis[2, k];
                        ProgettoL.ParametriCalcolo.Tcstar[i] = interpola(x1, x2, x01, x02, x);
                    }

                    if (x > 140 && x < 201)
                    {
                        int j = 4;//140
                        int k = 5;//201
                        x1 = ProgettoL.ParametriCalcolo.MatrixParSis[0, j];
                        x2 = ProgettoL.ParametriCalcolo.MatrixParSis[0, k];
                        x01 = 140;
                        x02 = 201;
                        ArrAg[i] = interpola(x1, x2, x01, x02, x);
                        x1 = ProgettoL.ParametriCalcolo.MatrixParSis[1, j];
                        x2 = ProgettoL.ParametriCalcolo.MatrixParSis[1, k];
                        ProgettoL.ParametriCalcolo.F0[i] = interpola(x1, x2, x01, x02, x);
                        x1 = ProgettoL.ParametriCalcolo.MatrixParSis[2, j];
                        x2 = ProgettoL.ParametriCalcolo.MatrixParSis[2, k];
                        ProgettoL.ParametriCalcolo.Tcstar[i] = interpola(x1, x2, x01, x02, x);
                    }

                    if (x > 201 && x < 475)
                    {
                        int j = 5;//201
                        int k = 6;//475
                        x1 = ProgettoL.ParametriCalcolo.MatrixParSis[0, j];
                        x2 = ProgettoL.ParametriCalcolo.MatrixParSis[0, k];
                        x01 = 201;
                        x02 = 475;
                        ArrAg[i] = interpola(x1, x2, x01, x02, x);
                        x1 = ProgettoL.ParametriCalcolo.MatrixParSis[1, j];
                        x2 = ProgettoL.ParametriCalcolo.MatrixParSis[1, k];
                        ProgettoL.ParametriCalcolo.F0[i] = interpola(x1, x2, x01, x02, x);
                        x1 = ProgettoL.ParametriCalcolo.MatrixParSis[2, j];
                        x2 = ProgettoL.ParametriCalcolo.MatrixParSis[2, k];
                        ProgettoL.ParametriCalcolo.Tcstar[i] = interpola(x1, x2, x01, x02, x);
                    }
                    // Example: Tr = 712 lies in this range; with ag 0.20 at 475 and 0.25 at 975,
                    // interpola returns about 0.227, a little below the 0.228 that straight-line
                    // interpolation would give.
                    if (x > 475 && x < 975)
                    {
                        int j = 6;//475
                        int k = 7;//975
                        x1 = ProgettoL.ParametriCalcolo.MatrixParSis[0, j];
                        x2 = ProgettoL.ParametriCalcolo.MatrixParSis[0, k];
                        x01 = 475;
                        x02 = 975;
                        ArrAg[i] = interpola(x1, x2, x01, x02, x);
                        x1 = ProgettoL.ParametriCalcolo.MatrixParSis[1, j];
                        x2 = ProgettoL.ParametriCalcolo.MatrixParSis[1, k];
                        ProgettoL.ParametriCalcolo.F0[i] = interpola(x1, x2, x01, x02, x);
                        x1 = ProgettoL.ParametriCalcolo.MatrixParSis[2, j];
                        x2 = ProgettoL.ParametriCalcolo.MatrixParSis[2, k];
                        ProgettoL.ParametriCalcolo.Tcstar[i] = interpola(x1, x2, x01, x02, x);
                    }

                    if (x > 975 && x < 2475)
                    {
                        int j = 7;//975
                        int k = 8;//2475
                        x1 = ProgettoL.ParametriCalcolo.MatrixParSis[0, j];
                        x2 = ProgettoL.ParametriCalcolo.MatrixParSis[0, k];
                        x01 = 975;
                        x02 = 2475;
                        ArrAg[i] = interpola(x1, x2, x01, x02, x);
                        x1 = ProgettoL.ParametriCalcolo.MatrixParSis[1, j];
                        x2 = ProgettoL.ParametriCalcolo.MatrixParSis[1, k];
                        ProgettoL.ParametriCalcolo.F0[i] = interpola(x1, x2, x01, x02, x);
                        x1 = ProgettoL.ParametriCalcolo.MatrixParSis[2, j];
                        x2 = ProgettoL.ParametriCalcolo.MatrixParSis[2, k];
                        ProgettoL.ParametriCalcolo.Tcstar[i] = interpola(x1, x2, x01, x02, x);
                    }
                
            }

            // ArrAg follows the order of Tr: index 0 is SLO, 1 SLD, 2 SLV and 3 SLC.
            ProgettoL.ParametriCalcolo.AgSLO = ArrAg[0];
            ProgettoL.ParametriCalcolo.AgSLD = ArrAg[1];
            ProgettoL.ParametriCalcolo.AgSLV = ArrAg[2];
            ProgettoL.ParametriCalcolo.AgSLC = ArrAg[3];
        }

        //interpola il valore di Ag su T definito
        public double interpola(double p1, double p2, double Tr1, double Tr2, double Tr)
        {
            // Interpolation in log-log space: ln(value) is taken as linear in ln(Tr) between the
            // two points. p1, p2, Tr1 and Tr must be positive and Tr1 must differ from Tr2,
            // otherwise the logarithms or the slope come out as NaN or infinite.
            double y1 = Math.Log(p1);

            // The slope is the change in ln(value) over the change in ln(period).
            double m = Math.Log(p2 / p1) / Math.Log(Tr2 / Tr1);
           
            // Example: p1 = 0.1 at Tr1 = 50 and p2 = 0.2 at Tr2 = 100 give m = 1; at Tr = 70.71
            // the result is 0.1414, the geometric mean of the two values, as Tr is the geometric
            // mean of the two periods.
            double y = y1 + m * Math.Log(Tr / Tr1);
         
            // At Tr equal to Tr1 this returns p1, and at Tr2 it returns p2, so the interpolated
            // curve passes through both table points.
            return Math.Exp(y);
        }


        /// <summary>
        /// Reads coordinates, class of use and Vn out of the text and HTML of the page in wB1, then
        /// redraws the grid twice.
        /// </summary>
        public void disegna_PuntiMappa_old()
        {

            string Htmltag = "";
            // Throws if wB1 has no document or no "ag30" element, since InnerText is read straight
            // from the lookup.
            Htmltag = wB1.Document.GetElementById("ag30").InnerText;
            // When the first form has more than two children, the third child's text replaces the
            // "ag30" text as the source of the coordinates.
            if (wB1.Document.Forms[0].Children.Count > 2)
            {
                Htmltag = wB1.Document.Forms[0].Children[2].InnerText;
            }
            // The labels are stripped and "Long:" becomes "-", so the text is split into two parts
            // on that dash.
            Htmltag = Htmltag.Replace("Condizioni d'uso ", "");
            Htmltag = Htmltag.Replace("Lat:", "");
            Htmltag = Htmltag.Replace("Long:", "-");
            Htmltag = Htmltag.Replace(".", Virgoladecimale);

            string[] coordinate = Htmltag.Split('-');
            // Only a split into exactly two parts is parsed; the first part is stored as
            // longitudine and the second as latitudine. A negative coordinate adds a dash and a
            // third part, so nothing is set.
            if (coordinate.GetLength(0) == 2)
            {
                ProgettoL.ParametriCalcolo.longitudine = double.Parse(coordinate[0]);
                ProgettoL.ParametriCalcolo.latitudine = double.Parse(coordinate[1]);
            }
            carica_GD();

            wB1.Update();

            //Leggo il SelectedItem L1
            int Pos = 0;
            // The rest of the method scans the body HTML for "selected>" markers in order: the
            // first gives the class of use, the second gives Vn.
            Htmltag = wB1.Document.Body.InnerHtml;
            Pos = Htmltag.IndexOf("selected>");

            // Takes the two characters after the first marker; if the marker is missing, Pos is -1
            // and the read starts at index 8 of the HTML.
            string SelectedItem = Htmltag.Substring(Pos + 9, 2);
            // The two characters are compared with the Roman numerals; when none matches, cu keeps
            // its earlier value.
            switch (SelectedItem)
            {
                case "I":
                    ProgettoL.ParametriCalcolo.cu = 1;
                    break;
                case "II":
                    ProgettoL.ParametriCalcolo.cu = 2;
                    break;
                case "III":
                    ProgettoL.ParametriCalcolo.cu = 3;
                    break;
                case "IV":
                    ProgettoL.ParametriCalcolo.cu = 4;
                    break;
            }
            //------------------------------------------------------------------------
            Htmltag = Htmltag.Substring(Pos + 9, Htmltag.Length - Pos - 9);
            // Searches for the next marker in the HTML that follows the first one.
            Pos = Htmltag.IndexOf("selected>");

            ProgettoL.ParametriCalcolo.Vn = clFunctionsGen.func_converti_string_to_int(Htmltag.Substring(Pos + 9, 2));
            // Vn is read as two digits, or as three when the third character after the marker is
            // not "<", so 50 and 100 are both read whole.
            if (Htmltag.Substring(Pos + 11, 1) != "<")
            {
                ProgettoL.ParametriCalcolo.Vn = clFunctionsGen.func_converti_string_to_int(Htmltag.Substring(Pos + 9, 3));
            }
            // Moves past the second marker; the position found on the next line is not used
            // afterwards.
            Htmltag = Htmltag.Substring(Pos + 9, Htmltag.Length - Pos - 9);
            Pos = Htmltag.IndexOf("selected>");

            carica_GD();
        }


        /// <summary>
        /// Reads the coordinates shown on the map page in wB1 and asks the data page, in wB2, for
        /// the hazard values at that point. The values come back through Leggidati_wB2 when wB2
        /// finishes loading.
        /// </summary>
        public void importa_dati_googlemap()
        {
            // The cursor goes back to the default at the end of this method, right after the
            // navigation starts, not when the data arrives.
            Cursor.Current = Cursors.WaitCursor;

            #region - parametri sismici -

            string StrAppoggio = "";

            // Without a document in wB1 the method returns without a message;
            // salvaParametriSismiciNelProgettoToolStripMenuItem_Click relies on this when it
            // imports and saves at once.
            if (this.wB1.Document == null) { return; }
            // A document without the "lat" element means the page is not loaded or not reachable;
            // the user is told to wait, check the connection or type the data by hand.
            if (this.wB1.Document.GetElementById("lat") == null) {
                MessageBox.Show("impossibile caricare i parametri sismici. \n Attendere il caricamento dei dati o verificare la connessione a internet. \n\n Se non si dispone di una connessione a internet è necessario inserire manualmente i dati");
                return;
            }

            // The "lng" element is read without its own lookup check, so a page that has "lat" but
            // lacks "lng" throws here.
            StrAppoggio = wB1.Document.GetElementById("lat").InnerText;
            if (StrAppoggio!=null)
            {
                ProgettoL.ParametriCalcolo.latitudine = double.Parse(clFunctionsGen.kf_format_str_number(StrAppoggio));
            }
            StrAppoggio = wB1.Document.GetElementById("lng").InnerText;
            if (StrAppoggio != null)
            {
                ProgettoL.ParametriCalcolo.longitudine = double.Parse(clFunctionsGen.kf_format_str_number(StrAppoggio));
            }                                    
            // "0" is sent when the page has no "isola" element; otherwise the element's value
            // attribute is passed on as it is.
            string isola = "0";
            if (wB1.Document.GetElementById("isola") != null)
            {
                isola = wB1.Document.GetElementById("isola").GetAttribute("value");                    
            }
            
            string link = "https://www.mappe-sismiche.example/public/app/ingv/calcoladati.php?";
            // The comma-to-dot replace makes the query independent of the current culture: 12,34
            // under an Italian culture becomes 12.34.
            link += "lat=" + ProgettoL.ParametriCalcolo.latitudine.ToString().Replace(",", ".");
            link += "&lon=" + ProgettoL.ParametriCalcolo.longitudine.ToString().Replace(",", ".");
            link += "&Vr=" + ProgettoL.ParametriCalcolo.Vr.ToString();
            link += "&isola=" + isola;
            link += "&vis=pall";
            // wB2 is hidden, because its panel is collapsed in the constructor, and is used only
            // to fetch and hold the data page.
            wB2.Navigate(new Uri(link));

            Cursor.Current = Cursors.Default;

            #endregion - parametri sismici -
        }

        /// <summary>
        /// Handler for wB2 DocumentCompleted: fills MatrixParSis from the data page, interpolates,
        /// redraws the grid, clears wB2 and, when a save was requested, saves.
        /// </summary>
        private void Leggidati_wB2(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // The guard also catches the blank page loaded at the end of this method, whose
            // completion would otherwise start parsing again.
            if (wB2.Document == null || wB2.Document.GetElementById("ag30") == null) { return; }

            int i = 0;
                string StrAppoggio = "";
                #region - lettura dati TR=30  -	(ag50)
                i = 0;

                // Each value read below has its "." replaced by the culture's separator before
                // double.Parse, so "0.123" read under an Italian culture becomes "0,123" and
                // parses as 0.123.
                string VirgolaDecLoc = Virgoladecimale;
                // Row 0 takes the ag values from the elements "ag30" to "ag2475", one column per
                // return period in the order used by calcola_parametri_sismici. Every other
                // element is read without a lookup check, so a missing one throws.
                StrAppoggio = wB2.Document.GetElementById("ag30").InnerText;
                if (StrAppoggio != null)
                {
                    ProgettoL.ParametriCalcolo.MatrixParSis[i, 0] = double.Parse(StrAppoggio.Replace(".", VirgolaDecLoc));
                }
                StrAppoggio = wB2.Document.GetElementById("ag50").InnerText;
                if (StrAppoggio != null)
                {
                    ProgettoL.ParametriCalcolo.MatrixParSis[i, 1] = double.Parse(StrAppoggio.Replace(".", VirgolaDecLoc));
                }
                StrAppoggio = wB2.Document.GetElementById("ag72").InnerText;
                if (StrAppoggio != null)
                {
                    ProgettoL.ParametriCalcolo.MatrixParSis[i, 2] = double.Parse(StrAppoggio.Replace(".", VirgolaDecLoc));
                }
                StrAppoggio = wB2.Document.GetElementById("ag101").InnerText;
                if (StrAppoggio != null)
                {
                    ProgettoL.ParametriCalcolo.MatrixParSis[i, 3] = double.Parse(StrAppoggio.Replace(".", VirgolaDecLoc));
                }
                StrAppoggio = wB2.Document.GetElementById("ag140").InnerText;
                if (StrAppoggio != null)
                {
                    ProgettoL.ParametriCalcolo.MatrixParSis[i, 4] = double.Parse(StrAppoggio.Replace(".", VirgolaDecLoc));
                }
                StrAppoggio = wB2.Document.GetElementById("ag201").InnerText;
                if (StrAppoggio != null)
                {
                    ProgettoL.ParametriCalcolo.MatrixParSis[i, 5] = double.Parse(StrAppoggio.Replace(".", VirgolaDecLoc));
                }
                StrAppoggio = wB2.Document.GetElementById("ag475").InnerText;
                if (StrAppoggio != null)
                {
                    ProgettoL.ParametriCalcolo.MatrixParSis[i, 6] = double.Parse(StrAppoggio.Replace(".", VirgolaDecLoc));
                }
                StrAppoggio = wB2.Document.GetElementById("ag975").InnerText;
                if (StrAppoggio != null)
                {
                    ProgettoL.ParametriCalcolo.MatrixParSis[i, 7] = double.Parse(StrAppoggio.Replace(".", VirgolaDecLoc));
                }
                StrAppoggio = wB2.Document.GetElementById("ag2475").InnerText;
                if (StrAppoggio != null)
                {
                    ProgettoL.ParametriCalcolo.MatrixParSis[i, 8] = double.Parse(StrAppoggio.Replace(".", VirgolaDecLoc));
                }
                #endregion - lettura dati TR=30  -	(ag50)

                #region - lettura dati TR=30  -	(Fo)

                // Row 1 takes the Fo values from the elements "f030" to "f02475", in the same
                // column order.
                i = 1;

                StrAppoggio = wB2.Document.GetElementById("f030").InnerText;
                if (StrAppoggio != null)
                {
                    ProgettoL.ParametriCalcolo.MatrixParSis[i, 0] = double.Parse(StrAppoggio.Replace(".", VirgolaDecLoc));
                }

                StrAppoggio = wB2.Document.GetElementById("f050").InnerText;
                if (StrAppoggio != null)
                {
                    ProgettoL.ParametriCalcolo.MatrixParSis[i, 1] = double.Parse(StrAppoggio.Replace(".", VirgolaDecLoc));
                }

                StrAppoggio = wB2.Document.GetElementById("f072").InnerText;
                if (StrAppoggio != null)
                {
                    ProgettoL.ParametriCalcolo.MatrixParSis[i, 2] = double.Parse(StrAppoggio.Replace(".", VirgolaDecLoc));
                }

                StrAppoggio = wB2.Document.GetElementById("f0101").InnerText;
                if (StrAppoggio != null)
                {
                    ProgettoL.ParametriCalcolo.MatrixParSis[i, 3] = double.Parse(StrAppoggio.Replace(".", VirgolaDecLoc));
                }

                StrAppoggio = wB2.Document.GetElementById("f0140").InnerText;
                if (StrAppoggio != null)
                {
                    ProgettoL.ParametriCalcolo.MatrixParSis[i, 4] = double.Parse(StrAppoggio.Replace(".", VirgolaDecLoc));
                }

                StrAppoggio = wB2.Document.GetElementById("f0201").InnerText;
                if (StrAppoggio != null)
                {
                    ProgettoL.ParametriCalcolo.MatrixParSis[i, 5] = double.Parse(StrAppoggio.Replace(".", VirgolaDecLoc));
                }


                StrAppoggio = wB2.Document.GetElementById("f0475").InnerText;
                if (StrAppoggio != null)
                {
                    ProgettoL.ParametriCalcolo.MatrixParSis[i, 6] = double.Parse(StrAppoggio.Replace(".", VirgolaDecLoc));
                }

                StrAppoggio = wB2.Document.GetElementById("f0975").InnerText;
                if (StrAppoggio != null)
                {
                    ProgettoL.ParametriCalcolo.MatrixParSis[i, 7] = double.Parse(StrAppoggio.Replace(".", VirgolaDecLoc));
                }

                StrAppoggio = wB2.Document.GetElementById("f02475").InnerText;
                if (StrAppoggio != null)
                {
                    ProgettoL.ParametriCalcolo.MatrixParSis[i, 8] = double.Parse(StrAppoggio.Replace(".", VirgolaDecLoc));
                }
                #endregion - lettura dati TR=30  -	(Fo)

                #region - lettura dati Tc -	(Tc*)

                // Row 2 takes the Tc* values from the elements "tc30" to "tc2475", in the same
                // column order.
                i = 2;

                StrAppoggio = wB2.Document.GetElementById("tc30").InnerText;
                if (StrAppoggio != null)
                {
                    ProgettoL.ParametriCalcolo.MatrixParSis[i, 0] = double.Parse(StrAppoggio.Replace(".", VirgolaDecLoc));
                }

                StrAppoggio = wB2.Document.GetElementById("tc50").InnerText;
                if (StrAppoggio != null)
                {
                    ProgettoL.ParametriCalcolo.MatrixParSis[i, 1] = double.Parse(StrAppoggio.Replace(".", VirgolaDecLoc));
                }

                StrAppoggio = wB2.Document.GetElementById("tc72").InnerText;
                if (StrAppoggio != null)
                {
                    ProgettoL.ParametriCalcolo.MatrixParSis[i, 2] = double.Parse(StrAppoggio.Replace(".", VirgolaDecLoc));
                }

                StrAppoggio = wB2.Document.GetElementById("tc101").InnerText;
                if (StrAppoggio != null)
                {
                    ProgettoL.ParametriCalcolo.MatrixParSis[i, 3] = double.Parse(StrAppoggio.Replace(".", VirgolaDecLoc));
                }


                StrAppoggio = wB2.Document.GetElementById("tc140").InnerText;
                if (StrAppoggio != null)
                {
                    ProgettoL.ParametriCalcolo.MatrixParSis[i, 4] = double.Parse(StrAppoggio.Replace(".", VirgolaDecLoc));
                }

                StrAppoggio = wB2.Document.GetElementById("tc201").InnerText;
                if (StrAppoggio != null)
                {
                    ProgettoL.ParametriCalcolo.MatrixParSis[i, 5] = double.Parse(StrAppoggio.Replace(".", VirgolaDecLoc));
                }

                StrAppoggio = wB2.Document.GetElementById("tc475").InnerText;
                if (StrAppoggio != null)
                {
                    ProgettoL.ParametriCalcolo.MatrixParSis[i, 6] = double.Parse(StrAppoggio.Replace(".", VirgolaDecLoc));
                }

                StrAppoggio = wB2.Document.GetElementById("tc975").InnerText;
                if (StrAppoggio != null)
                {
                    ProgettoL.ParametriCalcolo.MatrixParSis[i, 7] = double.Parse(StrAppoggio.Replace(".", VirgolaDecLoc));
                }

                StrAppoggio = wB2.Document.GetElementById("tc2475").InnerText;
                if (StrAppoggio != null)
                {
                    ProgettoL.ParametriCalcolo.MatrixParSis[i, 8] = double.Parse(StrAppoggio.Replace(".", VirgolaDecLoc));
                }
                #endregion - lettura dati Tc -	(Tc*)

            //calcolo la pericolosità per i vari SLx
            calcola_parametri_sismici();

            //visualizza i parametri del progetto sulla maschera
            carica_GD();
            // Clears wB2 so the next completed page holds new data; the DocumentCompleted this
            // triggers is stopped by the guard at the top.
            wB2.Navigate("about:blank");
            // Set by salvaParametriSismiciNelProgettoToolStripMenuItem_Click, so the save waits
            // for the matrix that was just read.
            if (salvaDopoImportazione)
            {
                // The flag is cleared before salva_dati because salva_dati calls
                // importa_dati_googlemap, which loads wB2 again; with the flag already false that
                // next load does not save a second time.
                salvaDopoImportazione = false;
                salva_dati();
            }
        }


        //carica la griglia (maschera) dei dati sismici
        public void carica_GD()
        {
            //pulisce la masrschera
            PG2.Categories.Clear();

            //---------------------------------------------------------
            //categoria dati geografici
            XtremePropertyGrid.PropertyGridItem category = PG2.AddCategory("parametri sismici");
            //longitudine
            XtremePropertyGrid.PropertyGridItem item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "longitudine", ProgettoL.ParametriCalcolo.longitudine.ToString());
            // Each item's Tag is the key PG2_ValueChanged switches on, so a changed tag here needs
            // the same change there.
            item.Tag = "longitudine";
            //latitudine
            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "latitudine", ProgettoL.ParametriCalcolo.latitudine.ToString());
            item.Tag = "latitudine";
            //Vn
            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemEnum, "Vn", ProgettoL.ParametriCalcolo.Vn.ToString());
            item.Tag = "Vn";
            // The labels are for display only; the stored values are 10, 50 and 100, which
            // PG2_ValueChanged reads back as Vn.
            item.Constraints.Add("<=10",10);
            item.Constraints.Add(">=50", 50);
            item.Constraints.Add(">=100", 100);
            item.Value = ProgettoL.ParametriCalcolo.Vn;
            item.Description = "Vita utile della struttura \n vedi p.to .... NTC";
            //classe d'uso
            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemEnum, "classe d'uso", ProgettoL.ParametriCalcolo.Cluso.ToString());
            item.Constraints.Add("I", 1);
            item.Constraints.Add("II", 2);
            item.Constraints.Add("III", 3);
            item.Constraints.Add("IV", 4);
            item.Value = ProgettoL.ParametriCalcolo.Cluso;
            item.Description = "Classe d'uso della struttura \n vedi p.to .... NTC";
            item.Tag = "Cluso";
            //Vr
            double curVr = ProgettoL.ParametriCalcolo.Vr;
            // A positive Vrmod is the user's override of the computed Vr and is shown in its
            // place; zero means no override.
            if (ProgettoL.ParametriCalcolo.Vrmod > 0)
            {
                curVr = ProgettoL.ParametriCalcolo.Vrmod;
            }
            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "Vr", curVr.ToString());
            item.Tag = "Vr";
            item.Description = "Vita di riferimento della struttura";
            //categoria terreno
            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemEnum, "Cat. terreno", ProgettoL.ParametriCalcolo.CatTerr);
            // Soil categories A to E are stored as the numbers 1 to 5 in CatTerr.
            item.Constraints.Add("A", 1);
            item.Constraints.Add("B", 2);
            item.Constraints.Add("C", 3);
            item.Constraints.Add("D", 4);
            item.Constraints.Add("E", 5);
            item.Value = ProgettoL.ParametriCalcolo.CatTerr;
            item.Tag = "CatTerr";
            item.Description = "categoria del suolo di fondazione \n vedi D.M. 2008 Tab 3.2.II";
            //coeff topografico nSt
            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemEnum, "Coeff. Topog", ProgettoL.ParametriCalcolo.nSt);
            // T1 to T4 are stored as 0 to 3, which PG2_ValueChanged uses as an index into
            // St_arrVal.
            item.Constraints.Add("T1", 0);
            item.Constraints.Add("T2", 1);
            item.Constraints.Add("T3", 2);
            item.Constraints.Add("T4", 3);
            item.Value = ProgettoL.ParametriCalcolo.nSt;
            item.Tag = "nSt";
            item.Description = "coeff. topografico \n vedi D.M. 2008 Tab 3.2.IV";
            //coeff topografico St
            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "St", ProgettoL.ParametriCalcolo.St.ToString());
            // St is shown separately so it can be typed directly; choosing a T category overwrites
            // it with the table value.
            item.Value = ProgettoL.ParametriCalcolo.St;
            item.Tag = "St";
            item.Description = "coeff. topografico \n vedi D.M. 2008 Tab 3.2.IV";
            category.Expanded = true;

            //---------------------------------------------------------
            //categoria stato limite di operatività - SLO
            category = PG2.AddCategory("SLO");
            //Tr
            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "Tr", ProgettoL.ParametriCalcolo.Tr[0]);
            // The limit-state rows carry tags that have no case in PG2_ValueChanged, so editing
            // them only rebuilds the grid and starts a new import, which replaces the edit with
            // the stored values.
            item.Tag = "TrSLO";
            //Ag
            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "ag", Math.Round(ProgettoL.ParametriCalcolo.AgSLO, 3).ToString());
            item.Tag = "AgSLO";
            //F0
            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "Fo", Math.Round(ProgettoL.ParametriCalcolo.F0[0], 4).ToString());
            // SLO's Fo and Tc* are rounded to four decimals, the other limit states' to three; ag
            // is rounded to three everywhere.
            item.Tag = "FoSLO";
            //Tc*
            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "Tc*", Math.Round(ProgettoL.ParametriCalcolo.Tcstar[0], 4).ToString());
            item.Tag = "TcSLO";
            category.Expanded = true;

            //---------------------------------------------------------
            //categoria stato limite di danno - SLD
            category = PG2.AddCategory("SLD");
            //Tr
            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "Tr", ProgettoL.ParametriCalcolo.Tr[1]);
            item.Tag = "TrSLD";
            //Ag
            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "ag", Math.Round(ProgettoL.ParametriCalcolo.AgSLD, 3).ToString());
            item.Tag = "AgSLD";
            //F0
            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "Fo", Math.Round(ProgettoL.ParametriCalcolo.F0[1], 3).ToString());
            item.Tag = "FoSLD";
            //Tc*
            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "Tc*", Math.Round(ProgettoL.ParametriCalcolo.Tcstar[1], 3).ToString());
            item.Tag = "TcSLD";
            category.Expanded = true;

            //---------------------------------------------------------
            //categoria stato limite di salvaguardia della vita - SLV
            category = PG2.AddCategory("SLV");
            //Tr
            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "Tr", ProgettoL.ParametriCalcolo.Tr[2]);
            item.Tag = "TrSLV";
            //Ag
            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "ag", Math.Round(ProgettoL.ParametriCalcolo.AgSLV, 3).ToString());
            item.Tag = "AgSLV";
            //F0
            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "Fo", Math.Round(ProgettoL.ParametriCalcolo.F0[2], 3).ToString());
            item.Tag = "FoSLV";
            //Tc*
            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "Tc*", Math.Round(ProgettoL.ParametriCalcolo.Tcstar[2], 3).ToString());
            item.Tag = "TcSLV";
            category.Expanded = true;

            //---------------------------------------------------------
            //categoria stato limite di prevenzione disesto - SLC
            category = PG2.AddCategory("SLC");
            //Tr
            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "Tr", ProgettoL.ParametriCalcolo.Tr[3]);
            item.Tag = "TrSLC";
            //Ag
            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "ag", Math.Round(ProgettoL.ParametriCalcolo.AgSLC, 3).ToString());
            item.Tag = "AgSLC";
            //F0
            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "Fo", Math.Round(ProgettoL.ParametriCalcolo.F0[3], 3).ToString());
            item.Tag = "FoSLC";
            //Tc*
            item = category.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "Tc*", Math.Round(ProgettoL.ParametriCalcolo.Tcstar[3], 3).ToString());
            item.Tag = "TcSLC";
            category.Expanded = true;
        }

        /// <summary>
        /// Attached in InitializeComponent; the body is empty.
        /// </summary>
        private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        /// <summary>
        /// The menu item that calls this is hidden in InitializeComponent.
        /// </summary>
        private void caricaMappaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            carica_googlemap("");
        }

        /// <summary>
        /// Reads the current map position and fetches its hazard data without reloading the map
        /// page.
        /// </summary>
        private void disegnaMappaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            importa_dati_googlemap();
        }

        /// <summary>
        /// Calls inizializza again after the constructor has already done so, so ProgettoL is
        /// copied from the project and the map is loaded a second time.
        /// </summary>
        private void frmMappaINGV_Load(object sender, EventArgs e)
        {
            inizializza();                       

            string message="L'applicazione utilizza le funzioni googlemaps per la geolocalizzazione del sito.\n";
            message+= "La visualizzazione delle mappe potrebbe essere momentanemente non disponibile (in fase di aggiornamento) ma tutte le funzioni di ricerca e determinazione dei parametri sismici ";
            message += "nell'applicazione sono funzionanti (è sufficiente digitare l'indirizzo o le informazioni di ricerca del sito per ottenere i parametri ";
            message += "sismici aggiornati).\n\n";
            message += "E' possibile aprire la pagina anche direttamente nel browser predefinito in modo da visualizzare le mappe e ricavare le coordinate geografiche del sito, ";
            message += "che andranno poi inserite manualmente nella maschera dati dei parametri sismici.\n\n";
            message += "Vuoi aprire l'applicazione anche nel browser per visualizzare le mappe?\n\n";
            message += "  - NO : apre solo l'applicazione interna\n\n";
            message += "  - SI : apre anche la pagina web sul browser (per ricavare le coordinate del sito)\n\n";

            // Yes also opens the map page in the default browser; No keeps only the page inside
            // the form.
            DialogResult result = MessageBox.Show(message, "mappe sismiche e parametri sismici", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                #region - Calcolo Latitudine e longitudine -
                // The same formatting as carica_googlemap, so both pages get the same coordinates.
                string LatitudineApp = clFunctionsGen.kf_format_str_number(ProgettoL.ParametriCalcolo.latitudine.ToString());
                string LongitudineApp = clFunctionsGen.kf_format_str_number(ProgettoL.ParametriCalcolo.longitudine.ToString());
                #endregion - Calcolo Latitudine e longitudine -

                string link = "https://www.mappe-sismiche.example/public/app/ingv/mappa5.php?";
                link += "lat=" + LatitudineApp.Replace(",", ".");
                link += "&lon=" + LongitudineApp.Replace(",", ".");
                link += "&Vn=" + clFunctionsGen.kf_format_str_number(ProgettoL.ParametriCalcolo.Vn.ToString());
                link += "&cu=" + clFunctionsGen.kf_format_str_number(ProgettoL.ParametriCalcolo.cu.ToString());
                link += "&q=" + clFunctionsGen.kf_format_str_number(ProgettoL.ParametriCalcolo.q.ToString());
                link += "&Vr=" + ProgettoL.ParametriCalcolo.Vr.ToString();
                // Only the external page gets this extra parameter; the address built in
                // carica_googlemap lacks it.
                link += "&sw=legno";

                // Process.Start with an address string opens it through the shell in the default
                // browser.
                System.Diagnostics.Process.Start(link);
            }
        }

        //modifica delle proprietà
        private void PG2_ValueChanged(object sender, AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEvent e)
        {
            // Items without a Tag are ignored.
            if (e.item.Tag == null) { return; }

            double temp = 0;
            // Each case updates ProgettoL and, where the page has a matching field, copies the
            // value into the map page; after the switch the grid is redrawn and a new import
            // starts.
            string tag = e.item.Tag.ToString();
            switch (tag)
            {
                // A new coordinate reloads the map page at that point; its completion imports
                // again through cursor_default.
                case "longitudine":
                    // Parsing goes through kf_format_str_number first; text double.Parse cannot
                    // read throws out of this handler.
                    temp = double.Parse(clFunctionsGen.kf_format_str_number(e.item.Value.ToString()));
                    ProgettoL.ParametriCalcolo.longitudine = temp;
                    carica_googlemap("");
                    break;
                case "latitudine":
                    temp = double.Parse(clFunctionsGen.kf_format_str_number(e.item.Value.ToString()));
                    ProgettoL.ParametriCalcolo.latitudine = temp;
                    carica_googlemap("");
                    break;
                // Changing the class of use clears any manual Vr, so the grid goes back to the
                // project's computed Vr.
                case "Cluso":
                    ProgettoL.ParametriCalcolo.Cluso = clFunctionsGen.func_converti_string_to_int(e.item.Value.ToString());
                    ProgettoL.ParametriCalcolo.Vrmod = 0;
                    // The page fields are written only when the page loaded in wB1 has them.
                    campo_pagina("cu", e.item.Value.ToString());
                    campo_pagina("Vr", ProgettoL.ParametriCalcolo.Vr.ToString());

                    break;
                // A change of Vn also clears the manual Vr, as for the class of use.
                case "Vn":
                    ProgettoL.ParametriCalcolo.Vn = clFunctionsGen.func_converti_string_to_int(e.item.Value.ToString());
                    ProgettoL.ParametriCalcolo.Vrmod = 0;
                    campo_pagina("Vn", e.item.Value.ToString());
                    campo_pagina("Vr", ProgettoL.ParametriCalcolo.Vr.ToString());
                    break;
                // A positive value becomes the override in Vrmod; zero or a negative value leaves
                // Vrmod unchanged but is still written into the page's "Vr" field.
                case "Vr":
                    temp = double.Parse(e.item.Value.ToString());
                        if (temp > 0)
                        {
                            ProgettoL.ParametriCalcolo.Vrmod = temp;                           
                        }
                    campo_pagina("Vr", temp.ToString());
                    break;
                case "CatTerr":
                    ProgettoL.ParametriCalcolo.CatTerr = clFunctionsGen.func_converti_string_to_int(e.item.Value.ToString());
                    campo_pagina("CatTerr", e.item.Value.ToString());

                    break;
                // The chosen T category selects St from St_arrVal; for T3, stored as 2, St becomes
                // St_arrVal[2].
                case "nSt":
                    ProgettoL.ParametriCalcolo.nSt = clFunctionsGen.func_converti_string_to_int(e.item.Value.ToString());
                    ProgettoL.ParametriCalcolo.St = ProgettoL.ParametriCalcolo.St_arrVal[ProgettoL.ParametriCalcolo.nSt];
                    campo_pagina("cTopog", ProgettoL.ParametriCalcolo.St.ToString());
                    break;
                // A typed St is kept as it is and does not change nSt, so the category and St can
                // differ.
                case "St":
                    ProgettoL.ParametriCalcolo.St = double.Parse(e.item.Value.ToString());
                    campo_pagina("cTopog", e.item.Value.ToString());
                    break;
            }


            // The grid is rebuilt from ProgettoL, so edits the switch ignored are replaced by the
            // stored values.
            carica_GD();
            // The import re-reads the coordinates from the map page; with no page loaded it
            // returns without a request.
            importa_dati_googlemap();
        }

        // A field of the map page, when the page is loaded (without a connection there is none).
        private void campo_pagina(string id, string valore)
        {
            // Writes the page field only when wB1 has a document containing that element; with no
            // connection there is no page and nothing is written.
            if (wB1.Document != null && wB1.Document.GetElementById(id) != null) wB1.Document.GetElementById(id).InnerText = valore;
        }

        /// <summary>
        /// Attached in InitializeComponent; the body is empty.
        /// </summary>
        private void PG2_PropertySortChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Asks whether to save before closing: Yes saves then closes, No closes without saving,
        /// Cancel keeps the form open.
        /// </summary>
        private void chiudiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string message = "";
            message += "Vuoi salvare i dati della mappa come parametri sismici del progetto?";


            DialogResult result1 = MessageBox.Show(message, "warning", MessageBoxButtons.YesNoCancel);
            if (result1 == DialogResult.No)
            {
                this.Close(); ;
            }
            if (result1 == DialogResult.Yes)
            {
                // salva_dati copies ProgettoL as it stands now; the import it starts finishes
                // after the form has been told to close.
                salva_dati();
                this.Close();
            }
        }

        /// <summary>
        /// Attached in InitializeComponent; clicking the address box has no effect.
        /// </summary>
        private void DisegnaMappatoolStripLink_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Saves ProgettoL into the project, either as it stands or after a fresh import from the
        /// current map position.
        /// </summary>
        private void salvaParametriSismiciNelProgettoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string message = "";
            message += "Vuoi aggiornare i parametri sismici relativi alla posizione attuale?";
            // No saves the values as they stand. Yes starts a new import from the map and saves
            // once its data has loaded.
            DialogResult result1 = MessageBox.Show(message, "warning", MessageBoxButtons.YesNoCancel);
            if (result1 == DialogResult.No)
            {
                salva_dati();
            }
            if (result1 == DialogResult.Yes)
            {
                // With the map page loaded, the save is deferred: the flag makes Leggidati_wB2
                // call salva_dati once the wB2 data has been read.
                if (this.wB1.Document != null && this.wB1.Document.GetElementById("lat") != null)
                {
                    salvaDopoImportazione = true;
                    importa_dati_googlemap();
                }
                else
                {
                    // Without a loaded page the import returns at once, so salva_dati saves the
                    // values ProgettoL already holds.
                    importa_dati_googlemap();
                    salva_dati();
                }
            }
        }

    }
}
