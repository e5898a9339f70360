/*
 * Checks and repairs the wall's XLam segment list against its openings, merges studs with
 * log-house joints, splits the wall into blocks, rebuilds the wall ends from grid lines and
 * offsets, places tie/hold-down pairs per pier, gathers floor connection data and totals the load
 * weights. The methods share state on the wall object: Arr_Lx (one row per pier, recomputed by
 * verifica_aperture), Aperture, PosMontanti, XLam.ListTratti and extradata. Several steps talk to
 * the user through Yes/No message boxes and change the lists in place when the answer is Yes.
 * Other checks write notes through xml_add_msg_marked instead. Lengths appear to be in
 * millimetres, since messages divide by 10 to show cm and by 1000 to show m.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;


namespace ixraVel
{
    public partial class clParete_PlatformFrame
    {
        /// <summary>
        /// Each segment is a double array whose [0] and [1] are its start and end x along the wall.
        /// The method checks them against the wall length b and the openings, and proposes each
        /// correction in a dialog. It returns with nothing changed when XLam or its list is null.
        /// </summary>
        public void controlla_ListTratti()
        {
            if (this.XLam == null) { return; }
            if (this.XLam.ListTratti == null) { return; }
            double xin, xfin;
            string msg;
            int nt, nt1, i; //num tratti
            DialogResult DR;
            bool bisTrue;
            double x;
            // An empty list gets a single segment covering the whole wall, 0..b, and none of the
            // later checks run.
            if (this.XLam.ListTratti.Count == 0)
            {
                this.XLam.ListTratti.Add(new double[] { 0, this.b, 0, 0, 0 });
                return;
            }

            xin = 0; xfin = 0;

            msg = "";

            // Arr_Lx is recomputed when it is null, has no rows, or has a single row whose [0,0]
            // is -1. Its row count nt is the number of piers the openings produce.
            if (this.Arr_Lx == null) { this.verifica_aperture(); }
            if (this.Arr_Lx.GetLength(0) == 0) { this.verifica_aperture(); }
            if (this.Arr_Lx.GetLength(0) == 1)
            {
                if (this.Arr_Lx[0, 0] == -1) { this.verifica_aperture(); }
            }

            // numero di tratti che servirebbero in base alle aperture
            nt = this.Arr_Lx.GetLength(0);

            //cerca tratti assenti mancanti nel XLAM TRATTI
            nt1 = this.XLam.ListTratti.Count;

            // On a restore import of a tipo 2 wall the list is rebuilt rather than checked. Only
            // openings with y <= 5, which start at floor level, split the wall, taken in the order
            // they are stored. Example: b=5000 and one opening x=1000, b=900, y=0 give [0,1000]
            // and [1900,5000]. An opening with y=800 would not split it.
            if (frmMain.Progetto.stampe_import_tipo == -1 &&
                tipo == 2)
            {
                //disabilitato controllo tratti input restore
                this.XLam.ListTratti = new List<double[]> { };

                foreach (clApertura ap in this.Aperture)
                {
                    xfin = ap.x;
                    if (ap.y <= 5) //sla soglia
                    {
                        this.XLam.ListTratti.Add(new double[] { xin, xfin, 0, 0, 0, 0 });
                        xin = ap.x + ap.b;
                    }
                }
                this.XLam.ListTratti.Add(new double[] { xin, this.b, 0, 0, 0, 0 });

                nt = this.Arr_Lx.GetLength(0);

                return;
            }



            //ctrl 0 inizio tratti estrem non degeneri
            for (i = this.XLam.ListTratti.Count - 1; i >= 0; i--)
            {
                if (this.XLam.ListTratti[i] == null)
                {
                    this.XLam.ListTratti.RemoveAt(i);
                }
                else if (this.XLam.ListTratti[i].Length < 2)
                {
                    this.XLam.ListTratti.RemoveAt(i);
                }
                else
                {

                    xin = this.XLam.ListTratti[i][0];
                    xfin = this.XLam.ListTratti[i][1];

                    // controllo x iniziale tratto inziale
                    if (i == 0)
                    {
                        if (xin != 0)
                        {
                            msg = "Attenzione! Il tratto iniziale della parete " + this.numero.ToString() + " non inizia dall'origine:\n";
                            msg += " - lungh. totale parete " + (this.b / 10f).ToString("0.000") + " cm\n";
                            msg += " - tratto in. " + (i + 1).ToString() + ":\n";
                            msg += " punto iniziale : x=" + ((xin) / 1000f).ToString("0.00") + " m \n\n";

                            msg += "Vuoi autocorrezione automatica x,in = " + (0).ToString("0.00") + " m?";

                            DR = MessageBox.Show(msg, "controllo tratti Xlam", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (DR == DialogResult.Yes)
                            {
                                this.XLam.ListTratti[i][0] = 0;
                                xin = 0;
                            }
                        }
                    }

                    // controllo x iniziale tratto finale
                    if (i == (this.XLam.ListTratti.Count - 1))
                    {
                        if (xfin != this.b)
                        {




                            //verificasola coincidenza con limite aperture  2022 
                            bisTrue = true;
                            // An end within 10 of some opening's right edge is accepted as it
                            // stands, with no prompt.
                            foreach (clApertura ap in this.Aperture)
                            {
                                if (Math.Abs(xfin - (ap.x + ap.b)) <= 10)
                                {
                                    bisTrue = false;
                                    break;
                                }
                            }
                            //forza la coincidenza 2020
                            if (Math.Abs(xfin - this.b) <= 10)
                            {
                                xfin = this.b;
                                this.XLam.ListTratti[i][1] = this.b;
                                bisTrue = false;
                            }
                            //forza per import restore
                            if (tipo == 2 && frmMain.Progetto.stampe_import_tipo == -1)
                            {
                                xfin = this.b;
                                this.XLam.ListTratti[i][1] = this.b;
                                bisTrue = false;
                            }

                            if (bisTrue)
                            {

                                msg = "Attenzione! Il tratto finale della parete " + this.numero.ToString() + " non coincide con la lunghezza della parete:\n";
                                msg += " - lungh. totale parete " + (this.b / 10f).ToString("0.000") + " cm\n";
                                msg += " - tratto fin. " + (i + 1).ToString() + ":\n";
                                msg += " punto finale : x=" + ((xfin) / 1000f).ToString("0.00") + " m \n\n";

                                msg += "Vuoi autocorrezione automatica x,fin = " + (this.b / 1000f).ToString("0.00") + " m?";

                                DR = MessageBox.Show(msg, "controllo tratti Xlam", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (DR == DialogResult.Yes)
                                {
                                    this.XLam.ListTratti[i][1] = this.b;
                                    xfin = this.b;
                                }
                            }


                        }
                    }

                    // A segment whose end is not past its start gets a proposed end: the first
                    // opening in list order with left edge >= xfin and right edge >= xin. Example:
                    // xin=2000, xfin=1500 and an opening x=2500, b=900 propose 2500. With no such
                    // opening, or on the last segment, b is proposed.
                    if (xfin <= xin)
                    {
                        //cerca xfin se definito non corretto
                        x = -1;
                        foreach (clApertura ap in this.Aperture)
                        {
                            if (ap.x >= xfin)
                            {
                                if (ap.x + ap.b >= xin)
                                {
                                    x = ap.x;
                                    break;
                                }
                            }
                        }
                        //default a limiti parete 2022
                        if (x == -1 || i == this.XLam.ListTratti.Count - 1) { x = this.b; }

                        msg = "Attenzione! Alcuni tratti della parete " + this.numero.ToString() + " non risultano definiti correttamente:\n";
                        msg += " - lungh. totale parete " + (this.b / 10f).ToString("0.000") + " cm\n";
                        msg += " - tratto " + (i + 1).ToString() + ":\n";
                        msg += " punto finale : x=" + ((xfin) / 1000f).ToString("0.00") + " <= xin = " + ((xin) / 1000f).ToString("0.00") + " m \n\n";

                        msg += "Vuoi autocorrezione automatica x,fin = " + (x / 1000f).ToString() + " m?";

                        DR = MessageBox.Show(msg, "controllo tratti Xlam", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (DR == DialogResult.Yes)
                        {
                            this.XLam.ListTratti[i][1] = x;
                        }
                    }
                }
            }

            // When the number of segments differs from the number of piers, segments that overlap
            // no opening are collected as candidate openings to add.
            nt1 = 0;
            if (this.XLam.ListTratti != null) { nt1 = this.XLam.ListTratti.Count; }
            if (nt1 > 0 && nt1 != nt)
            {
                List<clApertura> l_ap = new List<clApertura> { };

                //controllo aperture in tratti non dichiarati 2022
                foreach (double[] vt in this.XLam.ListTratti)
                {
                    bisTrue = false;

                    xin = vt[0];
                    xfin = vt[1];
                    foreach (clApertura ap in this.Aperture)
                    {
                        if (Math.Round(ap.x + ap.b) >= Math.Round(xin))
                        {
                            if (Math.Round(ap.x) <= Math.Round(xfin))
                            {
                                bisTrue = true;
                                break;
                            }
                        }
                    }
                    // The candidate opening spans the segment itself, from y=0 up to the lower of
                    // the wall heights at its two ends. Segments starting at x=0 and those with
                    // negative length are skipped. A zero-length segment gets width 10.
                    if (bisTrue == false)
                    {
                        clApertura ap1 = new clApertura();
                        ap1.x = xin;
                        if (ap1.x != 0)
                        {
                            ap1.b = xfin - xin;
                            if (ap1.b >= 0)
                            {
                                if (ap1.b == 0) { ap1.b = 10; }
                                ap1.y = 0;
                                ap1.h = Math.Min(h_x(xfin), h_x(xin));

                                l_ap.Add(ap1);
                            }
                        }
                    }
                }

                //appunto
                string msg_ap = "";
                foreach (clApertura ap1 in l_ap)
                {
                    msg_ap += "- apertura: x=" + (ap1.x / 10).ToString("0.0") + " cm ; b = " + (ap1.b / 10f).ToString("0.0") + " cm ; y = " + (ap1.y / 10).ToString("0.0") + " cm ; h = " + (ap1.h / 10).ToString("0.0") + " cm \n";
                }

                // The marker in extradata records an earlier No. While it is present the mismatch
                // is logged and the method returns without asking again. When no candidates exist
                // there is no dialog and no marker.
                string sMarker = "|chkListTratti:NO|";

                msg = "Attenzione! Il numero di tratti in cui è suddivisa la parete " + this.numero.ToString() + " nel modello originario da cui sono importati i dati ";
                msg += "(" + nt1.ToString() + ") non corrisponde con il numero di maschi definiti in base alle aperture presenti (" + nt.ToString() + ").\n";
                if( extradata.Contains(sMarker))
                {
                    msg+= "(Precedentemente è stato scelto di non adeguare le aperture ai tratti di parete)\n  " + msg_ap;
                    xml_add_msg_marked(msg, "controllo_tratti", "controllo congruenza tratti-maschi", "verifiche", false);
                    return;
                }

                if (l_ap.Count > 0)
                {
                    msg += "\n\n Vuoi aggiungere in automatico le seguenti aperture?\n\n" + msg_ap;

                    DR = MessageBox.Show(msg, "controllo tratti Xlam", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (DR == DialogResult.Yes)
                    {
                        // Each added opening is numbered from get_numero_apertura_new before being
                        // added, one after another.
                        foreach (clApertura ap1 in l_ap)
                        {
                            ap1.numero = this.get_numero_apertura_new();
                            this.Aperture.Add(ap1);

                        }
                    }
                    else
                    {
                        extradata += sMarker;
                    }
                }
            }
        }

        /// <summary>
        /// Runs only for tipo 0 walls with log-house joints. PosMontanti rows hold [0] centre x,
        /// [4] a value copied from the joint's [3] and [5] width. Maschiature rows hold [0] centre
        /// and [1] width.
        /// </summary>
        public void PF_verifica_posMontanti_intersezioni()
        {

            if (this.loghouse == null) { return; }
            if (this.tipo != 0) { return; }
            if (this.loghouse.Maschiature.Count == 0) { return; }
            double xa = 0, xb = 0, xA = 0, xB = 0, lmont = 0, lmasc = 0;

            List<double[]> ls = this.ListBlocchi(false);
            double bint, bext;

            foreach (double[] ar in this.PosMontanti)
            {
                // larghezza montante
                lmont = ar[5] / 2d;
                // A stud with no positive width uses the default stud width montante.b.
                if (ar[5] <= 0) { lmont = this.montante.b / 2; }
                xa = ar[0] - lmont;
                xb = ar[0] + lmont;

                foreach (double[] am in this.loghouse.Maschiature)
                {
                    //larghezza maschio ef
                    lmasc = am[1] / 2d;
                    // A joint with no positive width takes the stud's current half-width.
                    if (lmasc <= 0)
                    {
                        lmasc = lmont;
                    }

                    xA = am[0] - lmasc;
                    xB = am[0] + lmasc;

                    // The overlap test is strict, so touching edges do not merge. Example: a stud
                    // 950..1050 and a joint 1030..1090 merge to width 140, centred at 1020. Later
                    // joints are tested against the widened stud.
                    if (xb > xA)
                    {
                        if (xa < xB)
                        {
                            bext = Math.Max(xB, xb) - Math.Min(xa, xA);

                            //traslo e cambio larghezza 
                            ar[0] = (Math.Max(xB, xb) + Math.Min(xa, xA)) / 2d;
                            ar[5] = bext;
                            ar[4] = am.Length > 3 ? am[3] : 0; // rows read from file hold 3 values
                        }
                    }
                }
            }

            // aggiungo montanti mancanti per i maschi ef


            xa = -1; xb = 0;
            // Second pass: each joint with no stud whose centre lies closer than the sum of the
            // two half-widths gets a new six-value stud row: centre, trave.b, rounded wall height
            // at that x, 0, the joint's [3] or 0, and the joint width.
            foreach (double[] am in this.loghouse.Maschiature)
            {

                //larghezza maschio ef
                lmasc = am[1] / 2d;
                if (lmasc <= 0)
                {
                    // At this point lmont still holds the half-width from the last stud handled in
                    // the previous loop.
                    lmasc = lmont;
                }

                xA = am[0] - lmasc;
                xB = am[0] + lmasc;

                bint = -1;

                foreach (double[] ar in this.PosMontanti)
                {
                    // larghezza montante
                    lmont = ar[5] / 2d;
                    if (ar[5] <= 0) { lmont = this.montante.b / 2; }
                    xa = ar[0] - lmont;
                    xb = ar[0] + lmont;

                    if (Math.Abs(ar[0] - am[0]) < lmont + lmasc)
                    {
                        bint = ar[0];
                        break;
                    }
                }

                if (bint == -1)
                {
                    this.PosMontanti.Add(new double[] {
                        am[0], this.trave.b, Math.Round(this.h_x(am[0]),0), 0 , am.Length > 3 ? am[3] : 0, am[1]});
                }
            }
        }

        /// <summary>
        /// Returns rows of [start, end, length] that split the wall into blocks of at most
        /// L_max_parete. When breport is true and the blocks cannot be kept, the reason is logged.
        /// </summary>
        public List<double[]> ListBlocchi(bool breport)
        {
            List<double[]> ls = new List<double[]> { };
            string msg;

            // A projection below -L_max_parete is reset to 0 on the loghouse object itself, so the
            // change persists.
            if (this.loghouse.log_sporgenti_dL < -this.L_max_parete) { this.loghouse.log_sporgenti_dL = 0; } 

            //bordi con sporgenze
            if (this.loghouse.log_sporgenti_dL > 0 && this.loghouse.log_sporgenti_dL < this.b)
            {
                ls.Add(new double[] { 0, this.loghouse.log_sporgenti_dL, this.loghouse.log_sporgenti_dL });
            }

            //blocchi regolari
            double x = 0;
            double old_x = 0;
            if (ls.Count > 0) { old_x = ls[0][1]; }

            if (this.L_max_parete > 0)
            {
                x = this.loghouse.log_sporgenti_dL;
                
                // Block ends step by L_max_parete from the projection, and the last block is
                // clipped to b. Example: b=7000, dL=500, L=3000 give [0,500], [500,3500],
                // [3500,6500], [6500,7000]. A negative dL shortens the first block: dL=-1000 gives
                // [0,2000].
                while (true)
                {
                    x += this.L_max_parete;

                    if(x> b)
                    {
                        x = b;
                        ls.Add(new double[] { old_x, x, x - old_x });
                        old_x = x;
                        break;
                    }
                    else
                    {
                        ls.Add(new double[] { old_x, x, x - old_x });
                        old_x = x;
                    }

                   
                }
                if (x < b)
                {
                    ls.Add(new double[] { old_x, b, b - old_x });
                }

            }

            //nessun oggetto
            if (ls.Count == 0) { ls.Add(new double[] { 0, b, b }); }



            //ctrl intersezioni xx discad!!
            int iT = 0;
            // Only runs when there are at least two blocks. Any opening that only partly falls
            // within a block, so that it straddles a block edge, discards the split and leaves a
            // single block [0, b, b]. iT stops the outer loop after the first such opening.
            foreach (clApertura ap in this.Aperture)
            {
                if (ls.Count < 2) { break; }
                foreach (double[] a in ls)
                {
                    if (ap.x >= a[1]) { continue; }
                    if (ap.x + ap.b <= a[0]) { continue; }
                    if (ap.x + ap.b <= a[1])
                    {
                        if (ap.x >= a[0]) { continue; }
                    }

                    //separazione blocchi
                    if (breport)
                    {

                        msg = "Attenzione! Impossibile eseguire la suddivisione in blocchi da "+(this.L_max_parete/10).ToString() +" cm della parete ";
                        msg += "perchè alcune aperture attraversano 2 blocchi affiancati.\nModificare le dimensioni massima dei blocchi nei dati della parete tipo ('L.blocchi')";
                        msg += "o la dimensione del primo blocco nei dati della parete ('L.iniziale').";

                        xml_add_msg_marked(msg, "blocchi", "suddivisione in blocchi", "verifica", true);
                    }

                    //azzero suddivisione in blocchi
                    ls.Clear();
                    ls.Add(new double[] { 0, b, b });
                    iT = 1;
                    break;
                }
                if (iT > 0) { break; }
            } //fine ctrl

            return ls;

        }

        /// <summary>
        /// Pin and Pfin are [x, y, z]. A wall with zero length is first given Pfin at distance b
        /// along x. When filo_in and filo_fin are the same reference, including both null, the
        /// geometry is left untouched.
        /// </summary>
        public void func_geometria_da_fili()
        {
            double L = Math.Round(Math.Sqrt(Math.Pow(this.Pin[0] - this.Pfin[0], 2) + Math.Pow(this.Pin[1] - this.Pfin[1], 2)), 0);
            if (Math.Round(L, 0) == 0)
            {
                this.Pfin = new double[] { this.Pin[0] + this.b, this.Pin[1], this.Pfin[2] };
            }
            if (object.ReferenceEquals(this.filo_in, this.filo_fin))
            {
                return;
            }

            //usa i fili
            double[] in1 = { Pin[0], Pin[1] };
            // The base line runs between the grid line positions, or the wall's own ends where a
            // grid line is null.
            if (filo_in != null)
            { in1 = new double[] { filo_in.x, filo_in.y }; }
            double[] fin1 = { Pfin[0], Pfin[1] };
            if( filo_fin != null)
            { fin1 = new double[] { filo_fin.x, filo_fin.y }; }

            double alfafilo = clFunctionsGen.geomAngle(in1, fin1);

            double bfili = clFunctionsGen.geomDistance(in1, fin1);
            // Coinciding grid lines produce a warning and a zero angle, except for tags "std" and
            // "new". For "new" the computed angle is kept silently.
            if (bfili < 0.0001 && tag != "std" && filo_fin != null && filo_in != null)
            {
                if (tag != "new")
                {

                    MessageBox.Show("Impossibile determinare la geometria della parete " + this.numero.ToString() + " : \n fili iniziale e finale coincidenti", "geom. parete", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    alfafilo = 0;
                }
            }

            //usa i fili
            if (filo_in != null)
            {
                // The start is moved along the line by scostamenti_fili[0] and perpendicular to it
                // by [1]. Subtracting pi/2 shows the angle is in radians. If this throws, the user
                // is told and Pin keeps its earlier value.
                try
                {
                    double[] in2 = clFunctionsGen.geomPolar(in1, alfafilo, scostamenti_fili[0]);
                    in2 = clFunctionsGen.geomPolar(in2, alfafilo - 90 / 180.0 * Math.PI, scostamenti_fili[1]);
                    Pin = new double[] { Math.Round(in2[0], 2), Math.Round(in2[1], 2), Pin[2] };
                }
                catch (Exception)
                {

                    MessageBox.Show("Errore in fase di calcolo della geometria da fili per la parete " + this.numero.ToString(), "geometria da fili", MessageBoxButtons.OK, MessageBoxIcon.Hand);


                }

            }

            // The end uses offsets [2] and [3] in the same way. Its z is taken from Pin.
            if (filo_fin != null)
            {
                double[] fin2 = clFunctionsGen.geomPolar(fin1, alfafilo, scostamenti_fili[2]);
                fin2 = clFunctionsGen.geomPolar(fin2, alfafilo - 90 / 180.0 * Math.PI, scostamenti_fili[3]);
                Pfin = new double[] { Math.Round(fin2[0], 2), Math.Round(fin2[1], 2), Pin[2] };
            }


            // b is updated only when the new rounded length is positive. alfa and the midpoint Pg
            // are always recomputed from the final ends.
            L = Math.Round(Math.Sqrt(Math.Pow(this.Pin[0] - this.Pfin[0], 2) + Math.Pow(this.Pin[1] - this.Pfin[1], 2)), 0);
            if (Math.Round(L, 0) > 0)
            {
                this.b = L;
            }





            this.alfa = clFunctionsGen.geomAngle(this.Pin, this.Pfin);
            this.Pg = clFunctionsGen.geomMidPoint(this.Pin, this.Pfin);





        }

        /// <summary>
        /// Builds PosTieHoldDown with one [left x, right x, h, r] row per Arr_Lx row, where [i,1]
        /// is the pier start and [i,0] its length. For tipo 2 it returns at once, leaving the
        /// earlier list unchanged.
        /// </summary>
        public void calcola_pos_tieHolDown(ref clStruttura_platform_frame struttura)
        {
            int i;
            double x1, x2, h, r;
            double x0 = this.pannello_X0; // xx stima errata

            //affini a peADDMandata
            if (this.tipo == 2)
            {
                return;
            }

            this.PosTieHoldDown = new List<double[]> { };

            double[] dat_v = new double[4];

            if (this.Arr_Lx.GetLength(0) == 0) { return; }

            x1 = 0; x2 = 0; h = 0; r = 0;
            // The base height is the foundation beam height htfond, when that beam has a size, its
            // width differs from s, and posizione_H is 0.
            if (this.htfond > 0 && this.btfond > 0 && this.btfond != this.s && this.posizione_H == 0)
            {
                h = this.htfond;
            }

            // A hold-down block rotated 90 degrees sets r=90 and raises h by the beam width
            // trave.b.
            if (this.posizione_H == 0 || this.tag == "std")
            {
                if (this.Blocco_HoldDown.angolare_Rz == 90)
                {
                    r = 90;
                    h = h + this.trave.b;
                }
            }
            //da definire
            double wm = this.montante.b;
            if (this.montante_lat_b > this.montante.b) { wm = this.montante_lat_b; }
            int igird = 0;
            if (this.montante_lat_b == -1)
            {
                if (this.posizione_H == 0 || this.tag == "std")
                {
                    igird = 1;
                }
            }


            for (i = 0; i < this.Arr_Lx.GetLength(0); i++)
            {
                x1 = this.Arr_Lx[i, 1];
                x2 = this.Arr_Lx[i, 0] + this.Arr_Lx[i, 1];
                // The first pier starts at pannello_X0 instead of its own Arr_Lx start.
                if (i == 0) { x1 = x0; }

                // Ties sit half a stud inside each pier end. Example: pier 0..2000 with wm=100
                // gives [50, 1950]. With r=90 and igird=1 it gives [200, 1800].
                dat_v = new double[4] { x1 + wm / 2, x2 - wm / 2, h, r };

                if (r == 90) //test affini a pe
                {
                    if (this.posizione_H == 0 || this.tag == "std")
                    {
                        dat_v = new double[4] { x1 + (1 + igird) * wm, x2 - (igird + 1) * wm, h, r };
                    }
                }
                //posiziona tie hd su riscontro montanti in posX
                if (this.montante_spigolo_esiste > 0)
                {
                    double xmp;
                    // riscontro con montanti in pos X
                    foreach (double[] d in this.PosMontanti)
                    {
                        xmp = d[0] - 0.5 * d[5];
                        if (xmp == x1)
                        {
                            dat_v[0] = xmp + d[5] + igird * wm;
                            if (r == 0) { dat_v[0] = d[0]; }
                        }
                        else
                        {
                            xmp = d[0] + 0.5 * d[5];
                            if (xmp == x2)
                            {
                                dat_v[1] = xmp - d[5] - igird * wm;
                                if (r == 0) { dat_v[1] = d[0]; }
                            }
                        }
                    }
                }

                this.PosTieHoldDown.Add(dat_v);
            }

            return;
        }

        /// <summary>
        /// Returns one row per floor bearing on the wall. It is empty when there is no head joint
        /// check and opt is 0, or when a curb on the foundation exists.
        /// </summary>
        public List<double[]> ListSolaiVer(ref List<clSolaioLegno> ListSolai, int opt)
        {
            List<double[]> ls = new List<double[]> { };

            //no link
            if (xlam_solaio_testa_verifica_giunto == 0 && opt == 0)
            {
                return ls;
            }

            //solaio su fondazione
            if (this.cordolo_solaio != null && this.cordolo_solaio.esiste == 1)
            {
                return ls;
            }

            string msg = "";
            string dlg = "controllo_ver_solai";
            string ttl = "controllo dati verifica connessioni solai";

            double[] dv;
            clSolaioLegno sol;

            // For each load with a floor number and nonzero L1+L2 the floor is looked up in
            // ListSolai. A missing floor is logged and skipped. Rows have six values: number, L1,
            // L2, and then beam width, spacing and beam height, filled only for floor tipo 0 and
            // zero otherwise.
            foreach (clSovraccarico s in this.carichi)
            {
                if (s.solaio_numero != 0)
                {
                    dv = new double[6];
                    if (s.solaio_L1 + s.solaio_L2 != 0)
                    {
                        sol = clFunctionsGen.func_find_solaioLegno("", s.solaio_numero, ref ListSolai);
                        if (sol == null)
                        {
                            msg = "Impossibile eseguire la verifica: solaio n. " + s.solaio_numero.ToString() + " non trovato in archivio solai"; ;
                            xml_add_msg_marked(msg, dlg, ttl, "verifica", true);
                        }
                        else
                        {
                            dv[0] = sol.numero;
                            dv[1] = s.solaio_L1;
                            dv[2] = s.solaio_L2;
                            if (sol.tipo == 0)
                            {
                                dv[3] = sol.trave.b;
                                dv[4] = sol.travi_passo;
                                dv[5] = sol.trave.h;
                            }
                            ls.Add(dv);
                        }


                    }
                }
            }
            //verifica anche il solaio di testa 2020
            int iopt = 0;
            // The wall-floor connection object is created if absent. iopt marks its option list as
            // null, empty or a single null so that default labels can be filled.
            if (this.XLam.connscorr_solaio_parete == null) { this.XLam.connscorr_solaio_parete = new clconnessine_scorrimento("xlam_solaio_parete"); }
            if (this.XLam.connscorr_solaio_parete.opt_arr == null) { iopt = 1; }
            if (this.XLam.connscorr_solaio_parete.opt_arr != null)
            {
                if (this.XLam.connscorr_solaio_parete.opt_arr.Length == 0) { iopt = 1; }
                if (this.XLam.connscorr_solaio_parete.opt_arr.Length == 1)
                {
                    if (this.XLam.connscorr_solaio_parete.opt_arr[0] == null) { iopt = 1; }
                }
            }

            // The head floor is added only when no load produced a row. Its row has seven values,
            // with [3] = -1 and spacing, height and width at [4..6], a layout unlike the load
            // rows.
            if (ls.Count == 0 && this.xlam_solaio_testa_numero > 0 && this.xlam_solaio_testa_verifica_giunto > 0)
            {
                sol = clFunctionsGen.func_find_solaioLegno("", this.xlam_solaio_testa_numero, ref ListSolai);
                if (sol != null)
                {
                    dv = new double[7] { sol.numero, this.b, 0, -1, 0, 0, 0 };
                    if (sol.tipo == 0)
                    {
                        dv = new double[7] { sol.numero, this.b, 0, -1, sol.travi_passo, sol.trave.h, sol.trave.b };
                    }
                    ls.Add(dv);
                }

            }

            // Default connection option labels depend on the wall tipo: four for tipo 2, and two
            // each for tipo 1 and 0.
            if (iopt == 1)
            {
                if (this.tipo == 2)
                {
                    this.XLam.connscorr_solaio_parete.opt_arr = new string[] { 
                        "angolari", "viti singole", "viti a X","viti + angolari" };
                }
                if(this.tipo == 1)
                {
                    this.XLam.connscorr_solaio_parete.opt_arr = new string[] {
                        "viti singole", "viti a X" };
                }

                if (this.tipo == 0)
                {
                    this.XLam.connscorr_solaio_parete.opt_arr = new string[] { "viti singole", "barre filettate" };
                }
            }


            return ls;
        }

        /// <summary>
        /// Resets massa_sismica and peso_carichi_tot, then adds each load's values after
        /// calcola_carichi_PG has run with the front thickness. The front thickness is the beam
        /// height trave.h plus s_pannello multiplied by pannello_doppio.
        /// </summary>
        public void calcola_carichi(ref AxVDProLib5.AxVDPro VD)
        {
            this.massa_sismica = 0;
            this.peso_carichi_tot = 0;
            double s_front;
            s_front = this.trave.h;
            s_front += this.pannello_doppio * this.s_pannello;
            foreach (clSovraccarico r in this.carichi)
            {
                r.calcola_carichi_PG(ref VD, s_front);
                this.massa_sismica = this.massa_sismica + r.massa_sismica;
                this.peso_carichi_tot = this.peso_carichi_tot + r.peso;
                // Each load's Sollecitazioni list is cleared after its mass and weight have been
                // read.
                r.Sollecitazioni.Clear();
                clSollecitazione newPESO = new clSollecitazione();
            }
        }
    }
}
