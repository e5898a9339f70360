using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml;
using ixraVel;
using Xunit;
using static Programma;

// Platform-frame building, loads, seismic parameters and the structure's computation, run through
// frmMain's own menus and toolbars the way a person drives them.
public class StructureTests : IDisposable
{
    // the answering timer of the program's boxes (Programma.Rispondi) stopped after each test
    public void Dispose() => Programma.Ferma();

    static void Click(object o, string handler, string tag) { Call(o, handler, null, new ToolStripItemClickedEventArgs(new ToolStripButton { Tag = tag })); }

    // frmMain as Program.Main makes it, with a new platform-frame structure (File › new › platform-frame,
    // without the working-folder dialog); bgenera: "GENERA" from the simplified input (2 storeys, 8 x 8 m).
    static frmMain Struttura(bool bgenera)
    {
        var f = Programma.Avvia();
        f.Show();
        typeof(frmMain).GetField("Glob_mode2", BF).SetValue(f, "PF");
        Call(f, "nuova_struttura_PF", "");
        if (bgenera) Click(f, "toolstrip_struttura_platformframe_ItemClicked", "IS");
        return f;
    }

    [Fact]
    public void Edificio_da_DXF_pianta_tipo()
    {
        frmMain f = Struttura(false);
        var s = Get<clStruttura_platform_frame>(f, "struttura_platformframe");
        Click(f, "msTVTop_ItemClicked", "addpiano-0");
        frmMain.Progetto.layer_import_pareti = "PARETI";
        frmMain.Progetto.layer_import_finestre = "FINESTRE";
        frmMain.Progetto.layer_import_porte = "PORTE";
        frmMain.Progetto.dxf_pianta_tipo = Path.Combine(Application.StartupPath, "demo", "dxf", "pianta_tipo.dxf");
        Click(f, "msTVTop_ItemClicked", "import_da_dxf");

        // 8 x 6 m plan, walls 100 thick on its edges: a window 1200 wide at 2000 and a door 900 at 3500
        Assert.Equal(4, s.Pareti.Count);
        Assert.Equal(4, s.Fili.Count);
        clParete_PlatformFrame p1 = s.Pareti[0], p2 = s.Pareti[1];
        Assert.Equal(new double[] { 0, 50, 8000, 50 }, new[] { p1.Pin[0], p1.Pin[1], p1.Pfin[0], p1.Pfin[1] });
        Assert.Equal(new double[] { 2000, 1200 }, new[] { p1.Aperture[0].x, p1.Aperture[0].b });
        Assert.Equal(new double[] { 3500, 900, 0, 2100 }, new[] { p2.Aperture[0].x, p2.Aperture[0].b, p2.Aperture[0].y, p2.Aperture[0].h });
        // the walls keep the drawn position when their geometry is taken again from the grid points
        foreach (clParete_PlatformFrame p in s.Pareti)
        {
            double[] P = { p.Pin[0], p.Pin[1], p.Pfin[0], p.Pfin[1] };
            p.func_geometria_da_fili();
            Assert.Equal(P, new[] { p.Pin[0], p.Pin[1], p.Pfin[0], p.Pfin[1] });
        }
        // a storey added on top starts where the building ends (h_fond is a storey's top level)
        Click(f, "msTVTop_ItemClicked", "addpiano-0");
        Assert.Equal(new double[] { 3000, 6000 }, s.Piani.Select(p => p.h_fond));
        Assert.Equal(6000, s.H_edif());
        f.Dispose();
    }

    [Fact]
    public void Vento_automatico_e_combinazioni()
    {
        frmMain f = Struttura(true);
        var s = Get<clStruttura_platform_frame>(f, "struttura_platformframe");
        var visti = Programma.Rispondi(DialogResult.OK);
        // "dati di calcolo › carico vento": wind on, zone 3, 200 m, exposure category III, then
        // "direzioni e condizioni di carico › numero di condizioni" 2
        TreeView tv = Get<TreeView>(f, "TV1");
        tv.SelectedNode = tv.Nodes.Find("carico vento", true).Single(x => (string)x.Tag == "dati_calcolo_vento-0");
        var pg = Get<AxXtremePropertyGrid.AxPropertyGrid>(f, "PG1");
        foreach (var v in new[] { Tuple.Create("vento_esiste", (object)"1"), Tuple.Create("vento_zona", (object)"3"), Tuple.Create("vento_z_slm", (object)"200"),
                                  Tuple.Create("vento_categoria_esposizione", (object)"3"), Tuple.Create("vento_condizioni", (object)2) })
            Call(pg, "CommitValue", pg.Categories.SelectMany(c => c.Childs).Single(i => i.Tag as string == v.Item1 || i.Tag as string == "campo|0|" + v.Item1), v.Item2);
        clParCalcolo pc = frmMain.Progetto.ParametriCalcolo;
        Assert.Equal(new double[] { 0, 90 }, pc.vento_condizioni.Select(c => c.direzione));
        // qb = 0.625 vb^2, vb = cr(Tr 50) vb0, vb0 = 27 m/s below a0 = 500 m; p = qb ce cp
        double vb = 27 * pc.vento_cr_2018(50);
        Assert.True(pc.vento_ce() > 0);
        Assert.Equal(0.625 * vb * vb * pc.vento_ce(), pc.vento_pressione / pc.vento_cp, 6);
        Click(f, "toolstrip_struttura_platformframe_ItemClicked", "calcolo_vento_auto");

        // combinations (frmData): deleting the combination of the clicked column removes that one
        Call(f, "combinazioniDiCalcoloToolStripMenuItem_Click", null, EventArgs.Empty);
        frmData d = Application.OpenForms.OfType<frmData>().Last(); // the window just opened (another test's Calcola may leave its own open)
        clCombinazioneCarico c3 = s.Combinazioni_Carico[2];
        int n = s.Combinazioni_Carico.Count;
        DataGridView g = Get<DataGridView>(d, "dataGridView1");
        g.CurrentCell = g.Rows[0].Cells[2 + 2];
        Call(d, "MsContextMenu_ItemClicked", null, new ToolStripItemClickedEventArgs(new ToolStripMenuItem { Tag = "elimina_combinazione" }));
        Click(d, "Msmenu_ItemClicked", "salva_combinazioni");
        Assert.Equal(n - 1, s.Combinazioni_Carico.Count);
        Assert.DoesNotContain(c3, s.Combinazioni_Carico);
        d.Close();

        Call(f, "strutturaToolStripMenuItem_Click", null, EventArgs.Empty);
        Assert.DoesNotContain("controllo dati carico vento", visti); // no warning of missing wind data
        // a load case a wind condition, on every wall
        Assert.Equal(new[] { "vento-0", "vento-1" }, s.Condizioni_Carico.Select(c => c.tag).Where(t => t.StartsWith("vento")));
        Assert.All(s.Pareti, w => Assert.NotNull(clFunctionsGen.func_find_sollecitazione("tag-vento-1", 0, ref w.Sollecitazioni)));
        // wind at 90° on the top storey: half the force on the walls facing it, F = |cp| p A
        double p = pc.vento_pressione / pc.vento_cp / 1000;
        clPiano top = s.Piani.OrderBy(x => x.h_fond).Last();
        var esterne = s.Pareti.Where(w => w.piano == top.numero && Math.Abs(Math.Cos(w.alfa)) > 0.99 && w.vento_cp_diretto[1] != 0).ToList();
        Assert.Equal(2, esterne.Count);
        Assert.Equal(0.5 * p * esterne.Sum(w => Math.Abs(w.vento_cp_diretto[1]) * w.Area / 1e6), top.vento_Ty[1], 1);
        // the leeward pitch of a 10° roof, NTC 2018: cpe -0.6; -0.3 only from 45° up
        pc.vento_alfa_falda = 10;
        pc.vento_calcola_cpe_default(-1);
        Assert.Equal(-0.6, pc.vento_cpe_falda[1], 6);
        f.Dispose();
    }

    [Fact]
    public void Parametri_sismici_inseriti_in_frmMappaINGV()
    {
        frmMain f = Struttura(false);
        // the form as its constructor builds it, after its WGS84 notice; the map page is not there (no connection)
        var m = (frmMappaINGV)FormatterServices.GetUninitializedObject(typeof(frmMappaINGV));
        typeof(Form).GetConstructor(Type.EmptyTypes).Invoke(m, null);
        typeof(frmMappaINGV).GetField("ProgettoL", BF).SetValue(m, new clProgetto());
        foreach (string n in new[] { "InitializeComponent", "inizializza", "carica_GD" }) Call(m, n);
        m.CommunicateEvent += (frmMappaINGV.Communicate)Delegate.CreateDelegate(typeof(frmMappaINGV.Communicate), f, typeof(frmMain).GetMethod("ComminicateFrm", BF));
        // typed in: soil C, topography T2; then "Salva parametri sismici nel progetto" (answer: no update from the map)
        object pg = Get<object>(m, "PG2");
        foreach (var v in new[] { Tuple.Create("Cat. terreno", 3), Tuple.Create("Coeff. Topog", 1) })
            Call(pg, "CommitValue", Call(pg, "FindItem", v.Item1), v.Item2);
        Call(m, "salva_dati");

        clParCalcolo pc = frmMain.Progetto.ParametriCalcolo;
        Assert.Equal(3, pc.CatTerr);
        Assert.Equal(1.2, pc.St);
        // soil C: Ss = 1.70 - 0.60 F0 ag = 1.70 - 0.6 x 2.72 x 0.091 = 1.55, at most 1.50
        Assert.Equal(1.5, pc.Ss[2], 6);
        // the SLV design spectrum is never below 0.2 ag (NTC 3.2.5), here at T = 4 s
        Assert.Equal(0.2 * pc.AgSLV, pc.spettro.Sed(4, 2, false, ref pc), 6);
        // seismic risk class, SLV and SLD capacity 0.6 of the demand: the return-period search works
        // with ag in g (the grid's ag is in g/10), so IS-V = PGA_C / ag comes out near 0.6
        pc.Calcola_classe_sisma_bonus = 1;
        var cs = new clClassificazioneSismica();
        Assert.True(cs.verifiche_calcola_classe_sismica(frmMain.Progetto, null, new double[] { 0, 0.6, 0.6, 0 }));
        Assert.InRange(cs.Isv, 0.55, 0.65);
        m.Dispose();
        f.Dispose();
    }

    [Fact]
    public void Parametri_sismici_di_frmMappaINGV_chiusa_senza_salvare()
    {
        frmMain f = Struttura(false);
        int cat = frmMain.Progetto.ParametriCalcolo.CatTerr;
        var m = (frmMappaINGV)FormatterServices.GetUninitializedObject(typeof(frmMappaINGV));
        typeof(Form).GetConstructor(Type.EmptyTypes).Invoke(m, null);
        typeof(frmMappaINGV).GetField("ProgettoL", BF).SetValue(m, new clProgetto());
        foreach (string n in new[] { "InitializeComponent", "inizializza", "carica_GD" }) Call(m, n);
        // soil typed in, then "Chiudi": "save the map's data as the project's?" No
        object pg = Get<object>(m, "PG2");
        Call(pg, "CommitValue", Call(pg, "FindItem", "Cat. terreno"), cat == 3 ? 4 : 3);
        Programma.Rispondi(DialogResult.No);
        Call(m, "chiudiToolStripMenuItem_Click", null, EventArgs.Empty);

        Assert.Equal(cat, frmMain.Progetto.ParametriCalcolo.CatTerr);
        m.Dispose();
        f.Dispose();
    }

    [Fact]
    public void Calcolo_e_verifica_struttura()
    {
        frmMain f = Struttura(true);
        var s = Get<clStruttura_platform_frame>(f, "struttura_platformframe");
        s.imposta_vento_neve_demo(ref frmMain.Progetto); // snow and wind data of the demo projects
        Call(f, "strutturaToolStripMenuItem_Click", null, EventArgs.Empty);

        // linear static analysis, SLV: Fh = ag S F0 / q W (T1 on the plateau, 2 storeys: lambda 1),
        // Fi = Fh zi Wi / sum zj Wj, storey torsion from the mass-stiffness eccentricity
        clParCalcolo pc = frmMain.Progetto.ParametriCalcolo;
        Assert.Equal(5.4, pc.H);
        Assert.InRange(pc.T1, pc.Tb[2], pc.Tc[2]);
        var piani = s.Piani.OrderBy(p => p.h_fond).ToList();
        double W = piani.Sum(p => p.massa_sismica), Wz = piani.Sum(p => p.massa_sismica * p.h_fond);
        double S = (pc.Ss[2] > 0 ? pc.Ss[2] : 1) * pc.St;
        double Fh = pc.AgSLV * S * pc.F0[2] / pc.q * W;
        Assert.True(W > 0);
        // a storey's mass: its walls' carried mass and half their own, and half the own mass of the walls on the storey above
        Assert.Equal(s.Pareti.Where(w => w.piano_sismico == piani[0].numero).Sum(w => w.massa_sismica + 0.5 * w.massa_sismica_parete)
            + s.Pareti.Where(w => w.piano == piani[1].numero).Sum(w => 0.5 * w.massa_sismica_parete), piani[0].massa_sismica, 6);
        Assert.Equal(Fh, piani[0].Ts[2], 6);
        Assert.Equal(Fh, piani.Sum(p => p.Ts_piano[2]), 6);
        foreach (clPiano p in piani) Assert.Equal(Fh * p.h_fond * p.massa_sismica / Wz, p.Ts_piano[2], 6);
        Assert.Equal(piani.Sum(p => p.Ts_piano[2] * Math.Abs(p.Pg[1] - p.Pk[1]) / 1000), piani[0].MtsX[2], 6);
        Assert.True(File.Exists(Get<string>(f, "fileXML_DatiCalcolo"))); // temp/DatiCalcolo.xml

        // every wall carries its share of the storey shear and its sheathing resists it
        foreach (clParete_PlatformFrame w in s.Pareti)
        {
            Assert.Equal(s.Condizioni_Carico.Count, w.Sollecitazioni.Count);
            Assert.InRange(w.status_verifica_taglio, 1, 998);
        }
        Assert.True(s.bcalcolata);

        // results in plan: each wall drawn in the colour of its outcome
        Click(f, "toolstrip_struttura_platformframe_ItemClicked", "VisRis_1");
        var VD1 = Get<AxVDProLib5.AxVDPro>(f, "VD1");
        Assert.Equal(s.Pareti.Select(w => "parete-" + w.numero), VD1.ActiveDocument.Entities.Cast<VDProLib5.vdFigure>().Select(e => e.Label).Where(l => l != null && l.StartsWith("parete-")));
        Assert.StartsWith("RISULTATI VERIFICHE", Get<RichTextBox>(f, "RTB_verifica").Text);
        f.Dispose();
    }
    // A wall whose seismic storey is the foundation (0) gets no actions by load case, and the wind on its
    // storey finds none: the computation stops on the error, with no results report and no shear check
    // passed with the untouched minimum 999
    [Fact]
    public void Calcolo_struttura_interrotto_da_un_errore_non_verificato()
    {
        frmMain f = Struttura(true);
        var s = Get<clStruttura_platform_frame>(f, "struttura_platformframe");
        s.imposta_vento_neve_demo(ref frmMain.Progetto);
        s.Pareti[0].piano_sismico = 0;
        var visti = Programma.Rispondi(DialogResult.OK);
        Call(f, "strutturaToolStripMenuItem_Click", null, EventArgs.Empty);
        Assert.Contains("calcolo struttura", visti);                 // "Errore in fase di verifica della struttura"
        Assert.DoesNotContain("RISULTATI VERIFICHE", Get<RichTextBox>(f, "RTB_verifica").Text);
        Assert.NotEqual(999, s.status_ver_taglio);
        Assert.False(s.bcalcolata);
        f.Dispose();
    }
    [Fact]
    public void Connessioni_pareti_e_eccentricita_accidentale()
    {
        frmMain f = Struttura(true);
        var s = Get<clStruttura_platform_frame>(f, "struttura_platformframe");
        s.imposta_vento_neve_demo(ref frmMain.Progetto);
        Call(f, "strutturaToolStripMenuItem_Click", null, EventArgs.Empty);
        clParete_PlatformFrame w = s.Pareti[0]; // outer wall along X, storey 1, on the floor

        // sliding on the floor: the archive's shear angle, R2k 37.9 kN a side; permanent load,
        // class 1, NTC 2018: Vrd = n 37.9 kmod/gM = n 37.9 0.6/1.5
        XmlElement c1 = (XmlElement)w.xVerifiche.SelectSingleNode("scorrimento/combinazione[@numero='1']/tratto[@numero='0']");
        Assert.Equal(w.connettore_scorrimento_num[0] * 37.9 * 0.6 / 1.5, double.Parse(c1.GetAttribute("Vrd")), 3);
        // overturning: the tie-down plate's resistances, min(Nrk,timber kmod/gM, Nrd,steel)
        XmlElement r1 = (XmlElement)w.xVerifiche.SelectSingleNode("ribaltamento_pressoflessione/combinazione[@numero='1']");
        Assert.True(w.Nrk_thd[0] > 0 && w.Nrk_thd[1] > 0);
        Assert.Equal(Math.Min(w.Nrk_thd[0] * 0.6 / 1.5, w.Nrk_thd[1]) / 1000, double.Parse(r1.GetAttribute("Nrd_thd")), 2);
        // a plain steel tie-down plate (60 x 3, no holes): its steel side is the smaller of the gross and
        // net sections, both in N; the gross section governs
        clParCalcolo pc = frmMain.Progetto.ParametriCalcolo;
        var pl = new clPiastra { b = 60, s = 3 };
        pl.acciaio.calcola_fu_fy();
        double[] rs = clFunctionsGen.piastra_tie_down_calcola_resistenze(pl, pc, w.connettore_tiedown, "", w.montante.legno.classe);
        Assert.Equal(pl.acciaio.fy * 180 * pc.CoeffParziali.acciaio_gm0, rs[1], 3);
        Assert.All(s.Pareti, p => Assert.InRange(Math.Min(p.status_verifica_scorrimento, p.status_verifica_ribaltamento), 0.1, 998)); // computed, neither 0 nor "not done"
        Assert.DoesNotContain(s.Pareti.SelectMany(p => p.status_verifica_architravi), double.IsNaN); // gable walls too

        // accidental eccentricity 5% of the 8 m plan: the storey torque of the forces above, shared
        // by stiffness and distance from the stiffness centre, on the side of the wall's action
        clPiano p1 = s.Piani.First(p => p.numero == w.piano);
        double Macc = s.Piani.Where(p => p.h_fond >= p1.h_fond).Sum(p => p.Ts_piano[2]) * 0.05 * 8000 / 1000;
        double[] V = clFunctionsGen.func_find_sollecitazione("tag-eccsismaX", 0, ref w.Sollecitazioni).V;
        double[] Vx = clFunctionsGen.func_find_sollecitazione("tag-sismaX", 0, ref w.Sollecitazioni).V;
        Assert.Equal(1e6 * Macc * Math.Abs(w.Pg_glob[1] - p1.Pk[1]) * w.Klat_slu / p1.Ip, Math.Abs(V.Sum()), 0);
        Assert.Equal(Math.Sign(Vx.Sum()), Math.Sign(V.Sum()));
        f.Dispose();
    }

    [Fact]
    public void Parete_aggiunta_invertita_ed_eliminata()
    {
        frmMain f = Struttura(true);
        var s = Get<clStruttura_platform_frame>(f, "struttura_platformframe");
        int n = s.Pareti.Count;
        // "add wall", then its two grid points picked in the 3D view
        Click(f, "toolStripVD1_strutturaPF_ItemClicked", "pareti|add");
        var VD2 = Get<AxVDProLib5.AxVDPro>(f, "VD2");
        foreach (clFilo fi in s.Fili.Take(2))
        {
            typeof(AxVDProLib5.AxVDPro).GetField("cursor", BF).SetValue(VD2, new[] { fi.x, fi.y, 0 });
            Call(f, "VD2_Click", null, null);
        }
        Assert.Equal(n + 1, s.Pareti.Count);
        Assert.Equal(new[] { 1, 2 }, new[] { s.Pareti[n].filo_in.numero, s.Pareti[n].filo_fin.numero });

        // "parete n.1" selected in the tree, then the wall strip's "inverti il verso della parete":
        // the wall keeps its place, its ends swap; then "elimina parete" (answered yes) removes it
        Programma.Rispondi(DialogResult.No, "elimina parete");
        clParete_PlatformFrame w = s.Pareti[0];
        double[] a = { w.Pin[0], w.Pin[1] }, b = { w.Pfin[0], w.Pfin[1] };
        TreeView tv = Get<TreeView>(f, "TV1");
        tv.SelectedNode = tv.Nodes.Find("parete 1", true).Single(x => (string)x.Tag == "paretePF-1");
        Action<string> strip = nome => Call(f, "toolStripVD1_strutturaPF_ItemClicked", Get<ToolStrip>(f, "tstop_VD1_strutturaPF"),
            new ToolStripItemClickedEventArgs(Get<ToolStripItem>(f, nome)));
        strip("tsbPF_invertiPF");
        Assert.Equal(b, new[] { w.Pin[0], w.Pin[1] });
        Assert.Equal(a, new[] { w.Pfin[0], w.Pfin[1] });
        strip("tsbPF_delete");
        Assert.Equal(n, s.Pareti.Count);
        Assert.DoesNotContain(w, s.Pareti);
        f.Dispose();
    }

    [Fact]
    public void Carico_neve_dalla_pagina()
    {
        frmMain f = Struttura(true);
        var visti = Programma.Rispondi(DialogResult.OK);
        // "dati di calcolo › carico neve": zone II ("neve_zona" 3) at 500 m, typed in the page's rows
        TreeView tv = Get<TreeView>(f, "TV1");
        tv.SelectedNode = tv.Nodes.Find("carico neve", true).Single(x => (string)x.Tag == "dati_calcolo_neve-0");
        var pg = Get<AxXtremePropertyGrid.AxPropertyGrid>(f, "PG1");
        foreach (var v in new[] { Tuple.Create("neve_zona", "3"), Tuple.Create("neve_z_slm", "500") })
            Call(pg, "CommitValue", pg.Categories.SelectMany(c => c.Childs).Single(i => i.Tag as string == "campo|0|" + v.Item1), v.Item2);
        // zone II above 200 m: qsk = 0.85 (1 + (as/481)^2); qs = qsk cf ce ct, roof 15°: cf 0.8, windy site: ce 0.9
        clParCalcolo pc = frmMain.Progetto.ParametriCalcolo;
        Assert.Equal(Math.Round(0.85 * (1 + Math.Pow(500 / 481.0, 2)) * 0.8 * 0.9, 3), pc.neve_qs);
        Call(f, "strutturaToolStripMenuItem_Click", null, EventArgs.Empty);
        Assert.DoesNotContain("controllo dati carico neve", visti); // no "carico neve = 0" box
        // a group node shows no rows (they were the snow page's, under the group's tag)
        tv.SelectedNode = tv.Nodes.Find("dati struttura", true).Single();
        Assert.Equal(0, pg.Categories.Count);
        f.Dispose();
    }

    // The sheathing-to-stud check of a wall nailed with improved-adherence (Anker) nails 4 x 60: as ring-shank nails,
    // half the withdrawal resistance is the rope effect, a quarter of it added to the modes from C-I on
    [Fact]
    public void Pannello_montante_con_chiodi_Anker_ed_effetto_fune()
    {
        frmMain f = Struttura(true);
        clParete_PlatformFrame w = Get<clStruttura_platform_frame>(f, "struttura_platformframe").Pareti[0];
        var c = new clConnettore { tipo = 6, d = 4, L = 60 };
        c.calcola_fu_fy();
        c.calcola_FaxRk(w.montante.legno, 0);
        typeof(frmMain).GetMethod("calcolo_Rd_UB_pannello_legno", BF).Invoke(f, new object[] { w.legno_pannello, w.montante, w.s_pannello, 60 - w.s_pannello, c, w });
        Assert.True(c.FaxkRk > 0);
        Assert.Equal(0.5 * c.FaxkRk, c.Vrk_fune, 6);
        f.Dispose();
    }
    // A third storey added on the generated building, its walls from the DXF plan, wind computed: a storey's wind shear at 90°
    // is half the force on its own walls facing the wind and the whole force on those of every storey above
    [Fact]
    public void Vento_su_tre_piani_dai_piani_sovrastanti()
    {
        frmMain f = Struttura(true);
        var s = Get<clStruttura_platform_frame>(f, "struttura_platformframe");
        s.imposta_vento_neve_demo(ref frmMain.Progetto);
        Click(f, "msTVTop_ItemClicked", "addpiano-0");
        frmMain.Progetto.layer_import_pareti = "PARETI";
        frmMain.Progetto.layer_import_finestre = "FINESTRE";
        frmMain.Progetto.layer_import_porte = "PORTE";
        frmMain.Progetto.dxf_pianta_tipo = Path.Combine(Application.StartupPath, "demo", "dxf", "pianta_tipo.dxf");
        s.piano_attivo = s.Piani.Last().numero;
        Click(f, "msTVTop_ItemClicked", "import_da_dxf");
        // its back wall (y 5950) 600 higher, the high side of a mono-pitch roof: its force at 0° no longer equals the front wall's
        s.Pareti.Single(w => w.piano == s.piano_attivo && w.Pin[1] == 5950).scostamenti_z_sup = new double[] { 600, 600 };
        Click(f, "toolstrip_struttura_platformframe_ItemClicked", "calcolo_vento_auto");
        Call(f, "strutturaToolStripMenuItem_Click", null, EventArgs.Empty);

        clParCalcolo pc = frmMain.Progetto.ParametriCalcolo;
        double p = pc.vento_pressione / pc.vento_cp / 1000;
        Func<clPiano, double> F = q => p * s.Pareti.Where(w => w.piano == q.numero && Math.Abs(Math.Cos(w.alfa)) > 0.99 && w.vento_cp_diretto[1] != 0)
            .Sum(w => Math.Abs(w.vento_cp_diretto[1]) * w.Area / 1e6);
        Assert.Equal(3, s.Piani.Count);
        Assert.All(s.Piani, q => Assert.InRange(q.vento_Ty[1] - 0.5 * F(q) - s.Piani.Where(x => x.h_fond > q.h_fond).Sum(F), -0.05, 0.05));
        // and its eccentricities (m) from the storey's stiffness centre, at each condition: Tx's from the Y of the X forces' resultant
        // (Pk y - y), Ty's from the X of the Y forces' (x - Pk x), each 0 with no force; half of its own walls and all of those above
        foreach (clPiano q in s.Piani)
            for (int j = 0; j < 2; j++)
            {
                var muri = s.Pareti.Where(w => s.Piani.Single(x => x.numero == w.piano).h_fond >= q.h_fond).Select(w => new { w, V = clFunctionsGen.func_find_sollecitazione("tag-vento-" + j, 0, ref w.Sollecitazioni_condizione) })
                    .Where(m => m.V != null).Select(m => new { x = (m.w.Pin[0] + m.w.Pfin[0]) / 2, y = (m.w.Pin[1] + m.w.Pfin[1]) / 2,
                        F = (m.w.piano == q.numero ? 0.5 : 1) * Math.Sign(m.w.vento_cp_diretto[j]) * Math.Abs(m.V.Vort[0] * m.w.Area / 1e6), c = Math.Abs(Math.Sin(m.w.alfa)), sn = Math.Abs(Math.Cos(m.w.alfa)) }).ToList();
                double Tx = muri.Sum(m => m.F * m.c), Ty = muri.Sum(m => m.F * m.sn);
                Assert.InRange(q.vento_eccTx[j] - (Math.Abs(Tx) < 0.01 ? 0 : (q.Pk[1] - muri.Sum(m => m.F * m.c * m.y) / Tx) / 1000), -0.011, 0.011);
                Assert.InRange(q.vento_eccTy[j] - (Math.Abs(Ty) < 0.01 ? 0 : (muri.Sum(m => m.F * m.sn * m.x) / Ty - q.Pk[0]) / 1000), -0.011, 0.011);
            }
        f.Dispose();
    }
}
