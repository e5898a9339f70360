/*
 * Shows the verification results of a wall-based structure in three places: colored piers,
 * lintels, ring beams and opening frames in the VD1 drawing, a color legend bitmap in pictureBox1,
 * and a text report. visualizza_risultati_struttura_LH first handles the PAM and deformed-shape
 * views and passes structure types 0 and 2 to their own routines. For any other type it walks
 * struttura_platformframe.Pareti twice. The first walk only collects the smallest and largest
 * safety ratios (hmin, hmax) over all shown walls. The second walk recomputes each wall's ratios,
 * colors them against that shared range and draws the wall. stato_architravi_cordoli supplies the
 * lintel and ring-beam ratios to both walks, and the legend is drawn from the same hmin and hmax.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace ixraVel
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// verifica selects the check whose ratio colors the piers, and "generale" takes the worst
        /// of all of them. The combination index (VisRis_combn_num), the color level (VisRis_liv: 1
        /// is pass/fail, 2 is a graded scale) and the check name in the legend title all come from
        /// form fields. mode and num_combinazione are only passed on to the type 0 and type 2
        /// routines.
        /// </summary>
        private void visualizza_risultati_struttura_LH(int mode, int num_combinazione, string verifica)
        {
            // Without the calculation XML nothing has been computed, so the method stops here
            // before clearing or touching the drawing, the legend or the report.
            if (!File.Exists(fileXML_DatiCalcolo))
            {
                MessageBox.Show("Struttura non calcolata");
                return;
            }

            // The PAM view needs a finished seismic-risk classification. A null classification and
            // a sismabonus_classe_PAM of 100 are both treated as not done and show the same
            // message.
            if (verifica == "PAM")
            {
                if (Progetto.ParametriCalcolo.classificazione_sismica == null)
                {
                    MessageBox.Show("Classificazione del rischio sismico non effettuata", "vis. risultati PAM", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                if (Progetto.ParametriCalcolo.classificazione_sismica.sismabonus_classe_PAM == 100)
                {
                    MessageBox.Show("Classificazione del rischio sismico non effettuata", "vis. risultati PAM", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                clFunctionDisegna.disegna_PAM(ref VD1, Progetto);
                return;
            }

            // The deformed-shape view takes its combination and level from form fields, hides the
            // legend picture and draws through clFunctionDisegna. It returns before the wall
            // loops, the legend and the final view reset.
            if (verifica == "deformate")
            {
                int soll_comb_sel = VisSoll_comb_num;
                int liv = VisRis_liv;
                int combn_num = VisRis_combn_num;
                pictureBox1.Visible = false;

                clFunctionDisegna.disegna_deformata_struttura(ref struttura_platformframe, ref VD1, Progetto, soll_comb_sel, liv, combn_num, 0, true);
                return;
            }

            // Types 0 and 2 have their own result routines. Only other structure types reach the
            // XML-driven coloring below.
            if (struttura_platformframe.tipo == 0)
            {
                visualizza_risultati_struttura_PF(mode, num_combinazione, verifica);
                return;
            }

            if (struttura_platformframe.tipo == 2)
            {
                visualizza_risultati_struttura_XLAM(mode, num_combinazione, verifica);
                return;
            }

            // The document is used only to test whether each wall has a "parete" entry under the
            // PARETI child of its last top-level node. All the ratios themselves are read from the
            // wall objects.
            XmlDocument doc = new XmlDocument();
            doc.Load(fileXML_DatiCalcolo);

            XmlNode loghouse = doc.LastChild;
            XmlNode xpareti = loghouse.SelectSingleNode("PARETI");

            // Colors are passed as "(R,G,B)" strings, the same form verifica_get_color returns.
            // The legend code strips the parentheses and splits on commas to rebuild a Color from
            // them.
            string colore_rosso = "(200,0,0)";
            string colore_verde = "(0,200,0)";
            string colore_bianco = "(250,250,250)";

            // hmax and hmin bound the graded color scale and the legend. hmax starts at 0 and only
            // grows with ratios below 999. hmin starts at 999 and only shrinks with ratios of 0 or
            // more, so it stays 999 when no wall has a result. Example: ratios 0.8, 1.5 and 999
            // give hmin 0.8 and hmax 1.5.
            double hmax = 0;
            double hmin = 999;

            int nMaschi = 0;
            int nAperture = 0;
            string id = "parete";

            int comb_index = num_combinazione;

            XmlNode node;
            clParete_PlatformFrame panBak;

            // numero_parete is updated as each wall is processed, so the outer error message can
            // name the wall that was being handled.
            int numero_parete = 0;
            int i = 0;
            int j = 0;

            // Runs once, before both loops. Only the second loop adds walls to the drawing,
            // through disegna_maschi.
            clear_VD1();

            try
            {
                // First pass. It builds the same per-pier and per-opening ratios as the second
                // pass but keeps only hmin and hmax. Every wall can then be colored against one
                // range that is fixed before any wall is drawn.
                foreach (clParete_PlatformFrame panel in struttura_platformframe.Pareti)
                {
                    // These filters must match those of the second loop. If a wall counted here
                    // were skipped there, or the other way round, the legend range would not match
                    // the walls on screen. With the single-floor button checked, only walls on
                    // piano_attivo count. Walls tagged "trave" or "altro", and walls with
                    // num_archivio_std of -1 or -2, are never evaluated.
                    if (tsb_strutturaPF_VD2_3D_1piano.Checked == true && panel.piano != struttura_platformframe.piano_attivo)
                    {
                        continue;
                    }

                    if (panel.tag == "trave")
                    {
                        continue;
                    }

                    if (panel.num_archivio_std == -1)
                    {
                        continue;
                    }

                    if (panel.tag == "altro")
                    {
                        continue;
                    }

                    if (panel.num_archivio_std == -2)
                    {
                        continue;
                    }

                    numero_parete = panel.numero;
                    // The pier count is the first dimension of Arr_Lx. The opening arrays get two
                    // slots beyond Aperture.Count, so a wall with 3 openings gets opening arrays
                    // of length 5.
                    nMaschi = panel.Arr_Lx.GetLength(0);
                    nAperture = panel.Aperture.Count + 2;

                    // Builds an XPath that matches the PARETI child whose numero attribute equals
                    // the wall number, for example parete[@numero='7'].
                    id = "parete[@numero='" + panel.numero + "']";
                    string[] stato_maschi = new string[nMaschi];

                    node = xpareti.SelectSingleNode(id);

                    double[] status = new double[nMaschi];
                    double[] status_archsbal = new double[nAperture];
                    double[] status_cord = new double[nAperture];

                    string[] stato_sbal_architravi = new string[nAperture];
                    string[] stato_cord = new string[nAperture];

                    // Every pier starts white with the sentinel 999, meaning no check has set it
                    // yet. Each selected check below can only lower this value through Math.Min.
                    for (j = 0; j < nMaschi; j += 1)
                    {
                        stato_maschi[j] = colore_bianco;
                        status[j] = 999;
                    }

                    // Openings start the same way. A 999 that survives is kept out of hmax and
                    // ends up white.
                    for (j = 0; j < nAperture; j += 1)
                    {
                        stato_cord[j] = colore_bianco;
                        status_cord[j] = 999;
                        stato_sbal_architravi[j] = colore_bianco;
                        status_archsbal[j] = 999;
                    }

                    panBak = panel;

                    if (node != null)
                    {
                        if (panel.num_archivio_std != -2)
                        {
                            // For each pier, status becomes the smallest ratio among the checks
                            // that verifica selects. "generale" enables them all, so the pier
                            // shows its worst check. Example: shear 1.3 and sliding 0.9 give 0.9,
                            // which is red at level 1.
                            for (j = 0; j < nMaschi; j += 1)
                            {
                                if (verifica == "generale" || verifica == "taglio")
                                {
                                    // Shear reads cell [0,0] of the shown combination's table.
                                    // Every pier of the wall therefore gets the same shear value.
                                    status[j] = Math.Min(status[j], panel.ListVer_taglio[VisRis_combn_num][0, 0]);
                                }
                                if (verifica == "generale" || verifica == "scorrimento")
                                {
                                    if (panel.ListVer_scorrimento.Count > j)
                                    {
                                        // Sliding clamps the combination index to the last table
                                        // entry, so a combination past the end reads the last one.
                                        // The row read is the pier index j.
                                        comb_index = Math.Min(VisRis_combn_num, panel.ListVer_scorrimento.Count - 1);
                                        status[j] = Math.Min(status[j], panel.ListVer_scorrimento[comb_index][j, 0]);
                                    }
                                }
                                if (verifica == "generale" || verifica == "ribalt.globale")
                                {
                                    // The global overturning ratio belongs to the whole structure.
                                    // It is applied to every pier, but only when it is positive.
                                    if (struttura_platformframe.status_ver_ribalt_glob > 0)
                                    {
                                        status[j] = Math.Min(status[j], struttura_platformframe.status_ver_ribalt_glob);
                                    }
                                }
                                if (verifica == "generale" || verifica == "ribalt.locale")
                                {
                                    // Local overturning always uses the first table, whatever
                                    // combination is shown. Column 0 counts for pier j only when
                                    // column 1 of the same row is positive.
                                    if (panel.ListVer_ribaltamento.Count > 0 && panel.ListVer_ribaltamento[0][j, 1] > 0)
                                    {
                                        status[j] = Math.Min(status[j], panel.ListVer_ribaltamento[0][j, 0]);
                                    }
                                }
                                if (verifica == "generale" || verifica == "presso-fless")
                                {
                                    if (panel.ListVer_pf.Count > j)
                                    {
                                        status[j] = Math.Min(status[j], panel.ListVer_pf[VisRis_combn_num][j, 0]);
                                    }
                                }
                                if (verifica == "generale" || verifica == "flessione")
                                {
                                    if (panel.ListVer_flessione.Count > j)
                                    {
                                        status[j] = Math.Min(status[j], panel.ListVer_flessione[VisRis_combn_num][0, 0]);
                                    }
                                }
                                if (verifica == "generale" || verifica == "spostamenti SLO")
                                {
                                    // The SLO displacement ratio is stored per wall and is used
                                    // only when it is zero or more.
                                    if (panel.status_verifica_SLO >= 0)
                                    {
                                        status[j] = Math.Min(status[j], panel.status_verifica_SLO);
                                    }
                                }
                                if (verifica == "generale" || verifica == "spostamenti SLD")
                                {
                                    if (panel.ListVer_SLD.Count > j)
                                    {
                                        status[j] = Math.Min(status[j], panel.ListVer_SLD[VisRis_combn_num][0, 0]);
                                    }
                                }
                                if (verifica == "generale" || verifica == "sisma ortogonale")
                                {
                                    if (panel.ListVer_SismOrto.Count > j)
                                    {
                                        status[j] = Math.Min(status[j], panel.ListVer_SismOrto[0][0, 0]);
                                    }
                                }
                                // kc replaces the status instead of taking a minimum. It is not
                                // among the "generale" checks, so it is only shown when selected
                                // on its own.
                                if (verifica == "instab. kc")
                                {
                                    status[j] = panel.loghouse.Instab_data_0.kc;
                                }
                                if (verifica == "generale" || verifica == "scorrimento trave radice")
                                {
                                    if (panel.ListVer_scorrimento.Count > j)
                                    {
                                        // The root-beam sliding ratio is rounded to three decimals
                                        // before it enters the minimum.
                                        status[j] = Math.Min(status[j], Math.Round(panel.status_verifica_scorrimento_dormfond, 3));
                                    }
                                }
                                if (verifica == "generale" || verifica == "conn. solaio-parete")
                                {
                                    if (panel.ListVer_conn_solaio_parete.Count > 0)
                                    {
                                        // Math.Min with 0 makes every non-negative combination
                                        // read entry 0 of the connection table.
                                        comb_index = Math.Min(VisRis_combn_num, 0);
                                        status[j] = Math.Min(status[j], panel.ListVer_conn_solaio_parete[comb_index][0, 0]);
                                    }
                                }
                                if (verifica == "generale" || verifica == "conn. pareti trasv.")
                                {
                                    if (panel.status_verifica_connessione_montanti >= 0)
                                    {
                                        // As above, comb_index can be at most 0. The connection
                                        // ratio used is the single per-wall value, taken when it
                                        // is zero or more.
                                        comb_index = Math.Min(VisRis_combn_num, 0);
                                        status[j] = Math.Min(status[j], panel.status_verifica_connessione_montanti);
                                    }
                                }

                                // Level 1 is pass/fail: below 1 is red, 1 or more is green. kc is
                                // excluded because it is always shown on the graded scale. In this
                                // pass the colors are dropped along with the arrays, and only hmax
                                // and hmin carry over.
                                if (VisRis_liv == 1 && verifica != "instab. kc")
                                {
                                    if (status[j] < 1)
                                    {
                                        stato_maschi[j] = colore_rosso;
                                    }
                                    if (status[j] >= 1)
                                    {
                                        stato_maschi[j] = colore_verde;
                                    }
                                }
                                // hmax starts at 0, so this test in practice admits any status
                                // below 999. That keeps the 999 sentinel out of the top of the
                                // scale.
                                if (Math.Max(hmax, status[j]) >= 0 && Math.Max(hmax, status[j]) < 999)
                                {
                                    hmax = Math.Max(hmax, status[j]);
                                }

                                // hmin takes any non-negative status, so a -1 marker never lowers
                                // it. A 999 leaves it unchanged unless it is still 999.
                                if (status[j] >= 0)
                                {
                                    hmin = Math.Min(hmin, status[j]);
                                }
                            }
                        }

                        // Lintel and ring-beam ratios are gathered per opening slot whenever the
                        // wall has an XML entry.
                        for (j = 0; j < nAperture; j += 1)
                        {
                            // When the wall's option is 0 or its lintel table is empty, both
                            // ratios become -1. They are then kept out of the range and later
                            // drawn white.
                            if (panel.verifica_cordoli_architravi_cerchiature_opt == 0 || panel.ListVer_architravi_sbalzi.Count == 0)
                            {
                                status_archsbal[j] = -1;
                                status_cord[j] = -1;
                            }
                            else
                            {
                                if (verifica == "generale" || verifica == "architravi/cordoli")
                                {
                                    // stato_architravi_cordoli indexes ListVer_architravi_sbalzi
                                    // by VisRis_combn_num, so it is called only for a non-negative
                                    // combination.
                                    if (VisRis_combn_num >= 0 && panel.ListVer_architravi_sbalzi.Count > 0)
                                    {
                                        stato_architravi_cordoli(panel, j, status_archsbal, status_cord);
                                    }
                                }

                                if (VisRis_liv == 1)
                                {
                                    // With a floor ring beam only the ring-beam color is set here,
                                    // otherwise only the lintel color. Like the pier colors, these
                                    // are dropped at the end of this pass.
                                    if (panel.cordolo_solaio.esiste == 1)
                                    {
                                        if (status_cord[j] < 1)
                                        {
                                            stato_cord[j] = colore_rosso;
                                        }
                                        if (status_cord[j] >= 1)
                                        {
                                            stato_cord[j] = colore_verde;
                                        }
                                    }
                                    else
                                    {
                                        if (status_archsbal[j] < 1)
                                        {
                                            stato_sbal_architravi[j] = colore_rosso;
                                        }
                                        if (status_archsbal[j] >= 1)
                                        {
                                            stato_sbal_architravi[j] = colore_verde;
                                        }
                                    }
                                }
                                // At level 2 both the ring-beam and the lintel ratios widen the
                                // shared range. The same exclusions as for piers apply: 999 for
                                // hmax and negatives for hmin.
                                if (VisRis_liv == 2)
                                {
                                    if (Math.Max(hmax, status_cord[j]) < 999 && Math.Max(hmax, status_cord[j]) >= 0)
                                    {
                                        hmax = Math.Max(hmax, status_cord[j]);
                                    }
                                    if (status_cord[j] >= 0)
                                    {
                                        hmin = Math.Min(hmin, status_cord[j]);
                                    }
                                    if (Math.Max(hmax, status_archsbal[j]) < 999 && Math.Max(hmax, status_archsbal[j]) >= 0)
                                    {
                                        hmax = Math.Max(hmax, status_archsbal[j]);
                                    }
                                    if (status_archsbal[j] >= 0)
                                    {
                                        hmin = Math.Min(hmin, status_archsbal[j]);
                                    }
                                }
                            }
                        }
                    }
                }

                // Second pass. It applies the same filters, builds fresh arrays, and this time the
                // colors reach disegna_maschi, graded against the hmax found in the first pass.
                foreach (clParete_PlatformFrame panel in struttura_platformframe.Pareti)
                {
                    if (tsb_strutturaPF_VD2_3D_1piano.Checked == true && panel.piano != struttura_platformframe.piano_attivo)
                    {
                        continue;
                    }

                    if (panel.tag == "trave")
                    {
                        continue;
                    }

                    if (panel.num_archivio_std == -1)
                    {
                        continue;
                    }

                    if (panel.tag == "altro")
                    {
                        continue;
                    }

                    if (panel.num_archivio_std == -2)
                    {
                        continue;
                    }

                    nMaschi = panel.Arr_Lx.GetLength(0);
                    nAperture = panel.Aperture.Count + 2;

                    id = "parete[@numero='" + panel.numero + "']";
                    node = xpareti.SelectSingleNode(id);
                    // Set before any ratio is read, so a failure while reading this wall's tables
                    // reports this wall's number.
                    numero_parete = panel.numero;

                    string[] stato_maschi = new string[nMaschi];
                    double[] status = new double[nMaschi];
                    double[] status_archsbal = new double[nAperture];
                    double[] status_cord = new double[nAperture];

                    string[] stato_sbal_architravi = new string[nAperture];
                    string[] stato_cord = new string[nAperture];

                    for (j = 0; j < nMaschi; j += 1)
                    {
                        stato_maschi[j] = colore_bianco;
                        status[j] = 999;
                    }

                    for (j = 0; j < nAperture; j += 1)
                    {
                        stato_sbal_architravi[j] = colore_bianco;
                        status_archsbal[j] = 999;
                        stato_cord[j] = colore_bianco;
                        status_cord[j] = 999;
                    }

                    panBak = panel;

                    // A wall without an XML entry is still drawn, with all piers white and no
                    // lintel or ring-beam colors.
                    if (node == null)
                    {
                        disegna_maschi(ref panBak, 0, stato_maschi, null, null, ref VD1);
                    }
                    else
                    {
                        if (panel.num_archivio_std != -2)
                        {
                            for (j = 0; j < nMaschi; j += 1)
                            {
                                if (verifica == "generale" || verifica == "taglio")
                                {
                                    status[j] = Math.Min(status[j], panel.ListVer_taglio[VisRis_combn_num][0, 0]);
                                }
                                if (verifica == "generale" || verifica == "scorrimento")
                                {
                                    if (panel.ListVer_scorrimento.Count > j)
                                    {
                                        comb_index = Math.Min(VisRis_combn_num, panel.ListVer_scorrimento.Count - 1);
                                        status[j] = Math.Min(status[j], panel.ListVer_scorrimento[comb_index][j, 0]);
                                    }
                                }
                                // "ribaltamento" reads the same local overturning table, under the
                                // same column-1 condition, as "ribalt.locale".
                                if (verifica == "generale" || verifica == "ribaltamento")
                                {
                                    if (panel.ListVer_ribaltamento.Count > 0 && panel.ListVer_ribaltamento[0][j, 1] > 0)
                                    {
                                        status[j] = Math.Min(status[j], panel.ListVer_ribaltamento[0][j, 0]);
                                    }
                                }
                                if (verifica == "generale" || verifica == "ribalt.globale")
                                {
                                    if (struttura_platformframe.status_ver_ribalt_glob > 0)
                                    {
                                        status[j] = Math.Min(status[j], struttura_platformframe.status_ver_ribalt_glob);
                                    }
                                }
                                if (verifica == "generale" || verifica == "ribalt.locale")
                                {
                                    if (panel.ListVer_ribaltamento.Count > 0 && panel.ListVer_ribaltamento[0][j, 1] > 0)
                                    {
                                        status[j] = Math.Min(status[j], panel.ListVer_ribaltamento[0][j, 0]);
                                    }
                                }
                                if (verifica == "generale" || verifica == "presso-fless")
                                {
                                    if (panel.ListVer_pf.Count > j)
                                    {
                                        status[j] = Math.Min(status[j], panel.ListVer_pf[VisRis_combn_num][j, 0]);
                                    }
                                }
                                if (verifica == "generale" || verifica == "flessione")
                                {
                                    if (panel.ListVer_flessione.Count > j)
                                    {
                                        status[j] = Math.Min(status[j], panel.ListVer_flessione[VisRis_combn_num][0, 0]);
                                    }
                                }
                                if (verifica == "generale" || verifica == "spostamenti SLO")
                                {
                                    if (panel.status_verifica_SLO >= 0)
                                    {
                                        status[j] = Math.Min(status[j], panel.status_verifica_SLO);
                                    }
                                }
                                if (verifica == "generale" || verifica == "spostamenti SLD")
                                {
                                    if (panel.ListVer_SLD.Count > j)
                                    {
                                        status[j] = Math.Min(status[j], panel.ListVer_SLD[VisRis_combn_num][0, 0]);
                                    }
                                }
                                if (verifica == "generale" || verifica == "sisma ortogonale")
                                {
                                    if (panel.ListVer_SismOrto.Count > j)
                                    {
                                        // Here the orthogonal-seismic check clamps the combination
                                        // to the last table entry before reading cell [0,0].
                                        comb_index = Math.Min(VisRis_combn_num, panel.ListVer_SismOrto.Count - 1);
                                        status[j] = Math.Min(status[j], panel.ListVer_SismOrto[comb_index][0, 0]);
                                    }
                                }
                                if (verifica == "instab. kc")
                                {
                                    // kc is rounded to three decimals and then colored on the
                                    // graded scale, even when VisRis_liv is 1.
                                    status[j] = Math.Round(panel.loghouse.Instab_data_0.kc, 3);
                                }
                                if (verifica == "generale" || verifica == "scorrimento trave radice")
                                {
                                    // Taken for every pier whenever the check is selected, rounded
                                    // to three decimals.
                                    status[j] = Math.Min(status[j], Math.Round(panel.status_verifica_scorrimento_dormfond, 3));
                                }
                                if (verifica == "generale" || verifica == "conn. solaio-parete")
                                {
                                    if (panel.ListVer_conn_solaio_parete.Count > 0)
                                    {
                                        comb_index = Math.Min(VisRis_combn_num, 0);
                                        status[j] = Math.Min(status[j], panel.ListVer_conn_solaio_parete[comb_index][0, 0]);
                                    }
                                }
                                if (verifica == "generale" || verifica == "conn. pareti trasv.")
                                {
                                    if (panel.status_verifica_connessione_montanti >= 0)
                                    {
                                        comb_index = Math.Min(VisRis_combn_num, 0);
                                        status[j] = Math.Min(status[j], panel.status_verifica_connessione_montanti);
                                    }
                                }
                                // Level 1 pass/fail, as in the first pass. A wall whose Klat is 0
                                // is drawn white whatever its ratio. The kc and
                                // "architravi/cordoli" views are not colored here.
                                if (VisRis_liv == 1 && verifica != "instab. kc" && verifica != "architravi/cordoli")
                                {
                                    if (status[j] < 1)
                                    {
                                        stato_maschi[j] = colore_rosso;
                                    }
                                    if (status[j] >= 1)
                                    {
                                        stato_maschi[j] = colore_verde;
                                    }
                                    if (panel.Klat == 0)
                                    {
                                        stato_maschi[j] = colore_bianco;
                                    }
                                }
                                // Graded coloring maps the ratio against the shared hmax through
                                // verifica_get_color. The 999 sentinel then overrides the result
                                // to white, so piers with no result stay blank.
                                if (VisRis_liv == 2 || verifica == "instab. kc")
                                {
                                    stato_maschi[j] = clFunctionsGen.verifica_get_color(status[j], hmax);
                                    if (status[j] == 999)
                                    {
                                        stato_maschi[j] = colore_bianco;
                                    }
                                }
                                // In the "architravi/cordoli" view every pier is white, whatever
                                // ratio was computed above.
                                if (verifica == "architravi/cordoli")
                                {
                                    stato_maschi[j] = colore_bianco;
                                }
                            }
                            for (j = 0; j < nAperture; j += 1)
                            {
                                if (panel.verifica_cordoli_architravi_cerchiature_opt == 0 || panel.ListVer_architravi_sbalzi.Count == 0)
                                {
                                    status_archsbal[j] = -1;
                                    status_cord[j] = -1;
                                }
                                else
                                {
                                    if (verifica == "generale" || verifica == "architravi/cordoli")
                                    {
                                        if (VisRis_combn_num >= 0 && panel.ListVer_architravi_sbalzi.Count > 0)
                                        {
                                            stato_architravi_cordoli(panel, j, status_archsbal, status_cord);
                                        }
                                    }
                                    // Order matters at level 1. A -1 first matches "< 1" and turns
                                    // red, and the later -1 test resets it to white. Moving the -1
                                    // test earlier would leave such openings red.
                                    if (VisRis_liv == 1)
                                    {
                                        if (status_cord[j] < 1)
                                        {
                                            stato_cord[j] = colore_rosso;
                                        }
                                        if (status_cord[j] >= 1)
                                        {
                                            stato_cord[j] = colore_verde;
                                        }
                                        if (status_cord[j] == -1)
                                        {
                                            stato_cord[j] = colore_bianco;
                                        }
                                        if (status_archsbal[j] < 1)
                                        {
                                            stato_sbal_architravi[j] = colore_rosso;
                                        }
                                        if (status_archsbal[j] >= 1)
                                        {
                                            stato_sbal_architravi[j] = colore_verde;
                                        }
                                        if (status_archsbal[j] == -1)
                                        {
                                            stato_sbal_architravi[j] = colore_bianco;
                                        }
                                    }
                                    // At level 2 lintels and ring beams are graded only in the
                                    // "architravi/cordoli" view. In every other view they are
                                    // white.
                                    if (VisRis_liv == 2)
                                    {
                                        if (verifica == "architravi/cordoli")
                                        {
                                            stato_cord[j] = clFunctionsGen.verifica_get_color(status_cord[j], hmax);
                                            if (status_cord[j] == 999)
                                            {
                                                stato_cord[j] = colore_bianco;
                                            }
                                            if (status_cord[j] == -1)
                                            {
                                                stato_cord[j] = colore_bianco;
                                            }
                                            stato_sbal_architravi[j] = clFunctionsGen.verifica_get_color(status_archsbal[j], hmax);
                                            if (status_cord[j] == 999)
                                            {
                                                stato_sbal_architravi[j] = colore_bianco;
                                            }
                                            if (status_archsbal[j] == -1)
                                            {
                                                stato_sbal_architravi[j] = colore_bianco;
                                            }
                                        }
                                        else
                                        {
                                            stato_cord[j] = colore_bianco;
                                            stato_sbal_architravi[j] = colore_bianco;
                                        }
                                    }
                                }
                            }
                            // This loop covers only real openings (indices 0 to Aperture.Count -
                            // 1), not the two extra slots. Each opening with a cerchiatura starts
                            // with white architrave and piedritti. They are colored only for
                            // "generale" or "architravi/cordoli" and only when ListVer_cerchiature
                            // has entries.
                            for (j = 0; j < panel.Aperture.Count; j += 1)
                            {
                                clApertura opening = panel.Aperture[j];
                                if (opening.cerchiatura != 0)
                                {
                                    opening.architrave.colorstring = colore_bianco;
                                    opening.piedritti.colorstring = colore_bianco;
                                    if (verifica == "generale" || verifica == "architravi/cordoli")
                                    {
                                        if (panel.ListVer_cerchiature.Count != 0)
                                        {
                                            if (VisRis_liv == 1)
                                            {
                                                if (opening.architrave.esiste == 1)
                                                {
                                                    // At level 1 the first color comes from
                                                    // status_verifica_cerchiature[j]: red below 1, green
                                                    // at 1 or more, white for -1. The table lookup that
                                                    // follows may then overwrite it.
                                                    if (panel.status_verifica_cerchiature[j] < 1)
                                                    {
                                                        opening.architrave.colorstring = colore_rosso;
                                                    }
                                                    if (panel.status_verifica_cerchiature[j] >= 1)
                                                    {
                                                        opening.architrave.colorstring = colore_verde;
                                                    }
                                                    if (panel.status_verifica_cerchiature[j] == -1)
                                                    {
                                                        opening.architrave.colorstring = colore_bianco;
                                                    }
                                                }
                                                if (opening.piedritti.esiste == 1)
                                                {
                                                    if (panel.status_verifica_cerchiature[j] < 1)
                                                    {
                                                        opening.piedritti.colorstring = colore_rosso;
                                                    }
                                                    if (panel.status_verifica_cerchiature[j] >= 1)
                                                    {
                                                        opening.piedritti.colorstring = colore_verde;
                                                    }
                                                    if (panel.status_verifica_cerchiature[j] == -1)
                                                    {
                                                        opening.piedritti.colorstring = colore_bianco;
                                                    }
                                                }
                                                // Chooses the column offset the same way
                                                // stato_architravi_cordoli does: 1 for combination
                                                // 0, otherwise 0. Example: combination 0 reads
                                                // column 23 of the lintel table and summary column 1
                                                // of the cerchiature table. Combination 3 reads
                                                // columns 22 and 0.
                                                int temp3 = 0;
                                                if (VisRis_combn_num == 0)
                                                {
                                                    temp3 = 1;
                                                }
                                                if (panel.ListVer_architravi_sbalzi.Count > 0)
                                                {
                                                    // The lintel-table ratio is replaced by the
                                                    // cerchiature summary when that summary is 1 or
                                                    // more. A negative rel matches neither test below,
                                                    // so the color from status_verifica_cerchiature
                                                    // stays.
                                                    double rel = panel.ListVer_architravi_sbalzi[VisRis_combn_num][j, temp3 + 22];
                                                    if (panel.ListVer_cerchiature[VisRis_combn_num][j, temp3] >= 1)
                                                    {
                                                        rel = panel.ListVer_cerchiature[VisRis_combn_num][j, temp3];
                                                    }
                                                    if (opening.architrave.esiste == 1)
                                                    {
                                                        if (rel < 1 && rel >= 0)
                                                        {
                                                            opening.architrave.colorstring = colore_rosso;
                                                        }
                                                        if (rel >= 1)
                                                        {
                                                            opening.architrave.colorstring = colore_verde;
                                                        }
                                                    }
                                                    if (opening.piedritti.esiste == 1)
                                                    {
                                                        if (rel < 1 && rel >= 0)
                                                        {
                                                            opening.piedritti.colorstring = colore_rosso;
                                                        }
                                                        if (rel >= 1)
                                                        {
                                                            opening.piedritti.colorstring = colore_verde;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Without a lintel table both parts are reset to
                                                    // white, which discards any color just taken from
                                                    // status_verifica_cerchiature.
                                                    opening.architrave.colorstring = colore_bianco;
                                                    opening.piedritti.colorstring = colore_bianco;
                                                }
                                            }
                                            if (VisRis_liv == 2 && verifica == "architravi/cordoli")
                                            {
                                                // The graded view uses the same column choice as
                                                // level 1, but reads rel from column temp4 + 22 of
                                                // the cerchiature table itself. Example: combination
                                                // 0 reads column 23 and replaces it with column 1
                                                // when column 1 is at least 1.
                                                int temp4 = 0;
                                                if (VisRis_combn_num == 0)
                                                {
                                                    temp4 = 1;
                                                }
                                                double rel = panel.ListVer_cerchiature[VisRis_combn_num][j, temp4 + 22];
                                                if (panel.ListVer_cerchiature[VisRis_combn_num][j, temp4] >= 1)
                                                {
                                                    rel = panel.ListVer_cerchiature[VisRis_combn_num][j, temp4];
                                                }
                                                if (opening.architrave.esiste == 1)
                                                {
                                                    // The color is graded against the shared hmax. The
                                                    // -1 and 999 markers then override it to white.
                                                    opening.architrave.colorstring = clFunctionsGen.verifica_get_color(rel, hmax);
                                                    if (rel == -1)
                                                    {
                                                        opening.architrave.colorstring = colore_bianco;
                                                    }
                                                    if (rel == 999)
                                                    {
                                                        opening.architrave.colorstring = colore_bianco;
                                                    }
                                                }
                                                if (opening.piedritti.esiste == 1)
                                                {
                                                    opening.piedritti.colorstring = clFunctionsGen.verifica_get_color(rel, hmax);
                                                    if (rel == -1)
                                                    {
                                                        opening.piedritti.colorstring = colore_bianco;
                                                    }
                                                    if (rel == 999)
                                                    {
                                                        opening.piedritti.colorstring = colore_bianco;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Draws the current wall, through panBak, with the pier, lintel and
                        // ring-beam color arrays computed above. This also runs for walls that
                        // skipped the ratio block.
                        disegna_maschi(ref panBak, 0, stato_maschi, stato_sbal_architravi, stato_cord, ref VD1);
                    }
                }

                // The legend is built after all walls are drawn, because it needs the final hmin
                // and hmax. It has riemp color bands: 8 on the graded scale, 2 for level 1
                // pass/fail unless kc is shown.
                pictureBox1.Visible = true;

                int riemp = 8;
                pictureBox1.Image = null;

                if (VisRis_liv == 1 && verifica != "instab. kc")
                {
                    riemp = 2;
                }

                int altezza;
                Size dimscript;
                Bitmap colormapdef;
                Color dimcol;
                string img_col;
                int img_R;
                int img_G;
                int img_B;
                string[] crgbcol;

                Rectangle f;
                Brush br;
                Pen pen;
                Font font;

                double mu;
                double diff;
                double dfoffset;
                double ofsetized;

                string parete_in_corso;

                Graphics g;
                Rectangle r;

                try
                {
                    // The height is 46 px per band, plus one band for the 999 row on graded views.
                    // Example: level 2 gives 46 × 9 = 414 px. The width follows PG1's parent, with
                    // a minimum of 160. Level 1 then uses a fixed height of 170.
                    altezza = 46 * riemp;
                    if (VisRis_liv == 2 || verifica == "instab. kc")
                    {
                        altezza = 46 * (riemp + 1);
                    }

                    i = PG1.Parent.Width;
                    if (i < 160)
                    {
                        i = 160;
                    }
                    dimscript = new Size(i, altezza);

                    if (VisRis_liv == 1 && verifica != "instab. kc")
                    {
                        dimscript.Height = 170;
                    }

                    colormapdef = new Bitmap(dimscript.Width, dimscript.Height);

                    // The picture box is sized to the bitmap and shows it. Everything below draws
                    // into that bitmap through g.
                    pictureBox1.ClientSize = new Size(dimscript.Width, dimscript.Height);
                    pictureBox1.Image = colormapdef;

                    dimcol = new Color();
                    mu = 1.2;

                    // This first color, taken at mu 1.2, only seeds the brush the pen is made
                    // from. The pen is set to black before its first use, so the frame and swatch
                    // borders are black.
                    img_col = clFunctionsGen.verifica_get_color(mu, hmax);
                    img_col = img_col.Replace("(", "").Replace(")", "");
                    crgbcol = img_col.Split(',');

                    img_R = 0;
                    img_G = 0;
                    img_B = 0;

                    // If a parse step throws, the components not yet assigned stay 0 and the color
                    // shifts toward black instead of stopping the legend.
                    try
                    {
                        img_R = clFunctionsGen.func_converti_string_to_int(crgbcol[0].Trim());
                        img_G = clFunctionsGen.func_converti_string_to_int(crgbcol[1].Trim());
                        img_B = clFunctionsGen.func_converti_string_to_int(crgbcol[2].Trim());
                    }
                    catch
                    {
                    }

                    dimcol = Color.FromArgb(img_R, img_G, img_B);

                    f = new Rectangle();
                    br = new SolidBrush(dimcol);
                    pen = new Pen(br, 1);
                    font = new Font("Arial", 10);
                    // Layout values: swatches are 30 px high and rows 34 px apart. Header lines
                    // start at y 10 and advance 15 px, and the last header adds 34. The first
                    // swatch therefore sits at y 10 + 15 + 15 + 34 = 74.
                    dfoffset = 30;
                    ofsetized = 34;
                    parete_in_corso = "";
                    diff = 10;

                    pictureBox1.BorderStyle = BorderStyle.None;
                    pictureBox1.Top = 100;
                    pictureBox1.Left = 0;

                    g = Graphics.FromImage(colormapdef);
                    try
                    {
                        g.Clear(Color.White);
                        // The frame is inset by one pixel on each side so that the 1 px border
                        // lies fully inside the bitmap.
                        r = new Rectangle(1, 1, dimscript.Width - 2, dimscript.Height - 2);
                        pen.Color = Color.FromArgb(0, 0, 0);
                        g.DrawRectangle(pen, r);

                        // The title is the selected check's name from VisRis_Verifiche_tipi in
                        // upper case. "FLESSIONE" is shown with its own label.
                        parete_in_corso = "VERIFICA " + VisRis_Verifiche_tipi[VisRis_verifica].ToUpper();
                        parete_in_corso = VisRis_Verifiche_tipi[VisRis_verifica].ToUpper();
                        if (parete_in_corso == "FLESSIONE")
                        {
                            parete_in_corso = "Presso-Fless. fuori piano";
                        }
                        g.DrawString(parete_in_corso, font, Brushes.Black, new PointF(9, (int)diff));
                        diff = diff + 15;

                        parete_in_corso = "inviluppo";
                        // A combination index of 0 or below is labelled "inviluppo". Any other
                        // index is shown as its number.
                        if (VisRis_combn_num > 0)
                        {
                            parete_in_corso = "" + VisRis_combn_num;
                        }
                        parete_in_corso = "comb. : " + parete_in_corso;
                        g.DrawString(parete_in_corso, font, Brushes.Black, new PointF(9, (int)diff));
                        diff = diff + 15;

                        parete_in_corso = "coeff. sicurezza";
                        if (VisRis_liv == 1)
                        {
                            parete_in_corso = "status verifiche";
                        }
                        g.DrawString(parete_in_corso, font, Brushes.Black, new PointF(9, (int)diff));
                        diff += ofsetized;

                        for (i = 0; i < riemp; i += 1)
                        {
                            f.Width = 80;
                            f.Height = (int)dfoffset;
                            f.X = 50;
                            f.Y = (int)diff;

                            if (VisRis_liv == 2 || verifica == "instab. kc")
                            {
                                if (riemp > 1)
                                {
                                    // Graded band values are spaced evenly from hmin to hmax.
                                    // Example: hmin 0.5, hmax 2.0 and 8 bands give a step of 1.5 /
                                    // 7 ≈ 0.214, so the labels read 0.5, 0.71, 0.93 … 2.0. Each
                                    // swatch is colored by verifica_get_color at its value.
                                    mu = hmin + i * (hmax - hmin) / (riemp - 1);
                                }
                                else
                                {
                                    mu = hmin;
                                }

                                // The label is rounded to two decimals. The swatch color uses the
                                // unrounded mu.
                                parete_in_corso = Math.Round(mu, 2).ToString();

                                g.DrawString(parete_in_corso, font, Brushes.Black, new PointF(5, (int)diff));
                                diff += ofsetized;

                                img_col = clFunctionsGen.verifica_get_color(mu, hmax);
                            }
                            else
                            {
                                // The pass/fail legend has two narrower swatches at x 80: green
                                // "VERIF." on the first row and red "NON Ver." on the second.
                                f.X = 80;
                                f.Width = 60;

                                parete_in_corso = "VERIF.";
                                img_col = colore_verde;

                                if (i == 1)
                                {
                                    parete_in_corso = "NON Ver.";
                                    img_col = colore_rosso;
                                }

                                g.DrawString(parete_in_corso, font, Brushes.Black, new PointF(2, (int)diff));
                                diff += ofsetized;
                            }

                            // Parses the same "(R,G,B)" string as above, and the same zero
                            // fallback applies if a component fails.
                            img_col = img_col.Replace("(", "").Replace(")", "");
                            crgbcol = img_col.Split(',');

                            img_R = 0;
                            img_G = 0;
                            img_B = 0;

                            try
                            {
                                img_R = clFunctionsGen.func_converti_string_to_int(crgbcol[0].Trim());
                                img_G = clFunctionsGen.func_converti_string_to_int(crgbcol[1].Trim());
                                img_B = clFunctionsGen.func_converti_string_to_int(crgbcol[2].Trim());
                            }
                            catch
                            {
                            }

                            dimcol = new Color();
                            dimcol = Color.FromArgb(img_R, img_G, img_B);
                            br = new SolidBrush(dimcol);
                            g.FillRectangle(br, f);

                            g.DrawRectangle(pen, f);
                        }
                        // Graded views get one extra white row labelled 999, matching elements
                        // that received no result. Its components are set directly to 250.
                        if (VisRis_liv == 2 || verifica == "instab. kc")
                        {
                            f.Width = 80;
                            f.Height = (int)dfoffset;
                            f.X = 50;
                            f.Y = (int)diff;

                            parete_in_corso = "999";
                            g.DrawString(parete_in_corso, font, Brushes.Black, new PointF(5, (int)diff));
                            diff = diff + ofsetized;

                            img_col = colore_bianco;

                            img_col = img_col.Replace("(", "").Replace(")", "");
                            crgbcol = img_col.Split(',');

                            img_R = 0;
                            img_G = 0;
                            img_B = 0;

                            try
                            {
                                img_R = 250;
                                img_G = 250;
                                img_B = 250;
                            }
                            catch
                            {
                            }

                            dimcol = new Color();
                            dimcol = Color.FromArgb(img_R, img_G, img_B);

                            br = new SolidBrush(dimcol);
                            g.FillRectangle(br, f);
                            g.DrawRectangle(pen, f);
                        }
                    }
                    finally
                    {
                        // g is disposed even when drawing throws. A legend error is then shown by
                        // the catch below and does not stop the report step.
                        if (g != null)
                        {
                            ((IDisposable)g).Dispose();
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("impossibile creare la tabella della colormap: \n" + ex.Message);
                }

                // The text report is filled from xVerifiche into RTB_verifica after the legend,
                // whether or not the legend could be drawn.
                show_report_WB(ref struttura_platformframe.xVerifiche, true, ref RTB_verifica, "");
            }
            catch (Exception ex)
            {
                // numero_parete holds the last wall whose processing began, which points to the
                // wall being handled when the error occurred.
                MessageBox.Show("Errore in fase di visualizzazione dei risultati (parete " + numero_parete + "):\n" + ex.Message);
            }

            // The view setting and zoom run after both a normal finish and a caught error, but not
            // after the early returns above.
            clFunctionDisegna.VD_imposta_vista(ref VD1, "VISW", "SHADEON", false);
            VD1.CommandAction.Zoom("A", null, null);

            // The rotate button is shown only once the results drawing has been built.
            tsbVD1Rotate.Visible = true;
        }

        /// <summary>
        /// The lintel and ring-beam ratios of opening j for the combination shown. With combination
        /// index 0 they are read from columns 21 and 22 of the lintel table, with any other from
        /// columns 20 and 21. With no floor ring beam, the ring-beam status becomes -1 so that it is
        /// later drawn white. A ratio of at least 1 in the summary column (1 for combination 0, 0
        /// otherwise) overrides both the lintel and the ring-beam status with that value.
        /// </summary>
        private void stato_architravi_cordoli(clParete_PlatformFrame panel, int j, double[] status_archsbal, double[] status_cord)
        {
            // Table of the shown combination. Callers enter only when VisRis_combn_num is 0 or
            // more, since a negative index has no entry.
            double[,] ver = panel.ListVer_architravi_sbalzi[VisRis_combn_num];
            // Example: combination 0 gives c = 1, reading the lintel ratio from column 21, the
            // ring-beam ratio from column 22 and the summary from column 1. Combination 2 gives c
            // = 0, reading columns 20, 21 and 0.
            int c = VisRis_combn_num == 0 ? 1 : 0;
            status_archsbal[j] = ver[j, 20 + c];
            status_cord[j] = ver[j, 21 + c];
            // The -1 marker is written before the summary test. A summary of 1 or more therefore
            // still replaces it, and the ring beam is then colored even without a floor ring beam.
            if (panel.cordolo_solaio.esiste == 0)
            {
                status_cord[j] = -1;
            }
            // Example: summary 1.4 with lintel ratio 0.7 sets both statuses to 1.4. Summary 0.9
            // keeps the separate lintel and ring-beam ratios.
            if (ver[j, c] >= 1)
            {
                status_archsbal[j] = ver[j, c];
                status_cord[j] = ver[j, c];
            }
        }
    }
}
