/*
 * Computes the joint's kmod factor, makes deep copies of the joint, and builds its XML output:
 * report messages, the results summary table and the UNIONE element used for saving. Report text
 * becomes "messaggio" elements created in XmlDoc and routed by the extra argument into the
 * xMessaggi, xVerifiche or xDatiInput containers. In the marked and colored variants, nmsgmax caps
 * how many messages reach the last two containers. xmlData_inizializza empties these containers
 * and puts the summary table at the head of xVerifiche, so it has to run before any writer whose
 * messages should follow the table. xml_write turns fields and child lists into attributes and
 * child elements, and DeepCopy reuses the children's own xml_write/xml_read pairs to copy beams,
 * plates and node loads.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System.IO;

#region Unione

namespace ixraVel
{
public partial class clUnione
{

#region  funzioni

/// <summary>
/// Picks kmod from a table whose rows are service classes 1 to 3 and whose columns are
/// load-duration indices 0 to 4. When classe_servizio is outside 1 to 3, or the duration index is 5
/// or more, kmod keeps its previous value.
/// </summary>
public void calcola_Kmod()
{
// Default table, used for any Norma other than 0 and 2; it differs from theirs only in the last
// column of the first two rows, where it has 1.0 instead of 1.1.
double[,] VMKmod = { {0.6,0.7,0.8,0.9,1.0},
                         {0.6,0.7,0.8,0.9,1.0},
                         {0.5,0.55,0.65,0.7,0.9} };
if (this.Norma == 0)
{
    VMKmod = new double[,] { {0.6,0.7,0.8,0.9,1.1},
                             {0.6,0.7,0.8,0.9,1.1},
                             {0.5,0.55,0.65,0.7,0.9} };
}
if (this.Norma == 2)
{
    VMKmod = new double[,] { {0.6,0.7,0.8,0.9,1.1},
                             {0.6,0.7,0.8,0.9,1.1},
                             {0.5,0.55,0.65,0.7,0.9} };
}
// The lookup below uses whatever idurata_carico_min holds once this call returns.
calcola_idurata_carico_min();
if (this.classe_servizio < 4 && this.classe_servizio > 0 && this.idurata_carico_min < 5)
{
    // Service class is 1-based, hence the -1: Norma 0 with class 2 and duration index 4 gives
    // VMKmod[1,4] = 1.1, while any other Norma gives 1.0 for the same cell.
    this.kmod = VMKmod[this.classe_servizio-1,this.idurata_carico_min];
}
return;
}

public void calcola_idurata_carico_min()
{
int n = this.carichiNodo.Count;
return;
}

public clUnione DeepCopy()
{
    // MemberwiseClone is shallow, so the beams, plates and node loads are copied through their own
    // XML write and read, as the joint's save does, and the XML nodes are taken from a clone of the
    // joint's document; changing these in the copy leaves the source alone. The other lists are
    // still shared with the original.
    clUnione cUnioneCopy = (clUnione)this.MemberwiseClone();
    // Scratch document that serves only as the factory for the intermediate nodes; each node lives
    // just long enough to be read back by xml_read.
    XmlDocument xDoc = new XmlDocument();
    cUnioneCopy.travi = this.travi.ConvertAll(t => { clTrave t2 = new clTrave(); t2.xml_read(t.xml_write(ref xDoc)); return t2; });
    cUnioneCopy.piastre = this.piastre.ConvertAll(p => { clPiastra p2 = new clPiastra(); p2.xml_read(p.xml_write(ref xDoc)); return p2; });
    cUnioneCopy.carichiNodo = this.carichiNodo.ConvertAll(c => { clCarico c2 = new clCarico(); c2.xml_read(c.xml_write(ref xDoc)); return c2; });
    // XmlDoc is cloned as a whole and the clone's root is stored in xRoot, so the copy's XML tree
    // belongs to a different document from the source's.
    cUnioneCopy.xRoot = ((XmlDocument)this.XmlDoc.Clone()).DocumentElement;
    // Called last, once the copied lists and the cloned root are already in place on the copy.
    cUnioneCopy.inizializza_unione();
    return cUnioneCopy;
}

#endregion 

#region verifiche

   /// <summary>
   /// Writes one report block per plate check, always with extra "controlli". Both xml_add_msg and
   /// xml_add_msg_marked leave such messages in xMessaggi, so none of them is subject to the
   /// nmsgmax cap. Returns 0 for a null list and 1 otherwise, including for an empty list, where
   /// nothing is written.
   /// </summary>
   public int xml_write_report_verifiche_piastre(List<clVerificaPiastraAcciaio> ListVerifichePiastre,
                                                 String destinazione,
                                                 String msg_extra,
                                                 int              opt_prepend)
    {
    if (ListVerifichePiastre == null)
    {
        return 0;
    }
    if (ListVerifichePiastre.Count == 0)
    {
        return 1;
    }

    String msg = "";
    String body = "";
    String titolo = "DATI VERIFICHE AGGIUNTIVE PIASTRE";
    String destinazioneD = "verifica_piastre";
    
    msg = "===============================================================\n";
    // Separator line with empty category and title, added ahead of the messages that carry
    // destinazioneD and titolo.
    this.xml_add_msg(msg, "", "", "controlli");
    
    msg = "Si riportano di seguito i dati di verifiche aggiuntive delle piastre in acciaio (le verifice a rifollamento e altre verifiche specifiche sono ";
    msg += "contenute nelle verifiche generali di resistenza dell'unione).\n";
    msg += "Nello schema di verifica si consdiera una piastra rettangolare con la base corrispondente ala sezione di attacco o vincolata ad altri elementi.\n";
    msg += "Nel caso di piastre con lato di attacco inclinato viene assunta come linea di base quella passante per il punto medio del lato e normale alla direzione ";
    msg += "di sviluppo della piastra (altezza).\n";

    this.xml_add_msg(msg, destinazioneD,titolo, "controlli");
        
    msg = "\nSISTEMA DI RIFERIMENTO PIASTRE:\n";
    msg += "X : asse parallelo alla base della piastra\n";
    msg += "Y : asse ortogonale a X nel piano della piastra (// h)\n";
    this.xml_add_msg(msg, destinazioneD,titolo, "controlli");

    msg = "\nUnità di misura:\n";
    msg += "- forze : kN ; momenti : kNm\n";
    msg += "- tensioni : N/mm2\n";
    msg += "lunghezze : mm\n";   
    this.xml_add_msg(msg, destinazioneD, titolo, "controlli");

    // Each plate adds four messages: the plate data, the plate data plus areas, the list of
    // computed values, and the safety factor with its outcome.
    foreach (clVerificaPiastraAcciaio p in ListVerifichePiastre)
    {
        
        bool marked = false;

        // Only failing checks with a non-negative factor are marked: csic_min 0.85 is marked and
        // reported NON VERIFICATO, 1.0 is unmarked and VERIFICATO, and -0.2 is reported NON
        // VERIFICATO but left unmarked.
        if (p.csic_min < 1 && p.csic_min >= 0)
        {
            marked = true;
        }   

        msg = "";
        body =   "------------------------------------------------\n dati piastra :\n";
        body += "  - descrizione : " + p.descrizione + "\n";
        body += "  - b x h x s : " + p.piastra.b.ToString() + " x " + p.piastra.h.ToString() + " x " + p.piastra.s.ToString() + " mm\n";
        // The steel grade name is looked up by using classe as an index into classi.
        body += "  - acciaio : " + p.piastra.acciaio.classi[p.piastra.acciaio.classe] + " - fy/fu = ";
        body += p.piastra.acciaio.fy.ToString() + " / " + p.piastra.acciaio.fuk.ToString() + "\n";
        msg += body;
        this.xml_add_msg_marked(msg, destinazioneD, titolo, "controlli", marked);       

        // *** messaggio dati verifica

        body = "Avx = " + Math.Round(p.piastra.AVx_L,0).ToString() + " mm2 (area sezione di attacco // asse X)\n";
        body += "Avx,net = " + Math.Round(p.piastra.AVx,0).ToString() + " mm2 (area sezione netta di attacco // asse X)\n";
        body += "Avy = " + Math.Round(p.piastra.Avy_L,0).ToString() + " mm2 (area sezione // asse Y)\n";
        body += "Avy,net = " + Math.Round(p.piastra.Avy,0).ToString() + " mm2 (area sezione netta // asse Y)\n";
        // msg still holds the plate data, so this second message repeats it and then adds the four
        // area lines. Areas are rounded to whole mm2 with Math.Round's default round-half-to-even
        // rule, so 12.5 becomes 12.
        msg += body;
        this.xml_add_msg_marked(msg, destinazioneD, titolo, "controlli", marked);       
        
        body = "";
        // Writes one line per entry of Values, in the dictionary's enumeration order. key_to_descr
        // must return at least three strings: the label, the unit and a description; the last two
        // are omitted when empty.
        foreach (KeyValuePair<String,double> kvp in p.Values)
        {
            string[] sdescr = p.key_to_descr(kvp.Key);
            // Values are rounded to two decimals and printed with the current culture: label N,
            // unit kN and value 12.3456 give "N = 12.35 kN", with a comma as the separator under
            // an Italian culture.
            body = body + sdescr[0] + " = " + Math.Round(kvp.Value,2).ToString();
            if (sdescr[1] != "")
            {
                body = body + " " + sdescr[1];
            }
            if (sdescr[2] != "")
            {
                body = body + "     -    " + sdescr[2];
            }
            body += "\n";
        }
        // Assigned rather than appended, so this message holds only the values list.
        msg = body;
        this.xml_add_msg_marked(msg, destinazioneD, titolo, "controlli", marked);

        body = "coeff. sicurezza min. = " + Math.Round(p.csic_min,2).ToString() + "\n";
        body += "status verifica : ";
        // The threshold is 1, so a factor of exactly 1.0 counts as VERIFICATO.
        if (p.csic_min >= 1)
        {
            body += "VERIFICATO";
        }
        if (p.csic_min < 1)
        {
            body += "NON VERIFICATO";
        }
        body += "\n------------------------------------------------";
        msg = body;
        this.xml_add_msg_marked(msg, destinazioneD, titolo, "controlli", marked);
    }
    return 1;
}

/// <summary>
/// Creates one message element and leaves it in exactly one container. It is first appended to
/// xMessaggi; for extra "verifica" or "input", the later AppendChild moves the same node to
/// xVerifiche or xDatiInput, because an XmlNode has only one parent. No nmsgmax cap applies here,
/// and "all" or "verifiche" leave the node in xMessaggi.
/// </summary>
public void xml_add_msg(    string msg,
                            string categoria,
                            string titolo,
                            string extra)
{
        XmlNode oNode =    this.XmlDoc.CreateElement("messaggio");
        oNode.InnerText = msg;

        this.xMessaggi.AppendChild(oNode);
        ((XmlElement)oNode).SetAttribute("categoria",categoria);
        ((XmlElement)oNode).SetAttribute("report", msg);
        ((XmlElement)oNode).SetAttribute("titolo", titolo);
        
        if (extra == "verifica")
        {
            this.xVerifiche.AppendChild(oNode);
        }
        if (extra == "input")
        {
            this.xDatiInput.AppendChild(oNode);
        }              
}

/// <summary>
/// Routes by extra: "verifica" and "verifiche" put a copy in xVerifiche, "input" puts a copy in
/// xDatiInput, and "all" puts a copy in each plus the original in xMessaggi. Any other value leaves
/// only the original, in xMessaggi. A "marked" attribute with value 1 is added only when marked is
/// true; unmarked messages carry no such attribute.
/// </summary>
public void xml_add_msg_marked( string msg,
                                string categoria,
                                string titolo,
                                string extra,
                                bool marked = false)
{
    XmlNode oNode =    this.XmlDoc.CreateElement("messaggio");
    oNode.InnerText = msg;               

    ((XmlElement)oNode).SetAttribute("categoria", categoria);
    ((XmlElement)oNode).SetAttribute("report", msg);
    ((XmlElement)oNode).SetAttribute("titolo", titolo);
    string smk = "0";
    if (marked)
    {
        smk = "1";
    }
    if (marked)
    {
        ((XmlElement)oNode).SetAttribute("marked", smk);
    }

    if (extra == "verifica" || extra=="all" || extra == "verifiche")
    {
        // A negative nmsgmax disables the cap. The test is >, so with nmsgmax 10 an eleventh child
        // is still added and only later ones are dropped. The count includes every child, such as
        // the summary table that xmlData_inizializza puts in xVerifiche.
        if (this.nmsgmax >= 0)
        {
            if (this.xVerifiche.ChildNodes.Count > this.nmsgmax)
            {
                // Returning here also skips the xDatiInput and xMessaggi steps, so with "all" a
                // full xVerifiche drops the message everywhere.
                return;
            }
        }
        // A separate element is filled from oNode so that, with "all", each container gets its own
        // node and the original stays free for xMessaggi.
        XmlNode oNodeCopy =    this.XmlDoc.CreateElement("messaggio");
        clFunctionsGen.xml_copia_dati_nodo(oNodeCopy, oNode, true, true, true);
        this.xVerifiche.AppendChild(oNodeCopy);
    }
    if (extra == "input" || extra == "all")
    {
        if (this.nmsgmax >= 0)
        {
            if (this.xDatiInput.ChildNodes.Count > this.nmsgmax)
            {
                return;
            }
        }
        XmlNode oNodeCopy =    this.XmlDoc.CreateElement("messaggio");
        clFunctionsGen.xml_copia_dati_nodo(oNodeCopy, oNode, true, true, true);
        this.xDatiInput.AppendChild(oNodeCopy);
    }
    // The original is attached only here. For "verifica", "verifiche" and "input" it stays
    // detached, and only the copy is kept.
    if (extra != "input" && extra != "verifica" && extra != "verifiche")
    { 
    this.xMessaggi.AppendChild(oNode);
    }
}   

/// <summary>
/// Uses the same routing and nmsgmax cap as xml_add_msg_marked, but tags the message with a color
/// attribute instead of a marked flag.
/// </summary>
public void xml_add_msg_colored(    string msg,
                            string categoria,
                            string titolo,
                            string extra,
                            string color)
{
  XmlNode oNode =    this.XmlDoc.CreateElement("messaggio");
  oNode.InnerText = msg;               

  ((XmlElement)oNode).SetAttribute("categoria", categoria);
  ((XmlElement)oNode).SetAttribute("report", msg);
  ((XmlElement)oNode).SetAttribute("titolo", titolo);
  
  // An empty color adds no attribute.
  if (color != "")
  {
      ((XmlElement)oNode).SetAttribute("color", color);
  }

  if (extra == "verifica" || extra=="all" || extra == "verifiche")
    {
        if (this.nmsgmax >= 0)
        {
            if (this.xVerifiche.ChildNodes.Count > this.nmsgmax)
            {
                return;
            }
        }
        XmlNode oNodeCopy =    this.XmlDoc.CreateElement("messaggio");
        clFunctionsGen.xml_copia_dati_nodo(oNodeCopy, oNode, true, true, true);
        this.xVerifiche.AppendChild(oNodeCopy);
    }
    if (extra == "input" || extra == "all")
    {
        if (this.nmsgmax >= 0)
        {
            if (this.xDatiInput.ChildNodes.Count > this.nmsgmax)
            {
                return;
            }
        }
        XmlNode oNodeCopy =    this.XmlDoc.CreateElement("messaggio");
        clFunctionsGen.xml_copia_dati_nodo(oNodeCopy, oNode, true, true, true);
        this.xDatiInput.AppendChild(oNodeCopy);
    }
    if (extra != "input" && extra != "verifica" && extra != "verifiche")
    { 
    this.xMessaggi.AppendChild(oNode);
    }
}

/// <summary>
/// Resets the report containers and rebuilds the summary table at the top of xVerifiche. It then
/// adds the marked warnings header and the verification details header, both placed in xVerifiche
/// after the table. The two cells beside each row label are left empty here; each row's name
/// attribute carries the key from the second string of its entry.
/// </summary>
public void xmlData_inizializza(String mode = "")
{
    List<String[]> VMSoluzioni = new List<String[]>();
	String msg = "";
    
    // inizializza_unione runs only when xData is null; otherwise the existing containers are
    // reused and emptied.
    if (this.xData == null)
    {
        this.inizializza_unione();
    }
    // XmlNode.RemoveAll drops child nodes and, on elements, attributes too, so messages from a
    // previous run do not accumulate. xStampa is not among the cleared nodes.
    this.xData.RemoveAll();
    this.xDatiInput.RemoveAll();
    this.xMessaggi.RemoveAll();
    this.xVerifiche.RemoveAll();
    this.xStampaExtra.RemoveAll();

    // The "capriata" mode and the "aste_particolari" type get the same member-check rows; every
    // other case gets the joint rows.
    if (mode == "capriata")
    {
        VMSoluzioni.Add(new String[] { "STATUS VERIFICA GENERALE", "sint_ver_gen" });
        VMSoluzioni.Add(new String[] { "- verif. SLU presso-flessione :", "sint_ver_slu_pf" });
        VMSoluzioni.Add(new String[] { "- verif. SLU taglio-torsione :", "sint_ver_slu_vt" });
        VMSoluzioni.Add(new String[] { "- verif. SLU appoggi :", "sint_ver_slu_app" });
        VMSoluzioni.Add(new String[] { "- verif. SLE deformabilità (freccia) :", "sint_ver_sle_freccia" });
        if (this.fuoco_verifica_opt == 1)
        { 
            VMSoluzioni.Add(new String[] { "- verif. fuoco : ", "sint_ver_fuoco" });
        }
    }
    else if (this.tipo == "aste_particolari")
    {
        VMSoluzioni.Add(new String[] { "STATUS VERIFICA GENERALE", "sint_ver_gen" });
        VMSoluzioni.Add(new String[] { "- verif. SLU presso-flessione :", "sint_ver_slu_pf" });
        VMSoluzioni.Add(new String[] { "- verif. SLU taglio-torsione :", "sint_ver_slu_vt" });
        VMSoluzioni.Add(new String[] { "- verif. SLU appoggi :", "sint_ver_slu_app" });
        VMSoluzioni.Add(new String[] { "- verif. SLE deformabilità (freccia) :", "sint_ver_sle_freccia" });
        if (this.fuoco_verifica_opt == 1)
        {
            VMSoluzioni.Add(new String[] { "- verif. fuoco : ", "sint_ver_fuoco" });
        }
    }
    else
    {
        VMSoluzioni.Add(new String[] { "STATUS VERIFICA GENERALE", "sint_ver_gen" });
        VMSoluzioni.Add(new String[] { "- verif. di resistenza :", "sint_ver_resistenza"});
        VMSoluzioni.Add(new String[] { "- verif. distanze connettori :", "sint_ver_dist_conn"});
        VMSoluzioni.Add(new String[] { "- verif. distanze fori piastre :", "sint_ver_dist_fori_piastre"});
        VMSoluzioni.Add(new String[] { "- verif. duttilità : ", "sint_ver_dutt" });
        // The overstrength row is listed only for Norma 2 with gRd above 1: gRd 1.1 adds it, gRd
        // 1.0 does not.
        if (this.Norma == 2 && this.gRd > 1)
        {
            VMSoluzioni.Add(new String[] {"- verif. sovraresistenza : ", "sint_ver_sovrres" });
        }
        if (this.fuoco_verifica_opt == 1)
        {
            VMSoluzioni.Add(new String[] { "- verif. fuoco : ", "sint_ver_fuoco" });
        }
        // A negative status from status_ver_trave_carichi_solaio leaves out the beams-on-supports
        // row.
        if (this.status_ver_trave_carichi_solaio() >= 0)
        {
            VMSoluzioni.Add(new String[] { "- verif.travi su appoggi : ", "sint_ver_travi_solaio" });
        }
    }
    
    // Built with xData's owner document but appended to xVerifiche, so both must belong to the
    // same document or AppendChild throws. The rows attribute also counts the header: joint rows
    // with Norma 1, no fire check and a negative beam status give 5 rows and rows="6".
    XmlNode oNode = this.xData.OwnerDocument.CreateElement("table");
    this.xVerifiche.AppendChild(oNode);
    
    ((XmlElement)oNode).SetAttribute("rows", (VMSoluzioni.Count + 1).ToString());
    ((XmlElement)oNode).SetAttribute("cols", "3");
    ((XmlElement)oNode).SetAttribute("name", "tab_sintesi");
    msg = "width:100%;";
    ((XmlElement)oNode).SetAttribute("style", msg);

    // *** riga di intestazione

    XmlNode r = this.xData.OwnerDocument.CreateElement("tr");
    oNode.AppendChild(r);
    XmlNode c = this.xData.OwnerDocument.CreateElement("td");
    ((XmlElement)c).SetAttribute("colspan", "3");
    ((XmlElement)c).SetAttribute("style", "font-weight:bold;text-align:center;font-size:12px");

    r.AppendChild(c);
    c.InnerText = "SINTESI RISULTATI unione n." + this.numero.ToString();

    // The title switches to capriata only in "capriata" mode; the aste_particolari type keeps the
    // unione title.
    if (mode == "capriata")
    {
        c.InnerText = "SINTESI RISULTATI capriata n." + this.numero.ToString();
    }
    
    // *** elenco verifiche
    
    foreach (String[] sol in VMSoluzioni)
    {
        // Each check row gets three cells: the label, then two cells left without text here.
        r = this.xData.OwnerDocument.CreateElement("tr");
        oNode.AppendChild(r);
        ((XmlElement)r).SetAttribute("name", sol[1]);
        msg = "border-bottom:1px solid black;";
        ((XmlElement)r).SetAttribute("style", msg);

        c = this.xData.OwnerDocument.CreateElement("td");
        ((XmlElement)c).SetAttribute("width", "200px");
        r.AppendChild(c);
        c.InnerText = sol[0];
        ((XmlElement)c).SetAttribute("style", "border-bottom:1px dashed #99b0b7;");

        c = this.xData.OwnerDocument.CreateElement("td");
        ((XmlElement)c).SetAttribute("width", "120px");
        r.AppendChild(c);
        ((XmlElement)c).SetAttribute("style", "border-bottom:1px dashed #99b0b7;");

        c = this.xData.OwnerDocument.CreateElement("td");
        r.AppendChild(c);
        ((XmlElement)c).SetAttribute("style", "border-bottom:1px dashed #99b0b7;");
    }


    //*** messaggio dei warnings
    this.xml_add_msg_marked("", "warning_0", "SINTESI DEI WARNINGS : ", "verifica", true);

    //*** messaggio dei dettagli di verifica

    this.xml_add_msg("", "dettagli", "Dettagli verifiche : ", "verifica");
}

/// <summary>
/// Each call appends two elements, both named tabella_unione_header, to xStampa. Since
/// xmlData_inizializza does not clear xStampa, repeated calls keep adding them.
/// </summary>
public void assembla_stampa_xml()
{
    
    //*** aggiunge i dati della tabella header
    XmlNode n = XmlDoc.CreateElement("tabella");
    ((XmlElement)n).SetAttribute("name", "tabella_unione_header");
    xStampa.AppendChild(n);

    n = XmlDoc.CreateElement("tabella");
    ((XmlElement)n).SetAttribute("name", "tabella_unione_header");
    xStampa.AppendChild(n);
}

#endregion  // verifiche

#region  FunzioniXml

/// <summary>
/// Serializes the joint into a new UNIONE element created in xDoc, which the caller has to attach;
/// numbers go through ToString with the current culture. Because xDoc is passed by ref, a null
/// argument is replaced by XmlDoc and the caller's variable then points to it.
/// </summary>
public XmlNode xml_write(ref XmlDocument xDoc)
{

    if (xDoc == null)
    {
        xDoc = this.XmlDoc;
    }
    
    XmlNode xNodeUnione = xDoc.CreateElement("UNIONE");

    ((XmlElement)xNodeUnione).SetAttribute("numero", this.numero.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("descrizione", this.descrizione);
    ((XmlElement)xNodeUnione).SetAttribute("nome", this.nome);
    ((XmlElement)xNodeUnione).SetAttribute("tag",this.tag);
    ((XmlElement)xNodeUnione).SetAttribute("tipo", this.tipo);
    ((XmlElement)xNodeUnione).SetAttribute("tipo2",this.tipo2);
    ((XmlElement)xNodeUnione).SetAttribute("tipo3",this.tipo3);
    ((XmlElement)xNodeUnione).SetAttribute("capriata_num", this.capriata_num.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("cap_tipo_u", this.capriata_tipo_unione);
    ((XmlElement)xNodeUnione).SetAttribute("versione", this.versione.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("scheda_nodo_tipo", this.scheda_nodo_tipo);
    ((XmlElement)xNodeUnione).SetAttribute("stampa_dxf_tavole", this.stampa_dxf_tavole.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("scala_disegno", this.scala_disegno.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("default_Vis3D_render", this.default_Vis3D_render);
    ((XmlElement)xNodeUnione).SetAttribute("stampa_relazione", this.stampa_relazione.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("stampa_num_max_verifiche", this.stampa_num_max_verifiche.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("cnsnmax", this.carichi_nodo_stampa_num_max.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("status_verifica", this.status_verifica.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("status_verifica_str", this.status_verifica_str.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("status_verifica_dist", this.status_verifica_dist.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("status_verifica_dutt", this.status_verifica_dutt.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("gRd", this.gRd.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("duttilita_richiesta", this.duttilita_richiesta.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("duttilita_calcolata", this.duttilita_calcolata.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("beta_cicl_sism", this.beta_cicl_sism.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("carichi_CDS_auto", this.carichi_CDS_auto.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("carichi_tipo", this.carichi_tipo.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("carichi_nodo_show", this.carichi_nodo_show.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("carichi_nodo_stampa", this.carichi_nodo_stampa.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("nodo_cds", this.nodo_cds);
    ((XmlElement)xNodeUnione).SetAttribute("idurata_carico_min", this.idurata_carico_min.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("rid_cls_sisma", this.rid_cls_sisma.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("Kser",this.Kser.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("kmod",this.kmod.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("classe_servizio",this.classe_servizio.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("rifollam_alfa_min",this.rifollam_alfa_min.ToString());	
    ((XmlElement)xNodeUnione).SetAttribute("_gammaMu",this._gammaMu.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("gammaS", this.gammaS.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("FC",this.FC.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("LC",this.LC.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("FC_espl", this.FC_espl.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("Norma",this.Norma.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("col2018", this.colonna2018.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("gM_sism_2018", this.gM_sism_2018.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("gM_sism_2018_opt", this.gM_sism_2018.ToString()); 
    ((XmlElement)xNodeUnione).SetAttribute("combinazione_tipo", this.combinazione_tipo.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("piastre_verifica_dist_max", this.piastre_verifica_dist_max.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("piastre_esposizione_fori", this.piastre_esposizione_fori.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("ParDis_hatchTravi", this.ParDis_hatchTravi.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("Carichi_opt_verifica_show", clFunctionsGen.Array_to_string(this.Carichi_opt_verifica_show, "int", "|", 1));
    ((XmlElement)xNodeUnione).SetAttribute("F_vo", this.fuoco_verifica_opt.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("F_tf", this.fuoco_tf.ToString());
    ((XmlElement)xNodeUnione).SetAttribute("F_sh", this.fuoco_show.ToString());

    // The fire child is written only when Fuoco is set.
    if (this.Fuoco != null)
    {
        xNodeUnione.AppendChild(this.Fuoco.xml_write(ref xDoc));
    }
    
    // Every collection gets its container element even when empty, in a fixed order. Each item
    // writes its own child through its xml_write with the same xDoc.
    XmlNode n = xDoc.CreateElement("travi");
    xNodeUnione.AppendChild(n);
    foreach (clTrave t in this.travi)
    {
        n.AppendChild(t.xml_write(ref xDoc));
    }

    n = xDoc.CreateElement("piastre");
    xNodeUnione.AppendChild(n);
    foreach (clPiastra p in this.piastre)
    {
        n.AppendChild(p.xml_write(ref xDoc));
    }
   
    n = xDoc.CreateElement("scarpe");
    xNodeUnione.AppendChild(n);
    foreach (clScarpa s in this.scarpe)
    {
        n.AppendChild(s.xml_write(ref xDoc));
    }

    n = xDoc.CreateElement("sherpas");
    xNodeUnione.AppendChild(n);
    foreach(clSherpa oSh in this.sherpas)
    {
        n.AppendChild(oSh.xml_write(ref xDoc));
    }

    n = xDoc.CreateElement("connettori");
    xNodeUnione.AppendChild(n);
    foreach (clConnettore b in this.bulloni)
    { 
        n.AppendChild(b.xml_write(ref xDoc));
    }

    n = xDoc.CreateElement("blocchiPiastre");
    xNodeUnione.AppendChild(n);
    foreach (clBloccoPiastre bp in this.blocchiPiastre)
    {
        n.AppendChild(bp.xml_write(ref xDoc));
    }

    n = xDoc.CreateElement("BlocchiAncoraggio");
    xNodeUnione.AppendChild(n);
    foreach (clBloccoAncoraggio bp in this.BlocchiAncoraggio)
    {
        n.AppendChild(bp.xml_write(ref xDoc));
    }
    
    n = xDoc.CreateElement("carichiNodo");
    xNodeUnione.AppendChild(n);
    foreach(clCarico cn in this.carichiNodo)
    {
        n.AppendChild(cn.xml_write(ref xDoc));
    }

    n = xDoc.CreateElement("asteCA");
    xNodeUnione.AppendChild(n);
    foreach (clAstaCA ca in this.asteCA)
    {
        n.AppendChild(ca.xml_write(ref xDoc));
    }

    n = xDoc.CreateElement("aste_acciaio");
    xNodeUnione.AppendChild(n);
    foreach (clAstaAcciaio ass in this.aste_acciaio)
    {
        n.AppendChild(ass.xml_write(ref xDoc));
    }

    n = xDoc.CreateElement("aste_gen");
    xNodeUnione.AppendChild(n);
    foreach (clAstaGen ag in this.aste_gen)
    {
        n.AppendChild(ag.xml_write(ref xDoc));
    }

    n = xDoc.CreateElement("Parametri");
    xNodeUnione.AppendChild(n);
    foreach (clParametro p in this.Parametri)
    {
        n.AppendChild(p.xml_write(ref xDoc));
    }

    // Free text goes in as element text rather than as an attribute; note and prescrizioni also
    // carry their print flag.
    n = xDoc.CreateElement("note");
    xNodeUnione.AppendChild(n);
    n.InnerText = this.note;
    ((XmlElement)n).SetAttribute("stampa", this.note_stampa.ToString());

    n = xDoc.CreateElement("prescrizioni");
    xNodeUnione.AppendChild(n);
    n.InnerText = this.prescrizioni;
    ((XmlElement)n).SetAttribute("stampa", this.prescrizioni_stampa.ToString());

    n = xDoc.CreateElement("appunti");
    xNodeUnione.AppendChild(n);
    n.InnerText = this.appunti;

    // Repeats the status values under short names, with the safety factor rounded to three
    // decimals: 0.98765 becomes 0.988.
    n = xDoc.CreateElement("status_verifiche");
    xNodeUnione.AppendChild(n);
    ((XmlElement)n).SetAttribute("sv", this.status_verifica.ToString());
    ((XmlElement)n).SetAttribute("svc", (Math.Round(this.status_verifica_csic, 3)).ToString());
    ((XmlElement)n).SetAttribute("svd", this.status_verifica_dist.ToString());
    ((XmlElement)n).SetAttribute("svdu", this.status_verifica_dutt.ToString());
    ((XmlElement)n).SetAttribute("svdp", this.status_verifica_dist_fori_piastre.ToString()); 
    
    try
    {
        String filename = "Nodo3D_" + this.numero.ToString();
        String dir = frmMain.DirTmp;
        filename = Path.Combine(dir, filename);
        File.Exists(filename);
    }
    catch (System.Exception)
    {
    }

    return xNodeUnione;
}

#endregion  // FunzioniXml
}

#endregion  // Unione

}
