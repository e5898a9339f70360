/*
 * Runs one full structural calculation for a platform-frame building and reports it, working on
 * the form's struttura_platformframe and Progetto.ParametriCalcolo. Unless calcolo_sismico_opt is
 * 2, it first rebuilds each storey's mass, centre of mass, lateral stiffness, stiffness centre and
 * polar inertia from the walls. It then turns the storey seismic shears and torques and the wind
 * actions into per-wall, per-pier shears, and combines the per-condition actions with each load
 * combination's coefficients. Next it runs the wall checks, keeping the lowest safety factor of
 * each check type across the walls. An XML skeleton is saved to fileXML_DatiCalcolo before the
 * calculation and saved again, filled, only when the calculation finishes without an exception.
 * The summary text in RTB_verifica and the flags stored on struttura_platformframe are then built
 * from those running minima.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Resources;
using System.Xml;
using System.Xml.Linq;
using System.Collections.Generic;


namespace ixraVel
{
    public partial class frmMain : System.Windows.Forms.Form
    {

        #region private methods

        /// <summary>
        /// Runs the whole structural calculation for the platform-frame building. It distributes
        /// storey masses and stiffnesses and splits seismic and wind shear and torsion among the
        /// walls. It then combines the load cases, runs the wall checks, writes the calculation XML
        /// and fills the pass/fail report. It returns 1 when the run completes, and also when there
        /// are no storeys. It returns 0 when the run stops early on invalid load conditions or
        /// combinations, or on an error in the calculation, which leaves the report without results.
        /// </summary>
        private int verifica_struttura_LH()
        {
            // The variable i serves several roles in turn: the return code of the consistency and
            // condition checks, a loop counter, and later the lowest ductility class found among
            // the walls, which starts at 2.
            int i = 0;

            List<string> risultati_verifiche = new List<string>();

            // Running minimum safety factors start at 999, so the first wall that reports a value
            // replaces them. A final value below 1 marks the check as failed in the summary and
            // clears bOK.
            double wresult_ver_taglio = 999;
            double wresult_ver_scorrim = 999;
            // Starts at -1 and stays there when no wall has a foundation sleeper or bearing-beam
            // connection. It then also hides the foundation-beam line, the seismic safety factor
            // line and the footnote in the summary.
            double wresult_ver_scorrim_dormfond = -1;
            double wresult_ver_scorrim_fond = 999;
            double wresult_ver_ribal = 999;
            double wresult_ver_pf = 999;
            double wresult_ver_SLD = 999;

            // Only set to 999, and then lowered, when the SLO limit state is active. Otherwise it
            // is never printed.
            double wresult_ver_sismiche = -1;
            double wresult_ver_sismiche_cp = 999;
            double wresult_ver_flessione = 999;

            // Unlike the other results, this one is combined with Math.Max across the walls, so it
            // starts at 0.
            double wresult_ver_ingobbamento = 0;

            double wresult_ver_N = 999;

            double wvalore;

            // Text flags for the connector distance checks: linea_txt follows nail spacing,
            // istrMsg follows hold-down and tie-down distances, and istrMsg2 fails if either
            // fails. istrMsg is reused later for warning texts.
            string linea_txt = "VERIFICATO";
            string istrMsg = "VERIFICATO";
            string istrMsg2 = "VERIFICATO";

            // These connection results start at -1, meaning no wall had the check. The summary
            // prints "non effettuata" for them unless a wall supplies a value of 0 or more.
            double wgenresult_ver_connessioni_cordolosolaio_travetelaio = -1D;
            double wgenresult_ver_connessioni_pareti_solai = -1D;

            string msgg = "";

            // The marker passed to the report initialiser is "-SB-" only when the seismic class
            // calculation is enabled, and empty otherwise.
            if (Progetto.ParametriCalcolo.Calcola_classe_sisma_bonus == 1)
            {
                msgg = "-SB-";
            }

            // The report and all status values are reset first, and bcalcolata stays false until
            // the whole calculation reaches its end inside the try block. Any early return
            // therefore leaves the structure marked as not calculated.
            struttura_platformframe.xmlData_inizializza_report(msgg);
            struttura_platformframe.inizializza_status_verifica();
            struttura_platformframe.bcalcolata = false;

            Progetto.ParametriCalcolo.spostam_relativi_opt_rigidezza = new int[3];

            // The foundation offsets must hold four entries before the checks run. A null or
            // shorter array is replaced by a new zero-filled one, and any shorter array's old
            // values are lost.
            if (struttura_platformframe.fondazione_ca.scostamenti_fili == null) struttura_platformframe.fondazione_ca.scostamenti_fili = new double[4]; //& Ms
            if (struttura_platformframe.fondazione_ca.scostamenti_fili.Length < 4)
                struttura_platformframe.fondazione_ca.scostamenti_fili = new double[4]; //& Ms  -- per trave di cordolo


            // The calculation runs on the UI thread, so this text is what the box shows until the
            // results replace it. It also stays there when the run stops early.
            this.RTB_verifica.Text = "CALCOLO IN CORSO....";

            // The storeys are copied into a separate list, and piani_ordina reorders that list
            // rather than Piani. Mass distribution, the storey above and the cumulative shear loop
            // follow this sorted list, while most other loops walk Piani in its stored order.
            List<clPiano> sortList_piani = new List<clPiano>();
            foreach (clPiano pk in struttura_platformframe.Piani)
            {
                sortList_piani.Add(pk);
            }

            int np = sortList_piani.Count;
            clFunctionsGen.piani_ordina(ref sortList_piani, true);

            // With no storeys the method returns 1 before any XML is written. bcalcolata stays
            // false and the box keeps the in-progress text.
            if (np == 0)
            {

                return 1;
            }

            try
            {
                // Builds the DATI_CALCOLO root with empty DATI_GENERALI, PIANI and PARETI children
                // and saves it at once, so the file exists even if a later step returns early. The
                // same in-memory document is filled during the run and saved again only after all
                // the checks complete.
                XmlDocument wxmlDatiCalc = new XmlDocument();
                XmlNode nodePIANI;
                XmlNode nodeDatiCalcolo;
                XmlNode nodePARETI;

                XmlNode node0;
                XmlNode node;
                XmlNode node1;
                XmlNode nodePANNELLIMURI;

                nodeDatiCalcolo = wxmlDatiCalc.CreateElement("DATI_CALCOLO");
                wxmlDatiCalc.AppendChild(nodeDatiCalcolo);

                node = wxmlDatiCalc.CreateElement("DATI_GENERALI");
                nodeDatiCalcolo.AppendChild(node);


                nodePIANI = wxmlDatiCalc.CreateElement("PIANI");  //& (UN)
                nodeDatiCalcolo.AppendChild(nodePIANI);  //& (UN)

                nodePARETI = wxmlDatiCalc.CreateElement("PARETI");  //& (UN)
                nodeDatiCalcolo.AppendChild(nodePARETI);  //& (UN)

                wxmlDatiCalc.Save(fileXML_DatiCalcolo); //& (UN)

                if (struttura_platformframe == null)
                {
                    return 1;
                }



                // A 0 from the consistency check between load conditions and combinations stops
                // the run with 0. This happens before the wait cursor is set, so the cursor needs
                // no reset here.
                i = struttura_platformframe.verifica_congruenza_condizioni_combinazioni(ref Progetto.ParametriCalcolo);
                if (i == 0) return 0;

                this.Cursor = Cursors.WaitCursor;

                double wp_condmassa = 0;
                string msg = "";

                // The building height is converted by dividing H_edif by 1000 (6000 gives 6). It
                // is recomputed after the storey sums and passed to the orthogonal seismic check
                // of each wall.
                double H = (struttura_platformframe.H_edif()) / 1000;
                // Normalises each wall before any branch. A piano_sismico that is negative or
                // beyond the storey count falls back to the wall's own storey. A service class of
                // 0 is copied from the archive wall with the same num_archivio_std, and stays 0
                // when func_find_paretePF finds none.
                foreach (clParete_PlatformFrame pw in struttura_platformframe.Pareti)   //& (PF):verifica_condizioni_calcolo
                {
                    if (pw.piano_sismico < 0) pw.piano_sismico = pw.piano;
                    if (pw.piano_sismico > sortList_piani.Count) pw.piano_sismico = pw.piano;

                    if (pw.classe_servizio == 0)
                    {
                        clParete_PlatformFrame pw_std = clFunctionsGen.func_find_paretePF("", pw.num_archivio_std, ref struttura_platformframe.archivio_pareti);
                        if (pw_std != null) pw.classe_servizio = pw_std.classe_servizio;
                    }
                }

                // Explicit-action mode: only the norm settings and the geometry are refreshed. The
                // storey sums, the seismic and wind distribution and the load combinations are all
                // skipped, and the combined actions come from Sollecitazioni_combinate_espl when
                // the walls are checked.
                if (Progetto.ParametriCalcolo.calcolo_sismico_opt == 2)
                {


                    foreach (clParete_PlatformFrame pw in struttura_platformframe.Pareti)   //& (PF)
                    {
                        pw.Norma = Progetto.ParametriCalcolo.Norma;
                        pw.colonna2018 = Progetto.ParametriCalcolo.colonna2018;
                        verifica_geometria_parete_PF(pw, ref this.VD2, false);
                    }
                }
                else
                {
                    // A return of 2 means the load conditions or combinations cannot be used, and
                    // the user gets a message. A return of 1 opens the load combination editor
                    // instead. Both paths restore the cursor and return 0 without results.
                    i = struttura_platformframe.verifica_condizioni_calcolo(ref Progetto.ParametriCalcolo);

                    if (i == 2)
                    {
                        MessageBox.Show("Impossibile eseguire il calcolo! \n condizioni o combinazioni di carico non valide");
                        this.Cursor = Cursors.Default;
                        return 0;
                    }
                    else if (i == 1)
                    {
                        apri_frmData("combinazioni_carico");
                        this.Cursor = Cursors.Default;
                        return 0;
                    }

                    // The norm and the 2018 column option are copied to each wall before
                    // verifica_geometria_parete_PF runs. The geometry is therefore refreshed
                    // before calcola_baricentri and the stiffness sums read it.
                    foreach (clParete_PlatformFrame pw in struttura_platformframe.Pareti)   //& (PF):verifica_condizioni_calcolo
                    {
                        pw.Norma = Progetto.ParametriCalcolo.Norma;
                        pw.colonna2018 = Progetto.ParametriCalcolo.colonna2018;
                        verifica_geometria_parete_PF(pw, ref this.VD2, false);
                    }


                    struttura_platformframe.calcola_baricentri(ref this.VD1, ref Progetto.ParametriCalcolo); //& (PF)

                    //calcola sollecitazioni sismiche
                    foreach (clParete_PlatformFrame pw in struttura_platformframe.Pareti)  //& (PF):verifica_condizioni_calcolo
                    {
                        // pw.alfa is the plan angle of the line from Pin to Pfin. It is later fed
                        // to Math.Cos and Math.Sin, and written to the XML as alfa times 180/PI,
                        // so it is held in radians.
                        if (pw.piano_sismico < 0) pw.piano_sismico = pw.piano;

                        pw.alfa = clFunctionsGen.geomAngle(new double[] { pw.Pin[0], pw.Pin[1] }, new double[] { pw.Pfin[0], pw.Pfin[1] });

                        // Each wall's own actions are computed before the storey loop, which then
                        // sums the wall masses and weights and calls the per-condition
                        // solicitation step for each wall.
                        calcola_sollecitazioni_paretePF(pw);
                    }

                    // Every storey's mass, weight and stiffness sums are reset to zero before they
                    // are rebuilt, so repeating the calculation does not add to the values of the
                    // previous run.
                    for (i = 0; i < sortList_piani.Count; i++)               //& (PF)
                    {
                        // ripristina pesi
                        clPiano pker = sortList_piani[i];
                        pker.massa_sismica = 0;
                        pker.Peso = 0;
                        pker.Klat_x = 0;
                        pker.Klat_y = 0;
                        pker.Krot = 0;
                        pker.Klat_x_sld = 0;
                        pker.Klat_y_sld = 0;
                        pker.Krot_sld = 0;

                        // wang collects mass times midpoint coordinates, and vIeta and vIxi
                        // collect stiffness times coordinates. Dividing them by the storey totals
                        // gives the centre of mass Pg and the stiffness centre Pk.
                        double[] wpsup1 = new double[2];
                        double[] wpsup2 = new double[2];
                        double vIxi = 0, vIeta = 0;

                        double[] wang = new double[2];
                        // nn is fixed at 1, so coeffM is always 0.5. Each storey gets half of the
                        // self mass of its own walls and half of the self mass of the walls on the
                        // storey above. For example, a wall with massa_sismica 5 and
                        // massa_sismica_parete 2 adds 5 + 1 = 6 to its storey and 1 to the storey
                        // below.
                        int nn = 1;
                        clPiano p1 = null;
                        // p1 is the storey above: the previous one of sortList_piani, sorted from the top.
                        if (i > 0) p1 = sortList_piani[i - 1];

                        double coeffM = 1;
                        if (nn == 1) coeffM = 0.5;


                        foreach (clParete_PlatformFrame pker2 in struttura_platformframe.Pareti)
                        {
                            if (pker2.piano == pker.numero)
                            {
                                // A wall on this storey adds its full massa_sismica plus the self
                                // mass share. Its weight adds the share of its own weight plus the
                                // whole weight of its applied loads.
                                wp_condmassa = pker2.massa_sismica + (pker2.massa_sismica_parete * coeffM);

                                pker.massa_sismica += wp_condmassa;
                                pker.Peso += pker2.peso * coeffM + pker2.peso_carichi_tot;

                                wpsup1 = new double[] { pker2.Pin[0], pker2.Pin[1] };
                                wpsup2 = new double[] { pker2.Pfin[0], pker2.Pfin[1] };

                                // calcolo baricentro piani (di ciascun piano)
                                double[] vCen = clFunctionsGen.geomMidPoint(wpsup1, wpsup2);

                                // Each wall's mass is placed at its plan midpoint. For example, 6
                                // units at (2000, 0) and 2 units at (6000, 0) give Pg[0] = (12000
                                // + 12000) / 8 = 3000.
                                wang[0] += wp_condmassa * vCen[0];
                                wang[1] += wp_condmassa * vCen[1];

                                double wangle = pker2.alfa;


                                // The wall's ultimate-state stiffness is split between the axes
                                // with squared direction cosines, so the two parts add back to
                                // Klat. For example, Klat 1000 at 30 degrees gives Kx 750 and Ky
                                // 250, each rounded to 3 decimals.
                                double Klat = pker2.Klat_SLU_calcola();
                                double Kx = Klat * Math.Pow(Math.Cos(wangle), 2);
                                Kx = Math.Round(Kx, 3);
                                double Ky;
                                Ky = Klat * Math.Pow(Math.Sin(wangle), 2);
                                Ky = Math.Round(Ky, 3);

                                pker.Klat_x += Kx;
                                pker.Klat_y += Ky;

                                // X stiffness acts along X, so its lever for the stiffness centre
                                // is the wall's y coordinate, and Y stiffness uses the x
                                // coordinate. This is why Pk[0] is later divided by Klat_y and
                                // Pk[1] by Klat_x.
                                vIeta += Kx * vCen[1];
                                vIxi += Ky * vCen[0];

                                clParete_PlatformFrame pCarichi = pker2;
                                // The per-condition solicitations are computed for walls of the
                                // storey being summed. The walls taken from the storey above only
                                // add mass and weight.
                                clFunctionsGen.paretePF_calcola_sollecitazioni_x_condizioni(ref pCarichi, ref struttura_platformframe);

                            }
                        }

                        // nel caso nn == 1 somma anche le pareti del piano sopra
                        if (nn == 1 && p1 != null)
                        {
                            foreach (clParete_PlatformFrame pker2 in struttura_platformframe.Pareti)
                            {
                                if (pker2.piano == p1.numero)
                                {
                                    // Walls of the storey above add only half of their own mass
                                    // and weight to this storey. Their applied loads are
                                    // multiplied by 0.
                                    wp_condmassa = (0 * pker2.massa_sismica) + (pker2.massa_sismica_parete * coeffM);

                                    pker.massa_sismica += wp_condmassa;
                                    pker.Peso += pker2.peso * coeffM + 0 * pker2.peso_carichi_tot;

                                    wpsup1 = new double[] { pker2.Pin[0], pker2.Pin[1] };
                                    wpsup2 = new double[] { pker2.Pfin[0], pker2.Pfin[1] };

                                    // calcolo baricentro piani (di ciascun piano)

                                    double[] vCen = clFunctionsGen.geomMidPoint(wpsup1, wpsup2);

                                    // Half the self mass of the walls above shifts this storey's
                                    // centre of mass, but it adds nothing to its lateral
                                    // stiffness, so the stiffness centre depends only on the
                                    // storey's own walls.
                                    wang[0] += wp_condmassa * vCen[0];
                                    wang[1] += wp_condmassa * vCen[1];
                                }
                            }
                        }


                        // Warns when an explicit seismic mass is set for the storey but its mass
                        // and stiffness centres are still computed. The message is added to the
                        // report marked as a check message.
                        if ((Progetto.ParametriCalcolo.calcolo_sismico_opt == 1) && (pker.Ts_espl_opt == 1) && (pker.massa_sismica_espl > 0) && (pker.Pgk_opt == 0))
                        {
                            msg = "Attenzione! E' stata assegnata un peso (massa sismica) esplicita al piano " + pker.numero.ToString();
                            msg += ".\nE' consigliabile assegnare anche i baricentri di massa e di rigidezza in modo esplicito";
                            struttura_platformframe.xml_add_msg_marked(msg, "controllo baricentri", "controllo baricentri", "verifica", true);
                        }

                        // posizioni dei baricentri
                        pker.Pg[0] = wang[0] / pker.massa_sismica;
                        // With zero mass the division above gives NaN or infinity instead of
                        // throwing, so the coordinate is reset to 0 afterwards. The same applies
                        // to the y coordinate below.
                        if (pker.massa_sismica == 0) pker.Pg[0] = 0;

                        pker.Pg[1] = wang[1] / pker.massa_sismica;
                        if (pker.massa_sismica == 0) pker.Pg[1] = 0;


                        // The explicit mass replaces the summed one only after the centre of mass
                        // has been taken from the wall masses. The position therefore still
                        // follows the walls, while the mass value follows the input.
                        if ((Progetto.ParametriCalcolo.calcolo_sismico_opt == 1) && (pker.Ts_espl_opt == 1) && (pker.massa_sismica_espl > 0))
                        {
                            pker.massa_sismica = pker.massa_sismica_espl;  //& (PF)  peso esplicitato
                        }

                        // posizioni dei centri di rigidezza
                        pker.Pk[0] = vIxi / (pker.Klat_y);
                        // The y position of the stiffness centre comes from the X stiffness. For
                        // example, walls of Kx 300 at y = 0 and Kx 100 at y = 4000 give vIeta
                        // 400000 and Pk[1] = 1000.
                        pker.Pk[1] = vIeta / (pker.Klat_x);

                        // A storey with no stiffness in one direction takes the centre of mass
                        // coordinate instead, which avoids a NaN or infinite stiffness centre.
                        if ((pker.Klat_y == 0))
                        {
                            pker.Pk[0] = pker.Pg[0];
                        }
                        if ((pker.Klat_x == 0))
                        {
                            pker.Pk[1] = pker.Pg[1];
                        }

                        // When explicit centres are chosen, both Pg and Pk are replaced by new
                        // arrays copied from the explicit values. Later writes to Pg or Pk
                        // therefore do not change the explicit inputs.
                        if ((Progetto.ParametriCalcolo.calcolo_sismico_opt == 1) && (pker.Pgk_opt == 1))    //& (PF)  baricentri di rigidezza e massa esplicitati
                        {
                            // posizioni dei baricentri
                            pker.Pg = new double[] { pker.Pg_espl[0], pker.Pg_espl[1] };

                            // posizioni dei centri di rigidezza
                            pker.Pk = new double[] { pker.Pk_espl[0], pker.Pk_espl[1] };
                        }

                    }

                    //determinazione effetto torcente
                    for (i = struttura_platformframe.Piani.Count - 1; i >= 0; i--)                       //& (PF)
                    {
                        // Polar stiffness is summed only over walls assigned to the storey through
                        // piano_sismico, of tipo 1 and with an archive entry. Storeys are
                        // independent here, so walking Piani from the last index does not change
                        // the results.
                        clPiano p1 = struttura_platformframe.Piani[i];
                        double[] p_ip_upp = { 0.0, 0.0 };
                        double[] p_ip_low = { 0.0, 0.0 };
                        double[] p_ip_med = { 0.0, 0.0 };

                        p1.Ip = 0;
                        foreach (clParete_PlatformFrame p2 in struttura_platformframe.Pareti)
                        {
                            // calcola per le pareti esistenti a meno della parete trave
                            if (p2.piano_sismico == p1.numero && p2.tipo == 1 && p2.num_archivio_std >= 0)
                            {
                                //posizione del baricentro della parete sul piano X-Y
                                p_ip_upp = new double[] { p2.Pin[0], p2.Pin[1] };
                                p_ip_low = new double[] { p2.Pfin[0], p2.Pfin[1] };
                                p_ip_med = clFunctionsGen.geomMidPoint(p_ip_upp, p_ip_low);

                                double w_angle = p2.alfa;
                                // Unlike the storey sums, this projection uses the absolute cosine
                                // and sine, not their squares. A wall at 45 degrees with Klat 100
                                // therefore adds about 70.7 in each direction.
                                double K_par_x = p2.Klat * Math.Abs(Math.Cos(w_angle));
                                double K_par_y = p2.Klat * Math.Abs(Math.Sin(w_angle));

                                // d is the wall midpoint's distance from the stiffness centre
                                // across the X direction, and it multiplies the X stiffness. For
                                // example, Klat 100 at angle 0 with d = 2000 adds 100 × 2000² =
                                // 4e8 to Ip.
                                double d = Math.Abs(p_ip_med[1] - p1.Pk[1]);
                                double c = Math.Abs(p_ip_med[0] - p1.Pk[0]);

                                // calcola il momento d'inerzia polare degli edifici
                                p1.Ip += K_par_x * d * d;
                                p1.Ip += K_par_y * c * c;
                            }
                        }

                        // The storey torsional stiffness is set equal to this polar sum, and the
                        // seismic and wind torsion shares below divide by Ip.
                        p1.Krot = p1.Ip;
                    }


                    // The condition check runs again now that the storey masses, centres and
                    // stiffnesses are filled in.
                    if (Progetto.ParametriCalcolo.calcolo_sismico_opt != 2)
                    {
                        struttura_platformframe.verifica_condizioni_calcolo(ref Progetto.ParametriCalcolo);
                    }

                    // T1_npiani stores the storey count minus one. Both it and H are written into
                    // the calculation parameters before calcola_taglianti_piano reads them.
                    H = (struttura_platformframe.H_edif()) / 1000;
                    Progetto.ParametriCalcolo.H = H;
                    Progetto.ParametriCalcolo.T1_npiani = struttura_platformframe.Piani.Count - 1;

                    // The storey values Ts, TsY, MtsX and MtsY read below are used only after this
                    // call, which also receives the PIANI element of the calculation XML.
                    calcola_taglianti_piano(ref nodePIANI);

                    #region calcola taglianti per sisma parallelo

                    // il tagliante di ogni parete somma quello della parete sovrastante
                    try
                    {
                        // Each wall's total parallel seismic shear is its own absolute shear plus
                        // the total of the wall that find_pareteSup returns for it, slot by slot
                        // over the 4 entries. For example, own 10 and above 25 give 35. The sorted
                        // storey order decides whether that wall's total is already filled when it
                        // is read.
                        foreach (clPiano plin in sortList_piani)
                        {
                            foreach (clParete_PlatformFrame pw in struttura_platformframe.Pareti)  //& (PF): taglianti
                            {
                                if (pw.piano == plin.numero)
                                {
                                    pw.V_sism_parallelo_tot = new double[4];
                                    clParete_PlatformFrame pw_rif = pw;
                                    clParete_PlatformFrame pw2 = clFunctionsGen.find_pareteSup(ref pw_rif, ref struttura_platformframe);
                                    pw.V_sism_parallelo_tot = new double[4];
                                    for (i = 0; i < pw.V_sism_parallelo_tot.Length; i++)
                                    {
                                        pw.V_sism_parallelo_tot[i] = Math.Abs(pw.V_sism_parallelo[i]);
                                        if (pw2 != null) pw.V_sism_parallelo_tot[i] += Math.Abs(pw2.V_sism_parallelo_tot[i]);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // A failure in this step is only reported, and the calculation carries on
                        // with whatever totals were set.
                        MessageBox.Show("Impossibile calcolare i taglianti per sisma parallelo:\n " + e.Message);
                    }

                    #endregion



                    #region calcolo pareti per sisma

                    if (Progetto.ParametriCalcolo.calcolo_sismico == 1)
                    {
                        string sollec_list = "|";
                        foreach (clCondizioneCarico c in struttura_platformframe.Condizioni_Carico)
                        {
                            if (c.tag.Contains("sisma"))
                            {
                                sollec_list += c.numero.ToString() + "|";
                            }
                        }

                        // wcoeff is a plain multiplier on the storey torques and is 1 here.
                        double wcoeff = 1;
                        foreach (clPiano pi in struttura_platformframe.Piani)
                        {
                            // Index 2 of the storey shear arrays is read as the SLV value and
                            // index 1 as the SLD value. Y values that are 0 or less fall back to
                            // the X ones.
                            double TsX_slv = pi.Ts[2];
                            double TsX_sld = pi.Ts[1];
                            double TsY_slv = pi.TsY[2];
                            double TsY_sld = pi.TsY[1];

                            if (TsY_slv <= 0) TsY_slv = TsX_slv;
                            if (TsY_sld <= 0) TsY_sld = TsX_sld;

                            double MTsX0 = pi.MtsX[2] * wcoeff;
                            double MTsY0 = pi.MtsY[2] * wcoeff;
                            double MTsX_1 = pi.MtsX[1] * wcoeff;
                            double MTsY_1 = pi.MtsY[1] * wcoeff;
                            double Ip = pi.Ip;

                            nodeDatiCalcolo = wxmlDatiCalc.CreateElement("piano");  //& (UN)
                            ((System.Xml.XmlElement)nodeDatiCalcolo).SetAttribute("numero", pi.numero.ToString());
                            ((System.Xml.XmlElement)nodeDatiCalcolo).SetAttribute("Ts_sld", pi.Ts[1].ToString());
                            ((System.Xml.XmlElement)nodeDatiCalcolo).SetAttribute("Ts_slv", pi.Ts[2].ToString());
                            ((System.Xml.XmlElement)nodeDatiCalcolo).SetAttribute("klatX", pi.Klat_x.ToString());
                            ((System.Xml.XmlElement)nodeDatiCalcolo).SetAttribute("klatY", pi.Klat_y.ToString());
                            ((System.Xml.XmlElement)nodeDatiCalcolo).SetAttribute("Ip", pi.Ip.ToString());


                            foreach (clParete_PlatformFrame pw in struttura_platformframe.Pareti)  //& (PF)
                            {
                                // Walls are picked for a storey by piano_sismico, which may differ
                                // from their own piano, so a wall can take seismic shear from a
                                // different storey than the one it stands on.
                                if ((pw.piano_sismico == pi.numero) || (pw.piano_sismico < 0))
                                {
                                    // N, the number of piers, is the number of rows of Arr_Lx. It
                                    // sets how many entries of each V array are filled.
                                    int N = pw.Arr_Lx.GetLength(0);

                                    // The wall element is found by its numero attribute, or
                                    // created when missing. Its geometria and
                                    // sollecitazioni_sismiche children are then emptied with
                                    // RemoveAll, which also drops their attributes, so each visit
                                    // rewrites them fully.
                                    nodePANNELLIMURI = nodePARETI.SelectSingleNode("parete[@numero='" + pw.numero.ToString() + "']");

                                    if (nodePANNELLIMURI == null)
                                    {
                                        nodePANNELLIMURI = wxmlDatiCalc.CreateElement("parete");
                                        ((System.Xml.XmlElement)nodePANNELLIMURI).SetAttribute("numero", pw.numero.ToString());  //& (UN)
                                        ((System.Xml.XmlElement)nodePANNELLIMURI).SetAttribute("piano", pw.piano.ToString());  //& (UN)
                                        nodePARETI.AppendChild(nodePANNELLIMURI);  //& (UN)

                                    }

                                    node1 = nodePANNELLIMURI.SelectSingleNode("geometria");
                                    if (node1 == null)
                                    {
                                        node1 = wxmlDatiCalc.CreateElement("geometria");  //& (UN)
                                        nodePANNELLIMURI.AppendChild(node1);  //& (UN)
                                    }
                                    node1.RemoveAll();

                                    node0 = nodePANNELLIMURI.SelectSingleNode("sollecitazioni_sismiche");
                                    if (node0 == null)
                                    {
                                        node0 = wxmlDatiCalc.CreateElement("sollecitazioni_sismiche");  //& (UN)
                                        nodePANNELLIMURI.AppendChild(node0);  //& (UN)
                                    }
                                    node0.RemoveAll();

                                    clSollecitazione SommaCarx, SommaCary, SommaCarxsld, SommaCarysld;
                                    // All four seismic solicitation records, X and Y for SLV and
                                    // SLD, must exist. If any is missing, a message is shown and
                                    // the wall is skipped, which leaves its geometry and seismic
                                    // nodes empty.
                                    SommaCarx = clFunctionsGen.func_find_sollecitazione("tag-sismaX", 0, ref pw.Sollecitazioni);
                                    if (SommaCarx == null)
                                    {
                                        MessageBox.Show("sollecitazione non trovata");
                                        continue;
                                    }
                                    SommaCary = clFunctionsGen.func_find_sollecitazione("tag-sismaY", 0, ref pw.Sollecitazioni);
                                    if (SommaCary == null)
                                    {
                                        MessageBox.Show("sollecitazione non trovata");
                                        continue;
                                    }
                                    SommaCarxsld = clFunctionsGen.func_find_sollecitazione("tag-sismaX", 0, ref pw.Sollecitazioni_SLD);
                                    if (SommaCarxsld == null)
                                    {
                                        MessageBox.Show("sollecitazione non trovata");
                                        continue;
                                    }
                                    SommaCarysld = clFunctionsGen.func_find_sollecitazione("tag-sismaY", 0, ref pw.Sollecitazioni_SLD);
                                    if (SommaCarysld == null)
                                    {
                                        MessageBox.Show("sollecitazione non trovata");
                                        continue;
                                    }

                                    // When the wall has no SLD drift limit, the project value is
                                    // used. Every wall's limits are overwritten from the project
                                    // again before the ductility check.
                                    if (pw.drift_limite_rapp[1] == 0) pw.drift_limite_rapp[1] = Progetto.ParametriCalcolo.Spostam_relativi[1];

                                    // vx is +1 or -1 with the wall's direction along X, and 0 for
                                    // a wall parallel to Y. It sets the sign of the translational
                                    // shear.
                                    int vx = Math.Sign(pw.Pfin[0] - pw.Pin[0]);  // verso della parete da P.in. a P.fin rispetto all'asse X
                                    double vm = 0;

                                    // vm compares the angles from the stiffness centre to the
                                    // wall's start and end points. It is +1 when the end lies at
                                    // the larger angle, -1 when smaller and 0 when equal, and it
                                    // sets the sign of the torsional share.
                                    double wangle1 = clFunctionsGen.geomAngle(pi.Pk, new double[] { pw.Pin[0], pw.Pin[1] });
                                    double wangle2 = clFunctionsGen.geomAngle(pi.Pk, new double[] { pw.Pfin[0], pw.Pfin[1] });


                                    if (wangle2 > wangle1)
                                    {
                                        vm = 1.0;
                                    }
                                    if (wangle2 < wangle1)
                                    {
                                        vm = -1.0;
                                    }

                                    double Klatx = pw.Klat * Math.Abs(Math.Cos(pw.alfa));
                                    double Klaty = pw.Klat * Math.Abs(Math.Sin(pw.alfa));

                                    ((System.Xml.XmlElement)node1).SetAttribute("Kpx",
                                          Math.Round(Klatx, 4).ToString());
                                    ((System.Xml.XmlElement)node1).SetAttribute("Kpy",
                                          Math.Round(Klaty, 4).ToString());

                                    ((System.Xml.XmlElement)node1).SetAttribute("alfa",
                                          Math.Round((pw.alfa * 180.0 / PI), 4).ToString());
                                    ((System.Xml.XmlElement)node1).SetAttribute("L",
                                          Math.Round((pw.b), 4).ToString());


                                    ((System.Xml.XmlElement)node1).SetAttribute("Larr",
                                        clFunctionsGen.Array_to_string(pw.Arr_Lx, "double", "|", 2));


                                    ((System.Xml.XmlElement)node1).SetAttribute("Klat_arr",
                                        clFunctionsGen.Array_to_string(pw.Klat_arr, "double", "|"));


                                    ((System.Xml.XmlElement)node1).SetAttribute("versoX",
                                         vx.ToString());

                                    ((System.Xml.XmlElement)node1).SetAttribute("versoM",
                                        vm.ToString());


                                    // xm and ym are the absolute distances from the storey
                                    // stiffness centre to the wall centroid Pg_glob. They are the
                                    // lever arms of the torsional share in both directions.
                                    double xm = Math.Abs(pi.Pk[0] - pw.Pg_glob[0]);
                                    double ym = Math.Abs(pw.Pg_glob[1] - pi.Pk[1]);

                                    ((System.Xml.XmlElement)nodePANNELLIMURI).SetAttribute("dx",
                                         Math.Round(xm, 4).ToString());
                                    ((System.Xml.XmlElement)nodePANNELLIMURI).SetAttribute("dy",
                                        Math.Round(ym, 4).ToString());

                                    // Translational SLV share in X: 1000 · Ts · |cos α| · Klat /
                                    // Klat_x. For example, Ts 50, α 0, Klat 200 and a storey
                                    // Klat_x of 1000 give 10000.
                                    wvalore = 1000.0 * TsX_slv * Math.Abs(Math.Cos(pw.alfa))
                                          * pw.Klat / pi.Klat_x;

                                    // Torsional share: 1e6 · Mts · (ym·Kx + xm·Ky) / Ip. For
                                    // example, Mts 0.01, ym 2000, Kx 200, xm 0 and Ip 4e9 give 1.
                                    double M1 = 1e6 * MTsX0 * (ym * Klatx
                                              + xm * Klaty) / Ip;


                                    // cTsMs[0] keeps the ratio of the torsional share to the
                                    // translational share before the signs and delta_X are
                                    // applied. It is reset to 0 when the combined shear is 0.
                                    pw.cTsMs[0] = M1 / wvalore;

                                    ((System.Xml.XmlElement)node0).SetAttribute("Vexv",
                                        Math.Round((vx) * (wvalore), 4).ToString());
                                    ((System.Xml.XmlElement)node0).SetAttribute("Vemx",
                                        Math.Round((vm) * M1, 4).ToString());
                                    // The signed shares are added and scaled by delta_X. With vx
                                    // 1, 10000, vm -1 and M1 1, the result is 9999 times delta_X,
                                    // and Vexv is overwritten with this combined value.
                                    wvalore = vx * wvalore + vm * M1;
                                    wvalore = wvalore * pw.delta_X;
                                    ((System.Xml.XmlElement)node0).SetAttribute("Vexv",
                                        Math.Round(wvalore, 4).ToString());


                                    if (wvalore == 0)
                                    {
                                        pw.cTsMs[0] = 0;
                                    }

                                    wvalore = Math.Round(wvalore, 4);
                                    // The wall shear is split among the piers in proportion to
                                    // Klat_arr[j] / Klat. Piers of 60 and 140 on a Klat of 200
                                    // take 2999.7 and 6999.3 of 9999. A zero Klat gives zero shear
                                    // in every pier.
                                    for (int j = 0; j < N; j++)
                                    {
                                        SommaCarx.V[j] = wvalore * pw.Klat_arr[j] / pw.Klat;
                                        if (pw.Klat == 0) SommaCarx.V[j] = 0;
                                    }

                                    if ((pw.Klat == 0))
                                    {
                                        SommaCarx.V[0] = 0;
                                    }

                                    wvalore = Math.Round(wvalore, 4);
                                    for (int i1 = 0; i1 < N; i1++)
                                    {
                                        SommaCarx.V[i1] = wvalore * pw.Klat_arr[i1] / pw.Klat;
                                        if (pw.Klat == 0) SommaCarx.V[i1] = 0;
                                    }

                                    ((System.Xml.XmlElement)node0).SetAttribute("Vx_arr", clFunctionsGen.Array_to_string(SommaCarx.V, "double", "|"));


                                    // The SLD shear uses the same formula with the SLD storey
                                    // shear and torque, but it is stored as a single value in V[0]
                                    // instead of per pier.
                                    wvalore = 1000.0 * TsX_sld * Math.Abs(Math.Cos(pw.alfa))
                                          * pw.Klat / pi.Klat_x;

                                    M1 = 1e6 * MTsX_1 * (ym * Klatx
                                          + xm * Klaty) / Ip;

                                    ((System.Xml.XmlElement)node0).SetAttribute("Vexv_sld",
                                       Math.Round((vx) * (wvalore), 4).ToString());
                                    ((System.Xml.XmlElement)node0).SetAttribute("Vemx_sld",
                                        Math.Round((vm) * M1, 4).ToString());
                                    wvalore = vx * wvalore + vm * M1;
                                    wvalore = wvalore * pw.delta_X;
                                    ((System.Xml.XmlElement)node0).SetAttribute("Vexv_sld",
                                        Math.Round(wvalore, 4).ToString());

                                    if (wvalore == 0)
                                    {
                                        pw.cTsMs[0] = 0;
                                    }

                                    // A failure to store the SLD value only shows a short message,
                                    // and the wall's remaining values are still written.
                                    try
                                    {
                                        SommaCarxsld.V[0] = Math.Round(wvalore, 4);
                                    }
                                    catch
                                    {
                                        MessageBox.Show("Err. soll");
                                    }
                                    ((System.Xml.XmlElement)node0).SetAttribute("Vx_sld", clFunctionsGen.Array_to_string(SommaCarxsld.V, "double", "|"));

                                    // vx is reused as the wall's direction along Y (+1, -1 or 0)
                                    // for the Y-direction shears, and is written as versoY.
                                    vx = Math.Sign(pw.Pfin[1] - pw.Pin[1]);

                                    ((System.Xml.XmlElement)node1).SetAttribute("versoY",
                                         vx.ToString());

                                    // The Y share mirrors the X one with |sin α|, the storey
                                    // Klat_y, TsY, MtsY and delta_Y. The torsional lever sum ym·Kx
                                    // + xm·Ky is the same in both directions.
                                    wvalore = 1000.0 * TsY_slv * Math.Abs(Math.Sin(pw.alfa))
                                             * pw.Klat / pi.Klat_y;
                                    M1 = 1e6 * MTsY0 * (ym * Klatx + xm * Klaty) / Ip;

                                    ((System.Xml.XmlElement)node0).SetAttribute("Veyv",
                                            Math.Round((vx) * (wvalore), 4).ToString());
                                    ((System.Xml.XmlElement)node0).SetAttribute("Vemy",
                                        Math.Round((vm) * M1, 4).ToString());

                                    wvalore = vx * wvalore + vm * M1;

                                    wvalore = wvalore * pw.delta_Y;


                                    ((System.Xml.XmlElement)node0).SetAttribute("Vey",
                                            Math.Round(wvalore, 4).ToString());

                                    // Unlike cTsMs[0], the Y ratio divides by the combined shear
                                    // after delta_Y has been applied.
                                    pw.cTsMs[1] = M1 / wvalore;

                                    wvalore = Math.Round(wvalore, 4);
                                    for (int j = 0; j < N; j++)
                                    {
                                        SommaCary.V[j] = wvalore * pw.Klat_arr[j] / pw.Klat;
                                        if (pw.Klat == 0) SommaCary.V[j] = 0;
                                    }

                                    ((System.Xml.XmlElement)node0).SetAttribute("Vy_arr", clFunctionsGen.Array_to_string(SommaCary.V, "double", "|"));

                                    vx = Math.Sign(pw.Pfin[1] - pw.Pin[1]);


                                    wvalore = 1000.0 * TsY_sld * Math.Abs(Math.Sin(pw.alfa))
                                            * pw.Klat / pi.Klat_y;
                                    M1 = 1e6 * MTsY_1 * (ym * Klatx + xm * Klaty) / Ip;

                                    ((System.Xml.XmlElement)node0).SetAttribute("Veyv_sld",
                                            Math.Round((vx) * (wvalore), 4).ToString());
                                    ((System.Xml.XmlElement)node0).SetAttribute("Vemy_sld",
                                            Math.Round((vm) * M1, 4).ToString());
                                    wvalore = vx * wvalore + vm * M1;
                                    wvalore = wvalore * pw.delta_Y;
                                    ((System.Xml.XmlElement)node0).SetAttribute("Vey_sld",
                                            Math.Round(wvalore, 4).ToString());

                                    try
                                    {
                                        SommaCarysld.V[0] = Math.Round(wvalore, 4);
                                    }
                                    catch
                                    {
                                        MessageBox.Show("Err. soll");
                                    }
                                    ((System.Xml.XmlElement)node0).SetAttribute("Vy_sld", clFunctionsGen.Array_to_string(SommaCarysld.V, "double", "|"));
                                }
                            }
                        }
                    }
                    #endregion




                    List<string> csicLocalizzati = new List<string>();

                    if (csicLocalizzati.Count > 0)
                    {
                        MessageBox.Show("Attenzione! presenza di pareti con verso diverso da quelle sottostanti.\n Correggere l'input per eseguire il calcolo\n\n Vedi elenco pareti nel report controlli");
                        RTB_report.Text = "REPORT CONTROLLI\n-----------------------------------";
                        RTB_report.Text += "\n Elenco pareti sovrapposte con versi discordi:\n\n";
                        foreach (string st in csicLocalizzati)
                        {
                            RTB_report.Text += st + "\n";
                        }
                        this.Cursor = Cursors.Default;
                        return 0;
                    }




                    #region calcolo condizioni vento

                    // resetta per tutti i piani vento_Tx, vento_Ty
                    int cond_vento_n = Progetto.ParametriCalcolo.vento_condizioni.Count * Progetto.ParametriCalcolo.vento_esiste;

                    // The number of wind conditions is multiplied by vento_esiste, so a value of 0
                    // there gives no conditions, empty arrays, and wind loops that do nothing.
                    clPiano pVenInf = null;
                    int iVenInf = 0;
                    double[] aVenTx = new double[cond_vento_n];
                    double[] aVenTy = new double[cond_vento_n];
                    double[] aVeneccTx = new double[cond_vento_n];
                    double[] aVeneccTy = new double[cond_vento_n];
                    double wF = 0.0;
                    clSollecitazione wSoll = null;

                    // Each storey's wind arrays are replaced with new zero arrays. With no wind
                    // conditions the loop stops after the first storey, because no later loop
                    // indexes these arrays.
                    for (int ip = 0; ip < struttura_platformframe.Piani.Count; ip++)
                    {
                        clPiano pp = struttura_platformframe.Piani[ip];
                        pp.vento_eccTy = new double[cond_vento_n];
                        pp.vento_eccTx = new double[cond_vento_n];
                        pp.vento_Tx = new double[cond_vento_n];
                        pp.vento_Ty = new double[cond_vento_n];

                        if (cond_vento_n == 0) break;

                        aVenTx = new double[cond_vento_n];
                        aVenTy = new double[cond_vento_n];
                        aVeneccTx = new double[cond_vento_n];
                        aVeneccTy = new double[cond_vento_n];

                        // The walls of this storey and of the storey returned by find_piano_sup
                        // both load this storey. When none is found, iVenInf is 0.
                        pVenInf = clFunctionsGen.find_piano_sup(ref pp, ref struttura_platformframe.Piani);  // p:   di partenza, pVenInf: di arrivo
                        iVenInf = 0;
                        if (pVenInf != null) iVenInf = pVenInf.numero;

                        foreach (clParete_PlatformFrame pp2 in struttura_platformframe.Pareti)                                                  //& (PF)  vento
                        {
                            if ((pp2.piano == pp.numero) || (pp2.piano == iVenInf))
                            {
                                double iangle = pp2.alfa;
                                double[] vmid = { (pp2.Pin[0] + pp2.Pfin[0]) / 2, (pp2.Pin[1] + pp2.Pfin[1]) / 2 };
                                // wF is the wind pressure from Vort[0] of the condition record
                                // times the wall Area divided by 1e6. Only walls with a
                                // "tag-vento-<n>" record for the condition contribute.
                                double alx = pp2.Area / 1e6;
                                for (int iCond = 0; iCond < cond_vento_n; iCond++)
                                {
                                    wSoll = clFunctionsGen.func_find_sollecitazione("tag-vento-" + iCond.ToString(), 0, ref pp2.Sollecitazioni_condizione);
                                    if (wSoll != null)
                                    {
                                        wF = wSoll.Vort[0] * alx;

                                        double wangle = iangle + PI / 2;
                                        // Wind acts normal to the wall (α + 90 degrees), and half
                                        // of the force goes to this storey. For a wall at α 0 with
                                        // wF 4, ax rounds to 0 and ay is 2 with the sign of
                                        // vento_cp_diretto.
                                        double ax = ((0.5) * Math.Cos(wangle)) * Math.Abs(wF) * Math.Sign(pp2.vento_cp_diretto[iCond]);
                                        double ay = ((0.5) * Math.Sin(wangle)) * Math.Abs(wF) * Math.Sign(pp2.vento_cp_diretto[iCond]);
                                        ax = Math.Round(ax, 4);
                                        ay = Math.Round(ay, 4);

                                        // After rounding, the components keep only their magnitude
                                        // and take the sign of the pressure coefficient, so the
                                        // sign of the cosine and sine is dropped.
                                        ax = Math.Abs(ax) * Math.Sign(pp2.vento_cp_diretto[iCond]);
                                        ay = Math.Abs(ay) * Math.Sign(pp2.vento_cp_diretto[iCond]);

                                        if (ax != 0)
                                        {
                                            // Force-weighted running centroid of the wind, updated
                                            // before ax is added to the total. A first wall with
                                            // ax 2 at y 1000 gives 1000, and a second with ax 2 at
                                            // y 3000 gives (6000 + 2000) / 4 = 2000.
                                            aVeneccTx[iCond] = ((ax * vmid[1]) + (aVenTx[iCond] * aVeneccTx[iCond])) / (ax + aVenTx[iCond]);
                                        }

                                        if (ay != 0)
                                        {
                                            aVeneccTy[iCond] = ((ay * vmid[0]) + (aVenTy[iCond] * aVeneccTy[iCond])) / (ay + aVenTy[iCond]);
                                        }
                                        aVenTx[iCond] += ax;
                                        aVenTy[iCond] += ay;

                                    }

                                }
                            }
                        }

                        // Turns the wind centroids into eccentricities from the stiffness centre,
                        // divided by 1000 and rounded to 2 decimals. A centroid at y 2000 with
                        // Pk[1] 2500 gives 0.5. A direction with no force gets eccentricity 0.
                        for (int iCond = 0; iCond < cond_vento_n; iCond++)
                        {
                            //  calcolo eccentricita' e attribuzione ai relativi piani 
                            double x2 = pp.Pk[0];
                            double y2 = pp.Pk[1];

                            aVenTx[iCond] = Math.Round(aVenTx[iCond], 2);
                            aVenTy[iCond] = Math.Round(aVenTy[iCond], 2);

                            aVeneccTx[iCond] = y2 - aVeneccTx[iCond];
                            aVeneccTy[iCond] = aVeneccTy[iCond] - x2;

                            aVeneccTx[iCond] = Math.Round(aVeneccTx[iCond] / 1000, 2);
                            aVeneccTy[iCond] = Math.Round(aVeneccTy[iCond] / 1000, 2);

                            if (aVenTx[iCond] == 0) aVeneccTx[iCond] = 0;
                            if (aVenTy[iCond] == 0) aVeneccTy[iCond] = 0;
                        }

                        // The storey keeps the arrays built in this iteration. Each storey got new
                        // arrays, so no two storeys share them.
                        pp.vento_Tx = aVenTx;
                        pp.vento_Ty = aVenTy;
                        pp.vento_eccTx = aVeneccTx;
                        pp.vento_eccTy = aVeneccTy;
                    }



                    // combina vento tra piani
                    for (int ip = 0; ip < struttura_platformframe.Piani.Count; ip++)
                    {
                        // effetto accumulo 
                        clPiano pp = struttura_platformframe.Piani[ip];
                        // The wind of the storey returned by find_piano_sup is added to this one,
                        // and the eccentricities are averaged by force. Own 3 at 0.5 plus 1 at
                        // -0.5 gives 4 at 0.25. Storeys run in Piani order, so the added values
                        // include any accumulation that storey has already had.
                        pVenInf = clFunctionsGen.find_piano_sup(ref pp, ref struttura_platformframe.Piani);  // p:   di partenza, 
                        iVenInf = 0;
                        if (pVenInf != null)
                        {

                            aVenTx = pVenInf.vento_Tx;
                            aVenTy = pVenInf.vento_Ty;
                            aVeneccTx = pVenInf.vento_eccTx;
                            aVeneccTy = pVenInf.vento_eccTy;

                            for (int iCond = 0; iCond < cond_vento_n; iCond++)
                            {
                                double dx = pp.vento_Tx[iCond] + aVenTx[iCond];
                                if (dx != 0)
                                {
                                    pp.vento_eccTx[iCond] = ((aVenTx[iCond] * aVeneccTx[iCond]) + (pp.vento_eccTx[iCond] * pp.vento_Tx[iCond])) / (dx);
                                }
                                double dy = pp.vento_Ty[iCond] + aVenTy[iCond];
                                if (dy != 0)
                                {
                                    pp.vento_eccTy[iCond] = ((aVenTy[iCond] * aVeneccTy[iCond]) + (pp.vento_eccTy[iCond] * pp.vento_Ty[iCond])) / (dy);
                                }
                                pp.vento_Tx[iCond] = dx;
                                pp.vento_Ty[iCond] = dy;

                            }
                        }
                    }

                    double vPip;
                    double[] aPP;

                    // calcolo effetto torcente sulle pareti
                    foreach (clPiano pp in struttura_platformframe.Piani)                                                  //& (PF)  vento
                    {
                        vPip = pp.Ip;
                        aPP = pp.Pk;
                        for (int iCond = 0; iCond < cond_vento_n; iCond++)
                        {
                            double dmt = pp.vento_eccTx[iCond] * pp.vento_Tx[iCond] - pp.vento_eccTy[iCond] * pp.vento_Ty[iCond];
                            double dtx = pp.vento_Tx[iCond];
                            double dty = pp.vento_Ty[iCond];

                            foreach (clParete_PlatformFrame pk in struttura_platformframe.Pareti)                                                  //& (PF)  vento
                            {

                                if (pk.piano == pp.numero)
                                {
                                    int Npk = pk.Arr_Lx.GetLength(0);
                                    try
                                    {
                                        double wangle = pk.alfa;
                                        // vdirx is the sign of cos α. For a wall along X (sin
                                        // rounds to 0) it is taken from the X extent of the wall
                                        // instead, and vdiry follows the same rule with the Y
                                        // extent, so each sign comes from the wall's end points.
                                        double vdirx = Math.Sign(Math.Cos(wangle));//  1.0 : concorde   -1.0 :discordi

                                        if (Math.Round(Math.Sin(wangle), 5) == 0)
                                        {
                                            vdirx = Math.Sign(pk.Pfin[0] - pk.Pin[0]);
                                        }

                                        double vdiry = Math.Sign(Math.Sin(wangle));

                                        if (Math.Round(Math.Cos(wangle), 5) == 0)
                                        {
                                            vdiry = Math.Sign(pk.Pfin[1] - pk.Pin[1]);
                                        }

                                        double[] aP2 = new double[] { pk.Pin[0], pk.Pin[1] };
                                        double[] aP3 = new double[] { pk.Pfin[0], pk.Pfin[1] };
                                        double wangle1 = clFunctionsGen.geomAngle(aPP, aP2);
                                        double wangle2 = clFunctionsGen.geomAngle(aPP, aP3);

                                        double vDv = Math.Sign(wangle2 - wangle1);
                                        if (wangle1 == wangle2) vDv = 0;

                                        // The wall stiffness is projected with |cos| and |sin| and
                                        // divided by the matching storey stiffness. For example,
                                        // Tx 4, Ty 0, α 0, Klat 200 and Klat_x 1000 give 1000 · 4
                                        // · 200 / 1000 = 800, rounded to 1 decimal.
                                        double Eky = pk.Klat * Math.Abs(Math.Cos(pk.alfa));
                                        double Ekx = pk.Klat * Math.Abs(Math.Sin(pk.alfa));

                                        double xm, ym, M;
                                        xm = (pp.Pk[0] - pk.Pg_glob[0]);
                                        ym = (pk.Pg_glob[1] - pp.Pk[1]);
                                        M = Eky * Math.Abs(xm) + Ekx * Math.Abs(ym);

                                        // The record in Sollecitazioni_condizione must exist for
                                        // each wind condition, or the access below throws and
                                        // lands in the catch. The matching record in
                                        // Sollecitazioni is optional, is grown when shorter, and
                                        // gets the same per-pier values.
                                        wSoll = clFunctionsGen.func_find_sollecitazione("tag-vento-" + iCond.ToString(), 0, ref pk.Sollecitazioni_condizione);
                                        var soll1 = clFunctionsGen.func_find_sollecitazione("tag-vento-" + iCond.ToString(), 0, ref pk.Sollecitazioni);

                                        double wVventoX = 1000.0 * vdirx * dtx * Eky / pp.Klat_x;
                                        wVventoX += 1000.0 * vdiry * dty * Ekx / pp.Klat_y;

                                        wVventoX = Math.Round(wVventoX, 1);

                                        // Pier shares follow Klat_arr[j] / Klat as for the seismic
                                        // shears. A wall with no stiffness gets zero arrays sized
                                        // to its pier count.
                                        if (pk.Klat > 0)
                                        {
                                            wvalore = Math.Round(wVventoX, 4);

                                            for (int j = 0; j < Npk; j++)
                                            {
                                                wSoll.V[j] = wvalore * pk.Klat_arr[j] / pk.Klat;
                                                if (pk.Klat == 0) wSoll.V[j] = 0;

                                                if (soll1 != null)
                                                {
                                                    if (soll1.V.Length < wSoll.V.Length)
                                                    {
                                                        soll1.V = new double[wSoll.V.Length];
                                                    }
                                                    soll1.V[j] = wSoll.V[j];
                                                }
                                            }
                                        }
                                        else
                                        {
                                            wSoll.V = new double[pk.Arr_Lx.GetLength(0)];
                                            if (soll1 != null)
                                            {
                                                if (soll1.V.Length < wSoll.V.Length)
                                                {
                                                    soll1.V = new double[wSoll.V.Length];
                                                }
                                                soll1.V = new double[pk.Arr_Lx.GetLength(0)];
                                            }
                                        }

                                    }
                                    catch (Exception e2)
                                    {
                                        // An error is reported for the wall and the condition, and
                                        // the loop goes on with the next wall.
                                        MessageBox.Show("Errore in fase di calcolo azione vento sulla parete " + pk.numero.ToString() + "\n" + e2.Message, "carico vento", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                            }
                        }
                    }

                    //  fine condizioni vento

                    #endregion



                    #region SCRIVI XML calcoli sismici

                    // predo tutti i nodi e li riscrivo nell'XML
                    foreach (clParete_PlatformFrame pw in struttura_platformframe.Pareti)
                    {
                        // Every wall is written to the XML, including walls skipped in the seismic
                        // step. Its element is found or created by numero, gets massa_sismica
                        // rounded to 2 decimals, and its geometria gets the numbers of the start
                        // and end grid lines.
                        nodePANNELLIMURI = nodePARETI.SelectSingleNode("parete[@numero='" + pw.numero.ToString() + "']");
                        if (nodePANNELLIMURI == null)
                        {
                            nodePANNELLIMURI = wxmlDatiCalc.CreateElement("parete");
                            ((System.Xml.XmlElement)nodePANNELLIMURI).SetAttribute("numero", pw.numero.ToString());  //& (UN)
                            ((System.Xml.XmlElement)nodePANNELLIMURI).SetAttribute("piano", pw.piano.ToString());  //& (UN)
                            nodePARETI.AppendChild(nodePANNELLIMURI);  //& (UN)

                        }

                        ((System.Xml.XmlElement)nodePANNELLIMURI).SetAttribute("massa_sismica", Math.Round(pw.massa_sismica, 2).ToString());  //& (UN)

                        node1 = nodePANNELLIMURI.SelectSingleNode("geometria");
                        if (node1 == null)
                        {
                            node1 = wxmlDatiCalc.CreateElement("geometria");  //& (UN)
                            nodePANNELLIMURI.AppendChild(node1);  //& (UN)
                        }
                        ((System.Xml.XmlElement)node1).SetAttribute("filo_in", pw.filo_in.numero.ToString());
                        ((System.Xml.XmlElement)node1).SetAttribute("filo_fin", pw.filo_fin.numero.ToString());

                        XmlNode nodeSoll = wxmlDatiCalc.CreateElement("Sollecitazioni");
                        foreach (clSollecitazione soll in pw.Sollecitazioni)
                        {
                            nodeSoll.AppendChild(soll.xml_write(ref wxmlDatiCalc));
                        }

                        // Loads, discharge solicitations and per-condition solicitations are each
                        // serialised with their own xml_write into new child elements of the wall.
                        XmlNode nodeSovrac = wxmlDatiCalc.CreateElement("sovraccarichi");  //& (UN)
                        nodePANNELLIMURI.AppendChild(nodeSovrac);   //& (UN)
                        foreach (clSovraccarico sc in pw.carichi)
                        {
                            nodeSovrac.AppendChild(sc.xml_write(ref wxmlDatiCalc));
                        }


                        node0 = wxmlDatiCalc.CreateElement("Sollecitazioni_Scarichi");  //& (UN)
                        nodePANNELLIMURI.AppendChild(node0);   //& (UN)
                        foreach (clSollecitazione soll in pw.Sollecitazioni_Scarichi)
                        {
                            node0.AppendChild(soll.xml_write(ref wxmlDatiCalc));
                        }


                        node0 = wxmlDatiCalc.CreateElement("Sollecitazioni_condizione");  //& (UN)
                        nodePANNELLIMURI.AppendChild(node0);   //& (UN)
                        foreach (clSollecitazione soll in pw.Sollecitazioni_condizione)
                        {
                            node0.AppendChild(soll.xml_write(ref wxmlDatiCalc));
                        }

                        node0 = wxmlDatiCalc.CreateElement("sollecitazioni_x_condizioni");  //& (UN)
                        nodePANNELLIMURI.AppendChild(node0);   //& (UN)

                        int ncond = struttura_platformframe.Condizioni_Carico.Count;
                        foreach (clSollecitazione soll in pw.Sollecitazioni)
                        {
                            // Each solicitation is written as pipe-separated arrays with one value
                            // per pier, together with its tag, numero, type and minimum load
                            // duration.
                            node = wxmlDatiCalc.CreateElement("sollecitazione");  //& (UN)
                            node0.AppendChild(node);   //& (UN)
                            ((System.Xml.XmlElement)node).SetAttribute("tag", soll.tag);  //& (UN)
                            ((System.Xml.XmlElement)node).SetAttribute("numero", soll.numero.ToString());  //& (UN)


                            ((System.Xml.XmlElement)node).SetAttribute("M_arr", clFunctionsGen.Array_to_string(soll.M, "double", "|"));
                            msg = clFunctionsGen.Array_to_string(soll.N, "double", "|");
                            ((System.Xml.XmlElement)node).SetAttribute("N_arr", msg);
                            ((System.Xml.XmlElement)node).SetAttribute("e_arr", clFunctionsGen.Array_to_string(soll.e, "double", "|"));
                            ((System.Xml.XmlElement)node).SetAttribute("Ni_arr", clFunctionsGen.Array_to_string(soll.Ni, "double", "|"));
                            ((System.Xml.XmlElement)node).SetAttribute("Nf_arr", clFunctionsGen.Array_to_string(soll.Nf, "double", "|"));
                            ((System.Xml.XmlElement)node).SetAttribute("V_arr", clFunctionsGen.Array_to_string(soll.V, "double", "|"));
                            ((System.Xml.XmlElement)node).SetAttribute("Vort_arr", clFunctionsGen.Array_to_string(soll.Vort, "double", "|"));
                            ((System.Xml.XmlElement)node).SetAttribute("tipo", soll.tipo.ToString());
                            ((System.Xml.XmlElement)node).SetAttribute("durata_carico_min", soll.idurata_carico_min.ToString());
                        }

                        node0 = wxmlDatiCalc.CreateElement("sollecitazioni_combinate");  //& (UN)
                        nodePANNELLIMURI.AppendChild(node0);   //& (UN)
                        ncond = struttura_platformframe.Condizioni_Carico.Count;
                        // The combined lists are cleared and rebuilt in combination order, so each
                        // combined record's numero is its 1-based position. The SLD list is
                        // rebuilt the same way.
                        pw.Sollecitazioni_combinate.Clear();
                        pw.Sollecitazioni_combinate_SLD.Clear();

                        foreach (clCombinazioneCarico c in struttura_platformframe.Combinazioni_Carico)
                        {
                            node = wxmlDatiCalc.CreateElement("sollecitazione_combinata");  //& (UN)
                            node0.AppendChild(node);   //& (UN)

                            // Each combination needs one coefficient per load condition. On a
                            // mismatch a message is shown and the remaining combinations of this
                            // wall are skipped.
                            if (c.coeff_comb.Length != ncond)
                            {
                                MessageBox.Show("Errore in fase di calcolo:\n numero condizioni non corretto");
                                break;
                            }

                            clSollecitazione some1 = new clSollecitazione();
                            pw.Sollecitazioni_combinate.Add(some1);
                            some1.numero = pw.Sollecitazioni_combinate.Count;

                            // The combined record gets one slot per pier, matching the per-pier
                            // arrays of the condition records.
                            some1.inizializza(pw.Arr_Lx.GetLength(0));

                            ((System.Xml.XmlElement)node).SetAttribute("combinazione", some1.numero.ToString());  //& (UN)

                            some1.tipo = c.tipo;
                            some1.idurata_carico_min = c.idurata_car_min;

                            try
                            {

                                // Each component is the sum over conditions of the coefficient
                                // times the condition value. Coefficients 1.3 and 1.5 on V values
                                // 10 and 4 give 19. Zero V, Ni or Nf in a condition record are
                                // first filled from the record at the same index in
                                // Sollecitazioni, and these fills stay in the condition record.
                                for (int k = 0; k < ncond; k++)
                                {
                                    double wcoeff1 = c.coeff_comb[k];

                                    for (int j = 0; j < some1.M.Length; j++)
                                    {
                                        if (pw.Sollecitazioni_condizione[k].V[j] == 0)
                                        {
                                            pw.Sollecitazioni_condizione[k].V[j] = pw.Sollecitazioni[k].V[j];
                                        }
                                        if (pw.Sollecitazioni_condizione[k].Ni[j] == 0)
                                        {
                                            pw.Sollecitazioni_condizione[k].Ni[j] = pw.Sollecitazioni[k].Ni[j];
                                        }
                                        if (pw.Sollecitazioni_condizione[k].Nf[j] == 0)
                                        {
                                            pw.Sollecitazioni_condizione[k].Nf[j] = pw.Sollecitazioni[k].Nf[j];
                                        }


                                        some1.M[j] += pw.Sollecitazioni_condizione[k].M[j] * wcoeff1;
                                        some1.N[j] += pw.Sollecitazioni_condizione[k].N[j] * wcoeff1;
                                        some1.e[j] += pw.Sollecitazioni_condizione[k].e[j] * wcoeff1;
                                        some1.Nf[j] += pw.Sollecitazioni_condizione[k].Nf[j] * wcoeff1;
                                        some1.Ni[j] += pw.Sollecitazioni_condizione[k].Ni[j] * wcoeff1;
                                        some1.V[j] += pw.Sollecitazioni_condizione[k].V[j] * wcoeff1;
                                        some1.Vort[j] += pw.Sollecitazioni_condizione[k].Vort[j] * wcoeff1;
                                    }
                                    // The Ni of the combined record is recomputed from Arr_Lx
                                    // after each condition is added, not only after the last one.
                                    clFunctionsGen.func_calcola_Ni_soll(some1, pw.Arr_Lx);
                                }
                            }
                            catch (Exception e1)
                            {
                                MessageBox.Show("impossibile calcolare le sollecitazioni combinate per la parete " + pw.numero.ToString() + "\n " + e1.Message);
                            }


                            ((System.Xml.XmlElement)node).SetAttribute("M_arr", clFunctionsGen.Array_to_string(some1.M, "double", "|"));
                            ((System.Xml.XmlElement)node).SetAttribute("N_arr", clFunctionsGen.Array_to_string(some1.N, "double", "|"));
                            ((System.Xml.XmlElement)node).SetAttribute("e_arr", clFunctionsGen.Array_to_string(some1.e, "double", "|"));
                            ((System.Xml.XmlElement)node).SetAttribute("Ni_arr", clFunctionsGen.Array_to_string(some1.Ni, "double", "|"));
                            ((System.Xml.XmlElement)node).SetAttribute("Nf_arr", clFunctionsGen.Array_to_string(some1.Nf, "double", "|"));
                            ((System.Xml.XmlElement)node).SetAttribute("V_arr", clFunctionsGen.Array_to_string(some1.V, "double", "|"));
                            ((System.Xml.XmlElement)node).SetAttribute("Vort_arr", clFunctionsGen.Array_to_string(some1.Vort, "double", "|"));
                            ((System.Xml.XmlElement)node).SetAttribute("tipo", some1.tipo.ToString());
                            ((System.Xml.XmlElement)node).SetAttribute("durata_carico_min", some1.idurata_carico_min.ToString());


                            // The SLD combination keeps a single value in V[0], built from V[0] of
                            // each condition's SLD record with the same coefficients.
                            some1 = new clSollecitazione();
                            pw.Sollecitazioni_combinate_SLD.Add(some1);
                            some1.numero = pw.Sollecitazioni_combinate_SLD.Count;

                            some1.inizializza(1);

                            some1.tipo = c.tipo;
                            some1.idurata_carico_min = c.idurata_car_min;

                            try
                            {

                                for (int k = 0; k < ncond; k++)
                                {
                                    double wcoeff1 = c.coeff_comb[k];

                                    some1.V[0] += pw.Sollecitazioni_SLD[k].V[0] * wcoeff1;
                                }

                            }
                            catch (Exception e1)
                            {
                                MessageBox.Show("impossibiel calcolare le sollecitazioni combinate SLD per la parete " + pw.numero.ToString() + "\n " + e1.Message);
                            }



                        }
                    }

                    // The lintel solicitations are combined after the wall combinations and
                    // receive the PARETI element of the XML.
                    struttura_platformframe.genera_sollecitazioni_combinate_architravi(nodePARETI);

                    #endregion
                }

                #region calcolo spostsam. montanti sollevamemto 

                // The ductility class starts at 2 and drops to the lowest dissipativa found among
                // the walls after verifica_duttilita. Here i ends as 0, 1 or 2 when the walls
                // report those values.
                i = 2;
                //'calcolo forze di sollevamento
                foreach (clParete_PlatformFrame pw1 in struttura_platformframe.archivio_pareti)       //& (PF) 
                {

                    if (pw1.num_archivio_std >= 0)
                    {
                        pw1.Norma = Progetto.ParametriCalcolo.Norma;
                        pw1.colonna2018 = Progetto.ParametriCalcolo.colonna2018;

                        verifica_geometria_parete_PF(pw1, ref this.VD2, false);
                    }
                }


                foreach (clParete_PlatformFrame pw1 in struttura_platformframe.Pareti)  //& (PF): v. taglio, cordoli, disp costr. sollevamento
                {
                    pw1.drift_limite_rapp[0] = Progetto.ParametriCalcolo.Spostam_relativi[0];
                    pw1.drift_limite_rapp[1] = Progetto.ParametriCalcolo.Spostam_relativi[1];
                    pw1.verifica_duttilita(ref Progetto.ParametriCalcolo);                          //& (PF) 
                    if (pw1.dissipativa < i) i = pw1.dissipativa;
                }



                // The defaults are a ductility level of 2 and a passed ductility check. Only a
                // behaviour factor q above 1.5 can change them.
                struttura_platformframe.status_liv_dutt = 2;
                struttura_platformframe.status_ver_dutt = 1;
                if (struttura_platformframe.q > 1.5)
                {

                    msg = "VERIFICA DUTTILITA'  :  ";
                    // With q_opzione 1 or 2 above the achieved class (and a class below 2) the
                    // check fails, and an equal class passes. q_opzione 3 fails only for class 0,
                    // and q_opzione 0 means no check. For example, q_opzione 2 with class 1 gives
                    // a failure for reduced ductility.
                    if ((struttura_platformframe.q_opzione > i) && (i != 2) && (struttura_platformframe.q_opzione > 0) && (struttura_platformframe.q_opzione < 3))
                    {
                        msg += "NON VERIFICATA ";
                        if (i == 1) msg += "  (struttura a duttilità ridotta)";
                        if (i == 0) msg += "  (struttura non dissipativa)";
                        struttura_platformframe.status_ver_dutt = 0;
                    }
                    if ((struttura_platformframe.q_opzione == i) && (struttura_platformframe.q_opzione > 0) && (struttura_platformframe.q_opzione < 3))
                    {
                        msg += "VERIFICATA ";
                        if (i == 1) msg += "  (struttura a duttilità ridotta)";
                        if (i == 2) msg += "  (struttura dissipativa)";
                        if (i == 0) msg += "  (struttura non dissipativa)";
                    }
                    if ((struttura_platformframe.q_opzione == 3) && (i == 0))
                    {
                        msg += "NON VERIFICATA (struttura non dissipativa)";
                        struttura_platformframe.status_ver_dutt = 0;
                    }
                    if (struttura_platformframe.q_opzione == 0)
                    {
                        msg += "NON EFFETTUATA (struttura non dissipativa)";
                    }

                    risultati_verifiche.Add(msg);
                    struttura_platformframe.status_liv_dutt_msg = "";
                    if (i == 0) struttura_platformframe.status_liv_dutt_msg = "(struttura non dissipativa)";
                    if (i == 2) struttura_platformframe.status_liv_dutt_msg = "(struttura dissipativa)";
                    if (i == 1) struttura_platformframe.status_liv_dutt_msg = "(struttura a duttilità ridotta)";
                    struttura_platformframe.status_liv_dutt = i;

                }
                // The SLV design ground acceleration is AgSLV times Ss[2] times St. Together with
                // H and the limit 1.5 it is passed to each wall's orthogonal seismic check.
                double wagl_slv = Progetto.ParametriCalcolo.AgSLV * Progetto.ParametriCalcolo.Ss[2] * Progetto.ParametriCalcolo.St;
                double wSeT1 = 0;
                double AgS_lim = 1.5;

                double a1 = (Progetto.ParametriCalcolo.Tb[2] + Progetto.ParametriCalcolo.Tc[2]) / 2;
                wSeT1 = Progetto.ParametriCalcolo.spettro.Sed(a1, 2, true, ref Progetto.ParametriCalcolo);

                wSeT1 = wSeT1 * Progetto.ParametriCalcolo.Ss[2] * Progetto.ParametriCalcolo.St;

                // In explicit-action mode the wall solicitations are computed here, because the
                // distribution branch that normally computes them was skipped.
                if (Progetto.ParametriCalcolo.calcolo_sismico_opt == 2)
                {
                    foreach (clParete_PlatformFrame pw in struttura_platformframe.Pareti)   //& (PF):calcola_sollecitazioni_paretePF
                    {
                        calcola_sollecitazioni_paretePF(pw);
                    }
                }


                // Height regularity is checked only for seismic runs with q above 1.5. The first
                // entry's first string decides the message: anything other than "OK" or null
                // fails, but only when regH is 1.
                if ((Progetto.ParametriCalcolo.calcolo_sismico > 0) && (Progetto.ParametriCalcolo.q > 1.5))
                {
                    List<string[]> info_irregolarita_altezza = verifica_regolarita_altezza(struttura_platformframe.Piani, ref struttura_platformframe);
                    string s0;

                    if (info_irregolarita_altezza.Count > 0)
                    {
                        s0 = info_irregolarita_altezza[0][0];
                        if ((Progetto.ParametriCalcolo.regH == 1) && (s0 != "OK") && (s0 != null))
                        {
                            struttura_platformframe.xml_add_msg_marked("verifica regolarità in altezza : NON VERIFICATO", "ver_reg_alt", "VERIFICA REG. ALTEZZA", "verifica", true);
                        }
                        else
                        {
                            struttura_platformframe.xml_add_msg_marked("verifica regolarità in altezza : VERIFICATO", "ver_reg_alt", "VERIFICA REG. ALTEZZA", "verifica", false);
                        }
                    }

                }



                // The structure-level floor connection result starts at 999 and is lowered with
                // Math.Min over the walls below.
                struttura_platformframe.status_ver_cordoli_solai = 999;
                foreach (clParete_PlatformFrame pw in struttura_platformframe.Pareti)  //& (PF): verifiche
                {
                    // Only walls with an archive entry are checked. Other elements add nothing to
                    // the running minima.
                    if (pw.num_archivio_std >= 0)
                    {
                        XmlNode nodeVeriche = wxmlDatiCalc.CreateElement("verifiche");  //& (UN)

                        if (Progetto.ParametriCalcolo.calcolo_sismico_opt == 2)
                        {
                            // In explicit mode the wall's combined list becomes its explicit list,
                            // which is the same list object, so the checks read the user-supplied
                            // combined actions.
                            pw.Sollecitazioni_combinate = pw.Sollecitazioni_combinate_espl;
                        }

                        // Beam discharge loads are added to the wall before verifica_generale,
                        // which fills the wall's statuses and its xVerifiche document.
                        parete_carichi_add_scarichi_travi(pw);


                        pw.verifica_generale(true, ref Progetto.ParametriCalcolo, ref struttura_platformframe);

                        nodePANNELLIMURI = nodePARETI.SelectSingleNode("parete[@numero='" + pw.numero.ToString() + "']");

                        if (nodePANNELLIMURI == null)
                        {
                            nodePANNELLIMURI = wxmlDatiCalc.CreateElement("parete");
                            ((System.Xml.XmlElement)nodePANNELLIMURI).SetAttribute("numero", pw.numero.ToString());  //& (UN)
                            ((System.Xml.XmlElement)nodePANNELLIMURI).SetAttribute("piano", pw.piano.ToString());  //& (UN)
                            nodePARETI.AppendChild(nodePANNELLIMURI);  //& (UN)

                        }

                        // Any earlier VERIFICHE_STR node is removed, and a copy of xVerifiche made
                        // through wxmlDatiCalc is appended. An XmlNode can only be appended to the
                        // document that created it.
                        nodeVeriche = nodePANNELLIMURI.SelectSingleNode("VERIFICHE_STR");
                        if (nodeVeriche != null)
                        {
                            nodePANNELLIMURI.RemoveChild(nodeVeriche);
                        }

                        nodeVeriche = clFunctionsGen.func_xml_copia_nodo(wxmlDatiCalc, "verifica", pw.xVerifiche, true, true, true);  //& (ZM) trasferisce VERIFICHE_STR  su XML_DatiCalcolo

                        nodePANNELLIMURI.AppendChild(nodeVeriche);                                                                      //& (UN)

                        wresult_ver_ingobbamento = Math.Max(wresult_ver_ingobbamento, pw.status_verifica_ingobbamento);

                        // The shear, SLD and axial results take every wall's value as it is. The
                        // overturning, combined bending and sliding results ignore negative
                        // values, so a negative status never lowers those minima.
                        if ((pw.status_verifica_taglio < wresult_ver_taglio))
                        {
                            wresult_ver_taglio = pw.status_verifica_taglio;
                        }

                        if ((pw.status_verifica_ribaltamento < wresult_ver_ribal) && (pw.status_verifica_ribaltamento >= 0))
                        {
                            wresult_ver_ribal = pw.status_verifica_ribaltamento;
                        }

                        if ((pw.status_verifica_pressoflessione < wresult_ver_pf) && (pw.status_verifica_pressoflessione >= 0))
                        {
                            wresult_ver_pf = pw.status_verifica_pressoflessione;
                        }

                        if ((pw.status_verifica_scorrimento < wresult_ver_scorrim) && (pw.status_verifica_scorrimento >= 0))
                        {
                            wresult_ver_scorrim = System.Math.Round(pw.status_verifica_scorrimento, 4);
                        }

                        if (pw.status_verifica_SLD < wresult_ver_SLD)
                        {
                            wresult_ver_SLD = pw.status_verifica_SLD;
                        }

                        if (pw.status_verifica_N < wresult_ver_N)
                        {
                            wresult_ver_N = pw.status_verifica_N;
                        }

                        // The first wall with foundation sleeper screws sets the result from -1,
                        // and later walls lower it with Math.Min. Its value is rounded to 4
                        // decimals.
                        if (wresult_ver_scorrim_dormfond == -1)
                        {
                            if (pw.viti_dormiente_fondazione.esiste == 1)
                            {
                                wresult_ver_scorrim_dormfond = Math.Round(pw.status_verifica_scorrimento_dormfond, 4);
                            }
                        }

                        if (pw.viti_dormiente_fondazione.esiste == 1)
                        {
                            wresult_ver_scorrim_dormfond = Math.Round(Math.Min(pw.status_verifica_scorrimento_dormfond, wresult_ver_scorrim_dormfond), 4);
                        }

                        // A negative csic on the beam-to-wall connection is skipped. The first
                        // value of 0 or more replaces the -1 start, and smaller ones then lower
                        // it.
                        if (pw.XLam.connscorr_cordolo_parete.csic >= 0)
                        {
                            if (wgenresult_ver_connessioni_cordolosolaio_travetelaio < 0)
                            {
                                wgenresult_ver_connessioni_cordolosolaio_travetelaio = pw.XLam.connscorr_cordolo_parete.csic;
                            }
                            if (pw.XLam.connscorr_cordolo_parete.csic < wgenresult_ver_connessioni_cordolosolaio_travetelaio)
                            {
                                wgenresult_ver_connessioni_cordolosolaio_travetelaio = Math.Round(pw.XLam.connscorr_cordolo_parete.csic, 4);
                            }
                        }

                        // mod 23/03/22
                        if ((pw.posizione_H == 0) && (pw.scorrimento_tipo_conn == 0))
                        {
                            if (pw.trave_banchina.esiste == 1)
                            {
                                if (wresult_ver_scorrim_dormfond == -1)
                                {
                                    wresult_ver_scorrim_dormfond = Math.Round(pw.status_verifica_scorrimento_dormfond, 4);
                                }
                                wresult_ver_scorrim_dormfond = Math.Round(Math.Min(pw.status_verifica_scorrimento_dormfond, wresult_ver_scorrim_dormfond), 4);
                            }

                        }

                        if (pw.status_verifica_cordolo_solaio[0] >= 0)
                        {
                            struttura_platformframe.status_ver_cordoli_solai =
                                Math.Min(struttura_platformframe.status_ver_cordoli_solai, pw.status_verifica_scorrimento_fond);
                        }


                        // The structure-level beam-post connection status is reset to the first
                        // non-negative wall value when it is still negative, and lowered with
                        // Math.Min afterwards.
                        if (pw.status_verifica_connessione_montanti >= 0)
                        {
                            if (struttura_platformframe.status_ver_conn_trave_montante < 0)
                            {
                                struttura_platformframe.status_ver_conn_trave_montante = pw.status_verifica_connessione_montanti;
                            }
                            struttura_platformframe.status_ver_conn_trave_montante = Math.Min(struttura_platformframe.status_ver_conn_trave_montante, pw.status_verifica_connessione_montanti);
                        }

                        if (pw.status_verifica_scorrimento_fond < wresult_ver_scorrim_fond)
                        {
                            wresult_ver_scorrim_fond = System.Math.Round(pw.status_verifica_scorrimento_fond, 4);
                        }




                        // The orthogonal seismic result is the smaller of the check's return value
                        // and the first entry of ListVer_SismOrto, and the out-of-plane bending
                        // minimum is kept separately.
                        wvalore = pw.verifica_sisma_ortogonale(wagl_slv, H, AgS_lim);

                        if (wvalore < wresult_ver_sismiche_cp)
                        {
                            wresult_ver_sismiche_cp = wvalore;
                        }


                        wresult_ver_flessione = Math.Min(wresult_ver_flessione, pw.status_verifica_flessione);


                        wresult_ver_sismiche_cp = Math.Min(wresult_ver_sismiche_cp, pw.ListVer_SismOrto[0][0, 0]);


                        // A status of 0 on nail spacing or on hold-down distances turns the
                        // matching text to "NON VERIFICA". Once set, it is not turned back by
                        // later walls.
                        if (pw.status_verifica_dist_chiodatura == 0)
                        {
                            linea_txt = "NON VERIFICA";
                            istrMsg2 = "NON VERIFICA";
                        }

                        if (pw.status_verifica_distanze_hold == 0)
                        {
                            istrMsg = "NON VERIFICA";
                            istrMsg2 = "NON VERIFICA";
                        }

                        // The floor-to-wall connection result follows the same -1 start and
                        // first-value rule as the beam connection result above.
                        if (pw.status_verifica_connessione_solaio >= 0)
                        {
                            if (wgenresult_ver_connessioni_pareti_solai < 0)
                            {
                                wgenresult_ver_connessioni_pareti_solai = pw.status_verifica_connessione_solaio;
                            }

                            if (pw.status_verifica_connessione_solaio < wgenresult_ver_connessioni_pareti_solai)
                            {
                                wgenresult_ver_connessioni_pareti_solai = Math.Round(pw.status_verifica_connessione_solaio, 4);
                            }
                        }


                        //calcolo ammorsamento pareti in BH
                        pw.verifica_ammorsamento_pareti_BH();
                    }
                }

                double wWpiano = 0;

                // The total floor area of each storey is reset, then rebuilt from the loads of its
                // walls that reference a floor number of 1 or more.
                foreach (clPiano pking in struttura_platformframe.Piani)
                {
                    wWpiano += pking.h_fond * pking.massa_sismica;
                    pking.Atot_solai = 0;
                    foreach (clParete_PlatformFrame pw in struttura_platformframe.Pareti)
                    {
                        if ((pw != null) && (pw.piano == pking.numero))
                        {
                            foreach (clSovraccarico c in pw.carichi)
                            {
                                if (c.solaio_numero >= 1)
                                {
                                    double wresult2 = c.solaio_Area;
                                    pking.Atot_solai += wresult2;
                                }
                            }
                        }
                    }
                }

                // These structure-level steps follow the wall checks in a fixed order: floor
                // solicitations, storey displacements, the SLO check, maximum displacements, the
                // storey barycentre check and storey overturning.
                int nres = struttura_platformframe.calcola_sollecitazioni_solai();
                struttura_platformframe.calcola_spostamenti_piani();
                struttura_platformframe.verifica_SLO(ref Progetto.ParametriCalcolo);

                clFunctionsGen.struttura_calcola_spostamenti_massimi(struttura_platformframe, Progetto);

                clFunctionsGen.struttura_verifica_baricentri_piani(struttura_platformframe, Progetto);

                clFunctionsGen.strutturaBH_verifica_ribaltamento_piani(struttura_platformframe, Progetto);

                // The filled XML is saved and the structure is marked as calculated only here. Any
                // exception in the try block skips both and returns 0 after a message.
                wxmlDatiCalc.Save(fileXML_DatiCalcolo);  //& (UN)
                struttura_platformframe.bcalcolata = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore in fase di calcolo:\n " + ex.Message);
                this.Cursor = Cursors.Default;
                return 0;
            }
            // The cursor is restored before the report text is built, since everything after this
            // point only formats results.
            this.Cursor = Cursors.Default;
            //
            //   ***********   stampa i risultati
            //
            RTB_verifica.Text = "CALCOLO EFFETTUATO\n";
            string linea1 = "";
            string linea2 = "";
            string linea3 = "";
            List<string> linee_result = new List<string>();
            linee_result.Add("CALCOLO EFFETTUATO");

            // A storey with zero or negative stiffness in X, Y or both forces the shear, combined
            // bending, overturning, sliding and SLD results to 0. The summary then shows them as
            // failed, and a message names each affected storey.
            foreach (clPiano pa in struttura_platformframe.Piani)
            {
                if ((pa.Klat_x <= 0) || (pa.Klat_y <= 0))
                {
                    linea3 = linea3 + " - il piano " + pa.numero.ToString() + " ha rigidezza nulla in direzione ";
                    if ((pa.Klat_x <= 0) && (pa.Klat_y > 0)) linea3 += "X";
                    if ((pa.Klat_x > 0) && (pa.Klat_y <= 0)) linea3 += "Y";
                    if ((pa.Klat_x <= 0) && (pa.Klat_y <= 0)) linea3 += "X e Y";
                    linea3 += "\n";
                    wresult_ver_pf = 0;
                    wresult_ver_ribal = 0;
                    wresult_ver_scorrim = 0;
                    wresult_ver_SLD = 0;
                    wresult_ver_taglio = 0;
                }
            }

            if (linea3 != "")
            {
                linea3 = "ATTENZIONE! La struttura ha rigidezza nulla in una o entrambi le direzioni:\n" + linea3;
                linea3 += "\nLa verifica si considera non soddisfatta";
                struttura_platformframe.xml_add_msg_marked(linea3, "verifica_rigidezza", "Controllo rigidezze", "verifica", true);
                struttura_platformframe.xml_add_msg_marked(linea3, "verifica_rigidezza", "Controllo rigidezze", "controlli", true);
                string linea_cause = "Le cause possono essere:\n- assenza di pareti in una delle 2 direzioni\n";
                linea_cause += "- rigidezza materiali nulla\n";
                linea_cause += "- presenza di aperture che determinano tutti maschi parete con rapporto b/h < b/h min (vedi parete tipo)\n";
                linea_cause += "- dimensioni maschi parete con larghezza b troppo bassa (=>b/h < b/h min)\n";
                struttura_platformframe.xml_add_msg_marked(linea_cause, "verifica_rigidezza", "Controllo rigidezze", "verifica", false);
                struttura_platformframe.xml_add_msg_marked(linea_cause, "verifica_rigidezza", "Controllo rigidezze", "controlli", false);
            }

            // Walls with num_archivio_std -1 (beams and posts) and timber posts in Pilastri add a
            // note that they are not checked. Walls at -2 with zero Klat add a note about
            // non-platform-frame walls with no stiffness.
            foreach (clParete_PlatformFrame pw in struttura_platformframe.Pareti)   //& (PF):verifica_condizioni_calcolo
            {
                if (pw.num_archivio_std == -1)
                {
                    linea2 = "- per le travi e i pilastri in legno non verrà effettuata nessuna verifica";
                }
                if (pw.num_archivio_std == -2)
                {
                    if (pw.Klat == 0)
                    {
                        linea1 = "- presenza di pareti non in platform-frame con rigidezza Klat nulla";
                    }
                }
            }

            if (struttura_platformframe.Pilastri.Count > 0)
            {
                linea2 = "- per le travi e i pilastri in legno non verrà effettuata nessuna verifica";
            }

            if ((linea2 != "") || (linea1 != ""))
            {
                linea3 = "-----------------------------------------------\n ATTENZIONE : ";
                if (linea2 != "")
                {
                    linea3 = linea3 + "\n" + linea2;
                }
                if (linea1 != "")
                {
                    linea3 = linea3 + "\n" + linea1;
                }
                linea3 += "\n-----------------------------------------------";
                linee_result.Add(linea3);
                struttura_platformframe.xml_add_msg_marked(linea3, "verifica_aste", "", "verifica", true);
            }

            // bOK stays true only if no check in the summary fails. It sets the word on the
            // general result line and, when false, forces the structure's overall status to 0.
            bool bOK = true;
            linee_result.Add("RISULTATO GENERALE VERIFICHE");
            // These ductility lines reach the box only for the moment, because the box is cleared
            // and rewritten from linee_result further down.
            foreach (string st in risultati_verifiche)
            {
                RTB_verifica.Text += "\n" + st;
            }

            linea3 = "VERIFICA DUTTILITA' : ";
            struttura_platformframe.status_liv_dutt = 1;
            // With q up to 1.5 ductility is not required and the line passes. Otherwise the status
            // and the message come from the ductility step above.
            if (struttura_platformframe.q <= 1.5)
            {
                linea3 += "  VERIFICA (duttilità non richiesta)";
            }
            else
            {
                if (struttura_platformframe.status_ver_dutt == 0)
                {
                    linea3 += "NON VERIFICA - " + struttura_platformframe.status_liv_dutt_msg;
                    bOK = false;
                }
                else
                {
                    linea3 += " VERIFICA - " + struttura_platformframe.status_liv_dutt_msg;
                }
            }

            linee_result.Add(linea3);
            // A failed geometry check forces the main results to 0. The foundation sliding and
            // foundation-beam results are zeroed only when positive, so a -1 for a check not
            // performed stays -1.
            if (struttura_platformframe.status_ver_geometria == 0)
            {
                wresult_ver_SLD = 0;
                wresult_ver_pf = 0;
                wresult_ver_taglio = 0;
                if (wresult_ver_scorrim_fond > 0) { wresult_ver_scorrim_fond = 0; }

                if (wresult_ver_scorrim_dormfond > 0) { wresult_ver_scorrim_dormfond = 0; }

                wresult_ver_scorrim = 0;
                wresult_ver_ribal = 0;
            }

            // Local overturning reports the smaller of the wall minimum and the structure-level
            // overturning status.
            wresult_ver_ribal = Math.Min(struttura_platformframe.status_ver_ribalt, wresult_ver_ribal);
            linea3 = "VERIFICA A TAGLIO : ";
            // Each check follows the same pattern: a factor below 1 prints NON VERIFICA and clears
            // bOK, and 1 or more prints VERIFICA. The factor is shown rounded to 3 decimals and is
            // also stored on the structure.
            if (wresult_ver_taglio < 1)
            {
                linea3 += "  NON VERIFICA";
                bOK = false;
            }

            struttura_platformframe.status_ver_taglio = wresult_ver_taglio;
            if (wresult_ver_taglio >= 1)
            {
                linea3 += "  VERIFICA";
            }

            linee_result.Add(linea3 + "  - c.sic minimo = " + System.Math.Round(wresult_ver_taglio, 3).ToString());

            linea3 = "VERIFICA A PRESSO-FLESSIONE : ";
            struttura_platformframe.status_ver_pf = wresult_ver_pf;
            if (wresult_ver_pf < 1)
            {
                linea3 += "  NON VERIFICA";
                bOK = false;
            }
            if (wresult_ver_pf >= 1)
            {
                linea3 += "  VERIFICA";
            }
            linee_result.Add(linea3 + "  - c.sic minimo = " + System.Math.Round(wresult_ver_pf, 3).ToString());

            linea3 = "VERIFICA A RIBALTAMENTO LOCALE: ";
            struttura_platformframe.status_ver_ribalt = wresult_ver_ribal;
            if (wresult_ver_ribal < 1)
            {
                linea3 += "  NON VERIFICA";
                bOK = false;
            }
            if (wresult_ver_ribal >= 1)
            {
                linea3 += "  VERIFICA";
            }
            linea3 += "  - c.sic minimo = " + System.Math.Round(wresult_ver_ribal, 3).ToString();
            linee_result.Add(linea3);

            linea3 = "VERIFICA A RIBALTAMENTO GLOBALE: ";
            if (struttura_platformframe.status_ver_ribalt_glob < 1)
            {
                linea3 += "  NON VERIFICA";
                bOK = false;
            }
            if (struttura_platformframe.status_ver_ribalt_glob >= 1)
            {
                linea3 += "  VERIFICA";
            }
            linea3 += "  - c.sic minimo = " + System.Math.Round(struttura_platformframe.status_ver_ribalt_glob, 3).ToString();
            linee_result.Add(linea3);

            linea3 = "VERIFICA A SCORRIMENTO (GEN.): ";
            // bOK depends on the raw sliding factor. The printed factor is sliding times shear
            // when the shear factor exceeds 1, so 0.8 and 1.5 print 1.2. The raw value is then
            // added as the shear overstrength coefficient.
            double wcsic = wresult_ver_scorrim;

            struttura_platformframe.status_ver_scorrim = wcsic;
            if (wresult_ver_scorrim < 1)
            {
                bOK = false;

                linea3 += "  NON VERIFICA";
            }

            if (wresult_ver_taglio > 1)
            {
                wcsic = wresult_ver_scorrim * wresult_ver_taglio;
            }
            if (wcsic >= 1)
            {
                linea3 += "  VERIFICA";

            }

            linee_result.Add(linea3 + "  - c.sic minimo = " + System.Math.Round(wcsic, 3).ToString());
            if (wcsic > wresult_ver_scorrim)
            {
                linee_result[linee_result.Count - 1] = linee_result[linee_result.Count - 1] + " \n(coeff. sovrares. taglio = " + System.Math.Round(wresult_ver_scorrim, 3).ToString() + ")";
            }

            linea3 = "VERIFICA A SCORRIMENTO (SOLO. FOND.) : ";
            struttura_platformframe.status_ver_scorrim_fond = wresult_ver_scorrim_fond;
            if (wresult_ver_scorrim_fond < 1)
            {
                bOK = false;

                linea3 += "  NON VERIFICA";
            }

            if (wresult_ver_scorrim_fond >= 1)
            {
                linea3 += "  VERIFICA";
            }
            linee_result.Add(linea3 + "  - c.sic minimo = " + System.Math.Round(wresult_ver_scorrim_fond, 3).ToString());
            struttura_platformframe.status_ver_scorrim_dormfond = wresult_ver_scorrim_dormfond;
            // The foundation-beam connection line is printed only when some wall had that
            // connection, which is when the result left -1.
            if (wresult_ver_scorrim_dormfond > -1)
            {

                linea3 = "VERIFICA CONNESSIONE TRAVE FONDAZ.*: ";
                if (wresult_ver_scorrim_dormfond < 1)
                {
                    bOK = false;

                    linea3 += "  NON VERIFICA";
                }

                if (wresult_ver_scorrim_dormfond >= 1)
                {
                    linea3 += "  VERIFICA";
                }
                linee_result.Add(linea3 + "  - c.sic minimo = " + System.Math.Round(wresult_ver_scorrim_dormfond, 3).ToString());
            }


            linea3 = "VERIFICA A FLESSIONE (fuori piano) : ";
            struttura_platformframe.status_ver_fless = wresult_ver_flessione;
            if (wresult_ver_flessione < 1)
            {
                linea3 += "  NON VERIFICA";
                bOK = false;
            }
            if (wresult_ver_flessione >= 1)
            {
                linea3 += "  VERIFICA";
            }
            linee_result.Add(linea3 + "  - c.sic minimo = " + System.Math.Round(wresult_ver_flessione, 3).ToString());
            // The SLO line appears only when the first limit state is active. It takes the minimum
            // over walls with a non-negative SLO status, and stays at 999 (a pass) when no wall
            // has one.
            if (Progetto.ParametriCalcolo.Stati_limite_attiva[0] == 1)
            {
                linea3 = "VERIFICA SLO : ";

                wresult_ver_sismiche = 999;
                foreach (clParete_PlatformFrame pw in struttura_platformframe.Pareti)  //& (PF): verifiche
                {
                    if (pw.status_verifica_SLO >= 0)
                    {

                        wresult_ver_sismiche = Math.Min(wresult_ver_sismiche, pw.status_verifica_SLO);

                    }
                }
                struttura_platformframe.status_ver_SLO = wresult_ver_sismiche;
                if (wresult_ver_sismiche < 1)
                {
                    linea3 += "  NON VERIFICA";
                    bOK = false;
                }
                if (wresult_ver_sismiche >= 1)
                {
                    linea3 += "  VERIFICA";
                }

                linee_result.Add(linea3 + "  - c.sic minimo " + System.Math.Round(wresult_ver_sismiche, 3).ToString());
            }

            linea3 = "VERIFICA SLD : ";
            struttura_platformframe.status_ver_SLD = wresult_ver_SLD;
            if (wresult_ver_SLD < 1)
            {
                linea3 += "  NON VERIFICA";
                bOK = false;
            }
            if (wresult_ver_SLD >= 1)
            {
                linea3 += "  VERIFICA";
            }
            linee_result.Add(linea3 + "  - c.sic minimo " + System.Math.Round(wresult_ver_SLD, 3).ToString());

            linea3 = "VERIFICA A SISMA ORTOGONALE : ";
            struttura_platformframe.status_ver_sis_ort = wresult_ver_sismiche_cp;
            if (wresult_ver_sismiche_cp < 1)
            {
                linea3 += "  NON VERIFICA";
                bOK = false;
            }
            if (wresult_ver_sismiche_cp >= 1)
            {
                linea3 += "  VERIFICA";
            }
            linee_result.Add(linea3 + "  - c.sic minimo = " + System.Math.Round(wresult_ver_sismiche_cp, 3).ToString());


            linea3 = "VERIFICA DISTANZE CONNETTORI : " + istrMsg2;
            struttura_platformframe.status_ver_dist_conn_gen = 1;
            // The distance check fails when the combined text starts with "non" after lower-casing
            // and trimming. The two separate results are then listed under it.
            if (istrMsg2.ToLower().Trim().StartsWith("non"))
            {
                struttura_platformframe.status_ver_dist_conn_gen = 0;
                linea3 += "   \n     - dist. chiodatura : " + linea_txt;
                linea3 += "   \n     - dist. conn. holdown/tie-down : " + istrMsg;
                bOK = false;
            }

            linee_result.Add(linea3);

            struttura_platformframe.status_verifica_connessioni_cordolosolaio_travetelaio = wgenresult_ver_connessioni_cordolosolaio_travetelaio;

            linea3 = "VERIFICA CONNESS. CORDOLO SOLAIO/TRAVE TELAIO: ";
            // Connection results have three states: negative prints "non effettuata", 0 up to 1
            // fails and clears bOK, and 1 or more passes. The factor is printed only when it is 0
            // or more.
            if ((wgenresult_ver_connessioni_cordolosolaio_travetelaio < 1) && (wgenresult_ver_connessioni_cordolosolaio_travetelaio >= 0))
            {
                bOK = false;

                linea3 += "  NON VERIFICA";
            }
            if (wgenresult_ver_connessioni_cordolosolaio_travetelaio < 0)
            {
                linea3 += "  non effettuata";
            }
            if (wgenresult_ver_connessioni_cordolosolaio_travetelaio >= 1)
            {
                linea3 += "  VERIFICA";
            }
            if (wgenresult_ver_connessioni_cordolosolaio_travetelaio >= 0)
            {
                linea3 += "  - c.sic minimo = " + System.Math.Round(wgenresult_ver_connessioni_cordolosolaio_travetelaio, 3).ToString();
            }
            linee_result.Add(linea3);

            struttura_platformframe.status_verifica_connessioni_solai = wgenresult_ver_connessioni_pareti_solai;
            linea3 = "VERIFICA CONNESS. SOLAI/PARETI: ";
            if ((wgenresult_ver_connessioni_pareti_solai < 1) && (wgenresult_ver_connessioni_pareti_solai >= 0))
            {
                bOK = false;

                linea3 += "  NON VERIFICA";
            }
            if (wgenresult_ver_connessioni_pareti_solai < 0)
            {
                linea3 += "  non effettuata";
            }
            if (wgenresult_ver_connessioni_pareti_solai >= 1)
            {
                linea3 += "  VERIFICA";
            }
            if (wgenresult_ver_connessioni_pareti_solai >= 0)
            {
                linea3 += "  - c.sic minimo = " + System.Math.Round(wgenresult_ver_connessioni_pareti_solai, 3).ToString();
            }
            linee_result.Add(linea3);


            // The structure's overall factor is taken here from status_verif_csic_min. It is taken
            // again after the text is built, and then forced to 0 when bOK is false.
            struttura_platformframe.status_ver_generale = struttura_platformframe.status_verif_csic_min();


            linea3 = "COEFF. SICUREZZA SISMICO : ";
            // The seismic safety factors for parallel and orthogonal action are printed only when
            // the foundation-beam result was set by some wall.
            if (wresult_ver_scorrim_dormfond != -1)
            {
                linea3 += "  - sisma parall = " + System.Math.Round(struttura_platformframe.csic_sisma_paral, 3).ToString();
                linea3 += "\n - sisma ortog. = " + System.Math.Round(struttura_platformframe.csic_sisma_orto, 3).ToString();
                linee_result.Add(linea3);
            }


            // For the seismic class calculation, the class is computed and VD1 is cleared. Any old
            // PAM.jpg is deleted first, so a new image is saved only when disegna_PAM returns true
            // and no stale one is left.
            if (Progetto.ParametriCalcolo.Calcola_classe_sisma_bonus == 1)
            {
                Progetto.ParametriCalcolo.classificazione_sismica.verifiche_calcola_classe_sismica(Progetto, struttura_platformframe, null);
                this.clear_VD1();
                string sIMG = System.IO.Path.Combine(DirImg, "PAM.jpg");
                if (System.IO.File.Exists(sIMG))
                {
                    System.IO.File.Delete(sIMG);
                }
                if (clFunctionDisegna.disegna_PAM(ref this.VD1, Progetto))
                {
                    salva_IMG("img", ref this.VD1, "PAM.jpg", false, false, DirImg);
                }
            }

            if (wresult_ver_scorrim_dormfond > -1)
            {
                linee_result.Add("(*) connessione trave di appoggio in fondazione - prima trave log");
                struttura_platformframe.xml_add_msg_marked("(*) connessione trave di appoggio in fondazione - prima trave log", "controlli", "", "verifica", false);
            }
            // Lines that contain " : " are padded by the length of their title before the first
            // colon: 28 or more gets no tab, 22 to 27 one, 13 to 21 two and below 13 three.
            // "VERIFICA SLD" has 12 characters and gets three tabs.
            for (i = 0; i < linee_result.Count; i++)
            {
                linea1 = linee_result[i];
                if (linea1.Contains(" : "))
                {
                    string[] wstr1 = linea1.Split(new[] { ":" }, StringSplitOptions.None);

                    string wtitolo = wstr1[0].Trim();
                    int nlen = wtitolo.Length;
                    if (nlen >= 28) linee_result[i] = linea1.Replace(" : ", " : ");
                    if ((nlen >= 22) && (nlen < 28)) linee_result[i] = linea1.Replace(" : ", " : \t");
                    if ((nlen >= 13) && (nlen < 22)) linee_result[i] = linea1.Replace(" : ", " : \t\t");
                    if ((nlen < 13)) linee_result[i] = linea1.Replace(" : ", " : \t\t\t");
                }
            }
            RTB_verifica.Text = "";
            // The box is rebuilt from the collected lines. The general result line gets VERIFICA
            // or NON VERIFICA from bOK.
            for (i = 0; i < linee_result.Count; i++)
            {
                linea1 = linee_result[i];
                if (linea1 == "RISULTATO GENERALE VERIFICHE")
                {
                    if (bOK)
                    {
                        linea1 += "\t:\tVERIFICA \n";
                    }
                }
                if (linea1 == "RISULTATO GENERALE VERIFICHE")
                {
                    if (!bOK)
                    {
                        linea1 += "\t:\tNON VERIFICA\n";
                    }
                }
                RTB_verifica.Text += linea1 + " \n";
            }

            struttura_platformframe.status_ver_generale = struttura_platformframe.status_verif_csic_min();

            if (bOK == false)
            {
                struttura_platformframe.status_ver_generale = 0;
            }

            // The check report is set up and the structure's xVerifiche document is shown in
            // RTB_verifica.
            verifica_struttura_imposta_report_verifiche(null);
            show_report_WB(ref struttura_platformframe.xVerifiche, true, ref RTB_verifica, "");

            List<string> warnings = new List<string>();

            bool bWarnings = false, bTravi_trovati = false;

            // The scan over walls stops early only once both a wall tagged "trave" and an opening
            // with cerchiatura 1 have been seen. Timber beams and posts then add warnings to the
            // box and to the report messages.
            foreach (clParete_PlatformFrame pw in struttura_platformframe.Pareti)
            {

                if (pw.tag == "trave") bTravi_trovati = true;
                foreach (clApertura wap in pw.Aperture)
                {
                    if (wap.cerchiatura == 1)
                    {
                        bWarnings = true;
                        break;
                    }

                }

                if (bWarnings)
                {
                    if (bTravi_trovati) break;
                }
            }

            if (bTravi_trovati)
            {
                istrMsg = "Presenza di travi in legno:\n modulo di verifica aste non attivo, la verifica andrà condotta separatamente.";
                warnings.Add(istrMsg);
            }

            if (struttura_platformframe.Pilastri.Count > 0)
            {
                istrMsg = "Presenza di pilastri in legno:\n modulo di verifica aste non attivo, la verifica andrà condotta separatamente.";
                warnings.Add(istrMsg);
            }

            if (warnings.Count > 0)
            {
                RTB_verifica.Text += "\n\nATTENZIONE!:\n";
                for (i = 0; i < warnings.Count; i++)
                {
                    linea3 = "\n  - " + warnings[i];
                    RTB_verifica.Text += linea3 + " \n";
                    struttura_platformframe.xml_add_msg_marked(linea3, "warnings", "warnings", "verifica", false);
                }
            }
            RTB_verifica.Visible = true;

            #endregion


            List<string> messaggi = new List<string>();
            istrMsg = "SUGGERIMENTI E INDICAZIONI UTILI \n";
            messaggi.Add(istrMsg);

            istrMsg = "Sono riportati di seguito alcuni suggerimenti sui parametri che influenzano le verifiche.\n";

            istrMsg += "Per le pareti è preferibile in generale operare sulle pareti standard in modo da ridurre le differenze in fase esecutiva.\n\n";

            istrMsg = "TAGLIO  :  per aumentare la resistenza a TAGLIO delle pareti:\n";
            istrMsg += "             - diminuire il passo della chiodatura (consigliato)\n";
            istrMsg += "             - aumentare lo spessore del pannello \n";
            istrMsg += "             - modificare le caratteristiche dei chiodi \n";

            istrMsg = "PRESSO-FLESSIONE  :  per aumentare la resistenza a PRESSO-FLESSIONE delle pareti:\n";
            istrMsg += "             - aumentare le dimensioni dei montanti\n";
            istrMsg += "             - aumentare il numero di montanti\n";

            if (Progetto.ParametriCalcolo.verifica_compr_telaio_opt == 1)
            {
                istrMsg += "             NOTA: verifica condotta anche sulla resistenza a compressione ortongonale della trave del telaio (più critica rispetto alla compressione parallela del montante)\n";
            }
            if (Progetto.ParametriCalcolo.verifica_compr_telaio_opt == 0)
            {
                istrMsg += "             NOTA: non è stata considerata la resistenza a compressione ortongonale della trave del telaio (vedi Param. Calcolo)\n";
            }

            istrMsg = "RIBALTAMENTO  :  per aumentare la resistenza a RIBALTAMENTO delle pareti:\n";
            istrMsg += "   agendo sulle 'connessioni' è possibile : \n";
            istrMsg += "     -aumentare la resistenza del Holdown (pareti piano fondazione)\n";
            istrMsg += "     - aumentare la resistenza del tie-town (pareti elevazione)\n";
            istrMsg += "     NOTE:\n";
            istrMsg += "     1) nel caso sia attivata la verifica di gerarchia delle resistenze (dati calcolo -> parametri sismici ->Verif. duttilità e Grar. Resist.) è possibile considerare, ai soli fini della sovraresistenza, anche il contributo della connessione a scorrimento (opt GR ribalt. = HD/TD + scorrim)\n";
            istrMsg += "        Se la voce è attiva verificare che il connettore a scorrimento abbia diam.rondella non nullo\n";
            istrMsg += "     2) per le pareti prive di carichi direttamente applicati (solai) è possibile considerare ai fini del ribaltamento il contributo stabilizzante del solaio attraverso il parametro 'Nsd ribalt.' (gestione carichi parete)\n";


            istrMsg = "SISMA ORTOGONALE - VER. FLESSIONE (fuori piano):\n";
            istrMsg += " è possibile migliorare la verifica a flessione fuori piano del montante :\n";
            istrMsg += "   - modificando la sezione, la classe del legno o il numero di montanti\n";
            istrMsg += "   - considerando collaborante una porzione di pannello ->selez.  parete o parete tipo -> geometria -> parete -> parametri di calcolo ->b.pann.coll\n";

            istrMsg = "SPOSTAMENTI SLD:\n";
            istrMsg += "   - aumentare la rigidezza delle pareti agendo sulle caratteristiche del pannello (es. pannello doppio)\n";

            istrMsg = "INGOBBAMENTO DEL PANNELLO:\n";
            istrMsg += " è possibile migliorare la verifica :\n";
            istrMsg += "   - aumentando lo spessore del pannello\n";
            istrMsg += "   - aumentando il numero di montanti\n";

            istrMsg = "DISTANZE MINIME:\n";
            istrMsg += " è possibile migliorare la verifica :\n";
            istrMsg += "   - scegliendo l'opzione di 'bordo scarico' nei parametri di calcolo ('opt. ver.dist.bordo') \n";

            // The message report is shown in RTB_report, and the text is then prefixed with a
            // separator line.
            show_report_WB(ref struttura_platformframe.xMessaggi, true, ref RTB_report, "");

            linea3 = "";
            RTB_report.Text = linea3 + "\n\n -----------------------------------------------------------------\n\n" + RTB_report.Text;


            // The results view is refreshed with the current level, combination and check type
            // selections before the method returns 1.
            visualizza_risultati_struttura_LH(VisRis_liv, VisRis_combn_num, VisRis_Verifiche_tipi[VisRis_verifica]);

            compila_PG1("VisRis_1", 0, 0); //& (ZM)

            return 1;

        }

        #endregion

    }



}
