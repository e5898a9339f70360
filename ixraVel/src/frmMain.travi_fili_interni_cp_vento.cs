/*
 * Checks and prepares a platform-frame model before analysis. It works over three passes on the
 * same walls and beams. The first pass rebuilds every element's internal nodes and reports
 * overlaps. The second pass lists, for each beam, where it rests on columns and walls and how much
 * of its length each support carries, and mirrors each wall support onto that wall. A later call,
 * parete_carichi_add_scarichi_travi, uses those mirrored rows to add the beam axial loads to the
 * wall segments. A separate wind check makes sure each element has pressure coefficients and can
 * run the automatic assignment after asking the user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


namespace ixraVel
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Builds the support list on every beam and copies each beam's tributary lengths onto the
        /// walls that carry it. The whole model is rebuilt on each call, because every list is
        /// emptied first.
        /// </summary>
        private void verifica_struttura_calcolo_travi_fili_interni()
        {
            // Each support row is a double[4]: [0] is the supporting element's number, [1] the
            // distance from the beam start, and [2] the tributary length filled in at the end. [3]
            // stays zero.
            double[] intersez;
            double[] A;
            double[] B;
            double[] C;
            double[] D;
            double[] PuntoInters, P1, P2, P0, P12;
            double np = 0;
            double d, dm, axis1, axis2;
            int c;
            bool flag_in_trovato = false;
            bool flag_fin_trovato = false;
            bool flag_vicino_trovato;
            double dist_fis_in;
            double dist_fis_fin, a_tavola, quota_fin, quota_in;
            string msg = "";

            // reset 
            foreach (clParete_PlatformFrame P in struttura_platformframe.Pareti)
            {
                // Walls are emptied here as well as beams, because the beam loop below appends
                // mirrored rows to walls and must not add to rows left from an earlier run.
                P.intersezioni_travi_data = new List<double[]>();
                P.fili_interni = new List<int>();
            }


            {
                // calcola fili interni delle pareti/travi
                List<string> eleme_sovrapposti = new List<string>();

                for (c = 0; c < struttura_platformframe.Pareti.Count; c++)
                {
                    clParete_PlatformFrame Pt = struttura_platformframe.Pareti[c];
                    if (Pt.numero == 17)
                    {
                        Pt.numero = 17;
                    }

                    //
                    // ricalcola fili interni
                    //
                    clFunctionsGen.parete_calcola_fili_interni(ref Pt, ref struttura_platformframe, 0);
                    
                    //
                    // verifica sovrappozioni
                    //
                    List<int> elem_sovrapp = new List<int>();
                    // The overlap check runs for each element right after its internal nodes are
                    // recomputed, so it sees the nodes just built.
                    elem_sovrapp = clFunctionsGen.parete_verifica_sovrapposizioni(ref Pt, ref struttura_platformframe, 0);
                    
                    int q = elem_sovrapp.Count;
                    if (q > 0)
                    {
                        // For wall 5 overlapping 3 and 8, the loop builds "- parete n. 5
                        // sovrapposta a 2 pareti (3-8-)", and the Replace turns the trailing "-)"
                        // into ")".
                        msg = "parete";
                        if (q > 1) msg = "pareti";
                        string tipo = "parete";
                        // An archive index of -1 marks the element as a beam in the message text.
                        if (Pt.num_archivio_std == -1) tipo = "trave";
                        msg = "- " + tipo + " n. " + Pt.numero.ToString() +
                              " sovrapposta a " + q.ToString() + " " + msg + " (";
                        foreach (int j in elem_sovrapp)
                        {
                            msg += j.ToString() + "-";
                        }
                        msg += ")";
                        msg = msg.Replace("-)", ")");

                        eleme_sovrapposti.Add(msg);
                    }

                }// fine for

                // All overlaps are gathered first, so the user sees one warning and the model log
                // gets the same text as a single entry.
                if (eleme_sovrapposti.Count > 0)
                {
                    // mostra msgbox con l'elenco degli errori verifica sovrapposizioni
                    msg = "ATTENZIONE!\n Alcune pareti risultano sovrapposte tra loro, si consiglia di rivedere e correggere il modello:\n";
                    foreach (string m in eleme_sovrapposti)
                    {
                        msg += "\n" + m;
                    }
                    MessageBox.Show(msg, "controllo modello", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    
                    struttura_platformframe.xml_add_msg_marked(msg, "controllo_modellO", "controllo sovrapposizioni pareti", "verifica", true);
                }
            }


            foreach (clParete_PlatformFrame P in struttura_platformframe.Pareti)
            {
                if (P.tag == "trave") P.intersezioni_travi_data = new List<double[]>();

                // Only elements tagged "trave" go past these two tests, so everything below
                // handles beams only.
                if (P.tag == "std" || P.tag == "new") continue;      // pannello telaio standard (parete)
                if (P.tag != "trave") continue;      // parete normale (no pannello di rovesciamento)
                
                //
                // verifica intersezione con travi
                // 
                A = new double[] { P.Pin[0], P.Pin[1] };      // parete P
                B = new double[] { P.Pfin[0], P.Pfin[1] };

                // These flags record whether a column already sits at the beam's start or end
                // node. The wall cases below then skip that end, so a column takes precedence over
                // a wall sharing the node.
                flag_in_trovato = false;
                flag_fin_trovato = false;

                calcola_sollecitazioni_paretePF(P);

                if (P.tag == "trave")
                {
                    foreach (clTrave T in struttura_platformframe.Pilastri)
                    {
                        // Columns on other floors cannot support this beam.
                        if (T.piano != P.piano) continue;

                        intersez = new double[4];

                        if (T.filo_in.numero == P.filo_in.numero)
                        {
                            // Column rows store the negated node number while wall rows store the
                            // wall number as it is, so the sign tells the two apart.
                            intersez[0] = -T.filo_in.numero;
                            intersez[1] = 0;
                            
                            P.intersezioni_travi_data.Add(intersez);
                            flag_in_trovato = true;
                        }
                        else if (T.filo_in.numero == P.filo_fin.numero)
                        {
                            intersez[0] = -T.filo_in.numero;
                            // P.b is used throughout as the beam's full length, so a column on the
                            // end node sits at distance P.b.
                            intersez[1] = P.b;
                            
                            P.intersezioni_travi_data.Add(intersez);
                            flag_fin_trovato = true;
                        }
                        else
                        {
                            // This is the capture radius around the column. For a 200 x 150
                            // section the diagonal is 250, so a quarter is 62.5. Adding half of a
                            // 100-wide beam gives 112.5.
                            dm = Math.Sqrt(T.b * T.b + T.h * T.h) / 4 + P.trave.b / 2;

                            C = new double[] { T.Pin[0], T.Pin[1] };     // puntoin trave T
                            // D is 100 units from the column point, at right angles to the beam.
                            // Intersecting line CD with the beam line gives the foot of the
                            // perpendicular from the column onto the beam axis.
                            D = clFunctionsGen.geomPolar(C, P.alfa + PI / 2, 100);   // applica offset trave
                            PuntoInters = clFunctionsGen.geomInters(0, A, B, C, D);
                            if (PuntoInters != null)
                            {
                                axis1 = clFunctionsGen.geomDistance(C, PuntoInters);
                                // The column counts only if its point lies within the capture
                                // radius of the beam axis.
                                if (axis1 <= dm)
                                {
                                    // axis1 is reused here: it now holds the distance along the
                                    // beam from its start, which is the value stored in the row.
                                    axis1 = clFunctionsGen.geomDistance(A, PuntoInters);  // distanza asse1 trave da parete P
                                    axis2 = clFunctionsGen.geomDistance(B, PuntoInters);  // distanza asse2 trave da parete P
                                    
                                    // Both distances are at most P.b only when the foot lies
                                    // between the beam ends, so columns beyond either end are
                                    // dropped.
                                    if (axis1 <= P.b && axis2 <= P.b)
                                    {
                                        intersez[0] = -T.filo_in.numero;
                                        intersez[1] = axis1; // distanza asse1 trave da parete P

                                        P.intersezioni_travi_data.Add(intersez);
                                    }
                                }
                            }
                        }// filo parete in P
                    }
                }

                //
                // ricerca intersezioni con PARETI
                //
                P0 = clFunctionsGen.geomPolar(P.Pin, P.alfa + PI / 2, P.s / 2);
                // These four points are the beam's two long faces, offset half the thickness s on
                // each side of the axis. P0–P12 is one face and P1–P2 the other. They serve as
                // fallback lines when the axis itself does not cross a wall.
                P1 = clFunctionsGen.geomPolar(P.Pin, P.alfa - PI / 2, P.s / 2);
                P12 = clFunctionsGen.geomPolar(P.Pfin, P.alfa + PI / 2, P.s / 2);
                P2 = clFunctionsGen.geomPolar(P.Pfin, P.alfa - PI / 2, P.s / 2);

                foreach (clParete_PlatformFrame pare in struttura_platformframe.Pareti)
                {
                    // Only walls on the same floor are candidates, and other beams are never
                    // treated as supports.
                    if (pare.numero == P.numero && pare.piano == P.piano) continue;
                    if (pare.piano != P.piano) continue;
                    if (pare.tag == "trave") continue;

                    intersez = new double[4];

                    np = pare.numero;

                    // Walls whose angle difference has a sine magnitude below 0.05 are taken as parallel
                    // and get no crossing. The value is then reset, because the variable is reused
                    // for a height below.
                    dist_fis_in = Math.Sin(pare.alfa - P.alfa);
                    if (Math.Abs(dist_fis_in) >= 0.05)
                    {
                        dist_fis_in = 0;

                        //
                        // pareti non parallele
                        //

                        if (pare.filo_in.numero == P.filo_in.numero)
                        {
                            // A wall sharing the beam's start node is recorded at distance 0,
                            // unless a column was already found there.
                            if (flag_in_trovato == false)
                            {
                                // ESTREMO PARETE
                                intersez[0] = np; intersez[1] = 0;    // distanza in

                                // Both sides are written. The beam gets the wall number at its
                                // position, and the wall gets the beam number with the position
                                // along the wall: 0 at the wall's start node, pare.b at its end
                                // node.
                                P.intersezioni_travi_data.Add(intersez);

                                // PARETE
                                pare.intersezioni_travi_data.Add(new double[] { P.numero, 0, 0, 0 });
                            }
                        }
                        else if (pare.filo_fin.numero == P.filo_in.numero)
                        {
                            if (flag_in_trovato == false)
                            {
                                // ESTREMO PARETE
                                intersez[0] = np; intersez[1] = 0;    // distanza in

                                P.intersezioni_travi_data.Add(intersez);

                                // PARETE
                                pare.intersezioni_travi_data.Add(new double[] { P.numero, pare.b, 0, 0 });
                            }
                        }
                        else if (pare.filo_fin.numero == P.filo_fin.numero)
                        {
                            // When the end nodes coincide, the beam row is at P.b and the wall row
                            // at pare.b, the far end of each.
                            if (flag_fin_trovato == false)
                            {
                                // ESTREMO PARETE
                                intersez[0] = np;
                                intersez[1] = P.b;    // distanza in

                                P.intersezioni_travi_data.Add(intersez);

                                // PARETE
                                pare.intersezioni_travi_data.Add(new double[] { P.numero, pare.b, 0, 0 });
                            }
                        }
                        else if (pare.filo_in.numero == P.filo_fin.numero)
                        {
                            if (flag_fin_trovato == false)
                            {
                                // ESTREMO PARETE
                                intersez[0] = np; intersez[1] = P.b;    // distanza in

                                P.intersezioni_travi_data.Add(intersez);

                                // PARETE
                                pare.intersezioni_travi_data.Add(new double[] { P.numero, 0, 0, 0 });
                            }

                        }
                        else
                        {
                            // The axis is tried first, then each face. A wall that only meets the
                            // beam's thickness is still found.
                            PuntoInters = clFunctionsGen.geomInters(3, pare.Pin, pare.Pfin, P.Pin, P.Pfin);
                            if (PuntoInters == null) PuntoInters = clFunctionsGen.geomInters(3, pare.Pin, pare.Pfin, P0, P12);
                            if (PuntoInters == null) PuntoInters = clFunctionsGen.geomInters(3, pare.Pin, pare.Pfin, P1, P2);

                            if (PuntoInters != null)
                            {
                                if (PuntoInters != null)
                                {
                                    axis1 = clFunctionsGen.geomDistance(P.Pin, PuntoInters);  // distanza asse 1 pannello da parete in estremo
                                    // h_x gives the element's height at a distance along it. The
                                    // height of the beam and of the wall at the crossing are both
                                    // compared below.
                                    dist_fis_in = P.h_x(axis1);    // altezza pannello nel punto d'intersezione
                                    //
                                    axis2 = clFunctionsGen.geomDistance(pare.Pin, PuntoInters); // distanza asse 2 pareteda parete in estremo

                                    dist_fis_fin = pare.h_x(axis2);    // altezza trave nel punto d'intersezione
                                    //
                                    flag_vicino_trovato = false;
                                    for (c = 0; c < P.intersezioni_travi_data.Count; c++)
                                    {
                                        // A crossing within 200 units of any support already
                                        // listed is dropped. For example, with a support at 1500,
                                        // a crossing at 1650 is ignored. The order of walls in the
                                        // list therefore decides which of two close crossings is
                                        // kept.
                                        if (Math.Abs(P.intersezioni_travi_data[c][1] - axis1) < 200)
                                        {
                                            // pannelli adiacenti troppo vicini
                                            flag_vicino_trovato = true;
                                            break;
                                        }
                                    }
                                    // A crossing is accepted only if the beam's height there, less
                                    // its section height, does not exceed the wall's height. For
                                    // example, 2800 − 240 = 2560 ≤ 2600 is accepted.
                                    if (flag_vicino_trovato == false)
                                    {
                                        // verifica alteza maggiore
                                        if (P.tag != "trave" || dist_fis_in - P.trave.h <= dist_fis_fin)
                                        {
                                            intersez[0] = np;
                                            intersez[1] = axis1; // distanza in
                                            P.intersezioni_travi_data.Add(intersez);

                                            pare.intersezioni_travi_data.Add(new double[] { P.numero, axis2, 0, 0 });
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // The rows are sorted on the distance column, so neighbours in the list are
                // neighbours along the beam. The half-span split below depends on that order.
                clFunctionsGen.func_ordina_List_array_double(P.intersezioni_travi_data, 1, true);

                if (P.intersezioni_travi_data.Count >= 1)
                {
                    if (P.intersezioni_travi_data.Count == 1) P.intersezioni_travi_data[0][2] = P.b;

                    a_tavola = 0;
                    // Each support takes half the gap to each neighbour, the first takes the whole
                    // gap back to the start, and the last the whole gap to the end. For P.b = 6000
                    // with supports at 0, 2000 and 6000, the lengths are 0+1000, 1000+2000 and
                    // 2000+0, which sum to 6000.
                    for (c = 0; c < P.intersezioni_travi_data.Count; c++)
                    {
                        axis1 = P.intersezioni_travi_data[c][1];

                        // parte verso l'intersezione successiva
                        d = P.b;
                        // Past the last support, d is the beam length, so the last support takes
                        // everything up to the end.
                        if (c < P.intersezioni_travi_data.Count - 1)
                            d = P.intersezioni_travi_data[c + 1][1];

                        quota_fin = d - axis1;
                        if (c < P.intersezioni_travi_data.Count - 1)
                            quota_fin = (d - axis1) / 2;

                        // parte verso l'intersezione precedente
                        a_tavola = 0;
                        // Before the first support, the previous position is 0, so the first
                        // support takes everything from the start.
                        if (c > 0) a_tavola = P.intersezioni_travi_data[c - 1][1];

                        quota_in = axis1 - a_tavola;
                        if (c > 0) quota_in = (axis1 - a_tavola) / 2;

                        // The tributary length is rounded to a whole number of units.
                        P.intersezioni_travi_data[c][2] = Math.Round(quota_fin + quota_in, 0);
                    }
                }
            }// fine foreach pareti


            // assegna fili interni per sottostrutture
            foreach (clParete_PlatformFrame T in struttura_platformframe.Pareti)
            {
                if (T.tag == "trave") continue;
                // Only archive walls receive the beam lengths. These are the same walls that
                // parete_carichi_add_scarichi_travi accepts.
                if (T.num_archivio_std < 0) continue;

                if (T.intersezioni_travi_data.Count >= 1)
                {
                    clFunctionsGen.func_ordina_List_array_double(T.intersezioni_travi_data, 1, true);
                    foreach (double[] intr in T.intersezioni_travi_data)
                    {
                        // aggiungi i fili interni alla sottostruttura
                        foreach (clParete_PlatformFrame P in struttura_platformframe.Pareti)
                        {
                            if (P.tag != "trave") continue;
                            if (P.intersezioni_travi_data.Count < 1) continue;

                            for (c = 0; c < P.intersezioni_travi_data.Count; c++)
                            {
                                // A wall row names the beam in [0], and the matching beam row
                                // names the wall in [0]. The beam's tributary length is copied
                                // across. If one beam has several rows for the same wall, the last
                                // match is the one kept.
                                if (intr[0] == P.numero && P.intersezioni_travi_data[c][0] == T.numero)
                                {
                                    intr[2] = P.intersezioni_travi_data[c][2];
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Makes sure every element has one wind coefficient per wind condition. It then offers the
        /// automatic coefficient calculation either for slab-loaded elements without roof
        /// coefficients or, when no element has any coefficient, for all elements.
        /// </summary>
        private void verifica_struttura_coeff_cp_vento()
        {
            // With no wind conditions, nothing is sized or checked.
            if (Progetto.ParametriCalcolo.vento_condizioni.Count == 0)
                return;     // non sono previste condizioni vento

            int q = Progetto.ParametriCalcolo.vento_condizioni.Count;
            string msg = "";
            List<string[]> pareti_incomplete = new List<string[]>();
            List<clParete_PlatformFrame> pareti_complete = new List<clParete_PlatformFrame>();

            //  reset lista values
            foreach (clParete_PlatformFrame P in struttura_platformframe.Pareti)
            {
                // Only the length of the direct list is tested. When it differs from the number of
                // conditions, all three lists are rebuilt as zeros and any values held are lost.
                if (P.vento_cp_diretto.Count != q)
                {
                    P.vento_cp_diretto = new List<double>();
                    P.vento_cp_copertura_falda_in = new List<double>();
                    P.vento_cp_copertura_falda_fin = new List<double>();
                    for (int t = 0; t < q; t++)
                    {
                        P.vento_cp_diretto.Add(0);
                        P.vento_cp_copertura_falda_in.Add(0);
                        P.vento_cp_copertura_falda_fin.Add(0);
                    }
                }
            }

            int conto_pareti_cp = 0;

            // conta le pareti che hanno già un coefficiente cp assegnato
            foreach (clParete_PlatformFrame P in struttura_platformframe.Pareti)
            {
                // r stops the search once one non-zero value is found, so each element adds at
                // most one to the count, whichever list holds the value.
                int r = 0;
                foreach (double v in P.vento_cp_copertura_falda_in)
                {
                    if (v != 0)
                    {
                        r++;
                        conto_pareti_cp++;
                        break;
                    }
                }
                if (r <= 0)
                {
                    foreach (double v in P.vento_cp_copertura_falda_fin)
                    {
                        if (v != 0)
                        {
                            r++;
                            conto_pareti_cp++;
                            break;
                        }
                    }
                    if (r <= 0)
                    {
                        foreach (double d in P.vento_cp_diretto)
                        {
                            if (d != 0)
                            {
                                r++;
                                conto_pareti_cp++;
                                break;
                            }
                        }
                    }
                }
            }

            foreach (clParete_PlatformFrame P in struttura_platformframe.Pareti)
            {
                if (P != null)
                {
                    double C3 = 0;
                    foreach (double d in P.vento_cp_copertura_falda_in)
                    {
                        C3 += Math.Abs(d);
                    }

                    double C4 = 0;
                    foreach (double d in P.vento_cp_copertura_falda_fin)
                    {
                        C4 += Math.Abs(d);
                    }

                    // An element counts as missing roof coefficients only when both roof lists are
                    // all zero.
                    if (C3 + C4 <= 0)
                    {
                        bool sovraccarico_copertura = false;
                        bool sovraccarico_solaio = false;
                        foreach (clSovraccarico sov in P.carichi)
                        {
                            // A load tied to a slab marks a slab load. If it also carries snow, it
                            // marks a roof slab.
                            if (sov.solaio_numero > 0 && sov.carico.carico_neve > 0)
                            {
                                sovraccarico_copertura = true;
                            }
                            if (sov.solaio_numero > 0)
                            {
                                sovraccarico_solaio = true;
                            }
                        }

                        if (sovraccarico_solaio)
                        {
                            if (sovraccarico_copertura == false)
                            {
                                // se ci sono pareti superiori, cmq serve il vento
                                clParete_PlatformFrame pareteSup = P;
                                // A slab-loaded element without snow is skipped when the lookup
                                // finds an element above it. An element with snow on its slab is
                                // always listed.
                                clParete_PlatformFrame pareteSup1 = clFunctionsGen.find_pareteSup(ref pareteSup, ref struttura_platformframe);

                                if (pareteSup1 != null) continue;
                            }
                            
                            msg = "parete " + P.numero.ToString() + "  piano " + P.piano.ToString();
                            // The label says beam when the archive index is -1 or the tag is
                            // "trave".
                            if (P.num_archivio_std == -1 || P.tag == "trave")
                            {
                                msg = "trave " + P.numero.ToString() + "  piano " + P.piano.ToString();
                            }

                            pareti_incomplete.Add(new string[] { msg, P.numero.ToString() });
                            pareti_complete.Add(P);
                        }
                    }
                }
            }
            // With nothing missing and at least one coefficient already set, there is nothing to
            // ask.
            if (pareti_incomplete.Count == 0 && conto_pareti_cp != 0)
                return;     // non ci sono pareti di copertura con azioni di vento o solai azioni da neve

            if (pareti_incomplete.Count > 0)
            {
                msg = "Attenzione! Ci sono alcune pareti/travi con sovraccarico di solaio di copertura a cui non è stato assegnato il carico del vento:\n\n";
                foreach (string[] v in pareti_incomplete)
                {
                    msg += "   - " + v[0] + "\n";
                }
                msg += "\n\nVuoi eseguire la definizione automatica del carico vento (coeff. cp) per queste pareti/travi (SI)?\n\n";
                msg += "Sarà comunque possibile eseguirlo successivamente in modo manuale";

                DialogResult RispDlg = MessageBox.Show(msg, "carico vento", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                // Answering No also skips the later check for a model with no coefficients.
                if (RispDlg == System.Windows.Forms.DialogResult.No) return;

                msg = "";
                // The text returned by each automatic calculation is gathered in msg. If no
                // coefficients were counted earlier, this text ends up in front of the warning
                // shown in the second dialog.
                foreach (var v in pareti_complete)
                {
                    // calcola automaticamente i valori cp copertura
                    msg += clFunctionsGen.struttura_calcola_carico_vento_automatico(struttura_platformframe, Progetto, 0, v.numero, true);
                    msg += "\n";
                }
            }


            // controlla se è stato assegnato nessun carico vento?
            if (conto_pareti_cp == 0)
            {
                // The count was taken before any automatic calculation, so this dialog can still
                // appear after the first one was accepted.
                msg += "Attenzione! Non è stato assegnato il carico del vento a nessuna parete (cp = 0):\n\n";
                msg += "\n\nVuoi eseguire la definizione automatica del carico vento (coeff. cp)?\n\n";
                msg += "Sarà comunque possibile eseguirlo successivamente in modo manuale";

                DialogResult RispDlg = MessageBox.Show(msg, "carico vento", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (RispDlg == System.Windows.Forms.DialogResult.No) return;

                msg = "";
                // Here every element is passed to the automatic calculation, not only the ones
                // listed above.
                foreach (var v in struttura_platformframe.Pareti)
                {
                    // calcola automaticamente i valori cp copertura
                    msg += clFunctionsGen.struttura_calcola_carico_vento_automatico(struttura_platformframe, Progetto, 0, v.numero, true);
                    msg += "\n";
                }
            }
        }

        /// <summary>
        /// Adds to a wall's combined axial forces the share of each resting beam's axial force
        /// given by that beam's tributary length. It relies on the rows and lengths written by the
        /// support pass. Each call adds again, so the totals grow if it is called twice on the same
        /// wall.
        /// </summary>
        private void parete_carichi_add_scarichi_travi(clParete_PlatformFrame parete)
        {
            // Only archive walls that are neither standard nor beams, and that have at least one
            // support row, take beam loads.
            if (parete.num_archivio_std < 0) return;
            if (parete.tag == "std") return;
            if (parete.tag == "trave") return;

            if (parete.intersezioni_travi_data.Count < 1) return;

            int ko, c;
            double v, d, apert;
            clParete_PlatformFrame P;
            foreach (double[] intr in parete.intersezioni_travi_data)
            {
                c = (int)intr[0];
                // The row's [0] is looked up as an element number. Only elements tagged as beams
                // are used further.
                P = clFunctionsGen.func_find_paretePF("", c, ref struttura_platformframe.Pareti);

                if (P != null)
                {
                    if (P.tag != "trave") continue;
                    // Combinations are matched by index, so the beam and the wall must have the
                    // same number of them.
                    if (P.Sollecitazioni_combinate.Count != parete.Sollecitazioni_combinate.Count) continue;

                    d = intr[1];
                    ko = 0;

                    // cerca segmento avvio
                    for (c = 0; c < parete.Aperture.Count; c++)
                    {
                        // Row c of Arr_Lx is read with [c,1] as a start position and [c,0] as a
                        // width. The beam position d falls in segment c if it lies within that
                        // span or between its end and the next row's start.
                        ko = c;

                        {
                            apert = parete.Arr_Lx[c, 1];
                            v = parete.Arr_Lx[c, 0];
                            // Row c+1 is read, so Arr_Lx needs at least one more row than the wall
                            // has openings.
                            double a = parete.Arr_Lx[c + 1, 1];
                            if ((d >= apert && d <= apert + v) || (d > apert + v && d <= a))
                            {
                                break;
                            }
                        }
                    }
                    apert = parete.Arr_Lx[parete.Aperture.Count, 1];
                    // Past the start of the last row, the load goes to the last segment. For
                    // example, with one opening spanning 1000–1900 and the next row at 3000, d =
                    // 2500 gives segment 0 and d = 3200 gives segment 1. With no openings, ko
                    // stays 0.
                    if (d >= apert) ko = parete.Aperture.Count;

                    v = intr[2] / P.b;
                    // When the beam length is zero, the fraction is forced to 0. The double
                    // division above gives infinity or NaN rather than throwing, so this line
                    // replaces that value.
                    if (P.b == 0) v = 0;

                    // preleva carichi dalle travi
                    for (c = 0; c < parete.Sollecitazioni_combinate.Count; c++)
                    {
                        // Only the beam's first axial value is used. For N[0] = 12 and a tributary
                        // length of 3000 on a 6000 beam, 6 is added to the segment's N, and 3 each
                        // to Ni and Nf.
                        apert = P.Sollecitazioni_combinate[c].N[0];
                        apert = v * apert;
                        parete.Sollecitazioni_combinate[c].N[ko] += apert;
                        parete.Sollecitazioni_combinate[c].Ni[ko] += apert / 2;
                        parete.Sollecitazioni_combinate[c].Nf[ko] += apert / 2;
                    }
                }
            }
        }
    }

}
