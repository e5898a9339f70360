using System;
using System.Linq;
using System.Windows.Forms;
using ixraVel;
using Xunit;
using static Programma;

// Blockhaus (log-wall) building generated from the simplified input, computed and verified.
public class BlockhausTests
{
    // File › new (blockhaus "BH" or platform frame "PF"), "GENERA" from the simplified input, the demo's wind and snow
    static clStruttura_platform_frame Generata(frmMain f, string modo)
    {
        f.Show();
        typeof(frmMain).GetField("Glob_mode2", BF).SetValue(f, modo);
        Call(f, "nuova_struttura_PF", "");
        Call(f, "toolstrip_struttura_platformframe_ItemClicked", null, new ToolStripItemClickedEventArgs(new ToolStripButton { Tag = "IS" }));
        var s = Get<clStruttura_platform_frame>(f, "struttura_platformframe");
        s.imposta_vento_neve_demo(ref frmMain.Progetto);
        return s;
    }

    [Fact]
    public void Pareti_log_scorrimento_dalle_connessioni()
    {
        // File › new › blockhaus, "GENERA" from the simplified input, the ground storey's walls set on the foundation
        var f = Programma.Avvia();
        var s = Generata(f, "BH");
        double h0 = s.Piani.Min(p => p.h_fond);
        foreach (clParete_PlatformFrame w in s.Pareti) if (s.Piani.First(p => p.numero == w.piano).h_fond == h0) w.posizione_H = 0;
        Call(f, "strutturaToolStripMenuItem_Click", null, EventArgs.Empty);

        Assert.Contains(s.Pareti, w => w.posizione_H == 0);
        Assert.Contains(s.Pareti, w => w.posizione_H == 1);
        foreach (clParete_PlatformFrame w in s.Pareti)
        {
            Assert.Equal(1, w.tipo);
            // one connector's resistance: on a floor the log-on-log screw's FvRk; on the foundation the
            // connector through the sill into the c.a. (Vrk), at most its anchor's Vrd
            double fd = w.posizione_H == 0 ? Math.Min(w.XLam.connscorr_radice_ca.Vrk_1, w.tirafondo_scorrimento.Vrd()) : w.loghouse.connettore_bot_top.FvRk;
            Assert.True(fd > 1000);
            Assert.Equal(fd / 1000, w.ListVer_scorrimento[0][0, 3], 3);
            Assert.InRange(w.status_verifica_scorrimento, 0.1, 998);
        }
        // walls with openings are checked for overturning too, with the logs over their openings
        Assert.Contains(s.Pareti, w => w.Aperture.Count > 0);
        Assert.All(s.Pareti.Where(w => w.Aperture.Count > 0), w => Assert.InRange(w.status_verifica_ribaltamento, 0.1, 998));
        f.Dispose();
    }

    // A log wall of several piers under the seismic X action: each pier takes its stiffness share of the wall's shear
    // (Vx_arr[j] = Vexv · Klat_arr[j] / Klat), not a share of the first pier's share.
    [Fact]
    public void Taglio_sisma_X_ripartito_sui_maschi()
    {
        var f = Programma.Avvia();
        var s = Generata(f, "BH");
        Call(f, "strutturaToolStripMenuItem_Click", null, EventArgs.Empty);
        // the lowest storey's mass: its walls' carried mass and half their own, and half the own mass of the walls above
        var piani = s.Piani.OrderBy(p => p.h_fond).ToList();
        Assert.Equal(s.Pareti.Where(w => w.piano == piani[0].numero).Sum(w => w.massa_sismica + 0.5 * w.massa_sismica_parete)
            + s.Pareti.Where(w => w.piano == piani[1].numero).Sum(w => 0.5 * w.massa_sismica_parete), piani[0].massa_sismica, 6);

        var xd = new System.Xml.XmlDocument();
        xd.Load(Get<string>(f, "fileXML_DatiCalcolo"));
        int n = 0;
        foreach (clParete_PlatformFrame w in s.Pareti.Where(w => w.Klat > 0 && w.Klat_arr.Count(k => k > 0) > 1))
        {
            var x = (System.Xml.XmlElement)xd.SelectSingleNode("DATI_CALCOLO/PARETI/parete[@numero='" + w.numero + "']/sollecitazioni_sismiche");
            double V = double.Parse(x.GetAttribute("Vexv"));
            double[] Vj = x.GetAttribute("Vx_arr").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Select(double.Parse).ToArray();
            if (Math.Abs(V) > 1) n++; // a wall across X takes no X shear
            for (int j = 0; j < Vj.Length; j++) Assert.Equal(V * w.Klat_arr[j] / w.Klat, Vj[j], 3);
        }
        Assert.True(n > 0);
        f.Dispose();
    }

    [Fact]
    public void Deriva_SLD_parete_platform_frame()
    {
        var f = Programma.Avvia();
        var s = Generata(f, "PF");
        Call(f, "strutturaToolStripMenuItem_Click", null, EventArgs.Empty);
        foreach (clParete_PlatformFrame w in s.Pareti)
        {
            // SLD row: [2] drift limit 0.005 h in mm, [4] V in N, [6] the sheathing's own drift V / Klat_sld
            // (N/mm), kept to 3 decimals: a few mm, within the limit
            double[,] r = w.ListVer_SLD[0];
            Assert.Equal(0.005 * w.h_media, r[0, 2], 3);
            Assert.InRange(r[0, 6], 0.1, r[0, 2]);
            Assert.Equal(Math.Round(r[0, 4] / w.Klat_sld, 3), r[0, 6], 3);
        }
        // the floors' largest drifts (spost_max) are saved with the project and read back
        Assert.Contains(s.Piani, p => p.spost_max[1, 0] > 0);
        foreach (clPiano p in s.Piani)
        {
            var xd = new System.Xml.XmlDocument();
            var letto = new clPiano();
            letto.xml_read(p.xml_write(ref xd));
            for (int i = 0; i < 4; i++) for (int k = 0; k < 4; k++) Assert.Equal(p.spost_max[i, k], letto.spost_max[i, k], 6);
        }
        f.Dispose();
    }

    // A new log section after one went into the archive (its id u101 now taken) gets the next number,
    // and its page filled again for that number shows it
    [Fact]
    public void Seconda_sezione_log_nuova_mostrata()
    {
        var f = Programma.Avvia();
        f.Show();
        typeof(frmMain).GetField("Glob_mode2", BF).SetValue(f, "BH");
        Call(f, "nuova_struttura_PF", "");
        Call(f, "compila_PG1_ArchivioSezioniLog", "", 1000, true, "");
        Call(f, "msTVTop_ItemClicked", null, new ToolStripItemClickedEventArgs(new ToolStripMenuItem { Tag = "insertlog_archivio|101" }));
        Call(f, "compila_PG1_ArchivioSezioniLog", "", 1000, true, "");
        clSezione nuova = Get<clSezione>(f, "SezioneGlob");
        Assert.Equal("u" + nuova.numero, nuova.id);
        Assert.DoesNotContain(frmMain.ArchivioSezioniLog, x => x.numero == nuova.numero || x.id == nuova.id);
        var pg = Get<AxXtremePropertyGrid.AxPropertyGrid>(f, "PG1");
        Call(f, "compila_PG1_ArchivioSezioniLog", "", nuova.numero, true, "");
        Assert.NotEqual(0, pg.Categories.Count);
        f.Dispose();
    }
}
