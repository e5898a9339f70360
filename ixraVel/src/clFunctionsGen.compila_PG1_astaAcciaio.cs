/*
 * Fills a property grid with rows describing one steel or aluminium member. It builds a material
 * category, a section category and a geometry category, and for aluminium it adds material and
 * section property categories. It then passes the same grid to compila_PG1_Parametri for the
 * member's parameters. Each row carries a Tag string naming the member field it mirrors, and the
 * grid's own Tag records which member the rows belong to. The asta object also changes as a side
 * effect: calcola_fu_fy is run, aluminium lists may be loaded, and the archive index and section
 * number and id are updated when matches are found. Any exception is caught and shown in a message
 * box instead of propagating.
 */
using System;
using System.ComponentModel;
using Microsoft.Win32;
using System.Windows.Forms;
using System.DirectoryServices;
using System.Management;
using System.Xml;
using AxXtremePropertyGrid;
using System.Security.Cryptography;
using System.Data.OleDb;

namespace ixraVel
{
    internal partial class clFunctionsGen
    {
        #region funzioni varie
        /// <summary>
        /// astagen and tag decide whether the member is shown on its own or as the steel part of a
        /// generic member. bclear decides whether earlier categories are removed first, and mode is
        /// only forwarded to compila_PG1_Parametri. None of the ref parameters is reassigned here.
        /// </summary>
        public static void compila_PG1_astaAcciaio(ref clAstaGen astagen, ref clAstaAcciaio asta, ref AxPropertyGrid PG1, string mode, string tag, bool bclear)
        {
            // A null member leaves the grid untouched even when bclear is true, because this
            // return comes before the clearing.
            if (asta == null) { return; }
            int i = 0;
            string str = "";
            // p keeps the member number for the default grid Tag below.
            int p = asta.numero;
            try
            {
                if (bclear)
                {
                    // Without clearing, the new categories are appended after whatever the grid
                    // already shows.
                    PG1.Categories.Clear();
                }

                PG1.HelpVisible = true;

                XtremePropertyGrid.PropertyGridItem cat = null;
                if (PG1.Categories.Count > 1)
                {
                    cat = PG1.Categories[PG1.Categories.Count - 1];
                }

                XtremePropertyGrid.PropertyGridItem cc, p1;
                // When tag is null, ss stays a two-element array of nulls, so the ss[0] tests
                // below are simply false instead of throwing.
                string[] ss = new string[2];
                if (tag != null)
                {
                    // Only the first dash-separated part is tested; e.g. a tag "astaGen-3" gives
                    // ss[0] equal to "astaGen".
                    ss = tag.Split('-');
                }

                // Default grid Tag, e.g. member 12 gives "astaAcciaio-12"; it is replaced next
                // when the member is shown inside a generic member.
                PG1.Tag = "astaAcciaio-" + p.ToString();

                if (ss[0] == "astaGen" && astagen != null)
                {
                    // Needs both ss[0] equal to "astaGen" and a non-null astagen; e.g. generic
                    // member 4 gives "astaGen-4-acciaio".
                    PG1.Tag = "astaGen-" + astagen.numero.ToString() + "-acciaio";
                }

                str = "dati asta acciaio n." + asta.numero.ToString();
                // materiale_tipo 1 selects aluminium and 0 selects steel; any other value gets the
                // steel title but neither material block.
                if (asta.materiale_tipo == 1)
                {
                    str = "dati asta alluminio n." + asta.numero.ToString();
                }

                cat = PG1.AddCategory(str);
                // Identity rows appear only for a standalone member; a tag starting with "astaGen"
                // leaves them out even when astagen is null.
                if (astagen == null && ss[0] != "astaGen")
                {
                    // numero is read-only here, while nome and descrizione stay editable.
                    cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "numero", asta.numero);
                    cc.Tag = "numero";
                    cc.ReadOnly = true;

                    cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "nome", asta.nome);
                    cc.Tag = "nome";

                    cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "descrizione", asta.descrizione);
                    cc.Tag = "descrizione";
                }

                if (asta.materiale_tipo == 0)
                {
                    // Each constraint's value is the class name's index in classi, so classe is
                    // expected to be such an index; the value is assigned again once the
                    // constraints exist.
                    cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemEnum, "cl. acciaio", asta.acciaio.classe);
                    cc.Tag = "acciaio.classe";
                    cc.Description = "classe acciaio";
                    for (i = 0; i < asta.acciaio.classi.Length; i++)
                    {
                        cc.Constraints.Add(asta.acciaio.classi[i], i);
                    }
                    cc.Value = asta.acciaio.classe;

                    // calcola_fu_fy runs before fy and fuk are read, so the two child rows show
                    // the values as they stand after that call.
                    asta.acciaio.calcola_fu_fy();
                    // The strengths are nested under the class row and turned into text with
                    // ToString, using the current culture's formatting.
                    p1 = cc.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "ftk [N/mm2]", asta.acciaio.fy.ToString());
                    p1.Tag = "acciaio.fy";
                    p1.Description = "resistenza caratteristica a trazione ftk [N/mm2] \n ftm nel caso di provini";

                    p1 = cc.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "fuk [N/mm2]", asta.acciaio.fuk.ToString());
                    p1.Tag = "acciaio.fuk";
                    p1.Description = "resistenza ultima caratteristica a rottura fuk [N/mm2]";
                }
                //---------------------------------------------------------------------
                if (asta.materiale_tipo == 1)
                {
                    // Without an alluminio object, the aluminium material category keeps only its
                    // title.
                    if (asta.alluminio != null)
                    {
                        // The initial value is the stored archive index; it is overwritten below
                        // when the stored alloy name is found in the list.
                        cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemEnum, "materiale", asta.alluminio.num_archivio);
                        cc.Tag = "alluminio.stato_fisico";
                        cc.Description = "Lega alluminio secondo CNR-DT 208/2011, in accordo con:";
                        cc.Description += "\n- EN 573-1 e 3 (deform. plastica- piastre,lamiere ed estrusi)";
                        cc.Description += "\n- EN 586 (deform. plastica- forgiati)";
                        cc.Description += "\n- EN 1706 (fonderia-getti)";

                        // The alloy list is loaded only when empty; if it is still empty
                        // afterwards, the enum has no choices.
                        if (asta.alluminio.ListLeghe.Count == 0) { asta.alluminio.get_List_Allumini("", "", 0); }
                        if (asta.alluminio != null)
                        {
                            for (i = 0; i < asta.alluminio.ListLeghe.Count; i++)
                            {
                                // An entry shows its second column when present, otherwise its
                                // first, but matching always uses the first column; e.g. an entry
                                // {code, label} displays label and is selected when lega equals
                                // code.
                                str = asta.alluminio.ListLeghe[i][0];
                                if (asta.alluminio.ListLeghe[i].Length > 1) str = asta.alluminio.ListLeghe[i][1];
                                cc.Constraints.Add(str, i);
                                if (asta.alluminio.lega == asta.alluminio.ListLeghe[i][0])
                                {
                                    cc.Value = i;
                                    // Keeps num_archivio equal to the alloy's position in
                                    // ListLeghe; if no entry matches, the previous index is kept.
                                    asta.alluminio.num_archivio = i;
                                }
                            }
                        }


                        // The physical-state enum starts at 0 and moves only when stato_fisico
                        // matches an entry's first column.
                        cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemEnum, "stato fisico", 0);
                        cc.Tag = "alluminio.num_archivio";
                        cc.Description = "Stato fisico";
                        // This list is loaded for the current alloy only when empty, so a list
                        // loaded earlier is reused unchanged.
                        if (asta.alluminio.ListStatoFisico.Count == 0) { asta.alluminio.get_List_Allumini("", asta.alluminio.lega, 0); }
                        if (asta.alluminio != null)
                        {
                            for (i = 0; i < asta.alluminio.ListStatoFisico.Count; i++)
                            {
                                str = asta.alluminio.ListStatoFisico[i][0];
                                if (asta.alluminio.ListStatoFisico[i].Length > 1) str = asta.alluminio.ListStatoFisico[i][1];

                                cc.Constraints.Add(str, i);
                                if (asta.alluminio.stato_fisico == asta.alluminio.ListStatoFisico[i][0])
                                {
                                    cc.Value = i;
                                }
                            }
                        }

                        // The material classification and the welding flag are read from the
                        // section object, not from alluminio.
                        cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemEnum, "class.mat.", asta.sezione.classe_aw);
                        cc.Tag = "sezione.classe_aw";
                        cc.Description = "classificazione del materiale (Tab. II-1.2 CNR DT-208 2011) ";

                        // A maps to 0 and B to 1, so classe_aw is expected to be 0 or 1.
                        cc.Constraints.Add("A", 0);
                        cc.Constraints.Add("B", 1);
                        cc.Value = asta.sezione.classe_aw;

                        cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemEnum, "saldature", asta.sezione.saldature);
                        cc.Tag = "sezione.saldature";
                        cc.Description = "sezione con elementi saldati (Tab. II-1.2 CNR DT-208 2011) ";

                        // NO is 0 and SI is 1 for saldature.
                        cc.Constraints.Add("NO", 0);
                        cc.Constraints.Add("SI", 1);
                        cc.Value = asta.sezione.saldature;


                        // Thickness is edited as text; its description documents 0 as meaning a
                        // value derived from the section.
                        cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "spessore [mm]", asta.alluminio.spessore.ToString());
                        cc.Tag = "alluminio.spessore";
                        cc.Description = "spessore di riferimento per il calcolo delle caratteristiche dell'alluminio.\n0 = valore calcolato in base alla sezione";
                    }
                }

                // The material category opens expanded.
                cat.Expanded = true;

                //-----------------------------------------------------------------------

                cat = PG1.AddCategory("sezione");
                cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemEnum, "tipo", 0);
                cc.Tag = "sezione.tipologia";
                cc.Description = "tipologia di profilo";
                // Allowed profile types come as one pipe-separated string.
                string[] sss = asta.sezioni_ammesse.Split('|');
                for (i = 0; i < sss.Length; i++)
                {
                    // Constraint values are positions in the split string with empty items still
                    // counted, so numbers can be skipped; e.g. "|HEA||UPN" yields HE/IPE with
                    // value 1 and UPN with value 3.
                    str = sss[i].Trim();
                    if (str != "")
                    {
                        // HEA is relabelled only for display; the match with tipologia below still
                        // uses the untranslated text.
                        if (str == "HEA") str = "HE/IPE";
                        cc.Constraints.Add(str, i);
                        if (asta.sezione.tipologia == sss[i].Trim()) cc.Value = i;
                    }
                }

                // The section picker is created only when a catalogue list is loaded.
                if (asta.ListSezioni.Count > 0)
                {
                    cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemEnum, "sezione", asta.sezione.numero);
                    cc.Tag = "sezione.numero";
                    cc.Description = "sezione profilo";
                }

                // If tipologia is empty, the picker is added without any choices.
                if (asta.ListSezioni.Count > 0 && asta.sezione.tipologia != "")
                {
                    i = 0;
                    // UTENTE, with value -1, is the choice for a section not found in the
                    // catalogue.
                    cc.Constraints.Add("UTENTE", -1);
                    // Each entry is read as name, number and id in its first three columns. A
                    // matching name copies the number (via func_converti_string_to_int) and the id
                    // into the section.
                    foreach (string[] temp in asta.ListSezioni)
                    {
                        cc.Constraints.Add(temp[0], i);
                        if (temp[0] == asta.sezione.nome)
                        {
                            asta.sezione.nome = temp[0];
                            cc.Value = i;
                            asta.sezione.numero = func_converti_string_to_int(temp[1]);
                            asta.sezione.id = temp[2];
                        }
                        i++;
                    }
                    // If no name matched and id is empty, the picker falls back to UTENTE; a
                    // non-empty id keeps the value the row was created with.
                    if (asta.sezione.id == "") cc.Value = -1;
                }

                // Section type 7 adds a row with an in-place button, id 353535, for importing the
                // outline from a DXF file.
                if (asta.sezione.tipo == 7)
                {
                    cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "importa profilo", "da file DXF");
                    cc.Tag = "importa_profilo_sezione_generica";
                    cc.Description = "importa profilo da file dxf";
                    XtremePropertyGrid.IPropertyGridInplaceButton b1 = cc.AddInplaceButton(353535);
                    b1.Caption = "importa da dxf...";
                }

                // Without an XML description, the dimensions are editable rows chosen by section
                // type. With one, they are read-only rows from the XML, except for aluminium type
                // 5, which shows its two editable thicknesses instead.
                if (asta.xSezione == null)
                {
                    switch (asta.sezione.tipo)
                    {
                        case 4:
                            //HSS circolare
                            cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "d [mm]", asta.sezione.d);
                            cc.Tag = "sezione.d";
                            cc.Description = "diametro esterno [mm]";
                            cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "s [mm]", asta.sezione.s);
                            cc.Tag = "sezione.s";
                            cc.Description = "spessore [mm]";
                            break;
                        case 5:
                            //HSS rettangolare
                            cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "b [mm]", asta.sezione.b);
                            cc.Tag = "sezione.b";
                            cc.Description = "base della sezione [mm]";
                            cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "h [mm]", asta.sezione.h);
                            cc.Tag = "sezione.h";
                            cc.Description = "altezza della sezione [mm]";
                            // Aluminium rectangular sections take a separate thickness per side
                            // plus a corner radius; steel takes a single thickness.
                            if (asta.materiale_tipo == 1)
                            {
                                cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "tb [mm]", asta.sezione.s);
                                cc.Tag = "sezione.s";
                                cc.Description = "spessore della sezione lato base [mm]";
                                cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "th [mm]", asta.sezione.t);
                                cc.Tag = "sezione.t";
                                cc.Description = "spessore della sezione lato altezza [mm]\n 0 = tb";
                                cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "r [mm]", asta.sezione.r);
                                cc.Tag = "sezione.r";
                                cc.Description = "raggio di arrotondamento spigolo [mm]\n ";
                            }
                            else
                            {
                                cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "s [mm]", asta.sezione.s);
                                cc.Tag = "sezione.s";
                                cc.Description = "spessore della sezione [mm]";
                            }
                            break;
                        default:
                            // Other types show base and height under tags "b" and "h", without the
                            // "sezione." prefix the cases above use.
                            cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "b [mm]", asta.sezione.b);
                            cc.Tag = "b";
                            cc.Description = "base della sezione [mm]";
                            cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "h [mm]", asta.sezione.h);
                            cc.Tag = "h";
                            cc.Description = "altezza della sezione [mm]";
                            break;
                    }
                }
                else if (asta.materiale_tipo == 1 && asta.sezione.tipo == 5)
                {
                    cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "tb [mm]", asta.sezione.s);
                    cc.Tag = "sezione.s";
                    cc.Description = "spessore della sezione lato base [mm]";
                    cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "th [mm]", asta.sezione.t);
                    cc.Tag = "sezione.t";
                    cc.Description = "spessore della sezione lato altezza [mm]\n 0 = tb";
                }
                else
                {
                    int ii = 0;
                    string sTag, sVal;

                    // Only child elements whose pg attribute equals 1 are listed; e.g. a node h
                    // with um="mm" and pg="1" becomes a read-only row "h [mm]" showing what
                    // xml_get_node_innertext returns.
                    foreach (XmlNode node in asta.xSezione.SelectNodes("*[@pg='1']"))
                    {
                        ii++;

                        sTag = node.Name;

                        str = "";
                        if (node.Attributes.GetNamedItem("um") != null) str = node.Attributes.GetNamedItem("um").Value;
                        // A blank or missing um attribute gives a label without brackets.
                        if (str.Trim() != "") str = " [" + str + "]";

                        sVal = xml_get_node_innertext(node);

                        // These rows become children of cc, the last item created above (the
                        // section picker, the DXF row or the type row), not direct members of the
                        // category.
                        p1 = cc.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, sTag + str, sVal);
                        p1.ReadOnly = true;
                    }


                }
                // The section category opens expanded.
                cat.Expanded = true;

                //-----------------------------------------------------------------------

                cat = PG1.AddCategory("geometria");
                // Length is shown in millimetres.
                cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "L [mm]", asta.L);
                cc.Tag = "L";
                cc.Description = "lunghezza [mm]";

                // The rotation row appears only when Rotazioni contains Rxy.
                if (asta.Rotazioni.Contains("Rxy"))
                {
                    cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "Rxy [°]", asta.Rxy.ToString());
                    cc.Tag = "Rxy";
                    cc.Description = "Rotazione nel piano XY del sistema 3D\n nel piano orizzontale\n[°]";
                }

                cat.Expanded = true;

                //-----------------------------------------------------------------------

                if (asta.materiale_tipo == 1)
                {
                    // Aluminium members get two more categories: read-only material properties and
                    // section properties.
                    if (asta.alluminio != null)
                    {
                        cat = PG1.AddCategory("caratt. alluminio");

                        cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "E [N/mm2]", asta.alluminio.E.ToString());
                        // All three rows share tag "no" and are read-only, so they only display
                        // values.
                        cc.Tag = "no";
                        cc.Description = "modulo elastico [N/mm2] \n (solo lettura)";
                        cc.ReadOnly = true;

                        cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "f0 [N/mm2]", asta.alluminio.f0.ToString());
                        cc.Tag = "no";
                        cc.Description = "resistenza caratteristica al limite elastico corripondente ad una deformazione residua dello 0.2% [N/mm2] \n (solo lettura)";
                        cc.ReadOnly = true;

                        cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "fu [N/mm2]", asta.alluminio.fu.ToString());
                        cc.Tag = "no";
                        cc.Description = "resistenza caratteristica ultima [N/mm2] \n (solo lettura)";
                        cc.ReadOnly = true;

                        // The property categories start collapsed.
                        cat.Expanded = false;
                    }
                    if (asta.sezione != null)
                    {
                        bool bRO;
                        cat = PG1.AddCategory("dati sezione");

                        bRO = true;
                        // Section properties are editable only when the type name is "generica";
                        // for every other type they are read-only and their descriptions get a
                        // read-only note.
                        if (asta.sezione.tipi[asta.sezione.tipo] == "generica") bRO = false;
                        // Stored values are in millimetre units and shown in centimetre units
                        // rounded to two decimals; area is divided by 100, e.g. 2500 mm2 shows as
                        // 25.
                        cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "A [cm2]", (Math.Round(asta.sezione.A / 100, 2)).ToString());
                        cc.Tag = "sezione.A";
                        cc.Description = "Area sezione piena [mm2]";
                        cc.ReadOnly = bRO;
                        if (bRO) cc.Description += "\n (solo lettura)";

                        // Inertias are divided by 10000, e.g. 12000000 mm4 shows as 1200.
                        cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "Jx (Iy) [cm4]", (Math.Round(asta.sezione.Jx / 10000, 2)).ToString());
                        cc.Tag = "sezione.Jx";
                        cc.Description = "Momento di inerzia rispetto all'asse X - asse forte (// base sezione) \n(in letteratura generalmente indicato con Iy o Jy)";
                        cc.ReadOnly = bRO;
                        if (bRO) cc.Description += "\n (solo lettura)";
                        cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "Jy (Iz) [cm4]", (Math.Round(asta.sezione.Jy / 10000, 2)).ToString());
                        cc.Tag = "sezione.Jy";
                        cc.Description = "Momento di inerzia rispetto all'asse Y - asse debole (// altezza sezione) \n(in letteratura generalmente indicato con Iz o Jz)";
                        cc.ReadOnly = bRO;
                        if (bRO) cc.Description += "\n (solo lettura)";


                        // Section moduli, elastic and plastic, are divided by 1000, e.g. 150000
                        // mm3 shows as 150.
                        cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "Wel,x (Wel,y) [cm3]", (Math.Round(asta.sezione.Wx / 1000, 2)).ToString());
                        cc.Tag = "sezione.Wx";
                        cc.Description = "Modulo elastico della sezione lorda secondo asse X (// base sezione) \n(in letteratura generalmente indicato con Wel,y)";
                        cc.ReadOnly = bRO;
                        if (bRO) cc.Description += "\n (solo lettura)";
                        cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "Wel,y (Wel,z) [cm3]", (Math.Round(asta.sezione.Wy / 1000, 2)).ToString());
                        cc.Tag = "sezione.Wy";
                        cc.Description = "Modulo elastico della sezione lorda secondo asse Y (// altezza sezione) \n(in letteratura generalmente indicato con Wel,z)";
                        cc.ReadOnly = bRO;
                        if (bRO) cc.Description += "\n (solo lettura)";


                        cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "Wx,pl (Wy,pl) [cm3]", (Math.Round(asta.sezione.Wx_pl / 1000, 2)).ToString());
                        cc.Tag = "sezione.Wx_pl";
                        cc.Description = "Modulo plastico della sezione lorda secondo asse X (// base sezione) \n(in letteratura generalmente indicato con Wy,pl)";
                        cc.ReadOnly = bRO;
                        if (bRO) cc.Description += "\n (solo lettura)";
                        cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "Wy (Wz) [cm3]", (Math.Round(asta.sezione.Wy_pl / 1000, 2)).ToString());
                        cc.Tag = "sezione.Wy_pl";
                        cc.Description = "Modulo plastico della sezione lorda secondo asse Y (// altezza sezione) \n(in letteratura generalmente indicato con Wz,pl)";
                        cc.ReadOnly = bRO;
                        if (bRO) cc.Description += "\n (solo lettura)";

                        cat.Expanded = false;

                        // The reduced-section category appears only when all four effective values
                        // are zero or more; a negative value in any of them hides the whole
                        // category.
                        if (asta.sezione.tb_eff >= 0 && asta.sezione.th_eff >= 0 && asta.sezione.Lb_eff >= 0 && asta.sezione.Lh_eff >= 0)
                        {
                            cat = PG1.AddCategory("dati sezione ridotta");

                            // Effective lengths and thicknesses stay in millimetres and are only
                            // rounded to two decimals.
                            cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "Lb,rid [mm]", (Math.Round(asta.sezione.Lb_eff, 2)).ToString());
                            cc.Tag = "sezione.Lb_eff";
                            cc.Description = "Lunghezza del tratto di sezione parallelo alla base soggetto a riduzione in classe 4";
                            cc.ReadOnly = bRO;
                            if (bRO) cc.Description += "\n (solo lettura)";
                            cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "tb,rid [mm]", (Math.Round(asta.sezione.tb_eff, 2)).ToString());
                            cc.Tag = "sezione.tb_eff";
                            cc.Description = "spessore del tratto di sezione parallelo alla base soggetto a riduzione in classe 4";
                            cc.ReadOnly = bRO;
                            if (bRO) cc.Description += "\n (solo lettura)";

                            cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "Lh,rid [mm]", (Math.Round(asta.sezione.Lh_eff, 2)).ToString());
                            cc.Tag = "sezione.Lh_eff";
                            cc.Description = "Lunghezza del tratto di sezione parallelo all'altezza soggetto a riduzione in classe 4";
                            cc.ReadOnly = bRO;
                            if (bRO) cc.Description += "\n (solo lettura)";
                            cc = cat.AddChildItem(XtremePropertyGrid.PropertyItemType.PropertyItemString, "th,rid [mm]", (Math.Round(asta.sezione.th_eff, 2)).ToString());
                            cc.Tag = "sezione.th_eff";
                            cc.Description = "spessore del tratto di sezione parallelo all'altezza soggetto a riduzione in classe 4";
                            cc.ReadOnly = bRO;
                            if (bRO) cc.Description += "\n (solo lettura)";
                            cat.Expanded = true;
                        }
                    }
                }

                // Parameter rows are appended after the member's categories; false is passed so
                // the rows just built are kept, and mode and tag are forwarded unchanged.
                compila_PG1_Parametri(ref asta.Parametri, ref PG1, mode, tag, false);
            }
            catch (Exception ex)
            {
                // Errors from any step are shown rather than rethrown, so the grid may be left
                // partly filled; the caption names the material by indexing materiali_tipi with
                // materiale_tipo.
                MessageBox.Show("Impossibile compilare i dati dell'asta in " + asta.materiali_tipi[asta.materiale_tipo] + " :\n" + ex.Message, "dati asta alluminio", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion
    }
}
