using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ixraVel;
using XtremePropertyGrid;
using Xunit;

// Issue 27: a joint's "stampe, prescr. e note" page (BASE › acciaio-legno con 1 piastra esterna) and the
// "dati verifica fuoco" page of a beam on supports (EXTRA › travi), edited in the grid as a person does.
public class PageEdits_NoteFuocoTests : IDisposable
{
    public void Dispose() => Programma.Ferma();

    const BindingFlags BF = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
    static T F<T>(object o, string nome) => (T)o.GetType().GetField(nome, BF).GetValue(o);
    static IEnumerable<TreeNode> Nodi(TreeNodeCollection c) { foreach (TreeNode n in c) { yield return n; foreach (TreeNode m in Nodi(n.Nodes)) yield return m; } }
    // the tree node tagged nodo selected: its page in the grid
    static AxXtremePropertyGrid.AxPropertyGrid Pagina(frmMain m, string nodo)
    {
        F<TreeView>(m, "TV1").SelectedNode = Nodi(F<TreeView>(m, "TV1").Nodes).First(n => (n.Tag as string) == nodo);
        return F<AxXtremePropertyGrid.AxPropertyGrid>(m, "PG1");
    }
    static PropertyGridItem Riga(AxXtremePropertyGrid.AxPropertyGrid pg, string tag) => pg.Categories.SelectMany(c => c.Childs).Single(i => i.Tag as string == tag);
    // a person's edit: the row picked, its value typed
    static void Modifica(AxXtremePropertyGrid.AxPropertyGrid pg, string tag, object valore)
    {
        typeof(AxXtremePropertyGrid.AxPropertyGrid).GetMethod("SelectItem", BF).Invoke(pg, new object[] { Riga(pg, tag) });
        typeof(AxXtremePropertyGrid.AxPropertyGrid).GetMethod("CommitValue", BF).Invoke(pg, new object[] { Riga(pg, tag), valore });
    }

    [Fact]
    public void Stampa_unica_del_giunto_e_treq_della_trave_su_appoggi()
    {
        var visti = Programma.Rispondi(DialogResult.OK);
        using (frmMain m = Programma.Avvia())
        {
            m.Show();
            Programma.Cartella("notefuoco");
            // the joint's notes page: "stampa unica" NO and render WIRE, kept after another node and back
            F<ToolStripDropDownButton>(m, "mnu_unioni_base").DropDownItems.Cast<ToolStripItem>().First(i => (i.Tag as string) == "AL1").PerformClick();
            clUnione u = F<clUnione>(m, "UnioneGlob");
            string note = "note_unione-" + u.numero + "-" + u.numero;
            Modifica(Pagina(m, note), "stampa_relazione", 0);
            Modifica(Pagina(m, note), "default_Vis3D_render", 2);
            Assert.Equal(0, u.stampa_relazione);
            Assert.Equal("WIRE", u.default_Vis3D_render);
            Pagina(m, "dati_generali_unione-" + u.numero + "-" + u.numero);
            Assert.Equal(0, Riga(Pagina(m, note), "stampa_relazione").Value);
            Assert.Equal(2, Riga(Pagina(m, note), "default_Vis3D_render").Value);

            // the beam on supports' fire page: R60 and the top face not exposed; the fire check reads them
            F<ToolStripMenuItem>(m, "menuVerificaTraveAppoggi").PerformClick();
            clTrave t = frmMain.asta_legno_glob; // the beam added
            string fuoco = "traveDataFuoco-" + t.numero + "-9999";
            Modifica(Pagina(m, fuoco), "fuoco_treq", "60");
            Modifica(Pagina(m, fuoco), "fuoco_esposizione_lato|0", -1);
            Assert.Equal(60, t.fuoco_treq);
            Assert.Equal(-1, t.fuoco_esposizione_lato[0]);
            F<ToolStripButton>(m, "tsbVerificaUnione").PerformClick();
            // charring 0.7·60 + 7 = 49 mm on three faces of 200 x 300: 102 x 251
            Assert.Contains("b_rid=102;h_rid=251;", File.ReadAllText(t.filename_dati_verifica_trave_fuoco));
            Pagina(m, "trave-" + t.numero + "-9999");
            Assert.Equal("60", Riga(Pagina(m, fuoco), "fuoco_treq").Value);
            Assert.Equal(-1.0, Convert.ToDouble(Riga(Pagina(m, fuoco), "fuoco_esposizione_lato|0").Value));
            Assert.DoesNotContain("dati", visti); // no edit refused
        }
    }
}
