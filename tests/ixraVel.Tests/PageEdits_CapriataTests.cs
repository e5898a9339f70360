using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ixraVel;
using XtremePropertyGrid;
using Xunit;

// The truss from the menu "capriata"; rows of its pages that the truss's handler has no case for, typed in
// the grid: "Opz. calcolo sollecitazioni" tratti rigidi, "dati generali capriata" stampa unica, "CARICHI
// CAPRIATA" L.solaio.auto, "condizioni di carico" attiva and durata of condition 1 (automatic checking on:
// the truss computed again through velroVia).
public class PageEdits_CapriataTests : IDisposable
{
    public void Dispose() => Programma.Ferma();

    const BindingFlags BF = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
    static T Get<T>(object o, string name) { return (T)o.GetType().GetField(name, BF).GetValue(o); }
    static IEnumerable<TreeNode> Nodi(TreeNodeCollection c) { foreach (TreeNode n in c) { yield return n; foreach (TreeNode m in Nodi(n.Nodes)) yield return m; } }
    static IEnumerable<PropertyGridItem> Righe(IEnumerable<PropertyGridItem> c) { foreach (var i in c) { yield return i; foreach (var j in Righe(i.Childs)) yield return j; } }

    // the truss's tree node named nodo selected: its page
    static AxXtremePropertyGrid.AxPropertyGrid Pagina(frmMain f, string nodo)
    {
        TreeView tv = Get<TreeView>(f, "TV1");
        tv.SelectedNode = Nodi(tv.Nodes).Single(n => ((string)n.Tag).StartsWith(nodo + "-"));
        return Get<AxXtremePropertyGrid.AxPropertyGrid>(f, "PG1");
    }
    static PropertyGridItem Riga(AxXtremePropertyGrid.AxPropertyGrid pg, string tag) { return Righe(pg.Categories).Single(i => i.Tag as string == tag); }
    // a person's edit: the row picked, its value typed
    static void Modifica(AxXtremePropertyGrid.AxPropertyGrid pg, string tag, object valore)
    {
        PropertyGridItem it = Riga(pg, tag);
        typeof(AxXtremePropertyGrid.AxPropertyGrid).GetMethod("SelectItem", BF).Invoke(pg, new object[] { it });
        typeof(AxXtremePropertyGrid.AxPropertyGrid).GetMethod("CommitValue", BF).Invoke(pg, new object[] { it, valore });
    }

    [Fact]
    public void Righe_senza_caso_del_gestore_della_capriata()
    {
        Programma.Rispondi(DialogResult.No);
        frmMain f = Programma.Avvia();
        Programma.Cartella("capriata_pagine");
        Get<ToolStripMenuItem>(f, "capriataTipoToolStripMenuItem").PerformClick();
        clCapriata cap = frmMain.capriate.Single();
        double slu0 = cap.coeff_sicurezza_SLU[2];
        Modifica(Pagina(f, "capriata_opt_calcolo"), "opt_tratti_rigidi", 1);
        Modifica(Pagina(f, "capriata_dati_generali"), "stampa_relazione", 0);
        Modifica(Pagina(f, "capriata_carichi_impostazioni"), "Lsolai_puntoni_auto", 0);
        Modifica(Pagina(f, "capriata_condizioni_carico"), "condizione.attiva-1", 0);
        frmMain.VerificaAutomatica = true;
        Modifica(Get<AxXtremePropertyGrid.AxPropertyGrid>(f, "PG1"), "condizione.durata-1", 2);

        clCondizioneCarico c1 = cap.Condizioni_Carico.Single(c => c.numero == 1);
        Assert.Equal(new[] { 1, 0, 0, 0, 2 }, new[] { cap.opt_tratti_rigidi, cap.unione0.stampa_relazione, cap.Lsolai_puntoni_auto, c1.attiva, c1.carico.durata });
        // the computation's input: load case 1 with its duration; its result: with the self weight of medium
        // duration (kmod 0.8, not 0.6 as a permanent load), the truss's check factor SLU[2] grows
        Assert.Contains(File.ReadAllLines(cap.filename_dati_input), l => l.StartsWith("case:1;") && l.Contains(";duration=2;"));
        Assert.True(cap.coeff_sicurezza_SLU[2] > slu0);
        // another node and back: each page shows the stored value
        Assert.Equal(1, Convert.ToInt32(Riga(Pagina(f, "capriata_opt_calcolo"), "opt_tratti_rigidi").Value));
        var pg = Pagina(f, "capriata_condizioni_carico");
        Assert.Equal(new[] { 0, 2 }, new[] { Convert.ToInt32(Riga(pg, "condizione.attiva-1").Value), Convert.ToInt32(Riga(pg, "condizione.durata-1").Value) });
        Assert.Equal(0, Convert.ToInt32(Riga(Pagina(f, "capriata_dati_generali"), "stampa_relazione").Value));
        Assert.Equal(0, Convert.ToInt32(Riga(Pagina(f, "capriata_carichi_impostazioni"), "Lsolai_puntoni_auto").Value));
        f.Dispose();
    }
}
