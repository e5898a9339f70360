using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ixraVel;
using Xunit;

// Job 7 (curved beam, X-Lam floor, timber-concrete floor, each from its menu item) and job 3's autosave and
// recovery, through the main window's own code.
public class SpecialMembersTests : IDisposable
{
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
    static object Get(object o, string n) { return typeof(frmMain).GetField(n, All).GetValue(o); }
    static object Call(object o, string n, params object[] a) { return typeof(frmMain).GetMethods(All).First(m => m.Name == n && m.GetParameters().Length == a.Length).Invoke(o, a); }

    // the answering timer of the program's boxes (Programma.Rispondi) stopped after each test
    public void Dispose() => Programma.Ferma();

    // A special member from its menu item (after the EXTRA module's demo notice): the new member of joint 9999.
    static clTrave Menu(string voce, out frmMain f)
    {
        var visti = Programma.Rispondi(DialogResult.No);
        f = Main();
        f.Show();
        Call(f, voce, null, EventArgs.Empty);
        Assert.Equal(new[] { "modulo EXTRA - demo" }, visti);
        clUnione par = frmMain.unioni.Single(u => u.numero == 9999);
        return par.travi.Last(t => t.numero < 1000);
    }

    // The main window as Program.Main makes it, with a fresh working folder.
    static frmMain Main()
    {
        var main = Programma.Avvia();
        Programma.Cartella("sm");
        return main;
    }

    [Fact]
    public void TraveCurva_asse()
    {
        frmMain f;
        clTrave t = Menu("verificaTraviCurveToolStripMenuItem_Click", out f);
        // straight parts L1 = L2 = 1000 (added as parameters), arc R = 3 m over 60°: L = 2000 + π/3·3000
        Assert.Equal(new[] { "1000", "1000" }, new[] { "L1", "L2" }.Select(p => clFunctionsGen.func_Find_parametro(p, ref t.Parametri).value));
        Assert.Equal(Math.Round(2000 + Math.PI / 3 * 3000), t.L);
        // closed outline of 8 vertices; the inner arc bulges clockwise by tan(α/4)
        Assert.Equal(8, t.VertexList_long.GetLength(0));
        Assert.Equal(-Math.Tan(Math.PI / 12), t.VertexList_long[1, 3], 9);

        // its grid row "raggio curva [m]" set to 5 with automatic checking on: L = 2000 + π/3·5000
        frmMain.VerificaAutomatica = true;
        var tv = (TreeView)Get(f, "TV1");
        tv.SelectedNode = tv.Nodes.Find("trave-" + t.numero + "-9999", true).First();
        var pg = (AxXtremePropertyGrid.AxPropertyGrid)Get(f, "PG1");
        var riga = pg.Categories.SelectMany(c => c.Childs).Single(i => "forma_r_m".Equals(i.Tag));
        riga.Value = "5";
        Call(f, "PG1_ValueChanged", pg, new AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEvent(riga));
        Assert.Equal(5, t.forma_r_m);
        Assert.Equal(Math.Round(2000 + Math.PI / 3 * 5000), t.L);
        f.Dispose();
    }

    [Fact]
    public void Tabulati_aste_particolari_senza_modulo_EXTRA_non_stampati()
    {
        frmMain f;
        clTrave t = Menu("verificaTraviCurveToolStripMenuItem_Click", out f);
        var visti = Programma.Rispondi(DialogResult.No);
        // the member's table print (tree command "stampa_rel_trave_solaio") in free mode: the EXTRA module's notice, no print
        Call(f, "stampa_rtf_tab_verifica_trave_solaio", frmMain.unioni.Single(u => u.numero == 9999), t.numero, null);
        Assert.Equal(new[] { "stampa tabulati" }, visti);
        f.Dispose();
    }

    [Fact]
    public void SolaioXlam_verificato_sul_pannello()
    {
        frmMain f;
        clTrave t = Menu("vERIFICASOLAIOXLAMToolStripMenuItem_Click", out f);
        // 5 layers of 40 a 1000 strip: the 3 lengthwise ones, Jx = 1000·(3·40³/12 + 2·40·80²)
        Assert.Equal(200, t.h);
        Assert.Equal(1000 * (3 * 40.0 * 40 * 40 / 12 + 2 * 40 * 80.0 * 80), t.SezXlam.Jx, 3);
        // self weight 0.2·1·3.85 kN/m, 4 m span with 1 m overhangs: M = 1.3·q(4²/8 - 1²/2) kNm; bending checked on
        // the panel: fm = ksys·kh·fmk·kmod/gM, ksys = 1 + 0.025 a lengthwise layer, kh = min((600/200)^0.1, 1.1),
        // kmod 0.5, gM 1.45
        double M = 1.3 * 0.77 * (2 - 0.5) * 1e6, sigma = M * 100 / t.SezXlam.Jx;
        Assert.Equal(Math.Round(1.075 * 1.1 * 24 * 0.5 / 1.45 / sigma, 2), t.coeff_sicurezza_SLU[1]);
        f.Dispose();
    }

    [Fact]
    public void SolaioLegnoCA_verificato()
    {
        frmMain f;
        clTrave t = Menu("sOLAIOLEGNOCAToolStripMenuItem_Click", out f);
        clUnione par = frmMain.unioni.Single(u => u.numero == 9999);
        // the floor's parts: board 1000 + n, slab sharing n, slip connector, each shown under the floor in the tree
        var tv = (TreeView)Get(f, "TV1");
        TreeNode nodo = tv.Nodes.Find("trave-" + t.numero + "-9999", true).First(n => n.Text.StartsWith("solaio legno-c.a."));
        clConnettore c = par.bulloni.Single(b => b.tag == "connettore_trave_" + t.numero);
        Assert.Equal(new[] { "trave-" + (1000 + t.numero) + "-9999", "astaCA-" + t.numero + "-9999", "connettore-" + c.numero + "-9999" },
            nodo.Nodes.Cast<TreeNode>().Select(n => n.Tag.ToString()).Where(s => !s.StartsWith("trave-" + t.numero + "-")).Take(3));
        Assert.Equal(30, par.travi.Single(b => b.numero == 1000 + t.numero).h);
        Assert.Equal(50, par.asteCA.Single(a => a.tag == "ca_" + t.numero).h);
        // the timber beam 200x300 GL24h under its own weight (0.2·0.3·3.85 kN/m), 4 m span with 1 m
        // overhangs: M = 1.3·q·1.5 kNm against kh·fmk·kmod/gM, kh = (600/300)^0.1
        double M = 1.3 * 0.231 * 1.5e6, W = 200 * 300.0 * 300 / 6;
        Assert.Equal(Math.Round(Math.Pow(2, 0.1) * 24 * 0.5 / 1.45 * W / M, 2), t.coeff_sicurezza_SLU[1]);
        f.Dispose();
    }

    [Fact]
    public void SalvataggioAutomatico_poi_recupero()
    {
        var visti = Programma.Rispondi(DialogResult.No);
        frmMain f = Main();
        frmMain.Progetto.demo = 1; // free mode reopens demo projects only (see ProjectTests)
        string file = (string)Get(f, "FilePrjTemp");
        File.Delete(file);
        // each new joint is checked, and every check saves the project in the autosave file
        f.inserisci_nuova_unione("LL1");
        f.inserisci_nuova_unione("TT_01");
        var salvate = frmMain.unioni.Select(u => u.numero + " " + u.tipo + " " + u.travi.Count).ToList();
        Assert.True(File.Exists(file));

        // a fresh window (as after a crash) answers "recupero file" with Yes: it opens the autosave file
        f.Dispose();
        f = Programma.Avvia();
        Assert.Empty(frmMain.unioni);
        Call(f, "apri_progetto", file, "demo");
        Assert.Equal(salvate, frmMain.unioni.Select(u => u.numero + " " + u.tipo + " " + u.travi.Count));
        Assert.Equal(new[] { "1 LL1", "2 TT_01" }, salvate.Select(s => string.Join(" ", s.Split(' ').Take(2))));
        // its only question: keep the project's working folder rather than move it to the autosave file's (No)
        Assert.Equal(new[] { "controllo directory" }, visti);
        f.Dispose();
    }
}
