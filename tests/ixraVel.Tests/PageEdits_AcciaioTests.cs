using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ixraVel;
using XtremePropertyGrid;
using Xunit;

// Issue 27: the "acciaio piastre" picker of a plate block's page (its index is the steel's class), edited in the grid.
public class PageEdits_AcciaioTests : IDisposable
{
    const BindingFlags BF = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
    static T F<T>(frmMain m, string nome) => (T)typeof(frmMain).GetField(nome, BF).GetValue(m);
    public void Dispose() => Programma.Ferma();

    static IEnumerable<TreeNode> Nodi(TreeNodeCollection c) { foreach (TreeNode n in c) { yield return n; foreach (TreeNode m in Nodi(n.Nodes)) yield return m; } }
    static PropertyGridItem Riga(AxXtremePropertyGrid.AxPropertyGrid pg, string tag) => pg.Categories.SelectMany(c => c.Childs).Single(i => i.Tag as string == tag);
    // the plate's gross tensile resistance Nrd,p = A fy / gM0 [kN] in the check's printout
    static double Nrd_p(clUnione u) => double.Parse(Regex.Match(u.xStampaExtra.OuterXml, @"lorda Nrd,p = ([\d.]+) kN").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);

    // BASE › acciaio-legno con 1 piastra esterna, the plate block's node, S355 picked: the block and its plate take
    // class 2, the page shows fyk 355 (again after another node and back), the check's Nrd,p grows by 355/275
    [Fact]
    public void Acciaio_piastre_scelto_nella_pagina_del_blocco()
    {
        Programma.Rispondi(DialogResult.Yes);
        using (frmMain m = Programma.Avvia())
        {
            m.Show();
            Programma.Cartella("acciaio");
            frmMain.VerificaAutomatica = true;
            F<ToolStripDropDownButton>(m, "mnu_unioni_base").DropDownItems.Cast<ToolStripItem>().First(i => (i.Tag as string) == "AL1").PerformClick();
            clUnione u = F<clUnione>(m, "UnioneGlob");
            clBloccoPiastre b = u.blocchiPiastre[0];
            double nrd = Nrd_p(u);
            Assert.Equal(200 * 8 * 275 / 1.05 / 1000, nrd, 2); // the 200 x 8 plate in S275
            var tv = F<TreeView>(m, "TV1");
            var pg = F<AxXtremePropertyGrid.AxPropertyGrid>(m, "PG1");
            Func<string, TreeNode> nodo = tag => Nodi(tv.Nodes).Single(n => n.Tag as string == tag);
            tv.SelectedNode = nodo("bloccopiastre-" + b.numero + "-" + u.numero);
            Assert.Equal("275", Convert.ToString(Riga(pg, "acciaio_piastre.fy").Value));

            PropertyGridItem it = Riga(pg, "acciaio_piastre");
            typeof(AxXtremePropertyGrid.AxPropertyGrid).GetMethod("SelectItem", BF).Invoke(pg, new object[] { it });
            typeof(AxXtremePropertyGrid.AxPropertyGrid).GetMethod("CommitValue", BF).Invoke(pg, new object[] { it, 2 });

            Assert.Equal(2, b.acciaio_piastre.classe);
            Assert.Equal(355, b.piastre[0].acciaio.fy);
            Assert.Equal("355", Convert.ToString(Riga(pg, "acciaio_piastre.fy").Value));
            Assert.Equal(nrd * 355 / 275, Nrd_p(u), 1);
            tv.SelectedNode = nodo("trave-1-" + u.numero);
            tv.SelectedNode = nodo("bloccopiastre-" + b.numero + "-" + u.numero);
            Assert.Equal(2, Riga(pg, "acciaio_piastre").Value);
            Assert.Equal("355", Convert.ToString(Riga(pg, "acciaio_piastre.fy").Value));
        }
    }
}
