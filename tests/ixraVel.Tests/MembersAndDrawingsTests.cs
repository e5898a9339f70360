using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ixraVel;
using Xunit;

// Special members, truss from the tree commands, fillet welds from a DXF, construction drawings: each run from the
// program's own code (licence-gated parts from behind the gate).
public class MembersAndDrawingsTests
{
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
    static object Get(object o, string n) { return typeof(frmMain).GetField(n, All).GetValue(o); }
    static void Set(object o, string n, object v) { typeof(frmMain).GetField(n, All).SetValue(o, v); }
    static object Call(object o, string n, params object[] a) { return typeof(frmMain).GetMethods(All).First(m => m.Name == n && m.GetParameters().Length == a.Length).Invoke(o, a); }
    static void Comando(frmMain f, string tag)
    {
        var item = (ToolStripItem)Get(f, "msTVTop1");
        item.Tag = tag;
        Call(f, "msTVTop_ItemClicked", Get(f, "msTVTop"), new ToolStripItemClickedEventArgs(item));
    }

    [Fact]
    public void TraveSuAppoggi_VerificaAlFuoco()
    {
        frmMain f = Main();
        // verifica_travi_particolari_add_new("trave_appoggi") after its licence notice: GL24h 200x300 on two
        // supports 4000 apart with 1000 overhangs, self weight only (psi2 = 1), R30 on four faces
        clUnione par = new clUnione { numero = 9999, tipo = "aste_particolari" };
        par.inizializza_default();
        clTrave t = new clTrave { tag = "trave_appoggi", carico_solaio_opt = 1, schema_carichi = 2, fuoco_opt_verifica = 1 };
        t.numero = clFunctionsGen.get_num_new_asta(ref par.travi);
        t.nome = "trave su appoggi (n." + t.numero + ")";
        par.travi.Add(t);
        var VD1 = (AxVDProLib5.AxVDPro)Get(f, "VD1");
        var VD2 = (AxVDProLib5.AxVDPro)Get(f, "VD2");
        clFunctionDisegna.verifica_unione_aste_particolari(ref par, t.numero, ref VD2, ref VD1, ref frmMain.ArchivioMaterialeLegno, true, false);

        // charring 0.7·30 + 7 = 28 mm a face: 144 x 244; M,fi = q(L²/8 - a²/2) = 0.231·1.5e6 Nmm; fm = kh·fmk
        Assert.Contains("b_rid=144;h_rid=244;", File.ReadAllText(t.filename_dati_verifica_trave_fuoco));
        double M = 0.231 * (4000.0 * 4000 / 8 - 1000.0 * 1000 / 2), W = 144 * 244.0 * 244 / 6;
        Assert.Equal(Math.Pow(600 / 244.0, 0.1) * 24 * W / M, t.fuoco_verifica_status, 1);
        Assert.Equal(-1, t.coeff_sicurezza_SLU[3]); // no bearing check: "not done", not a failure
    }

    // The main window as Program.Main makes it, with a fresh working folder.
    static frmMain Main()
    {
        var main = Programma.Avvia();
        Programma.Cartella("md");
        return main;
    }

    [Fact]
    public void Capriata_ComandiDellAlbero()
    {
        frmMain f = Main();
        // inserisci_nuova_unione("capriata_tipo|") after its beta notice, then "CALCOLA E VERIFICA CAPRIATA"
        var capriate = frmMain.capriate;
        clCapriata cap = new clCapriata { numero = clFunctionsGen.get_num_new_capriata(ref capriate, 0) };
        cap.inizializza(ref frmMain.Progetto);
        var str = new clStruttura_platform_frame { tipo = 100 };
        str.inizializza_per_capriate(ref frmMain.Progetto);
        Set(f, "struttura_platformframe", str);
        capriate.Add(cap);
        Set(f, "Capriata_glob", cap);
        Assert.Equal(100, Call(f, "verifica_geometria_capriata", cap, 0, 0, false)); // default conditions made
        int ncond = cap.Condizioni_Carico.Count;
        Comando(f, "capriata_verifica");
        // the seismic project settings no longer regenerate the conditions (and ask) at every run
        Assert.Equal(ncond, cap.Condizioni_Carico.Count);
        Assert.True(cap.coeff_sicurezza_SLU[0] > 0 && cap.coeff_sicurezza_SLE > 0);
        Assert.NotEmpty(cap.catena.carichiCDS);

        // the truss joints are numbered from 1000·n + 1 on, one number each
        var u = new List<clUnione> { new clUnione { numero = 1001 } };
        Assert.Equal(1002, clFunctionsGen.get_numero_unione_new(ref u, 1001));
    }

    [Fact]
    public void Saldatura_DaDXF()
    {
        frmMain f = Main();
        // toolStripButton44_Click after the file dialog, on the shipped demo/saldatura2004.dxf
        Set(f, "Glob_mode", "saldatura");
        var u = new clUnione();
        u.inizializza_unione();
        Set(f, "UnioneGlob", u);
        Set(f, "SaldaturaGlob", new clSaldatura());
        Call(f, "Importa_saldatura_da_DXF", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "demo", "saldatura2004.dxf"));
        var s = (clSaldatura)Get(f, "SaldaturaGlob");
        Assert.Equal(new[] { 150.0, 150, 100 }, s.Cordoni.Select(c => c.L));
        Assert.All(s.Cordoni, c => Assert.Equal(5, c.a));

        // 50 kN along the two 150 beads (140 effective each): tau = 50000/(2·140·5), sigma,id = √3·tau
        s.Carichi.Add(new clCarico { numero = 1, Fy = 50 });
        Comando(f, "stampa_verifica_saldatura");
        XmlNode v = s.xVerifiche.SelectSingleNode("verifica");
        Assert.Equal(Math.Round(Math.Sqrt(3) * 50000 / 1400, 2).ToString(), v.Attributes["sigid"].Value);
        Assert.Equal("VERIFICA", s.xVerifiche.Attributes["status"].Value);
        string rtf = File.ReadAllText(Path.Combine(frmMain.Progetto.DirWork, "Relazione_di_calcolo.rtf"));
        Assert.Contains("VERIFICA SALDATURA", rtf);
        Assert.Contains(v.Attributes["csic"].Value, rtf);
    }

    // A double fillet weld along a 6 mm plate (a = 5, L = 100, along Y like the plate welds): in 3D each fillet is a
    // solid of its own, extruded along the seam, standing on the strip the 2D plan draws for it on its side of the plate.
    [Fact]
    public void Saldatura_DoppioCordone_3D()
    {
        var VD = new AxVDProLib5.AxVDPro();
        var s = new clSaldatura();
        s.Cordoni.Add(new clSaldaturaCordone { L = 100, a = 5, numero_cordoni = 2, dist_cordoni = 6, Rxy = 90, Pin = new double[] { 0, -50 } });
        clFunctionDisegna.disegna_saldatura(ref s, false, false, false, true, true, true, ref VD, ref VD);
        Func<string, Type, List<double[]>> box = (n, t) => VD.ActiveDocument.Blocks.FindName(n).Cast<VDProLib5.vdFigure>()
            .Where(e => e.GetType() == t).Select(e => ((double[])e.GetBoundingBox()).Select(v => Math.Round(v, 6)).ToArray()).OrderBy(b => b[0]).ToList();
        List<double[]> piano = box(s.blkname_2D, typeof(VDProLib5.vdRect)), solidi = box(s.blkname_3D, typeof(VDProLib5.vdPolyline));
        Assert.Equal(new[] { -8.0, -50, -3, 50 }, piano[0].Take(4));
        Assert.Equal(new[] { 3.0, -50, 8, 50 }, piano[1].Take(4));
        Assert.Equal(2, solidi.Count);
        Assert.All(solidi, b => Assert.Equal(new[] { -50.0, 50, 0, 5 }, new[] { b[1], b[3], b[4], b[5] }));
        for (int i = 0; i < 2; i++) Assert.Equal(new[] { piano[i][0], piano[i][2] }, new[] { solidi[i][0], solidi[i][2] });

        // the same seam drawn on its own
        clFunctionDisegna.disegna_cordone_saldatura(ref s, 0, 2, false, false, false, false, true, true, ref VD, ref VD);
        Assert.Equal(solidi, box(s.blkname_3D + "-c0", typeof(VDProLib5.vdPolyline)));
    }

    [Fact]
    public void EsecutivoUnione_DXF()
    {
        frmMain f = Main();
        int n = f.inserisci_nuova_unione("TC_01");
        // "stampa esecutivi unioni" after its licence check: one DXF a joint in DirWork/tavole_dxf/esecutivi_nodi
        Call(f, "stampa_esecutivi_singoli", "", false, true, true);
        string dxf = Path.Combine(frmMain.Progetto.DirWork, "tavole_dxf", "esecutivi_nodi", "unione_" + n + ".dxf");
        var R = new AxVDProLib5.AxVDPro();
        R.ActiveDocument.Open(dxf);
        var figure = new List<VDProLib5.vdFigure>();
        foreach (VDProLib5.vdFigure e in R.ActiveDocument.Entities) figure.Add(e);
        Assert.Contains(figure, e => e.Type == "VDTEXT" && e.LayerName == "testi");
        Assert.Contains(figure, e => e.Type == "VDPOLYLINE" && e.LayerName == "tabelle");
        Assert.Contains("scheda tipo : " + frmMain.unioni.Find(x => x.numero == n).scheda_nodo_tipo, File.ReadAllText(dxf));
    }

    // Beads from the section: the shape follows the section's own type, not the weld's. An HEA 200 (h 190, r 18,
    // flanges 10) under a full-penetration weld gets the double web bead 190 - 2 (18 + 10) = 134 long; a round
    // tube under a fillet weld is no HEA and gets none.
    [Fact]
    public void Saldatura_cordoni_dal_tipo_della_sezione()
    {
        var s = new clSaldatura { tipo = 1, a = 5 };
        var hea = new clSezione { tipo = 0, h = 190, b = 200, a = 6.5, e = 10, r = 18 };
        Assert.Equal(1, s.imposta_cordoni_da_sezione(hea, 0, 0, 0));
        clSaldaturaCordone c = Assert.Single(s.Cordoni);
        Assert.Equal(134, c.L, 6);
        Assert.Equal(6.5, c.dist_cordoni, 6);

        s = new clSaldatura { tipo = 0, a = 5 };
        Assert.Equal(0, s.imposta_cordoni_da_sezione(new clSezione { tipo = 5, h = 200, b = 200, a = 6.5, e = 10, r = 18 }, 0, 0, 0));
        Assert.Empty(s.Cordoni);
    }

    // A plain rectangular plate drawn with its dimensions (disegna_piastra_2D with quote): in this mode only sloped
    // sides are dimensioned, and a rectangle has none, so its block holds no dimension.
    [Fact]
    public void Piastra_rettangolare_quotata_senza_quote_oblique()
    {
        frmMain f = Main();
        var VD = (AxVDProLib5.AxVDPro)Get(f, "VD1");
        clPiastra p = new clPiastra { b = 300, h = 200, perno_d0 = 0 };
        Call(f, "disegna_piastra_2D", p, VD, true, true, false, false);
        VDProLib5.vdBlock blk = VD.ActiveDocument.Blocks.FindName(p.blk2D_name_front_quotata);
        Assert.DoesNotContain(blk.Cast<VDProLib5.vdFigure>(), e => e is VDProLib5.vdDimension);
    }

    // Plan outline of a 200 x 3000 beam with only the start-top chamfer (50 x 30): the start-bottom corner stays
    // at the beam's edge, y = -100.
    [Fact]
    public void Pianta_trave_con_solo_smusso_sinistro()
    {
        clTrave t = new clTrave { b = 200, L = 3000, smussatura_sx_dx = 50, smussatura_sx_dz = 30 };
        double[,] V = t.calcola_VertexList_top();
        Assert.Equal(new double[] { 0, 70, 50, 100, 3000, 100, 3000, -100, 0, -100 }, V.Cast<double>());
    }

    // Holes at (200, 0) and (300, 0) copied into another pattern, turned 90° about the pivot (100, 0): rotated then
    // moved by (50, 0) they land at (150, 100) and (150, 200); moved first, at (100, 150) and (100, 250). The pivot
    // given, not the receiving pattern's own Pin (here 500, 500), is the centre of the turn.
    [Fact]
    public void Foratura_copiata_ruotata_attorno_al_perno()
    {
        var orig = new clForatura();
        orig.Fori.Add(new clForo { Pin = new double[] { 200, 0 } });
        orig.Fori.Add(new clForo { Pin = new double[] { 300, 0 } });
        var copia = new clForatura { Pin = new double[] { 500, 500, 0 } };
        copia.copia_fori(orig, true, 50, 0, Math.PI / 2, new double[] { 100, 0 }, 1);
        Assert.Equal(new[] { 150.0, 100, 150, 200 }, copia.Fori.SelectMany(h => h.Pin).Select(v => Math.Round(v, 6)));
        copia.copia_fori(orig, true, 50, 0, Math.PI / 2, new double[] { 100, 0 }, 0);
        Assert.Equal(new[] { 100.0, 150, 100, 250 }, copia.Fori.SelectMany(h => h.Pin).Select(v => Math.Round(v, 6)));
    }

    [Fact]
    public void EsecutiviPareti_Piante_Computo()
    {
        frmMain f = Main();
        f.Show();
        // new platform-frame structure, "GENERA" from the simplified input, demo snow and wind, computed
        Set(f, "Glob_mode2", "PF");
        string w = frmMain.Progetto.DirWork;
        Call(f, "nuova_struttura_PF", "");
        frmMain.Progetto.DirWork = w; // the working folder the program then asks for
        Call(f, "toolstrip_struttura_platformframe_ItemClicked", null, new ToolStripItemClickedEventArgs(new ToolStripButton { Tag = "IS" }));
        var s = (clStruttura_platform_frame)Get(f, "struttura_platformframe");
        s.imposta_vento_neve_demo(ref frmMain.Progetto);
        Call(f, "strutturaToolStripMenuItem_Click", null, EventArgs.Empty);
        // "Stampa esecutivi pareti" after its licence check: plans and walls in DirWork/tavole_dxf/esecutivi_pareti
        Call(f, "stampa_esecutivi_singoli", "", false, true, true);
        string dir = Path.Combine(frmMain.Progetto.DirWork, "tavole_dxf", "esecutivi_pareti");
        foreach (clPiano pi in s.Piani) Assert.True(File.Exists(Path.Combine(dir, "pianta_piano_" + pi.numero + ".dxf")));
        clParete_PlatformFrame p = s.Pareti[0];
        var R = new AxVDProLib5.AxVDPro();
        R.ActiveDocument.Open(Path.Combine(dir, "parete_" + p.numero + "_piano" + p.piano + "_fili_" + p.filo_in.numero + "-" + p.filo_fin.numero + ".dxf"));
        Assert.True(R.ActiveDocument.Entities.Count > 0);

        // the bill of quantities sums the walls' items: the floor-edge beams run along the top of every wall
        Call(f, "stampa_computo", "");
        string rtf = File.ReadAllText(Path.Combine(frmMain.Progetto.DirWork, "Computo_struttura.rtf"));
        Assert.Contains("travi cordolo", rtf);
        Assert.Contains(s.Pareti.Sum(w => Math.Round(w.b_top())).ToString(), rtf);
        f.Dispose();
    }
}
