using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ixraVel;
using XtremePropertyGrid;
using Xunit;
using static Programma;

// The pages of a wall, of a wall type and of the structure's component archives, on a new platform-frame
// structure (File › nuovo progetto › struttura platform-frame, input semplificato 10 x 6 m › GENERA):
// "geometria" and "connessioni" of the tree strip's drop-downs, the archives' items; edited in the grid as a
// person does, then the structure computed again (Calcola › struttura).
public class WallPagesTests : IDisposable
{
    public void Dispose() => Programma.Ferma();

    static frmMain Struttura(out clStruttura_platform_frame s)
    {
        var f = Programma.Avvia();
        f.Show();
        typeof(frmMain).GetField("Glob_mode2", BF).SetValue(f, "PF");
        Call(f, "nuova_struttura_PF", "");
        s = Get<clStruttura_platform_frame>(f, "struttura_platformframe");
        s.IS_dimX = 10;
        s.IS_dimY = 6;
        Call(f, "toolstrip_struttura_platformframe_ItemClicked", null, new ToolStripItemClickedEventArgs(new ToolStripButton { Tag = "IS" }));
        return f;
    }

    // the tree node tagged nodo selected, then an item of its strip's "geometria" drop-down clicked
    static AxXtremePropertyGrid.AxPropertyGrid Pagina(frmMain f, string nodo, string voce)
    {
        TreeView tv = Get<TreeView>(f, "TV1");
        tv.SelectedNode = Nodi(tv.Nodes).Single(n => (string)n.Tag == nodo);
        Call(f, voce + "ToolStripMenuItem_Click", null, EventArgs.Empty);
        return Get<AxXtremePropertyGrid.AxPropertyGrid>(f, "PG1");
    }
    // "parete n.1" selected in the tree, then its drop-down "connessioni"
    static clParete_PlatformFrame Connessioni_parete_1(frmMain f, clStruttura_platform_frame s)
    {
        TreeView tv = Get<TreeView>(f, "TV1");
        tv.SelectedNode = tv.Nodes.Find("parete 1", true).Single(x => (string)x.Tag == "paretePF-1");
        Connessioni(f);
        return s.Pareti[0];
    }
    static void Connessioni(frmMain f) { Call(f, "msTVTop_ItemClicked", null, new ToolStripItemClickedEventArgs(Get<ToolStripMenuItem>(f, "msTVTop3"))); }
    static PropertyGridItem Riga(AxXtremePropertyGrid.AxPropertyGrid pg, string tag) { return pg.Categories.SelectMany(c => c.Childs).Single(i => i.Tag as string == tag); }
    // a person's edit: the row picked, its value typed
    static void Modifica(AxXtremePropertyGrid.AxPropertyGrid pg, string tag, object valore)
    {
        PropertyGridItem it = Riga(pg, tag);
        Call(pg, "SelectItem", it);
        Call(pg, "CommitValue", it, valore);
    }
    static void Modifica(frmMain f, string tag, object valore) { Modifica(Get<AxXtremePropertyGrid.AxPropertyGrid>(f, "PG1"), tag, valore); }
    static void Calcola(frmMain f)
    {
        Programma.Rispondi(DialogResult.OK);
        Call(f, "strutturaToolStripMenuItem_Click", null, EventArgs.Empty);
    }

    [Fact]
    public void Pannello_della_parete_tipo()
    {
        clStruttura_platform_frame s;
        frmMain f = Struttura(out s);
        s.imposta_vento_neve_demo(ref frmMain.Progetto);
        Calcola(f);
        List<clParete_PlatformFrame> pareti = s.Pareti.Where(w => w.num_archivio_std == 1).ToList();
        double[] Vrk = pareti.Select(w => w.Vrk_parete).ToArray();
        Assert.Contains(Vrk, v => v > 0);

        // "1. parete tipo" › geometria › pannello: its sheathing (OSB) and the sheathing's nail
        var pg = Pagina(f, "parete_tipo-1", "ms12");
        clParete_PlatformFrame tipo = s.archivio_pareti.Single(p => p.numero == 1);
        Assert.Equal(new[] { "pannello parete 1", "legno pannello", "dati connettore " }, pg.Categories.Take(3).Select(c => c.Caption));
        Assert.Equal(tipo.legno_pannello.classe, Riga(pg, "campo|1|classe").Value);
        Assert.Equal(tipo.chiodo.dist_a1.ToString(), Riga(pg, "chiodo.dist_a1").Value);

        // the nails' spacing doubled: the walls of type 1 resist 1.2 FvRk l / spacing, half as much
        Modifica(pg, "chiodo.dist_a1", (2 * tipo.chiodo.dist_a1).ToString());
        Calcola(f);
        for (int i = 0; i < pareti.Count; i++) Assert.Equal(Vrk[i] / 2, pareti[i].Vrk_parete, 6);

        // "1. parete tipo" › duplica: the archive keeps the copy, with its own number and the nails' spacing
        Call(f, "contextMenuStripTV_ClickedItem", null, new ToolStripItemClickedEventArgs(new ToolStripButton { Tag = "parete_tipo_Duplica-1" }));
        clParete_PlatformFrame copia = s.archivio_pareti.Last();
        Assert.Equal(s.archivio_pareti.Count, s.archivio_pareti.Select(p => p.numero).Distinct().Count());
        Assert.Equal("parete tipo " + copia.numero, copia.descrizione);
        Assert.Equal(copia.numero, copia.num_archivio_std);
        Assert.Equal(tipo.chiodo.dist_a1, copia.chiodo.dist_a1);
        f.Dispose();
    }

    [Fact]
    public void Aperture_della_parete()
    {
        clStruttura_platform_frame s;
        frmMain f = Struttura(out s);
        clParete_PlatformFrame w = s.Pareti.Single(p => p.numero == 1);
        var pg = Pagina(f, "paretePF-1", "ms14");
        Assert.Equal(w.Aperture.Select(a => a.b.ToString()), w.Aperture.Select((a, i) => Riga(pg, "campo|" + i + "|b").Value));

        // a width typed there: the hole cut in the wall's panel in the 3D view is that wide
        double x = w.Aperture[0].x, b = w.Aperture[0].b;
        Modifica(pg, "campo|0|b", "1500");
        var blk = Get<AxVDProLib5.AxVDPro>(f, "VD2").ActiveDocument.Blocks.FindName(w.blk3Dname);
        var V = (double[,])blk.Cast<VDProLib5.vdFigure>().OfType<VDProLib5.vdPolyface>().Single(p => p.LayerName == "pannelli").VertexList;
        var X = Enumerable.Range(0, V.GetLength(0)).Select(i => V[i, 0]).ToList();
        Assert.Contains(x + 1500, X);
        Assert.DoesNotContain(x + b, X);
        f.Dispose();
    }

    [Fact]
    public void Chiodatura_della_parete_tipo_nel_progetto_riaperto()
    {
        clStruttura_platform_frame s;
        frmMain f = Struttura(out s);
        Modifica(Pagina(f, "parete_tipo-1", "ms12"), "chiodo.dist_a1", "160");
        // saved and opened again (free mode opens demo projects only: the project carries the demo flag)
        string p = Path.Combine(Programma.Cartella("pareti"), "pf.kleg");
        frmMain.Progetto.demo = 1;
        Call(f, "Salva_con_nome", p);
        Call(f, "apri_progetto", p, "demo");
        s = Get<clStruttura_platform_frame>(f, "struttura_platformframe");
        Assert.NotEmpty(s.Pareti);
        Assert.All(s.Pareti, w => Assert.Equal(160, w.chiodo.dist_a1));
        f.Dispose();
    }

    static double Nrd(clParete_PlatformFrame w)
    {
        var r = (XmlElement)w.xVerifiche.SelectSingleNode("ribaltamento_pressoflessione/combinazione[@numero='1']");
        return double.Parse(r.GetAttribute("Nrd_thd"));
    }

    [Fact]
    public void Holdown_su_due_lati_raddoppia_Nrd()
    {
        frmMain f = Struttura(out clStruttura_platform_frame s);
        s.imposta_vento_neve_demo(ref frmMain.Progetto);
        clParete_PlatformFrame w = Connessioni_parete_1(f, s);
        // the page: the hold-down (its builder) and its connectors (theirs, tags apart by a prefix)
        var pg = Get<AxXtremePropertyGrid.AxPropertyGrid>(f, "PG1");
        Assert.Equal("paretePF-1-connessioni", pg.Tag);
        Assert.Equal(w.Blocco_HoldDown.descrizione, Riga(pg, "descrizione").Value);
        Assert.Equal("dist. a4 [mm]", Riga(pg, "connettore_holdown:dist_a4").Caption);

        // the wall without its tie-down plate (the generated walls all have posizione_H 1, where a tie-down plate
        // takes the overturning): its hold-down does; one angle, then two
        Modifica(f, "campo|0|esiste", "0");
        Modifica(f, "angolare_disposizione", 0);
        Calcola(f);
        double n1 = Nrd(w);
        Connessioni(f);
        Modifica(f, "angolare_disposizione", 1);
        Assert.Equal(1, w.Blocco_HoldDown.angolare_disposizione);
        Calcola(f);
        Assert.True(n1 > 0);
        Assert.Equal(2 * n1, Nrd(w), 2);
        f.Dispose();
    }

    [Fact]
    public void Distanza_a4_del_holdown_digitata()
    {
        frmMain f = Struttura(out clStruttura_platform_frame s);
        s.imposta_vento_neve_demo(ref frmMain.Progetto);
        clParete_PlatformFrame w = Connessioni_parete_1(f, s);
        Calcola(f);
        Assert.Equal(0, w.status_verifica_distanze_hold); // a4 = 0 < a4 min 20 mm
        Connessioni(f);
        Modifica(f, "connettore_holdown:dist_a4", "40");
        Assert.Equal(40, w.connettore_holdown.dist_a4);
        Calcola(f);
        Assert.True(w.status_verifica_distanze_hold > 0);
        f.Dispose();
    }

    // The steel sill beam's brackets of a one-piece 1200 wall with one tie-down at 600 (100 apart from it, flange
    // 10): one on its left, one on its right, one closing the segment.
    [Fact]
    public void Alette_trave_banchina_una_per_lato_del_tiedown()
    {
        var w = new clParete_PlatformFrame { b = 1200 };
        w.trave_banchina.tipo = 1;
        w.PosTieHoldDown.Add(new double[] { 600, 600 });
        Assert.Equal(new[] { "500 -1", "700 1", "1195 0" }, w.trave_banchina_acciaio_get_List_pos_alette(200, 0, 10).Select(a => a[0] + " " + a[1]));
    }

    [Fact]
    public void Altezza_media_di_un_tratto_a_cavallo_del_colmo()
    {
        // gable wall 6 m, eaves 2700, ridge 1000 higher at mid-span: from 2000 to 4000 the top goes
        // 3366.7 - 3700 - 3366.7, mean 3533.3
        var w = new clParete_PlatformFrame { b = 6000, h = 2700, colmo_x = 3000, colmo_h = 1000 };
        Assert.Equal(3533.33, w.func_hm(2000, 4000), 2);
    }

    // A post's point load, 5 kN of own weight, set a quarter into the first panel of wall 1, which already carries
    // its floor's own weight: that panel's own-weight action keeps the floor's part and adds the post's (N summed, e
    // their mean weighted by N); the other panels keep theirs.
    [Fact]
    public void Carico_concentrato_su_pannello_gia_caricato()
    {
        frmMain f = Struttura(out clStruttura_platform_frame s);
        s.imposta_vento_neve_demo(ref frmMain.Progetto);
        Calcola(f);
        clParete_PlatformFrame w = s.Pareti[0];
        clSollecitazione S = clFunctionsGen.func_find_sollecitazione("tag-pp", 0, ref w.Sollecitazioni);
        double[] N = (double[])S.N.Clone(), e = (double[])S.e.Clone();
        Assert.True(N[0] < -1000);
        var p = new clSovraccarico { numero = w.get_numero_sovraccarico_new(), dXin = w.Arr_Lx[0, 1] + w.Arr_Lx[0, 0] / 4 };
        p.carico.carico_pp = 5;
        w.carichi.Add(p);
        Calcola(f);
        S = clFunctionsGen.func_find_sollecitazione("tag-pp", 0, ref w.Sollecitazioni);
        Assert.Equal(N[0] - 5000, S.N[0], 6);
        Assert.Equal((N[0] * e[0] + 5000 * w.Arr_Lx[0, 0] / 4) / (N[0] - 5000), S.e[0], 6);
        for (int i = 1; i < N.Length; i++) Assert.Equal(N[i], S.N[i], 6);
        f.Dispose();
    }

    // A base plate 200 x 300 with two bolts (hole 14, clearance 1) at 50 and 250 under pure bending of 10 kNm either
    // way: the elastic pure-bending run (option 4) gives the governing bolt's force, as the general run (option 0)
    // does for the same plate, moment and neutral axis, not that bolt's stress.
    [Fact]
    public void Bullone_teso_della_piastra_a_flessione_semplice()
    {
        var fo = new clForatura { d = 14, gioco = 1 };
        foreach (double y in new[] { 50.0, 250.0 }) fo.Fori.Add(new clForo { Pin = new[] { 100, y, 0 } });
        var pl = new clPiastra { b = 200, h = 300 };
        pl.Forature.Add(fo);
        foreach (double M in new[] { -10.0, 10.0 })
        {
            double[] r4 = clFunctionsGen.func_calcola_asse_neutro(10000, 10, ref pl, 0, 0, 0, 0, 50, M, 0, 0, 4);
            double[] r0 = clFunctionsGen.func_calcola_asse_neutro(10000, 10, ref pl, 0, 0, 0, 0, 50, M, 0, 0, 0);
            Assert.Equal(r0[3], r4[3], 6);
            Assert.True(r0[1] > 1000);
            Assert.Equal(r0[1], r4[1], 6);
        }
    }

    [Fact]
    public void Holdown_di_archivio_modificato_nelle_pareti()
    {
        frmMain f = Struttura(out clStruttura_platform_frame s);
        s.imposta_vento_neve_demo(ref frmMain.Progetto);
        TreeView tv = Get<TreeView>(f, "TV1");
        var pg = Get<AxXtremePropertyGrid.AxPropertyGrid>(f, "PG1");

        // "archivio HOLDOWN › angolare HD 340 (n. 1)": its own page, the block's rows (compila_PG1_bloccopiastre)
        clBloccoPiastre hd = s.Archivio_HoldDown.Single(b => b.numero == 1);
        clParete_PlatformFrame w = s.Pareti[0];
        w.Blocco_HoldDown.angolare_disposizione = 0; // set on the wall itself: its own
        tv.SelectedNode = tv.Nodes.Find("angolare HD 340 (n. 1)", true).Single();
        Assert.Equal("archivio_holdown-1", pg.Tag);
        Assert.Equal(hd.descrizione, Riga(pg, "descrizione").Value);
        Modifica(pg, "descrizione", "HD 340 rinforzato");
        Assert.Equal("HD 340 rinforzato", hd.descrizione);

        // Calcola › struttura: the walls and wall types that use the archive's HD n. 1 check with it
        Calcola(f);
        Assert.All(s.Pareti.Concat(s.archivio_pareti), p => Assert.Equal("HD 340 rinforzato", p.Blocco_HoldDown.descrizione));
        Assert.Equal(0, w.Blocco_HoldDown.angolare_disposizione);
        Assert.True(s.bcalcolata);

        // the archive's own node: an empty page, no rows left of the item shown before
        tv.SelectedNode = tv.Nodes.Find("archivio HOLDOWN", true).Single();
        Assert.Empty(pg.Categories);
        f.Dispose();
    }
}
