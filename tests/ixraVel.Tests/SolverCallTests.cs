using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ixraVel;
using Xunit;

// The truss job and the beam on supports, run from the main program's code, launch velroVia.exe and read its results back.
public class SolverCallTests : IDisposable
{
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    static SolverCallTests()
    {
        frmMain.DirTmp = Path.Combine(Path.GetTempPath(), "ixraVel_solver_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(frmMain.DirTmp);
        frmMain.ArchivioMaterialeLegno.Add(new clMaterialeLegno { classe = "GL24h", rok = 385, fmk = 24, ft0k = 19.2, fc0k = 24, fc90k = 2.5, fvk = 3.5, E0m = 11500, E005 = 9600, Gm = 650, G05 = 540 });
        Assert.True(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "velroVia.exe")));
    }

    [Fact]
    public void Truss_TieCarriesTheRaftersThrust()
    {
        // 8000 x 2000 truss with tie and rafters only, roller on the right, self weight only:
        // tie tension = W·L/(4H) = W, the weight of one rafter.
        frmMain.Progetto.ParametriCalcolo.classe_servizio = 1;
        clCapriata cap = new clCapriata { numero = 1, carichi_opt = 0, carrello = 2 };
        cap.inizializza(ref frmMain.Progetto);
        cap.monaco.esiste = cap.saetta_sx.esiste = cap.saetta_dx.esiste = cap.colmo.esiste = 0;
        cap.Condizioni_Carico.Add(new clCondizioneCarico { numero = 1, tag = "pp", descrizione = "peso proprio" });
        cap.Combinazioni_Carico.Add(new clCombinazioneCarico { numero = 1, descrizione = "SLU", coeff_comb = new[] { 1.3 } });
        var VD3 = new AxVDProLib5.AxVDPro();
        var VD2 = new AxVDProLib5.AxVDPro();
        clStruttura_platform_frame str = new clStruttura_platform_frame();
        clFunctionDisegna.verifica_geometria_capriata(ref cap, ref frmMain.Progetto, ref VD3, ref VD2, ref frmMain.ArchivioMaterialeLegno, ref frmMain.unioni,
            false, false, ref str, 1, 1, false, true);

        double W = cap.puntone_sx.peso_proprio_kN(0);
        var N = cap.catena.get_sollecitazioni_da_file(1, -1, 0);
        Assert.NotEmpty(N);
        Assert.Equal(W, N[0].Fz, 3);
        Assert.Equal(W, N.Last().Fz, 3);
        Assert.True(cap.catena.coeff_sicurezza_SLU[1] > 1 && cap.coeff_sicurezza_SLU[0] > 0);
    }

    [Fact]
    public void BeamOnSupports_FloorLoad()
    {
        // 4000 mm span, beams 1000 apart, permanent load 2 kN/m²: q = 2 N/mm, midspan moment qL²/8 = 4 kNm, reactions qL = 8 kN
        clTrave t = new clTrave { numero = 1, nome = "trave su appoggi (n.1)", gruppo = "u9999", b = 120, h = 240, L = 4000, solaio_passo_travi = 1000, carico_solaio_opt = 1, classe_servizio = 1 };
        t.legno = frmMain.ArchivioMaterialeLegno[0];
        t.Carico_solaio.carico.carico_pp = 0;
        t.Carico_solaio.carico.carico_perm = 2;
        var VD = new AxVDProLib5.AxVDPro();
        t.calcola_carichi_da_solaio(ref VD);

        Assert.Equal(-4.0, t.get_sollecitazioni_da_file(2, -1, 0).Min(c => c.Mx), 2);
        Assert.Equal(8000, t.get_data_reazioni_vincolari(2, -1).Sum(r => r.Fz), 0);
        Assert.True(t.coeff_sicurezza_SLU[1] > 1 && t.coeff_sicurezza_SLE > 0);
    }

    // the answering timer of the program's boxes (Programma.Rispondi) stopped after each test
    public void Dispose() => Programma.Ferma();

    [Fact]
    public void Truss_SpanTypedInTheGrid()
    {
        // menu "capriata" (after its beta notice): the new 8 m truss computed; on its GEOMETRIA CAPRIATA page, with
        // automatic checking on, L [cm] = 1000 typed: a 10 m truss, computed again through velroVia
        Programma.Rispondi(DialogResult.No);
        frmMain f = Programma.Avvia();
        Programma.Cartella("capriata");
        ((ToolStripMenuItem)typeof(frmMain).GetField("capriataTipoToolStripMenuItem", All).GetValue(f)).PerformClick();
        clCapriata cap = frmMain.capriate.Single();
        double R0 = Reazioni(cap);
        var tv = (TreeView)typeof(frmMain).GetField("TV1", All).GetValue(f);
        tv.SelectedNode = tv.Nodes.Find("capriata_param-" + cap.numero, true).Single();
        frmMain.VerificaAutomatica = true;
        var pg = (AxXtremePropertyGrid.AxPropertyGrid)typeof(frmMain).GetField("PG1", All).GetValue(f);
        typeof(AxXtremePropertyGrid.AxPropertyGrid).GetMethod("CommitValue", All).Invoke(pg, new object[] { pg.FindItem("L [cm]"), "1000" });
        Assert.Equal(10000, cap.L);
        Assert.True(Reazioni(cap) > R0 * 1.1);
        f.Dispose();
    }

    // Load combinations (frmData) › "calcola": the program is told to compute when the combinations were saved
    // already, and when the save it then asks for is declined
    [Fact]
    public void Combinazioni_calcola_avvia_il_calcolo()
    {
        var visti = Programma.Rispondi(DialogResult.No);
        var avvisi = new List<string>();
        foreach (bool modificate in new[] { false, true })
        {
            var d = new frmData { modo = "combinazioni_carico", saved = !modificate };
            d.CommunicateEvent += (azione, tag, obj) => avvisi.Add(azione);
            Programma.Call(d, "Msmenu_ItemClicked", null, new ToolStripItemClickedEventArgs(new ToolStripButton { Tag = "calcola" }));
        }
        Assert.Equal(new[] { "salva" }, visti);
        Assert.Equal(new[] { "calcola", "calcola" }, avvisi);
    }

    // The data table of a platform-frame wall (clFunctionDisegna.disegna_tabella_datiparete), on the first wall of a structure
    // just generated (GENERA): its studs, as the generation lists them, have no seventh field, so the stud list fails and the
    // table stops there; the partly drawn table comes back, and the user is told it could not be drawn
    [Fact]
    public void Tabella_dati_parete_non_disegnata_avvisa()
    {
        var visti = Programma.Rispondi(DialogResult.OK);
        frmMain f = Programma.Avvia();
        f.Show();
        typeof(frmMain).GetField("Glob_mode2", All).SetValue(f, "PF");
        Programma.Call(f, "nuova_struttura_PF", "");
        Programma.Call(f, "toolstrip_struttura_platformframe_ItemClicked", null, new ToolStripItemClickedEventArgs(new ToolStripButton { Tag = "IS" }));
        var s = Programma.Get<clStruttura_platform_frame>(f, "struttura_platformframe");
        clParete_PlatformFrame p = s.Pareti[0];
        var VD = new AxVDProLib5.AxVDPro();
        Assert.NotNull(clFunctionDisegna.disegna_tabella_datiparete(ref frmMain.Progetto, ref s, ref p, 0, ref VD));
        Assert.Equal(new[] { "tabella dati parete" }, visti);
        f.Dispose();
    }

    // the truss's support reactions: the vertical forces of its nodes in the solver's first combination
    static double Reazioni(clCapriata cap)
    {
        return File.ReadAllLines(Path.Combine(frmMain.DirTmp, "capriata_out_" + cap.numero + "_nccf.dax"))
            .Where(l => l.Contains(":0;")).Sum(l => clFunctionsGen.func_converti_string_to_db(l.Split(';').Single(x => x.StartsWith("Fz=")).Substring(3)));
    }
}
