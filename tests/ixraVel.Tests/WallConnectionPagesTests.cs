using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ixraVel;
using Xunit;

// A wall's "connessioni" page: its hold-down and the other parts its checks read, edited as a person does,
// then the structure computed again (Calcola › struttura).
public class WallConnectionPagesTests : IDisposable
{
    public void Dispose() => Programma.Ferma();

    const BindingFlags BF = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

    static object Call(object ob, string name, params object[] a)
    {
        MethodInfo m = ob.GetType().GetMethods(BF).First(x => x.Name == name && x.GetParameters().Length == a.Length
            && x.GetParameters().Zip(a, (p, v) => v == null || p.ParameterType.IsInstanceOfType(v)).All(ok => ok));
        try { return m.Invoke(ob, a); }
        catch (TargetInvocationException e) { throw e.InnerException; }
    }
    static T Get<T>(object ob, string name) { return (T)ob.GetType().GetField(name, BF).GetValue(ob); }

    // New platform-frame structure from the simplified input (10 x 6 m, GENERA), with the demo's snow and
    // wind data; "parete n.1" selected in the tree, then its drop-down "connessioni".
    static frmMain Connessioni_parete_1(out clParete_PlatformFrame w)
    {
        var f = Programma.Avvia();
        f.Show();
        typeof(frmMain).GetField("Glob_mode2", BF).SetValue(f, "PF");
        Call(f, "nuova_struttura_PF", "");
        var s = Get<clStruttura_platform_frame>(f, "struttura_platformframe");
        s.IS_dimX = 10;
        s.IS_dimY = 6;
        Call(f, "toolstrip_struttura_platformframe_ItemClicked", null, new ToolStripItemClickedEventArgs(new ToolStripButton { Tag = "IS" }));
        s.imposta_vento_neve_demo(ref frmMain.Progetto);
        TreeView tv = Get<TreeView>(f, "TV1");
        tv.SelectedNode = tv.Nodes.Find("parete 1", true).Single(x => (string)x.Tag == "paretePF-1");
        w = s.Pareti[0];
        Call(f, "msTVTop_ItemClicked", null, new ToolStripItemClickedEventArgs(Get<ToolStripMenuItem>(f, "msTVTop3")));
        return f;
    }

    // A person's edit: the row (of the category, by its tag) clicked, then its value changed (the grid raises ValueChanged).
    static void Scrivi(frmMain f, string categoria, string riga, object valore)
    {
        var pg = Get<AxXtremePropertyGrid.AxPropertyGrid>(f, "PG1");
        var it = pg.Categories.Single(c => c.Caption == categoria).Childs.Single(i => (string)i.Tag == riga);
        Call(pg, "SelectItem", it);
        Call(pg, "CommitValue", it, valore);
    }

    static double Nrd(clParete_PlatformFrame w)
    {
        var r = (XmlElement)w.xVerifiche.SelectSingleNode("ribaltamento_pressoflessione/combinazione[@numero='1']");
        return double.Parse(r.GetAttribute("Nrd_thd"));
    }

    [Fact]
    public void Holdown_su_due_lati_raddoppia_Nrd()
    {
        frmMain f = Connessioni_parete_1(out clParete_PlatformFrame w);
        // the page: the hold-down (its builder) and its connectors (theirs, tags apart by a prefix)
        var pg = Get<AxXtremePropertyGrid.AxPropertyGrid>(f, "PG1");
        Assert.Equal("paretePF-1-connessioni", pg.Tag);
        Assert.Equal(w.Blocco_HoldDown.descrizione, pg.Categories.Single(c => c.Caption == "dati generali connessione").Childs.Single(i => i.Caption == "descrizione").Value);
        Assert.Equal("dist. a4 [mm]", pg.Categories.Single(c => c.Caption == "connettori holdown - numero e disposizione").Childs.Single(i => (string)i.Tag == "connettore_holdown:dist_a4").Caption);

        // the wall without its tie-down plate (the generated walls all have posizione_H 1, where a tie-down plate
        // takes the overturning): its hold-down does; one angle, then two
        Scrivi(f, "tie-down", "campo|0|esiste", "0");
        Scrivi(f, "holdown", "angolare_disposizione", 0);
        Call(f, "strutturaToolStripMenuItem_Click", null, EventArgs.Empty);
        double n1 = Nrd(w);
        Call(f, "msTVTop_ItemClicked", null, new ToolStripItemClickedEventArgs(Get<ToolStripMenuItem>(f, "msTVTop3")));
        Scrivi(f, "holdown", "angolare_disposizione", 1);
        Assert.Equal(1, w.Blocco_HoldDown.angolare_disposizione);
        Call(f, "strutturaToolStripMenuItem_Click", null, EventArgs.Empty);
        Assert.True(n1 > 0);
        Assert.Equal(2 * n1, Nrd(w), 2);
        f.Dispose();
    }

    [Fact]
    public void Distanza_a4_del_holdown_digitata()
    {
        frmMain f = Connessioni_parete_1(out clParete_PlatformFrame w);
        Call(f, "strutturaToolStripMenuItem_Click", null, EventArgs.Empty);
        Assert.Equal(0, w.status_verifica_distanze_hold); // a4 = 0 < a4 min 20 mm
        Call(f, "msTVTop_ItemClicked", null, new ToolStripItemClickedEventArgs(Get<ToolStripMenuItem>(f, "msTVTop3")));
        Scrivi(f, "connettori holdown - numero e disposizione", "connettore_holdown:dist_a4", "40");
        Assert.Equal(40, w.connettore_holdown.dist_a4);
        Call(f, "strutturaToolStripMenuItem_Click", null, EventArgs.Empty);
        Assert.True(w.status_verifica_distanze_hold > 0);
        f.Dispose();
    }
}
