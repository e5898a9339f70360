using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ixraVel;
using Xunit;

// Start-up as Program.Main does it: the main window opens in free mode, its top menus are built and wired.
public class StartTests
{
    [Fact]
    public void Avvio_senza_licenza_apre_la_finestra_in_modalita_free()
    {
        var main = Programma.Avvia();
        main.Show();
        Application.DoEvents();
        Assert.Equal(0, frmMain.Auth);
        Assert.EndsWith("demo (FREE)", main.Text);

        var menu = (MenuStrip)main.Controls.Find("menuStrip1", true)[0];
        Func<ToolStripItemCollection, string, ToolStripMenuItem> voce = (items, testo) => items.OfType<ToolStripMenuItem>().First(i => i.Text == testo);
        Assert.NotEmpty(voce(menu.Items, "Stampa").DropDownItems);
        Assert.NotEmpty(voce(menu.Items, "Licenza").DropDownItems);

        // Archivio > materiali rebuilds the tree on the timber archive read at start-up
        voce(voce(menu.Items, "Archivio").DropDownItems, "materiali").PerformClick();
        var tv = (TreeView)main.Controls.Find("TV1", true)[0];
        Assert.Equal("Archivio legno", tv.Nodes[0].Text);
        Assert.NotEmpty(frmMain.ArchivioMaterialeLegno);
        Assert.Equal(frmMain.ArchivioMaterialeLegno.Count, tv.Nodes[0].Nodes.Count);
        main.Close();
    }
}
