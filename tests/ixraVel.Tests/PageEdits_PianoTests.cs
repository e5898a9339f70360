using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ixraVel;
using XtremePropertyGrid;
using Xunit;

// A storey's page (PG1.Tag "piano-N") on a new platform-frame structure (File › nuovo progetto › struttura
// platform-frame, input semplificato › GENERA): heights shown in cm and centres in m are stored in mm, the
// service class is kept.
public class PageEdits_PianoTests : IDisposable
{
    public void Dispose() => Programma.Ferma();

    const BindingFlags BF = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
    static object Call(object o, string name, params object[] a)
    {
        MethodInfo m = o.GetType().GetMethods(BF).First(x => x.Name == name && x.GetParameters().Length == a.Length
            && x.GetParameters().Zip(a, (p, v) => v == null || p.ParameterType.IsInstanceOfType(v)).All(ok => ok));
        try { return m.Invoke(o, a); }
        catch (TargetInvocationException e) { throw e.InnerException; }
    }
    static T Get<T>(object o, string name) { return (T)o.GetType().GetField(name, BF).GetValue(o); }
    static IEnumerable<TreeNode> Nodi(TreeNodeCollection c) { foreach (TreeNode n in c) { yield return n; foreach (TreeNode m in Nodi(n.Nodes)) yield return m; } }
    static IEnumerable<PropertyGridItem> Righe(IEnumerable<PropertyGridItem> c) { foreach (PropertyGridItem i in c) { yield return i; foreach (PropertyGridItem j in Righe(i.Childs)) yield return j; } }

    [Fact]
    public void Altezza_baricentro_e_classe_di_servizio_del_piano()
    {
        frmMain f = Programma.Avvia();
        f.Show();
        typeof(frmMain).GetField("Glob_mode2", BF).SetValue(f, "PF");
        Call(f, "nuova_struttura_PF", "");
        clStruttura_platform_frame s = Get<clStruttura_platform_frame>(f, "struttura_platformframe");
        Call(f, "toolstrip_struttura_platformframe_ItemClicked", null, new ToolStripItemClickedEventArgs(new ToolStripButton { Tag = "IS" }));
        TreeView tv = Get<TreeView>(f, "TV1");
        var pg = Get<AxXtremePropertyGrid.AxPropertyGrid>(f, "PG1");
        Func<string, PropertyGridItem> riga = tag => Righe(pg.Categories).Single(i => (i.Tag as string ?? "").StartsWith(tag));
        Action<string, object> modifica = (tag, v) => { Call(pg, "SelectItem", riga(tag)); Call(pg, "CommitValue", riga(tag), v); };
        Action<string> seleziona = tag => tv.SelectedNode = Nodi(tv.Nodes).First(n => (string)n.Tag == tag);

        seleziona("piano-1");
        clPiano p = s.Piani.Single(x => x.numero == 1);
        modifica("h_interpiano", "300");
        modifica("Pg_espl_0", "2");
        modifica("classe_servizio", 2);
        Assert.Equal(new double[] { 3000, 2000, 2 }, new double[] { p.h_interpiano, p.Pg_espl[0], p.classe_servizio });
        // the page filled again: storey 1's top moved up with its height, and so did the storey above (GENERA's 2 storeys of 2700)
        Assert.Equal(new object[] { "300", "300" }, new[] { "h_interpiano", "h_fond" }.Select(t => riga(t).Value));
        Assert.Equal(5700, s.Piani.Single(x => x.numero == 2).h_fond);

        seleziona("filifissi-1");
        seleziona("piano-1");
        Assert.Equal(new object[] { "300", "2", 2 }, new[] { "h_interpiano", "Pg_espl_0", "classe_servizio" }.Select(t => riga(t).Value));
        f.Dispose();
    }
}
