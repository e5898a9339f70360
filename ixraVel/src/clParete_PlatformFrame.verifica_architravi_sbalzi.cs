/*
 * Checks the wall strip above and beside openings and, in a second method, the out-of-plane
 * seismic resistance of log-house walls. The strip is split into segments: one end overhang on
 * each side plus one per opening. For each load combination, the combination's N value for each
 * segment is turned into a line load. Shear and moment from that load are then checked on the wall
 * panel, on the floor slab beam (cordolo_solaio) and, where the opening has a frame with jambs, on
 * its lintel. Results go three ways: as child nodes under the wall's xVerifiche XML element, as
 * numeric tables in the ListVer_* lists, and as minima in the status_verifica_* arrays. Both
 * checks also lower status_verifica_gen, so it carries the worst value across every check run on
 * the wall.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ixraVel;

namespace ixraVel
{
    public partial class clParete_PlatformFrame
    {
        #region verifiche

        /// <summary>
        /// Returns the lowest governing safety value over all segments and combinations. It returns
        /// -1 when no standard archive is set or the wall is of type -1. It returns 999 when the
        /// option is off or there are no combinations. Values above 1 mark a combination "ok" in
        /// the XML.
        /// </summary>
        public double verifica_architravi_sbalzi()
        {
            XmlNode xTmp;
            double gM, kmodp, gam, Vd;
            // 999 acts as "no result yet"; if no combination gets past the length check, the
            // method returns 999.
            double min_val = 999;
            int num_app = this.Aperture.Count;
            // Example: three openings give five segments, indexed 0 to 4, where 0 and 4 are the
            // end overhangs. Each combination's N array must have exactly this many entries.
            int num_tratti_v = this.Aperture.Count + 2;
            int uu = 0;
            // In both arrays, slot 0 holds the overall minimum and slot n+1 holds segment n, hence
            // the extra element. In status_verifica_cerchiature, slot k holds opening k-1.
            this.status_verifica_architravi = new double[num_tratti_v + 1];
            this.status_verifica_cordolo_solaio = new double[num_tratti_v + 1];
            uu = Math.Max(1, this.Sollecitazioni_combinate.Count);
            this.status_verifica_cerchiature = new double[this.Aperture.Count + 1];
            uu = 0;
            // Every slot starts at 999 so that the Math.Min updates below can only lower it; a
            // slot that is never checked keeps reading 999.
            for (; uu < this.status_verifica_architravi.Length; uu++)
            {
                this.status_verifica_architravi[uu] = 999;
            }
            uu = 0;
            for (; uu < this.status_verifica_cerchiature.Length; uu++)
            {
                this.status_verifica_cerchiature[uu] = 999;
            }
            uu = 0;
            for (; uu < this.status_verifica_cordolo_solaio.Length; uu++)
            {
                this.status_verifica_cordolo_solaio[uu] = 999;
            }

            // These two exits come before the result lists are rebuilt, so the lists keep whatever
            // an earlier call left in them.
            if (num_archivio_std < 0)   //std_no
            {
                return -1;
            }
            if (tipo == -1)   //struttura ISTAT
            {
                return -1;
            }


            // The first table added to each list is a summary slot; each processed combination
            // appends its own table after it.
            this.ListVer_architravi_sbalzi = new List<double[,]>();
            this.ListVer_cerchiature = new List<double[,]>();
            // With the option off, callers see empty lists plus status arrays filled with 999.
            if (this.verifica_cordoli_architravi_cerchiature_opt == 0)
            {
                return 999;
            }
            if (this.Sollecitazioni_combinate_aperture_sbalzi.Count < 0)
            {
                return -1;
            }
            if (this.Sollecitazioni_combinate_aperture_sbalzi.Count == 0)
            {
                return 999;
            }

            // The architravi_sbalzi node is reused if present. Its cl_serv, norma and UM
            // attributes are written only when the node is first created.
            var xPar = this.xVerifiche.SelectSingleNode("architravi_sbalzi"); //nodo iniziale verifiche
            if (xPar == null)
            {
                xPar = this.xVerifiche.OwnerDocument.CreateElement("architravi_sbalzi");
                this.xVerifiche.AppendChild(xPar);
                ((XmlElement)xPar).SetAttribute("cl_serv", this.classe_servizio.ToString());
                ((XmlElement)xPar).SetAttribute("norma", NOrme[this.Norma]);
                ((XmlElement)xPar).SetAttribute("UM", "kN");
            }
            // Clearing the content removes the combinazione children of a previous run, so each
            // call rebuilds them from scratch.
            xPar.InnerText = "";


            double[,] ListVer1 = new double[num_app, 12];//Cerchiature
            double[,] ListVer = new double[num_tratti_v, 28];//architravi_sbalzi
            // Column 0 holds the overall minimum; columns 1 to 28 receive a copy of the governing
            // combination's 28-column table.
            double[,] ListVerSism = new double[num_tratti_v, 30];
            this.ListVer_architravi_sbalzi.Add(ListVerSism);
            this.ListVer_cerchiature.Add(ListVer1);

            //profondità inizio e fine pannello superiore
            double profo_sup1 = this.b_top() / 1000.0;
            // Multiplying by esiste gives 0 when there is no slab beam. In that case the fallback
            // below takes the overhangs from max_sporgenze_in_fin.
            double profo_sup2 =  this.cordolo_solaio.esiste * this.cordolo_solaio.scostamenti_fili[0];
            double profo_sup3 =  this.cordolo_solaio.esiste  * this.cordolo_solaio.scostamenti_fili[2];
            var max_spd = this.max_sporgenze_in_fin(0);
            // The left overhang falls back to element 0 of the projections and the right one to
            // element 1.
            if (profo_sup2 == 0)
            {
                profo_sup2 = max_spd[0];
            }
            if (profo_sup3 == 0)
            {
                profo_sup3 = max_spd[1];
            }
            // Negative overhangs are clamped to 0; a zero-length segment then gets zero loads and
            // no panel check.
            profo_sup3 = Math.Max(0, profo_sup3);
            profo_sup2 = Math.Max(0, profo_sup2);
            double[] arr_alfa = this.alfa_top();  //solo per pannello sup

            List<double[]> PosAperture = new List<double[]>();


            // Each PosAperture entry holds [0] the loaded width, [1] the effective beam length and
            // [2] the number of sections sharing the load. For the end entries, [0] equals [1], so
            // the width/length ratio later comes out as 1.
            PosAperture.Add(new double[] { profo_sup2, profo_sup2, 1 }); //in [0] metto inizio e fine 

            #region posizione_aperture
            //ordinamento aperture da 1 a n
            for (int i = 0; i < this.Aperture.Count; i++)
            {
                double scosta = 0;
                // When the opening has a frame with jambs, the jamb width is taken off each side
                // of the effective length.
                if (this.Aperture[i].cerchiatura == 1)
                {
                    if (this.Aperture[i].piedritti.esiste == 1)
                    {
                        scosta = this.Aperture[i].piedritti.b;
                    }
                }
                double ltop = this.Ltop_tratto((this.Aperture[i].x), (this.Aperture[i].x + this.Aperture[i].b));
                double qu_sez_col = 1;
                if (this.tipo == 1) //LH
                {
                    // For log houses, the sections are the whole logs that fit between the lower
                    // wall height at the opening edges and the opening top. Example: min_l 2700, y
                    // 0, h 2100, log height 200 gives floor(600/200) = 3.
                    var min_l = Math.Min(this.h_x(this.Aperture[i].x), this.h_x(this.Aperture[i].x + this.Aperture[i].b));
                    var h_conc = (min_l - this.Aperture[i].y - this.Aperture[i].h);
                    qu_sez_col = Math.Floor(h_conc / this.loghouse.trave.h);
                }
                if (this.tipo == 0) //platform
                {
                    qu_sez_col = 1;
                }
                // An opening is split at the ridge only if a slab beam exists, the ridge height is
                // positive and colmo_x lies strictly inside the opening.
                if ((this.Aperture[i].x < this.colmo_x) && (this.colmo_h > 0) && ((this.Aperture[i].x + this.Aperture[i].b > this.colmo_x)) && this.cordolo_solaio.esiste == 1)
                {
                    //calcolo la parte a sx colmo
                    double profo = this.colmo_x - this.Aperture[i].x;
                    double profo2 = this.Aperture[i].b + this.Aperture[i].x - this.colmo_x;
                    ltop = this.Ltop_tratto((this.Aperture[i].x), (this.Aperture[i].x + this.Aperture[i].b));
                    double ltop_dopo_colmo = this.Ltop_tratto(this.colmo_x, this.Aperture[i].x + this.Aperture[i].b);

                    // A five-element entry marks a ridge-crossing opening: [0] is the width left
                    // of the ridge, [3] the width right of it, and [4] the top length after the
                    // ridge.
                    PosAperture.Add(new double[] { profo, (ltop - (2 * scosta)), qu_sez_col, profo2, ltop_dopo_colmo });

                }
                else
                {
                    PosAperture.Add(new double[] { this.Aperture[i].b, (ltop - (2 * scosta)), qu_sez_col });

                }
            }
            //profondità inizio e fine pannello superiore
            PosAperture.Add(new double[] { profo_sup3, profo_sup3, 1 });
            #endregion posizione_aperture
            #region posizioni_fisse_materiale
            //tratti da 1 a m ovvero effettiva lunghezza
            clTrave tr = new clTrave();
            // tr is the log beam for log houses and the wall's beam for platform frames. For any
            // other tipo it stays a new default clTrave.
            if (tipo == 1)
            {
                tr = this.loghouse.trave;
            }
            if (tipo == 0)
            {
                tr = this.trave;
            }
            double profTratto = 0;
            profTratto = profo_sup2;
            // These lengths are temporary: the segment loop sets tr.L again before every panel
            // check.
            tr.L = profTratto;
            tr.inst_calcola_parametri();
            this.cordolo_solaio.inst_calcola_parametri();
            double Vkx = 1.0;
            double MKy = Math.Min(1.0, this.cordolo_solaio.inst_Kmx);
            double Mkz = 1.0;

            profTratto = profo_sup3;
            tr.L = profTratto;
            tr.inst_calcola_parametri();
            double Vkx_C = 1.0;
            double MKy_C = Math.Min(1.0, this.cordolo_solaio.inst_Kmx);
            double Mkz_C = 1.0;
            List<double[]> fixed_traves = new List<double[]>();


            fixed_traves.Add(new double[] { Vkx, MKy, Mkz });
            for (int i = 0; i < this.Aperture.Count; i++)
            {
                double[] fixed_trave = new double[6];

                tr.L = PosAperture[i + 1][1];
                tr.inst_calcola_parametri();
                fixed_trave[0] = 1; //Vkx_APP
                fixed_trave[1] = Math.Min(1.0, tr.inst_Kmx);  //Kmy_APP
                fixed_trave[2] = 1; //Kmz_APP
                if (this.Aperture[i].cerchiatura == 1)
                {
                    this.Aperture[i].architrave.inst_calcola_parametri();
                    this.Aperture[i].piedritti.inst_calcola_parametri();
                    fixed_trave[3] = 1; //Kr_sigma_c90_k_sup

                    fixed_trave[4] = Math.Min(1.0, this.Aperture[i].architrave.inst_Kmx); //da mettere nel rapporto sollecitazione/resistenza
                    fixed_trave[5] = 1; //Kr_sigma_c90_k_inf
                }
            }
            fixed_traves.Add(new double[] { Vkx_C, MKy_C, Mkz_C });


            // Prepares each framed opening's lintel and jambs before any combination is checked.
            foreach (clApertura Ape in Aperture)
            {
                if ((Ape.cerchiatura != 0) && (Ape.piedritti.esiste != 0))
                {
                    // Lintel span is the opening width minus both jambs. Example: b 1200 with 100
                    // jambs gives 1000.
                    Ape.architrave.L = Ape.b;
                    if ((Ape.piedritti.esiste == 1))
                    {
                        Ape.architrave.L -= 2.0 * Ape.piedritti.b;
                    }
                    Ape.architrave.inst_calcola_parametri();
                    Ape.piedritti.inst_calcola_parametri();


                    // -1 marks a coefficient as not yet checked. The first lintel check turns each
                    // -1 into 999, so the Math.Min calls that follow start from a neutral value.
                    Ape.architrave.coeff_sicurezza_SLU[0] = -1; //flessione retta -Kfl
                    Ape.architrave.carichi.Clear();
                    Ape.piedritti.carichi.Clear();
                    
                    // This loop indexes the jamb array with the lintel's length, so both
                    // coefficient arrays must be at least that long.
                    for (int z_u = 0; z_u < Ape.architrave.coeff_sicurezza_SLU.Length; z_u++)
                    {
                        Ape.architrave.coeff_sicurezza_SLU[z_u] = -1; //flessione retta -Kfl
                        Ape.piedritti.coeff_sicurezza_SLU[z_u] = -1; //flessione retta -Kfl
                    }
                }
            }
            #endregion posizioni_fisse_materiale

            #region verifiche_taglio_flessione_trazione
            //raggruppo per sollecitazioni
            foreach (clSollecitazione soll_app in this.Sollecitazioni_combinate_aperture_sbalzi)
            {
                // A combination whose N array does not match the segment count stops the loop, so
                // it and every later combination are skipped.
                if (soll_app.N.Length != num_tratti_v)
                {
                    break;
                }
                // Each combination gets fresh tables. ListVer and ListVer1 then point to the
                // newest ones, and all writes below go there.
                ListVer = new double[num_tratti_v, 28];
                this.ListVer_architravi_sbalzi.Add(ListVer);
                ListVer1 = new double[num_app, 12];
                this.ListVer_cerchiature.Add(ListVer1);
                // The material factor is replaced by gM_sism_2018 for combinations of tipo 1 when
                // that value is positive. It is then multiplied by FC when both LC and FC are
                // positive.
                gM = clFunctionsGen.gammaM(Norma, "", this.colonna2018, soll_app.tipo, gM_sism_2018, 1);
                if (gM_sism_2018 > 0 && soll_app.tipo == 1)
                {
                    gM = gM_sism_2018;
                }
                // kmod is taken for the service class and the combination's shortest load
                // duration.
                kmodp = kmod(0, this.classe_servizio, soll_app.idurata_carico_min);
                // Because the parent's children were cleared, a node is found here only when two
                // combinations in this run share a number. In that case both append their segments
                // to it.
                xTmp = xPar.SelectSingleNode("combinazione[@numero='" + soll_app.numero.ToString() + "']");
                if ((LC > 0) && (FC > 0))
                {
                    gM = gM * FC;
                }
                // gam is the kmod/gM ratio that scales the lintel's tensile strength further down.
                gam = kmodp / gM;
                if (gam == 0)
                {
                    // The warning is modal but does not stop the check; the run continues with gam
                    // at 0.
                    System.Windows.Forms.MessageBox.Show("Attenzione: coeff. kmod = 0 (parete " + this.numero.ToString() + " - combinazione " + soll_app.numero.ToString() + ")");
                }

                if (xTmp == null)
                {
                    xTmp = this.xVerifiche.OwnerDocument.CreateElement("combinazione");
                    xPar.AppendChild(xTmp);
                    ((XmlElement)xTmp).SetAttribute("numero", soll_app.numero.ToString());
                    ((XmlElement)xTmp).SetAttribute("tag", soll_app.tag.ToString());
                    ((XmlElement)xTmp).SetAttribute("idurata_carico_min", soll_app.idurata_carico_min.ToString());
                    ((XmlElement)xTmp).SetAttribute("tipo", soll_app.tipo.ToString());
                    ((XmlElement)xTmp).SetAttribute("kmodp", kmodp.ToString());
                }
                // min_tmp tracks the lowest governing value among this combination's segments.
                double min_tmp = 999;
                for (int n_tratto = 0; n_tratto < num_tratti_v; n_tratto++)
                {
                    var xVer = xPar.OwnerDocument.CreateElement("tratto");
                    xTmp.AppendChild(xVer);
                    ((XmlElement)xVer).SetAttribute("i", n_tratto.ToString());
                    int cerchiat;
                    cerchiat = 0;
                    // L_tratto is the effective length from PosAperture and is clamped to 0 or
                    // more.
                    double L_tratto = PosAperture[n_tratto][1];
                    if (PosAperture[n_tratto].Length == 5)
                    {
                        // A ridge-crossing opening is checked on the longer of its full top length
                        // and its length after the ridge.
                        L_tratto = Math.Max(L_tratto, PosAperture[n_tratto][4]);
                    }
                    L_tratto = Math.Max(0, L_tratto);
                    tr.L = L_tratto;
                    // tr.L keeps the unscaled length, while the load math uses the value divided
                    // by 1000. The slab beam's L is multiplied back by 1000 further down.
                    L_tratto = L_tratto / 1000.0;
                    double qot_sol = PosAperture[n_tratto][2];
                    bool param_colmo = false;
                    if (PosAperture[n_tratto].Length == 5)
                    {
                        param_colmo = true;
                    }
                    // perc is loaded width over effective length. When the effective length is 0,
                    // perc is forced to 1.
                    double perc = PosAperture[n_tratto][0] / PosAperture[n_tratto][1];
                    if (PosAperture[n_tratto][1] == 0)
                    {
                        perc = 1;
                    }
                    // Example: N 12 over L_tratto 3 with perc 1 gives qv 4 and qn 0. Any share
                    // above 1 turns qn negative.
                    double qv = perc * soll_app.N[n_tratto] / L_tratto;
                    double qn_perp = (1 - perc) * soll_app.N[n_tratto] / L_tratto;
                    if (L_tratto == 0)
                    {
                        qn_perp = 0;
                        qv = 0;
                    }
                    xVer.SetAttribute("qn", Math.Round(qn_perp, 2).ToString());
                    xVer.SetAttribute("qv", Math.Round(qv, 2).ToString());
                    // Interior segments default to a shear of qL/2; the branches below change it
                    // by segment type.
                    double mod_v = qv * L_tratto / 2;
                    double V_Apert_gr = 0;
                    double coeff_M_apert = 0.125;
                    double coeff_M = 0;
                    // End segments use cantilever values. Example: qv 4, L 3 gives V 12 and
                    // slab-beam M 0.5·4·9 = 18; the opening share has V 6 and M 0.25·4·9 = 9.
                    if (n_tratto == 0 || n_tratto == (num_tratti_v - 1))
                    {
                        coeff_M = 0.5;
                        coeff_M_apert = 0.25;
                        V_Apert_gr = qv * L_tratto / 2;
                        mod_v = qv * L_tratto;
                    }
                    if (n_tratto > 0 && n_tratto < (num_tratti_v - 1))
                    {
                        coeff_M = 1.0;
                        // Ridge-crossing openings use 5qL/8 shear and qL²/8 moment, with no
                        // opening shear and an opening moment factor of 0.125·9/128.
                        if (param_colmo)
                        {
                            mod_v = 5 * qv * L_tratto / 8;
                            coeff_M /= 8;
                            V_Apert_gr = 0;
                            coeff_M_apert = coeff_M_apert * 9 / 128;
                        }
                        else
                        {
                            // Other interior segments use qL²/12 for the slab-beam moment and
                            // 0.125/24 as the opening moment factor.
                            coeff_M /= 12;
                            coeff_M_apert /= 24;
                        }
                    }
                    // Forces are shared among the sections, and qot_div avoids dividing by zero.
                    // With 0 sections, every section force is then set to 0.
                    double qot_div = qot_sol;
                    if (qot_sol == 0)
                    {
                        qot_div = 1;
                    }
                    double Mmax_Apert_gr = qv * L_tratto * L_tratto * coeff_M_apert;
                    double Mmax_cordolo_solaio_gr = qv * L_tratto * L_tratto * coeff_M;
                    double M_Apert_sez = Mmax_Apert_gr / qot_div;
                    double M_sez = Mmax_cordolo_solaio_gr / qot_div;
                    double V_Apert_sez = V_Apert_gr / qot_div;
                    double V_sez = mod_v / qot_div;
                    if (qot_sol == 0)
                    {
                        M_sez = 0;
                        M_Apert_sez = 0;
                        V_Apert_sez = 0;
                        V_sez = 0;
                    }
                    //verifica del pannello sul tratto
                    double[] StrVer_M = clFunctionsGen.calcola_cver_presso_flessione(ref tr, M_sez, 0.0, 0.0, kmodp, gM, Norma);
                    double[] StrVer_T = clFunctionsGen.calcola_cver_tag_tors(ref tr, 0.0, V_sez, 0.0, kmodp, gM, Norma);
                    double[] StrVer_ApertAn_M = clFunctionsGen.calcola_cver_presso_flessione(ref tr, M_Apert_sez, 0.0, 0.0, kmodp, gM, Norma);
                    double[] StrVer_ApertAn_T = clFunctionsGen.calcola_cver_tag_tors(ref tr, 0.0, V_Apert_sez, 0.0, kmodp, gM, Norma);
                    // With no sections, element 0 of every panel result is set to 999.
                    if (qot_sol <= 0)
                    {
                        StrVer_M[0] = 999;
                        StrVer_T[0] = 999;
                        StrVer_ApertAn_M[0] = 999;
                        StrVer_ApertAn_T[0] = 999;
                    }
                    // Element 1 of MinMax over the four element-0 ratios has its reciprocal used
                    // as the safety value. Example: a ratio of 0.8 gives 1.25.
                    double MinGen_1 = clFunctionsGen.MinMax(new double[] { StrVer_T[0], StrVer_M[0], StrVer_ApertAn_T[0], StrVer_ApertAn_M[0] })[1];
                    // Segments shorter than 0.1 after scaling are not checked; their MinGen_1 of 0
                    // turns into a safety value of 999.
                    if (L_tratto < 0.1)
                    {
                        MinGen_1 = 0;
                    }
                    double valore_sic_tratto = 1.0 / MinGen_1;
                    if (MinGen_1 == 0)
                    {
                        valore_sic_tratto = 999;
                    }

                    double[] StrVerCordolo_M = new double[StrVer_M.Length];
                    double[] StrVerCordolo_T = new double[StrVer_M.Length];
                    double[] StrVerCordolo_ApertAn_M = new double[StrVer_M.Length];
                    double[] StrVerCordolo_ApertAn_T = new double[StrVer_M.Length];
                    // valore_sic_cordolo_solaio stays -1 when the slab beam is not checked on this
                    // segment.
                    double MinGenCordolo_1 = 999;
                    double valore_sic_cordolo_solaio = -1;

                    // End segments always check the slab beam, even without one. Interior segments
                    // check it only when esiste is 1.
                    if (cordolo_solaio.esiste == 1 || n_tratto == 0 || n_tratto == (num_tratti_v - 1))
                    {
                        cordolo_solaio.L = 1000.0 * L_tratto;
                        // The slab beam takes the full segment forces, not the per-section share
                        // used for the panel.
                        StrVerCordolo_M = clFunctionsGen.calcola_cver_presso_flessione(ref cordolo_solaio, 1.0 * Mmax_cordolo_solaio_gr, 0.0, 0.0, kmodp, gM, Norma);

                        StrVerCordolo_T = clFunctionsGen.calcola_cver_tag_tors(ref cordolo_solaio, 0.0, 1.0 * mod_v, 0.0, kmodp, gM, Norma);

                        StrVerCordolo_ApertAn_M = clFunctionsGen.calcola_cver_presso_flessione(ref cordolo_solaio, 1.0 * Mmax_Apert_gr, 0.0, 0.0, kmodp, gM, Norma);

                        StrVerCordolo_ApertAn_T = clFunctionsGen.calcola_cver_tag_tors(ref cordolo_solaio, 0.0, 1.0 * V_Apert_gr, 0.0, kmodp, gM, Norma);

                        MinGenCordolo_1 = clFunctionsGen.MinMax(new double[] { StrVerCordolo_T[0], StrVerCordolo_M[0], StrVerCordolo_ApertAn_T[0], StrVerCordolo_ApertAn_M[0] })[1];
                        // A segment no longer than the slab-beam height does not load the beam, so
                        // its safety value becomes 999.
                        if (1000.0 * L_tratto <= cordolo_solaio.h)
                        //se la lunghezza del tratto è minore dell'altezza del cordolo non lo facciamo lavorare
                        {
                            MinGenCordolo_1 = 0;
                        }
                        valore_sic_cordolo_solaio = 1.0 / MinGenCordolo_1;
                        if (MinGenCordolo_1 == 0)
                        {
                            valore_sic_cordolo_solaio = 999;
                        }
                        // The slab beam governs when it is safer than the panel, and it always
                        // governs on end segments.
                        if (valore_sic_cordolo_solaio > valore_sic_tratto || n_tratto == 0 || n_tratto == (num_tratti_v - 1))
                        {
                            cerchiat = 1;
                        }
                    }

                    // valore_sic_architravi stays -1 unless the lintel is checked.
                    double valore_sic_architravi = -1;
                    double Mmax_ApertPost_gr_ftd = 0; double Rd_ApertAnt_cor_arc = 0; double N_Applicato_apertAnterio = 0;
                    double ftrd = 0; double tens_trd_kmod = 0;
                    double[] ResArc_N = new double[StrVer_M.Length]; double[] ResArc_T = new double[StrVer_M.Length];
                    double[] ResArc_Post_N = new double[StrVer_M.Length]; double[] ResArc_Post_T = new double[StrVer_M.Length];


                    // The lintel is checked only on interior segments whose panel safety is below
                    // 1. Segment n maps to opening n-1, because segment 0 is the left overhang.
                    if (n_tratto > 0 && n_tratto < (num_tratti_v - 1) && valore_sic_tratto < 1)
                    {
                        var apertura = this.Aperture[n_tratto - 1];
                        if ((apertura.cerchiatura == 1) && (apertura.piedritti.esiste == 1))
                        {
                            // The lintel is checked with shear qL/2 and moment qL²/8; the same
                            // shear value is reused below as the tensile force.
                            Mmax_ApertPost_gr_ftd = Math.Abs(L_tratto * qv / 2);
                            Rd_ApertAnt_cor_arc = Math.Abs(L_tratto * L_tratto * qv / 8);

                            // The first and fourth calls pass zero forces and serve as reference
                            // results. The second call carries the shear and the third the moment.
                            ResArc_N = clFunctionsGen.calcola_cver_presso_flessione(ref apertura.architrave, 0, 0, 0, kmodp, gM, Norma);
                            ResArc_T = clFunctionsGen.calcola_cver_tag_tors(ref apertura.architrave, 0, Mmax_ApertPost_gr_ftd, 0, kmodp, gM, Norma);
                            ResArc_Post_N = clFunctionsGen.calcola_cver_presso_flessione(ref apertura.architrave, Rd_ApertAnt_cor_arc, 0, 0, kmodp, gM, Norma);
                            ResArc_Post_T = clFunctionsGen.calcola_cver_tag_tors(ref apertura.architrave, 0, 0, 0, kmodp, gM, Norma);

                            double MinGenArchitravi_1 = clFunctionsGen.MinMax(new double[] { ResArc_T[0], ResArc_N[0], ResArc_Post_T[0], ResArc_Post_N[0] })[1];

                            // The short-span cutoff compares against the slab-beam height, not the
                            // lintel's.
                            if (1000.0 * L_tratto <= cordolo_solaio.h)
                            //se la lunghezza del tratto è minore dell'altezza del cordolo non lo facciamo lavorare
                            {
                                MinGenArchitravi_1 = 0;
                            }

                            valore_sic_architravi = 1.0 / MinGenArchitravi_1;
                            if (MinGenArchitravi_1 == 0)
                            {
                                valore_sic_architravi = 999;
                            }

                            // Each reciprocal ratio below lowers one lintel coefficient: slot 2
                            // takes shear, slot 1 takes bending and slot 3 takes tension. A zero
                            // ratio counts as 999.
                            Vd = 1 / ResArc_T[0];
                            if (ResArc_T[0] == 0)
                            {
                                Vd = 999;
                            }

                            // Column 1 of the opening table takes the first shear result and
                            // column 2 the second; column 0 takes the lintel's overall value.
                            ListVer1[n_tratto - 1, 1] = Math.Round(Vd, 3);
                            // Coefficients still at -1 from the reset are raised to 999 before the
                            // Math.Min updates.
                            for (int as_k = 0; as_k < apertura.architrave.coeff_sicurezza_SLU.Length; as_k++)
                            {
                                if (apertura.architrave.coeff_sicurezza_SLU[as_k] == -1)
                                {
                                    apertura.architrave.coeff_sicurezza_SLU[as_k] = 999;
                                }
                                if (apertura.piedritti.coeff_sicurezza_SLU[as_k] == -1)
                                {
                                    apertura.piedritti.coeff_sicurezza_SLU[as_k] = 999;
                                }
                            }
                            apertura.architrave.coeff_sicurezza_SLU[2] = Math.Min(apertura.architrave.coeff_sicurezza_SLU[2], Vd);

                            Vd = 1 / ResArc_Post_T[0];
                            if (ResArc_Post_T[0] == 0)
                            {
                                Vd = 999;
                            }
                            ListVer1[n_tratto - 1, 2] = Math.Round(Vd, 3);
                            apertura.architrave.coeff_sicurezza_SLU[2] = Math.Min(apertura.architrave.coeff_sicurezza_SLU[2], Vd);

                            Vd = 1 / ResArc_N[0];
                            if (ResArc_N[0] == 0)
                            {
                                Vd = 999;
                            }
                            apertura.architrave.coeff_sicurezza_SLU[1] = Math.Min(apertura.architrave.coeff_sicurezza_SLU[1], Vd);
                            Vd = 1 / ResArc_Post_N[0];
                            if (ResArc_Post_N[0] == 0)
                            {
                                Vd = 999;
                            }
                            apertura.architrave.coeff_sicurezza_SLU[1] = Math.Min(apertura.architrave.coeff_sicurezza_SLU[1], Vd);

                            //calcolo in Mpa Tensione trazione
                            N_Applicato_apertAnterio = Math.Abs(Mmax_ApertPost_gr_ftd);
                            double f_com = apertura.architrave_Aapp();
                            // The tensile stress is the shear-derived force divided by the lintel
                            // area from architrave_Aapp. Its safety is the resistance gam·fck_app
                            // over that stress.
                            tens_trd_kmod = N_Applicato_apertAnterio / f_com;
                            ftrd = gam * apertura.fck_app();
                            Vd = ftrd / tens_trd_kmod;
                            if (tens_trd_kmod == 0)
                            {
                                Vd = 999;
                            }

                            apertura.architrave.coeff_sicurezza_SLU[3] = Math.Min(apertura.architrave.coeff_sicurezza_SLU[3], Vd);
                            valore_sic_architravi = Math.Min(valore_sic_architravi, Vd);

                            // Slot 0 keeps the lintel's overall minimum across all combinations.
                            apertura.architrave.coeff_sicurezza_SLU[0] = Math.Min(apertura.architrave.coeff_sicurezza_SLU[0], valore_sic_architravi);

                            // The opening's own slot and the overall slot 0 both keep the lowest
                            // lintel value seen.
                            status_verifica_cerchiature[n_tratto] = Math.Min(status_verifica_cerchiature[n_tratto], valore_sic_architravi);


                            status_verifica_cerchiature[0] = Math.Min(status_verifica_cerchiature[0], valore_sic_architravi);
                            ListVer1[n_tratto - 1, 0] = Math.Round(valore_sic_architravi, 3);

                            // The lintel governs only when it is safer than both the panel and the
                            // slab beam. If it is checked, it replaces a cerchiat of 1.
                            if (valore_sic_architravi > valore_sic_tratto && valore_sic_architravi > valore_sic_cordolo_solaio)
                            {
                                cerchiat = 2;

                            }

                        }
                    }  // fine  if n_tratto > 0 && n_tratto < tot_tratti_v - 1
                    //controllo finale
                    int val_ver_cerchiatura = cerchiat;
                    // The governing value follows cerchiat: 0 is the panel, 1 the slab beam, 2 the
                    // lintel.
                    double valore_sic = valore_sic_tratto;
                    if (val_ver_cerchiatura == 1)
                    {
                        valore_sic = valore_sic_cordolo_solaio;
                    }
                    if (val_ver_cerchiatura == 2)
                    {
                        valore_sic = valore_sic_architravi;
                    }



                    // Columns 0–4 hold governing value, combination number, kmod, gM and governing
                    // element. Columns 5–19 hold that element's forces and results, and 20–22 the
                    // three safety values. Column 23 holds the shear safety, 24 the bending safety
                    // and 25 the length.
                    ListVer[n_tratto, 0] = Math.Round(valore_sic, 3);
                    ListVer[n_tratto, 1] = soll_app.numero;
                    ListVer[n_tratto, 2] = kmodp;
                    ListVer[n_tratto, 3] = gM;
                    ListVer[n_tratto, 4] = cerchiat;
                    if (cerchiat == 0)
                    {
                        ListVer[n_tratto, 5] = Math.Round(V_sez, 1);
                        ListVer[n_tratto, 6] = Math.Round(StrVer_T[6], 1);
                        ListVer[n_tratto, 7] = Math.Round(StrVer_T[8], 1);
                        ListVer[n_tratto, 8] = Math.Round(M_sez, 1);
                        ListVer[n_tratto, 9] = Math.Round(StrVer_M[0], 2);
                        ListVer[n_tratto, 10] = Math.Round(StrVer_M[4], 2);
                        ListVer[n_tratto, 11] = Math.Round(V_Apert_sez, 1);
                        ListVer[n_tratto, 12] = Math.Round(StrVer_ApertAn_T[6], 1);
                        ListVer[n_tratto, 13] = Math.Round(StrVer_ApertAn_T[8], 1);
                        ListVer[n_tratto, 14] = Math.Round(M_Apert_sez, 1);
                        ListVer[n_tratto, 15] = Math.Round(StrVer_ApertAn_M[0], 2);
                        ListVer[n_tratto, 16] = Math.Round(StrVer_ApertAn_M[4], 2);
                        ListVer[n_tratto, 17] = 0;
                        ListVer[n_tratto, 18] = 0;
                        ListVer[n_tratto, 19] = 0;
                        Vd = 999;
                        // The shear and bending safeties use the larger of each pair of ratios, so
                        // the worse check sets the column. With no positive ratio the column reads
                        // 999.
                        if (Math.Max(StrVer_T[0], StrVer_ApertAn_T[0]) > 0)
                        {
                            Vd = 1 / Math.Max(StrVer_T[0], StrVer_ApertAn_T[0]);
                        }
                        ListVer[n_tratto, 23] = Math.Round(Vd, 2);
                        Vd = 999;
                        if (Math.Max(StrVer_M[0], StrVer_ApertAn_M[0]) > 0)
                        {
                            Vd = 1 / Math.Max(StrVer_M[0], StrVer_ApertAn_M[0]);
                        }
                        ListVer[n_tratto, 24] = Math.Round(Vd, 2);
                    }
                    if (cerchiat == 1)
                    {
                        ListVer[n_tratto, 5] = Math.Round(mod_v, 2);
                        ListVer[n_tratto, 6] = Math.Round(StrVerCordolo_T[6], 3);
                        ListVer[n_tratto, 7] = Math.Round(StrVerCordolo_T[8], 3);
                        ListVer[n_tratto, 8] = Math.Round(Mmax_cordolo_solaio_gr, 2);
                        ListVer[n_tratto, 9] = Math.Round(StrVerCordolo_M[0], 3);
                        ListVer[n_tratto, 10] = Math.Round(StrVerCordolo_M[4], 3);
                        ListVer[n_tratto, 11] = Math.Round(V_Apert_gr, 2);
                        ListVer[n_tratto, 12] = Math.Round(StrVerCordolo_ApertAn_T[6], 3);
                        ListVer[n_tratto, 13] = Math.Round(StrVer_ApertAn_T[8], 1);
                        ListVer[n_tratto, 14] = Math.Round(Mmax_Apert_gr, 2);
                        ListVer[n_tratto, 15] = Math.Round(StrVerCordolo_ApertAn_M[0], 3);
                        ListVer[n_tratto, 16] = Math.Round(StrVerCordolo_ApertAn_M[4], 3);
                        ListVer[n_tratto, 17] = 0;
                        ListVer[n_tratto, 18] = 0;
                        ListVer[n_tratto, 19] = 0;

                        Vd = 999;
                        if (Math.Max(StrVerCordolo_T[0], StrVerCordolo_ApertAn_T[0]) > 0)
                        {
                            Vd = 1 / Math.Max(StrVerCordolo_T[0], StrVerCordolo_ApertAn_T[0]);
                        }
                        ListVer[n_tratto, 23] = Math.Round(Vd, 2);
                        Vd = 999;
                        if (Math.Max(StrVerCordolo_M[0], StrVerCordolo_ApertAn_M[0]) > 0)
                        {
                            Vd = 1 / Math.Max(StrVerCordolo_M[0], StrVerCordolo_ApertAn_M[0]);
                        }
                        ListVer[n_tratto, 24] = Math.Round(Vd, 2);

                    }
                    if (cerchiat == 2)
                    {

                        // For the lintel, column 5 holds the shear passed to the check. Columns 8
                        // to 13 are zeroed because those checks do not apply.
                        ListVer[n_tratto, 5] = Math.Round(Mmax_ApertPost_gr_ftd, 1);
                        ListVer[n_tratto, 6] = Math.Round(ResArc_T[6], 1);//V1 applicato
                        ListVer[n_tratto, 7] = Math.Round(ResArc_T[8], 1);
                        ListVer[n_tratto, 8] = 0;
                        ListVer[n_tratto, 9] = 0;
                        ListVer[n_tratto, 10] = 0;
                        ListVer[n_tratto, 11] = 0;
                        ListVer[n_tratto, 12] = 0;
                        ListVer[n_tratto, 13] = 0;
                        ListVer[n_tratto, 14] = Math.Round(Rd_ApertAnt_cor_arc, 1);
                        ListVer[n_tratto, 15] = Math.Round(ResArc_Post_N[0], 2);
                        ListVer[n_tratto, 16] = Math.Round(ResArc_Post_N[4], 2);
                        ListVer[n_tratto, 17] = Math.Round(N_Applicato_apertAnterio, 1); //N applicato verifica apertura anteriore a trazione/compressione
                        ListVer[n_tratto, 18] = Math.Round(tens_trd_kmod, 1); //sigmaT applicato
                        ListVer[n_tratto, 19] = Math.Round(ftrd, 1); //sigmaT res
                        Vd = 999;
                        if (ResArc_T[0] > 0)
                        {
                            Vd = 1 / ResArc_T[0];
                        }
                        ListVer[n_tratto, 23] = Math.Round(Vd, 2);
                        Vd = 999;
                        if (ResArc_Post_N[0] > 0)
                        {
                            Vd = 1 / ResArc_Post_N[0];
                        }
                        ListVer[n_tratto, 24] = Math.Round(Vd, 2);
                        ListVer[n_tratto, 25] = Math.Round(L_tratto, 0);
                    }
                    ListVer[n_tratto, 20] = Math.Round(valore_sic_tratto, 2);
                    ListVer[n_tratto, 21] = Math.Round(valore_sic_cordolo_solaio, 2);
                    ListVer[n_tratto, 22] = Math.Round(valore_sic_architravi, 2);
                    ListVer[n_tratto, 25] = Math.Round(L_tratto, 0);
                    // Slot n+1 keeps the segment's minimum across combinations, and slot 0 the
                    // minimum over all segments so far.
                    status_verifica_architravi[n_tratto + 1] = Math.Min(status_verifica_architravi[n_tratto + 1], valore_sic);
                    status_verifica_architravi[0] = Math.Min(status_verifica_architravi[n_tratto + 1], status_verifica_architravi[0]);
                    min_tmp = Math.Min(min_tmp, valore_sic);
                } //tratti Sollecitazioni
                // The first combination, or any with a lower minimum, becomes the reference. Its
                // table is copied into ListVerSism shifted one column right, and min_val takes its
                // minimum.
                if ((soll_app.numero == 1) || (min_tmp < min_val))
                {
                    for (int x = 0; x < (ListVer.GetLength(1)); x++)
                    {
                        for (int y = 0; y < num_tratti_v; y++)
                        {
                            ListVerSism[y, x + 1] = ListVer[y, x];
                        }
                    }
                    // ListVerSism[0,0] takes the running minimum over every segment checked so
                    // far, not only this combination's.
                    ListVerSism[0, 0] = status_verifica_architravi[0];
                    min_val = min_tmp;
                }
                // A combination is marked "ok" only when min_val is strictly above 1, so exactly 1
                // gives "ko".
                if (min_val > 1)
                {
                    ((XmlElement)xTmp).SetAttribute("status", "ok");
                }
                else
                {

                    ((XmlElement)xTmp).SetAttribute("status", "ko");
                }



            }//raggruppamento
            #endregion verifiche_taglio_flessione_trazione

            // This is ListVerSism[0,0]. It stays 0 when no combination was processed, and then the
            // lintel values are left as they are.
            double verifica_archi_sbalzi = ListVer_architravi_sbalzi[0][0, 0];
            if (verifica_archi_sbalzi >= 1)
            {
                foreach (clApertura Ap in Aperture)
                {
                    if (Ap.architrave == null || Ap.piedritti == null) continue; // opening without lintel and jambs
                    for (int z_u = 0; z_u < Ap.architrave.coeff_sicurezza_SLU.Length; z_u++)
                    {
                        // When the strip passes, every lintel and jamb coefficient is raised to at
                        // least the strip's value.
                        Ap.architrave.coeff_sicurezza_SLU[z_u] = Math.Max(verifica_archi_sbalzi, Ap.architrave.coeff_sicurezza_SLU[z_u]);
                        Ap.piedritti.coeff_sicurezza_SLU[z_u] = Math.Max(verifica_archi_sbalzi, Ap.piedritti.coeff_sicurezza_SLU[z_u]);
                    }
                }
            }

            // The overall slot is overwritten with the returned minimum, and the wall-wide status
            // can only go down.
            this.status_verifica_architravi[0] = min_val;
            this.status_verifica_gen = Math.Min(this.status_verifica_gen, min_val);
            return min_val;
        }

        /// <summary>
        /// Returns -1 for any app_ini and app_fin without reading them or any wall state.
        /// </summary>
        public double verifica_cordoli_solai(int app_ini, int app_fin)
        {
            return -1;
        }



        /// <summary>
        /// Checks a log-house wall against out-of-plane seismic load using a bending check and a
        /// half-height shear check. It returns the lower safety value, capped at 999. It returns
        /// 999 when num_archivio_std is -2 and 0 when the wall has no "tag-sovr_parete" load.
        /// </summary>
        public double verifica_sisma_ortogonale_LH(double AgSg, double H, double qa)
        {
            double kmodp, gM;
            double old_val = 999;
            double min_val = 999;

            this.status_verifica_SisOrt = 999;

            // status_verifica_SisOrt has already been reset to 999, so this exit leaves it there.
            if (this.num_archivio_std == -2)
            {
                return 999;
            }

            var xPar = this.xVerifiche.SelectSingleNode("sisma_ortogonale"); //nodo iniziale verifiche
            if (xPar == null)
            {
                xPar = this.xVerifiche.OwnerDocument.CreateElement("sisma_ortogonale");
                this.xVerifiche.AppendChild(xPar);
                ((XmlElement)xPar).SetAttribute("cl_serv", this.classe_servizio.ToString());
                ((XmlElement)xPar).SetAttribute("norma", NOrme[this.Norma]);
                ((XmlElement)xPar).SetAttribute("UM", "kN");
            }
            xPar.InnerText = "";



            // zeta is the elevation of the wall's mid-height: its base z plus half its height.
            double zeta = this.Pin[2] + (this.h / 2);
            clSovraccarico sovr_completo_car = clFunctionsGen.func_find_sovraccarico("tag-sovr_parete", 0, ref this.carichi);
            if (sovr_completo_car == null)
            {
                // This exit comes after the sisma_ortogonale node is cleared and before the result
                // list is rebuilt.
                return 0;
            }
            min_val = 0;
            this.ListVer_SismOrto = new List<double[,]>();
            // The table has one row per Arr_Lx entry, but only row 0 is filled.
            double[,] ListVer = new double[this.Arr_Lx.GetLength(0), 15];
            this.ListVer_SismOrto.Add(ListVer);
            double Cpp = sovr_completo_car.carico.carico_pp;
            if (Cpp == -1)
            {
                // A self-weight of -1 means none was entered; it is then derived from the wall
                // weight over its area, with the area divided by 1,000,000.
                Cpp = this.peso_proprio / (this.Area / 1000000.0);
            }
            double C1 = Cpp + sovr_completo_car.carico.carico_perm + sovr_completo_car.carico.carico_var * sovr_completo_car.carico.carico_psivar;
            // Example: zeta 1500 and H 6 give 3·(1 + 1500/6000) − 0.5 = 3.25. With AgSg 0.2 that
            // makes Se 0.65, since the factor is never taken below 1.
            double Psi = 3 * (1 + zeta / (1000 * H)) - 0.5;
            double Se = Math.Max(1.0, Psi) * AgSg;
            double Q = Se * C1 / qa;
            double MAX_He = Math.Max(this.loghouse.Carichi_Orto_max[2], this.trave.h);
            // Exterior walls use the larger of the stored out-of-plane height and the log height;
            // interior walls use the log height alone.
            if (this.esterna == 0) //interna
            {
                MAX_He = this.trave.h;
            }
            double Q1 = MAX_He * Q;
            double MAX_Z_princ = this.loghouse.Carichi_Orto_max[1];
            // Simply supported moment over the span Carichi_Orto_max[1]. Example: a span of 4000
            // gives 4000²/8e6 = 2, so MMax = 2·Q1.
            double MMax = Q1 * MAX_Z_princ * MAX_Z_princ / 8000000;

            gM = clFunctionsGen.gammaM(Norma, "", colonna2018, 1, gM_sism_2018, 0);
            if (gM_sism_2018 > 0)
            {
                gM = gM_sism_2018;
            }
            // These lines write back to the FC and LC fields: FC at or below 0 becomes 1, and LC
            // below 1 becomes 0.
            if (FC <= 0)
            {
                FC = 1;
            }
            if (LC < 1)
            {
                LC = 0;
            }
            if ((LC > 0) && (FC > 0))
            {
                gM = gM * FC;
            }

            // kmod uses load duration 4 for this seismic check.
            kmodp = kmod(0, this.classe_servizio, 4);

            this.loghouse.trave.inst_calcola_parametri();
            // MMax is passed as the second moment argument of the bending check.
            double[] res_fless = clFunctionsGen.calcola_cver_presso_flessione(ref this.loghouse.trave, 0.0, MMax, 0.0, kmodp, gM, Norma);

            Psi = this.loghouse.trave.inst_Kmy;

            // The bending ratio is scaled by the log's inst_Kmy before inversion. A zero product
            // gives infinity, which the cap turns into 999.
            min_val = 1 / (res_fless[0] * Psi);
            min_val = Math.Min(999, min_val);
            // The shear check uses half the log height. The full height of loghouse.trave.h is
            // put back right after the shear check.
            double h_intera = this.loghouse.trave.h;
            // If the shear call throws, the log height is not put back.
            double h_mezzi = this.loghouse.trave.h / 2.0;
            this.loghouse.trave.h = h_mezzi;


            // Shear at the support is Q1 times the span, divided by 1000.
            double Vx_z_princ = Q1 * MAX_Z_princ / 1000;


            double[] res_tag = clFunctionsGen.calcola_cver_tag_tors(ref this.loghouse.trave, Vx_z_princ, 0, 0, kmodp, gM, Norma);
            this.loghouse.trave.h = h_intera;
            double Presso_flMin1 = 1 / (res_tag[0]);
            if (res_tag[0] == 0)
            {
                Presso_flMin1 = 999;
            }
            // gV keeps the bending-only value for the table before min_val takes the shear result
            // into account.
            double gV = min_val;
            if (Presso_flMin1 < min_val)
            {
                min_val = Presso_flMin1;
            }
            // Row 0 holds governing value, kmod and gM, then span, line load and moment. Next come
            // bending output element 5, bending safety, shear force, shear ratio and shear safety.
            ListVer[0, 0] = min_val;
            ListVer[0, 1] = 0;
            ListVer[0, 2] = kmodp;
            ListVer[0, 3] = gM;
            ListVer[0, 4] = 1;
            ListVer[0, 4] = 1;
            ListVer[0, 6] = MAX_Z_princ;
            ListVer[0, 7] = Q1;
            ListVer[0, 8] = MMax;
            ListVer[0, 9] = res_fless[5];
            ListVer[0, 10] = Math.Round(gV, 2);
            ListVer[0, 11] = Math.Round(Vx_z_princ, 2);
            ListVer[0, 12] = Math.Round(res_tag[0], 2);
            ListVer[0, 13] = Math.Round(Presso_flMin1, 2);



            // old_val starts at 999, so this keeps the result at or below 999.
            if (min_val < old_val)
            {
                old_val = min_val;
            }
            this.status_verifica_SisOrt = old_val;

            // The wall-wide status only goes down, combining this check with every other.
            this.status_verifica_gen = Math.Min(this.status_verifica_gen, this.status_verifica_SisOrt);

            return old_val;

        }

        #endregion verifiche
    }
}
