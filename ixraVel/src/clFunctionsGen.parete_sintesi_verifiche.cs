/*
 * Builds a summary table of a wall's structural check results and stores it as XML inside the
 * wall's own verification node. The single method works in two passes. First it reads the wall's
 * status fields into a list of rows, each holding a label, a rounded value, a verdict text and a
 * colour. Which checks appear depends on the wall type (tipo 0, 1 or 2), on whether its tag is
 * "std", and for type 0 on posizione_H. It then replaces any earlier "tab_sintesi" table under
 * parete.xVerifiche with a new HTML-like table built from those rows and returns that table.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;


namespace ixraVel
{
    partial class clFunctionsGen
    {

        #region FUNZIONI XML

        /// <summary>
        /// Only parete.xVerifiche is changed: its old summary table is removed and a new one is
        /// inserted as its first child. The caller gets that inserted node back, or null when the
        /// wall has no verification node. bcalcolata only decides whether the out-of-date warning
        /// row is added, and only for types other than 2.
        /// </summary>
        public static XmlNode parete_get_xmlnode_sintesi_verifiche(ref clParete_PlatformFrame parete,bool bcalcolata)
        {
            //restituisce l'xmlnode che riassume le verifiche della parete corrente
            List<string[]> tabdata = new List<string[]>();
            // Column widths for label, value and status cells, used in order by the cell loop near
            // the end; a column with no entry falls back to 150px.
            string[] widths = { "400px", "150px", "150px" };
            // Values are rounded to three decimals. For example, 1.234567 prints as 1.235 and 0.85
            // stays 0.85, with the decimal separator taken from the current culture by ToString.
            int cifre = 3;
            // These four locals are shared by every check block below, so each block resets info
            // and color to the passing state before testing its own status field.
            string info = ""; string val = ""; string status = ""; string color = "";
            // Column-header row. Its fourth element is empty, so the cell loop gives these cells
            // no colour id.
            tabdata.Add(new string[] { "tipo di verifica: ", "coef.sic.", "status","" });
            // Type 0 walls. The calculated checks inside the next block are listed only when the
            // tag is not "std"; the connection, distance, ductility, panel and floor rows after it
            // are listed for every type 0 wall.
            if (parete.tipo == 0)//singola
            {
                // With tag "std" this whole group of ten calculated checks is skipped, so for a
                // "std" wall the table starts directly at the connector-distance rows.
                if (parete.tag != "std")
                {
                    //verifica a taglio
                    info = "OK";
                    color = "green";
                    // The rounded value is prepared before the verdict, so later branches can
                    // replace it with "-" where the check was not run.
                    val = (Math.Round(parete.status_verifica_taglio, cifre)).ToString();
                    // Only a factor in [0, 1) fails here. A negative value other than -1, such as
                    // -0.5, keeps the green OK verdict and shows -0.5 as its value.
                    if (parete.status_verifica_taglio < 1f && parete.status_verifica_taglio >= 0.0f)
                    {
                        color = "red";
                        info = "NoVer";
                    }
                    // -1 marks the check as not performed. It is tested last, so it overrides
                    // whatever the earlier tests set: value, verdict and colour all become "-" or
                    // black.
                    if (parete.status_verifica_taglio == -1) { val = "-"; color = "black"; info = "-"; }
                    // Each row is label, value, verdict, colour. The colour is later written as
                    // the id attribute of every cell in the row.
                    tabdata.Add(new string[] { "- verifica a taglio :", val, info, color });

                    //verifica a pressoflessione
                    info = "OK";
                    color = "green";
                    // Same rule as the shear check: a failure needs 0 <= factor < 1, and -1 means
                    // not performed.
                    val = (Math.Round(parete.status_verifica_pressoflessione, cifre)).ToString();
                    if (parete.status_verifica_pressoflessione < 1f && parete.status_verifica_pressoflessione >= 0.0f)
                    {
                        color = "red";
                        info = "NoVer";
                    }
                    if (parete.status_verifica_pressoflessione == -1) { color = "black"; val = "-"; info = "-"; }
                    tabdata.Add(new string[] { "- verif. presso-flessione :", val, info, color });


                    //verifica architravi
                    info = "OK";
                    color = "green";
                    // Only the first element of status_verifica_architravi is reported, so the
                    // array must have at least one entry whenever this row is built.
                    val = (Math.Round(parete.status_verifica_architravi[0], cifre)).ToString();
                    // Lintel check follows the same pattern: a factor in [0, 1) is red NoVer, and
                    // exactly -1 becomes "-".
                    if (parete.status_verifica_architravi[0] < 1f && parete.status_verifica_architravi[0] >= 0.0f)
                    {
                        color = "red";
                        info = "NoVer";
                    }
                    if (parete.status_verifica_architravi[0] == -1) { val = "-"; color = "black"; info = "-"; }
                    tabdata.Add(new string[] { "- verif. architravi-cordoli :", val, info, color });

                    //verifica ribaltamento
                    info = "OK";
                    color = "green";
                    val = (Math.Round(parete.status_verifica_ribaltamento, cifre)).ToString();
                    // Unlike the shear check there is no lower bound here. Any value below 1,
                    // negatives included, is red, until the -1 test below resets that one value to
                    // black "-".
                    if (parete.status_verifica_ribaltamento < 1f) { color = "red"; info = "NoVer"; }
                    if (parete.status_verifica_ribaltamento == -1) { color = "black"; val = "-"; info = "-"; }
                    tabdata.Add(new string[] { "- verif. a ribaltamento : ", val, info, color });

                    //verifica scorrimento parete
                    info = "OK";
                    color = "green";
                    val = (Math.Round(parete.status_verifica_scorrimento, cifre)).ToString();
                    // Any factor below 1.0 fails the sliding check. For example, 0.97 shows "0.97"
                    // in red with NoVer, while 1.2 shows "1.2" in green with OK.
                    if (parete.status_verifica_scorrimento < 1.0) { color = "red"; info = "NoVer"; }
                    if (parete.status_verifica_scorrimento == -1) { color = "black"; val = "-"; info = "-"; }
                    tabdata.Add(new string[] { "- verif. a scorrimento : ", val, info, color });

                    //verifica scorrimento connessione travi
                    info = "OK";
                    color = "green";
                    // The verdict is set before the value text is built, because the negative test
                    // below needs both to exist.
                    if (parete.status_verifica_scorrimento_dormfond < 1.0) { color = "red"; info = "NoVer"; }
                    string val2 = (Math.Round(parete.status_verifica_scorrimento_dormfond, cifre)).ToString();
                    // For this check a negative value leaves the row out of the table altogether;
                    // only values of 0 or more produce a root-beam sliding row.
                    if (parete.status_verifica_scorrimento_dormfond < 0f) { color = "black"; info = "-"; val2 = ""; }
                    else { tabdata.Add(new string[] { "- verif. a scorrimento trave radice : ", val2, info, color }); }

                    //verifica scorrimento connessione ancoraggio alla fondazione
                    info = "OK";
                    color = "green";
                    val = (Math.Round(parete.status_verifica_scorrimento_fond, cifre)).ToString();
                    if (parete.status_verifica_scorrimento_fond < 1.0) { color = "red"; info = "NoVer"; }
                    // Here any negative value, not just -1, is treated as not performed and shown
                    // as "-".
                    if (parete.status_verifica_scorrimento_fond < 0f) { color = "black"; info = "-"; val = "-"; }
                    tabdata.Add(new string[] { "- verif. a scorrimento parete : ", val, info, color });

                    //verifica flessione orizzontale
                    info = "OK";
                    color = "green";
                    val = (Math.Round(parete.status_verifica_flessione, cifre)).ToString();
                    if (parete.status_verifica_flessione < 1.0) { color = "red"; info = "NoVer"; }
                    // Horizontal bending check: factor below 1 is red NoVer, and exactly -1 means
                    // not performed and prints "-".
                    if (parete.status_verifica_flessione == -1) { val = "-"; color = "black"; info = "-"; }
                    tabdata.Add(new string[] { "- verif. a flessione orizz. (vento): ", val, info, color });

                    //verifica spostamenti SLD
                    info = "OK";
                    color = "green";
                    val = (Math.Round(parete.status_verifica_SLD, cifre)).ToString();
                    // Displacement (SLD) check: factor below 1 is red NoVer, and exactly -1 prints
                    // "-" in black.
                    if (parete.status_verifica_SLD < 1.0) { color = "red"; info = "NoVer"; }
                    if (parete.status_verifica_SLD == -1) { val = "-"; color = "black"; info = "-"; }
                    tabdata.Add(new string[] { "- verif. spostam. SLD : ", val, info, color });

                    //verifica sisma orotgonale
                    info = "OK";
                    color = "green";
                    val = (Math.Round(parete.status_verifica_SisOrt, cifre)).ToString();
                    // Orthogonal seismic check: factor below 1 is red NoVer, and exactly -1 is
                    // shown as "-".
                    if (parete.status_verifica_SisOrt < 1.0) { color = "red"; info = "NoVer"; }
                    if (parete.status_verifica_SisOrt == -1) { val = "-"; color = "black"; info = "-"; }
                    tabdata.Add(new string[] { "- verif. sisma ortogonale : ", val, info, color });
                }
                //verifica distanze connettori generale
                info = "OK";
                color = "green";
                // The general connector-distance row fails if any one of the four distance
                // statuses is below 1.0. Its value cell stays empty, so the row shows only a
                // verdict. The detailed rows that follow break this down per connector type.
                if (parete.status_verifica_dist_chiodatura < 1.0 || parete.status_verifica_distanze_hold < 1.0 || parete.status_verifica_distanze_scorrim < 1.0 || parete.status_verifica_distanze_tie < 1.0)
                {
                    color = "red"; info = "NoVer";
                }
                tabdata.Add(new string[] { "- verif. dist. connettori GEN : ", "", info, color });

                //verifica distanze connettori chiodatura
                info = "OK";
                color = "green";
                // Nailing-distance row: verdict only, red when its status is below 1.0; the value
                // cell is left empty.
                if (parete.status_verifica_dist_chiodatura < 1.0) { color = "red"; info = "NoVer"; }
                tabdata.Add(new string[] { "  1. verif. dist. chiodatura : ", "", info, color });

                //verifica connessione trave-montante
                info = "OK";
                color = "green";
                if (parete.status_verifica_connessione_PF_trave_montante < 1.0) { color = "red"; info = "NoVer"; }
                // The text is built after the verdict so that the negative branch can overwrite
                // both.
                string temp = (Math.Round(parete.status_verifica_connessione_PF_trave_montante, cifre)).ToString();
                // A negative factor means the beam-to-stud connection was not checked. info ends
                // as "non effettuata" and the value cell shows "-".
                if (parete.status_verifica_connessione_PF_trave_montante < 0) { color = "black"; info = "-"; temp = "-"; info = "non effettuata"; }
                tabdata.Add(new string[] { "- verif. conn. trave-montante : ", temp, info, color });


                //verifica connessione montanti
                info = "OK";
                color = "green";
                val = (Math.Round(parete.status_verifica_connessione_montanti, cifre)).ToString();
                if (parete.status_verifica_connessione_montanti < 1.0) { color = "red"; info = "NoVer"; }
                // For a negative factor the stud-connection row keeps its label but shows an empty
                // value and the text "Non effettuata".
                if (parete.status_verifica_connessione_montanti < 0f) { color = "black"; info = "Non effettuata"; val = ""; }
                tabdata.Add(new string[] { "- verif. conness. montanti: ", val, info, color });

              

                // posizione_H picks which anchor-distance row appears: 0 gives the holdown row and
                // any positive value gives the tie-down row. A negative posizione_H gives neither.
                if (parete.posizione_H == 0)
                {
                    //verifica distanze connettori ancoraggi al telaio (holdown)
                    info = "OK";
                    color = "green";
                    if (parete.status_verifica_distanze_hold < 1.0) { color = "red"; info = "NoVer"; }
                    tabdata.Add(new string[] { "  2. verif. dist. connettori holdown : ", "", info, color });
                }
                // Tie-down distance row, shown only when posizione_H is positive; red when its
                // status is below 1.0.
                if (parete.posizione_H > 0)
                {
                    //verifica distanze connettori ancoraggi al telaio (tie-down)
                    info = "OK";
                    color = "green";
                    if (parete.status_verifica_distanze_tie < 1.0) { color = "red"; info = "NoVer"; }
                    tabdata.Add(new string[] { "  3. verif. dist. connettori tie-down : ", "", info, color });
                }

                //verifica distanze connettori scorrimento
                info = "OK";
                color = "green";
                // Sliding-connector distance row: verdict only, red when
                // status_verifica_distanze_scorrim is below 1.0.
                if (parete.status_verifica_distanze_scorrim < 1.0) { color = "red"; info = "NoVer"; }
                tabdata.Add(new string[] { "  4. verif. dist. scorrim. : ", "", info, color });


                //verifica duttilità
                info = "OK";
                color = "green";
                if (parete.status_verifica_duttilità < 1.0) { color = "red"; info = "NoVer"; }
                // val is set here, but the row below writes an empty value cell, so the ductility
                // row only ever shows a verdict.
                if (parete.status_verifica_duttilità == -1) {color = "black"; val = "-"; info = "-"; }
                tabdata.Add(new string[] { "- verif. duttilità : ", "", info, color });

                //verifica ingobbamento pannello
                info = "OK";
                color = "green";
                val = (Math.Round(parete.status_verifica_ingobbamento, cifre)).ToString();
                // Panel buckling check: factor below 1 is red NoVer, and exactly -1 prints "-" in
                // black.
                if (parete.status_verifica_ingobbamento < 1.0) { color = "red"; info = "NoVer"; }
                if (parete.status_verifica_ingobbamento == -1) { color = "black"; val = "-"; info = "-"; }
                tabdata.Add(new string[] { "- verif. ingobbam. pannello : ", val, info, color });

                //verifica connessione solaio parete
                info = "OK";
                color = "green";
                val = (Math.Round(parete.status_verifica_connessione_solaio, cifre)).ToString();
                if (parete.status_verifica_connessione_solaio < 1.0) { color = "red"; info = "NoVer"; }
                // A negative factor overrides the red verdict with black "Non effettuata".
                if (parete.status_verifica_connessione_solaio < 0f) { color = "black"; info = "Non effettuata"; }
                tabdata.Add(new string[] { "- verif. conness. solaio-parete: ", val, info, color });

                //verifica connessione cordolo solaio trave telaio
                info = "OK";
                color = "green";
                // This factor is read from the wall's XLam connection object rather than from a
                // status field on the wall. It uses the same thresholds: below 1 is red, below 0
                // is not performed.
                val = (Math.Round(parete.XLam.connscorr_cordolo_parete.csic, cifre)).ToString();
                if (parete.XLam.connscorr_cordolo_parete.csic < 1.0) { color = "red"; info = "NoVer"; }
                if (parete.XLam.connscorr_cordolo_parete.csic < 0f) { color = "black"; info = "Non effettuata"; }
                tabdata.Add(new string[] { "- verif. conness. cordolo solaio-trave telaio: ", val, info, color });


            }
            // Type 1 walls (in line) with a non-"std" tag. Here every failure test is a plain "<
            // 1" with no lower bound, and -1 is again the not-performed marker.
            if (parete.tipo == 1 && parete.tag != "std")//in linea
            {

                //verifica duttilità
                info = "OK";
                color = "green";
                // Ductility for type 1 walls is reported as a verdict only; the value cell is
                // empty.
                if (parete.status_verifica_duttilità < 1.0) { color = "red"; info = "NoVer"; }
                if (parete.status_verifica_duttilità == -1) { color = "black"; val = "-"; info = "-"; }
                tabdata.Add(new string[] { "- verif. duttilità : ", "", info, color });


                //verifica a taglio
                info = "OK";
                color = "green";
                val = (Math.Round(parete.status_verifica_taglio, cifre)).ToString();
                // Shear check for type 1 walls: any factor below 1 is red NoVer, unlike the type 0
                // block, and exactly -1 prints "-".
                if (parete.status_verifica_taglio < 1.0) { color = "red"; info = "NoVer"; }
                if (parete.status_verifica_taglio == -1) { color = "black"; val = "-"; info = "-"; }
                tabdata.Add(new string[] { "- verifica a taglio :", val, info, color });


                //verifica a pressoflessione
                info = "OK";
                color = "green";
                val = (Math.Round(parete.status_verifica_pressoflessione, cifre)).ToString();
                // Combined compression-bending check: factor below 1 is red NoVer, and exactly -1
                // prints "-".
                if (parete.status_verifica_pressoflessione < 1.0) { color = "red"; info = "NoVer"; }
                if (parete.status_verifica_pressoflessione == -1) { color = "black"; val = "-"; info = "-"; }
                tabdata.Add(new string[] { "- verif. presso-flessione :", val, info, color });

                //verifica architravi
                info = "OK";
                color = "green";
                val = (Math.Round(parete.status_verifica_architravi[0], cifre)).ToString();
                // As in the type 0 block, only the first element of the lintel status array is
                // reported.
                if (parete.status_verifica_architravi[0] < 1f) { color = "red"; info = "NoVer"; }
                if (parete.status_verifica_architravi[0] == -1) { color = "black"; val = "-"; info = "-"; }
                tabdata.Add(new string[] { "- verif. architravi-cordoli :", val, info, color });

                //verifica scorrimento parete
                info = "OK";
                color = "green";
                val = (Math.Round(parete.status_verifica_scorrimento, cifre)).ToString();
                // Wall sliding check: factor below 1 is red NoVer, and exactly -1 is shown as "-".
                if (parete.status_verifica_scorrimento<1f) { color = "red"; info = "NoVer"; }
                if (parete.status_verifica_scorrimento == -1) { color = "black"; val = "-"; info = "-"; }
                tabdata.Add(new string[] { "- verif. a scorrimento : ", val, info, color });

                //verifica scorrimento parete
                info = "OK";
                color = "green";
                val = (Math.Round(parete.status_verifica_scorrimento_fond, cifre)).ToString();
                // Sliding on the support for type 1 walls: factor below 1 is red NoVer, and
                // exactly -1 prints "-".
                if (parete.status_verifica_scorrimento_fond < 1f) { color = "red"; info = "NoVer"; }
                if (parete.status_verifica_scorrimento_fond == -1) { color = "black"; val = "-"; info = "-"; }
                tabdata.Add(new string[] { "- verif. a scorrimento parete : ", val, info, color });

                //verifica scorrimento connessione travi
                info = "OK";
                color = "green";
                // Unlike the type 0 block, this root-beam row is always added; a value of -1 shows
                // as "-" instead of being left out.
                val = (Math.Round(parete.status_verifica_scorrimento_dormfond, cifre)).ToString();
                if (parete.status_verifica_scorrimento_dormfond < 1f) { color = "red"; info = "NoVer"; }
                if (parete.status_verifica_scorrimento_dormfond == -1) { color = "black"; val = "-"; info = "-"; }
                tabdata.Add(new string[] { "- verif. a scorrimento trave radice : ", val, info, color });


                //verifica flessione orizzontale
                info = "OK";
                color = "green";
                val = (Math.Round(parete.status_verifica_flessione, cifre)).ToString();
                // Horizontal bending (wind) check: factor below 1 is red NoVer, and exactly -1
                // prints "-".
                if (parete.status_verifica_flessione < 1f) { color = "red"; info = "NoVer"; }
                if (parete.status_verifica_flessione == -1) { color = "black"; val = "-"; info = "-"; }
                tabdata.Add(new string[] { "- verif. a flessione orizz. (vento): ", val, info, color });


                //verifica spostamenti SLD
                info = "OK";
                color = "green";
                val = (Math.Round(parete.status_verifica_SLD, cifre)).ToString();
                // Displacement (SLD) check: factor below 1 is red NoVer, and exactly -1 prints
                // "-".
                if (parete.status_verifica_SLD < 1.0) { color = "red"; info = "NoVer"; }
                if (parete.status_verifica_SLD == -1) { color = "black"; val = "-"; info = "-"; }
                tabdata.Add(new string[] { "- verif. spostam. SLD : ", val, info, color });

                //verifica sisma orotgonale
                info = "OK";
                color = "green";
                val = (Math.Round(parete.status_verifica_SisOrt, cifre)).ToString();
                // Orthogonal seismic check: factor below 1 is red NoVer, and exactly -1 prints
                // "-".
                if (parete.status_verifica_SisOrt < 1.0) { color = "red"; info = "NoVer"; }
                if (parete.status_verifica_SisOrt == -1) { color = "black"; val = "-"; info = "-"; }
                tabdata.Add(new string[] { "- verif. sisma ortogonale : ", val, info, color });

                //verifica ribaltamento locale
                info = "OK";
                color = "green";
                val = (Math.Round(parete.status_verifica_ribaltamento, cifre)).ToString();
                // Only a factor strictly between 0 and 1 fails. For example, 0.4 is red, 1.3 is
                // green, and 0 or any negative value becomes black "-".
                if (parete.status_verifica_ribaltamento < 1.0 && parete.status_verifica_ribaltamento > 0) { color = "red"; info = "NoVer"; }
                if (parete.status_verifica_ribaltamento <= 0f) { color = "black"; val = "-"; info = "-"; }
                tabdata.Add(new string[] { "- verif. ribaltam. locale : ", val, info, color });

                //verifica connessione solaio parete
                info = "OK";
                color = "green";
                val = (Math.Round(parete.status_verifica_connessione_solaio, cifre)).ToString();
                if (parete.status_verifica_connessione_solaio < 1.0) { color = "red"; info = "NoVer"; }
                // Floor-to-wall connection: below 1 is red NoVer, and any negative value becomes
                // black "Non effettuata" with "-" as its value.
                if (parete.status_verifica_connessione_solaio < 0f) { color = "black"; info = "Non effettuata"; val = "-"; }
                tabdata.Add(new string[] { "- verif. conness. solaio su parete: ", val, info, color });

                //verifica connessione cordolo solaio trave telaio
                info = "OK";
                color = "green";
                val = (Math.Round(parete.XLam.connscorr_cordolo_parete.csic, cifre)).ToString();
                // Same XLam connection factor as in the type 0 block, here with "-" shown for a
                // negative value.
                if (parete.XLam.connscorr_cordolo_parete.csic < 1.0) { color = "red"; info = "NoVer"; }
                if (parete.XLam.connscorr_cordolo_parete.csic < 0f) { color = "black"; info = "Non effettuata"; val = "-"; }
                tabdata.Add(new string[] { "- verif. conness. cordolo solaio su parete: ", val, info, color });

                //verifica connessione montanti
                if (parete.status_verifica_connessione_montanti >= 0)
                {
                    info = "OK";
                    color = "green";
                    val = (Math.Round(parete.status_verifica_connessione_montanti, cifre)).ToString();
                    if (parete.status_verifica_connessione_montanti < 1.0) { color = "red"; info = "NoVer"; }
                    if (parete.status_verifica_connessione_montanti < 0f) { color = "black"; info = "Non effettuata"; val = "-"; }
                    tabdata.Add(new string[] { "- verif. conness. trasv. pareti: ", val, info, color });
                }


            }
            // Type 2 walls with a non-"std" tag. This is the only type that lists the XLam
            // panel-joint check, and it also gets the legend block at the end of the table.
            if (parete.tipo == 2  &&  parete.tag != "std") //terza categoria
            {

                //verifica duttilità
                info = "OK";
                color = "green";
                // In this block the ductility verdict is computed, but no row is added for it; the
                // next block resets info and color.
                if (parete.status_verifica_duttilità < 1.0) { color = "red"; info = "NoVer"; }

                //verifica scorrimento
                info = "OK";
                color = "green";
                val = (Math.Round(parete.status_verifica_scorrimento, cifre)).ToString();
                // Sliding check for this wall type, labelled as an envelope: factor below 1 is red
                // NoVer, and exactly -1 prints "-".
                if (parete.status_verifica_scorrimento < 1.0) { color = "red"; info = "NoVer"; }
                if (parete.status_verifica_scorrimento == -1) { color = "black"; val = "-"; info = "-"; }
                tabdata.Add(new string[] { "- verif. a scorrimento (inviluppo): ", val, info, color });

                //verifica scorrimento parete
                info = "OK";
                color = "green";
                val = (Math.Round(parete.status_verifica_scorrimento_fond, cifre)).ToString();
                // Sliding on the support: factor below 1 is red NoVer, and exactly -1 prints "-".
                if (parete.status_verifica_scorrimento_fond < 1f) { color = "red"; info = "NoVer";  }
                if (parete.status_verifica_scorrimento_fond == -1) { color = "black"; val = "-"; info = "-"; }
                tabdata.Add(new string[] { "- verif. a scorrimento parete : ", val, info, color });

                //verifica scorrimento connessione travi
                info = "OK";
                color = "green";
                val = (Math.Round(parete.status_verifica_scorrimento_dormfond, cifre)).ToString();
                // Root-beam sliding: factor below 1 is red NoVer, and exactly -1 prints "-".
                if (parete.status_verifica_scorrimento_dormfond < 1f) { color = "red"; info = "NoVer"; }
                if (parete.status_verifica_scorrimento_dormfond == -1) { color = "black"; val = "-"; info = "-"; }
                tabdata.Add(new string[] { "- verif. a scorrimento trave radice : ", val, info, color });

                //verifica ribaltamento
                info = "OK";
                color = "green";
                val = (Math.Round(parete.status_verifica_ribaltamento, cifre)).ToString();
                // Overturning: factor below 1 is red NoVer, and exactly -1 prints "-".
                if (parete.status_verifica_ribaltamento < 1f) { color = "red"; info = "NoVer"; }
                if (parete.status_verifica_ribaltamento == -1) { color = "black"; val = "-"; info = "-"; }
                tabdata.Add(new string[] { "- verif. a ribaltamento: ", val, info, color });

                //verifica connessione pannelli xlam
                info = "OK";
                color = "green";
                val=(Math.Round(parete.status_verifica_connessioni_pannelli_xlam,cifre)).ToString();
                // Panel joint check: below 1 is red NoVer, and any negative value is shown as "-"
                // with "Non effettuata".
                if (parete.status_verifica_connessioni_pannelli_xlam < 1.0) { color = "red"; info = "NoVer"; }
                if (parete.status_verifica_connessioni_pannelli_xlam < 0f) { color = "black"; info = "Non effettuata";val="-"; }
                tabdata.Add(new string[] { "- verif. giunzione pannelli: ", val, info, color });

                //verifica connessione solaio parete
                info = "OK";
                color = "green";
                val = (Math.Round(parete.status_verifica_connessione_solaio, cifre)).ToString();
                // Floor-to-wall connection: below 1 is red NoVer, and any negative value becomes
                // black "Non effettuata" with "-" as its value.
                if (parete.status_verifica_connessione_solaio < 1.0) { color = "red"; info = "NoVer"; }
                if (parete.status_verifica_connessione_solaio < 0f) { color = "black"; info = "Non effettuata"; val = "-"; }
                tabdata.Add(new string[] { "- verif. conness. solaio su parete: ", val, info, color });

                //verifica distanze connettori scorrimento
                info = "OK";
                color = "green";
                // Sliding-connector distance row: verdict only, red when its status is below 1.0.
                if (parete.status_verifica_distanze_scorrim < 1.0) { color = "red"; info = "NoVer"; }
                tabdata.Add(new string[] { "- dist. conn.scorr.: ", "", info,color });



            }

            //costruisco la tabella da riportare nel file XML proprietà
            XmlNode xnode = parete.xVerifiche; if (xnode == null) return null;

            // The shared locals are cleared before the XML pass; from here on val holds cell
            // widths and legend text, not check values.
            info = ""; val = ""; string attrib = ""; color = "";
            /*cerco la tabella sintesi verifiche nella sezione "PARETE" */
            XmlNode tabnode = xnode.SelectSingleNode("table[@name='tab_sintesi']");
            // Removing the previous summary table means repeated calls keep a single "tab_sintesi"
            // table under the node. The XPath matches only a direct child, and only the first
            // match is removed.
            if (tabnode != null) xnode.RemoveChild(tabnode);

            // Elements are created through the owner document, because XmlNode.AppendChild and
            // PrependChild only accept nodes from the same document. PrependChild makes the
            // summary the first child of the verification node.
            tabnode = xnode.OwnerDocument.CreateElement("table");
            xnode.PrependChild(tabnode);
            (tabnode as XmlElement).SetAttribute("rows", (tabdata.Count + 1).ToString());
            (tabnode as XmlElement).SetAttribute("cols", "3");
            (tabnode as XmlElement).SetAttribute("name", "tab_sintesi");

            // The rows attribute is tabdata.Count + 1, counting the title row plus the list rows.
            // The warning and legend rows are not counted. For example, a type 0 "std" wall with
            // posizione_H 0 has 11 list entries, so rows is "12".
            attrib = "width:100%;";
            (tabnode as XmlElement).SetAttribute("style", attrib);

            // Title row, marked with id "h2", holding a single cell that spans all three columns.
            XmlNode tabrow = xnode.OwnerDocument.CreateElement("tr");
            tabnode.AppendChild(tabrow);
            (tabrow as XmlElement).SetAttribute("id", "h2");
            XmlNode tabcell = xnode.OwnerDocument.CreateElement("td");
            (tabcell as XmlElement).SetAttribute("colspan", "3");
            (tabcell as XmlElement).SetAttribute("style", "font-weight:bold;text-align:center;font-size:12px;color:#4F6F80;");
            tabrow.AppendChild(tabcell);
            // The title shows the wall's number and floor taken from parete.
            tabcell.InnerText = "SINTESI RISULTATI parete " + (parete.numero).ToString()+" (piano "+(parete.piano)+")";

            // The warning about possibly outdated results is added only for types 0 and 1, and
            // only when bcalcolata is false.
            if (parete.tipo!=2 && !bcalcolata)
            {
                tabrow = xnode.OwnerDocument.CreateElement("tr");
                tabnode.AppendChild(tabrow);
                tabcell = xnode.OwnerDocument.CreateElement("td");
                (tabcell as XmlElement).SetAttribute("colspan", "3");
                (tabcell as XmlElement).SetAttribute("style", "font-weight:normal;text-align:left;color:#990000;font-size:11px;");
                tabrow.AppendChild(tabcell);
                tabcell.InnerText = "(NB: i risultati delle verifiche sono basati sulle sollecitazioni derivanti dall'ultimo calcolo effettuato e potrebbero essere non aggiornate rispetto alle modifiche apportate successivamente)";

            }

            // The list rows become table rows in the order they were added, so the header row
            // always comes right after the title and warning.
            foreach (string[] row in tabdata)
            {

                tabrow = xnode.OwnerDocument.CreateElement("tr");
                tabnode.AppendChild(tabrow);
                (tabrow as XmlElement).SetAttribute("style", "border-bottom:1px solid black;");
                // color is cleared for each row, so a row without a fourth element never inherits
                // the previous row's colour.
                color="";
                // The colour travels as the fourth array element. For example, {"- verif. a
                // scorrimento : ", "0.97", "NoVer", "red"} gives three cells, each with id "red".
                if (row.Length == 4) color = row[3];
                // Only the first three elements become cells; rows with fewer than three elements
                // are skipped.
                if (row.Length >= 3)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        tabcell = xnode.OwnerDocument.CreateElement("td");
                        val = "150px";
                        // Each cell takes the width for its column. With the three widths above,
                        // columns 0, 1 and 2 get 400px, 150px and 150px.
                        if (widths.Length > j) val = widths[j];
                        (tabcell as XmlElement).SetAttribute("width", val);
                        tabrow.AppendChild(tabcell);
                        tabcell.InnerText = row[j];
                        (tabcell as XmlElement).SetAttribute("style", "border-bottom:1px dashed #99b0b7;");
                        // An empty colour, as in the header row, adds no id attribute.
                        if(color!="") (tabcell as XmlElement).SetAttribute("id", color);
                    }
                }

            }
            //se contropareti aggiungo la legenda delle verifiche
            if(parete.tipo==2)
            {
                // The legend for type 2 walls starts with a blank spacer row spanning all columns.
                tabrow = xnode.OwnerDocument.CreateElement("tr");
                tabnode.AppendChild(tabrow);
                tabcell = xnode.OwnerDocument.CreateElement("td");
                (tabcell as XmlElement).SetAttribute("colspan", "3");
                (tabcell as XmlElement).SetAttribute("style", "font-weight:bold;text-align:left;color:#556a62;font-size:11px;margin-top:10px;height:10px");
                tabrow.AppendChild(tabcell);
                val=" ";
                tabcell.InnerText = val;

                // Legend title row, separated from the results by a top border.
                tabrow = xnode.OwnerDocument.CreateElement("tr");
                tabnode.AppendChild(tabrow);
                tabcell = xnode.OwnerDocument.CreateElement("td");
                (tabcell as XmlElement).SetAttribute("colspan", "3");
                (tabcell as XmlElement).SetAttribute("style", "font-weight:bold;text-align:left;color:#556a62;font-size:11px;border-top:1px solid #556a62;padding-top:10px");
                tabrow.AppendChild(tabcell);
                val = "LEGENDA";
                tabcell.InnerText = val;

                // The first explanation describes the support-sliding check, including the case of
                // a timber root beam on the foundation.
                tabrow = xnode.OwnerDocument.CreateElement("tr");
                tabnode.AppendChild(tabrow);
                tabcell = xnode.OwnerDocument.CreateElement("td");
                (tabcell as XmlElement).SetAttribute("colspan", "3");
                (tabcell as XmlElement).SetAttribute("style", "font-weight:normal;text-align:left;color:#556a62;font-size:11px;");
                tabrow.AppendChild(tabcell);
                val = "-verif. a scorrimento parete: verifica a scorrimento della parete sulla sede di appoggio.\n";
                val += "Nel caso di presenza di trave radice in legno su fondazione la verifica riguarda la connessione tra parete e trave.\n";
                tabcell.InnerText = val;

                // The second explanation describes the root-beam sliding check on the concrete
                // foundation.
                tabrow = xnode.OwnerDocument.CreateElement("tr");
                tabnode.AppendChild(tabrow);
                tabcell = xnode.OwnerDocument.CreateElement("td");
                (tabcell as XmlElement).SetAttribute("colspan", "3");
                (tabcell as XmlElement).SetAttribute("style", "font-weight:normal;text-align:left;color:#556a62;font-size:11px;");
                tabrow.AppendChild(tabcell);
                val = "- verif. a scorrimento trave radice : verifica a scorrimento della trave radice (se presente) sulla fondazione c.a.";
                tabcell.InnerText = val;

                // Closing spacer row whose bottom border ends the legend.
                tabrow = xnode.OwnerDocument.CreateElement("tr");
                tabnode.AppendChild(tabrow);
                tabcell = xnode.OwnerDocument.CreateElement("td");
                (tabcell as XmlElement).SetAttribute("colspan", "3");
                (tabcell as XmlElement).SetAttribute("style", "font-weight:normal;border-bottom:1px solid #556a62;");
                tabrow.AppendChild(tabcell);
                val = " ";
                tabcell.InnerText = val;

            }

            // The returned table is the same node that was just inserted into parete.xVerifiche,
            // so any later change to it also appears in the wall's XML.
            return tabnode;
        }
       
       

        #endregion
    }
}
