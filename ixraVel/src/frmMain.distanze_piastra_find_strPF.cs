/*
 * Checks the spacing and edge distances of the holes in a steel plate against minimum and maximum
 * limits, then writes the result into a joint's XML data and message log. It also provides lookup
 * helpers that find joint objects by number or by tag prefix. For the platform-frame structure it
 * moves grid lines and the walls tied to them, redraws the affected elements, and groups collinear
 * walls. It can also add, duplicate and delete floors and copy walls from the floor below. Much of
 * this shares the form-level state `struttura_platformframe`, the mode string `Glob_mode`, the
 * drawing controls `VD1`/`VD2` and the toolbar view toggles. Floor and wall edits end with
 * optional refreshes of the level tree, the tree view and the property grid.
 */
using System;
using System.IO.Ports;
using System.Linq;

using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System.Resources;
using System.Media;
using System.DirectoryServices;
using Microsoft.Win32;

using ixraVel;
using AxVDProLib5;


namespace ixraVel
{
     public partial class frmMain : Form
     {
          
          #region verifica_fori_piastre

          /// <summary>
          /// Checks one drilling pattern of a plate against limits computed for the joint's norm.
          /// It appends a "verifica_distanze_piastra" element to unione.xData and logs detail and
          /// summary messages under a tag built from the joint, plate and pattern numbers. It sets
          /// piastra.dist_status to 1 when everything passes and to 0 when anything fails. When
          /// foratura is null, the plate's only pattern is used.
          /// </summary>
          private void func_verifica_distanze_piastra(ref clUnione unione, clPiastra piastra, clForatura foratura)
          {
               if (unione == null)
                    return;
               if (piastra == null)
                    return;
               // With no pattern given, a plate that has zero patterns or several patterns gives
               // no single choice, so the check is skipped.
               if (foratura == null && piastra.Forature.Count != 1)
                    return;
               if (foratura == null)
                    foratura = piastra.Forature[0];
               if (foratura == null)
                    return;
               // The product is zero when the pattern is flagged absent (esiste == 0) or has no
               // holes; in both cases there is nothing to measure.
               if (foratura.esiste * foratura.Fori.Count == 0)
                    return;

               // A plate status of -1 stops the check before any message or XML is written, so the
               // plate keeps its previous results.
               if (piastra.dist_status == -1) return;


               string err_smg;
               // Gives a tag such as "Verifica_distanze_piastra_3_p2_f1" for joint 3, plate 2,
               // pattern 1. The removal on the next line deletes messages left under this tag by
               // an earlier run of the same check, so repeated checks don't stack duplicates.
               string nodeTag = "Verifica_distanze_piastra_" + unione.numero.ToString() + "_p" 
                    + piastra.numero.ToString() + "_f" + foratura.numero.ToString();
               clFunctionsGen.xml_remove_nodes(unione.xMessaggi, nodeTag, "");
               err_smg = piastra.nome;
               if (piastra.descrizione != "" && piastra != null) 
                    err_smg = piastra.descrizione;

               // This is the title shared by all messages of this check. The pattern number is
               // appended only when the plate has more than one pattern.
               string memo_rtf_f = "dati verifica dist. e inter. minimi fori ";
               if (piastra.descrizione != "")
                    memo_rtf_f += piastra.descrizione;
               else
                    memo_rtf_f += "piastra n. " + piastra.numero.ToString();
               if (piastra.Forature.Count > 1 && foratura != null)
                    memo_rtf_f += " (foratura n. " + foratura.numero.ToString() + ")";
               
               // status switches to "NON VERIFICA" as soon as any single check fails. memo_rtf_par
               // collects one "\n     - " bullet per failure for the final summary.
               string status = "VERIFICA";
               string memo_rtf = "controlli";
               string memo_rtf_par = "";
               string sep = "\n     - ";
               // Set only when a failure comes from exceeding a maximum limit. It triggers a note
               // in the summary about restricting the check to minima.
               bool dist_max_fuori_range = false;


               // The label for the XML node is the description, or "piastra n.<numero>" when the
               // description is empty or null.
               string str_nodePiastra = piastra.descrizione;
               if (str_nodePiastra == "" || str_nodePiastra == null)
                    str_nodePiastra = "piastra n." + piastra.numero.ToString();

               // Both calls must run before the limit arrays are read below. They fill the
               // pattern's min/max arrays (index 0 shown as min, index 1 as max in the messages)
               // and the plate's measured distances dist_a1_p1 to dist_a4_e2.
               piastra.calcola_distanza_min_fori(unione.Norma, unione.piastre_esposizione_fori);
               clFunctionsGen.piastra_calcola_distanze_minime_fori_da_bordi(piastra, foratura.numero, true, false);

               // Each pitch limit is the smaller of the tension and compression values, rounded to
               // a whole number. For example, a tension value of 62.4 and a compression value of
               // 55.6 give a limit of 56.
               double dist_traz_long_min_0 = System.Math.Round(System.Math.Min(foratura.piastra_p_traz_long[0],
                 foratura.piastra_p_compr_long[0]), 0);
               double dist_traz_trasv_min_0 = System.Math.Round(System.Math.Min(foratura.piastra_p_traz_trasv[0],
                    foratura.piastra_p_compr_trasv[0]), 0);
               double dist_a_long_min_0 = System.Math.Round(System.Math.Min(foratura.piastra_a_long[0],
                    foratura.piastra_a_long[0]), 0);
               double dist_a_trasv_min_0 = System.Math.Round(System.Math.Min(foratura.piastra_a_trasv[0],
                    foratura.piastra_a_trasv[0]), 0);

               // The maximum limits are built the same way from index 1, again taking the smaller
               // of the tension and compression values.
               double dist_traz_long_min_1 = System.Math.Round(System.Math.Min(foratura.piastra_p_traz_long[1],
                    foratura.piastra_p_compr_long[1]), 0);
               double dist_traz_trasv_min_1 = System.Math.Round(System.Math.Min(foratura.piastra_p_traz_trasv[1],
                    foratura.piastra_p_compr_trasv[1]), 0);
               double dist_a_long_min_1 = System.Math.Round(System.Math.Min(foratura.piastra_a_long[1],
                    foratura.piastra_a_long[1]), 0);
               double dist_a_trasv_min_1 = System.Math.Round(System.Math.Min(foratura.piastra_a_trasv[1],
                    foratura.piastra_a_trasv[1]), 0);


               // dist_e_min_calc ends up as the largest of the four rounded edge limits, index 0
               // and 1, long and trasv. For example, 30, 25, 120 and 100 give 120.
               piastra.dist_e_min_calc = System.Math.Max(dist_a_long_min_0, dist_a_trasv_min_0);
               piastra.dist_e_min_calc = System.Math.Max(piastra.dist_e_min_calc, dist_a_long_min_1);
               piastra.dist_e_min_calc = System.Math.Max(piastra.dist_e_min_calc, dist_a_trasv_min_1);


               // scrittura xml -----------------------------------
               if (foratura.esiste == 0 || foratura.Fori.Count == 0) return;

               XmlNode xmlNodePiastra;
               // One element holds the rounded measured distances and limits of this plate. Its
               // "status" attribute is added only after all checks below have run.
               xmlNodePiastra = unione.XmlDoc.CreateElement("verifica_distanze_piastra");
               unione.xData.AppendChild(xmlNodePiastra);
               ((XmlElement)xmlNodePiastra).SetAttribute("numero", piastra.numero.ToString());
               ((XmlElement)xmlNodePiastra).SetAttribute("descrizione", str_nodePiastra);
               ((XmlElement)xmlNodePiastra).SetAttribute("d", foratura.d.ToString());
               ((XmlElement)xmlNodePiastra).SetAttribute("dist_a1_p1", System.Math.Round(piastra.dist_a1_p1, 0).ToString());
               ((XmlElement)xmlNodePiastra).SetAttribute("dist_a2_p2", System.Math.Round(piastra.dist_a2_p2, 0).ToString());
               ((XmlElement)xmlNodePiastra).SetAttribute("dist_a3_e1", System.Math.Round(piastra.dist_a3_e1, 0).ToString());
               ((XmlElement)xmlNodePiastra).SetAttribute("dist_a4_e2", System.Math.Round(piastra.dist_a4_e2, 0).ToString());
               ((XmlElement)xmlNodePiastra).SetAttribute("piastra_p_traz_long_0", dist_traz_long_min_0.ToString());
               ((XmlElement)xmlNodePiastra).SetAttribute("piastra_p_traz_long_1", dist_traz_long_min_1.ToString());
               ((XmlElement)xmlNodePiastra).SetAttribute("piastra_p_traz_trasv_0", dist_traz_trasv_min_0.ToString());
               ((XmlElement)xmlNodePiastra).SetAttribute("piastra_p_traz_trasv_1", dist_traz_trasv_min_1.ToString());
               ((XmlElement)xmlNodePiastra).SetAttribute("piastra_a_long_0", dist_a_long_min_0.ToString());
               ((XmlElement)xmlNodePiastra).SetAttribute("piastra_a_long_1", dist_a_long_min_1.ToString());
               ((XmlElement)xmlNodePiastra).SetAttribute("piastra_a_trasv_0", dist_a_trasv_min_0.ToString());
               ((XmlElement)xmlNodePiastra).SetAttribute("piastra_a_trasv_1", dist_a_trasv_min_1.ToString());

               // The first two log lines carry the plate label, then the measured p1 with its
               // unrounded min and max limits.
               err_smg = " - piastra : " + str_nodePiastra;
               unione.xml_add_msg(err_smg, nodeTag, memo_rtf_f, memo_rtf);

               err_smg = "p1 / min / max : " + piastra.dist_a1_p1.ToString()
                    + " / " + foratura.piastra_p_traz_long[0].ToString()
                    + " / " + foratura.piastra_p_traz_long[1].ToString() + " mm ";
               err_smg += "interasse fori";
               unione.xml_add_msg(err_smg, nodeTag, memo_rtf_f, memo_rtf);

               // A negative edge distance means holes lie beyond the plate edge. This alone fails
               // the check, whatever the limits are.
               if (piastra.dist_a3_e1 < 0 || piastra.dist_a4_e2 < 0)
               {
                    status = "NON VERIFICA";
                    err_smg = "alcuni fori fuoriescono dal perimetro della piastra";
                    memo_rtf_par = memo_rtf_par + sep + err_smg;
               }

               double temp;
               // For circular patterns (option above 1), both pitches are overwritten with the
               // smaller of a1_min and a2_min before they are compared. The XML attributes and the
               // p1 log line above therefore still show the values from before this replacement.
               if (foratura.foratura_circolare_opt > 1)
               {
                    temp = System.Math.Min(foratura.Foratura_circolare.a1_min, foratura.Foratura_circolare.a2_min);
                    piastra.dist_a1_p1 = temp;
                    piastra.dist_a2_p2 = temp;
               }

               // p1 is compared only when numero_file_trasv is above 1. The upper bound applies
               // only when piastre_verifica_dist_max is 1. For example, p1 = 50 against a minimum
               // of 56 fails with the "< p1 minimo" message.
               if (foratura.numero_file_trasv > 1)
               {
                    if ((piastra.dist_a1_p1 < dist_traz_long_min_0) || (piastra.dist_a1_p1 > dist_traz_long_min_1
                         && unione.piastre_verifica_dist_max == 1))
                    {
                         status = "NON VERIFICA";
                         err_smg = "";
                         if (piastra.dist_a1_p1 < dist_traz_long_min_0)
                              err_smg = "interasse p1 = " + piastra.dist_a1_p1.ToString()
                                   + " < p1 minimo = " + dist_traz_long_min_0.ToString();
                         // If both inner tests held, the maximum message would overwrite the
                         // minimum one, since err_smg is reassigned rather than appended.
                         if (piastra.dist_a1_p1 > dist_traz_long_min_1 && unione.piastre_verifica_dist_max == 1)
                         {
                              err_smg = "interasse a1 = " + piastra.dist_a1_p1.ToString()
                                   + " > p1 max = " + dist_traz_long_min_1.ToString();
                              dist_max_fuori_range = true;
                         }
                         memo_rtf_par = memo_rtf_par + sep + err_smg;
                    }
               }

               err_smg = "p2 / min / max : " + piastra.dist_a2_p2.ToString()
                    + " / " + foratura.piastra_p_traz_trasv[0].ToString()
                    + " / " + foratura.piastra_p_traz_trasv[1].ToString() + " mm ";
               err_smg += "distanza file, minima e massima";
               unione.xml_add_msg(err_smg, nodeTag, memo_rtf_f, memo_rtf);

               // p2 follows the same scheme as p1, gated on numero_file_long above 1. Setting
               // status after the message is built gives the same outcome.
               if (foratura.numero_file_long > 1)
               {

                    // The measured p2 is rounded only for display in the message; the comparison
                    // uses the unrounded value against the rounded limits.
                    if ((piastra.dist_a2_p2 < dist_traz_trasv_min_0)
                         || (piastra.dist_a2_p2 > dist_traz_trasv_min_1 && unione.piastre_verifica_dist_max == 1))
                    {
                         err_smg = "";
                         if (piastra.dist_a2_p2 < dist_traz_trasv_min_0)
                              err_smg = "interasse p1 = " + System.Math.Round(piastra.dist_a2_p2, 0).ToString()
                                   + " < p2 minimo = " + dist_traz_trasv_min_0.ToString();
                         if (piastra.dist_a2_p2 > dist_traz_trasv_min_1 && unione.piastre_verifica_dist_max == 1)
                         {
                              err_smg = "interasse a2 = " + System.Math.Round(piastra.dist_a2_p2, 0).ToString()
                                   + " > p2 max = " + dist_traz_trasv_min_1.ToString();
                              dist_max_fuori_range = true;
                         }
                         status = "NON VERIFICA";
                         memo_rtf_par = memo_rtf_par + sep + err_smg;
                    }
               }

               err_smg = "e1 / min / max : " + piastra.dist_a3_e1.ToString() + " / "
                    + foratura.piastra_a_long[0].ToString() + " / " + foratura.piastra_a_long[1].ToString() + " mm ";
               err_smg += "distanza dal bordo laterale della piastra";
               unione.xml_add_msg(err_smg, nodeTag, memo_rtf_f, memo_rtf);

               // In C#, && binds tighter than ||, so this reads: below the minimum, or above the
               // maximum while the maximum check is enabled. That is the same logic as the
               // parenthesised tests above.
               if (piastra.dist_a3_e1 < dist_a_long_min_0 || piastra.dist_a3_e1 > dist_a_long_min_1
                    && unione.piastre_verifica_dist_max == 1)
               {
                    err_smg = "";
                    if (piastra.dist_a3_e1 < dist_a_long_min_0)
                         err_smg = "distanza dal bordo e1 = " + System.Math.Round(piastra.dist_a3_e1)
                              + " < e1 minimo = " + dist_a_long_min_0.ToString();
                    if (piastra.dist_a3_e1 > dist_a_long_min_1 && unione.piastre_verifica_dist_max == 1)
                    {
                         err_smg = "distanza dal bordo e1 = " + System.Math.Round(piastra.dist_a3_e1, 0)
                              + " > e1 max = " + dist_a_long_min_1.ToString();
                         dist_max_fuori_range = true;
                    }
                    status = "NON VERIFICA";
                    memo_rtf_par = memo_rtf_par + sep + err_smg;
               }

               // The e2 check mirrors e1, using the transverse edge limits (piastra_a_trasv)
               // instead of the longitudinal ones.
               err_smg = "e2 | min |max : " + piastra.dist_a4_e2.ToString() + " / "
                    + foratura.piastra_a_trasv[0].ToString() + " / " + foratura.piastra_a_trasv[1].ToString() + " mm ";
               err_smg += "distanza dal bordo laterale della piastra";
               unione.xml_add_msg(err_smg, nodeTag, memo_rtf_f, memo_rtf);

               if (piastra.dist_a4_e2 < dist_a_trasv_min_0 || piastra.dist_a4_e2 > dist_a_trasv_min_1
                    && unione.piastre_verifica_dist_max == 1)
               {
                    err_smg = "";
                    if (piastra.dist_a4_e2 < dist_a_trasv_min_0)
                         err_smg = "distanza dal bordo e2 = " + System.Math.Round(piastra.dist_a4_e2)
                              + " < e2 minimo = " + dist_a_trasv_min_0.ToString();
                    if (piastra.dist_a4_e2 > dist_a_trasv_min_1 && unione.piastre_verifica_dist_max == 1)
                    {
                         err_smg = "distanza dal bordo e2 = " + System.Math.Round(piastra.dist_a4_e2, 0)
                              + " > e2 max = " + dist_a_trasv_min_1.ToString();
                         dist_max_fuori_range = true;
                    }
                    status = "NON VERIFICA";
                    memo_rtf_par = memo_rtf_par + sep + err_smg;
               }


               // The plate status is derived from the status text. Any text containing "non"
               // (case-insensitive) gives 0, so only a clean "VERIFICA" leaves 1.
               piastra.dist_status = 1;
               if (status.ToLower().Contains("non")) piastra.dist_status = 0;
               ((XmlElement)xmlNodePiastra).SetAttribute("status", status);
               err_smg = piastra.nome;
               if (piastra.descrizione != "" && piastra != null) err_smg = piastra.descrizione;
               // The summary holds the plate name, the final status and the bulleted failures. The
               // note about disabling maximum checks is added only when a maximum was exceeded.
               err_smg += " status verifica : " + status + memo_rtf_par;
               if (dist_max_fuori_range)
               {
                    err_smg += "\n(NOTA: è possibile e consigliabile disattivare la verifica delle distanze massime dei fori delle piastre:\n ";
                    err_smg += "'dati generali unione' -> 'par. verif. distanze fori piastre' -> 'ver. distanze' = solo minimi.)";
               }

               err_smg += "\n-----------------------------------------------";
               
               // With an empty description, the title simply ends with " : ".
               memo_rtf_f = memo_rtf_f + " : " + piastra.descrizione;

               // This containment test on the plate is independent of the distance checks. If it
               // fails, it forces status 0 even when every distance passed, and logs its own
               // message.
               bool flag_fori_ok = piastra.verifica_fori_interni();
               if (!flag_fori_ok)
               {
                    piastra.dist_status = 0;
                    err_smg = "Alcuni fori sono esterni alla piastra!";
                    unione.xml_add_msg_marked(err_smg, nodeTag, memo_rtf_f, "verifica", false);
               }

               // Failed summaries get a heading naming the plate. The last argument of
               // xml_add_msg_marked is true only for a failed plate.
               if (piastra.dist_status == 0) 
                    err_smg = "verifica dist. minime fori " + str_nodePiastra + ":\n" + err_smg;
                     
               if (piastra.dist_status == 1)
                    unione.xml_add_msg_marked(err_smg, nodeTag, memo_rtf_f, "verifica", false);
               else
                    unione.xml_add_msg_marked(err_smg, nodeTag, memo_rtf_f, "verifica", true);
          }
          
          #endregion verifica_fori_piastre
          

          

          #region associazioni_oggetti

          /// <summary>
          /// All lookups in this region return the first match in list order, or null when nothing
          /// matches. Here the match is an exact comparison of tag with voce.
          /// </summary>
          private clParametro func_Find_parametro(string voce, ref List<clParametro> Parametri)
          {
               clParametro parametro = Parametri.Find(p => p.tag == voce);
               return parametro;
          }

          /// <summary>
          /// The plate is found by number unless voce contains "tag-". In that case the number is
          /// ignored and the first plate whose tag starts with voce minus "tag-" wins. For example,
          /// "tag-P1" can return a plate tagged "P12" if it comes first.
          /// </summary>
          private clPiastra func_Find_piastra(string voce, int numero, ref List<clPiastra> Piastre)
          {
               clPiastra piastra = Piastre.Find(p => p.numero == numero);
               if (voce.Contains("tag-"))
               {
                    string tag = voce.Replace("tag-", "");
                    piastra = Piastre.Find(p => p.tag.StartsWith(tag));
               }
               return piastra;
          }

          /// <summary>
          /// There are three modes. A "tag-" voce matches by tag prefix. A voce whose first '|'
          /// field is "piano" matches walls on floor numero instead. Anything else, including an
          /// empty voce, keeps the match by wall number. If anything in the floor branch throws,
          /// the empty catch falls back to the number match.
          /// </summary>
          private clParete_PlatformFrame func_Find_paretePF(string voce, int numero, ref List<clParete_PlatformFrame> List)
          {
               clParete_PlatformFrame parete = List.Find(p => p.numero == numero);
               if ((voce.Contains("tag-")))
               {
                    string tag = voce.Replace("tag-", "");
                    parete = List.Find(p => p.tag.StartsWith(tag));
                    return parete;
               }
               if (voce != "" && !voce.Contains("tag-"))
               {
                    try
                    {
                         string[] stop = voce.Split('|');
                         if (stop[0] == "piano")
                         {
                              parete = List.Find(p => p.piano == numero);
                              return parete;
                         }
                    }
                    catch { }
               }
               return parete;
          }
          
          /// <summary>
          /// Connectors use the same rule as plates: match by number, or by tag prefix when voce
          /// contains "tag-".
          /// </summary>
          private clConnettore func_find_connettore(string voce, int numero, ref List<clConnettore> Connettori)
          {
               clConnettore connettore = Connettori.Find(p => p.numero == numero);
               if (voce.Contains("tag-"))
               {
                    string tag = voce.Replace("tag-", "");
                    connettore = Connettori.Find(p => p.tag.StartsWith(tag));
               }
               return connettore;
          }

          /// <summary>
          /// Openings are matched by number only; the first match or null is returned.
          /// </summary>
          private clApertura func_find_apertura(int numero, ref List<clApertura> Aperture)
          {
               clApertura apertura = Aperture.Find(a => a.numero == numero);
               return apertura;
          }

          private clSovraccarico func_find_sovraccarico(int numero, ref List<clSovraccarico> Sovraccarichi)
          {
               clSovraccarico sovraccarico = Sovraccarichi.Find(a => a.numero == numero);
               return sovraccarico;
          }

          /// <summary>
          /// Weld seams, welds and timber floors below all follow the plate rule: number first,
          /// replaced by a tag-prefix match when voce contains "tag-".
          /// </summary>
          private clSaldaturaCordone func_find_cordone(string voce, int numero, ref List<clSaldaturaCordone> Cordoni)
          {
               clSaldaturaCordone cordone = Cordoni.Find(p => p.numero == numero);
               if ((voce.Contains("tag-")))
               {
                    string tag = voce.Replace("tag-", "");
                    cordone = Cordoni.Find(p => p.tag.StartsWith(tag));
               }
               return cordone;
          }

          private clSaldatura func_find_saldatura(string voce, int numero, ref List<clSaldatura> Saldature)
          {
               clSaldatura saldatura = Saldature.Find(p => p.numero == numero);
               if (voce.Contains("tag-"))
               {
                    string tag = voce.Replace("tag-", "");
                    saldatura = Saldature.Find(p => p.tag.StartsWith(tag));
               }
               return saldatura;
          }
          
          private clSolaioLegno func_find_solaioLegno(string voce, int numero, ref List<clSolaioLegno> Solai)
          {
               clSolaioLegno solaio = Solai.Find(p => p.numero == numero);
               if (voce.Contains("tag-"))
               {
                    string tag = voce.Replace("tag-", "");
                    solaio = Solai.Find(p => p.tag.StartsWith(tag));
               }
               return solaio;
          }

          /// <summary>
          /// A nonzero numero takes precedence and is matched exactly. Otherwise a voce such as
          /// "classe|C24" returns the first material whose classe equals "C24". Any other voce
          /// returns null.
          /// </summary>
          private clMaterialeLegno func_Find_archivio_materiale_legno(string voce, int numero, ref List<clMaterialeLegno> Arch)
          {
            clMaterialeLegno mat = null;

            if (numero != 0)
            {
                mat = Arch.Find(l => l.numero == numero);
                return mat;
            }

            // se il numero di archivio non c'è si prende la prima della classe selezionata 
            if (voce.StartsWith("classe"))
            {
                mat = Arch.Find(l => l.classe == voce.Replace("classe|", ""));
                return mat;
            }

            return mat;
          }

          /// <summary>
          /// Joints, plate blocks and anchor blocks are matched by number only, returning the first
          /// match or null.
          /// </summary>
          private clUnione func_Find_unione(int numero, ref List<clUnione> List)
          {
               clUnione p = List.Find(pp => pp.numero == numero);
               return p;
          }

          private clBloccoPiastre func_Find_bloccoPiastre(int numero, ref List<clBloccoPiastre> List)
          {
               clBloccoPiastre p = List.Find(pp => pp.numero == numero);
               return p;
          }
          
          private clBloccoAncoraggio func_Find_bloccoAncoraggio(int numero, ref List<clBloccoAncoraggio> List)
          {
               clBloccoAncoraggio p = List.Find(pp => pp.numero == numero);
               return p;
          }
          
          #endregion


          
          #region class_funzioni

          private double[] func_calcola_distanza_Pto_pl(double[] Pto, double[,] VertexList, double d, int n_lato)
          {
               // The arguments pass through unchanged to clFunctionsGen.geom_distanza_Pto_pl,
               // which produces the result array.
               return clFunctionsGen.geom_distanza_Pto_pl(Pto, VertexList, d, n_lato);
          }

          /// <summary>
          /// Runs only in "struttura_PF" mode. First it points the walls that reference the grid
          /// line by number to this filo instance and rebuilds their geometry from the grid lines.
          /// Then it redraws the grid line, the affected walls and the affected columns according
          /// to the active view toggles.
          /// </summary>
          private void func_adegua_pareti_filo(ref clFilo filo, ref AxVDPro VD)
          {
               if (filo == null) return;
               if (Glob_mode != "struttura_PF") return;
               
               foreach (clParete_PlatformFrame p in struttura_platformframe.Pareti)
                    if (p.filo_in != null || p.filo_fin != null)
                    {
                         // The else-if means a wall with this grid line at both ends has only
                         // filo_in reassigned, but its geometry is still recomputed once.
                         if (p.filo_in != null && p.filo_in.numero == filo.numero)
                         {
                              p.filo_in = filo;
                              p.func_geometria_da_fili();
                         }
                         else if (p.filo_fin != null && p.filo_fin.numero == filo.numero)
                         {
                              p.filo_fin = filo;
                              p.func_geometria_da_fili();
                         }
                    }

               if (Glob_mode == "struttura_PF" && struttura_platformframe != null)
               {
                    double quota_fili = 0;
                    // In the 2D view the grid line is redrawn at height 0 (quota_fili).
                    if (tsb_strutturaPF_VD2_2D.Checked)
                         disegna_filofisso(ref VD, null, ref filo, true, quota_fili, false);
                    clParete_PlatformFrame p; 
                    foreach (clParete_PlatformFrame p0 in struttura_platformframe.Pareti)
                         if ((p0.filo_fin != null && p0.filo_fin.numero == filo.numero) || (p0.filo_in != null && p0.filo_in.numero == filo.numero))
                         {
                              // Plan drawing is limited to walls on the active floor while the 2D
                              // view is selected.
                              if ((tsb_strutturaPF_VD2_2D.Checked && p0.piano == struttura_platformframe.piano_attivo))
                              {
                                   p = p0;

                                   if (p0.num_archivio_std == -1) p.b = 1 * p.b;
                                   disegna_struttura_platform_frame_parete_pianta(ref p, ref struttura_platformframe, ref VD);
                              }
                              // The single-floor 3D view redraws only walls on the active floor;
                              // the all-floors view redraws every wall tied to the grid line.
                              if ((tsb_strutturaPF_VD2_3D_1piano.Checked && p0.piano == struttura_platformframe.piano_attivo) ||
                                   tsb_strutturaPF_VD2_3D_all.Checked)
                                   disegna_parete_PF_3D(p0, ref VD, false, false);

                         }
                   

                    // Only columns whose start grid line matches are updated. They are redrawn
                    // when on the active floor, or on any floor when the 2D view is off.
                    foreach (clTrave p1 in struttura_platformframe.Pilastri)
                         if (p1.filo_in != null && p1.filo_in.numero == filo.numero)
                         {
                              p1.filo_in = filo;
                              if (p1.piano == struttura_platformframe.piano_attivo || !(tsb_strutturaPF_VD2_2D.Checked))
                                   disegna_pilastro(p1, ref VD, false, 0, false);

                         }


               }

          }

          /// <summary>
          /// Moves a grid line to (x, y) and returns silently when no grid line has that number.
          /// With b_sposta_pareti, each wall endpoint tied to it is shifted by the same offset
          /// rather than snapped. For example, moving from (1000, 2000) to (1500, 2000) adds 500 to
          /// the x of each linked Pin or Pfin.
          /// </summary>
          private void func_strPF_sposta_filo(int filo_num, double x, double y, bool b_sposta_pareti, bool disegnaPF)
          {
               clFilo filofisso = clFunctionsGen.func_Find_filofisso("", filo_num, ref struttura_platformframe.Fili); 
               if (filofisso == null) return;

               double[] oldPos = new double [] {filofisso.x, filofisso.y};
               double[] newPos = new double[] { x, y};

               filofisso.x = x;
               filofisso.y = y;

               // Without wall shifting, only the grid line coordinates change; the walls keep
               // their stored endpoints.
               if (!b_sposta_pareti) return;
               
               double spostX = newPos[0] - oldPos[0];
               double spostY = newPos[1] - oldPos[1];

               foreach (clParete_PlatformFrame par in struttura_platformframe.Pareti)
               {
                    if (par.filo_in != null && par.filo_in.numero == filofisso.numero)
                    {
                         
                         par.Pin[0] = par.Pin[0] + spostX;
                         par.Pin[1] = par.Pin[1] + spostY;
                         // A wall tied to this grid line at both ends is shifted at both ends and,
                         // when drawing is on, drawn twice in VD2.
                         if (disegnaPF) disegna_parete_PF_3D(par, ref VD2, false, false);
                    }
                    if (par.filo_fin != null && par.filo_fin.numero == filofisso.numero)
                    {
                         par.Pfin[0] = par.Pfin[0] + spostX;
                         par.Pfin[1] = par.Pfin[1] + spostY;
                         if (disegnaPF) disegna_parete_PF_3D(par, ref VD2, false, false);
                    }
               }

          }

          /// <summary>
          /// The removal itself is done by piano_delete. The three flags choose which views are
          /// refreshed: the level tree in VD1, the tree view and the floor property grid.
          /// </summary>
          private void func_strPF_elimina_piano(int numero, bool disegna_albero, bool bcompila_TV, bool bcompilaPG)
          {
               struttura_platformframe.piano_delete(numero);

               if (disegna_albero) disegna_albero_quote(ref struttura_platformframe.Piani, ref VD1);
               if (bcompila_TV)
                    compila_TV("");
               if (bcompilaPG)
                    compila_PG1("piani", 0, 0);

          }

          /// <summary>
          /// Numbers groups of roughly collinear walls. Each wall not yet grouped starts the next
          /// group (1, 2, ...). Every other ungrouped wall joins it when both of its endpoints lie
          /// within 20 of the line through the first wall's endpoints.
          /// </summary>
          private void func_strPF_trova_allineamenti_auto()
          {
               // The reset is required because both loops skip walls whose allineamento is already
               // above 0.
               foreach (clParete_PlatformFrame par in struttura_platformframe.Pareti)
                    par.allineamento = 0;
               int allinea = 0;
               foreach (clParete_PlatformFrame par in struttura_platformframe.Pareti)
               {
                    if (par.allineamento > 0) continue;
                    allinea++;
                    par.allineamento = allinea;

                    double[] Pt0, Pt1, Pa0, Pa1;
                    Pt0 = new double[] { par.Pin[0], par.Pin[1] };
                    Pt1 = new double[] { par.Pfin[0], par.Pfin[1] };
                    foreach (clParete_PlatformFrame par1 in struttura_platformframe.Pareti)
                    {
                         if (par1.allineamento > 0) continue;

                         Pa0 = new double[] { par1.Pin[0], par1.Pin[1] };
                         Pa1 = new double[] { par1.Pfin[0], par1.Pfin[1] };
                         double d0, d1;
                         d0 = func_calcola_distanza_Pto_retta(Pa0, Pt0, Pt1, true);
                         d1 = func_calcola_distanza_Pto_retta(Pa1, Pt0, Pt1, true);

                         // Grouping is measured only against the wall that opened the group, not
                         // chained through members. For example, a wall from (0,0) to (5000,0)
                         // groups a wall from (6000,10) to (9000,-5), since their distances are 10
                         // and 5.
                         if (d0 < 20 && d1 < 20)
                              par1.allineamento = allinea;
                    }
               }
          }

          /// <summary>
          /// The new floor copies the interstorey height of the last floor in the list, or 3000
          /// when there are none. Its base sits on top of the current building height. For example,
          /// H_edif() 5600 with a height of 2800 gives h_fond 8400.
          /// </summary>
          private void func_strPF_add_piano(bool bdisegna_albero, bool bcompila_TV, bool bcompilaPG)
          {
               clPiano piano = new clPiano();
               double zpt = 3000;
               if (struttura_platformframe.Piani.Count > 0)
                    zpt = struttura_platformframe.Piani[struttura_platformframe.Piani.Count - 1].h_interpiano;
               piano.h_interpiano = zpt;
               piano.h_fond = struttura_platformframe.H_edif() + zpt;
               
               // The number comes from get_numero_piano_new, queried before the floor is added to
               // the list.
               piano.numero = struttura_platformframe.get_numero_piano_new();
               if (Progetto.ParametriCalcolo.calcolo_sismico_opt < 2)
                    piano.Ts_espl_tipo = Progetto.ParametriCalcolo.calcolo_sismico_opt;
               struttura_platformframe.Piani.Add(piano);

               piano.Ts_espl_tipo = Progetto.ParametriCalcolo.calcolo_sismico_opt;
               if (bdisegna_albero) disegna_albero_quote(ref struttura_platformframe.Piani, ref VD1);
               if (bcompila_TV)
                    compila_TV("");
               if (bcompilaPG)
                    compila_PG1_piano(piano.numero);

          }

          /// <summary>
          /// Appends a floor on top with the same interstorey height as floor numero; walls are not
          /// copied. It returns the new floor's number, or -1 when floor numero is not found.
          /// </summary>
          private int func_strPF_duplica_piano(int numero, bool bdisegna_albero, bool bcompila_TV, bool bcompilaPG)
          {
               clPiano pp = clFunctionsGen.func_Find_piano("", numero, ref struttura_platformframe.Piani);
               if(pp == null) return -1;

               clPiano piano = new clPiano();
               piano.h_interpiano = pp.h_interpiano;

               piano.h_fond = struttura_platformframe.H_edif() + piano.h_interpiano;
               piano.numero = struttura_platformframe.get_numero_piano_new();
               struttura_platformframe.Piani.Add(piano);

               piano.Ts_espl_tipo = Progetto.ParametriCalcolo.calcolo_sismico_opt;
               if (bdisegna_albero) disegna_albero_quote(ref struttura_platformframe.Piani, ref VD1);
               if (bcompila_TV)
                    compila_TV("");
               if (bcompilaPG)
                    compila_PG1_piano(piano.numero);

               return piano.numero;
          }

          /// <summary>
          /// Copies walls from the floor directly below floor numero and returns how many were
          /// added. It returns 0 when the floor is not found, when no floor lies below, or when the
          /// user cancels.
          /// </summary>
          private int func_strPF_piano_copy_from_bottom(int numero, bool bdisegna_albero, bool bcompila_TV, bool bcompilaPG)
          {
               clPiano pp = clFunctionsGen.func_Find_piano("", numero, ref struttura_platformframe.Piani);
               if (pp == null) return 0;

               // trova piano al di sotto
               clPiano pp1 = null;
               // The floor below is the one with the highest h_fond still lower than this floor's.
               // Floors 10000 or more lower are never picked.
               double hdelta = 10000;
               foreach (clPiano pp0 in struttura_platformframe.Piani)
               {
                    if (pp.h_fond - pp0.h_fond > 0 && pp.h_fond - pp0.h_fond < hdelta)
                    {
                         hdelta = pp.h_fond - pp0.h_fond;
                         pp1 = pp0;
                    }
               }
               if (pp1 == null) return 0;

               string Msg;
               int num = 0;
               int num_pareti = 0;

               Msg = "";
               
               // verifica che il piano non ha già elementi
               num = 0;
               List<clParete_PlatformFrame> stp = new List<clParete_PlatformFrame>();

               // Walls already on the target floor are counted. The user then chooses: Yes keeps
               // them and copies only missing walls, No removes them before copying, Cancel
               // aborts.
               foreach (clParete_PlatformFrame pt in struttura_platformframe.Pareti)
                    if (pt != null && pt.piano == pp.numero)
                    {
                         num++;
                         stp.Add(pt);
                    }

               if (num > 0)
               {
                    Msg = "Attenzione! Al piano " + pp.numero.ToString() + " sono presenti " + (num).ToString() + " elementi.\n\n";

                    Msg += "Vuoi mantenerli o cancellarli?\n\n";
                    Msg += " - SI : mantiene gli elementi esistenti e copia dal piano sottostante solo quelli mancanti.\n\n";
                    Msg += " - NO : elimina gli elementi esistenti e copia l'intero piano sottostante.\n";
                    DialogResult msgres = MessageBox.Show(Msg, "Copia piano", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (msgres == DialogResult.Cancel) return 0;
                    if (msgres == DialogResult.Yes)
                         stp = new List<clParete_PlatformFrame>();
                    if (msgres == DialogResult.No)
                    {
                         foreach (clParete_PlatformFrame pt in stp)
                              struttura_platformframe.Pareti.Remove(pt);
                         stp = new List<clParete_PlatformFrame>();
                    }
               }

               // This XmlDocument is scratch space for cloning a wall through xml_write/xml_read,
               // and is recreated after each clone.
               XmlDocument xmldoc = new XmlDocument();

               clParete_PlatformFrame stp1;
               stp =  new List<clParete_PlatformFrame>();
               foreach (clParete_PlatformFrame pt in struttura_platformframe.Pareti)
                    if (pt != null && pt.piano == pp1.numero)
                         {
                         // stessi fili e stesso piano?
                         stp1 = null;
                         // A source wall counts as already present when a target-floor wall joins
                         // the same two grid lines, in either direction. The grid-line numbers are
                         // read directly, so walls on both floors are expected to have both grid
                         // lines set.
                         foreach (clParete_PlatformFrame pt1 in struttura_platformframe.Pareti)
                              if (pt1 != null && pt1.piano == pp.numero)
                                   if (pt1.filo_in.numero == pt.filo_in.numero || pt1.filo_in.numero == pt.filo_fin.numero)
                                        if (pt1.filo_fin.numero == pt.filo_in.numero || pt1.filo_fin.numero == pt.filo_fin.numero)
                                        {
                                             stp1 = pt1;
                                             break;
                                        }
                         if (stp1 == null)
                         {
                              // The clone starts from the structure type's defaults, takes every
                              // value the source wall writes to XML, and is then moved to the
                              // target floor.
                              stp1 = new clParete_PlatformFrame();
                              stp1.inizializza_default(struttura_platformframe.tipo);
                              stp1.xml_read(pt.xml_write(ref xmldoc));
                              xmldoc = new XmlDocument(); 
                              stp1.piano = pp.numero;
                              stp.Add(stp1);

                              // elimina la quota superiore dell'elemento originale (importante per car. t. su verticale)
                              pt.scostamenti_z_sup = new double[pt.scostamenti_z_sup.Length];
                              pt.colmo_h = 0;

                              }
                         }
               if (bcompila_TV)
                    compila_TV("");

               int numv0;
               // New walls are numbered only here, after the scan, so the matching above never
               // sees them. Each old number in the description is replaced by the new one; for
               // example, "Parete 12" copied as number 31 becomes "Parete 31". Each wall is then
               // checked against its geometry in VD1.
               foreach (clParete_PlatformFrame pt in stp)
               {
                         numv0 = pt.numero;

                         pt.numero = struttura_platformframe.get_numero_parete_new("");
                         pt.descrizione = pt.descrizione.Replace(numv0.ToString(), pt.numero.ToString());
                         struttura_platformframe.Pareti.Add(pt);
                         verifica_geometria_parete_PF(pt, ref VD1, true);
               }

               num_pareti = stp.Count;

               if (bdisegna_albero) 
                    disegna_albero_quote(ref struttura_platformframe.Piani, ref VD1);
               if (bcompila_TV)
                    compila_TV("");
               if (bcompilaPG)
                    compila_PG1_piano(pp.numero);
               return num_pareti;

          }


#endregion class_funzioni

     }



}
