using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ixraVel;
using Xunit;
using static Programma;

// Projects: new ones as the File menu makes them, save and reopen of .kleg files, the demo project,
// joints imported from a saved project.
public class ProjectTests : IDisposable
{
    public void Dispose() => Programma.Ferma();

    // frmMain as Program.Main makes it; the working folder is the one the folder dialog would give
    static frmMain Avvio(out string dir)
    {
        var f = Programma.Avvia();
        dir = Programma.Cartella("prj");
        return f;
    }

    [Fact]
    public void Progetto_salvato_e_riaperto_ha_le_stesse_unioni()
    {
        string dir;
        frmMain f = Avvio(out dir);
        Call(f, "inserisci_nuova_unione", "LL1");
        Call(f, "inserisci_nuova_unione", "TT_01");
        frmMain.unioni[1].travi[0].b = 160;
        frmMain.unioni[1].gRd = 1.3;
        // free mode (Auth 0) opens demo projects only: the project carries the demo flag and is
        // opened as a demo, so the reading code runs with the licence check in force
        frmMain.Progetto.demo = 1;
        string p = Path.Combine(dir, "p.kleg"), q = Path.Combine(dir, "q.kleg");
        frmMain.Progetto.filename = p;
        Call(f, "Salva_progetto");
        Call(f, "Salva_con_nome", q);
        frmMain.unioni[1].travi[0].b = 999;

        Call(f, "apri_progetto", p, "demo");
        Assert.Equal(new[] { "1 LL1", "2 TT_01" }, frmMain.unioni.Select(u => u.numero + " " + u.tipo));
        Assert.Equal(160, frmMain.unioni[1].travi[0].b);
        // the joint's overstrength factor comes back with its fraction
        Assert.Equal(1.3, frmMain.unioni[1].gRd);
        // recent projects: the opened one first, then the one saved before it, each once
        var recenti = Get<ToolStripMenuItem>(f, "progettiRecentiToolStripMenuItem").DropDownItems.Cast<ToolStripItem>().Where(i => i.Available).Select(i => i.Text).ToList();
        Assert.Equal(new[] { p, q }, recenti.Take(2));
        Assert.Single(recenti, p);
        f.Dispose();
    }

    [Fact]
    public void Nuove_strutture_come_dal_menu()
    {
        string dir;
        // File › nuovo progetto › struttura platform-frame / blockhaus, after the folder dialog
        foreach (string tipo in new[] { "PF", "BH" })
        {
            frmMain f = Avvio(out dir);
            typeof(frmMain).GetField("Glob_mode2", BF).SetValue(f, tipo);
            Call(f, "nuova_struttura_PF", "");
            var s = Get<clStruttura_platform_frame>(f, "struttura_platformframe");
            Assert.Equal("struttura_PF", Get<string>(f, "Glob_mode"));
            Assert.Equal(tipo == "PF" ? 0 : 1, s.tipo);
            Assert.NotEmpty(s.archivio_pareti);
            // the new project's sheet (A0) is kept in the project the structure uses
            Assert.Equal(1, frmMain.Progetto.settings.tavole_dxf_formato);
            // the log walls take the first section of the log archive
            if (tipo == "BH") Assert.Equal(80, s.archivio_pareti[0].loghouse.sezione.b);
            f.Dispose();
        }
    }

    [Fact]
    public void Progetto_demo_XLam()
    {
        string dir;
        frmMain f = Avvio(out dir);
        Call(f, "apri_progetto_demo", "xlam1");
        var s = Get<clStruttura_platform_frame>(f, "struttura_platformframe");
        Assert.Equal(new object[] { 2, "generale", 1 }, new object[] { s.tipo, s.tag, frmMain.Progetto.demo });
        // one storey with its X-Lam walls; Calcola › struttura reads their forces (the analysis data
        // kept in the project) and checks their connections
        Assert.Single(s.Piani);
        Assert.InRange(s.Pareti.Count, 2, 3);
        Programma.Rispondi(DialogResult.OK);
        Call(f, "strutturaToolStripMenuItem_Click", null, EventArgs.Empty);
        foreach (clParete_PlatformFrame w in s.Pareti)
        {
            Assert.Equal(new object[] { 2, 1, 2 }, new object[] { w.tipo, w.piano, w.Sollecitazioni_combinate.Count });
            // sliding of the wall on its connectors and overturning on its hold-down, for each combination
            Assert.Equal(2, w.xVerifiche.SelectNodes("scorrimento/combinazione/tratto[@Vsd > 0 and @csic]").Count);
            Assert.Equal(2, w.xVerifiche.SelectNodes("ribaltamento_pressoflessione/combinazione/tratto[@Nrd > 0 and @csic]").Count);
        }
        f.Dispose();
    }

    [Fact]
    public void Import_unioni_da_un_progetto_salvato()
    {
        string dir;
        frmMain f = Avvio(out dir);
        Call(f, "inserisci_nuova_unione", "LL1");
        string orig = Path.Combine(dir, "orig.kleg");
        Call(f, "Salva_con_nome", orig);
        Call(f, "inserisci_nuova_unione", "TT_01");

        // Importa › unioni da altro progetto: the import form opens on its help page
        Call(f, "importa_unioni");
        Form fi = Application.OpenForms.Cast<Form>().First(x => x is frmImportProgetto);
        // the form's tag: the source project, then each checked joint "u" + number
        int n = clFunctionsGen.importa_unioni_da_progetto(ref frmMain.unioni, ref frmMain.Progetto, orig + "|u1|");
        Assert.Equal(1, n);
        Assert.Equal(new[] { "1 LL1", "2 TT_01", "3 LL1" }, frmMain.unioni.Select(u => u.numero + " " + u.tipo));
        fi.Dispose();
        f.Dispose();
    }

    // A load outlined by points keeps them when it is copied (its own save and read): the left
    // points, with negative ordinate and side -1, too
    [Fact]
    public void Sovraccarico_per_punti_copiato_con_i_punti_a_sinistra()
    {
        var a = new clSovraccarico { geom_da_punti = 1 };
        a.ListPt = new System.Collections.Generic.List<double[]> { new double[] { 0, 500, 1 }, new double[] { 3000, 500, 1 },
            new double[] { 3000, -400, -1 }, new double[] { -200, -400, -1 } };
        var b = new clSovraccarico();
        var doc = new XmlDocument();
        b.copia_da_sovraccarico(a, ref doc);
        Assert.Equal(a.ListPt, b.ListPt);
    }

    // A timber roof read from its node takes its ridge and purlin beams from the "trave" children
    [Fact]
    public void Copertura_legno_letta_con_colmo_e_arcareccio()
    {
        var doc = new XmlDocument();
        XmlNode x = doc.CreateElement("CoperturaLegno");
        foreach (string n in ("numero descrizione capriata_passo capriata_esiste capriate_numero spingente pareteIn pareteFin larghezza lunghezza H " +
            "dxIn_capriata dz arcarecci_passo arcarecci_sporgenza arcarecci_numero_sx arcarecci_numero_dx arcarecci_numero arcarecci_dxin colorIndex " +
            "colorbylayer colorTransparency Peso sovr_pemanente sovr_add_conc sovr_NCatCar sovr_neve sovr_var sovr_var_psi ecc_appoggio L_appoggio " +
            "massa_sismica alfadx alfasx Lfalda_dx Lfalda_sx").Split(' '))
            x.AppendChild(doc.CreateElement(n)).InnerText = n == "colorbylayer" ? "False" : "1";
        x.AppendChild(new clTrave { nome = "colmo", b = 160 }.xml_write(ref doc));
        x.AppendChild(new clTrave { nome = "arcareccio", b = 80 }.xml_write(ref doc));
        var c = new clCoperturaLegno();
        c.xml_read(x);
        Assert.Equal(new[] { 160.0, 80 }, new[] { c.colmo.b, c.arcareccio.b });
    }

    // A concrete material read from its node keeps its law (parabola-rectangle, compression only, fcd 20 reached at
    // eps1 0.002): sigma at a strain of -0.001 is 15; the node of an older file, without those elements, keeps the
    // elastic defaults (E·eps)
    [Fact]
    public void Materiale_cls_letto_con_la_sua_legge()
    {
        var doc = new XmlDocument();
        XmlNode x = doc.CreateElement("materiale");
        foreach (string n in "numero tipo classe_legno classi_acciaio classe gamma E".Split(' '))
            x.AppendChild(doc.CreateElement(n)).InnerText = n == "E" ? "30000" : "1";
        var vecchio = new clMaterialeAste();
        vecchio.xml_read(x);
        Assert.Equal(-30, vecchio.sigma(-0.001), 9);
        foreach (var v in new[] { ("fcd", 20.0), ("eps1", 0.002), ("epsu", 0.0035), ("comportamento", 2), ("trazione_compressione", 1) })
            x.AppendChild(doc.CreateElement(v.Item1)).InnerText = v.Item2.ToString();
        var cls = new clMaterialeAste();
        cls.xml_read(x);
        Assert.Equal(new[] { 15.0, 20, 0 }, new[] { cls.sigma(-0.001), cls.sigma(-0.003), cls.sigma(0.001) }.Select(s => Math.Round(s, 9)));
    }
}
