using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ixraVel;
using Xunit;

// Start-up as Program.Main does it: the main window opens in free mode, its top menus are built and wired.
public class StartTests : IDisposable
{
    public void Dispose() => Programma.Ferma();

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

    static ToolStripMenuItem Voce(ToolStripItemCollection items, string testo) { return items.OfType<ToolStripMenuItem>().First(i => i.Text == testo); }

    // Impostazioni › grafica: the text heights typed there are read back by the next start
    [Fact]
    public void Altezze_testi_grafica_dopo_il_riavvio()
    {
        var main = Programma.Avvia();
        main.Show();
        var menu = (MenuStrip)main.Controls.Find("menuStrip1", true)[0];
        Voce(Voce(menu.Items, "Impostazioni").DropDownItems, "grafica").PerformClick();
        var fs = Application.OpenForms.OfType<frmSettings>().Single();
        ((NumericUpDown)typeof(frmSettings).GetField("numH1main", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fs)).Value = 75;
        ((Button)fs.Controls.Find("btnOK", true)[0]).PerformClick();
        Assert.Equal(75, frmMain.Progetto.settings.dxf_text_H1_main);
        main.Close();

        main = Programma.Avvia();
        Assert.Equal(75, frmMain.Progetto.settings.dxf_text_H1_main);
        main.Dispose();
        File.Delete(Path.Combine(Application.StartupPath, "config.xml")); // the next tests start as a fresh install
    }
    // Archivio › viti WT › aggiungi nuovo: the new screw, made from the archive's std element and its
    // diameter edited in the grid, is in the archive's tree, in the screw list and with its diameter at the next start
    [Fact]
    public void Vite_WT_aggiunta_dopo_il_riavvio()
    {
        string archivio = Path.Combine(Application.StartupPath, "files", "ArchivioComponenti.xml");
        var visti = Programma.Rispondi(DialogResult.OK);
        var main = Programma.Avvia();
        var menu = (MenuStrip)main.Controls.Find("menuStrip1", true)[0];
        Voce(Voce(menu.Items, "Archivio").DropDownItems, "viti WT a doppio filetto").PerformClick();
        var tv = (TreeView)main.Controls.Find("TV1", true)[0];
        tv.SelectedNode = tv.Nodes.Find("aggiungi nuovo ...", true).Single();
        var pg = (AxXtremePropertyGrid.AxPropertyGrid)main.Controls.Find("PG1", true)[0];
        Assert.Equal("archiviocomponente|VITI_WT-viteWT_1", pg.Tag);
        // its diameter typed in the grid (8 in the std element)
        typeof(AxXtremePropertyGrid.AxPropertyGrid).GetMethod("CommitValue", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pg, new object[] { pg.FindItem("d [mm]"), "10" });
        main.Dispose();

        main = Programma.Avvia();
        menu = (MenuStrip)main.Controls.Find("menuStrip1", true)[0];
        Voce(Voce(menu.Items, "Archivio").DropDownItems, "viti WT a doppio filetto").PerformClick();
        tv = (TreeView)main.Controls.Find("TV1", true)[0];
        Assert.Equal("archivio_componenti_VITI_WT|viteWT_1", tv.Nodes.Find("nuova vite WT", true).Single().Tag);
        Assert.Equal(new[] { "viteWT_1 nuova vite WT" }, frmMain.Archivio_Viti_WT_List.Select(v => v[1] + " " + v[2]));
        tv.SelectedNode = tv.Nodes.Find("nuova vite WT", true).Single();
        pg = (AxXtremePropertyGrid.AxPropertyGrid)main.Controls.Find("PG1", true)[0];
        Assert.Equal("10", pg.FindItem("d [mm]").Value);
        Assert.Empty(visti);
        main.Dispose();
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "files", "ArchivioComponenti.xml"), archivio, true);
    }

    // The program's file dialog answered as it opens: OK on the file given, or Cancel where none is given.
    static Timer Dialogo(string file)
    {
        var t = new Timer { Interval = 50 };
        t.Tick += (s, e) =>
        {
            foreach (Form d in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name == "DialogForm").ToList())
            {
                var fd = (FileDialog)d.GetType().GetField("owner", Programma.BF).GetValue(d);
                if (file != null) ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Programma.BF).GetValue(fd)).Text = file;
                ((Button)typeof(FileDialog).GetField(file == null ? "cancelButton" : "openSaveButton", Programma.BF).GetValue(fd)).PerformClick();
            }
        };
        t.Start();
        return t;
    }

    // test › extra › read dxf on the shipped demo/saldatura2004.dxf, three polylines: every entity listed by its type, none taken for a block
    [Fact]
    public void Read_dxf_elenca_le_entita()
    {
        var visti = Programma.Rispondi(DialogResult.OK);
        var main = Programma.Avvia();
        main.Show();
        using (Dialogo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "demo", "saldatura2004.dxf")))
            Programma.Call(main, "readDxfToolStripMenuItem_Click", null, EventArgs.Empty);
        var VD2 = Programma.Get<AxVDProLib5.AxVDPro>(main, "VD2");
        string testo = Programma.Get<RichTextBox>(main, "RTB_report").Text;
        Assert.Empty(visti);
        Assert.True(VD2.ActiveDocument.Entities.Count > 0);
        Assert.Equal(VD2.ActiveDocument.Entities.Cast<VDProLib5.vdFigure>().Select(x => " - ent : " + x.Type + " "),
            testo.Substring(testo.IndexOf("ENTITIES")).Split('\n').Where(l => l.StartsWith(" - ent")));
        main.Dispose();
    }

    // Load combinations (frmData) › esporta in formato csv, its save dialog cancelled: no file written; given a name, that file
    [Fact]
    public void Combinazioni_export_csv()
    {
        string dir = Programma.Cartella("export"), cwd = Environment.CurrentDirectory;
        var d = new frmData { modo = "combinazioni_carico" };
        d.Condizioni_Carico.Add(new clCondizioneCarico { numero = 1, descrizione = "G1" });
        d.Combinazioni_Carico.Add(new clCombinazioneCarico { numero = 1, descrizione = "SLU", coeff_comb = new[] { 1.3 } });
        try
        {
            Environment.CurrentDirectory = dir;
            using (Dialogo(null))
                Programma.Call(d, "MsbottonMenuDropDownItemClicked", null, new ToolStripItemClickedEventArgs(new ToolStripMenuItem { Tag = "combinazioni_export" }));
        }
        finally { Environment.CurrentDirectory = cwd; }
        Assert.Empty(Directory.GetFiles(dir));
        using (Dialogo(Path.Combine(dir, "c.csv")))
            Programma.Call(d, "MsbottonMenuDropDownItemClicked", null, new ToolStripItemClickedEventArgs(new ToolStripMenuItem { Tag = "combinazioni_export" }));
        Assert.Equal(new[] { ";1;", "G1;" + 1.3 + ";" }, File.ReadAllLines(Path.Combine(dir, "c.csv")));
    }

    // Load combinations (frmData) › importa da csv, then the window closed: the save prompt comes, and its Yes hands the imported combinations to the program
    [Fact]
    public void Combinazioni_import_csv_poi_chiusura()
    {
        string dir = Programma.Cartella("import");
        File.WriteAllLines(Path.Combine(dir, "c.csv"), new[] { ";1;2;", "G1;1.3;1;" });
        var visti = Programma.Rispondi(DialogResult.OK, "warning");
        var d = new frmData { modo = "combinazioni_carico" };
        d.Condizioni_Carico.Add(new clCondizioneCarico { numero = 1, descrizione = "G1" });
        d.Combinazioni_Carico.Add(new clCombinazioneCarico { numero = 1, descrizione = "SLU", coeff_comb = new[] { 1.0 } });
        object salvate = null;
        d.CommunicateEvent += (a, t, o) => { if (t == "combinazioni") salvate = o; };
        d.Show();
        using (Dialogo(Path.Combine(dir, "c.csv")))
            Programma.Call(d, "MsbottonMenuDropDownItemClicked", null, new ToolStripItemClickedEventArgs(new ToolStripMenuItem { Tag = "combinazioni_import" }));
        d.Close();
        Assert.Contains("warning", visti);
        Assert.Equal(new[] { 1.3, 1 }, ((System.Collections.Generic.List<clCombinazioneCarico>)salvate).Select(c => c.coeff_comb[0]));
    }
}
