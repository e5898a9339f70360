using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ixraVel;
using XtremePropertyGrid;
using Xunit;

// Issue 27, a timber member's page: a joint's beam (trave-N) and the platform-frame structure's posts (asta_legno),
// edited in the grid as a person does; the rows only the first commit's beam handler knows reach the member.
public class PageEdits_TraveTests : IDisposable
{
    public void Dispose() => Programma.Ferma();

    const BindingFlags BF = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
    static object Call(object o, string name, params object[] a)
    {
        MethodInfo m = o.GetType().GetMethods(BF).First(x => x.Name == name && x.GetParameters().Length == a.Length
            && x.GetParameters().Zip(a, (p, v) => v == null || p.ParameterType.IsInstanceOfType(v)).All(ok => ok));
        try { return m.Invoke(o, a); }
        catch (TargetInvocationException e) { throw e.InnerException; }
    }
    static T Get<T>(object o, string name) { return (T)o.GetType().GetField(name, BF).GetValue(o); }
    static PropertyGridItem Riga(AxXtremePropertyGrid.AxPropertyGrid pg, string tag) { return pg.Categories.SelectMany(c => c.Childs).Single(i => i.Tag as string == tag); }
    // a person's edit: the row picked, its value typed
    static void Modifica(AxXtremePropertyGrid.AxPropertyGrid pg, string tag, object valore)
    {
        PropertyGridItem it = Riga(pg, tag);
        Call(pg, "SelectItem", it);
        Call(pg, "CommitValue", it, valore);
    }

    [Fact]
    public void Opzioni_carichi_e_rotazione_della_trave_e_del_pilastro()
    {
        Programma.Rispondi(DialogResult.Yes);
        // BASE › acciaio-legno con 1 piastra esterna, automatic checking on; its beam carries Fy 1 kN, N -1 kN
        frmMain m = Programma.Avvia();
        m.Show();
        Programma.Cartella("trave");
        frmMain.VerificaAutomatica = true;
        Get<ToolStripDropDownButton>(m, "mnu_unioni_base").DropDownItems.Cast<ToolStripItem>().First(i => (i.Tag as string) == "AL1").PerformClick();
        clUnione u = Get<clUnione>(m, "UnioneGlob");
        clTrave t = u.travi[0];
        t.carichi.Clear();
        t.carichi.Add(new clCarico { numero = 1, durata = 2, Fy = 1, Fz = -1 });
        Get<ToolStripButton>(m, "tsbVerificaUnione").PerformClick();
        double cs = u.status_verifica_csic;
        Assert.Equal(-1, u.carichiNodo[0].Fz);

        // the beam's page: N "solo positivo" (the check leaves the node's N out), then Rx,sez 10°
        TreeView tv = Get<TreeView>(m, "TV1");
        var pg = Get<AxXtremePropertyGrid.AxPropertyGrid>(m, "PG1");
        TreeNode nodo = tv.Nodes.Find("trave-1-" + u.numero, true).Single();
        tv.SelectedNode = nodo;
        Modifica(pg, "Carichi_opt_verifica_carichi_2", 1);
        Assert.Equal(0, u.carichiNodo[0].Fz);
        Assert.NotEqual(cs, u.status_verifica_csic);
        Modifica(pg, "Rfxf", "10");
        Assert.Equal(new[] { 0, 0, 1, 0, 0, 0 }, t.Carichi_opt_verifica_carichi);
        Assert.Equal(10 * Math.PI / 180, t.Rfxf, 12);
        tv.SelectedNode = tv.Nodes.Find("paramUnione-" + u.numero, true).Single();
        tv.SelectedNode = nodo;
        Assert.Equal("1", Riga(pg, "Carichi_opt_verifica_carichi_2").Value.ToString());
        Assert.Equal("10", Riga(pg, "Rfxf").Value.ToString());
        m.Dispose();

        // a new platform-frame structure (input semplificato › GENERA), its "pilastri" node: Tx "solo positivo"
        // reaches the member the page shows, and the page filled again shows it
        frmMain f = Programma.Avvia();
        f.Show();
        typeof(frmMain).GetField("Glob_mode2", BF).SetValue(f, "PF");
        Call(f, "nuova_struttura_PF", "");
        Call(f, "toolstrip_struttura_platformframe_ItemClicked", null, new ToolStripItemClickedEventArgs(new ToolStripButton { Tag = "IS" }));
        tv = Get<TreeView>(f, "TV1");
        pg = Get<AxXtremePropertyGrid.AxPropertyGrid>(f, "PG1");
        tv.SelectedNode = tv.Nodes.Find("pilastri", true).Single();
        clTrave p = Get<clTrave>(f, "asta_legno_glob");
        Modifica(pg, "Carichi_opt_verifica_carichi_0", 1);
        Assert.Same(p, Get<clTrave>(f, "asta_legno_glob"));
        Assert.Equal(1, p.Carichi_opt_verifica_carichi[0]);
        Assert.Equal("asta_legno-0", pg.Tag);
        Assert.Equal("1", Riga(pg, "Carichi_opt_verifica_carichi_0").Value.ToString());
        f.Dispose();
    }
}
