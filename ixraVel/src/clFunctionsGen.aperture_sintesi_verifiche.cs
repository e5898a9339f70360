/*
 * Builds XML report tables with the verification results for an opening's lintel and posts and for
 * a wall's floor ring beam and lintels, and spreads the axial loads of the wall above onto this
 * wall's segments, one load condition at a time. Both report methods first fill a list of string
 * arrays holding label, value, status and an optional colour id, then turn each array into tr/td
 * elements under a "Root" element of a new XmlDocument. A cell that starts with "<b>" has the
 * marker removed and gets a bold style instead. Safety coefficients become green "OK", red "NoVer"
 * when below 1, or black "Non eseguita" with "-" when exactly -1. The load method rebuilds the
 * wall's per-condition lists, adds to each segment the overlapping share of every upper segment's
 * axial load with an N-weighted eccentricity, and then runs func_calcola_Ni_soll on the
 * non-seismic conditions.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Xml;
using System.Security.Cryptography;

namespace ixraVel
{
    internal partial class clFunctionsGen
    {
        /// <summary>
        /// Returns null when apertura is null. Otherwise it returns the Root element of a new
        /// XmlDocument, so a caller that puts it into another document has to import it into that
        /// document first.
        /// </summary>
        public static XmlNode apertura_get_xmlnode_sintesi_verifiche(clApertura apertura, clParete_PlatformFrame parete)
        {
            // Header rows have three entries and get no colour id; result rows have four, and the
            // fourth becomes the id of every cell in that row.
            List<string[]> contetuti = new List<string[]>();
            // Pixel widths for the three rendered columns; the render loop falls back to "150px"
            // for any column index past this array.
            string[] dimensioni = new string[] { "400px", "150px", "150px" };
            string status = "";
            string nome_tabella = "";
            string valore_st = "";
            if (apertura == null)
                return null;
            // The "<b>" markers are removed again in the render loop, where they turn into a
            // font-weight:bold style.
            contetuti.Add(new string[] { "<b>tipo di verifica: ", "<b>coef.sic.", "<b>status" });
            status = "OK";
            nome_tabella = "green";
            // Index 0 of coeff_sicurezza_SLU is the general check; indices 1, 2 and 3 follow below
            // as bending, shear and supports. For example 0.8765 is shown as "0.877" and, being
            // below 1, gets the red "NoVer" status.
            valore_st = Math.Round(apertura.architrave.coeff_sicurezza_SLU[0], 3).ToString();
            if (apertura.architrave.coeff_sicurezza_SLU[0] < 1)
            {
                nome_tabella = "red";
                status = "NoVer";
            }
            // This test has to come after the < 1 test, because -1 also passes < 1; only in this
            // order does -1 end up black with "-" rather than red.
            if (apertura.architrave.coeff_sicurezza_SLU[0] == -1)
            {
                nome_tabella = "black";
                status = "Non eseguita";
                valore_st = "-";
            }
            contetuti.Add(new string[] { "- status verif. generale : ", valore_st, status, nome_tabella });
            status = "OK";
            nome_tabella = "green";
            valore_st = Math.Round(apertura.architrave.coeff_sicurezza_SLU[1], 3).ToString();
            if (apertura.architrave.coeff_sicurezza_SLU[1] < 1)
            {
                nome_tabella = "red";
                status = "NoVer";
            }
            if (apertura.architrave.coeff_sicurezza_SLU[1] == -1)
            {
                nome_tabella = "black";
                status = "Non eseguita";
                valore_st = "-";
            }
            contetuti.Add(new string[] { "- status verif. flessione : ", valore_st, status, nome_tabella });
            status = "OK";
            nome_tabella = "green";
            valore_st = Math.Round(apertura.architrave.coeff_sicurezza_SLU[2], 3).ToString();
            if (apertura.architrave.coeff_sicurezza_SLU[2] < 1)
            {
                nome_tabella = "red";
                status = "NoVer";
            }
            if (apertura.architrave.coeff_sicurezza_SLU[2] == -1)
            {
                nome_tabella = "black";
                status = "Non eseguita";
                valore_st = "-";
            }
            contetuti.Add(new string[] { "- status verif. taglio : ", valore_st, status, nome_tabella });
            status = "OK";
            nome_tabella = "green";
            valore_st = Math.Round(apertura.architrave.coeff_sicurezza_SLU[3], 3).ToString();
            if (apertura.architrave.coeff_sicurezza_SLU[3] < 1)
            {
                nome_tabella = "red";
                status = "NoVer";
            }
            if (apertura.architrave.coeff_sicurezza_SLU[3] == -1)
            {
                nome_tabella = "black";
                status = "Non eseguita";
                valore_st = "-";
            }
            contetuti.Add(new string[] { "- status verif. appoggi : ", valore_st, status, nome_tabella });
            nome_tabella = "";
            // Size and position are divided by 10, rounded to one decimal and labelled cm; for
            // example b = 900 and h = 2100 give "90x210 cm". The lintel and post sizes below are
            // labelled mm and are not scaled.
            valore_st = Math.Round(apertura.b / 10, 1).ToString() + "x" + Math.Round(apertura.h / 10, 1).ToString() + " cm";
            status = Math.Round(apertura.x / 10, 1).ToString() + "x" + Math.Round(apertura.y / 10, 1).ToString() + " cm";
            // Here the status column carries the x;y position string instead of a verification
            // status.
            contetuti.Add(new string[] { "<b>dim./pos. bxh  / x; y : ", valore_st, status, nome_tabella });
            valore_st = "NO";
            status = "";
            // The product is positive only when cerchiatura and esiste are both nonzero with the
            // same sign; if either is 0 the row keeps "NO" and an empty class.
            if ((apertura.cerchiatura * apertura.architrave.esiste) > 0)
            {
                // The third column holds the timber class of the lintel rather than a pass/fail
                // status.
                status = apertura.architrave.legno.classe;
                valore_st = Math.Round(apertura.architrave.b, 0).ToString() + "x" + Math.Round(apertura.architrave.h, 0).ToString() + " mm";
            }
            contetuti.Add(new string[] { "<b>architrave : ", valore_st, status, nome_tabella });
            valore_st = "NO";
            status = "";
            if ((apertura.cerchiatura * apertura.piedritti.esiste) > 0)
            {
                status = apertura.piedritti.legno.classe;
                valore_st = Math.Round(apertura.piedritti.b, 0).ToString() + "x" + Math.Round(apertura.piedritti.b, 0).ToString() + " mm";
            }
            contetuti.Add(new string[] { "<b>piedritti : ", valore_st, status, nome_tabella });
            //creo il documento xml
            XmlDocument xmlDoc = new XmlDocument();
            // The table is the only child of Root, and its "rows" attribute is the number of
            // content rows plus one.
            XmlNode xmlRootElement = xmlDoc.CreateElement("Root");
            xmlDoc.AppendChild(xmlRootElement);
            string sStile;
            sStile = "";
            XmlElement descrTableNode = (XmlElement)xmlDoc.CreateElement("table");
            xmlRootElement.AppendChild(descrTableNode);
            ((XmlElement)descrTableNode).SetAttribute("rows", (contetuti.Count + 1).ToString());
            ((XmlElement)descrTableNode).SetAttribute("cols", "3");
            ((XmlElement)descrTableNode).SetAttribute("name", "tab_sintesi");
            sStile = "width:100%;";
            ((XmlElement)descrTableNode).SetAttribute("style", sStile);
            //creo primo titolo
            XmlElement rigaNode = (XmlElement)xmlDoc.CreateElement("tr");
            // The "h2" id on the title row is a hook for the stylesheet that renders the report.
            descrTableNode.AppendChild(rigaNode);
            ((XmlElement)rigaNode).SetAttribute("id", "h2");
            XmlElement colonnaNode = (XmlElement)xmlDoc.CreateElement("td");
            ((XmlElement)colonnaNode).SetAttribute("colspan", "3");
            ((XmlElement)colonnaNode).SetAttribute("style", "font-weight:bold;text-align:center;font-size:12px;color:#4F6F80;");
            rigaNode.AppendChild(colonnaNode);
            // The wall number and floor are added to the title only when a wall is passed in, so
            // the method also works for an opening on its own.
            colonnaNode.InnerText = "SINTESI RISULTATI apertura " + apertura.numero;
            if (parete != null)
                colonnaNode.InnerText += " - parete " + parete.numero + " (piano " + parete.piano + ")";
            rigaNode = (XmlElement)xmlDoc.CreateElement("tr");
            descrTableNode.AppendChild(rigaNode);
            colonnaNode = (XmlElement)xmlDoc.CreateElement("td");
            ((XmlElement)colonnaNode).SetAttribute("colspan", "3");
            ((XmlElement)colonnaNode).SetAttribute("style", "font-weight:normal;text-align:left;font-size:11px;");
            rigaNode.AppendChild(colonnaNode);
            // (char)39 adds the apostrophe in "dell'apertura".
            colonnaNode.InnerText = "Si riportano di seguito i risultati di verifica di architravi e piedritti dell" + (char)39 + "apertura.";
            rigaNode = (XmlElement)xmlDoc.CreateElement("tr");
            descrTableNode.AppendChild(rigaNode);
            colonnaNode = (XmlElement)xmlDoc.CreateElement("td");
            ((XmlElement)colonnaNode).SetAttribute("colspan", "3");
            ((XmlElement)colonnaNode).SetAttribute("style", "font-weight:normal;text-align:left;color:#990000;font-size:11px;");
            rigaNode.AppendChild(colonnaNode);
            colonnaNode.InnerText = "(NB: i risultati si riferiscono all" + (char)39 + "ultimo calcolo eseguito e non tengono conto delle successive modifiche apportate ai parametri di calcolo, geometrie o altri dati)";
            // Rows with fewer than three entries produce an empty tr. Only entries 0 to 2 become
            // cells, whatever the array length.
            foreach (string[] elemento in contetuti)
            {
                rigaNode = (XmlElement)xmlDoc.CreateElement("tr");
                descrTableNode.AppendChild(rigaNode);
                ((XmlElement)rigaNode).SetAttribute("style", "border-bottom:1px solid black;");
                nome_tabella = "";
                // Only four-entry rows carry a colour. Header rows and the dimension rows, whose
                // fourth entry is "", leave nome_tabella empty and get no id.
                if (elemento.Length == 4)
                    nome_tabella = elemento[3];
                if (elemento.Length >= 3)
                    for (int c = 0; c < 3; c++)
                    {
                        colonnaNode = (XmlElement)xmlDoc.CreateElement("td");
                        status = "150px";
                        if (dimensioni.Length > c)
                            status = dimensioni[c];
                        ((XmlElement)colonnaNode).SetAttribute("width", status);
                        rigaNode.AppendChild(colonnaNode);
                        valore_st = "border-bottom:1px dashed #99b0b7;";
                        // The marker is removed from the array that the list holds, so a second
                        // render pass over contetuti would show these cells in normal weight.
                        if (elemento[c].StartsWith("<b>"))
                        {
                            valore_st = "font-weight:bold;" + valore_st;
                            elemento[c] = elemento[c].Replace("<b>", "");
                        }
                        colonnaNode.InnerText = elemento[c];
                        ((XmlElement)colonnaNode).SetAttribute("style", valore_st);
                        // The colour name goes on each td as its id, so the stylesheet colours the
                        // whole row.
                        if (nome_tabella != "")
                            ((XmlElement)colonnaNode).SetAttribute("id", nome_tabella);
                    }
            }
            // The returned element still belongs to xmlDoc, which is created locally in this
            // method.
            return xmlRootElement;
        }



        /// <summary>
        /// Returns null when parete is null. Otherwise it builds two tables under one Root: a wall
        /// summary using status_verifica_architravi[0], and a per-segment detail read from the
        /// first matrix in ListVer_architravi_sbalzi.
        /// </summary>
        public static XmlNode cordolo_aperture_get_xmlnode_sintesi_verifiche(clParete_PlatformFrame parete)
        {
            List<string[]> contetuti = new List<string[]>();
            string[] dimensioni = new string[] { "400px", "150px", "150px" };
            string status = "";
            string nome_tabella = "";
            string valore_st = "";
            if (parete==null)
                return null;
            contetuti.Add(new string[] { "<b>tipo di verifica: ", "<b>coef.sic.", "<b>status" });
            status = "OK";
            nome_tabella = "green";
            // This uses the same green, red and black mapping as the opening summary, applied to
            // the first entry of status_verifica_architravi.
            valore_st= Math.Round(parete.status_verifica_architravi[0], 3).ToString();
            if(parete.status_verifica_architravi[0]<1)
                {nome_tabella="red";
                status="NoVer";
                }
            if(parete.status_verifica_architravi[0]==-1)
                {nome_tabella="black";
                status="Non eseguita";
                valore_st="-";
                }
            contetuti.Add(new string[] { "- verif. generale", valore_st, status,nome_tabella });
            nome_tabella = "";
            valore_st = Math.Round(parete.cordolo_solaio.b / 10, 1).ToString() + "x" + Math.Round(parete.cordolo_solaio.h / 10, 1).ToString() + " cm";
            status = parete.cordolo_solaio.legno.classe;
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode xmlRootElement = xmlDoc.CreateElement("Root");
            xmlDoc.AppendChild(xmlRootElement);
            string sStile;
            sStile = "";
            // The summary table has three columns, and its "rows" attribute is computed from
            // contetuti before the list is replaced by the detail rows.
            XmlElement descrTableNode_cordolo = (XmlElement)xmlDoc.CreateElement("table");
            xmlRootElement.AppendChild(descrTableNode_cordolo);
            ((XmlElement)descrTableNode_cordolo).SetAttribute("rows", (contetuti.Count + 1).ToString());
            ((XmlElement)descrTableNode_cordolo).SetAttribute("cols", "3");
            ((XmlElement)descrTableNode_cordolo).SetAttribute("name", "tab_sintesi");
            sStile = "width:100%;";
            ((XmlElement)descrTableNode_cordolo).SetAttribute("style", sStile);
            //creo primo titolo
            XmlElement rigaNode = (XmlElement)xmlDoc.CreateElement("tr");
            descrTableNode_cordolo.AppendChild(rigaNode);
            ((XmlElement)rigaNode).SetAttribute("id", "h2");
            XmlElement colonnaNode = (XmlElement)xmlDoc.CreateElement("td");
            ((XmlElement)colonnaNode).SetAttribute("colspan", "3");
            ((XmlElement)colonnaNode).SetAttribute("style", "font-weight:bold;text-align:center;font-size:12px;color:#4F6F80;");
            rigaNode.AppendChild(colonnaNode);
            // The title names only the wall number, with no floor.
            colonnaNode.InnerText = "SINTESI RISULTATI cordolo solaio/architravi parete n." + parete.numero;
            rigaNode = (XmlElement)xmlDoc.CreateElement("tr");
            descrTableNode_cordolo.AppendChild(rigaNode);
            colonnaNode = (XmlElement)xmlDoc.CreateElement("td");
            ((XmlElement)colonnaNode).SetAttribute("colspan", "3");
            ((XmlElement)colonnaNode).SetAttribute("style", "font-weight:normal;text-align:left;font-size:11px;");
            rigaNode.AppendChild(colonnaNode);
            colonnaNode.InnerText = "Si riporta di seguito la sintesi dei risultati delle verifiche a taglio e flessione del cordolo di solaio e degli architravi (soprafinestra) della parete";
            rigaNode = (XmlElement)xmlDoc.CreateElement("tr");
            descrTableNode_cordolo.AppendChild(rigaNode);
            colonnaNode = (XmlElement)xmlDoc.CreateElement("td");
            ((XmlElement)colonnaNode).SetAttribute("colspan", "3");
            ((XmlElement)colonnaNode).SetAttribute("style", "font-weight:normal;text-align:left;color:#990000;font-size:11px;");
            rigaNode.AppendChild(colonnaNode);
            colonnaNode.InnerText = "(NB: i risultati si riferiscono all" + (char)39 + "ultimo calcolo eseguito e non tengono conto delle successive modifiche apportate ai parametri di calcolo, geometrie o altri dati)";
            // This render loop is the same as in the opening summary: only entries 0 to 2 become
            // cells, and entry 3 becomes the id.
            foreach (string[] elemento in contetuti)
            {
                rigaNode = (XmlElement)xmlDoc.CreateElement("tr");
                descrTableNode_cordolo.AppendChild(rigaNode);
                ((XmlElement)rigaNode).SetAttribute("style", "border-bottom:1px solid black;");
                nome_tabella = "";
                if (elemento.Length == 4)
                    nome_tabella = elemento[3];
                if (elemento.Length >= 3)
                    for (int c = 0; c < 3; c++)
                    {
                        colonnaNode = (XmlElement)xmlDoc.CreateElement("td");
                        status = "150px";
                        if (dimensioni.Length > c)
                            status = dimensioni[c];
                        ((XmlElement)colonnaNode).SetAttribute("width", status);
                        rigaNode.AppendChild(colonnaNode);
                        valore_st = "border-bottom:1px dashed #99b0b7;";
                        if (elemento[c].StartsWith("<b>"))
                        {
                            valore_st = "font-weight:bold;" + valore_st;
                            elemento[c] = elemento[c].Replace("<b>", "");
                        }
                        colonnaNode.InnerText = elemento[c];
                        ((XmlElement)colonnaNode).SetAttribute("style", valore_st);
                        if (nome_tabella != "")
                            ((XmlElement)colonnaNode).SetAttribute("id", nome_tabella);
                    }
            }
            //Dettaglio
            contetuti = new List<string[]>();
            // Detail rows have six entries: segment, element type, check, coefficient, status and
            // colour. The render loop below turns only indices 0 to 3 into cells and uses index 5
            // as the id. The five-entry header gets no id.
            contetuti.Add(new string[] { "<b>tratto*", "tipo elem.**", "verifica", "<b>coef.sic.", "<b>status" });
            // When the list is empty, the detail table holds only its header and the notes.
            if(parete.ListVer_architravi_sbalzi.Count>0)
            {
                // GetLength(0) is the number of segment rows in the first matrix, which is the
                // only one read here.
                int nr=parete.ListVer_architravi_sbalzi[0].GetLength(0);
                // sommare shifts every column index by one, so the reads use column 26 as the
                // check flag, 5 as the element position, 24 for shear, 25 for bending and 18 for
                // supports.
                int sommare=1;
                for(int i=0;i<nr;i++)
                {
                    double valore=parete.ListVer_architravi_sbalzi[0][i,25+sommare]; 
                    // Rows with 0 in column 26 are left out of the detail table entirely.
                    if(valore!=0)//controllo tecnico
                    {
                        double stn_wall=parete.ListVer_architravi_sbalzi[0][i,4+sommare];//0 per posizione archit. std
                        // The first row is named as the initial overhang, the last as the final
                        // overhang, and the others by their index. For example nr = 4 gives
                        // "sbalzo iniziale", "arch. apertura 1", "arch. apertura 2", "sbalzo
                        // finale". When nr = 1, row 0 ends up as "sbalzo finale" because that test
                        // runs second.
                        string tratto="arch. apertura " + (i).ToString();
                        if(i==0)
                            tratto="sbalzo iniziale";
                        if(i==nr-1)
                            tratto="sbalzo finale";
                        // Column 5 equal to 0 gives "soprafinestra" and equal to 2 gives
                        // "cerchiature"; any other value keeps "cordolo".
                        string tipo_el="cordolo";//tipo elemento
                        if(stn_wall==0)
                            tipo_el="soprafinestra";
                        if(stn_wall==2)
                            tipo_el="cerchiature"; 
                        status="OK";
                        nome_tabella="green";
                        double vr=Math.Round(parete.ListVer_architravi_sbalzi[0][i,23+sommare], 3); 
                        valore_st=vr.ToString();
                        if(parete.ListVer_architravi_sbalzi[0][i,23+sommare]<1)
                            {nome_tabella="red";
                            status="NoVer";
                            }
                        if(parete.ListVer_architravi_sbalzi[0][i,23+sommare]==-1)
                            {nome_tabella="black";
                            status="Non eseguita";
                            valore_st="-";
                            }
                        // The segment label appears only on the shear row; the bending and
                        // supports rows of the same segment leave it blank.
                        contetuti.Add(new string[] { tratto, tipo_el, "taglio",valore_st, status,nome_tabella });
                        status="OK";
                        nome_tabella="green";
                        vr=Math.Round(parete.ListVer_architravi_sbalzi[0][i,24+sommare], 3); 
                        valore_st=vr.ToString();
                        if(parete.ListVer_architravi_sbalzi[0][i,24+sommare]<1)
                            {nome_tabella="red";
                            status="NoVer";
                            }
                        if(parete.ListVer_architravi_sbalzi[0][i,24+sommare]==-1)
                            {nome_tabella="black";
                            status="Non eseguita";
                            valore_st="-";}
                        contetuti.Add(new string[] { "", tipo_el, "flessione",valore_st, status,nome_tabella });
                        // The supports row is added only when column 18 is positive, so a zero or
                        // negative value there adds no row.
                        if(parete.ListVer_architravi_sbalzi[0][i,17+sommare]>0)
                        {
                        status="OK";
                        nome_tabella="green";
                        vr=Math.Round(parete.ListVer_architravi_sbalzi[0][i,17+sommare], 3); 
                        valore_st=vr.ToString();
                        if(parete.ListVer_architravi_sbalzi[0][i,17+sommare]<1)
                            {nome_tabella="red";
                            status="NoVer";
                            }
                        if(parete.ListVer_architravi_sbalzi[0][i,17+sommare]==-1)
                            {nome_tabella="black";
                            status="Non eseguita";
                            valore_st="-";
                            }
                        contetuti.Add(new string[] { "",tipo_el, "appoggi",valore_st , status,nome_tabella});
                        }
                    }
                }
            }
            // The second table is a sibling of the summary table under the same Root.
            XmlElement descrTableNode = (XmlElement)xmlDoc.CreateElement("table");
            xmlRootElement.AppendChild(descrTableNode);
            ((XmlElement)descrTableNode).SetAttribute("rows", (contetuti.Count + 1).ToString());
            ((XmlElement)descrTableNode).SetAttribute("cols", "4");
            ((XmlElement)descrTableNode).SetAttribute("name", "tab_sintesi");
            sStile = "width:100%;";
            ((XmlElement)descrTableNode).SetAttribute("style", sStile);
            //creo primo titolo
            rigaNode = (XmlElement)xmlDoc.CreateElement("tr");
            descrTableNode.AppendChild(rigaNode);
            ((XmlElement)rigaNode).SetAttribute("id", "h2");
            // The title and both notes span three columns, while the data rows below have four
            // cells.
            colonnaNode = (XmlElement)xmlDoc.CreateElement("td");
            ((XmlElement)colonnaNode).SetAttribute("colspan", "3");
            ((XmlElement)colonnaNode).SetAttribute("style", "font-weight:normal;text-align:center;font-size:12px;color:#4F6F80;");
            rigaNode.AppendChild(colonnaNode);
            colonnaNode.InnerText = "Sintesi risultati per singoli tratti";
            // Widths for the detail columns; only the first four are used by the loop, which falls
            // back to "130px" past the array.
            dimensioni=new string[]{"200px","120px","120px", "80px","80px"};
            //tabella dettaglio
            foreach (string[] elemento in contetuti)
            {
                rigaNode = (XmlElement)xmlDoc.CreateElement("tr");
                descrTableNode.AppendChild(rigaNode);
                ((XmlElement)rigaNode).SetAttribute("style", "border-bottom:1px solid black;");
                nome_tabella = "";
                // Six-entry rows take their colour from index 5; the header, with five entries, is
                // rendered without an id.
                if (elemento.Length == 6)
                    nome_tabella = elemento[5];
                if (elemento.Length >= 4)
                    for (int c = 0; c < 4; c++)
                    {
                        colonnaNode = (XmlElement)xmlDoc.CreateElement("td");
                        status = "130px";
                        if (dimensioni.Length > c)
                            status = dimensioni[c];
                        ((XmlElement)colonnaNode).SetAttribute("width", status);
                        rigaNode.AppendChild(colonnaNode);
                        valore_st = "border-bottom:1px dashed #99b0b7;";
                        if (elemento[c].StartsWith("<b>"))
                        {
                            valore_st = "font-weight:bold;" + valore_st;
                            elemento[c] = elemento[c].Replace("<b>", "");
                        }
                        colonnaNode.InnerText = elemento[c];
                        ((XmlElement)colonnaNode).SetAttribute("style", valore_st);
                        if (nome_tabella != "")
                            ((XmlElement)colonnaNode).SetAttribute("id", nome_tabella);
                    }
            }
            //note finali
            rigaNode = (XmlElement)xmlDoc.CreateElement("tr");
            // Note rows are appended after the data rows of the detail table.
            descrTableNode.AppendChild(rigaNode);
            colonnaNode = (XmlElement)xmlDoc.CreateElement("td");
            ((XmlElement)colonnaNode).SetAttribute("colspan", "3");
            ((XmlElement)colonnaNode).SetAttribute("style", "font-weight:normal;text-align:left;font-size:11px;");
            rigaNode.AppendChild(colonnaNode);
            // The line breaks are part of the InnerText string; XmlDocument does not turn them
            // into markup.
            colonnaNode.InnerText = "(*) Architravi e cordoli sono verificati in corrispondenza delle parti libere:\n- sbalzi iniziali e finali (se presenti)\n";
            colonnaNode.InnerText+="\nzona soprastante le aperture";
            rigaNode = (XmlElement)xmlDoc.CreateElement("tr");
            descrTableNode.AppendChild(rigaNode);
            colonnaNode = (XmlElement)xmlDoc.CreateElement("td");
            ((XmlElement)colonnaNode).SetAttribute("colspan", "3");
            ((XmlElement)colonnaNode).SetAttribute("style", "font-weight:normal;text-align:left;font-size:11px;");
            rigaNode.AppendChild(colonnaNode);
            colonnaNode.InnerText = "(**) Si considerano i 3 elementi eventualmente presenti:\n- soprafinestra (parete)\n-cordolo solaio\n";
            // (char)39 adds the apostrophe in "l'elemento".
            colonnaNode.InnerText+="architrave cerchiatura\n\nViene indicato l"+ (char)39 +"elemento a maggiore resistenza";
            return xmlRootElement;
        }


        /// <summary>
        /// Returns the error messages collected along the way. The list is empty when parete is
        /// null or when everything succeeds, but exceptions caught during the distribution are only
        /// shown in a MessageBox and do not appear in it.
        /// </summary>
        public static List<string> paretePF_calcola_sollecitazioni_x_condizioni(ref clParete_PlatformFrame parete, ref clStruttura_platform_frame struttura)
        {
            List<string> messaggi_errore = new List<string>();
            if (parete == null)
                return messaggi_errore;
            // The upper wall is looked up before this wall's lists are replaced. The checks
            // further down compare this wall's new list sizes with the upper wall's lists.
            clParete_PlatformFrame parete_sup_ptr = find_pareteSup(ref parete, ref struttura);
            parete.Sollecitazioni_Scarichi = new List<clSollecitazione>(); //conterrà  le sollecit. sommarie nominali per condizione e le sollecit. sommarie scarichi
            parete.Sollecitazioni_condizione = new List<clSollecitazione>();//conterrà le sollecit. sola parete e scarichi delle aperture/TE (accorpando per condizione)
            // Filled in the load-condition loop below with one copied entry per structure load
            // condition.
            parete.Sollecitazioni_condizione_aperture_sbalzi = new List<clSollecitazione>();
            // Gets a plain copy of each existing load of the wall, in the same order as
            // Sollecitazioni.
            parete.Sollecitazioni_condizione_diretti = new List<clSollecitazione>();
            int c;
            //preparo List<clSollecitazione> scarichi
            int lung_sa = parete.Arr_Lx.GetLength(0);//num. tratti della parete
            // The aperture/overhang arrays are sized to the number of openings plus two; for
            // example 3 openings give size 5.
            int n_aps_connesse = parete.Aperture.Count + 2;
            // Each existing load adds exactly one entry to each of the three lists, in the same
            // order. That keeps index c the same across Sollecitazioni, Sollecitazioni_Scarichi
            // and Sollecitazioni_condizione, which the distribution loop relies on. The Scarichi
            // entry gets only the identity fields and arrays sized to the wall's segment count.
            foreach (clSollecitazione a in parete.Sollecitazioni)
            {
                clSollecitazione temp = new clSollecitazione();
                temp.numero = a.numero;
                temp.condizione_numero = a.condizione_numero;
                temp.inizializza(lung_sa);
                temp.tag = a.tag;
                temp.tipo = a.tipo;
                parete.Sollecitazioni_Scarichi.Add(temp);

                temp = new clSollecitazione();
                temp.copia_da_sollecitazione(a, 0);
                parete.Sollecitazioni_condizione_diretti.Add(temp);

                temp = new clSollecitazione();
                // The entry is added before the copy; because the list holds the reference, it
                // still ends up holding the copied values.
                parete.Sollecitazioni_condizione.Add(temp);
                temp.copia_da_sollecitazione(a, 0);
            }

            // For each load condition of the structure, an entry keyed "tag-" plus the condition
            // tag is found or created in Sollecitazioni_aperture_sbalzi. New entries are appended
            // to the wall's list, so later runs find and reuse them, and the type, description and
            // number are refreshed every time.
            foreach (clCondizioneCarico condizione_caric in struttura.Condizioni_Carico)
            {
                string tag = condizione_caric.tag;
                clSollecitazione sollecitazx = func_find_sollecitazione("tag-" + tag, 0, ref parete.Sollecitazioni_aperture_sbalzi);
                if (sollecitazx == null)
                {
                    sollecitazx = new clSollecitazione();
                    sollecitazx.tag = tag;
                    sollecitazx.tipo = condizione_caric.tipo;
                    sollecitazx.numero = condizione_caric.numero;
                    sollecitazx.inizializza(n_aps_connesse);
                    parete.Sollecitazioni_aperture_sbalzi.Add(sollecitazx);
                }
                sollecitazx.tipo = condizione_caric.tipo;
                sollecitazx.descrizione = condizione_caric.descrizione;
                sollecitazx.condizione_numero = condizione_caric.numero;
                //aggiorno condizioni
                clSollecitazione temp = new clSollecitazione();
                // The copy is initialised to the aperture size first, and it takes the load
                // duration from the condition's carico.
                temp.inizializza(n_aps_connesse);
                temp.copia_da_sollecitazione(sollecitazx, 0);
                temp.descrizione = condizione_caric.descrizione;
                temp.tag = sollecitazx.tag;
                temp.tipo = sollecitazx.tipo;
                temp.numero = condizione_caric.numero;
                temp.idurata_carico_min= condizione_caric.carico.durata;
                parete.Sollecitazioni_condizione_aperture_sbalzi.Add(temp);
            }
            ////////////////////////condizioni//////////////////////////////
            //creo circa scarichi superiori
                    if (parete_sup_ptr != null)
                        if ((parete_sup_ptr.tag != "trave") && (parete_sup_ptr.num_archivio_std >= 0))//parete-PlatformFrame
                        {
                            double s1 = parete.h;
                            double pos1 = parete.Pin[2];
                            // The upper wall's condition list and its Sollecitazioni list must
                            // both be as long as this wall's condition list. On a mismatch the
                            // method returns the message before adding any load and skips the Ni
                            // calculations.
                            if ((parete.Sollecitazioni_condizione.Count != parete_sup_ptr.Sollecitazioni_condizione.Count) || (parete.Sollecitazioni_condizione.Count != parete_sup_ptr.Sollecitazioni.Count))
                            {
                                string m1 = "parete " + parete.numero + " piano " + parete.piano + " : numero sollecitazioni non corretto";
                                messaggi_errore.Add(m1);
                                return messaggi_errore;
                            }
                            if (parete_sup_ptr.Sollecitazioni_condizione.Count != parete_sup_ptr.Sollecitazioni.Count)
                            {
                                string m1 = "parete " + parete.numero + " piano " + parete.piano + " : numero sollecitazioni non corretto";
                                messaggi_errore.Add(m1);
                                return messaggi_errore;
                            }
                            // delta_x is the offset of the upper wall's start from this wall's
                            // start, measured with scostamenti_fili[0]. Adding it to an upper
                            // segment's start (Arr_Lx column 1) gives that segment's position
                            // along this wall.
                            double delta_x = parete_sup_ptr.scostamenti_fili[0] - parete.scostamenti_fili[0];
                            double x_f = parete_sup_ptr.scostamenti_fili[2];
                            double x_f1 = parete.scostamenti_fili[2];
                            int v1 = parete.verso;
                            int v0 = parete_sup_ptr.verso;
                            // An angle difference above 0.05 counts as misaligned, and the method
                            // returns the message without distributing any load.
                            double ag_alfa_diff=parete.alfa - parete_sup_ptr.alfa;
                            if(Math.Abs(ag_alfa_diff)>0.05)
                              {
                                  string mss="Le pareti : \n - " + parete.numero + " al piano " + parete.piano;
                                  mss += " - " + parete_sup_ptr.numero + " al piano " + parete_sup_ptr.piano;
                                  mss += "\n non risultano allineate o nello stesso verso.\n\n Impossibile effettuare il calcolo degli scarichi.\n";
                                  mss += "Modificare il verso di una delle due";
                                  messaggi_errore.Add(mss);
                                  return messaggi_errore;
                              }
                            int lung_sa0 = parete_sup_ptr.Arr_Lx.GetLength(0);
                            int lung_sa1 = parete.Arr_Lx.GetLength(0);
                            try
                            {
                                double s0 = parete_sup_ptr.h;
                                double pos0 = parete_sup_ptr.Pin[2];
                                int cnd3 = -1;
                                int numerowal=parete.numero;
                                // cnd3 goes up by one each pass, so it always equals c and picks
                                // the same condition in this wall's lists as in the upper wall's.
                                for (c = 0; c < parete_sup_ptr.Sollecitazioni_condizione.Count; c++)//sol1
                                {
                                    cnd3++;
                                    {
                                        for (int q0 = 0; q0 < lung_sa0; q0++)//Arr_Lx 0
                                        {
                                            // For an upper segment, column 0 is its length h0 and
                                            // column 1 its start; it covers y0 to x_f2 in this
                                            // wall's coordinates.
                                            double p0 = parete_sup_ptr.Arr_Lx[q0, 2];
                                            double h0 = parete_sup_ptr.Arr_Lx[q0, 0];
                                            double y0 = delta_x + parete_sup_ptr.Arr_Lx[q0, 1];
                                            double x_f2 = y0 + h0;
                                            // np is the sum of the start and end axial loads of
                                            // the upper segment for this condition.
                                            double np0 = parete_sup_ptr.Sollecitazioni[c].Ni[q0];
                                            double np1 = parete_sup_ptr.Sollecitazioni[c].Nf[q0];
                                            double np=np0+np1;
                                            // eg0 is the offset of the resultant from the segment
                                            // centre, toward the larger end load. For example Ni =
                                            // 10, Nf = 30 and h0 = 1000 give 0.5*20*1000/40 = 250.
                                            // When the total is zero the division gives a
                                            // non-finite value, which is then replaced by 0.
                                            double eg0 = (0.5 * (np1 - np0)) * h0/(np); //eccentrico baricentrico';
                                            if(np==0)   {eg0=0;}
                                            // Only a platform-frame wall below receives the upper
                                            // loads.
                                            if (parete.num_archivio_std >= 0) //parete-PlatformFrame
                                                for (int q1 = 0; q1 < lung_sa1; q1++)//Arr_Lx
                                                {
                                                    double y2 = (parete.Arr_Lx[q1, 0]) - (parete.Arr_Lx[q1, 5]);
                                                    double h2 = parete.Arr_Lx[q1, 0] + parete.Arr_Lx[q1, 1] + parete.Arr_Lx[q1, 6];
                                                    // This value replaces the one computed two lines
                                                    // above: the lower segment starts at column 1 minus
                                                    // column 5.
                                                    y2 = parete.Arr_Lx[q1, 1] - (parete.Arr_Lx[q1, 5]);
                                                    // When posizione_H is 0, a flag of 1 in column 7 or
                                                    // 8 resets the start or the span. Any exception
                                                    // here, such as an array with fewer than nine
                                                    // columns, is ignored and the earlier values are
                                                    // kept.
                                                    try{
                                                    if (parete.posizione_H == 0) 
                                                        {
                                                            if ((parete.Arr_Lx[q1, 7]) == 1) { y2 = parete.Arr_Lx[q1, 1]; }
                                                            if ((parete.Arr_Lx[q1, 8]) == 1) {h2 = parete.Arr_Lx[q1, 0] + parete.Arr_Lx[q1, 1];}
                                                        
                                                        }}
                                                    catch {}
                                                    double x_f3 = y2 + h2;
                                                    // Two segments overlap unless one ends at or before
                                                    // the other's start, so segments that only touch at
                                                    // an end receive no load.
                                                    if (!((y2 >= x_f2) || (x_f3 <= y0)))
                                                    {
                                                        // The first upper segment gets y2 - y0 added and the
                                                        // last gets x_f3 - x_f2 subtracted, so the
                                                        // overhanging part of an end segment is not lost.
                                                        // For example y0 = 0, h0 = 1000, y2 = 200 and x_f3 =
                                                        // 2000 give an overlap of 800, which becomes 1000 on
                                                        // the first segment. The result is capped at h0 and
                                                        // skipped if not positive.
                                                        double verifica = Math.Min(x_f3, x_f2)-Math.Max(y2,y0);
                                                        if((q0==0)&&(verifica<h0))
                                                            verifica+=(y2-y0);
                                                        if((q0==lung_sa0-1)&&(verifica<h0))
                                                            verifica-=(x_f3-x_f2);
                                                        if (verifica > h0) verifica = h0;
                                                        if (verifica <= 0) continue;
                                                        // The share is proportional to the overlap; for
                                                        // example np = 40, an overlap of 250 and h0 = 1000
                                                        // give 10.
                                                        double percentuale = (np*verifica)/(h0);
                                                        if (q1 >= parete.Sollecitazioni_condizione[cnd3].N.Length) { MessageBox.Show("err 89765"); }
                                                        if (cnd3 >= parete.Sollecitazioni_condizione.Count) { MessageBox.Show("err 89765"); }
                                                        double bN0 = parete.Sollecitazioni_condizione[cnd3].N[q1];
                                                        double be0 = parete.Sollecitazioni_condizione[cnd3].e[q1];

                                                        parete.Sollecitazioni_condizione[cnd3].N[q1] += percentuale;
                                                        double ex1;
                                                        double eg;
                                                        {
                                                            // eg is the upper resultant's position, the segment
                                                            // centre plus eg0, minus the centre of the overlap
                                                            // measured from y2. A flag in column 7 drops
                                                            // negative values and a flag in column 8 drops
                                                            // positive ones.
                                                            eg = y0 + h0 / 2 + eg0;
                                                            eg -= y2 + verifica / 2;
                                                            if ((eg < 0) && (parete.Arr_Lx[q1, 7] == 1)) eg = 0;
                                                            if ((eg > 0) && (parete.Arr_Lx[q1, 8] == 1)) eg = 0;
                                                            
                                                            // The new eccentricity is the N-weighted mean of the
                                                            // old one and eg; for example N = 20 at e = 0 plus
                                                            // 10 at eg = 30 gives 10. A zero total or a
                                                            // magnitude above 99999 gives 0, and the result is
                                                            // clamped to plus or minus half the segment length
                                                            // (column 0).
                                                            ex1 = (bN0 * be0 + (percentuale * eg)) / (bN0 + percentuale);
                                                            if (bN0 + percentuale == 0) ex1 = 0;
                                                            if(Math.Abs(ex1)>99999) ex1=0;
                                                            if(Math.Abs(ex1)>(parete.Arr_Lx[q1,0]/2)) ex1=(Math.Sign(ex1))*parete.Arr_Lx[q1,0]/2;
                                                          

                                                            parete.Sollecitazioni_condizione[cnd3].e[q1] = ex1;
                                                        }
                                                        // Sollecitazioni_Scarichi holds only the load from
                                                        // above. It takes the same percentuale and its own
                                                        // N-weighted eccentricity from its own N and e.
                                                        bN0 = parete.Sollecitazioni_Scarichi[cnd3].N[q1];
                                                        be0 = parete.Sollecitazioni_Scarichi[cnd3].e[q1];
                                                        double ex2 = (bN0 * be0 + (percentuale * eg)) / (bN0 + percentuale);
                                                        if (bN0 + percentuale == 0) ex2 = 0;
                                                        if(Math.Abs(ex2)>99999) ex2=0;
                                                        if(Math.Abs(ex2)>(parete.Arr_Lx[q1,0]/2)) ex2=(Math.Sign(ex2))*parete.Arr_Lx[q1,0]/2;
                                                        parete.Sollecitazioni_Scarichi[cnd3].N[q1] += percentuale;
                                                        parete.Sollecitazioni_Scarichi[cnd3].e[q1] = ex2;
                                                    }
                                                }
                                        }
                                    }
                                }
                            }
                            catch(Exception errr0)
                            {
                                // An exception in the distribution is reported in a MessageBox
                                // naming the wall, floor and end fili. Loads already added stay in
                                // place, and the method goes on to the Ni calculations.
                                string msg0="Errore in fase di calcolo delle sollecitazioni per condizione ";
                                msg0+="nella parete " + parete.numero + " - piano " + parete.piano;
                                msg0+=" (fili " + parete.filo_in.numero + "-" + parete.filo_fin.numero + "):\n\n";
                                msg0+=errr0.Message + "\n\nContattare il servizio di assistenza allo 000 0000 0000 / assistenza@supporto.example";
                                MessageBox.Show(msg0, "errore calcolo sollecitaz. parete", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }
                        }
                //calcoli Ni x sollecitazioni x lungh. calcolo
                foreach (clSollecitazione sollect in parete.Sollecitazioni_condizione)
                {
                    // Conditions whose tag starts with "sisma" are skipped. For the others,
                    // func_calcola_Ni_soll runs against this wall's segments whether or not any
                    // load came from above, and an error in one condition is shown without
                    // stopping the loop.
                    if (!sollect.tag.StartsWith("sisma"))
                        try
                        {
                            func_calcola_Ni_soll(sollect, parete.Arr_Lx);
                        }
                        catch (Exception errr)
                        {
                            MessageBox.Show("errore in fase di calcolo delle sollecitazioni della parete:\n\n" + errr.Message);
                        }
                }

                // The same calculation runs on the list that holds only the loads from above, so
                // both lists get their per-segment values.
                foreach (clSollecitazione sollect in parete.Sollecitazioni_Scarichi)
                {
                    if (!sollect.tag.StartsWith("sisma"))
                        try
                        {
                            func_calcola_Ni_soll(sollect, parete.Arr_Lx);
                        }
                        catch (Exception errr)
                        {
                            MessageBox.Show("errore in fase di calcolo delle sollecitazioni della parete:\n\n" + errr.Message);
                        }
                }
                return messaggi_errore;
        }
    }
}
