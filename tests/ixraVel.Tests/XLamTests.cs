using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml;
using ixraVel;
using Xunit;
using static Programma;

// X-Lam walls (File › nuovo › connessioni pareti X-Lam › INPUT GENERICO): forces of the walls from the
// imported analysis data, connections (hold-downs, sliding connections) checked by Calcola › struttura.
public class XLamTests : IDisposable
{
    public void Dispose() => Programma.Ferma();
    static string DataDir([CallerFilePath] string p = "") => Path.Combine(Path.GetDirectoryName(p), "data");

    [Fact]
    public void Pareti_XLam_sollecitazioni_importate_e_connessioni_verificate()
    {
        var f = Programma.Avvia();
        f.Show();
        // INPUT GENERICO after its free-version notice, then GENERA from the simplified input
        typeof(frmMain).GetField("Glob_mode2", BF).SetValue(f, "XLAM");
        Call(f, "nuova_struttura_PF", "generale");
        Call(f, "toolstrip_struttura_platformframe_ItemClicked", null, new ToolStripItemClickedEventArgs(new ToolStripButton { Tag = "IS" }));
        var s = (clStruttura_platform_frame)typeof(frmMain).GetField("struttura_platformframe", BF).GetValue(f);
        // what the import of the analysis leaves: its combinations and the file of the wall forces
        // (CARICHI/SOLLECITAZIONI_XLAM, as frmImportCDS writes it from the X-Lam checks print)
        s.Combinazioni_Carico.Add(new clCombinazioneCarico { numero = 1, tipo = 1, descrizione = "SLV 1", idurata_car_min = 4 });
        File.Copy(Path.Combine(DataDir(), "xlam_soll.xml"), frmMain.fileXML_DatiImportXLAM, true);
        using (var t = new Timer { Interval = 50 })
        {
            t.Tick += (o, e) => { foreach (Form x in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name == "MessageBoxForm").ToList()) x.DialogResult = DialogResult.OK; };
            t.Start();
            Call(f, "strutturaToolStripMenuItem_Click", null, EventArgs.Empty);
        }

        clParete_PlatformFrame w = s.Pareti[0];
        Assert.Equal(2, w.tipo);
        Assert.Equal(20, Assert.Single(w.Sollecitazioni_combinate).V[0]);
        // the wall's connection data are there for the checks (no "Impossibile leggere i dati di verifica XLam")
        Assert.NotNull(w.xExtraData.SelectSingleNode("XLAM_DATA/CONNESSIONI"));
        Assert.Null(w.xVerifiche.SelectSingleNode("messaggio"));
        // sliding at the base: Vsd = 1.3 V
        var sc = (XmlElement)w.xVerifiche.SelectSingleNode("scorrimento/combinazione[@numero='1']/tratto[@numero='0']");
        Assert.Equal(26, double.Parse(sc.GetAttribute("Vsd")), 3);
        // overturning on the hold-down of the wall: min(Nrk,timber kmod/gM, Nrk,steel), instantaneous, class 1
        Assert.True(w.Nrk_thd[0] > 0 && w.Nrk_thd[1] > 0);
        var rb = (XmlElement)w.xVerifiche.SelectSingleNode("ribaltamento_pressoflessione/combinazione[@numero='1']/tratto[@numero='0']");
        Assert.Equal(Math.Min(w.Nrk_thd[0] * 1.1 / 1.5, w.Nrk_thd[1]), double.Parse(rb.GetAttribute("Nrd")), 2);
        f.Dispose();
    }

    // Forces of a wall that cannot be read (a section named 1' breaks the search of its rows): the import tells
    // the error and returns false, as its other failures do, not true as if the forces had been read.
    [Fact]
    public void Sollecitazioni_XLam_non_lette_import_fallito()
    {
        var visti = Programma.Rispondi(DialogResult.OK);
        string file = Path.GetTempFileName();
        File.WriteAllText(file, File.ReadAllText(Path.Combine(DataDir(), "xlam_soll.xml")).Replace("num=\"1\"", "num=\"1'\""));
        var w = new clParete_PlatformFrame { numero = 1 };
        var comb = new System.Collections.Generic.List<clCombinazioneCarico> { new clCombinazioneCarico { numero = 1, tipo = 1, idurata_car_min = 4 } };
        Assert.False(clFunctionsGen.parete_XLAM_importa_sollecitazioni(ref w, "", file, ref comb, true));
        Assert.Single(visti);
    }

    // The solid stretches of a 4 m wall with a door from 1000 to 2200 mm, at 50 mm: 0-1000 and 2200-4000 (the wall's end).
    [Fact]
    public void Tratti_XLam_ai_lati_della_porta()
    {
        var w = new clParete_PlatformFrame { b = 4000 };
        w.Aperture.Add(new clApertura { x = 1000, b = 1200, y = 0, h = 2100 });
        clFunctionsGen.parete_XLAM_calcola_tratti(ref w, 50);
        Assert.Equal(new[] { new[] { 0.0, 1000 }, new[] { 2200.0, 4000 } }, w.XLam.ListTratti.Select(t => new[] { t[0], t[1] }));
    }

    [Fact]
    public void Connessione_solaio_parete_XLam_salvata_e_riaperta()
    {
        var f = Programma.Avvia();
        string dir = Programma.Cartella("xlam");
        typeof(frmMain).GetField("Glob_mode2", BF).SetValue(f, "XLAM");
        Call(f, "nuova_struttura_PF", "generale");
        Call(f, "toolstrip_struttura_platformframe_ItemClicked", null, new ToolStripItemClickedEventArgs(new ToolStripButton { Tag = "IS" }));
        var s = (clStruttura_platform_frame)typeof(frmMain).GetField("struttura_platformframe", BF).GetValue(f);
        // floor on wall by angle brackets, on both sides; the wall on the floor keeps screws a X
        clconnessine_scorrimento c = s.Pareti[0].XLam.connscorr_solaio_parete;
        c.opt_arr = new[] { "viti dirette", "viti a X", "angolari" };
        c.opt = 2; c.disposizione = 2;
        s.Pareti[0].XLam.connscorr_parete_solaio.opt = 0;
        frmMain.Progetto.demo = 1; // free mode opens demo projects only (see ProjectTests)
        string p = Path.Combine(dir, "xlam.kleg");
        Call(f, "Salva_con_nome", p);
        Call(f, "apri_progetto", p, "demo");

        s = (clStruttura_platform_frame)typeof(frmMain).GetField("struttura_platformframe", BF).GetValue(f);
        clXLAM x = s.Pareti[0].XLam;
        Assert.Equal(new object[] { 2, 2, "angolari" }, new object[] { x.connscorr_solaio_parete.opt, x.connscorr_solaio_parete.disposizione, x.connscorr_solaio_parete.opt_arr[2] });
        Assert.Equal(0, x.connscorr_parete_solaio.opt);
        f.Dispose();
    }

    [Fact]
    public void Dati_connessioni_XLam_salvati_e_riaperti()
    {
        var f = Programma.Avvia();
        string dir = Programma.Cartella("xlam");
        typeof(frmMain).GetField("Glob_mode2", BF).SetValue(f, "XLAM");
        Call(f, "nuova_struttura_PF", "generale");
        Call(f, "toolstrip_struttura_platformframe_ItemClicked", null, new ToolStripItemClickedEventArgs(new ToolStripButton { Tag = "IS" }));
        var s = (clStruttura_platform_frame)typeof(frmMain).GetField("struttura_platformframe", BF).GetValue(f);
        // the wall's connection data (EXTRA_DATA/XLAM_DATA/CONNESSIONI) go with the project
        ((XmlElement)s.Pareti[0].xmlNode_get_type("scorrimento")).SetAttribute("passo", "300");
        // and so do its connection on the c.a.'s element width and edge distance (they count the anchors of a segment) and descriptions
        clconnessine_scorrimento c = s.Pareti[0].XLam.connscorr_dir_ca;
        c.value_changed_data("b_elemento", "100", "connscorr_dir_ca");
        c.value_changed_data("dist_min_bordo", "40", "connscorr_dir_ca");
        c.value_changed_data("descrizione_connessione", "angolare a taglio", "connscorr_dir_ca");
        c.value_changed_data("descrizione_ancoraggio", "ancorante chimico", "connscorr_dir_ca");
        frmMain.Progetto.demo = 1;
        string p = Path.Combine(dir, "xlam.kleg");
        Call(f, "Salva_con_nome", p);
        Call(f, "apri_progetto", p, "demo");

        s = (clStruttura_platform_frame)typeof(frmMain).GetField("struttura_platformframe", BF).GetValue(f);
        Assert.Equal("300", ((XmlElement)s.Pareti[0].xmlNode_get_type("scorrimento")).GetAttribute("passo"));
        // and stay the wall's own, so the checks can add their nodes to them
        Assert.NotNull(s.Pareti[0].xmlNode_get_type("pannelli").ParentNode);
        c = s.Pareti[0].XLam.connscorr_dir_ca;
        Assert.Equal(new object[] { 100.0, 40.0, "angolare a taglio", "ancorante chimico" }, new object[] { c.b_elemento, c.dist_min_bordo, c.descrizione_connessione, c.descrizione_ancoraggio });
        f.Dispose();
    }

    [Fact]
    public void Demo_XLam_scorrimento_dalla_connessione_della_parete_e_risultati_in_pianta()
    {
        var f = Programma.Avvia();
        Programma.Cartella("xlam");
        Call(f, "apri_progetto_demo", "xlam1");
        var s = (clStruttura_platform_frame)typeof(frmMain).GetField("struttura_platformframe", BF).GetValue(f);
        File.Delete((string)typeof(frmMain).GetField("fileXML_DatiCalcolo", BF).GetValue(f)); // none left by another computation
        var visti = Programma.Rispondi(DialogResult.OK);
        Call(f, "strutturaToolStripMenuItem_Click", null, EventArgs.Empty);

        // one storey, support "autom.": the walls stand on the c.a., by the archive's angle bracket on
        // c.a. (R2k 22.1 kN), one at each end and at most 1200 mm apart: 6 on the 6 m walls, 5 on the
        // 3.8 m one; class 1, NTC 2018: Vrd = n 22.1 kmod/gM, kmod 0.8 (medium term) and 1.1 (seismic)
        int[] n = { 6, 6, 5 };
        for (int i = 0; i < 3; i++)
            foreach (var c in new[] { Tuple.Create(1, 0.8), Tuple.Create(2, 1.1) })
            {
                var t = (XmlElement)s.Pareti[i].xVerifiche.SelectSingleNode("scorrimento/combinazione[@numero='" + c.Item1 + "']/tratto[@numero='0']");
                double vrd = n[i] * 22.1 * c.Item2 / 1.5;
                Assert.Equal(vrd, double.Parse(t.GetAttribute("Vrd")), 3);
                Assert.Equal(vrd / double.Parse(t.GetAttribute("Vsd")), double.Parse(t.GetAttribute("csic")), 2);
            }
        // the results in plan: each wall in the colour of its factors (verified: green), and no box
        // (the view's "Struttura non calcolata" among them)
        var VD1 = (AxVDProLib5.AxVDPro)typeof(frmMain).GetField("VD1", BF).GetValue(f);
        var colori = VD1.ActiveDocument.Entities.Cast<VDProLib5.vdFigure>().Where(e => e.Label != null && e.Label.StartsWith("maschio-0-")).ToDictionary(e => e.Label, e => e.PenColor.StringValue);
        Assert.Equal(new[] { "(0,200,0)", "(0,200,0)", "(0,200,0)" }, s.Pareti.Select(w => colori["maschio-0-" + w.numero]));
        Assert.Empty(visti);
        f.Dispose();
    }
}
