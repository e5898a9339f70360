/*
 * Fills the property grid PG1 with an editable view of one angle-bracket record read from XML,
 * either a fresh record or one loaded from a component archive. The method gets the record node,
 * clears the grid and its verbs, hides two buttons and calls compila_msTV with a key built from
 * the id. It then builds six categories in fixed order: attributes, geometry, connectors, general
 * data, configurations with their strength values, and product info. Each editable row gets a Tag
 * naming its source node and attribute joined with "|". Rows for repeated child nodes also carry
 * the child's zero-based position.
 */
using System;
using System.Xml;
using System.Management;
using System.Data.OleDb;
using System.Data.Odbc;

using System.ComponentModel;
using System.Windows.Forms;

using System.Windows.Forms.VisualStyles;


// estensioni per gestione excel


using XtremePropertyGrid;

namespace ixraVel {
  public partial class frmMain :Form {
    /// <summary>
    /// Builds the grid for record id in archive tipoArchivio. The special id "addnew" makes a new
    /// record instead of loading one. The method returns without filling anything when no node is
    /// obtained.
    /// </summary>
    public void compila_PG1_ArchivioAngolare(string id, string tipoArchivio)
    {
      // Clearing first means that when the load below fails and the method returns early, the grid
      // does not keep the previous record's rows.
      PG1.Categories.Clear();
      XmlNode onode;

      /// addnew
      if(id=="addnew")
        onode=func_xml_archivioangolari_addnew();
      else
        onode=func_apri_archivio_componenti(tipoArchivio, "angolare", id);

      // Only the grid categories have been cleared at this point; the buttons, verbs and PG1.Tag
      // stay as they were.
      if(onode==null)
        return;

      int i, ndx;
      string s, par, ss;
      // Separator used for every row Tag below, so a tag such as "geometria|L1" can be split back
      // into node name and attribute name.
      string par_sep="|";

      PropertyGridItem pCategory;
      PropertyGridItem pProp;
      PropertyGridItem pProp1;
      PropertyGridItem pProp2;

      // From here on a new record is keyed as "new", so the tree key and PG1.Tag read
      // "archivioangolare|new" and "archivioangolare-new" rather than containing "addnew".
      if(id=="addnew") id="new";

      //buttons
      butPG1.Visible=false;
      // Both buttons are hidden for this record type, and nothing later in this method shows them
      // again.
      buttonPG1.Visible=false;

      // No verbs are added later in this method, so the grid shows none for this record.
      PG1.Verbs.Clear();
      // Passes a key of the form "archivioangolare|" plus id, for example "archivioangolare|new"
      // for a new record, with 0 as the second argument.
      compila_msTV("archivioangolare|"+id, 0);


      // compila pg: archivioangolare
      //-----------------------------
      PG1.Categories.Clear();
      // Shows the help area, which gives the Description text set on the rows below a place to
      // appear.
      PG1.HelpVisible=true;
      // The grid tag joins record kind and id with "-", e.g. "archivioangolare-new", unlike the
      // "|" used in row tags.
      PG1.Tag="archivioangolare-"+id;

      // attributi angolare
      s=""; if(onode.Attributes.GetNamedItem("name")!=null) s=onode.Attributes.GetNamedItem("name").Value;
      // The category header shows the name, so a record without a name attribute gets the header
      // "angolare " with nothing after it.
      pCategory=PG1.AddCategory("angolare "+s);

      s=""; if(onode.Attributes.GetNamedItem("id")!=null) s=onode.Attributes.GetNamedItem("id").Value;
      // Every attribute row follows the same pattern: use the attribute if present, else an empty
      // string. A missing attribute therefore shows as a blank row rather than being left out.
      pProp=pCategory.AddChildItem(PropertyItemType.Text, "id", s);
      // Top-level attributes use the bare attribute name as Tag, with no node prefix, since they
      // sit on the record node itself.
      pProp.Tag="id";
      // The id is shown but cannot be edited; the other attribute rows in this category are
      // editable.
      pProp.ReadOnly=true;

      s=""; if(onode.Attributes.GetNamedItem("name")!=null) s=onode.Attributes.GetNamedItem("name").Value;
      pProp=pCategory.AddChildItem(PropertyItemType.Text, "nome", s);
      pProp.Tag="name";

      s=""; if(onode.Attributes.GetNamedItem("descrizione")!=null) s=onode.Attributes.GetNamedItem("descrizione").Value;
      pProp=pCategory.AddChildItem(PropertyItemType.Text, "descrizione", s);
      pProp.Tag="descrizione";

      s=""; if(onode.Attributes.GetNamedItem("type")!=null) s=onode.Attributes.GetNamedItem("type").Value;
      pProp=pCategory.AddChildItem(PropertyItemType.Text, "tipo", s);
      pProp.Tag="type";

      s=""; if(onode.Attributes.GetNamedItem("produttore")!=null) s=onode.Attributes.GetNamedItem("produttore").Value;
      pProp=pCategory.AddChildItem(PropertyItemType.Text, "produttore", s);
      pProp.Tag="produttore";

      s=""; if(onode.Attributes.GetNamedItem("codice")!=null) s=onode.Attributes.GetNamedItem("codice").Value;
      pProp=pCategory.AddChildItem(PropertyItemType.Text, "codice", s);
      pProp.Tag="codice";
      pProp.Description="codice prodotto (come da scheda tecnica)";

      pCategory.Expanded=true;

      // geometria
      pCategory=PG1.AddCategory("geometria");
      // When the record has no geometria child, the category is still added but stays empty. The
      // later sections handle a missing node the same way.
      XmlNode onodeGeom=onode.SelectSingleNode("geometria");
      if(onodeGeom!=null) {

        s=""; if(onodeGeom.Attributes.GetNamedItem("L1")!=null) s=onodeGeom.Attributes.GetNamedItem("L1").Value;
        pProp=pCategory.AddChildItem(PropertyItemType.Text, "L1 [mm]", s);
        // The tag is built from the node's actual name, so this row's tag is "geometria|L1".
        pProp.Tag=onodeGeom.Name+par_sep+"L1";
        pProp.Description="lunghezza angolare lato 1";

        s=""; if(onodeGeom.Attributes.GetNamedItem("L2")!=null) s=onodeGeom.Attributes.GetNamedItem("L2").Value;
        pProp=pCategory.AddChildItem(PropertyItemType.Text, "L2 [mm]", s);
        pProp.Tag=onodeGeom.Name+par_sep+"L2";
        pProp.Description="lunghezza angolare lato 2";

        s=""; if(onodeGeom.Attributes.GetNamedItem("b")!=null) s=onodeGeom.Attributes.GetNamedItem("b").Value;
        pProp=pCategory.AddChildItem(PropertyItemType.Text, "b [mm]", s);
        pProp.Tag=onodeGeom.Name+par_sep+"b";
        pProp.Description="larghezza angolare";

        s=""; if(onodeGeom.Attributes.GetNamedItem("s")!=null) s=onodeGeom.Attributes.GetNamedItem("s").Value;
        pProp=pCategory.AddChildItem(PropertyItemType.Text, "s [mm]", s);
        pProp.Tag=onodeGeom.Name+par_sep+"s";
        pProp.Description="spessore angolare";

        s=""; if(onodeGeom.Attributes.GetNamedItem("alfa")!=null) s=onodeGeom.Attributes.GetNamedItem("alfa").Value;
        pProp=pCategory.AddChildItem(PropertyItemType.Text, "alfa [°]", s);
        pProp.Tag=onodeGeom.Name+par_sep+"alfa";
        pProp.Description="angolo interno";

        s=""; if(onodeGeom.Attributes.GetNamedItem("df_c")!=null) s=onodeGeom.Attributes.GetNamedItem("df_c").Value;
        pProp=pCategory.AddChildItem(PropertyItemType.Text, "d. fori conn [mm]", s);
        pProp.Tag=onodeGeom.Name+par_sep+"df_c";
        pProp.Description="diametro fori connettori";

        s=""; if(onodeGeom.Attributes.GetNamedItem("df_a")!=null) s=onodeGeom.Attributes.GetNamedItem("df_a").Value;
        pProp=pCategory.AddChildItem(PropertyItemType.Text, "d. fori anc. [mm]", s);
        pProp.Tag=onodeGeom.Name+par_sep+"df_a";
        pProp.Description="diametro fori ancoraggi c.a.";
      }
      pCategory.Expanded=true;


      // connettori
      pCategory=PG1.AddCategory("connettori");
      XmlNode onodeConn=onode.SelectSingleNode("connettori");
      if(onodeConn!=null) {

        // Counts the connettore children once. The array below has exactly that many slots, and
        // the loop at 182 walks the same node list, so index i stays in range.
        ndx=onodeConn.SelectNodes("connettore").Count;
        string[] conn_descr=new string[ndx];
        // tipi di chiodatura
        pProp=pCategory.AddChildItem(PropertyItemType.Category, "numero x chiodatura", "");

        s=""; if(onodeConn.Attributes.GetNamedItem("nt_1")!=null) s=onodeConn.Attributes.GetNamedItem("nt_1").Value;
        // These six counts hang under a plain grouping row and are read from attributes of the
        // connettori node itself, not from its children.
        pProp1=pProp.AddChildItem(PropertyItemType.Text, "num. tot. 1", s);
        pProp1.Tag=onodeConn.Name+par_sep+"nt_1";
        pProp1.Description="numero connettori sul lato 1 per chiodatura totale";

        s=""; if(onodeConn.Attributes.GetNamedItem("np_1")!=null) s=onodeConn.Attributes.GetNamedItem("np_1").Value;
        pProp1=pProp.AddChildItem(PropertyItemType.Text, "num. parz. 1", s);
        pProp1.Tag=onodeConn.Name+par_sep+"np_1";
        pProp1.Description="numero connettori sul lato 1 per chiodatura parziale";

        s=""; if(onodeConn.Attributes.GetNamedItem("na_1")!=null) s=onodeConn.Attributes.GetNamedItem("na_1").Value;
        pProp1=pProp.AddChildItem(PropertyItemType.Text, "num. anc. 1", s);
        pProp1.Tag=onodeConn.Name+par_sep+"na_1";
        pProp1.Description="numero ancoraggi c.a. sul lato 1";

        s=""; if(onodeConn.Attributes.GetNamedItem("nt_2")!=null) s=onodeConn.Attributes.GetNamedItem("nt_2").Value;
        pProp1=pProp.AddChildItem(PropertyItemType.Text, "num. tot. 2", s);
        pProp1.Tag=onodeConn.Name+par_sep+"nt_2";
        pProp1.Description="numero connettori sul lato 2 per chiodatura totale";

        s=""; if(onodeConn.Attributes.GetNamedItem("np_2")!=null) s=onodeConn.Attributes.GetNamedItem("np_2").Value;
        pProp1=pProp.AddChildItem(PropertyItemType.Text, "num. parz. 2", s);
        pProp1.Tag=onodeConn.Name+par_sep+"np_2";
        pProp1.Description="numero connettori sul lato 2 per chiodatura parziale";

        s=""; if(onodeConn.Attributes.GetNamedItem("na_2")!=null) s=onodeConn.Attributes.GetNamedItem("na_2").Value;
        pProp1=pProp.AddChildItem(PropertyItemType.Text, "num. anc. 2", s);
        pProp1.Tag=onodeConn.Name+par_sep+"na_2";
        pProp1.Description="numero ancoraggi c.a. sul lato 2";

        //------------------
        s=""; if(onodeConn.Attributes.GetNamedItem("na_2")!=null) s=onodeConn.Attributes.GetNamedItem("na_2").Value;
        // Integer row whose value is the number of connettore children rather than an attribute.
        // Its tag ends in "numero".
        pProp1=pCategory.AddChildItem(PropertyItemType.Integer, "num. conn.", onodeConn.SelectNodes("connettore").Count);
        pProp1.Tag=onodeConn.Name+par_sep+"numero";
        pProp1.Description="numero di tipologie di connettori considerati";

        i=0;
        // i is the connector's zero-based position among the connettore children and becomes the
        // last tag segment, so the second connector's diameter row is tagged
        // "connettori|connettore|d|1".
        foreach(XmlNode onode2 in onodeConn.SelectNodes("connettore")) {
          s=""; if(onode2.Attributes.GetNamedItem("descrizione")!=null) s=onode2.Attributes.GetNamedItem("descrizione").Value;
          pProp1=pCategory.AddChildItem(PropertyItemType.Text, "connettore "+(i+1).ToString(), s);
          // Tag "no" marks a grouping row that shows the description but maps to no attribute
          // itself; the editable copy is the child row below.
          pProp1.Tag="no";
          pProp1.Description="descrizione connettore";

          s=""; if(onode2.Attributes.GetNamedItem("descrizione")!=null) s=onode2.Attributes.GetNamedItem("descrizione").Value;
          pProp2=pProp1.AddChildItem(PropertyItemType.Text, "descrizione", s);
          pProp2.Tag=onodeConn.Name+par_sep+onode2.Name+par_sep+"descrizione"+par_sep+i.ToString();
          pProp2.Description="descrizione connettore";
          // Keeps the description read for position i in conn_descr.
          conn_descr[i]=s;

          s=""; if(onode2.Attributes.GetNamedItem("tipo")!=null) s=onode2.Attributes.GetNamedItem("tipo").Value;
          pProp2=pProp1.AddChildItem(PropertyItemType.Combo, "tipo", s);
          pProp2.Tag=onodeConn.Name+par_sep+onode2.Name+par_sep+"tipo"+par_sep+i.ToString();

          // The combo offers two choices with values 0 and 1. The value switches to the number
          // only when the stored text is exactly "chiodo" or "vite"; any other text stays as the
          // row's initial value.
          pProp2.Constraints.Add("chiodo", 0);
          pProp2.Constraints.Add("vite", 1);
          if(s=="chiodo") pProp2.Value=0;
          if(s=="vite") pProp2.Value=1;
          pProp2.Description="tipo di connettore";

          s=""; if(onode2.Attributes.GetNamedItem("d")!=null) s=onode2.Attributes.GetNamedItem("d").Value;
          pProp2=pProp1.AddChildItem(PropertyItemType.Text, "d [mm]", s);
          pProp2.Tag=onodeConn.Name+par_sep+onode2.Name+par_sep+"d"+par_sep+i.ToString();
          pProp2.Description="diametro del connettore";

          s=""; if(onode2.Attributes.GetNamedItem("L")!=null) s=onode2.Attributes.GetNamedItem("L").Value;
          pProp2=pProp1.AddChildItem(PropertyItemType.Text, "L [mm]", s);
          pProp2.Tag=onodeConn.Name+par_sep+onode2.Name+par_sep+"L"+par_sep+i.ToString();
          pProp2.Description="lunghezza del connettore";

          i+=1;
        }
      } // if(onodeConn!=null) {
      pCategory.Expanded=true;



      // dati generali
      pCategory=PG1.AddCategory("dati generali");
      XmlNode onodeGen=onode.SelectSingleNode("dati_ganerali");
      if(onodeGen!=null) {

        s=""; if(onodeGen.Attributes.GetNamedItem("acciaio")!=null) s=onodeGen.Attributes.GetNamedItem("acciaio").Value;
        pProp=pCategory.AddChildItem(PropertyItemType.Text, "acciaio", s);
        pProp.Tag=onodeGen.Name+par_sep+"acciaio";
        pProp.Description="acciaio";

        s=""; if(onodeGen.Attributes.GetNamedItem("eta")!=null) s=onodeGen.Attributes.GetNamedItem("eta").Value;
        pProp=pCategory.AddChildItem(PropertyItemType.Text, "ETA", s);
        pProp.Tag=onodeGen.Name+par_sep+"eta";
        pProp.Description="ETA di riferimento prodotto";

        s=""; if(onodeGen.Attributes.GetNamedItem("etag")!=null) s=onodeGen.Attributes.GetNamedItem("etag").Value;
        pProp=pCategory.AddChildItem(PropertyItemType.Text, "ETAG", s);
        pProp.Tag=onodeGen.Name+par_sep+"etag";
        pProp.Description="ETAG di riferimento prodotto";

        // immagine 2D
        s=""; if(onodeGen.Attributes.GetNamedItem("img_2D")!=null) s=onodeGen.Attributes.GetNamedItem("img_2D").Value;
        // The image row holds the stored attribute text; the in-place button added next is its
        // only extra control.
        pProp=pCategory.AddChildItem(PropertyItemType.Text, "immagine 2D", s);
        pProp.Tag=onodeGen.Name+par_sep+"img_2D";
        pProp.Description="immagine 2D dell'angolare";
        // Each in-place button gets its own id, 2001 to 2004 in this method, which tells apart the
        // rows that carry one.
        pProp.AddInplaceButton(2001);

        // immagine 3D
        s=""; if(onodeGen.Attributes.GetNamedItem("img_3D")!=null) s=onodeGen.Attributes.GetNamedItem("img_3D").Value;
        pProp=pCategory.AddChildItem(PropertyItemType.Text, "immagine 3D", s);
        pProp.Tag=onodeGen.Name+par_sep+"img_3D";
        pProp.Description="immagine 3D dell'angolare";
        pProp.AddInplaceButton(2002);


      }
      pCategory.Expanded=true;



      // caratteristiche
      pCategory=PG1.AddCategory("caratteristiche");
      // Each caratteristica child below describes one configuration, pairing a junction count with
      // a connector and its strength values.
      XmlNode onodeCar=onode.SelectSingleNode("caratteristiche");
      if(onodeCar!=null) {

        i=0;

        // num. config.
        pProp=pCategory.AddChildItem(PropertyItemType.Integer, "num. config.", onodeCar.SelectNodes("caratteristica").Count);
        // Like the connector count, this row's value is the number of caratteristica children, and
        // its tag ends in "numero".
        pProp.Tag=onodeCar.Name+par_sep+"numero";
        pProp.Description="numero di possibili configurazioni differenziate per"+
          " \n -tipo collegamento (legno-legno) o legno c.a."+
          "\n numero angolari per giunzione";

        i=0;
        foreach(XmlNode onode2 in onodeCar.SelectNodes("caratteristica")) {

          // conf
          par=""; if(onode2.Attributes.GetNamedItem("giunzione")!=null) par=onode2.Attributes.GetNamedItem("giunzione").Value;

          // The header text needs the connector's description, found by matching this
          // configuration's id_conn against the connectors' id attribute.
          s="";
          ss=""; if(onode2.Attributes.GetNamedItem("id_conn")!=null) ss=onode2.Attributes.GetNamedItem("id_conn").Value;
          // The XPath is built by placing id_conn between quotes. If no connector has that id,
          // onode3 is null and the description stays empty.
          XmlNode onode3=onode.SelectSingleNode("connettori/connettore[@id='"+ss+"']");
          if(onode3!=null) {
            if(onode3.Attributes.GetNamedItem("descrizione")!=null)
              s=onode3.Attributes.GetNamedItem("descrizione").Value;
          }

          // Header text is the description, "/", the junction count, then a singular or plural
          // word. Description "A" with giunzione "2" gives "A/2 lati"; with "1" it gives "A/1
          // lato".
          ss=s+"/"+par+" lato"; if(par=="2")  ss=s+"/"+par+" lati";
          pProp=pCategory.AddChildItem(PropertyItemType.Text, "configurazione "+(i+1).ToString(), ss);
          pProp.Tag="no";
          pProp.Description="tipo di connettore";


          // numero angolari
          pProp1=pProp.AddChildItem(PropertyItemType.Combo, "n. angolari", par);
          // For the first configuration this tag reads
          // "caratteristiche|caratteristica|giunzione|0".
          pProp1.Tag=onodeCar.Name+par_sep+onode2.Name+par_sep+"giunzione"+par_sep+i.ToString();
          pProp1.Description="disposizioni degli angolari: 1 solo lato, 2 lati";
          // Choice values are the numbers 1 and 2. As with the connector type, the value is set
          // only when the stored text is exactly "1" or "2".
          pProp1.Constraints.Add("1 lato", 1);
          pProp1.Constraints.Add("2 lati", 2);
          if(par=="1") pProp1.Value=1;
          if(par=="2") pProp1.Value=2;


          // id_conn
          pProp1=pProp.AddChildItem(PropertyItemType.Combo, "connettore", "");
          // Each choice holds the connector's id attribute, the one the configuration's id_conn
          // names. When a connector has no description, its id is shown instead.
          foreach(XmlNode onode4 in onode.SelectNodes("connettori/connettore")) {
            s="";
            if(onode4.Attributes.GetNamedItem("descrizione")!=null) s=onode4.Attributes.GetNamedItem("descrizione").Value;
            if(s=="" && onode4.Attributes.GetNamedItem("id")!=null) s=onode4.Attributes.GetNamedItem("id").Value;
            ss=""; if(onode4.Attributes.GetNamedItem("id")!=null) ss=onode4.Attributes.GetNamedItem("id").Value;
            pProp1.Constraints.Add(s, ss);
            // The reference comparison works because onode3 and onode4 come from the same XML
            // document. When onode3 is null or matches no connector, the row keeps its empty
            // initial value.
            if(onode4==onode3) pProp1.Value=ss;
          }
          // The tag is set after the choices are filled. Its last segment is the configuration
          // index i, not the connector's position.
          pProp1.Tag=onodeCar.Name+par_sep+onode2.Name+par_sep+"id_conn"+par_sep+i.ToString();
          pProp1.Description="connettore";


          // FORZE SOLLECITAZIONI
          //-----------------------
          // legno-legno
          pProp1=pProp.AddChildItem(PropertyItemType.Text, "legno-legno [kN]", "");

          // Timber-to-timber values use attribute names without a suffix. Each force has a total
          // and a partial nailing variant, e.g. F1_tot and F1_parz.
          s=""; if(onode2.Attributes.GetNamedItem("F1_tot")!=null) s=onode2.Attributes.GetNamedItem("F1_tot").Value;
          pProp2=pProp1.AddChildItem(PropertyItemType.Text, "F1,tot", s);
          pProp2.Tag=onodeCar.Name+par_sep+onode2.Name+par_sep+"F1_tot"+par_sep+i.ToString();
          pProp2.Description="resistenza F1 per chiodatura totale [kN]";

          s=""; if(onode2.Attributes.GetNamedItem("F1_parz")!=null) s=onode2.Attributes.GetNamedItem("F1_parz").Value;
          pProp2=pProp1.AddChildItem(PropertyItemType.Text, "F1,parz", s);
          pProp2.Tag=onodeCar.Name+par_sep+onode2.Name+par_sep+"F1_parz"+par_sep+i.ToString();
          pProp2.Description="resistenza F1 per chiodatura parziale [kN]";

          s=""; if(onode2.Attributes.GetNamedItem("F23_tot")!=null) s=onode2.Attributes.GetNamedItem("F23_tot").Value;
          pProp2=pProp1.AddChildItem(PropertyItemType.Text, "F2,3,tot", s);
          pProp2.Tag=onodeCar.Name+par_sep+onode2.Name+par_sep+"F23_tot"+par_sep+i.ToString();
          pProp2.Description="resistenza F2,3 per chiodatura totale [kN]";

          s=""; if(onode2.Attributes.GetNamedItem("F23_parz")!=null) s=onode2.Attributes.GetNamedItem("F23_parz").Value;
          pProp2=pProp1.AddChildItem(PropertyItemType.Text, "F2,3,parz", s);
          pProp2.Tag=onodeCar.Name+par_sep+onode2.Name+par_sep+"F23_parz"+par_sep+i.ToString();
          pProp2.Description="resistenza F2,3 per chiodatura parziale [kN]";

          s=""; if(onode2.Attributes.GetNamedItem("F45_tot")!=null) s=onode2.Attributes.GetNamedItem("F45_tot").Value;
          pProp2=pProp1.AddChildItem(PropertyItemType.Text, "F4,5,tot", s);
          pProp2.Tag=onodeCar.Name+par_sep+onode2.Name+par_sep+"F45_tot"+par_sep+i.ToString();
          pProp2.Description="resistenza F4,5 per chiodatura totale [kN]";

          s=""; if(onode2.Attributes.GetNamedItem("F45_parz")!=null) s=onode2.Attributes.GetNamedItem("F45_parz").Value;
          pProp2=pProp1.AddChildItem(PropertyItemType.Text, "F4,5,parz", s);
          pProp2.Tag=onodeCar.Name+par_sep+onode2.Name+par_sep+"F45_parz"+par_sep+i.ToString();
          pProp2.Description="resistenza F4,5 per chiodatura parziale [kN]";



          // legno-c.a.
          pProp1=pProp.AddChildItem(PropertyItemType.Text, "legno-c.a. [kN]", "");

          // Timber-to-concrete rows reuse the labels of the timber-to-timber group. Only the "_ca"
          // suffix in the tag and the parent row tell them apart.
          s=""; if(onode2.Attributes.GetNamedItem("F1_tot_ca")!=null) s=onode2.Attributes.GetNamedItem("F1_tot_ca").Value;
          pProp2=pProp1.AddChildItem(PropertyItemType.Text, "F1,tot", s);
          pProp2.Tag=onodeCar.Name+par_sep+onode2.Name+par_sep+"F1_tot_ca"+par_sep+i.ToString();
          pProp2.Description="resistenza F1 per chiodatura totale [kN]";

          s=""; if(onode2.Attributes.GetNamedItem("F1_parz_ca")!=null) s=onode2.Attributes.GetNamedItem("F1_parz_ca").Value;
          pProp2=pProp1.AddChildItem(PropertyItemType.Text, "F1,parz", s);
          pProp2.Tag=onodeCar.Name+par_sep+onode2.Name+par_sep+"F1_parz_ca"+par_sep+i.ToString();
          pProp2.Description="resistenza F1 per chiodatura parziale [kN]";

          s=""; if(onode2.Attributes.GetNamedItem("F23_tot_ca")!=null) s=onode2.Attributes.GetNamedItem("F23_tot_ca").Value;
          pProp2=pProp1.AddChildItem(PropertyItemType.Text, "F2,3,tot", s);
          pProp2.Tag=onodeCar.Name+par_sep+onode2.Name+par_sep+"F23_tot_ca"+par_sep+i.ToString();
          pProp2.Description="resistenza F2,3 per chiodatura totale [kN]";

          s=""; if(onode2.Attributes.GetNamedItem("F23_parz_ca")!=null) s=onode2.Attributes.GetNamedItem("F23_parz_ca").Value;
          pProp2=pProp1.AddChildItem(PropertyItemType.Text, "F2,3,parz", s);
          pProp2.Tag=onodeCar.Name+par_sep+onode2.Name+par_sep+"F23_parz_ca"+par_sep+i.ToString();
          pProp2.Description="resistenza F2,3 per chiodatura parziale [kN]";

          s=""; if(onode2.Attributes.GetNamedItem("F45_tot_ca")!=null) s=onode2.Attributes.GetNamedItem("F45_tot_ca").Value;
          pProp2=pProp1.AddChildItem(PropertyItemType.Text, "F4,5,tot", s);
          pProp2.Tag=onodeCar.Name+par_sep+onode2.Name+par_sep+"F45_tot_ca"+par_sep+i.ToString();
          pProp2.Description="resistenza F4,5 per chiodatura totale [kN]";

          s=""; if(onode2.Attributes.GetNamedItem("F45_parz_ca")!=null) s=onode2.Attributes.GetNamedItem("F45_parz_ca").Value;
          pProp2=pProp1.AddChildItem(PropertyItemType.Text, "F4,5,parz", s);
          pProp2.Tag=onodeCar.Name+par_sep+onode2.Name+par_sep+"F45_parz_ca"+par_sep+i.ToString();
          pProp2.Description="resistenza F4,5 per chiodatura parziale [kN]";

          // i advances once per configuration, so the tag indexes follow the order of the
          // caratteristica children.
          i+=1;
        } // foreach(XmlNode onode2 in onodeCar.SelectNodes("caratteristica")) {
      } // if(onodeCar!=null) {
      pCategory.Expanded=true;


      // informazioni sul prodotto
      // -------------------------
      pCategory=PG1.AddCategory("info e doc. tecnica");
      // Both info rows carry an in-place button, 2003 for the data sheet and 2004 for the web
      // site.
      XmlNode onodeInfo=onode.SelectSingleNode("info");
      if(onodeInfo!=null) {
        s=""; if(onodeInfo.Attributes.GetNamedItem("scheda_tecnica")!=null) s=onodeInfo.Attributes.GetNamedItem("scheda_tecnica").Value;
        pProp=pCategory.AddChildItem(PropertyItemType.Text, "scheda tecnica prod.", s);
        pProp.Tag=onodeInfo.Name+par_sep+"scheda_tecnica";
        pProp.Description="scheda tecnica del produttore";
        pProp.AddInplaceButton(2003);

        s=""; if(onodeInfo.Attributes.GetNamedItem("web_site")!=null) s=onodeInfo.Attributes.GetNamedItem("web_site").Value;
        pProp=pCategory.AddChildItem(PropertyItemType.Text, "sito web", s);
        pProp.Tag=onodeInfo.Name+par_sep+"web_site";
        pProp.Description="sito web di riferimento prodotto/produttore";
        pProp.AddInplaceButton(2004);
      }
      // Every category is expanded after it is built, including empty ones whose node was missing.
      pCategory.Expanded=true;
    } // public void compila_PG1_ArchivioAngolare(string id, string tipoArchivio)

  } // public partial class frmMain :Form {
} // namespace kipLegno 
