using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ixraVel;
using Xunit;

// Special members, truss from the tree commands, fillet welds from a DXF, construction drawings: each run from the
// program's own code (licence-gated parts from behind the gate).
public class MembersAndDrawingsTests
{
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
    static object Get(object o, string n) { return typeof(frmMain).GetField(n, All).GetValue(o); }
    static void Set(object o, string n, object v) { typeof(frmMain).GetField(n, All).SetValue(o, v); }
    static object Call(object o, string n, params object[] a) { return typeof(frmMain).GetMethods(All).First(m => m.Name == n && m.GetParameters().Length == a.Length).Invoke(o, a); }
    static void Comando(frmMain f, string tag)
    {
        var item = (ToolStripItem)Get(f, "msTVTop1");
        item.Tag = tag;
        Call(f, "msTVTop_ItemClicked", Get(f, "msTVTop"), new ToolStripItemClickedEventArgs(item));
    }

    // The timber archive the program reads at start-up (files/ArchivioLegno.xml).
    static void ArchivioLegno()
    {
        var doc = new XmlDocument();
        doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "files", "ArchivioLegno.xml"));
        frmMain.ArchivioMaterialeLegno.Clear();
        foreach (XmlNode x in doc.SelectNodes("ArchivioMateriali/Legno/MaterialeLegno"))
        {
            var m = new clMaterialeLegno();
            m.xml_read_Archivio(x);
            frmMain.ArchivioMaterialeLegno.Add(m);
        }
    }

    [Fact]
    public void TraveSuAppoggi_VerificaAlFuoco()
    {
        frmMain.DirTmp = Path.Combine(Path.GetTempPath(), "ixraVel_md_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(frmMain.DirTmp);
        ArchivioLegno();
        // verifica_travi_particolari_add_new("trave_appoggi") after its licence notice: GL24h 200x300 on two
        // supports 4000 apart with 1000 overhangs, self weight only (psi2 = 1), R30 on four faces
        clUnione par = new clUnione { numero = 9999, tipo = "aste_particolari" };
        par.inizializza_default();
        clTrave t = new clTrave { tag = "trave_appoggi", carico_solaio_opt = 1, schema_carichi = 2, fuoco_opt_verifica = 1 };
        t.numero = clFunctionsGen.get_num_new_asta(ref par.travi);
        t.nome = "trave su appoggi (n." + t.numero + ")";
        par.travi.Add(t);
        var VD1 = new AxVDProLib5.AxVDPro();
        var VD2 = new AxVDProLib5.AxVDPro();
        clFunctionDisegna.verifica_unione_aste_particolari(ref par, t.numero, ref VD2, ref VD1, ref frmMain.ArchivioMaterialeLegno, true, false);

        // charring 0.7·30 + 7 = 28 mm a face: 144 x 244; M,fi = q(L²/8 - a²/2) = 0.231·1.5e6 Nmm; fm = kh·fmk
        Assert.Contains("b_rid=144;h_rid=244;", File.ReadAllText(t.filename_dati_verifica_trave_fuoco));
        double M = 0.231 * (4000.0 * 4000 / 8 - 1000.0 * 1000 / 2), W = 144 * 244.0 * 244 / 6;
        Assert.Equal(Math.Pow(600 / 244.0, 0.1) * 24 * W / M, t.fuoco_verifica_status, 1);
        Assert.Equal(-1, t.coeff_sicurezza_SLU[3]); // no bearing check: "not done", not a failure
    }
}
