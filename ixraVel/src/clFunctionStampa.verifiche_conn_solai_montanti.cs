/*
 * Builds two sections of the structural report as XML under the print node xStampa: checks of
 * floor-to-wall connections and checks of connections between adjacent studs. Each method first
 * checks a structure-level status and counts the walls that qualify. If the status is negative or
 * no wall qualifies, it returns true and adds nothing. Otherwise it appends an H1 title, spacer or
 * intro paragraphs, a two-column legend table and a per-wall summary table. Each table is filled
 * from a string matrix Key through stampa_xml_crea_tabella, after which the code merges the title
 * cell and bolds heading cells. Any exception shows a message box and makes the method return
 * false.
 */
using System;
using System.Windows.Forms;
using System.Xml;
namespace ixraVel
{
    internal partial class clFunctionStampa
    {

        //stampa relazione strutturale
        public static bool stampa_xml_relazione_struttura_verifiche_conn_solai_pareti(ref clStruttura_platform_frame struttura_platformframe, bool blegenda, ref clProgetto Progetto, ref XmlNode xStampa, string align, string border, string styleH1, string voci)
        {
            // Scratch string reused for legend text, the verdict suffix and formatted cell values.
            string ff;           
            try
            {
                /// COSTRUZIONE RELAZIONE VERIFICHE

                XmlNode nodo10T = default(XmlNode);
                // New table elements are created from this document, because XmlDocument only
                // accepts nodes created by the same document they are appended to.
                XmlDocument doc10 = xStampa.OwnerDocument;

                // A negative structure-level status skips the whole section and returns true, so
                // the caller sees the same result as a completed print.
                if (struttura_platformframe.status_verifica_connessioni_solai < 0)
                    return true;
                int c = 0;
                // The first pass counts walls with a non-negative status and at least one result
                // matrix. The count c sizes the summary table, and when it is zero the section is
                // suppressed.
                foreach (clParete_PlatformFrame clpar in struttura_platformframe.Pareti)
                {
                    if (clpar != null)
                    {
                        if (clpar.status_verifica_connessione_solaio >= 0)
                        {
                            if (clpar.ListVer_conn_solaio_parete.Count>=1)
                            {
                                c++;
                            }
                        }
                    }
                }

                if (c == 0)
                    return true;


                string titolo;
                titolo = "VERIFICHE CONNESSIONI SOLAI SU PARETI";

                nodo10T = stampa_xml_addText(titolo, ref xStampa, "", "H1", 0, "", "l", border);
                ((XmlElement)nodo10T).SetAttribute("insertafter", "");


                // An unstyled empty text, then an empty paragraph appended explicitly, separate
                // the title from the legend table.
                nodo10T = stampa_xml_addText("", ref xStampa, "", "", 0, "", "l", border);

                nodo10T = stampa_xml_addText("", ref xStampa, "", "p", 0, "", "l", border);
                ((XmlElement)nodo10T).SetAttribute("insertafter", "");
                xStampa.AppendChild(nodo10T);


                //LEGENDA
                string cod_tabella_query;
                XmlNode nodoTabella_query = default(XmlNode);
                // This code is used both to look up an existing table by its nome attribute and as
                // the name passed to stampa_xml_crea_tabella. It is concatenated into an XPath
                // literal, so it must not contain an apostrophe.
                cod_tabella_query = "tabella_verifica_connSP_sintesi_pre-rel";

                nodoTabella_query = xStampa.SelectSingleNode("tabella[@nome='" + cod_tabella_query + "']");
                // If no table with this name exists yet, a new empty tabella element is appended
                // at the end of xStampa.
                if (nodoTabella_query == null)
                {
                    nodoTabella_query = doc10.CreateElement("tabella");
                    xStampa.AppendChild(nodoTabella_query);
                }
                ((XmlElement)nodoTabella_query).SetAttribute("align", align);
                ((XmlElement)nodoTabella_query).SetAttribute("border", border);



                int ncol;
                string colWidth;
                ncol = 2;
                // Column widths are pipe-separated, one per column: 80 for the key column and 400
                // for the description.
                colWidth = "80|400";
                ((XmlElement)nodoTabella_query).SetAttribute("colsw", colWidth);
               
                int nrig;
                // Seven rows: the title row plus six legend entries (tipo., comb., Nc, Vsd, Vrd,
                // csic), which c2 walks from 1 to 6.
                nrig = 7;
                string[,] Key = new string[nrig, ncol];
                int riga;
                riga = 0;
                //'legenda
                ff = "Legenda verifica connessioni solaio / parete";
                Key[0, 0] = ff;
                int c2;
                c2 = 1;
                Key[c2, 0] = "tipo.";
                ff = "tipo di collegamento : ";
                // Walks archivio_pareti, not Pareti, and lists only walls whose head-floor number
                // and joint-check flag are both nonzero. These keys use the archive wall's numero,
                // while the summary table's tipo column shows each wall's num_archivio_std.
                foreach (clParete_PlatformFrame clpar in struttura_platformframe.archivio_pareti)
                {
                    if (clpar != null)
                    {
                        if (clpar.xlam_solaio_testa_numero != 0 && clpar.xlam_solaio_testa_verifica_giunto != 0)
                        {
                            ff += "\n  - C" + clpar.numero.ToString() + ": ";
                            // opt_arr indexed by opt gives the label of the selected option; an
                            // out-of-range opt throws and ends in the catch block.
                            ff += "  " + clpar.XLam.connscorr_solaio_parete.opt_arr[clpar.XLam.connscorr_solaio_parete.opt] + " - ";
                            ff += "  " + clpar.XLam.connscorr_solaio_parete.descrizione_connessione + " ";
                            // Vrk_1 is divided by 1000 and rounded to two decimals for display in
                            // kN, e.g. 2450 becomes "2.45".
                            ff += "   \n Vrk1 = " + Math.Round((clpar.XLam.connscorr_solaio_parete.Vrk_1 / 1000), 2).ToString() + " kN - res. caratteristica a taglio singola connessione.\n";
                        }
                    }
                }
                
                Key[c2, 1] = ff;
                c2 += 1;

                Key[c2, 0] = "comb.";
                Key[c2, 1] = "numero combinazione più gravosa (a cui si riferiscono kmod e gm,s)";
                c2 += 1;
                Key[c2, 0] = "Nc";
                Key[c2, 1] = "numero di connettori (viti, angolari)";
                c2 += 1;
                Key[c2, 0] = "Vsd";
                Key[c2, 1] = "taglio di progetto agente tra solaio e parete";
                c2 += 1;
                Key[c2, 0] = "Vrd";
                Key[c2, 1] = "taglio di prog. resistente totale della connessione";
                c2 += 1;
                Key[c2, 0] = "csic";
                Key[c2, 1] = "coeff. sicurezza per comb. SLU";
                c2 += 1;

                // The verdict compares the structure-wide minimum safety coefficient with 1. A
                // value of 0.87 gives "Non verifica : c,sic,min = 0.87", while 1 or more gives "
                // VERIFICA : ...". The verdict is appended to the title cell after "  -  ".
                ff = " VERIFICA";
                if ( struttura_platformframe.status_verifica_connessioni_solai< 1) 
                    ff = "Non verifica";

                ff += " : c,sic,min = " + Math.Round(struttura_platformframe.status_verifica_connessioni_solai,  2).ToString();
                Key[0, 0] += "  -  " + ff;

                // The indexing below assumes stampa_xml_crea_tabella builds one child node per
                // row, each holding one child per column.
                stampa_xml_crea_tabella(ref doc10, ref nodoTabella_query, nrig, Key.GetLength(1), cod_tabella_query, colWidth, "l", border, cod_tabella_query, "", Key);

                // The title cell is merged across all ncol columns (here "2|1") and bolded.
                nodo10T = nodoTabella_query.ChildNodes[0].ChildNodes[0];
                ((XmlElement)nodo10T).SetAttribute("merge", ncol.ToString() + "|1");
                ((XmlElement)nodo10T).SetAttribute("style", "bold");                

                // Bolds the key column of every legend row, title row included.
                for (int i = 0; i < nrig; i++)
                {
                    nodo10T = nodoTabella_query.ChildNodes[i].ChildNodes[0];
                    ((XmlElement)nodo10T).SetAttribute("style", "bold");
                }








                // The lookup for the summary table happens before the spacer paragraph is
                // appended, so a newly created table lands after that paragraph.
                cod_tabella_query = "tabella_verifica_connSP_sintesi";
                nodoTabella_query = xStampa.SelectSingleNode("tabella[@nome='" + cod_tabella_query + "']");

                nodo10T = stampa_xml_addText("", ref xStampa, "", "p", 0, "", "l", border);
                ((XmlElement)nodo10T).SetAttribute("insertafter", "");
                xStampa.AppendChild(nodo10T);


                if (nodoTabella_query == null)
                {
                    nodoTabella_query = doc10.CreateElement("tabella");
                    xStampa.AppendChild(nodoTabella_query);
                }
                ((XmlElement)nodoTabella_query).SetAttribute("align", align);
                ((XmlElement)nodoTabella_query).SetAttribute("border", border);

                // Eleven columns: the string is built as "35" followed by ten "|40".
                ncol = 11;
                colWidth = "35";
                for (int i = 1; i < ncol; i++)
                {
                    colWidth += "|40";
                }
                ((XmlElement)nodoTabella_query).SetAttribute("colsw", colWidth);

                // Row 0 holds the title, row 1 the headings, row 2 the units, and rows from 3 on
                // hold one row per counted wall.
                nrig = 3 + c;
                Key = new string[nrig, ncol];
                riga = 0;
                ff = "Verifica connessioni solaio-parete";
                Key[0, 0] = ff;

                int c1 = 0;
                riga += 1;
                //'First row is column headings
                Key[riga, c1] = "parete";
                c1 += 1;                
                Key[riga, c1] = "piano";
                c1 += 1;
                
                Key[riga, c1] = "tipo";
                c1 += 1;
                Key[riga, c1] = "comb.";
                c1 += 1;

                Key[riga, c1] = "kmod";
                c1 += 1;
                Key[riga, c1] = "gm,s";
                c1 += 1;

                Key[riga, c1] = "Nc";
                c1 += 1;
                Key[riga, c1] = "Vsd";
                c1 += 1;
                Key[riga, c1] = "Vrd";
                c1 += 1;

                Key[riga, c1] = "csic";
                c1 += 1;
                Key[riga, c1] = "status";
                c1 += 1;


                // The second heading row holds units or "num"/"conn." sub-labels aligned under the
                // row-1 headings.
                ff = "";
                c1 = 0;
                riga += 1;
                Key[riga, c1] = "num";
                c1 += 1;
                Key[riga, c1] = "num";
                c1 += 1;
                Key[riga, c1] = "conn.";
                c1 += 1;

                Key[riga, c1] = "num";
                c1 += 1;
                Key[riga, c1] = "";
                c1 += 1;

                Key[riga, c1] = "";
                c1 += 1;
                Key[riga, c1] = "num";
                c1 += 1;

                Key[riga, c1] = "[kN]";
                c1 += 1;
                Key[riga, c1] = "[kN]";
                c1 += 1;

                Key[riga, c1] = "";
                c1 += 1;
                Key[riga, c1] = "ver.";
                c1 += 1;


                // The fill loop walks Pareti and skips null walls, walls tagged "trave", walls
                // with negative num_archivio_std, walls without a result matrix and walls with
                // negative status.
                foreach (clParete_PlatformFrame clParete in struttura_platformframe.Pareti)
                {
                    if (clParete != null) 
                    {
                        if (clParete.tag != "trave") 
                        {
                            if (clParete.num_archivio_std >= 0)
                            {
                                if (clParete.ListVer_conn_solaio_parete.Count >= 1)
                                {
                                    if (clParete.status_verifica_connessione_solaio >= 0)
                                    {
                                        int nelem;
                                        // nelem is fixed at 1, so the loop body runs once with i
                                        // == 0 and only the first branch writes the identifying
                                        // cells.
                                        nelem = 1;
                                        for (int i = 0; i < nelem; i++)
                                        {
                                            c1 = 0;
                                            riga += 1;
                                            if (i == 0)
                                            {
                                                Key[riga, c1] = clParete.numero.ToString();
                                                c1 += 1;
                                                Key[riga, c1] = clParete.piano.ToString();
                                                c1 += 1;
                                                Key[riga, c1] = "C" + clParete.num_archivio_std.ToString();
                                                c1 += 1;
                                                
                                            }
                                            else
                                            {
                                                Key[riga, c1] = "";
                                                c1 += 1;
                                                Key[riga, c1] = "";
                                                c1 += 1;
                                                Key[riga, c1] = "";
                                                c1 += 1;
                                            }
                                                                                           
                                                                          
                                            // Row i of the first result matrix feeds comb., kmod
                                            // and gm,s from columns 4, 5 and 6. Further down,
                                            // columns 2 and 1 give Vsd and Vrd and column 0 gives
                                            // csic.
                                            Key[riga, c1] = clParete.ListVer_conn_solaio_parete[0][i, 4].ToString();
                                            c1 += 1;
                                            Key[riga, c1] = clParete.ListVer_conn_solaio_parete[0][i, 5].ToString();
                                            c1 += 1;
                                            Key[riga, c1] = clParete.ListVer_conn_solaio_parete[0][i, 6].ToString();
                                            c1 += 1;

                                            double qq;
                                            // Nc is the first value of the first segment of the
                                            // connection's per-segment element list, not a value
                                            // from the result matrix.
                                            qq = clParete.XLam.connscorr_solaio_parete.ListElementi_x_tratto[0][0];
                                            Key[riga, c1] = qq.ToString();
                                            c1 += 1;

                                            Key[riga, c1] = Math.Round(clParete.ListVer_conn_solaio_parete[0][i, 2],1).ToString();
                                            c1 += 1;
                                            Key[riga, c1] = Math.Round(clParete.ListVer_conn_solaio_parete[0][i, 1], 1).ToString();
                                            c1 += 1;

                                            // csic is shown with precision that depends on its
                                            // size: 152.4 gives "152", 45.67 gives "45.7" and
                                            // 3.456 gives "3.46". Math.Round uses banker's
                                            // rounding at exact midpoints.
                                            qq = clParete.ListVer_conn_solaio_parete[0][i, 0] ;
                                            ff = ff = Math.Round(qq, 0).ToString();
                                            if (qq < 100)
                                                ff = Math.Round(qq, 1).ToString();
                                            if (qq < 10)
                                                ff = Math.Round(qq, 2).ToString();
                                            Key[riga, c1] = ff;
                                            c1 += 1;

                                            // The status column shows NoVer for 0 ≤ csic < 1 and
                                            // OK for csic > 1. A negative value or exactly 1.0
                                            // leaves "-".
                                            ff = "-";
                                            if (qq >= 0.0 && qq < 1.0)
                                                ff = "NoVer";
                                            if (qq > 1.0)
                                                ff = "OK";
                                            Key[riga, c1] = ff;
                                            c1 += 1;

                                        }
                                    }

                                }
                            }

                        }
                    }
                }


                // Builds the same structure-wide verdict as the legend title and appends it to the
                // summary title.
                ff = " VERIFICA";
                if (struttura_platformframe.status_verifica_connessioni_solai < 1)
                    ff = "Non verifica";
                ff += " : c,sic,min = " + Math.Round(struttura_platformframe.status_verifica_connessioni_solai, 2).ToString();
                Key[0, 0] += "  -  " + ff;

                // Summary cells are passed "c" alignment, whereas the legend table used "l".
                stampa_xml_crea_tabella(ref doc10, ref nodoTabella_query, nrig, Key.GetLength(1), cod_tabella_query, colWidth, "c", border, cod_tabella_query, "", Key);

                nodo10T = nodoTabella_query.ChildNodes[0].ChildNodes[0];
                ((XmlElement)nodo10T).SetAttribute("merge", ncol.ToString() + "|1");
                ((XmlElement)nodo10T).SetAttribute("style", "bold");

                // Bolds every cell of the heading row 1; the units row is left unstyled.
                for (int i = 0; i < ncol ; i++)
                {
                    nodo10T = nodoTabella_query.ChildNodes[1].ChildNodes[i];
                    ((XmlElement)nodo10T).SetAttribute("style", "bold");
                }




                /// fine costruzione RELAZIONE COMPLETA                                

                return true;
            }
            catch (Exception Err)
            {
                // Errors are reported in a message box instead of being rethrown. Nodes already
                // appended to xStampa before the failure stay in place.
                MessageBox.Show("Errore in fase di stampa delle verifiche connessioni solai pareti:\n\n" + Err.Message);
                return false;
            }
            

        }


        //stampa relazione strutturale
        public static bool stampa_xml_relazione_struttura_verifiche_conn_montanti(ref clStruttura_platform_frame struttura_platformframe, bool blegenda, ref clProgetto Progetto, ref XmlNode xStampa, string align, string border, string styleH1, string voci)
        {
            // Scratch string for the intro text, legend lines, verdict and formatted cells.
            string ff;            
            // Per-wall scratch values: d is first the connectors per metre, then the wall
            // resistance per metre, then the displayed csic. g is the connection resistance per
            // metre and gg their ratio gRd.
            double d, g, gg;
            try
            {
                /// COSTRUZIONE RELAZIONE VERIFICHE
                if (struttura_platformframe.tipo != 0)
                    return true;

                // A negative structure-level status for stud connections skips the section and
                // returns true.
                if (struttura_platformframe.status_verifica_connessioni_montanti < 0)
                    return true;

                XmlNode nodo10T = default(XmlNode);
                XmlDocument doc10 = xStampa.OwnerDocument;

                int c = 0;
                // Counts archive walls with a non-negative stud-connection status. The fill loop
                // uses the same collection and condition, so exactly c data rows are written.
                foreach (clParete_PlatformFrame clpar in struttura_platformframe.archivio_pareti)
                {
                    if (clpar != null)
                    {
                        if (clpar.status_verifica_connessione_montanti >= 0)
                        {
                            c++;
                        }
                    }
                }

                if (c == 0)
                    return true;

                                
                string titolo;
                titolo = "VERIFICHE CONNESSIONI MONTANTI AFFIANCATI";

                nodo10T = stampa_xml_addText(titolo, ref xStampa, "", "H1", 0, "", "l", border);
                ((XmlElement)nodo10T).SetAttribute("insertafter", "");


                nodo10T = stampa_xml_addText("", ref xStampa, "", "", 0, "", "l", border);


                // The intro paragraph mentions the overstrength coefficient only when the seismic
                // flag is 1 and gRd > 0. The same condition later sets gRd_min.
                ff = "Si riporta di seguito la sintesi dei risultati delle verifiche di resistenza delle connessioni tra montanti affiancati, necessarie \n";
                ff += "a garantire la continuità della parete in corrispondenza di giunti di pannelli o di singoli blocchi che compongono la parete.\n";
                ff += "La verifica è basata sulla continuità delle tensioni tangenziali e condotta in gerarchia delle resistenze, pertanto viene eseguita sulle pareti-tipo ";
                ff += "in base alla resistenza a taglio della parete";
                if (Progetto.ParametriCalcolo.verifica_GR_gRd > 0 && Progetto.ParametriCalcolo.calcolo_sismico == 1)
                    ff += " incrementata di un coeff. sovraresistenza gRd = " + Progetto.ParametriCalcolo.verifica_GR_gRd.ToString();
                ff += ".\n";


                // The intro is added as a paragraph and then appended explicitly after the title
                // and the empty spacer.
                nodo10T = stampa_xml_addText(ff, ref xStampa, "", "p", 0, "", "l", border);
                ((XmlElement)nodo10T).SetAttribute("insertafter", "");
                xStampa.AppendChild(nodo10T);


                //LEGENDA
                string cod_tabella_query;
                XmlNode nodoTabella_query = default(XmlNode);
                // This lookup code is concatenated into an XPath literal; when no table with that
                // name exists, a new tabella is appended.
                cod_tabella_query = "tabella_verifica_connCM_sintesi_pre-rel";

                nodoTabella_query = xStampa.SelectSingleNode("tabella[@nome='" + cod_tabella_query + "']");
                if (nodoTabella_query == null)
                {
                    nodoTabella_query = doc10.CreateElement("tabella");
                    xStampa.AppendChild(nodoTabella_query);
                }
                ((XmlElement)nodoTabella_query).SetAttribute("align", align);
                ((XmlElement)nodoTabella_query).SetAttribute("border", border);



                int ncol;
                string colWidth;
                ncol = 2;
                colWidth = "80|400";
                ((XmlElement)nodoTabella_query).SetAttribute("colsw", colWidth);

                int nrig;
                // Nine rows: the title plus eight legend entries, walked by c2 from 1 to 8.
                nrig = 9;
                string[,] Key = new string[nrig, ncol];
                int riga;
                riga = 0;
                //'legenda
                ff = "Legenda verifica connessioni montanti affiancati";
                Key[0, 0] = ff;
                int c2;
                c2 = 1;
                Key[c2, 0] = "tipo conn.";
                ff = "tipo di collegamento : ";
                // Lists each checked archive wall as "C" plus numero, with its connector
                // designation and spacing dist_a1 rounded to whole millimetres.
                foreach (clParete_PlatformFrame clpar in struttura_platformframe.archivio_pareti)
                {
                    if (clpar != null)
                    {
                        if (clpar.status_verifica_connessione_montanti >= 0)
                        {
                            ff += "\n  - C" + clpar.numero.ToString() + ": ";
                            ff += "  " + clpar.loghouse.connettore_bot_top.designazione_full + " - ";
                            ff += "  passo " + Math.Round(clpar.loghouse.connettore_bot_top.dist_a1, 0).ToString() + " mm ";
                        }
                    }
                }


                Key[c2, 1] = ff;
                c2 += 1;

                Key[c2, 0] = "Vrk1";
                Key[c2, 1] = "res. caratteristica a taglio singolo connettore [kN]";
                c2 += 1;
                Key[c2, 0] = "Nc/m";
                Key[c2, 1] = "numero di connettori  per metro lineare";
                c2 += 1;
                Key[c2, 0] = "Vrk,m";
                Key[c2, 1] = "resistenza a taglio connessione per metro lineare [kN]";
                c2 += 1;
                Key[c2, 0] = "Vrk,c";
                Key[c2, 1] = "resistenza a taglio della parete per metro lineare [kN]";
                c2 += 1;
                Key[c2, 0] = "gRd";
                Key[c2, 1] = "coeff. di sovraresistenza = Vrk,m / Vrk,c";
                c2 += 1;
                Key[c2, 0] = "gRd,min";
                Key[c2, 1] = "coeff. di sovraresistenza minimo richiesto";
                c2 += 1;
                Key[c2, 0] = "csic";
                Key[c2, 1] = "coeff. sicurezza  = gRd / gRd,min";
                c2 += 1;

                // As in the legend of the first section, each row is expected to come back as a
                // child node holding its cells as children.
                stampa_xml_crea_tabella(ref doc10, ref nodoTabella_query, nrig, Key.GetLength(1), cod_tabella_query, colWidth, "l", border, cod_tabella_query, "", Key);

                // The legend title is merged across both columns, bolded and centred.
                nodo10T = nodoTabella_query.ChildNodes[0].ChildNodes[0];
                ((XmlElement)nodo10T).SetAttribute("merge", ncol.ToString() + "|1");
                ((XmlElement)nodo10T).SetAttribute("style", "bold");
                ((XmlElement)nodo10T).SetAttribute("align", "c");

                // Bolds the key column of all nine legend rows.
                for (int i = 0; i < nrig; i++)
                {
                    nodo10T = nodoTabella_query.ChildNodes[i].ChildNodes[0];
                    ((XmlElement)nodo10T).SetAttribute("style", "bold");                    
                }








                // Summary table with a title row, a heading row, a units row and one row per
                // counted archive wall.
                cod_tabella_query = "tabella_verifica_connMM_sintesi";
                nodoTabella_query = xStampa.SelectSingleNode("tabella[@nome='" + cod_tabella_query + "']");

                nodo10T = stampa_xml_addText("", ref xStampa, "", "p", 0, "", "l", border);
                ((XmlElement)nodo10T).SetAttribute("insertafter", "");
                xStampa.AppendChild(nodo10T);


                if (nodoTabella_query == null)
                {
                    nodoTabella_query = doc10.CreateElement("tabella");
                    xStampa.AppendChild(nodoTabella_query);
                }
                ((XmlElement)nodoTabella_query).SetAttribute("align", align);
                ((XmlElement)nodoTabella_query).SetAttribute("border", border);

                // Ten equal columns: "40" followed by nine "|40".
                ncol = 10;
                colWidth = "40";
                for (int i = 1; i < ncol; i++)
                {
                    colWidth += "|40";
                }
                ((XmlElement)nodoTabella_query).SetAttribute("colsw", colWidth);

                nrig = 3 + c;
                Key = new string[nrig, ncol];
                riga = 0;
                ff = "Verifica connessioni montante-montante";
                Key[0, 0] = ff;

                int c1 = 0;
                riga += 1;
                //'First row is column headings
                Key[riga, c1] = "parete";
                c1 += 1;
              
                Key[riga, c1] = "tipo";
                c1 += 1;
                Key[riga, c1] = "Vrk1";
                c1 += 1;
                Key[riga, c1] = "Nc/m";
                c1 += 1;
                Key[riga, c1] = "Vrk,m";
                c1 += 1;

                Key[riga, c1] = "Vrk,c";
                c1 += 1;
                Key[riga, c1] = "gRd";
                c1 += 1;

                Key[riga, c1] = "gRd,min";
                c1 += 1;
                Key[riga, c1] = "csic";
                c1 += 1;
                Key[riga, c1] = "status";
                c1 += 1;

                ff = "";
                c1 = 0;
                riga += 1;
                Key[riga, c1] = "tipo";
                c1 += 1;
                Key[riga, c1] = "conn.";
                c1 += 1;

                Key[riga, c1] = "[kN]";
                c1 += 1;
                Key[riga, c1] = "";
                c1 += 1;

                Key[riga, c1] = "[kN/m]";
                c1 += 1;
                Key[riga, c1] = "[kN/m]";
                c1 += 1;

                Key[riga, c1] = "";
                c1 += 1;
                Key[riga, c1] = "";
                c1 += 1;

                Key[riga, c1] = "";
                c1 += 1;
                Key[riga, c1] = "ver.";
                c1 += 1;


                // Writes one data row per archive wall with a non-negative stud status, starting
                // at row 3.
                foreach (clParete_PlatformFrame clParete in struttura_platformframe.archivio_pareti)
                {
                    if (clParete != null) 
                    {
                        if (clParete.status_verifica_connessione_montanti >= 0)

                        {
                            riga += 1;
                            c1 = 0;
                    
                            Key[riga, c1] = clParete.numero.ToString() ;                            
                            c1 += 1;
                            // The tipo column repeats numero with a "C" prefix, so it matches the
                            // legend keys built from the same archive walls.
                            Key[riga, c1] = "C" + clParete.numero.ToString() ;
                            c1 += 1;
                                                                               

                            // FvRk is divided by 1000 and rounded to two decimals, e.g. 3200
                            // becomes "3.2".
                            ff = Math.Round(clParete.loghouse.connettore_bot_top.FvRk/1000, 2).ToString();                            
                            Key[riga, c1] = ff;
                            c1 += 1;

                            // Connectors per metre equal 1000 divided by the spacing, so dist_a1 =
                            // 250 gives 4. The division runs before the zero check; in floating
                            // point a zero spacing gives infinity, which the next line replaces
                            // with 0.
                            d = 1000 / clParete.loghouse.connettore_bot_top.dist_a1;
                            if (clParete.loghouse.connettore_bot_top.dist_a1 == 0)
                                d = 0.0;
                            Key[riga, c1] = Math.Round(d, 2).ToString();
                            c1 += 1;

                            // Connection resistance per metre is connectors per metre times FvRk /
                            // 1000, e.g. 4 × 3000 / 1000 = 12.
                            g = d * clParete.loghouse.connettore_bot_top.FvRk/ 1000;
                            Key[riga, c1] = Math.Round(g, 2).ToString();                            
                            c1 += 1;

                            // Wall shear resistance per unit length is Vrk_parete divided by b,
                            // e.g. 30 / 2.5 = 12. This value of d is the divisor for gRd.
                            d = clParete.Vrk_parete / clParete.b;
                            Key[riga, c1] = Math.Round(d, 2).ToString();
                            c1 += 1;

                            // gRd is 999 when the wall resistance per metre is zero; otherwise it
                            // is g / d, e.g. 12 / 12 = 1.
                            gg = 999;
                            if (d != 0)
                                gg = g / d;

                            double gRd_min;
                            // The required gRd,min is 1 unless the seismic flag is 1 and a
                            // positive project gRd is set, in which case that value is used.
                            gRd_min = 1;
                            if (Progetto.ParametriCalcolo.verifica_GR_gRd > 0 && Progetto.ParametriCalcolo.calcolo_sismico == 1)
                                gRd_min = Progetto.ParametriCalcolo.verifica_GR_gRd;

                            Key[riga, c1] = Math.Round(gg, 2).ToString();
                            c1 += 1;

                            Key[riga, c1] = Math.Round(gRd_min, 2).ToString();
                            c1 += 1;

                            // The displayed csic comes from the stored wall status, not from gg /
                            // gRd_min computed here. A non-positive status shows as 999, and
                            // values of 10 or more lose their decimals, so 12.37 gives 12.
                            d = clParete.status_verifica_connessione_montanti;
                            if (d <= 0 )
                                d = 999;
                            d = Math.Round(d, 2);
                            if (d >= 10)
                                d = Math.Round(d, 0);
                            Key[riga, c1] = d.ToString();
                            c1 += 1;
                            
                            // A csic below 1, e.g. 0.84, gives NoVer; everything else, including
                            // the 999 placeholder, gives OK.
                            ff = "OK";
                            if (d < 1)
                                ff = "NoVer";
                            Key[riga, c1] = ff;
                            c1 += 1;
                            




                        }
                    }
                }



                // The structure-wide verdict is built from the minimum stud-connection coefficient
                // and appended to the summary title.
                ff = " VERIFICA";
                if (struttura_platformframe.status_verifica_connessioni_montanti < 1)
                    ff = "Non verifica";
                ff = ff + " : c,sic,min = " + Math.Round(struttura_platformframe.status_verifica_connessioni_montanti, 2).ToString();
                
                Key[0, 0] += "  -  " + ff;

                stampa_xml_crea_tabella(ref doc10, ref nodoTabella_query, nrig, Key.GetLength(1), cod_tabella_query, colWidth, "c", border, cod_tabella_query, "", Key);

                // The summary title is merged across all ten columns and bolded.
                nodo10T = nodoTabella_query.ChildNodes[0].ChildNodes[0];
                ((XmlElement)nodo10T).SetAttribute("merge", (ncol).ToString() + "|1");
                ((XmlElement)nodo10T).SetAttribute("style", "bold");

                // Bolds every heading cell in row 1.
                for (int i = 0; i < ncol; i++)
                {
                    nodo10T = nodoTabella_query.ChildNodes[1].ChildNodes[i];
                    ((XmlElement)nodo10T).SetAttribute("style", "bold");
                }

                // In the units row only the first, second and last cells ("tipo", "conn.", "ver.")
                // are bolded.
                nodo10T = nodoTabella_query.ChildNodes[2].ChildNodes[0];
                ((XmlElement)nodo10T).SetAttribute("style", "bold");
                nodo10T = nodoTabella_query.ChildNodes[2].ChildNodes[1];
                ((XmlElement)nodo10T).SetAttribute("style", "bold");
                nodo10T = nodoTabella_query.ChildNodes[2].ChildNodes[ncol - 1];
                ((XmlElement)nodo10T).SetAttribute("style", "bold");




                /// fine costruzione RELAZIONE COMPLETA                                

                return true;
            }
            catch (Exception Err)
            {
                // Any exception is reported in a message box and the method returns false; nodes
                // already appended stay in xStampa.
                MessageBox.Show("Errore in fase di stampa delle verifiche connessioni montanti:\n\n" + Err.Message);
                return false;
            }

           
        }

        

    }
}
