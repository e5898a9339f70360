/*
 * Checks the minimum spacing and edge distances of the fasteners of one wall frame: tie-down
 * connectors, hold-down connectors, panel-to-frame nails and slip connectors. For each group it
 * writes the measured values and a pass/fail verdict to the XML message log. The tie-down and
 * hold-down groups are checked only when their component exists, while the nailing and slip checks
 * always run. Every failed rule lowers the matching status field from its 999.0 start to 0, adds a
 * text line to a failure list and clears the method's return flag. Verdict lines go to one shared
 * section and details go to per-group sections, so the order in which the section variables are
 * reassigned decides where each line lands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ixraVel;


namespace ixraVel
{
    public partial class clParete_PlatformFrame
    {
        /// <summary>
        /// Returns 1 when every check passes and 0 when any check fails. On failure it also sets
        /// status_verifica_gen to 0, but it never sets that field back to 1. opt_ver_dist_bordo
        /// works as a 0/1 factor in the stud-side nail edge distances: for nails under 5 mm, 0
        /// gives 5d (or 7d above rok 420) and 1 adds 2d.
        /// </summary>
        public int verifica_distanza_connettore(int opt_ver_dist_bordo)
        {
            // sezione and percorso are reassigned as the method moves from group to group, and
            // each xml_add_msg call uses whatever values they hold at that moment.
            string sezione = "distanze_connettore_tiedown";
            string percorso = "distanze interassi foratura connettore tie-down \n";
            string tipo_msg = "msg_verifica";
            string s1;
            // s2 is the message type for the informational value lines, while verdict and failure
            // lines use tipo_msg instead.
            string s2 = "messaggi";
            string s4 = "VERIFICA";
            string s5 = "";
            double sc = 0;
            // i1 is the overall result: it starts at 1, any failed rule in any group sets it to 0,
            // and nothing sets it back.
            int i1 = 1;
            // lst1 collects the failure texts of the current group, and it is replaced with a new
            // list before each later group so details are not repeated.
            List<string> lst1 = new List<string>();

            bool rw = true;
            if ( this.num_archivio_std > 0 && this.piastra_tiedown.tag == "custom") { rw = true; }

            // The four status fields start at 999.0 and are only ever lowered to 0 here, so a
            // value above 0 after the call means that group raised no failure or was not checked.
            this.status_verifica_distanze_hold = 999.0;
            this.status_verifica_distanze_scorrim = 999.0;
            this.status_verifica_dist_chiodatura = 999.0;
            this.status_verifica_distanze_tie = 999.0;

            // percorso1 and sezione1 name the shared section that receives the one-line verdict of
            // every group.
            string percorso1 = "distanze_connettori";
            string sezione1 = "Verifica distanze minime connettori \n";
            

            
            

            if (this.piastra_tiedown.esiste == 1)
            {
                if (rw == true)
                {
                    // The reduction factor and the a3/a4 options are assigned first, and then
                    // calcola_dist_min is called with the lower characteristic density (rok) of
                    // the stud and panel timber.
                    connettore_tiedown.dist_vite_piastra_rid = 0.7;
                    connettore_tiedown.dist_min_a3_opt = 0;
                    connettore_tiedown.dist_min_a4_opt = 1;
                    connettore_tiedown.dist_vite_piastra_rid = 0.7;
                    connettore_tiedown.calcola_dist_min(0,Math.Min(this.montante.legno.rok,this.legno_pannello.rok),1);
                    percorso = "distanze minime e interassi connettori tie-down/montante legno";
                    s5 = "a1 / a1 min : " + connettore_tiedown.dist_a1.ToString() + " / " + connettore_tiedown.dist_min_a1.ToString() + " mm ";
                    s5 = s5 + "interasse minimo connettori (longitudinale)";
                    xml_add_msg(s5, sezione, percorso, s2);
                    // With staggered hole rows, the transverse minimum a2 is halved after it has
                    // been computed, so 30 mm becomes 15 mm, and that halved value is both printed
                    // and used in the check below.
                    if (connettore_tiedown.foratura.sfalsamento_file > 0)
                    {
                        connettore_tiedown.dist_min_a2 = connettore_tiedown.dist_min_a2 / 2;
                    }
                    s5 = "a2 / a2 min : " + sc.ToString() + " / " + connettore_tiedown.dist_min_a2.ToString() + " mm ";
                    s5 = s5 + "interasse file connettori (trasversale)";
                    xml_add_msg(s5, sezione, percorso, s2);

                    s5 = "a3 / a3c / a3t min : " + connettore_tiedown.dist_a3.ToString() + " / " +
                        connettore_tiedown.dist_min_a3c.ToString() + " / " +
                        connettore_tiedown.dist_min_a3t.ToString() +
                        " mm "; ;
                    s5 = s5 + "distanza dall'estremità del montante in legno";
                    xml_add_msg(s5, sezione, percorso, s2);

                    s5 = "a4 / a4c / a4t min : " + connettore_tiedown.dist_a4.ToString() + " / " + connettore_tiedown.dist_min_a4c.ToString()+ " / "+ connettore_tiedown.dist_min_a4t.ToString()+ " mm ";
                    s5 = s5 + "distanza dal bordo del montante in legno";
                    xml_add_msg(s5, sezione, percorso, s2); 

                    // From here on, the failure details of this group go to a separate
                    // verification section rather than the value section.
                    sezione = "verifiche_distanze_connettore_tiedown";
                    percorso = "verifiche distanze interassi foratura connettore tie-down";
                   
                    // Each failed rule appends its message, sets the verdict text, clears i1 and
                    // zeroes the tie-down status. The rules are independent, so several can fail
                    // together.
                    if (connettore_tiedown.dist_a1 < connettore_tiedown.dist_min_a1)
                    {
                        s1 = "interasse dei connettori inferiore al minimo : ";
                        s1 = s1 + "a1 = " + connettore_tiedown.dist_a1.ToString() + " < a1 min = " + connettore_tiedown.dist_min_a1.ToString();
                        lst1.Add(s1);
                        s4 = "NON VERIFICA";
                        i1 = 0;
                        this.status_verifica_distanze_tie = 0;
                    }

                    // The measured row spacing is compared as is; with staggered rows only the
                    // minimum is halved.
                    sc = connettore_tiedown.dist_a2;

                    // Row spacing is checked only when the connectors form more than one
                    // longitudinal row, so a single row skips this rule.
                    if (sc < connettore_tiedown.dist_min_a2 && connettore_tiedown.foratura.numero_file_long > 1)
                    {
                        s1 = "distanza tra file di connettori inferiore al minimo : ";
                        s1 = s1 + "a2 = " + sc.ToString() + " < a2 min = " + connettore_tiedown.dist_min_a2.ToString();
                        // When the plate's first drilling pattern declares no stagger, the message
                        // suggests entering one, because a stagger halves the required minimum
                        // above.
                        if (this.piastra_tiedown.Forature.Count > 0 && this.piastra_tiedown.Forature[0].sfalsamento_file == 0)
                        {
                            s1 += "\n(è possibile indicare uno sfalsamento tra le file di fori della piastra, se presente:\n->dati piastra tie-down in archivio)";
                        }
                        lst1.Add(s1);                        
                        this.status_verifica_distanze_tie = 0;
                        i1 = 0;
                        s4 = "NON VERIFICA";
                    }
                    // a3 is tested against the a3t and a3c minimums separately, so a short end
                    // distance can add two failure lines.
                    if (connettore_tiedown.dist_a3 < connettore_tiedown.dist_min_a3t)
                    {
                        s1 = "distanza dei connettori dall'estremità del montante  < distanza minima: a3t = ";
                        s1 = s1 + connettore_tiedown.dist_a3.ToString() + " < a3t min = " + connettore_tiedown.dist_min_a3t.ToString();
                        s1 = s1 + " mm";
                        lst1.Add(s1);
                        s4 = "NON VERIFICA";
                        i1 = 0;
                        this.status_verifica_distanze_tie = 0;
                    }
                    if (connettore_tiedown.dist_a3 < connettore_tiedown.dist_min_a3c)
                    {
                        s1 = "distanza dei connettori dall'estremità del montante  < distanza minima: a3c = ";
                        s1 = s1 + connettore_tiedown.dist_a3.ToString() + " < a3c min = " + connettore_tiedown.dist_min_a3c.ToString();
                        s1 = s1 + " mm";
                        lst1.Add(s1);
                        s4 = "NON VERIFICA";
                        i1 = 0;
                        this.status_verifica_distanze_tie = 0;
                    }


                    // For the tie-down, a4 fails only when it is below the smaller of the a4t and
                    // a4c minimums: a4 = 30 with a4t = 40 and a4c = 25 passes. The hold-down
                    // checks the two minimums separately.
                    if (connettore_tiedown.dist_a4 < Math.Min(connettore_tiedown.dist_min_a4t, connettore_tiedown.dist_min_a4c))
                    {
                        s1 = "distanza dei connettori dal bordo del montante  < distanza minima: a4t = ";
                        s1 = s1 + connettore_tiedown.dist_a4.ToString() + " < a4t min = " + connettore_tiedown.dist_min_a4t.ToString();
                        s1 = s1 + " mm";
                        s1 = s1 + "\n(suggerimenti: ridurre la distanza a2 tra le file o il numero di file di fori nella piastra forata)";
                        lst1.Add(s1);
                        s4 = "NON VERIFICA";
                        this.status_verifica_distanze_tie = 0;
                        i1 = 0;
                    }

                    s1 = "TIE-DOWN -> status verifica : " + s4;
                    // The verdict line is marked only on failure, and in that case each collected
                    // failure follows it. For a standard ("std") wall type an extra note is added
                    // as well.
                    if (this.status_verifica_distanze_tie > 0)
                    { xml_add_msg_marked(s1, sezione, sezione1, tipo_msg, false); }
                    else 
                    {
                        xml_add_msg_marked(s1, sezione, sezione1, tipo_msg, true);
                        foreach (string s in lst1)
                        {
                            xml_add_msg_marked("   - " + s, sezione, sezione1, tipo_msg, true);
                        }
                        if (this.tag == "std") 
                        {
                            s1 = "(NOTA: questa verifica verrà condotta solo per strutture a più piani per le pareti ai piani in elevazione.\n";
                            s1 += "Nel caso di strutture a un solo piano ignorare questo messaggio generale condotto sulla parete tipo)";
                            xml_add_msg_marked(s1, sezione, sezione1, tipo_msg, true);
                        }
                    }
            
                    
                }
            }

            

            // Hold-down checks run only when the hold-down block exists. They use the same
            // calcola_dist_min inputs as the tie-down but do not halve a2 for staggered rows.
            if (this.Blocco_HoldDown.esiste == 1)
            {
                if (rw == true)
                {
                    sezione = "distanze_connettore_holdown";
                    percorso = "distanze interassi foratura connettore holdown";
                    tipo_msg = "msg_verifica";
                    // s3 holds this group's verdict text, kept separate from s4, which the
                    // tie-down and later groups use.
                    string s3 = "VERIFICA";
                    s5 = "";
                    sc = 0;
                    // A fresh list is created so the tie-down failures are not repeated under the
                    // hold-down.
                    lst1 = new List<string>();
                    connettore_holdown.dist_vite_piastra_rid = 0.7;
                    connettore_holdown.dist_min_a3_opt = 0;
                    connettore_holdown.dist_min_a4_opt = 1;
                    connettore_holdown.dist_vite_piastra_rid = 0.7;
                    connettore_holdown.calcola_dist_min(0, Math.Min(this.montante.legno.rok, this.legno_pannello.rok), 1);
                    s5 = "a1 / a1 min : " + connettore_holdown.dist_a1.ToString() + " / " + connettore_holdown.dist_min_a1.ToString() + " mm ";
                    s5 = s5 + "interasse minimo connettori (longitudinale)";
                    xml_add_msg(s5, sezione, percorso, s2);
                    s5 = "a2 / a2 min : " + connettore_holdown.dist_a2.ToString() + " / " + connettore_holdown.dist_min_a2.ToString() + " mm ";
                    s5 = s5 + "interasse file connettori (trasversale)";
                    xml_add_msg(s5, sezione, percorso, s2);

                    s5 = "a3 / a3c / a3t min : " + connettore_holdown.dist_a3.ToString() + " / " +
                        connettore_holdown.dist_min_a3c.ToString() + " / " +
                        connettore_holdown.dist_min_a3t.ToString() +
                        " mm ";
                    s5 = s5 + "distanza dall'estremità del montante in legno";
                    xml_add_msg(s5, sezione, percorso, s2);
                    s5 = "a4 / a4c / a4t min : " 
                        + connettore_holdown.dist_a4.ToString() + " / " 
                        + connettore_holdown.dist_min_a4c.ToString() + " / "
                        + connettore_holdown.dist_min_a4t.ToString() + " mm ";
                    s5 = s5 + "distanza dal bordo del montante in legno";
                    xml_add_msg(s5, sezione, percorso, s2);

                    if (connettore_holdown.dist_a1 < connettore_holdown.dist_min_a1)
                    {
                        s1 = "interasse dei connettori inferiore al minimo : ";
                        s1 = s1 + "a1 = " + connettore_holdown.dist_a1.ToString() + " < a1 min = " + connettore_holdown.dist_min_a1.ToString();
                        lst1.Add(s1);
                        s3 = "NON VERIFICA";
                        this.status_verifica_distanze_hold = 0;
                        i1 = 0;
                    }
                    // As for the tie-down, a2 is checked only when there is more than one
                    // longitudinal row.
                    if (connettore_holdown.dist_a2 < connettore_holdown.dist_min_a2 && connettore_holdown.foratura.numero_file_long>1)
                    {
                        s1 = "distanza tra file di connettori inferiore al minimo : ";
                        s1 = s1 + "a2 = " + connettore_holdown.dist_a2.ToString() + " < a2 min = " + connettore_holdown.dist_min_a2.ToString();
                        lst1.Add(s1);
                        s3 = "NON VERIFICA";
                        i1 = 0;
                        this.status_verifica_distanze_hold = 0;
                    }
                    if (connettore_holdown.dist_a3 < connettore_holdown.dist_min_a3t)
                    {
                        s1 = "distanza dei connettori dall'estremità del montante  < distanza minima: a3t = ";
                        s1 = s1 + connettore_holdown.dist_a3.ToString() + " < a3t min = " + connettore_holdown.dist_min_a3t.ToString();
                        s1 = s1 + " mm";
                        lst1.Add(s1);
                        s3 = "NON VERIFICA";
                        i1 = 0;
                        this.status_verifica_distanze_hold = 0;
                    }
                    if (connettore_holdown.dist_a3 < connettore_holdown.dist_min_a3c)
                    {
                        s1 = "distanza dei connettori dall'estremità del montante  < distanza minima: a3c = ";
                        s1 = s1 + connettore_holdown.dist_a3.ToString() + " < a3c min = " + connettore_holdown.dist_min_a3c.ToString();
                        s1 = s1 + " mm";
                        lst1.Add(s1);
                        s3 = "NON VERIFICA";
                        i1 = 0;
                        this.status_verifica_distanze_hold = 0;
                    }
                    if (connettore_holdown.dist_a4 < connettore_holdown.dist_min_a4t)
                    {
                        s1 = "distanza dei connettori dal bordo del montante  < distanza minima: a4t = ";
                        s1 = s1 + connettore_holdown.dist_a4.ToString() + " < a4t min = " + connettore_holdown.dist_min_a4t.ToString();
                        s1 = s1 + " mm";
                        lst1.Add(s1);
                        s3 = "NON VERIFICA";
                        i1 = 0;
                        this.status_verifica_distanze_hold = 0;
                    }
                    // This block compares a4 with a4c.
                    if (connettore_holdown.dist_a4 < connettore_holdown.dist_min_a4c)
                    {
                        s1 = "distanza dei connettori dal bordo del montante  < distanza minima: a4c = ";
                        s1 = s1 + connettore_holdown.dist_a4.ToString() + " < a4c min = " + connettore_holdown.dist_min_a4c.ToString();
                        s1 = s1 + " mm";
                        lst1.Add(s1);
                        s3 = "NON VERIFICA";
                        i1 = 0;
                        this.status_verifica_distanze_hold = 0;
                    }

                    // A tension-plate hold-down also fails when its first plate reports
                    // dist_status 0. This branch reassigns sezione, so all hold-down failure lines
                    // written below go to the anchorage section instead of the connector section.
                    if (this.Blocco_HoldDown.tipo == "piastra_trazione" && this.Blocco_HoldDown.piastre.Count>0 && this.Blocco_HoldDown.piastre [0].dist_status == 0)
                    {
                       sezione = "distanze_ancoraggio_holdown";
                       percorso = "distanze minime ancoraggio holdown";
                       tipo_msg = "msg_verifica";
                       s1 = "non verifica distanze minime ancoraggio";
                       lst1.Add(s1);
                       s3 = "NON VERIFICA";
                       i1 = 0;
                       this.status_verifica_distanze_hold = 0;                       
                    }

                    s1 = "HOLDOWN -> status verifica : " + s3;
                    // The verdict goes to the shared section and is marked only when a failure was
                    // found. The failure list is written afterwards in either case and is empty
                    // when everything passed.
                    if (this.status_verifica_distanze_hold > 0)
                    {
                      xml_add_msg_marked(s1, percorso1, sezione1, tipo_msg, false);
                    }
                    else
                    {
                        xml_add_msg_marked("   - " + s1, percorso1, sezione1, tipo_msg, true);
                    }

                    foreach (string s in lst1)
                    {
                        xml_add_msg_marked("   - " + s, sezione, sezione1, tipo_msg, true);
                    }
                }
             }


                // The panel-to-frame nailing checks below run for every wall, whether or not a
                // tie-down or hold-down exists.
                sezione = "distanze_chiodatura";
                percorso = "distanze interassi chiodatura pannello/telaio";
                tipo_msg = "msg_verifica";
                s4 = "VERIFICA";
                s5 = "";
                sc = 0;
                lst1 = new List<string>();

                int ik;

                // ik is 0 when the nail's a4 option is 1 and 1 otherwise. It adds 2d to d1 and d2
                // in the same way that opt_ver_dist_bordo does to d3 and d5.
                ik = 1;
                if (chiodo.dist_min_a4_opt == 1) { ik = 0; }
                double d1,d2, d3;
                double d4,d5,d6;
                double d10;
   
                // The minimum edge distance for nails under 5 mm is (5 + 2·ik)·d, or (7 + 2·ik)·d
                // when rok exceeds 420. From 5 mm up it is 10·d or 12·d whatever ik is. For
                // example, d = 3, rok = 350 and ik = 1 give 7·3 = 21 mm, while d = 6 and rok = 450
                // give 72 mm.
                d4 = (5 + 2 * ik) * chiodo.d;
                if (this.montante.legno.rok > 420) { d4 = (7 + 2 * ik) * chiodo.d; }
                if (chiodo.d >= 5 && this.montante.legno.rok <= 420) { d4 = 10 * chiodo.d; }
                if (chiodo.d >= 5 && this.montante.legno.rok > 420) { d4 = 12 * chiodo.d; }
                // d1 is computed from the stud timber density with ik.
                d1 = d4;
                d4=(5 + 2 * opt_ver_dist_bordo) * chiodo.d;
                if (this.montante.legno.rok > 420) { d4 = (7 + 2 * opt_ver_dist_bordo) * chiodo.d; }
                if (chiodo.d >= 5 && this.montante.legno.rok <= 420) { d4 = 10 * chiodo.d; }
                if (chiodo.d >= 5 && this.montante.legno.rok > 420) { d4 = 12 * chiodo.d; }
                // d3 is computed from the stud timber density with opt_ver_dist_bordo.
                d3 = d4;
                
                d4 = (5 + 2*ik) * chiodo.d;
                if (this.legno_pannello.rok > 420) { d4 = (7 + 2 * ik) * chiodo.d; }
                if (chiodo.d >= 5 && this.legno_pannello.rok <= 420) { d4 = 10 * chiodo.d; }
                if (chiodo.d >= 5 && this.legno_pannello.rok > 420) { d4 = 12 * chiodo.d; }
                // d2 is computed from the panel timber density with ik.
                d2 = d4;
                d4=(5 + 2 * opt_ver_dist_bordo) * chiodo.d;
                if (this.legno_pannello.rok > 420) { d4 = (7 + 2 * opt_ver_dist_bordo) * chiodo.d; }
                if (chiodo.d >= 5 && this.legno_pannello.rok <= 420) { d4 = 10 * chiodo.d; }
                if (chiodo.d >= 5 && this.legno_pannello.rok > 420) { d4 = 12 * chiodo.d; }
                // d5 is computed from the panel timber density with opt_ver_dist_bordo.
                d5 = d4;

                // The index order of the stored minimums is d1, d2, d3, d5.
                this.chiodatura_dista4_min = new double[]{ d1, d2, d3, d5 };
                this.chiodo.prescrizioni = "distanze minime chiodatura lato trave :\n bordo pannello = " + d2.ToString() + " mm ; bordo trave = " + d1.ToString() + " mm";
                this.chiodo.prescrizioni += "\n distanze minime chiodatura lato montante : bordo pannello = " + d5.ToString() + " mm ; bordo montante = " + d3.ToString() + " mm";

                // The nail's a4c minimum is the larger of the two panel values and its a4t minimum
                // is the larger of the two stud-density values, both rounded to 0.1 mm.
                chiodo.dist_min_a4c = Math.Round( Math.Max(d5, d2),1);
                chiodo.dist_min_a4t = Math.Round( Math.Max(d3, d1),1);

                // The available edge distance is half the beam width, or half its height when the
                // beam is rotated 90° about z.
                chiodo.dist_a4 = 0.5 * this.trave.b;
                if (this.trave.Rz == 90)
                { chiodo.dist_a4 = 0.5 * this.trave.h; }


                // d10 is read only in the stud-edge message text below, and the single-stud check
                // then reassigns it.
                d10 = Math.Round(Math.Max(d3, d5),1);

                s5 = "a1 / a1 min : " + chiodo.dist_a1.ToString() + " / " + chiodo.dist_min_a1.ToString() + " mm ";
                s5 = s5 + "interasse minimo connettori (longitudinale)";
                xml_add_msg(s5, sezione, percorso, s2);

                s5 = "a3 / a3c / a3t min : " + chiodo.dist_a3.ToString() + " / " +
                    chiodo.dist_min_a3c.ToString() + " / " + chiodo.dist_min_a3t.ToString() + " mm ";
                s5 = s5 + "distanza dall'estremità della trave di telaio";
                xml_add_msg(s5, sezione, percorso, s2);

                s5 = "a4min,pann / a4min,trave : " + d1.ToString() + " / " + d2.ToString() + " mm ";
                s5 = s5 + "distanze minime chiodature dal bordo della trave e del pannello (lato trave)";
                xml_add_msg(s5, sezione, percorso, s2);
                s5 = "a4min,pann / a4min,mont : " + d3.ToString() + " / " + d5.ToString() + " mm ";
                s5 = s5 + "distanze minime chiodature dal bordo del montante e del pannello (lato montante)";
                xml_add_msg(s5, sezione, percorso, s2);

                // The panel-edge and beam-edge minimums together must fit in the beam width, or
                // its height when the beam is rotated 90°.
                // Example: 21 + 21 = 42 mm fails on a 40 mm beam.
                if ((d2 + d1) > 2 * chiodo.dist_a4)
                {
                    s1 = "distanza chiodatura dal bordo trave di telaio insufficiente : dist,a4,t ";
                    s1 = s1 + (0.5 * this.trave.b).ToString() + " mm < distanza minima: a4,min = " + chiodo.dist_min_a4t.ToString();
                    s1 = s1 + " mm";
                    s1 = "altezza della trave di telaio insufficiente per il rispetto delle distanze minime della chiodatura dal bordo :\n";
                    s1= s1 + "h,min = dist a4,min, pann + dist a4min, trave = " + d2.ToString() + " + " + d1.ToString();
                    s1 = s1 + " = " + (d1 + d2).ToString() + " mm";
                    if (chiodo.dist_min_a4_opt == 0) { s1 += "\n(per considerare il bordo scarico ai fini del calcolo delle distanze minime per la trave è possibile agire sul parametro";
                        s1 += " 'opt.ver.dist a4' nella gestione parete tipo -> connessioni -> chiodatura)"; }
                    s4 = "NON VERIFICA";
                    lst1.Add(s1);
                    i1 = 0;
                    this.status_verifica_dist_chiodatura = 0;
                }

                // Panels are treated as stacked when the wall height, adjusted by the smaller of
                // the two top offsets and reduced by the curb height times its esiste flag,
                // exceeds a positive maximum panel height. Only then is the intermediate beam
                // checked.
                if (this.h_max_pannello > 0 && (this.h + Math.Min(this.scostamenti_z_sup[0],this.scostamenti_z_sup[1]) -
                    this.cordolo_solaio.esiste*this.cordolo_solaio.h)>this.h_max_pannello)
                {
                    // d6 is half the intermediate beam size, falling back to half the main beam
                    // width when no intermediate size is given (≤ 0).
                    d6 = 0.5 * this.trave_intermedia_b;
                    if (this.trave_intermedia_b <= 0) { d6 = 0.5*this.trave.b; }
                    d4 = d2 + d1;
                    // Each stacked panel edge needs d1 + d2 on its own half of the beam, so 21 +
                    // 21 = 42 mm against d6 = 40 mm (an 80 mm beam) fails.
                    if (d4 > d6)
                    {
                        // The failure is reported only if some Arr_Lx row has a nonzero value in
                        // column 13, and the break below limits it to one report.
                        for (int i3 = 0; i3 < this.Arr_Lx.GetLength(0); i3++)
                        {
                            if (this.Arr_Lx[i3, 13] != 0)
                            {
                                s1 = "semi-altezza della trave di telaio intermedia inferiore alla somma delle distanze minime della chiodatura dal bordo ";
                                s1 = s1 + " della trave e del pannello : dist,a4,trave + dist,a4,pannello = " + chiodo.dist_min_a4t.ToString() + " + " + chiodo.dist_min_a4c.ToString();
                                s1 = s1 + " = " + (chiodo.dist_min_a4t + chiodo.dist_min_a4c).ToString() + " > 0.5 * h trave = " + d6.ToString() + " [mm]";
                                s1 = s1 + "\n(aumentare l'altezza della trave di telaio intermedia nei dati della parete tipo =>'b. trave interm.')";

                                // d4 is reused here as the full height needed for both panels,
                                // 2·(d1 + d2), which is 84 mm for 21 + 21.
                                d4 = 2 * (d1 + d2);
                                s1 = "altezza della trave intermedia del telaio insufficiente per rispettare la distanza minima della chiodatura dal bordo ";
                                s1 = s1 + "del pannello e della trave per i due pannelli sovrapposti:\n";
                                s1 = s1 + "altezza trave = " + (2*d6).ToString() + " mm < 2 x (dist a4,min pannello + dist a4,min trave) = ";
                                s1 = s1 + "2 x (" + d2.ToString() + " + " + d1.ToString() + ") = " + d4.ToString() + " mm \n";
                                s1 = s1 + "nota: aumentare l'altezza della trave di telaio intermedia nei dati della parete tipo =>'b. trave interm.'";
                                if (chiodo.dist_min_a4_opt == 0) { s1 += " o considerare il bordo scarico (parete tipo -> connessioni -> chiodatura)"; }
                                lst1.Add(s1);
                                s4 = "NON VERIFICA";
                                i1 = 0;
                                this.status_verifica_dist_chiodatura = 0;
                                break;
                            }
                        }
                    }
                }
                // When nailing failed and opt_ver_dist_bordo is 1, a hint about the unloaded-edge
                // option is written unmarked to the informational section with type s2 and is also
                // added to the failure list.
                if (status_verifica_dist_chiodatura == 0 && opt_ver_dist_bordo == 1)
                {
                   
                    s1 = "Per ridurre le distanze a4 minime dai bordi di trave/montante e pannello richieste per la chiodatura è possibile ";
                    s1 = s1 + " considerare il bordo scarico (vedi parete tipo -> connessioni -> chiodatura).\nE' comunque consigliabile aumentare le ";
                    s1 = s1 + "dimensioni di travi e montanti, mantenenedo la verifica delle distanze minime con bordo caricato.";
                    lst1.Add(s1);
                    this.xml_add_msg_marked(s1, sezione, percorso, s2, false);
                }

                // From here d1 is reused as half the stud width, or half its height when the stud
                // is rotated 90°, so the beam-side value is no longer available after this line.
                d1 = 0.5 * this.montante.b;
                if (this.montante.Rz == 90) { d1 = 0.5 * this.montante.h; }
                // chiodo.dist_a4 becomes the smaller of the beam and stud half sizes, so min(40,
                // 30) gives 30 mm.
                if (chiodo.dist_a4 > d1) { chiodo.dist_a4 = d1; }

                // The stud-side minimums d5 + d3 must fit within the stud dimension, which is
                // 2·d1.
                if ((d5 + d3) > 2d*d1)
                {
                    s1 = "distanza chiodatura dal bordo montante/pannello = ";
                    s1 = s1 + (0.5 * this.montante.b).ToString() + " mm < distanza minima: a4,min = " + d10.ToString();
                    s1 = s1 + " mm";
                    s1 = "altezza del montante di telaio insufficiente per il rispetto delle distanze minime della chiodatura dal bordo :\n";
                    s1 = s1 + "h,min = dist a4,min, pann + dist a4min, mont = " + d5.ToString() + " + " + d3.ToString();
                    s1 = s1 + " = " + (d3 + d5).ToString() + " mm";
                    if (opt_ver_dist_bordo == 1)
                    {
                        s1 += "\n(per considerare il bordo scarico ai fini del calcolo delle distanze minime per la trave è possibile agire sul parametro";
                        s1 += " 'opt.ver.dist bordo' in 'dati generali e di calcolo')";
                    }
                    s4 = "NON VERIFICA";
                    lst1.Add(s1);
                    i1 = 0;
                    this.status_verifica_dist_chiodatura = 0;
                }

                // When a single inter-panel stud width is given (> 0), it must hold the stud-side
                // distances twice, 2·(d5 + d3), so 2·(21 + 21) requires 84 mm.
                d10 = 2 * (d5 + d3);
                if (montante_unico_b > 0 && montante_unico_b < d10)
                {
                    s1 = "larghezza del montante unico inter-pannello insufficiente per il rispetto delle distanze minime della chiodatura dal bordo : " + montante_unico_b.ToString() + " mm < b,min " + d10.ToString();
                    s1 = s1 +" = 2*(dist a4,min, pann + dist a4,min,mont)\ncon dist a4,min pannello = "+d5.ToString()+" mm\n";
                    s1 = s1 + "dist a4,min montante = "+d3.ToString()+" mm\n";
                    s1 = s1 + " mm";
                    if (opt_ver_dist_bordo == 1)
                    {
                        s1 += "\n(per considerare il bordo scarico ai fini del calcolo delle distanze minime per la trave è possibile agire sul parametro";
                        s1 += " 'opt.ver.dist bordo' in 'dati generali e di calcolo')";
                    }
                    s4 = "NON VERIFICA";
                    lst1.Add(s1);
                    i1 = 0;
                    this.status_verifica_dist_chiodatura = 0;
                }
                // The verdict is marked only on failure, and then every collected failure line
                // follows.
                s1 = "CHIODATURA PANNELLO/TELAIO -> status verifica : " + s4;
                if (this.status_verifica_dist_chiodatura == 0)
                { xml_add_msg_marked(s1, percorso1, sezione1, tipo_msg, true); }
                else
                { xml_add_msg_marked(s1, percorso1, sezione1, tipo_msg, false); }
                foreach (string s in lst1)
                {
                    xml_add_msg_marked("   - " + s, sezione, sezione1, tipo_msg, true);
                }

                // The slip connectors are checked against the frame beam only, using the beam
                // timber density, and the available edge distance is half the beam height.
                lst1 = new List<string>();
                connettore_scorrimento.dist_vite_piastra_rid = 0.7;
                connettore_scorrimento.calcola_dist_min(0,this.trave.legno.rok,1);
                connettore_scorrimento.dist_a4 = this.trave.h / 2.0;
                s4 = "VERIFICA";
                // When posizione_H is 0 and a slip connector type is set, the edge check is
                // skipped by setting a4 to 999. Otherwise the larger of the a4c and a4t minimums
                // must not exceed half the beam height, so a 45 mm minimum against h = 80 (40 mm
                // available) fails.
                if (this.posizione_H == 0 && this.scorrimento_tipo_conn > 0)
                { connettore_scorrimento.dist_a4 = 999; }
                else if(Math.Max(connettore_scorrimento.dist_min_a4c, connettore_scorrimento.dist_min_a4t) > connettore_scorrimento.dist_a4)
                {
                    s1 = "distanza connettore a scorrimento dal bordo trave di telaio = ";
                    s1 = s1 + connettore_scorrimento.dist_a4.ToString() + " mm < distanza minima: a4,min = ";
                    s1 = s1 + Math.Max(connettore_scorrimento.dist_min_a4c,connettore_scorrimento.dist_min_a4t).ToString();
                    s1 = s1 + " mm";
                    s4 = "NON VERIFICA";
                    lst1.Add(s1);
                    i1 = 0;
                    this.status_verifica_distanze_scorrim = 0;
                }
                
                s1 = "BARRE A SCORRIMENTO -> status verifica : " + s4;
                if (this.status_verifica_distanze_scorrim == 0)
                { xml_add_msg_marked(s1, percorso1, sezione1, tipo_msg, true); }
                else
                { xml_add_msg_marked(s1, percorso1, sezione1, tipo_msg, false); }
                foreach (string s in lst1)
                {
                   xml_add_msg_marked("   - " + s, sezione, sezione1, tipo_msg, true);
                }

                // A separator line closes this method's block in the verification section.
                s1 = "-----------------------------------------------------------------------------------\n";
                xml_add_msg_marked(s1, sezione, sezione1, tipo_msg, false);
                // status_verifica_gen is only lowered here and never raised, so a 0 already stored
                // in it is kept.
                if (i1 == 0) { this.status_verifica_gen = 0; }

            return i1;
        }
    }
}
