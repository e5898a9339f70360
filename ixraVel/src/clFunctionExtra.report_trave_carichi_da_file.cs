/*
 * Builds a verification summary table for a beam inside an XML node, converts isoparametric
 * positions to absolute ones, splits a beam into beam segments between interior nodes, and reads
 * beam loads from text files. The static methods share no state and can be called in any order.
 * The table builder reads the beam's safety coefficients and writes rows, then scans those same
 * rows to fill their status cells. The two file readers work in a single forward pass over the
 * lines, so the order of sections in the file decides what they can find. Missing files give null,
 * and inputs that match nothing give an empty list.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using Microsoft.Win32;

namespace ixraVel
{
    public partial class clFunctionExtra
    {
        /// <summary>
        /// Fills xTab with a summary table for the beam and returns 1, or returns 0 without
        /// touching anything when xTab or trave is null. Rows are created first with empty cells,
        /// then a second pass picks the status text, the detail text and the cell ids for each row
        /// from its name key.
        /// </summary>
        public static int Imposta_report_verifiche_trave_particolare(XmlNode xTab, ref clTrave trave, string tipo)
        {
            //** PAGINE VERIFICHE - Particolare di un intero tratto di trave
            //   - sintesi
            if (xTab == null) return 0;
            if (trave == null) return 0;
            // Clearing first makes repeated calls rebuild the table instead of appending new rows
            // below the old ones.
            xTab.InnerXml = "";
            List<string[]> risu = new List<string[]> { };
            string htmlstyle, htmlstyle1, str;
            str = "";
            htmlstyle = "";
            htmlstyle1 = "";
            string nometrave = trave.nome;
            // The title falls back from nome to descrizione and then to the number, so a beam with
            // both strings empty and numero 7 is titled "TRAVE 7".
            if (trave.nome == "") nometrave = trave.descrizione;
            if (nometrave == "") nometrave = "TRAVE " + trave.numero.ToString();
            // Only an empty tipo adds check rows; any other value gives a table with just the
            // header row and rows="1".
            if (tipo == "")
            {
                // Each entry pairs a label with a key that becomes the row's name attribute; the
                // switch below uses that key to pick the rule. The fire row is present only when
                // fuoco_opt_verifica is 1.
                risu.Add(new string[] { "STATUS VERIFICA GENERALE " + nometrave.ToUpper(), "sint_ver_gen" });
                risu.Add(new string[] { "- verif. SLU presso-flessione :", "sint_ver_slu_pf" });
                risu.Add(new string[] { "- verif. SLU taglio-torsione :", "sint_ver_slu_vt" });
                risu.Add(new string[] { "- verif. SLU appoggi :", "sint_ver_slu_app" });
                risu.Add(new string[] { "- verif. SLE deformabilità (freccia) :", "sint_ver_sle_freccia" });
                if (trave.fuoco_opt_verifica == 1) risu.Add(new string[] { "- verif. fuoco : ", "sint_ver_fuoco" });
            }
            ((XmlElement)xTab).SetAttribute("rows", (risu.Count + 1).ToString());
            ((XmlElement)xTab).SetAttribute("cols", "3");
            ((XmlElement)xTab).SetAttribute("name", "tab_sintesi");
            htmlstyle = "width:100%;";
            ((XmlElement)xTab).SetAttribute("style", htmlstyle);
            // The header row has a single cell spanning three columns and no name attribute, so
            // the status pass skips it.
            XmlNode xTr = xTab.OwnerDocument.CreateNode("element", "tr", "");
            xTab.AppendChild(xTr);
            XmlNode xTd = xTab.OwnerDocument.CreateNode("element", "td", "");
            xTr.AppendChild(xTd);
            ((XmlElement)xTd).SetAttribute("colspan", "3");
            ((XmlElement)xTd).SetAttribute("style", "font-weight:bold;text-align:center;font-size:12px");
            xTd.InnerText = "SINTESI RISULTATI " + nometrave.ToUpper();
            foreach (string[] xs in risu)
            {
                // Each check row gets exactly three cells (label, status, detail). The status pass
                // finds them by position 0, 1 and 2, so their order must stay as built here.
                xTr = xTab.OwnerDocument.CreateNode("element", "tr", "");
                xTab.AppendChild(xTr);
                ((XmlElement)xTr).SetAttribute("name", xs[1]);
                ((XmlElement)xTr).SetAttribute("style", "border-bottom:1px solid black;");
                xTd = xTab.OwnerDocument.CreateNode("element", "td", "");
                ((XmlElement)xTd).SetAttribute("width", "200px");
                xTr.AppendChild(xTd);
                xTd.InnerText = xs[0];
                ((XmlElement)xTd).SetAttribute("style", "border-bottom:1px dashed #99b0b7;");
                xTd = xTab.OwnerDocument.CreateNode("element", "td", "");
                ((XmlElement)xTd).SetAttribute("width", "120px");
                xTr.AppendChild(xTd);
                ((XmlElement)xTd).SetAttribute("style", "border-bottom:1px dashed #99b0b7;");
                xTd = xTab.OwnerDocument.CreateNode("element", "td", "");
                xTr.AppendChild(xTd);
                ((XmlElement)xTd).SetAttribute("style", "border-bottom:1px dashed #99b0b7;");
            }
            //determina lo status generale della verifica
            double stato_ver = 999;
            // The overall status is the smallest non-negative value among SLU[0], SLE and, when
            // fire checks are enabled, the fire status. The 999 start value is replaced by any
            // real one: SLU[0]=1.2 and SLE=0.8 with fire off give 0.8.
            if (trave.coeff_sicurezza_SLU[0] >= 0) stato_ver = trave.coeff_sicurezza_SLU[0];
            if (trave.coeff_sicurezza_SLE >= 0) stato_ver = Math.Min(stato_ver, trave.coeff_sicurezza_SLE);
            if ((trave.fuoco_opt_verifica == 1) && (trave.fuoco_verifica_status >= 0)) stato_ver = Math.Min(stato_ver, trave.fuoco_verifica_status);
            // With no check run, the status is -1 (not performed).
            if ((trave.coeff_sicurezza_SLU[0] < 0) && (trave.coeff_sicurezza_SLE < 0) && !((trave.fuoco_opt_verifica == 1) && (trave.fuoco_verifica_status >= 0))) stato_ver = -1;

            XmlNode x_sint_ver_gen0, x_sint_ver_gen1, x_sint_ver_gen2;
            string item_name;
            // Second pass over the rows just built; only rows with at least three cells and a name
            // attribute take part.
            foreach (XmlNode xr in xTab.SelectNodes("tr"))
            {
                if ((xr.SelectNodes("td").Count >= 3) && (xr.Attributes["name"] != null))
                {
                    x_sint_ver_gen0 = xr.SelectSingleNode("td");
                    x_sint_ver_gen1 = xr.SelectNodes("td")[1];
                    x_sint_ver_gen2 = xr.SelectNodes("td")[2];
                    item_name = xr.Attributes["name"].Value;
                    if (x_sint_ver_gen0 != null)
                    {
                        str = x_sint_ver_gen0.InnerText;
                        // Reset per row so a row whose case sets no detail does not carry over the
                        // previous row's text.
                        htmlstyle = "";
                        htmlstyle1 = "";
                        ((XmlElement)x_sint_ver_gen0).SetAttribute("id", "black");
                        ((XmlElement)x_sint_ver_gen1).SetAttribute("id", "black");
                        // Each case applies the same thresholds to its own coefficient: 1 or more
                        // passes and turns green, 0 up to 1 fails and is marked, and -1 means the
                        // check was not done.
                        switch (item_name)
                        {
                            case "sint_ver_gen":
                                #region sint_ver_gen
                                // With the 0.8 example the row reads " NON VERIFICA", is marked,
                                // and points to the detail pages; with -1 it reads " Non
                                // effettuata" and keeps the id "black".
                                if (stato_ver >= 1)
                                {
                                    htmlstyle = " VERIFICA";
                                    ((XmlElement)x_sint_ver_gen0).SetAttribute("id", "green");
                                    ((XmlElement)x_sint_ver_gen1).SetAttribute("id", "green");
                                }
                                if (stato_ver < 1) htmlstyle = " NON VERIFICA";
                                if (stato_ver == -1) htmlstyle = " Non effettuata";
                                // Marking is limited to values in [0,1), so a status that was not
                                // computed is not flagged as a failure.
                                if ((stato_ver < 1) && (stato_ver >= 0))
                                {
                                    ((XmlElement)x_sint_ver_gen0).SetAttribute("id", "marked");
                                    ((XmlElement)x_sint_ver_gen1).SetAttribute("id", "marked");
                                    htmlstyle1 = "(vedi dettagli verifiche)";
                                }
                                #endregion
                                break;
                            case "sint_ver_slu_pf":
                                #region sint_ver_slu_pf
                                // Press-bending uses SLU[1]. Unlike the other rows, its marking
                                // test has no lower bound, so -1 is marked as well as a real
                                // failure.
                                if (trave.coeff_sicurezza_SLU[1] >= 1)
                                {
                                    htmlstyle = " VERIFICA";
                                    ((XmlElement)x_sint_ver_gen0).SetAttribute("id", "green");
                                    ((XmlElement)x_sint_ver_gen1).SetAttribute("id", "green");
                                }
                                if (trave.coeff_sicurezza_SLU[1] < 1) htmlstyle = " NON VERIFICA";
                                if (trave.coeff_sicurezza_SLU[1] == -1) htmlstyle = " Non effettuata";
                                if (trave.coeff_sicurezza_SLU[1] < 1)
                                {
                                    ((XmlElement)x_sint_ver_gen0).SetAttribute("id", "marked");
                                    ((XmlElement)x_sint_ver_gen1).SetAttribute("id", "marked");
                                    ((XmlElement)x_sint_ver_gen2).SetAttribute("id", "marked");
                                }
                                // Detail text is written only for computed values, rounded to
                                // three decimals: 0.87654 becomes "coeff. sic minimo = 0.877". The
                                // current culture sets the decimal separator.
                                if (trave.coeff_sicurezza_SLU[1] >= 0)
                                {
                                    htmlstyle1 = "coeff. sic minimo = " + Math.Round(trave.coeff_sicurezza_SLU[1], 3).ToString();
                                }
                                #endregion
                                break;
                            case "sint_ver_slu_vt":
                                #region sint_ver_slu_vt
                                // Shear-torsion uses SLU[2] with the same bounded marking as the
                                // general row.
                                if (trave.coeff_sicurezza_SLU[2] >= 1)
                                {
                                    htmlstyle = " VERIFICA";
                                    ((XmlElement)x_sint_ver_gen0).SetAttribute("id", "green");
                                    ((XmlElement)x_sint_ver_gen1).SetAttribute("id", "green");
                                }
                                if (trave.coeff_sicurezza_SLU[2] < 1) htmlstyle = " NON VERIFICA";
                                if (trave.coeff_sicurezza_SLU[2] == -1) htmlstyle = " Non effettuata";
                                if ((trave.coeff_sicurezza_SLU[2] < 1) && (trave.coeff_sicurezza_SLU[2] >= 0))
                                {
                                    ((XmlElement)x_sint_ver_gen0).SetAttribute("id", "marked");
                                    ((XmlElement)x_sint_ver_gen1).SetAttribute("id", "marked");
                                    ((XmlElement)x_sint_ver_gen2).SetAttribute("id", "marked");
                                }
                                if (trave.coeff_sicurezza_SLU[2] >= 0)
                                {
                                    htmlstyle1 = "coeff. sic minimo = " + Math.Round(trave.coeff_sicurezza_SLU[2], 3).ToString();
                                }
                                #endregion
                                break;
                            case "sint_ver_sle_freccia":
                                #region sint_ver_sle_freccia
                                // Deflection uses the single SLE coefficient rather than an
                                // element of the SLU array.
                                if (trave.coeff_sicurezza_SLE >= 1)
                                {
                                    htmlstyle = " VERIFICA";
                                    ((XmlElement)x_sint_ver_gen0).SetAttribute("id", "green");
                                    ((XmlElement)x_sint_ver_gen1).SetAttribute("id", "green");
                                }
                                if (trave.coeff_sicurezza_SLE < 1) htmlstyle = " NON VERIFICA";
                                if (trave.coeff_sicurezza_SLE == -1) htmlstyle = " Non effettuata";
                                if ((trave.coeff_sicurezza_SLE < 1) && (trave.coeff_sicurezza_SLE >= 0))
                                {
                                    ((XmlElement)x_sint_ver_gen0).SetAttribute("id", "marked");
                                    ((XmlElement)x_sint_ver_gen1).SetAttribute("id", "marked");
                                    ((XmlElement)x_sint_ver_gen2).SetAttribute("id", "marked");
                                }
                                if (trave.coeff_sicurezza_SLE >= 0)
                                {
                                    htmlstyle1 = "coeff. sic minimo = " + Math.Round(trave.coeff_sicurezza_SLE, 3).ToString();
                                }
                                #endregion
                                break;
                            case "sint_ver_slu_app":
                                #region sint_ver_slu_app
                                // Supports use SLU[3]. The key, not the row position, links the
                                // row to its coefficient, so table order and array index are
                                // independent.
                                if (trave.coeff_sicurezza_SLU[3] >= 1)
                                {
                                    htmlstyle = " VERIFICA";
                                    ((XmlElement)x_sint_ver_gen0).SetAttribute("id", "green");
                                    ((XmlElement)x_sint_ver_gen1).SetAttribute("id", "green");
                                }
                                if (trave.coeff_sicurezza_SLU[3] < 1) htmlstyle = " NON VERIFICA";
                                if (trave.coeff_sicurezza_SLU[3] == -1) htmlstyle = " Non effettuata";
                                if ((trave.coeff_sicurezza_SLU[3] < 1) && (trave.coeff_sicurezza_SLU[3] >= 0))
                                {
                                    ((XmlElement)x_sint_ver_gen0).SetAttribute("id", "marked");
                                    ((XmlElement)x_sint_ver_gen1).SetAttribute("id", "marked");
                                    ((XmlElement)x_sint_ver_gen2).SetAttribute("id", "marked");
                                }
                                if (trave.coeff_sicurezza_SLU[3] >= 0)
                                {
                                    htmlstyle1 = "coeff. sic minimo = " + Math.Round(trave.coeff_sicurezza_SLU[3], 3).ToString();
                                }
                                #endregion
                                break;
                            case "sint_ver_fuoco":
                                #region sint_ver_fuoco
                                // Fire status shows " Non richiesta" for -1 and is rounded to two
                                // decimals, not three.
                                if (trave.fuoco_verifica_status >= 1)
                                {
                                    htmlstyle = " VERIFICA";
                                    ((XmlElement)x_sint_ver_gen0).SetAttribute("id", "green");
                                    ((XmlElement)x_sint_ver_gen1).SetAttribute("id", "green");
                                }
                                if (trave.fuoco_verifica_status < 1) htmlstyle = " NON VERIFICA";
                                if (trave.fuoco_verifica_status == -1) htmlstyle = " Non richiesta";
                                if ((trave.fuoco_verifica_status < 1) && (trave.fuoco_verifica_status >= 0))
                                {
                                    ((XmlElement)x_sint_ver_gen0).SetAttribute("id", "marked");
                                    ((XmlElement)x_sint_ver_gen1).SetAttribute("id", "marked");
                                    ((XmlElement)x_sint_ver_gen2).SetAttribute("id", "marked");
                                }
                                if (trave.fuoco_verifica_status >= 0)
                                    htmlstyle1 = "c.sic.fuoco = " + Math.Round(trave.fuoco_verifica_status, 2).ToString();
                                #endregion
                                break;
                            // A row name without a case skips the text writes below, leaving its
                            // cells empty with id "black".
                            default:
                                continue;
                        }
                        // The status goes to the middle cell and the detail or coefficient to the
                        // third.
                        x_sint_ver_gen1.InnerText = htmlstyle;
                        x_sint_ver_gen2.InnerText = htmlstyle1;
                    }
                }
            }
            return 1;
        }

        /// <summary>
        /// Restituisce la posizione assoluta (in metri, dall'origine) di un punto della trave.
        /// Restituisce -1 se L <= 0
        /// Restituisce -2 se la posizione cade fuori trave.
        /// Se x_abs è minore di 0 la posizione viene ricavata da x_iso,
        /// con x_iso = -1 nodo in e x_iso = 1 nodo fine.
        /// </summary>
        /// <param name="x_abs">posizione assoluta; se negativa si usa x_iso</param>
        /// <param name="x_iso">posizione isoparametrica da -1 a 1</param>
        /// <param name="L">lunghezza della trave</param>
        /// <returns></returns>
        public static double trave_pos_x_abs(double x_abs, double x_iso, double L)
        {
            // Both error codes are negative, so callers can tell them apart from a valid position,
            // which always lies in [0, L].
            if (L <= 0) return -1;
            double m_x = x_abs;
            // A negative x_abs switches to the isoparametric value: L=6 and x_iso=0.5 give 3 + 1.5
            // = 4.5, x_iso=-1 gives 0 and x_iso=1 gives 6.
            if (m_x < 0) m_x = L / 2f + (x_iso * L / 2f);
            // An absolute position beyond L, or an x_iso outside [-1,1] such as 1.2 (6.6 for L=6),
            // returns -2.
            if ((m_x < 0) || (m_x > L)) return -2;
            return m_x;

        }

        /// <summary>
        /// Splits the beam into clBeam segments at the given interior nodes, numbers them
        /// 1000*numero+1 upwards, gives the beam's end constraints and rigid lengths to the first
        /// and last segment, and appends a line per segment to fileout if that file exists. Returns
        /// null only when trave is null.
        /// </summary>
        public static List<clBeam> trave_get_list_beam_from_ListNodi3D(clTrave trave, List<clNodo3D> ListNodi3D
            , int opt_nodi_interni, int opt_numera, string fileout)
        {
            double dL = 0;
            List<clBeam> list_beams;
            clBeam beam;
            int counter;
            if (trave == null) return null;
            // A null node list is treated as empty, which produces the single whole-length beam.
            if (ListNodi3D == null) ListNodi3D = new List<clNodo3D>();
            list_beams = new List<clBeam>();
            beam = new clBeam();
            if (ListNodi3D.Count == 0)
            {//nodi interni non presenti
                beam = new clBeam();
                // With no interior nodes the one segment spans the beam's own end nodes and is
                // numbered 1000*numero+1, e.g. 12001 for beam 12.
                beam.genera_from_trave(ref trave, trave.nodo3D_in, trave.nodo3D_fin, 1000 * trave.numero + 1, 3, 0);
                if (beam != null)
                {
                    list_beams.Add(beam);
                    // The single segment takes both the start and the end constraints of the beam.
                    beam.constrainI = trave.constrainI;
                    beam.constrainI_arr = clFunctionsGen.Array_db_copy(trave.constrainI_arr);
                    beam.constrainF = trave.constrainF;
                    beam.constrainF_arr = clFunctionsGen.Array_db_copy(trave.constrainF_arr);
                }
                beam.trave.tratto_rigido_in = trave.tratto_rigido_in;
                beam.trave.tratto_rigido_fin = trave.tratto_rigido_fin;
            }
            else
            {//ci sono nodi interni
                // Numbers given during generation are temporary: counter advances twice per
                // segment and the renumbering below replaces them.
                counter = 1000 * trave.numero;
                //# dal nodo do partenza della trave iniziale al primo nodo interno
                if ((opt_nodi_interni == 1) && (trave.nodo3D_in != null))
                {
                    // The leading segment is built only when opt_nodi_interni is 1, and is skipped
                    // when the first interior node coincides with the start node (distance 0).
                    dL = clFunctionsGen.geomDistance3DPoints(trave.nodo3D_in, ListNodi3D[0]);
                    if (dL > 0)
                    {
                        counter++;
                        beam = new clBeam();
                        beam.genera_from_trave(ref trave, trave.nodo3D_in, ListNodi3D[0], counter++, 3, 0);
                        // Segments whose generated length is not positive are left out of the
                        // list.
                        if ((beam != null) && (beam.trave.L > 0)) list_beams.Add(beam);
                    }
                }
                //# dal nodo interno [index-1] al nodo interno [index]
                for (int i = 1; i < ListNodi3D.Count; i++)
                {
                    // Coincident consecutive nodes give zero distance and are skipped: nodes A, B,
                    // B, C give segments A-B and B-C only.
                    dL = clFunctionsGen.geomDistance3DPoints(ListNodi3D[i - 1], ListNodi3D[i]);
                    if (dL > 0)
                    {
                        counter++;
                        beam = new clBeam();
                        beam.genera_from_trave(ref trave, ListNodi3D[i - 1], ListNodi3D[i]
                            , counter++, 3, 0);
                        if ((beam != null) && (beam.trave.L > 0)) list_beams.Add(beam);
                    }
                }
                //# dall'ultimo nodo interno al nodo finale della trave iniziale
                if ((opt_nodi_interni == 1) && (trave.nodo3D_fin != null))
                {
                    // The trailing segment mirrors the leading one, running from the last interior
                    // node to the beam's end node.
                    dL = clFunctionsGen.geomDistance3DPoints(trave.nodo3D_fin, ListNodi3D[ListNodi3D.Count - 1]);
                    if (dL > 0)
                    {
                        counter++;
                        beam = new clBeam();
                        beam.genera_from_trave(ref trave, ListNodi3D[ListNodi3D.Count - 1], trave.nodo3D_fin
                            , counter++, 3, 0);
                        if ((beam != null) && (beam.trave.L > 0)) list_beams.Add(beam);
                    }
                }
                //# renumber
                counter = 1000 * trave.numero + 1;
                // Renumbering gives consecutive numbers with no gaps: three segments of beam 3
                // become 3001, 3002 and 3003.
                for (int i = 0; i < list_beams.Count; i++)
                {
                    list_beams[i].numero = counter++;
                    // The start rigid length goes to the first segment only.
                    if (i == 0) list_beams[i].trave.tratto_rigido_in = trave.tratto_rigido_in;
                    if (i == list_beams.Count -1) beam.trave.tratto_rigido_fin = trave.tratto_rigido_fin;
                }
                // If every segment was zero length the empty list is returned at once, before
                // constraints are assigned and before any writing or length summing.
                if (list_beams.Count < 1) return list_beams;
                //# assegna i vincoli della trave al primo e all'ultimo beam
                int k = list_beams.Count;
                // Start constraints go to the first segment and end constraints to the last; with
                // a single segment both land on the same beam.
                list_beams[0].constrainI = trave.constrainI;
                list_beams[0].constrainI_arr = clFunctionsGen.Array_db_copy(trave.constrainI_arr);
                list_beams[k - 1].constrainF = trave.constrainF;
                list_beams[k - 1].constrainF_arr = clFunctionsGen.Array_db_copy(trave.constrainF_arr);
                //# ripristino il Ltot_beam
                trave.Ltot_beam = 0;
            }
            // scrittura file:
            if (File.Exists(fileout))
            {
                string textlinea;
                // The file is opened in append mode and only if it already exists, so the caller
                // must create it. Without the file, nothing is written and Ltot_beam is not
                // summed.
                using (System.IO.StreamWriter fd = new System.IO.StreamWriter(fileout, true))
                {
                    textlinea = "trave:" + trave.numero.ToString();
                    foreach (clBeam bm in list_beams)
                    {
                        if (beam == null)
                        {
                            fd.WriteLine ("beam:null");
                        }
                        else
                        {
                            // Ltot_beam is rebuilt here as the sum of the segment lengths. It is
                            // reset to 0 only in the interior-node branch, so in the single-beam
                            // case it grows from its earlier value.
                            trave.Ltot_beam = trave.Ltot_beam + bm.trave.L;
                            // One line per segment, e.g. "beam:3001;nodoI=5;nodoF=8;L=2.5;…", with
                            // the length rounded to one decimal.
                            textlinea = "beam:" + bm.numero.ToString() + ";nodoI=" + bm.trave.nodo3D_in.numero.ToString();
                            textlinea = textlinea + ";nodoF=" + bm.trave.nodo3D_fin.numero.ToString() + ";L=" + Math.Round(bm.trave.L, 1).ToString();
                            textlinea = textlinea + ";constrainI=" + bm.constrainI + ";constrainF=" + bm.constrainF;
                            textlinea = textlinea + ";descrizione=" + bm.descrizione + ";num_mat=" + bm.num_mat.ToString() ;
                            textlinea = textlinea + ";trave_num=" + bm.trave.numero.ToString() + ";num_sez=" + bm.num_sez.ToString();
                            fd.WriteLine(textlinea);
                        }
                    }
                }
            }
            return list_beams;
        }

        /// <summary>
        /// Ricavo i dati specifici per la trave dal file carichi (.dat) dal file
        /// specificato in base alla condizione o alla combinazione.
        /// ncond e ncomb indica quale delle due devo cercare.
        /// ntrave identifica quale trave devo cercare.
        /// </summary>
        public static List<double[]> trave_get_data_qSLE(string filename, double x0, int ncomb, int  ncond, int ntrave)
        {
            // Each element is {case, qy, qz}: one per matching load line, or a single combined
            // element when a combination was found. A count mismatch with the combination, or a
            // missing file, gives null.
            List<double[]> arr = new List<double[]>();
            string dirtemp = frmMain.DirTmp;
            int counter = 0;
            string str = "";
            string[] arrstr;
            clCombinazioneCarico  comb = null;
            clCarico carico = new clCarico();
            double zz1, k, xr;
            double coeff_in = 1;
            // Null marks a missing file, while an empty list means the file was read but no load
            // matched.
            if (!(File.Exists(filename))) return null;
            using (StreamReader fd = new StreamReader(filename))
            {
                while (true)
                {
                    str = fd.ReadLine();
                    if (str == null) break;
                    // The loads section runs until a "]" line, the end of file, or any line that
                    // is neither "UM=" nor "bar:".
                    if (str.StartsWith("BAR_LOADS:["))
                    {
                        while (true)
                        {
                            str = fd.ReadLine();
                            if (str == null || str.Trim() == "]") break;
                            if (str.StartsWith("UM="))
                            {
                                //# conversioni
                                arrstr = str.Replace("UM=", "").Split('/');
                                // The unit line sets the factor applied to later bar lines, so it
                                // must come before the loads it refers to. Example: "UM=N/mm"
                                // gives 1/1000 × 1000 = 1.
                                if (arrstr.Length >= 2)
                                {
                                    str = arrstr[0].ToLower();
                                    // An unrecognised force unit leaves coeff_in as it was (1 at
                                    // start), and the length multiplier is then applied on top of
                                    // that value.
                                    if (str == "kg") coeff_in = 1.0/ 100;
                                    if (str == "n") coeff_in = 1.0/1000;
                                    if (str == "t") coeff_in = 10;
                                    str = arrstr[1].ToLower();
                                    // Length units scale upward: "UM=kg/cm" gives 1/100 × 100 = 1,
                                    // and "UM=t/mm" gives 10 × 1000 = 10000.
                                    if (str == "mm") coeff_in *= 1000;
                                    if (str == "cm") coeff_in *= 100;
                                }
                            }
                            else
                            {
                                //# if(la riga non è UM=)
                                if (!(str.StartsWith("bar:"))) break;
                                // A line is taken when its bar id equals ntrave and its case
                                // equals ncond, or for any case when ncond is negative. The line
                                // needs a second ';' field for the case test.
                                arrstr = str.Split(';');
                                //# if(devo prendere il carico della trave)
                                if ((arrstr[0].Replace("bar:", "") == ntrave.ToString())
                                    && ((arrstr[1].Replace("case=", "") == ncond.ToString()) || (ncond < 0)))
                                {
                                    // Fields after the bar id can come in any order and missing
                                    // ones stay 0: "bar:4;case=2;qysle=1.5;qzsle=-3" with factor 1
                                    // gives {2, 1.5, -3}.
                                    zz1 = 0; k = 0; xr = 0;
                                    counter = 1;
                                    while (counter < arrstr.Length)
                                    {
                                        string[] strarr = arrstr[counter].Split('=');
                                        if (strarr.Length == 2)
                                        {
                                            if (strarr[0] == "case") zz1 = clFunctionsGen.func_converti_string_to_db(strarr[1]);
                                            if (strarr[0] == "qysle") k = clFunctionsGen.func_converti_string_to_db(strarr[1]);
                                            if (strarr[0] == "qzsle") xr = clFunctionsGen.func_converti_string_to_db(strarr[1]);
                                        }
                                        counter++;
                                    }
                                    arr.Add(new double[3] { zz1, coeff_in * k, coeff_in * xr });
                                }
                            }
                        }
                        // Reading stops after the loads unless ncond is negative and ncomb
                        // positive. Only that pairing collects every case and then goes on to look
                        // for a combination.
                        if ((ncond >= 0) || (ncomb <= 0)) break;
                    }
                    // A non-bar line that ended the loads block is tested here in the same pass.
                    // Because reading only moves forward, this section must come after BAR_LOADS
                    // for its coefficients to meet the collected loads.
                    if (str.StartsWith("COMBINATIONS:["))
                    {
                        while (true)
                        {
                            str = fd.ReadLine();
                            if (str == null || str.Trim() == "]") break;
                            if (!(str.StartsWith("comb:"))) break;
                            arrstr = str.Split(';');
                            // Only the line whose number equals ncomb is used; its ccomb field
                            // holds the coefficients separated by '|', e.g. "1.3|1.5".
                            if ((arrstr[0].Replace("comb:", "") == ncomb.ToString()))
                            {
                                counter = 1;
                                while (counter < arrstr.Length)
                                {
                                    string[] strarr = arrstr[counter].Split('=');
                                    if ((strarr.Length == 2) && strarr[0] == "ccomb")
                                    {
                                        str = strarr[1];
                                        comb = new clCombinazioneCarico();
                                        comb.coeff_comb = clFunctionsGen.Array_db_from_str(str, new char[] { '|' }, false) ;
                                        break;
                                    }
                                    counter++;
                                }
                                // The first matching combination ends this block whether or not it
                                // had a ccomb field.
                                break;
                            }
                        }
                        // With a non-negative ncomb the file is not read further.
                        if (ncomb >= 0) break;
                    }
                }
            }
            // The coefficients are matched by position with the loads in file order, so the i-th
            // coefficient scales the i-th bar line of this beam.
            if (comb != null)
            {
                int nc = comb.coeff_comb.Length;
                int num_carichi = arr.Count;
                // Load and coefficient counts must agree exactly; otherwise the result is null.
                if (num_carichi != nc) return null;
                List<double[]> rr = new List<double[]>();
                double[] rra = new double[arr[0].Length]; // 3 elementi : caso qy qz
                // The combined element keeps the case number of the first load.
                rra[0] = arr[0][0];
                counter = 0;
                while (counter < nc)
                {
                    // Example: coefficients 1.3|1.5 on qy values 2 and 4 give 2.6 + 6 = 8.6, and
                    // qz is summed the same way.
                    rra[1] += comb.coeff_comb[counter] * arr[counter][1];
                    rra[2] += comb.coeff_comb[counter] * arr[counter][2];
                    counter++;
                }
                rr.Add(rra);
                arr = null;
                comb = null;
                return rr;
            }
            else
            {
                comb = null;
                // Without a combination the per-case rows are returned as read.
                return arr;
            }
        }

        /// <summary>
        /// Ricavo i dati specifici per la trave dal file carichi (.dat) dal file
        /// specificato in base alla condizione o alla combinazione.
        /// ncond e ncomb indica quale delle due devo cercare.
        /// xpos indica la posizione (da -1 a 1) lungo la trave in cui leggere i valori.
        /// </summary>
        public static List<clCarico> trave_get_data_carichi_da_file(double trave_L, int opt_kN, int opt_sist_rif_kip, string filename, int ncond, int ncomb, double xpos)
        {
            // Collects the loads recorded at isoparametric position xpos, one clCarico per
            // matching "x=" line, tagged with its condition or combination number and converted by
            // opt_kN and opt_sist_rif_kip.
            List<clCarico> arr = new List<clCarico>();
            // An out-of-range xpos returns an empty list before the file is checked, so in that
            // case even a missing file does not give null.
            if ((xpos < -1) || (xpos > 1)) return arr;
            string dirtemp = frmMain.DirTmp;
            int counter = 0;
            string str = "";
            double xr;
            
            clCarico carico = new clCarico();
            // Moments are divided by 1000 and forces left as they are; with opt_kN=1 both get a
            // further 1000, e.g. Fx=2500 becomes 2.5 and Mx=3000000 becomes 3.
            double coeff_in = 1000;
            double coeff_in1 = 1;
            if (opt_kN == 1)
            {
                coeff_in *= 1000;
                coeff_in1 *= 1000;
            }
            // The factors are built as divisors and then inverted, so every value below is
            // multiplied.
            coeff_in = 1 / coeff_in;
            coeff_in1 = 1 / coeff_in1;

            // A missing file gives null, as distinct from an empty list when nothing matched.
            if (!(File.Exists(filename))) return null;
            using (StreamReader fd = new StreamReader(filename))
            {
                while (true)
                {
                    str = fd.ReadLine();
                    if (str == null) break;
                    // A positive ncond only turns on the conditions section. Every condition in it
                    // is read and tagged with its own number, not just the one equal to ncond.
                    if (str.StartsWith("condizione") && (ncond > 0))
                    {
                        string[] arrstr = str.Split(':');
                        // The header number is the text before ':' with "condizione" removed.
                        int condizione = clFunctionsGen.func_converti_string_to_int (arrstr[0].Replace("condizione", "").Trim());
                        while (true)
                        {
                            str = fd.ReadLine();
                            // Only "x" data lines and further "cond" headers continue the section;
                            // any other line, or end of file, ends it.
                            if (str == null || !(str.StartsWith("x") || str.StartsWith("cond"))) break;
                            arrstr = str.Split(';');
                            // A new header in the middle of the section switches the number given
                            // to the following data lines.
                            if (str.StartsWith("cond"))
                            {
                                arrstr = str.Split(':');
                                carico = new clCarico();
                                condizione = clFunctionsGen.func_converti_string_to_int(arrstr[0].Replace("condizione", "").Trim());
                                carico.numero = condizione;
                                continue;
                            }
                            // -2 can never equal an xpos in [-1,1], so a data line with no x field
                            // is dropped.
                            xr = -2;
                            carico = new clCarico();
                            carico.numero = condizione;
                            counter = 0;
                            while (counter < arrstr.Length)
                            {
                                string[] strarr = arrstr[counter].Split('=');
                                if (strarr.Length == 2)
                                {
                                    if (strarr[0] == "x")
                                    {
                                        xr = clFunctionsGen.func_converti_string_to_db(strarr[1]);
                                        // The file position is rounded to three decimals and
                                        // compared exactly, so xpos must be given to three
                                        // decimals: 0.3333 never matches a stored 0.333.
                                        xr = Math.Round(xr, 3);
                                        // A mismatch stops reading the fields of this line, and
                                        // the record is then discarded at the add below.
                                        if (xr != xpos) break;
                                        carico.xpos_abs_from_iso(trave_L, xr, false);
                                    }
                                    // With opt_sist_rif_kip 0 the file axes map directly onto the
                                    // load's axes.
                                    if (opt_sist_rif_kip == 0)
                                    {
                                        if (strarr[0] == "Fx") carico.Fx = coeff_in1 * clFunctionsGen.func_converti_string_to_db(strarr[1]);
                                        if (strarr[0] == "Fy") carico.Fy = coeff_in1 * clFunctionsGen.func_converti_string_to_db(strarr[1]);
                                        if (strarr[0] == "Fz") carico.Fz = coeff_in1 * clFunctionsGen.func_converti_string_to_db(strarr[1]);

                                        if (strarr[0] == "Mx") carico.Mx = coeff_in * clFunctionsGen.func_converti_string_to_db(strarr[1]);
                                        if (strarr[0] == "My") carico.My = coeff_in * clFunctionsGen.func_converti_string_to_db(strarr[1]);
                                        if (strarr[0] == "Mz") carico.Mz = coeff_in * clFunctionsGen.func_converti_string_to_db(strarr[1]);
                                    }
                                    else
                                    {
                                        // Otherwise the axes are rotated for forces and moments
                                        // alike: file x goes to z, y to x and z to y.
                                        if (strarr[0] == "Fx") carico.Fz = coeff_in1 * clFunctionsGen.func_converti_string_to_db(strarr[1]);
                                        if (strarr[0] == "Fy") carico.Fx = coeff_in1 * clFunctionsGen.func_converti_string_to_db(strarr[1]);
                                        if (strarr[0] == "Fz") carico.Fy = coeff_in1 * clFunctionsGen.func_converti_string_to_db(strarr[1]);

                                        if (strarr[0] == "Mx") carico.Mz = coeff_in * clFunctionsGen.func_converti_string_to_db(strarr[1]);
                                        if (strarr[0] == "My") carico.Mx = coeff_in * clFunctionsGen.func_converti_string_to_db(strarr[1]);
                                        if (strarr[0] == "Mz") carico.My = coeff_in * clFunctionsGen.func_converti_string_to_db(strarr[1]);
                                    }
                                }
                                counter++;
                            }
                            // Only records whose x matched are kept; values read before the x
                            // field are kept with them.
                            if (xr == xpos) arr.Add(carico);
                        }
                    }
                    // The null check covers a conditions section that ran to end of file. A
                    // "combinazione" header that ended the conditions loop is handled here in the
                    // same pass.
                    if (str != null && str.StartsWith("comb") && (ncomb > 0))
                    {
                        string[] arrstr = str.Split( ':');
                        // As with conditions, a positive ncomb enables the section and every
                        // combination in it is collected under its own number.
                        int comb = clFunctionsGen.func_converti_string_to_int(arrstr[0].Replace("combinazione", "").Trim());
                        while (true)
                        {
                            str = fd.ReadLine();
                            // "x" lines and further "comb" headers continue the section; anything
                            // else ends it.
                            if (str == null || !(str.StartsWith("x") || str.StartsWith("comb"))) break;
                            if (str.StartsWith("comb"))
                            {
                                arrstr = str.Split(':');
                                carico = new clCarico();
                                comb = clFunctionsGen.func_converti_string_to_int(arrstr[0].Replace("combinazione", "").Trim());
                                carico.numero = comb;
                                continue;
                            }
                            arrstr = str.Split( ';');
                            xr = -2;
                            // Each data line starts a fresh record carrying the current
                            // combination number.
                            carico = new clCarico();
                            carico.numero = comb;
                            counter = 0;
                            while (counter < arrstr.Length)
                            {
                                string[] strarr = arrstr[counter].Split('=');
                                if (strarr.Length == 2)
                                {
                                    if (strarr[0] == "x")
                                    {
                                        xr = clFunctionsGen.func_converti_string_to_db(strarr[1]);
                                        // Same three-decimal exact match as in the conditions
                                        // section.
                                        xr = Math.Round (xr,3);
                                        if (xr != xpos) break;
                                        carico.xpos_abs_from_iso(trave_L, xr, false);
                                    }
                                    if (opt_sist_rif_kip == 0)
                                    {
                                        if (strarr[0] == "Fx") carico.Fx = coeff_in1 * clFunctionsGen.func_converti_string_to_db(strarr[1]);
                                        if (strarr[0] == "Fy") carico.Fy = coeff_in1 * clFunctionsGen.func_converti_string_to_db(strarr[1]);
                                        if (strarr[0] == "Fz") carico.Fz = coeff_in1 * clFunctionsGen.func_converti_string_to_db(strarr[1]);

                                        if (strarr[0] == "Mx") carico.Mx = coeff_in * clFunctionsGen.func_converti_string_to_db(strarr[1]);
                                        if (strarr[0] == "My") carico.My = coeff_in * clFunctionsGen.func_converti_string_to_db(strarr[1]);
                                        if (strarr[0] == "Mz") carico.Mz = coeff_in * clFunctionsGen.func_converti_string_to_db(strarr[1]);
                                    }
                                    else
                                    {
                                        if (strarr[0] == "Fx") carico.Fz = coeff_in1 * clFunctionsGen.func_converti_string_to_db(strarr[1]);
                                        if (strarr[0] == "Fy") carico.Fx = coeff_in1 * clFunctionsGen.func_converti_string_to_db(strarr[1]);
                                        if (strarr[0] == "Fz") carico.Fy = coeff_in1 * clFunctionsGen.func_converti_string_to_db(strarr[1]);

                                        if (strarr[0] == "Mx") carico.Mz = coeff_in * clFunctionsGen.func_converti_string_to_db(strarr[1]);
                                        if (strarr[0] == "My") carico.Mx = coeff_in * clFunctionsGen.func_converti_string_to_db(strarr[1]);
                                        if (strarr[0] == "Mz") carico.My = coeff_in * clFunctionsGen.func_converti_string_to_db(strarr[1]);
                                    }
                                }
                                counter++;
                            }
                            // The same position filter as for conditions decides which combination
                            // records are kept.
                            if (xr == xpos) arr.Add(carico);
                        }
                    }
                }
            }
            carico = null ;
            // The list is empty when neither enabled section had a line at xpos.
            return arr;
        }
    }
}
