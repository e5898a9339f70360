using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml;
using ixraVel;
using Xunit;

// Jobs 14-15: a JASP csv export read by frmImportCDS as its JASP menu does (behind the licence gate of
// frmImportCDS_Show), saved back to frmMain: forces to the beams of the joints, timber sub-structure checked and printed.
public class ImportTests : IDisposable
{
    const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
    static object Call(object o, string name, params object[] a) => o.GetType().GetMethod(name, Any).Invoke(o, a);
    static string DataDir([CallerFilePath] string p = "") => Path.Combine(Path.GetDirectoryName(p), "data");

    // the answering timer of the program's boxes (Programma.Rispondi) stopped after each test, and the import windows
    // closed: under Mono their web view fails when a box or dialog shown later disables the open windows
    public void Dispose()
    {
        Programma.Ferma();
        foreach (frmImportCDS f in Application.OpenForms.OfType<frmImportCDS>().ToList()) f.Dispose();
    }

    static frmImportCDS LeggiJasp(frmMain main)
    {
        var i = new frmImportCDS(null);
        i.CommunicateEvent += (frmImportCDS.Communicate)Delegate.CreateDelegate(typeof(frmImportCDS.Communicate), main, typeof(frmMain).GetMethod("ComminicateFrm", Any));
        i.Show();
        i.dirTmp = frmMain.DirTmp;
        i.load_warning("start");
        frmMain.Progetto.stampe_import_tipo = 8; // menu JASP; the file dialog would give:
        i.fileSwGen = Path.Combine(DataDir(), "jasp_trave.csv");
        Call(i, "file_carica_dati_Jasp", "");
        return i;
    }

    [Fact]
    public void Jasp_SalvaDati_carichi_alle_travi_delle_unioni()
    {
        var visti = Programma.Rispondi(DialogResult.No, "salva dati Jasp");
        var main = Programma.Avvia();
        main.Show();
        Call(main, "inserisci_nuova_unione", "TT_01");
        clTrave tr = ((clUnione)typeof(frmMain).GetField("UnioneGlob", Any).GetValue(main)).travi[0];
        tr.CDS_asta3D_tipo = "trave"; tr.CDS_asta3D_piano = "1"; tr.CDS_asta3D_num = tr.CDS_asta2D_num = "1"; // "dati asta JASP" of the beam

        var imp = LeggiJasp(main);
        var dati = new XmlDocument();
        dati.Load(imp.fileXmlSwGen_temp);
        Assert.Equal("Jasp", ((XmlElement)dati.SelectSingleNode("ROOT")).GetAttribute("sw")); // the data keep their program through the input import
        Call(imp, "salvaDatiToolStripMenuItem_Click", null, EventArgs.Empty); // "Salva dati", update all joints: Yes

        Assert.Contains("salva dati Jasp", visti);
        clCarico c = Assert.Single(tr.carichi);
        Assert.Equal(12, c.Fy, 6);   // shear at the start of beam 1, combination 1 (SLU)
        Assert.Equal(2, c.durata);   // Q1 medium-term, G1 permanent
        Assert.Equal(120, tr.b);
        Assert.Equal("GL24h", tr.legno.classe);

        // an import file whose condition and combination carry only "ndurata" keeps their durations
        string xf = Path.Combine(frmMain.DirTmp, "ndurata.xml");
        File.WriteAllText(xf, "<ROOT><CONDIZIONI_CARICO><condizione numero=\"1\" ndurata=\"3\"/></CONDIZIONI_CARICO>"
            + "<COMBINAZIONI_CALCOLO><combinazione numero=\"1\" ndurata=\"2\"/></COMBINAZIONI_CALCOLO></ROOT>");
        Call(imp, "carica_dati_da_file_xml", xf);
        Assert.Equal(3, Assert.Single(imp.CondizioniCarico).durata);
        Assert.Equal(2, Assert.Single(imp.CombinazioniCarichi).durata);
    }

    [Fact]
    public void Jasp_sottostruttura_verificata_e_stampata()
    {
        var visti = Programma.Rispondi(DialogResult.No, "import dati aste JASP");
        var main = Programma.Avvia();
        main.Show();
        LeggiJasp(main); // "import the timber beams and columns automatically?" Yes

        var aste = (List<clTrave>)typeof(frmMain).GetField("aste_legno", Any).GetValue(main);
        clTrave t = Assert.Single(aste);
        Assert.Equal(4000, t.L);
        Assert.Equal("ok", t.status_verifica);

        // Print "sintetica" (Stampa › verifiche aste legno): free mode shows the demo notice; then what follows it
        Call(main, "toolStripMenuItem14_Click", null, EventArgs.Empty);
        Assert.Contains("warning versione demo", visti);
        var d = new XmlDocument();
        d.Load(frmMain.fileXML_DatiVerificaAsteLegno);
        string rtf = File.ReadAllText((string)Call(main, "stampa_report_RTF", "nomsg", d.LastChild.SelectSingleNode("STAMPA_RELAZIONE")));
        Assert.Contains("Verifiche SLU-SLV trave 1 - piano 1", rtf);
        Assert.Contains("10.42", rtf); // sigma_m = 12 kNm / (120·240²/6 mm³)

        // imported again (Importa › sottostruttura legno): the members present are replaced
        Call(main, "importaSottostrutturaLegnoToolStripMenuItem_Click", null, EventArgs.Empty);
        Assert.Equal("ok", Assert.Single(aste).status_verifica);
    }

    // A beam row whose restraint cells follow its offsets: the restraints are read from those cells, not from Δyf and Δzf.
    [Fact]
    public void Jasp_vincoli_delle_travi()
    {
        Programma.Rispondi(DialogResult.No);
        var main = Programma.Avvia();
        main.Show();
        var imp = LeggiJasp(main);
        var dati = new XmlDocument();
        dati.Load(imp.fileXmlSwGen_temp);
        var asta = (XmlElement)dati.SelectSingleNode("ROOT/ASTE/asta[@tipo='trave']");
        Assert.Equal("2", asta.GetAttribute("vin_ini_num"));
        Assert.Equal("cerniera", asta.GetAttribute("vin_ini"));
        Assert.Equal("3", asta.GetAttribute("vin_fin_num"));
        Assert.Equal("incastro", asta.GetAttribute("vin_fin"));
    }

    // A CDS report from before 16.7.0 gives the section's height as "h" (later ones as "s"): the beam takes it and
    // goes on to its timber class, as with "s".
    [Fact]
    public void CDS_sezione_con_h_e_materiale()
    {
        Programma.Rispondi(DialogResult.No);
        var main = Programma.Avvia();
        main.Show();
        Call(main, "inserisci_nuova_unione", "TT_01");
        clTrave tr = ((clUnione)typeof(frmMain).GetField("UnioneGlob", Any).GetValue(main)).travi[0];
        tr.CDS_asta3D_num = "1"; tr.CDS_geom_auto = 1;
        frmMain.Progetto.stampe_import_tipo = 0; // CDS
        string xf = Path.Combine(frmMain.DirTmp, "cds_h.xml");
        File.WriteAllText(xf, "<RELAZIONE><INPUT><DATI_ASTE_SPAZIALI><asta numero=\"1\" Sez=\"1\"/></DATI_ASTE_SPAZIALI>"
            + "<Archivio_Sezioni_Acciaio><sezione Sez=\"1\" b=\"120\" h=\"240\" MatTip=\"1\"/></Archivio_Sezioni_Acciaio>"
            + "<Caratteristiche_Materiale_Legno><materiale Mat=\"1\" classe=\"C24\"/></Caratteristiche_Materiale_Legno></INPUT></RELAZIONE>");
        typeof(frmMain).GetField("xmlFileDatiCDS", Any).SetValue(main, xf);
        Call(main, "cerca_dati_trave_CDS", tr, false);
        Assert.Equal(240, tr.h);
        Assert.Equal("C24", tr.legno.classe);
    }

    // Data of a program read by the readers that write the import file through the printed tables: the import
    // type comes from the file's root ("sw") as for the first readers, so the main window reads that program's data.
    [Fact]
    public void Stru3D_da_riga_di_comando_e_MasterSAP_XLam_tipo_di_import()
    {
        Programma.Rispondi(DialogResult.No, "Import pareti XLam");
        var main = Programma.Avvia();
        main.Show();
        Call(main, "inserisci_nuova_unione", "TT_01");
        clTrave tr = ((clUnione)typeof(frmMain).GetField("UnioneGlob", Any).GetValue(main)).travi[0];
        tr.CDS_asta3D_num = "1"; // "asta spaz. num" of the beam
        Func<string[], frmImportCDS> apri = args =>
        {
            var f = new frmImportCDS(args);
            f.CommunicateEvent += (frmImportCDS.Communicate)Delegate.CreateDelegate(typeof(frmImportCDS.Communicate), main, typeof(frmMain).GetMethod("ComminicateFrm", Any));
            f.Show();
            f.dirTmp = frmMain.DirTmp;
            return f;
        };

        // ixraVel.exe import_stru3D model.txt: what frmMain's constructor runs after the licence check
        var i = apri(new[] { "import_stru3D", Path.Combine(DataDir(), "stru3d_modello.txt") });
        for (int k = 0; k < 250 && !i.IsDisposed; k++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); } // read in the background, then closed
        Call(main, "tsb_CDS_import_carichi_trave_Click", null, EventArgs.Empty); // "importa carichi trave"
        Assert.Equal(10, frmMain.Progetto.stampe_import_tipo); // Stru3D
        Assert.Equal(120, tr.b);
        Assert.Equal(240, tr.h);
        clCarico c = Assert.Single(tr.carichi);
        Assert.Equal(12, c.Fy, 6);  // shear at the start of member 1
        Assert.Equal(-5, c.Fz, 6);  // axial force

        // Importa › X-Lam › MasterSAP after its licence checks; the file dialog gives the print of the walls' checks
        frmMain.Progetto.CDS_Stampe_Xlam = Path.Combine(DataDir(), "mastersap_xlam.txt");
        using (var dialogo = new Timer { Interval = 100 })
        {
            dialogo.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal).SelectMany(f => f.Controls.OfType<Button>()).FirstOrDefault(b => b.Text == "Open")?.PerformClick();
            dialogo.Start();
            apri(null).action("import_xlam_Mastersap");
        }
        Assert.Equal(6, frmMain.Progetto.stampe_import_tipo); // MasterSAP

        // Iperspace print: every timber material of "Materiali impiegati" is kept, with its class
        var ip = apri(null);
        ip.fileSwGen = Path.Combine(DataDir(), "iperspace_materiali.txt");
        Call(ip, "file_carica_dati_Iperspace", "");
        var x = new XmlDocument();
        x.Load(ip.fileXmlSwGen_temp);
        Assert.Equal(new[] { "GL24h", "C24" }, x.SelectNodes("ROOT/ARCHIVIO_MATERIALI/materiale[@tipo='legno']").Cast<XmlElement>().Select(m => m.GetAttribute("classe")));
    }

    // SISMICAD data (Importa › sottostruttura legno SISMICAD): a member without "Rot" is imported, and its
    // forces given in N and Nmm are checked as kN and kNm; its first combination, inactive, is passed over.
    [Fact]
    public void Sismicad_asta_senza_Rot_con_sollecitazioni_in_N_e_Nmm()
    {
        Programma.Rispondi(DialogResult.No);
        var main = Programma.Avvia();
        main.Show();
        main.xmlFileDatiSwGen = Path.Combine(frmMain.DirTmp, "sismicad.xml");
        File.WriteAllText(main.xmlFileDatiSwGen, "<ROOT><CONDIZIONI_CARICO/>"
            + "<ARCHIVIO_MATERIALI><materiale numero=\"1\" tipo=\"legno\" descrizione=\"Legno GL24h\" classe=\"GL24h\"/></ARCHIVIO_MATERIALI>"
            + "<ARCHIVIO_SEZIONI UM=\"mm\"><sezione numero=\"1\" b=\"120\" h=\"240\"/></ARCHIVIO_SEZIONI>"
            + "<CARMECCASTE><sezmecc numero=\"1\" sez=\"R120x240\" mat=\"Legno GL24h\"/></CARMECCASTE>"
            + "<NODI3D UM=\"mm\"><nodo numero=\"1\" X=\"0\" Y=\"0\" Z=\"0\"/><nodo numero=\"2\" X=\"4000\" Y=\"0\" Z=\"0\"/></NODI3D>"
            + "<ASTE UM=\"mm\"><asta tipo=\"trave\" numero=\"1\" Nodo_in=\"1\" Nodo_fin=\"2\" sezione=\"1\"/></ASTE>"
            + "<COMBINAZIONI_CALCOLO><combinazione numero=\"1\" durata=\"2\" combinazione_tipo=\"1\" attiva=\"1\"/>"
            + "<combinazione numero=\"2\" durata=\"2\" combinazione_tipo=\"1\" attiva=\"0\"/></COMBINAZIONI_CALCOLO>"
            + "<CARATTERISTICHE_COMBINATE_ASTE UM=\"N\" UMm=\"Nmm\"/><CARATTERISTICHE_COMBINATE_ASTE_TOT><asta numero=\"1\" numcomb=\"2\"/>"
            + "<asta numero=\"1\" numcomb=\"1\" N_in=\"0\" Vx_in=\"0\" Vy_in=\"6000\" T_in=\"0\" Mx_in=\"0\" My_in=\"0\""
            + " N_mez=\"0\" Vx_mez=\"0\" Vy_mez=\"0\" T_mez=\"0\" Mx_mez=\"6000000\" My_mez=\"0\""
            + " N_fin=\"0\" Vx_fin=\"0\" Vy_fin=\"6000\" T_fin=\"0\" Mx_fin=\"0\" My_fin=\"0\"/></CARATTERISTICHE_COMBINATE_ASTE_TOT></ROOT>");
        frmMain.Progetto.stampe_import_tipo = 3; // the SISMICAD data read

        Assert.True((bool)Call(main, "importa_substruttura_SISMICAD", ""));
        clTrave t = Assert.Single((List<clTrave>)typeof(frmMain).GetField("aste_legno", Any).GetValue(main));
        Assert.Equal(4000, t.L);
        Assert.Equal("ok", t.status_verifica); // 6 kNm on 120x240 GL24h: about 5.2 N/mm2
    }

    // frmImportCDS as the import menus open it, answering to frmMain
    static frmImportCDS Apri(frmMain main)
    {
        var i = new frmImportCDS(null);
        i.CommunicateEvent += (frmImportCDS.Communicate)Delegate.CreateDelegate(typeof(frmImportCDS.Communicate), main, typeof(frmMain).GetMethod("ComminicateFrm", Any));
        i.Show();
        i.dirTmp = frmMain.DirTmp;
        return i;
    }

    // Load combinations (frmData): a right click on a condition's description builds that condition's menu,
    // "attiva" for the inactive one it was made on.
    [Fact]
    public void Combinazioni_menu_della_condizione()
    {
        var f = new frmData { modo = "combinazioni_carico" };
        f.Condizioni_Carico.Add(new clCondizioneCarico { descrizione = "G1" });
        f.Condizioni_Carico.Add(new clCondizioneCarico { descrizione = "Q1", attiva = 0 });
        Call(f, "compila_contexMenuStrip", "combinazioni_carico", 0, 1); // the grid's right click, current cell on "Q1"
        var menu = Programma.Get<ContextMenuStrip>(f, "contextMenuStrip1");
        Assert.Equal("elimina_condizione", menu.Items[0].Tag);
        Assert.Equal("attiva condizione", menu.Items[1].Text);
    }

    // Dolmen, earlier versions (Importa › Dolmen › versioni precedenti): the .txt report read stays where it was.
    [Fact]
    public void Dolmen_precedenti_la_relazione_letta_resta()
    {
        Programma.Rispondi(DialogResult.No);
        var i = Apri(Programma.Avvia());
        frmMain.Progetto.stampe_import_tipo = 15; // as its menu sets it
        string txt = Path.Combine(Programma.Cartella("dolmen"), "relazione.txt");
        File.WriteAllText(txt, "Unità di misura: cm;daN;;daNcm\n");
        i.fileSwGen = txt; // the file dialog's choice
        Call(i, "file_carica_dati_Dolmen_Precedenti", "txt_old");
        Assert.True(File.Exists(txt));
    }

    // A report in daN and daNcm: a moment of 100000 daNcm is 10 kNm, a force of 300 daN 3 kN.
    [Fact]
    public void Dolmen_precedenti_momenti_in_daNcm()
    {
        Programma.Rispondi(DialogResult.No);
        var i = Apri(Programma.Avvia());
        frmMain.Progetto.stampe_import_tipo = 15;
        File.Delete(i.fileXmlSwGen_temp);
        i.fileSwGen = Path.Combine(Programma.Cartella("dolmen"), "relazione.txt");
        File.WriteAllText(i.fileSwGen, "Unità di misura: cm;daN;;daNcm\n\nVERIFICHE\n\n----- ASTA (sezione n. 1; L=400) (1 - 2) 1\n"
            + "----- PROGR.(1) 0,00\nSollecitazioni:\n| comb | Mx | My | T | N | Vx | Vy |\n| 1 | 100000 | 0 | 0 | 0 | 0 | 300 |\n\n");
        Call(i, "file_carica_dati_Dolmen_Precedenti", "txt_old");
        var x = new XmlDocument();
        x.Load(i.fileXmlSwGen_temp);
        var a = (XmlElement)x.SelectSingleNode("ROOT/CARATTERISTICHE_COMBINATE_ASTE/CARATTERISTICHE_ASTE_COMBINAZIONE/asta[@numero='1']");
        Assert.Equal(10, double.Parse(a.GetAttribute("Mx_in")), 6);
        Assert.Equal(3, double.Parse(a.GetAttribute("Vy_in")), 6);
    }

    // The earlier-versions Dolmen report data/dolmen_precedenti.txt read as its menu reads it, on a first import.
    static XmlDocument LeggiDolmenPrecedenti()
    {
        Programma.Rispondi(DialogResult.No);
        var i = Apri(Programma.Avvia());
        frmMain.Progetto.stampe_import_tipo = 15;
        File.Delete(i.fileXmlSwGen_temp);
        i.fileSwGen = Path.Combine(DataDir(), "dolmen_precedenti.txt");
        Call(i, "file_carica_dati_Dolmen_Precedenti", "txt_old");
        var x = new XmlDocument();
        x.Load(i.fileXmlSwGen_temp);
        return x;
    }

    // Each force table ends at its blank line: the stations and members after it keep their own forces.
    [Fact]
    public void Dolmen_precedenti_sollecitazioni_di_ogni_asta_e_progressiva()
    {
        XmlNode c = LeggiDolmenPrecedenti().SelectSingleNode("ROOT/CARATTERISTICHE_COMBINATE_ASTE/CARATTERISTICHE_ASTE_COMBINAZIONE");
        var a1 = (XmlElement)c.SelectSingleNode("asta[@numero='1' and @numcomb='7-1']");
        Assert.Equal("1", a1.GetAttribute("Mx_in"));  // member 1 at 0,00
        Assert.Equal("2", a1.GetAttribute("Mx_fin")); // member 1 at 4,00
        Assert.Equal("5", ((XmlElement)c.SelectSingleNode("asta[@numero='2' and @numcomb='7-1']")).GetAttribute("Mx_in"));
    }

    // A duration row "Lunga durata | 0,70 | | 7 | | Istantaneo | 1,10 | 8" holds two classes: case 7 is long-term, case 8
    // instantaneous, and so are their combinations.
    [Fact]
    public void Dolmen_precedenti_durate_delle_due_classi_della_riga()
    {
        XmlNode c = LeggiDolmenPrecedenti().SelectSingleNode("ROOT/COMBINAZIONI_CALCOLO");
        Assert.Equal("1", ((XmlElement)c.SelectSingleNode("combinazione[@sigla='7-1']")).GetAttribute("durata"));
        Assert.Equal("4", ((XmlElement)c.SelectSingleNode("combinazione[@sigla='8-1']")).GetAttribute("durata"));
    }

    // A rectangular section row "| num | base | altezza | km | ksh | E0/05 | Gg | G0 |": km and ksh from their cells,
    // base and height printed with their unit (",120 m") in mm.
    [Fact]
    public void Dolmen_precedenti_sezione_rettangolare()
    {
        var s = (XmlElement)LeggiDolmenPrecedenti().SelectSingleNode("ROOT/ARCHIVIO_SEZIONI/sezione[@numero='1']");
        Assert.Equal("1", s.GetAttribute("km"));
        Assert.Equal("0,00", s.GetAttribute("ksh"));
        Assert.Equal("120", s.GetAttribute("b"));
        Assert.Equal("240", s.GetAttribute("h"));
    }

    // A report whose name ends in upper-case .TXT (listed by the dialog's *.txt too) is read as a .txt is.
    [Fact]
    public void Dolmen_precedenti_relazione_TXT_maiuscolo()
    {
        Programma.Rispondi(DialogResult.No);
        var i = Apri(Programma.Avvia());
        frmMain.Progetto.stampe_import_tipo = 15;
        File.Delete(i.fileXmlSwGen_temp);
        i.fileSwGen = Path.Combine(Programma.Cartella("dolmen"), "RELAZIONE.TXT");
        File.Copy(Path.Combine(DataDir(), "dolmen_precedenti.txt"), i.fileSwGen);
        Call(i, "file_carica_dati_Dolmen_Precedenti", "txt_old");
        var x = new XmlDocument();
        x.Load(i.fileXmlSwGen_temp);
        Assert.Equal("120", ((XmlElement)x.SelectSingleNode("ROOT/ARCHIVIO_SEZIONI/sezione[@numero='1']")).GetAttribute("b"));
    }

    // A print report that cannot be loaded (an RTF with font size 0, which Mono's RichTextBox refuses; on Windows
    // one in another format): the conversion fails (-1) and leaves the data file as it was.
    [Fact]
    public void Relazione_non_caricabile_lettura_fallita()
    {
        Programma.Rispondi(DialogResult.No);
        var i = Apri(Programma.Avvia());
        frmMain.Progetto.stampe_import_tipo = 1; // ProSAP, as its menu sets it
        string dir = Programma.Cartella("rtf"), rtf = Path.Combine(dir, "relazione.rtf"), dat = Path.Combine(dir, "dati.dat");
        File.WriteAllText(rtf, "{\\rtf1\\fs0 relazione}");
        File.WriteAllText(dat, "dati letti prima\n");
        Assert.Equal(-1, (int)Call(i, "file_RTF_txt", rtf, dat));
        Assert.Equal("dati letti prima\n", File.ReadAllText(dat));
    }

    // A print report held open by another program without sharing: the conversion fails (-1), the cursor back to normal.
    [Fact]
    public void Relazione_bloccata_lettura_fallita()
    {
        Programma.Rispondi(DialogResult.No);
        var i = Apri(Programma.Avvia());
        frmMain.Progetto.stampe_import_tipo = 1; // ProSAP, as its menu sets it
        string dir = Programma.Cartella("rtf"), rtf = Path.Combine(dir, "relazione.rtf"), dat = Path.Combine(dir, "dati.dat");
        File.WriteAllText(rtf, "{\\rtf1 relazione}");
        using (new FileStream(rtf, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            Assert.Equal(-1, (int)Call(i, "file_RTF_txt", rtf, dat));
        Assert.Equal(Cursors.Default, i.Cursor);
    }

    // WinStrand (Importa › WinStrand): the "Sezioni Impiegate" table of a beam block whose rows start with a tab, as its
    // header does, gives its sections; a size in cm reaches the beam once in mm (b = 12 h = 24 [cm]: 120 x 240).
    [Fact]
    public void WinStrand_sezioni_con_tabulazione()
    {
        Programma.Rispondi(DialogResult.No);
        var main = Programma.Avvia();
        main.Show();
        Call(main, "inserisci_nuova_unione", "TT_01");
        clTrave tr = ((clUnione)typeof(frmMain).GetField("UnioneGlob", Any).GetValue(main)).travi[0];
        tr.CDS_asta3D_tipo = "trave"; tr.CDS_Nodi = new[] { "3.001", "3.002" }; // the beam's nodes in the report
        var i = Apri(main);
        frmMain.Progetto.stampe_import_tipo = 11; // as its menu sets it
        i.fileSwGen = Path.Combine(Programma.Cartella("winstrand"), "relazione.txt");
        File.WriteAllText(i.fileSwGen, "Elementi tipo Trave\nSezioni Impiegate:\n\t#\tMat.\tTipo\tDim. [cm]\n\t1\t1\tRettangolare\tb = 12 h = 24 [cm]\n\n"
            + "Travata\tTrave\tNodo i\tNodo j\tNodo k\tMateriale\tSezione\tLuce [m]\tVi12\tVj12\tVi13\tVj13\tAng[deg]\n"
            + "1\t1022\t3.001\t3.002\t3.0014\t1\t1\t4\t0\t0\t0\t0\t0\n\n");
        Call(i, "file_carica_dati_WinStrand", "input");

        main.xmlFileDatiSwGen = i.fileXmlSwGen_temp; // the data saved back to the main window
        Call(main, "cerca_dati_trave_SW", tr, false);
        Assert.Equal(120, tr.b, 6);
        Assert.Equal(240, tr.h, 6);
    }

    // Midas (Importa › Midas), the forces read after the input: a forces printout without a combination table keeps the
    // combinations of the input printout, and its forces are stored under them.
    [Fact]
    public void Midas_sollecitazioni_senza_tabella_combinazioni()
    {
        Programma.Rispondi(DialogResult.No);
        var i = Apri(Programma.Avvia());
        frmMain.Progetto.stampe_import_tipo = 12; // as its menu sets it
        string dir = Programma.Cartella("midas");
        i.fileSwGen = Path.Combine(dir, "relazione.txt");
        File.WriteAllText(i.fileSwGen, " L.COMB   TYPE      COMBINATION DETAIL\n ------ --------- --------------------\n"
            + " SLU1   Gen.Comb  1.35 x G1 + 1.5 x Q1\n\n");
        Call(i, "file_carica_dati_Midas", "input");
        i.fileSwGen_Sollecitazioni = Path.Combine(dir, "sollecitazioni.txt"); // the file dialog's choice for the forces
        File.WriteAllText(i.fileSwGen_Sollecitazioni, "BEAM ELEMENT FORCES & MOMENTS DEFAULT PRINTOUT  Unit System : kN , m\n"
            + " ELEM MAT SEC LOAD POS AXIAL SHEAR-y SHEAR-z TORSION MOMENT-y MOMENT-z\n"
            + " ---- --- --- ---- --- ----- ------- ------- ------- -------- --------\n"
            + "    1   1   1 SLU1   I    -5      12       0       0        0        4\n"
            + "                     J    -5     -12       0       0        0       -5\n");
        Call(i, "file_carica_dati_Midas", "sollecitazioni");

        var x = new XmlDocument();
        x.Load(i.fileXmlSwGen_temp);
        Assert.Equal("SLU1", ((XmlElement)x.SelectSingleNode("ROOT/COMBINAZIONI_CALCOLO/combinazione[@numero='1']")).GetAttribute("sigla"));
        var a = (XmlElement)x.SelectSingleNode("ROOT/CARATTERISTICHE_COMBINATE_ASTE/CARATTERISTICHE_ASTE_COMBINAZIONE/asta[@numero='1']");
        Assert.Equal("1", a.GetAttribute("comb"));
        Assert.Equal(-5, double.Parse(a.GetAttribute("N_in")), 6);
        Assert.Equal(-5, double.Parse(a.GetAttribute("My_fin")), 6);
    }

    // SISMICAD members report (Importa › SISMICAD aste): member forces take their unit from the M3 legend before the
    // table; a table with no such legend is not stored as zero forces, the user is told it was not read.
    [Fact]
    public void Sismicad_aste_sollecitazioni_senza_unita()
    {
        var visti = Programma.Rispondi(DialogResult.No);
        var i = Apri(Programma.Avvia());
        frmMain.Progetto.stampe_import_tipo = 3; // as its menu sets it
        i.fileSwGen = Path.Combine(Programma.Cartella("sismicad"), "relazione.txt");
        string tabelle = "Nome\tNome breve\tPesi\tPort.\tG1\n1\tSLU 1\t1\t1\t1.3\n\n"
            + "Sollecitazioni aste in combinazioni di carico\nAsta\tCont.\tPos.\tPosizione\tSoll.traslazionale\tSoll.rotazionale\t\n"
            + "\t\t\t\tF1\tF2\tF3\tM1\tM2\tM3\n1\tSLU 1\t0\t0\t-5\t12\t0\t0\t0\t0\n1\tSLU 1\t30\t4\t-5\t-12\t0\t0\t0\t0\n\n";
        Func<XmlNode> asta = () =>
        {
            Call(i, "file_carica_dati_Sismicad_VerAste", "");
            var x = new XmlDocument();
            x.Load(i.fileXmlSwGen_temp);
            return x.SelectSingleNode("ROOT/CARATTERISTICHE_COMBINATE_ASTE/CARATTERISTICHE_ASTE_COMBINAZIONE/asta[@numero='1']");
        };
        File.WriteAllText(i.fileSwGen, "M3: componente M3 della sollecitazione dell'asta. [kN*m]\n" + tabelle);
        Assert.Equal(-5, double.Parse(((XmlElement)asta()).GetAttribute("N_in")), 6);

        File.WriteAllText(i.fileSwGen, tabelle);
        Assert.Null(asta());
        Assert.Contains("warning sollecitazioni aste", visti);
    }

    // X-LAM walls from a CDS project (Importa › X-Lam › CDS): the spatial print saved in the project, kept with Yes,
    // is followed by the output print of the folder, as a spatial print chosen in the dialog is (the prints here are
    // ones the conversion refuses, so only the steps taken are followed).
    [Fact]
    public void XLam_CDS_stampa_spaziale_salvata_poi_le_stampe_di_output()
    {
        Programma.Rispondi(DialogResult.No, "Seleziona file Stampe Input CDS");
        var i = Apri(Programma.Avvia());
        string dir = Programma.Cartella("xlamimp");
        foreach (string f in new[] { "Stampa1.rtf", "Stampa1_spaziale.rtf", "Stampa2.rtf" })
            File.WriteAllText(Path.Combine(dir, f), "{\\rtf1\\fs0 stampa}");
        frmMain.Progetto.CDS_DirPrj = dir;
        frmMain.Progetto.CDS_Stampe_Input_spaziale = Path.Combine(dir, "Stampa1_spaziale.rtf");
        using (var cartella = new Timer { Interval = 100 }) // the folder dialog: OK on the project's folder
        {
            cartella.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.GetType().Name != "MessageBoxForm").SelectMany(f => f.Controls.OfType<Button>()).FirstOrDefault(b => b.Text == "OK")?.PerformClick();
            cartella.Start();
            i.action("import_xlam_CDS");
        }
        Assert.EndsWith("Stampa2.rtf", i.fileRTFOutput);
    }
}
