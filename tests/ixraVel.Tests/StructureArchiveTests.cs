using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ixraVel;
using Xunit;

// The structure's component archives (tree "archivio componenti"): an item's page and its edits, as a
// person makes them on a new platform-frame structure.
public class StructureArchiveTests : IDisposable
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

    [Fact]
    public void Holdown_di_archivio_modificato_nelle_pareti()
    {
        var f = Programma.Avvia();
        f.Show();
        typeof(frmMain).GetField("Glob_mode2", BF).SetValue(f, "PF");
        Call(f, "nuova_struttura_PF", "");
        Call(f, "toolstrip_struttura_platformframe_ItemClicked", null, new ToolStripItemClickedEventArgs(new ToolStripButton { Tag = "IS" }));
        var s = Get<clStruttura_platform_frame>(f, "struttura_platformframe");
        s.imposta_vento_neve_demo(ref frmMain.Progetto);
        TreeView tv = Get<TreeView>(f, "TV1");
        var pg = Get<AxXtremePropertyGrid.AxPropertyGrid>(f, "PG1");
        Func<string, XtremePropertyGrid.PropertyGridItem> riga = t => pg.Categories.SelectMany(c => c.Childs).Single(i => i.Tag as string == t);

        // "archivio HOLDOWN › angolare HD 340 (n. 1)": its own page, the block's rows (compila_PG1_bloccopiastre)
        clBloccoPiastre hd = s.Archivio_HoldDown.Single(b => b.numero == 1);
        clParete_PlatformFrame w = s.Pareti[0];
        w.Blocco_HoldDown.angolare_disposizione = 0; // set on the wall itself: its own
        tv.SelectedNode = tv.Nodes.Find("angolare HD 340 (n. 1)", true).Single();
        Assert.Equal("archivio_holdown-1", pg.Tag);
        Assert.Equal(hd.descrizione, riga("descrizione").Value);
        Call(pg, "CommitValue", riga("descrizione"), "HD 340 rinforzato");
        Assert.Equal("HD 340 rinforzato", hd.descrizione);

        // Calcola › struttura: the walls and wall types that use the archive's HD n. 1 check with it
        Call(f, "strutturaToolStripMenuItem_Click", null, EventArgs.Empty);
        Assert.All(s.Pareti.Concat(s.archivio_pareti), p => Assert.Equal("HD 340 rinforzato", p.Blocco_HoldDown.descrizione));
        Assert.Equal(0, w.Blocco_HoldDown.angolare_disposizione);
        Assert.True(s.bcalcolata);

        // the archive's own node: an empty page, no rows left of the item shown before
        tv.SelectedNode = tv.Nodes.Find("archivio HOLDOWN", true).Single();
        Assert.Empty(pg.Categories);
        f.Dispose();
    }
}
