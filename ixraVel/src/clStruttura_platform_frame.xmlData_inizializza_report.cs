/*
 * Rebuilds the XML report skeleton for a structural check run, and provides a helper that files a
 * single message node into one of the report sections. The report method ensures the DATA node
 * exists and empties the verification and message sections. It builds a summary table whose rows
 * depend on the tipo field and on flags in opt. It then appends note and warning messages and,
 * when tipo is not 2 and Piani has more than one element, two inter-storey drift tables (SLD and
 * SLV). Nodes are built through xData.OwnerDocument and xVerifiche.OwnerDocument and appended
 * under xVerifiche. These must be the same document, because XmlNode.AppendChild throws for a node
 * created by another document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Windows;

namespace ixraVel
{
    public partial class clStruttura_platform_frame
        {
            //inizializza parametri di output XML
            public void xmlData_inizializza_report(string opt)
            {
                // The DATA node must exist before any row is built, because every tr and td below
                // is created through xData.OwnerDocument and would fail on a null xData.
                if (xData == null)// create node if non existent
                {
                    xData = this.XmlDoc.CreateElement("DATA");

                    // The new DATA node is attached under xRoot only when it is first created, so
                    // repeated calls reuse one DATA element instead of adding more.
                    xRoot.AppendChild(xData);
                }
                // Both sections are emptied so that a second call rebuilds the report rather than
                // stacking a second set of tables and messages. RemoveAll also drops the
                // attributes of these two nodes.
                this.xVerifiche.RemoveAll();
                this.xMessaggi.RemoveAll();

                string sStyle = "";
                // Each entry is a pair: index 0 is the visible label and index 1 is the key stored
                // as the row's name attribute.
                List<string[]> qRows = new List<string[]>();

                // The three tipo branches pick different check lists. A tipo value outside 0–2
                // adds no rows here, leaving only the optional "-SB-" rows and the title row.
                if (tipo == 0)
                {
                    qRows.Add(new string[] { "STATUS VERIFICA GENERALE", "sint_ver_gen" });
                    qRows.Add(new string[] { "- verifica fattore Teta [7.3.3]:", "sint_ver_teta" });
                    qRows.Add(new string[] { "- verifica a taglio :", "sint_ver_taglio" });
                    qRows.Add(new string[] { "- verif. presso-flessione :", "sint_ver_pressofless" });
                    qRows.Add(new string[] { "- verif. a ribaltamento : ", "sint_ver_ribaltamento" });
                    qRows.Add(new string[] { "- verif. a scorrimento (Gen.) : ", "sint_ver_scorrimento" });
                    qRows.Add(new string[] { "- verif. a scorr. pareti su TR(*) : ", "sint_ver_scorrim_fond" });
                    qRows.Add(new string[] { "- verif. a scorr. TR(**) : ", "sint_ver_scorrim_dormfond" });
                    qRows.Add(new string[] { "- verif. a flessione orizzontale (vento) : ", "sint_ver_flessione" });
                    qRows.Add(new string[] { "- verif. spostam. SLO : ", "sint_ver_SLO" });
                    qRows.Add(new string[] { "- verif. spostam. SLD : ", "sint_ver_SLD" });
                    qRows.Add(new string[] { "- verif. sisma ortogonale : ", "sint_ver_sismaorto" });
                    qRows.Add(new string[] { "- verif. architravi/cordoli : ", "sint_ver_architravi_cordoli" });
                    qRows.Add(new string[] { "- verif. conn. trave-montante : ", "sint_ver_conn_TM" });
                    qRows.Add(new string[] { "- verif. conn. montanti : ", "sint_ver_conn_MM" });
                    qRows.Add(new string[] { "- verif. dist. connettori GEN : ", "sint_ver_distconn_gen" });
                    qRows.Add(new string[] { "  1. verif. dist. chiodatura : ", "sint_ver_distchiod" });
                    qRows.Add(new string[] { "  2. verif. dist. connettori holdown : ", "sint_ver_distHD" });
                    qRows.Add(new string[] { "  3. verif. dist. connettori tie-down : ", "sint_ver_distTD" });
                    qRows.Add(new string[] { "- verif. duttilità : ", "sint_ver_dutt" });
                    qRows.Add(new string[] { "- verif. ingobbam. pannello : ", "sint_ver_ingobpann" });
                    qRows.Add(new string[] { "- classe di servizio:", "sint_ver_clserv" });
                    qRows.Add(new string[] { "- c.sic.min sisma parall:", "csic_sisma_parall" });
                    qRows.Add(new string[] { "- verif. solai : ", "ver_solai" });
                    qRows.Add(new string[] { "- verif. conn. cord.solaio/trave telaio : ", "sint_ver_conn_cordolo_parete" });
                    qRows.Add(new string[] { "- verif. conn. solaio/parete : ", "sint_ver_conn_solaio_parete"});

                }
                // This branch keeps the same keys as tipo 0 where the checks overlap, and adds
                // keys such as conf_130022, sint_ver_ribaltamento_glob and sint_ver_conn_trasv.
                if (tipo == 1)
                {
                    qRows.Add(new string[] { "STATUS VERIFICA GENERALE", "sint_ver_gen" });

                    qRows.Add(new string[] { "- conformità EAD 130022 :", "conf_130022" }); // nuova ver. 1.0.0.1 giu 18
                    qRows.Add(new string[] { "- verifica fattore Teta :", "sint_ver_teta" }); 
                    qRows.Add(new string[] { "- verif. duttilità : ", "sint_ver_dutt" });
                    qRows.Add(new string[] { "- verifica a taglio :", "sint_ver_taglio" });
                    qRows.Add(new string[] { "- verif. presso-flessione :", "sint_ver_pressofless" });
                    qRows.Add(new string[] { "- verif. a scorrimento (Gen.) : ", "sint_ver_scorrimento" });
                    qRows.Add(new string[] { "- verif. a scorrimento (solo fond.) : ", "sint_ver_scorrim_fond" });
                    qRows.Add(new string[] { "- verif. a scorrimento (trave radice) : ", "sint_ver_scorrim_dormfond" });
                    qRows.Add(new string[] { "- verif. a flessione orizz. (vento): ", "sint_ver_flessione" });

                    qRows.Add(new string[] { "- verif. ribaltamento loc. :", "sint_ver_ribaltamento" });   
                    qRows.Add(new string[] { "- verif. ribaltamento glob. :", "sint_ver_ribaltamento_glob" }); // nuova ver. 1.0.0.1 giu 18

                    qRows.Add(new string[] { "- verif. architravi/cordoli : ", "sint_ver_architravi_cordoli" });
                    qRows.Add(new string[] { "- verif. spostam. SLO : ", "sint_ver_SLO" });
                    qRows.Add(new string[] { "- verif. spostam. SLD : ", "sint_ver_SLD" });
                    qRows.Add(new string[] { "- verif. sisma ortogonale : ", "sint_ver_sismaorto" });
                    qRows.Add(new string[] { "- c.sic.min sisma parall:", "csic_sisma_parall" });
                    qRows.Add(new string[] { "- verif. solai : ", "ver_solai" });
                    qRows.Add(new string[] { "- verif. conn. solaio/parete : ", "sint_ver_conn_solaio_parete" }); // nuova ver. 1.0.0.1 giu 18
                    qRows.Add(new string[] { "- verif. conn. pareti trasv.: ", "sint_ver_conn_trasv" }); // nuova ver. 1.0.0.1 giu 18

                }
                // This branch has the shortest list, and tipo 2 also skips the drift tables
                // further down.
                if (tipo == 2)
                {
                    qRows.Add(new string[] { "STATUS VERIFICA GENERALE", "sint_ver_gen" });
                    qRows.Add(new string[] { "- verif. a scorrimento (Gen.) : ", "sint_ver_scorrimento" });
                    qRows.Add(new string[] { "- verif. a scorrimento (solo fond.) : ", "sint_ver_scorrim_fond" });
                    qRows.Add(new string[] { "- verif. a scorrimento (trave radice) : ", "sint_ver_scorrim_dormfond" });
                    qRows.Add(new string[] { "- verif. ribaltamento : ", "sint_ver_ribaltamento" });  
                    qRows.Add(new string[] { "- verif. giunz. pannelli : ", "sint_ver_giunzpann" });  
                    qRows.Add(new string[] { "- verif. conn. solaio/parete : ", "sint_ver_conn_solaio_parete" }); // nuova ver. 1.0.0.1 giu 18
                }
                // The flag is matched as a substring anywhere in opt. Its two rows are appended
                // after the tipo rows, so they always appear last in the summary table.
                if (opt.Contains("-SB-")) // suolo buono
                {
                    qRows.Add(new string[] { "- classif.sism. : ", "PAM" });
                    qRows.Add(new string[] { "- classif.sism. : ", "Is-v" });
                }
                //blocco delle VERIFICHE:SINTESI--------------------------------------------
                XmlNode tr;
                XmlNode tabb;
                XmlElement el1;
                // The summary table gets one tr per qRows entry plus a title row, which is why the
                // rows attribute is qRows.Count + 1. For example, tipo 1 without "-SB-" has 21
                // entries, so rows is "22".
                tabb = this.xVerifiche.OwnerDocument.CreateElement("table");
                this.xVerifiche.AppendChild(tabb);
                ((XmlElement)tabb).SetAttribute("rows", (qRows.Count + 1).ToString());// number of rows plus 1 for title row
                ((XmlElement)tabb).SetAttribute("cols", "3");// number of cols 
                ((XmlElement)tabb).SetAttribute("name", "tab_sintesi");
                // sStyle is reused by each table in this method, and every one of them is set to
                // full width.
                sStyle = "width:100%;";
                ((XmlElement)tabb).SetAttribute("style", sStyle);
                //add title row
                tr = this.xData.OwnerDocument.CreateElement("tr");
                tabb.AppendChild(tr);
                //write column title
                //defining style for td element
                el1 = (XmlElement)this.xData.OwnerDocument.CreateElement("td");
                ((XmlElement)el1).SetAttribute("colspan", "3");//title
                ((XmlElement)el1).SetAttribute("style", "font-weight:bold;text-align:center;font-size:12px");//title
                tr.AppendChild(el1);
                // The title cell spans all three columns, matching the cols attribute of "3".
                el1.InnerText = "SINTESI RISULTATI";

                // Each body row carries only its label in column 1. Columns 2 and 3 are left empty
                // here and are located later through the row's name attribute.
                foreach (string[] rew in qRows)
                {
                    tr = this.xData.OwnerDocument.CreateElement("tr");
                    tabb.AppendChild(tr);
                    ((XmlElement)tr).SetAttribute("name", rew[1]);
                    ((XmlElement)tr).SetAttribute("style", "border-bottom:1px solid black;");
                    //colonna 1
                    el1 = (XmlElement)this.xData.OwnerDocument.CreateElement("td");
                    ((XmlElement)el1).SetAttribute("width", "200px");
                    tr.AppendChild(el1);
                    // The label text is the first element of the pair, and the second element has
                    // already been written as the name attribute above.
                    el1.InnerText = rew[0];
                    ((XmlElement)el1).SetAttribute("style", "border-bottom:1px dashed #99b0b7;");
                    //colonna 2
                    el1 = (XmlElement)this.xData.OwnerDocument.CreateElement("td");
                    ((XmlElement)el1).SetAttribute("width", "120px");
                    tr.AppendChild(el1);
                    ((XmlElement)el1).SetAttribute("style", "border-bottom:1px dashed #99b0b7;");
                    //colonna 3
                    el1 = (XmlElement)this.xData.OwnerDocument.CreateElement("td");
                    tr.AppendChild(el1);
                    ((XmlElement)el1).SetAttribute("style", "border-bottom:1px dashed #99b0b7;");
                }

                // These footnotes explain the (*) and (**) markers that appear only in the tipo 0
                // labels.
                if (tipo == 0)
                {
                    this.xml_add_msg("", "dettagli", "", "verifica");
                    this.xml_add_msg("- (*) verif. a scorr. pareti su TR = scorrimento pareti su trave di banchina / trave radice", "dettagli", "Dettagli verifiche : ", "verifica");    
                    this.xml_add_msg("- (**) verif. a scorr. TR = scorrimento trave di banchina / trave radice su fondazione c.a.", "dettagli", "Dettagli verifiche : ", "verifica"); 
                }

              // This is the one message added with the marked flag, so it receives marked="1" and
              // is placed among the verification nodes.
              this.xml_add_msg_marked("", "warning_0", "SINTESI DEI WARNINGS : ", "verifica",true);  
              this.xml_add_msg("", "dettagli", "Dettagli verifiche : ", "verifica");
              // The drift tables are produced for tipo 0 and tipo 1, but never for tipo 2.
              if (tipo != 2)
              {
                  // With only one element in Piani there are no storeys above index 0, so no drift
                  // rows would exist. The whole drift block is therefore skipped.
                  if (Piani.Count > 1) // se presente almeno 1 piano
                  {
                      //-----SPOSTAMENTI DI INTERPIANO MASSSIMI INVILUPPO SLD-----------------------
                      string titolo = "Spostamenti di interpiano massimi (inviluppo) SLD:";
                      this.xml_add_msg("", "dettagli", titolo, "verifica");
                      this.xml_add_msg("Spostamenti SLD di interpiano massimi nelle 4 direzioni considerate espressi in mm:", "dettagli", titolo, "verifica");
                      tabb = this.xVerifiche.OwnerDocument.CreateElement("table");
                      this.xVerifiche.AppendChild(tabb);
                      ((XmlElement)tabb).SetAttribute("rows", (this.Piani.Count + 1).ToString());// number of rows
                      ((XmlElement)tabb).SetAttribute("cols", "5");// number of cols
                      ((XmlElement)tabb).SetAttribute("name", "tab_spost_max_sld");
                      sStyle = "width:100%;";
                      ((XmlElement)tabb).SetAttribute("style", sStyle);
                      this.xml_add_msg("", "dettagli", titolo, "verifica");
                      qRows = new List<string[]>();
                      // The four column headers are the base direction from Piani[0] plus 0, 90,
                      // 180 and 270 degrees. For example, spostam_max_dir0 = 15 gives "15°",
                      // "105°", "195°" and "285°". The no-suffix ToString follows the current
                      // culture.
                      string[] ele1 = new string[4] { Piani[0].spostam_max_dir0.ToString() + "°",
                                                        (Piani[0].spostam_max_dir0 + 90.0).ToString() + "°",
                                                        (Piani[0].spostam_max_dir0 + 180.0).ToString() + "°", (Piani[0].spostam_max_dir0 + 270.0).ToString() + "°" };
                      string[] r1=new string[5];
                      r1[0] = "piano/dir.";
                      // The header row is "piano/dir." followed by the four direction labels,
                      // which gives five cells to match cols="5".
                      for (int i = 0; i < 4; i++){r1[i + 1] = ele1[i];}
                    qRows.Add(r1);
                    
                      
                      // The SLD rows start from index 1, skipping Piani[0], which the inline note
                      // names as the foundation level.
                      for (int i = 1; i < Piani.Count; i++)// inizio da 1 perchè 0 è il piano fondaz.
                      {
                          r1=new string[5];
                          r1[0] = "piano " + Piani[i].numero.ToString();
                          // The SLD values come from row 1 of spost_max, with column j matching
                          // the j-th direction header. Each value is rounded to two decimals
                          // before formatting, so 3.456 becomes 3.46.
                          for (int j = 0; j < 4; j++){ r1[j + 1] = Math.Round(Piani[i].spost_max[1, j], 2).ToString(clFunctionsGen.string_format_decimale(2));}
                          qRows.Add(r1);
                      }
                      foreach (string[] ele2 in qRows)
                      {
                          // The row name is taken from cell 1. For the header row this is the
                          // first direction label, and for data rows it is the value in the first
                          // direction.
                          tr = this.xData.OwnerDocument.CreateElement("tr");
                          tabb.AppendChild(tr);
                          ((XmlElement)tr).SetAttribute("name", ele2[1]);
                          ((XmlElement)tr).SetAttribute("style", "border-bottom:1px solid black;");
                          // There are exactly five cells per row. The first cell, holding the
                          // storey label, is widened to 70px, and the others stay at 40px.
                          for (int i = 0; i < 5; i++)
                          {
                              XmlNode td2 = this.xData.OwnerDocument.CreateElement("td");
                              ((XmlElement)td2).SetAttribute("width", "40px");
                              if (i == 0) { ((XmlElement)td2).SetAttribute("width", "70px"); }
                              tr.AppendChild(td2);
                              td2.InnerText = ele2[i];
                              ((XmlElement)td2).SetAttribute("style", "border-bottom:1px dashed #99b0b7;");
                          }
                      }

                    // This empty message closes the SLD block under the same title before the SLV
                    // block begins.
                    this.xml_add_msg("", "dettagli", titolo, "verifica");
                    //-----SPOSTAMENTI DI INTERPIANO MASSSIMI INVILUPPO SLV-----------------------
                    titolo = "Spostamenti di interpiano massimi (inviluppo) SLV:";
                    string msg = "Spostamenti massimi SLV di interpiano massimi nelle 4 direzioni considerate espressi in mm ";
                    msg += "(calcolati secondo 7.3.3.3):";
                    // The SLV description is built in two parts and then filed under the SLV
                    // title.
                    this.xml_add_msg(msg, "dettagli", titolo, "verifica");
                    tabb = this.xVerifiche.OwnerDocument.CreateElement("table");
                    this.xVerifiche.AppendChild(tabb);
                    ((XmlElement)tabb).SetAttribute("rows", (this.Piani.Count + 1).ToString());// number of rows
                    ((XmlElement)tabb).SetAttribute("cols", "5");// number of cols
                    ((XmlElement)tabb).SetAttribute("name", "tab_spost_max_slv");
                    sStyle = "width:100%;";
                    ((XmlElement)tabb).SetAttribute("style", sStyle);
                    this.xml_add_msg(msg, "dettagli", titolo, "verifica");
                    qRows = new List<string[]>();
                    // The SLV header reuses ele1, so both tables share the same four direction
                    // labels taken from Piani[0].
                    r1 = new string[5];
                    r1[0] = "piano/dir.";
                    for (int i = 0; i < 4; i++) { r1[i + 1] = ele1[i]; }
                    qRows.Add(r1);
                    // Unlike the SLD loop, this one starts at index 0, so Piani[0] gets its own
                    // row in the SLV table.
                    for (int i = 0; i < Piani.Count; i++)
                    {
                        r1=new string[5];
                        r1[0] = "piano " + Piani[i].numero.ToString();
                        for (int j = 0; j < 4; j++)
                        {
                            // The SLV values come from row 2 of spost_max, with the same rounding
                            // to two decimals and the same format as the SLD table.
                            r1[j + 1] = Math.Round(Piani[i].spost_max[2, j], 2).ToString(clFunctionsGen.string_format_decimale(2));
                        }
                        qRows.Add(r1);
                    }
                    // Rows are emitted in the same five-cell layout as the SLD table, with the
                    // name attribute again taken from cell 1.
                    foreach (string[] ele2 in qRows)
                    {
                        tr = this.xData.OwnerDocument.CreateElement("tr");
                        tabb.AppendChild(tr);
                        ((XmlElement)tr).SetAttribute("name", ele2[1]);
                        ((XmlElement)tr).SetAttribute("style", "border-bottom:1px solid black;");
                        for (int i = 0; i < 5; i++)
                        {
                            XmlNode td2 = this.xData.OwnerDocument.CreateElement("td");
                            ((XmlElement)td2).SetAttribute("width", "40px");
                            if (i == 0) { ((XmlElement)td2).SetAttribute("width", "70px"); }
                            tr.AppendChild(td2);
                            td2.InnerText = ele2[i];
                            ((XmlElement)td2).SetAttribute("style", "border-bottom:1px dashed #99b0b7;");
                        }
                    }

                    // A closing empty message under the SLV title ends the drift section of the
                    // report.
                    this.xml_add_msg("", "dettagli", titolo, "verifica");
                }
              }
            }
        /// <summary>
        ///  genera un nodo xml per report output con i risultati di una verifica/messaggio
        /// </summary>
        /// <param name="msg">il messaggio associato al dettaglio del report</param>
        /// <param name="categoria">categoria (ad es.  'dettagli')</param>
        /// <param name="titolo">titolo del messaggio</param>
        /// <param name="extra">'controlli', 'verifiche', 'messaggi'</param>
        /// <param name="marked">se true aggiunge l'attributo marked = '1'</param>
        public void xml_add_msg_marked(string msg, string categoria, string titolo, string extra,bool marked)
        {
            // The element is created from XmlDoc, so xMessaggi, xVerifiche and xDatiInput must
            // belong to that same document for the appends below to succeed.
            XmlNode mess = XmlDoc.CreateElement("messaggio");//gen. XmlElement dr1 report
            // The node is first placed in xMessaggi. That is where it stays when extra matches
            // none of the recognised values below.
            xMessaggi.AppendChild(mess);//aggiungi nodo report html
            // The text is stored twice: as the node's inner text and as the report attribute.
            mess.InnerText = msg;
            ((XmlElement)mess).SetAttribute("categoria", categoria);
            ((XmlElement)mess).SetAttribute("report", msg);
            ((XmlElement)mess).SetAttribute("titolo", titolo);
            // The marked attribute is written only when marked is true, so unmarked messages carry
            // no marked attribute at all rather than marked="0".
            string s = "0";
            if (marked) { s = "1"; }
            if (marked) { ((XmlElement)mess).SetAttribute("marked", s); }
            // AppendChild detaches a node from its current parent before inserting it. For
            // "verifica" or "verifiche", the message therefore moves out of xMessaggi into
            // xVerifiche rather than being copied.
            if (extra == "verifica" || extra == "verifiche") { xVerifiche.AppendChild(mess); }
            // "input" moves the message into xDatiInput in the same way.
            if (extra == "input") { xDatiInput.AppendChild(mess); }
            // For "messaggi" or "controlli", the node is appended again to xMessaggi, which leaves
            // it as the last child there.
            if (extra == "messaggi" || extra == "controlli") { xMessaggi.AppendChild(mess); }
        }
    }
}
