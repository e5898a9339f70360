using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ixraVel;
using Xunit;

// Jobs 5-6: a joint of every item of every joint family menu, inserted from its menu and checked as the program does it.
public class JointFamiliesTests : IDisposable
{
    const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
    static T F<T>(frmMain m, string nome) => (T)typeof(frmMain).GetField(nome, Any).GetValue(m);

    // the answering timer of the program's boxes (Programma.Rispondi) stopped after each test
    public void Dispose() => Programma.Ferma();

    // The main window with a working folder and automatic checking on, as JointTests.
    static frmMain Avvia()
    {
        var m = Programma.Avvia();
        m.Show();
        Programma.Cartella("famiglie");
        frmMain.VerificaAutomatica = true;
        return m;
    }

    // The joint items of a menu, those of its sub-menus (Tag "") included.
    static IEnumerable<ToolStripItem> Voci(ToolStripDropDownItem menu) =>
        menu.DropDownItems.OfType<ToolStripMenuItem>().SelectMany(i => (i.Tag as string) == "" && i.HasDropDownItems ? Voci(i) : new ToolStripItem[] { i });

    // Every beam carries 1 kN in each direction; the check button verifies the joint.
    static clUnione Verifica(frmMain m)
    {
        clUnione u = F<clUnione>(m, "UnioneGlob");
        foreach (clTrave t in u.travi) { t.carichi.Clear(); t.carichi.Add(new clCarico { numero = 1, durata = 2, Fx = 1, Fy = 1, Fz = 1 }); }
        F<ToolStripButton>(m, "tsbVerificaUnione").PerformClick();
        return u;
    }

    // A person types the first beam's width in the grid, from the beam's page in the tree.
    static void Larghezza(frmMain m, clUnione u, string b)
    {
        var tv = F<TreeView>(m, "TV1");
        tv.SelectedNode = tv.Nodes.Find("trave-1-" + u.numero, true)[0];
        var pg = F<AxXtremePropertyGrid.AxPropertyGrid>(m, "PG1");
        typeof(AxXtremePropertyGrid.AxPropertyGrid).GetMethod("CommitValue", Any).Invoke(pg, new object[] { pg.FindItem("b [mm]"), b });
    }

    // Each joint inserted, its width edited in the grid and checked with no error, NaN or infinity; the joints
    // with a check of their own find a safety factor. EXTRA holds no joint this version enables
    // ("unione 3D" and "verifica perno" are off); the truss item adds a truss.
    [Fact]
    public void Ogni_unione_di_ogni_famiglia_inserita_e_verificata()
    {
        var visti = Programma.Rispondi(DialogResult.Yes);
        var guasti = new List<string>();
        var propri = new[] { "LL1", "LL2", "AL1", "A2L", "AL2", "AML", "LOG_0", "T_CA_dorm_01", "TCup" };
        using (frmMain m = Avvia())
            foreach (string menu in new[] { "mnu_unioni_base", "mnu_unioni_travetrave", "mnu_unioni_travecolonna", "mnu_unioni_piede", "mnu_unioni_ca", "mnu_unioni_acciaio", "mnu_unioni_capriata" })
                foreach (ToolStripItem voce in Voci(F<ToolStripDropDownItem>(m, menu)).Where(v => v.Tag is string && v.Enabled))
                {
                    int n = frmMain.unioni.Count, nc = frmMain.capriate.Count;
                    voce.PerformClick();
                    if ((string)voce.Tag == "capriata_tipo|") { if (frmMain.capriate.Count != nc + 1) guasti.Add("capriata non aggiunta"); continue; }
                    if (frmMain.unioni.Count != n + 1) { guasti.Add(voce.Tag + ": non inserita"); continue; }
                    Larghezza(m, F<clUnione>(m, "UnioneGlob"), "180");
                    clUnione u = Verifica(m);
                    string x = u.xVerifiche.OuterXml;
                    double cs = u.status_verifica_csic;
                    if (u.travi[0].b != 180 || x.Contains("ERRORE IN FASE") || x.Contains("NaN") || x.Contains("Infinit") || double.IsInfinity(cs) || !(cs > 0 || cs == -1 && !propri.Contains(u.tipo)))
                        guasti.Add(voce.Tag + ": b " + u.travi[0].b + ", csic " + cs);
                }
        Assert.Empty(guasti);
        Assert.Empty(visti.Except(new[] { "modulo unioni avanzate", "unioni capriata", "verifica capriate" }));
        Assert.Equal(65, frmMain.unioni.Count);
    }

    // The concrete joints' anchor rods: one across the beam every 500 mm, so each rod takes a finite share
    // (the load over 0.5 m); their plates, drilled by no check, do not fail them. The sill on a concrete
    // beam rests on top: its downward force bears on the concrete and pulls no rod, unlike the beam at the side.
    [Fact]
    public void T_CA_dorm_01_tirafondi_a_passo_500_e_cordolo_appoggiato()
    {
        Programma.Rispondi(DialogResult.Yes);
        using (frmMain m = Avvia())
        {
            var cs = new List<double>();
            foreach (string tipo in new[] { "T_CA_dorm_01", "T_CA_dorm_01|sup" })
            {
                F<ToolStripDropDownItem>(m, "mnu_unioni_ca").DropDownItems.Cast<ToolStripItem>().First(i => (i.Tag as string) == tipo).PerformClick();
                clUnione u = Verifica(m);
                Assert.Equal(1, u.status_verifica);
                Assert.InRange(u.status_verifica_csic, 1, 998);
                cs.Add(u.status_verifica_csic);
            }
            Assert.True(cs[1] > 2 * cs[0]);
            // an anchor 50 mm from the next one, 100 mm minimum, fails its spacing though its edge distance is met
            Assert.Equal(0, new clTirafondo { ancoraggio_tipo = 0, ancorante_c = 200, ancorante_cmin = 100, ancorante_s = 50, ancorante_smin = 100 }.verifica_distanze());
        }
    }

    // The truss from its menu item (computed through velroVia), then the tree commands "GENERA UNIONI" and
    // "Verifica UNIONI": six joints, each member linked to an end of a truss member gets that end's forces (the
    // rafter through a strut joint takes none); the truss joint types (CAPR_01, Capriata) have no check of their
    // own, so they are checked without error and no factor.
    [Fact]
    public void Capriata_unioni_generate_con_le_sollecitazioni_e_verificate()
    {
        Programma.Rispondi(DialogResult.Yes);
        using (frmMain m = Avvia())
        {
            F<ToolStripDropDownItem>(m, "mnu_unioni_capriata").DropDownItems.Cast<ToolStripItem>().First(i => (i.Tag as string) == "capriata_tipo|").PerformClick();
            var voce = F<ToolStripItem>(m, "msTVTop1");
            foreach (string cmd in new[] { "capriata_genera_unioni", "capriata_verifica_unioni" })
            {
                voce.Tag = cmd;
                typeof(frmMain).GetMethod("msTVTop_ItemClicked", Any).Invoke(m, new object[] { F<object>(m, "msTVTop"), new ToolStripItemClickedEventArgs(voce) });
            }
            Assert.Equal(new[] { 1001, 1002, 1003, 1004, 1005, 1006 }, frmMain.unioni.Select(u => u.numero));
            foreach (clUnione u in frmMain.unioni)
            {
                Assert.All(u.travi.Where(t => t.CDS_nodoIn >= 0), t => Assert.Equal(9, t.carichi.Count));
                Assert.DoesNotContain("ERRORE IN FASE", u.xVerifiche.OuterXml);
                Assert.Equal(-1, u.status_verifica_csic);
            }
            // mirror joints alike under the vertical loads (combinations 1-3); the seismic X action of the others is not mirrored
            Func<int, int, string> forze = (n, t) => string.Join(";", frmMain.unioni.First(u => u.numero == n).travi[t].carichi.Where(c => c.numero <= 3).Select(c => c.Fx + "," + c.Fy + "," + c.Fz + "," + c.Mx + "," + c.My + "," + c.Mz));
            Assert.Equal(forze(1001, 0) + forze(1001, 1), forze(1002, 0) + forze(1002, 1));
            Assert.Equal(forze(1005, 1), forze(1006, 1));
            Assert.Equal(forze(1003, 1), forze(1003, 2));
            Assert.Equal(forze(1004, 2), forze(1004, 3));
        }
    }

    // The rod joint on a concrete column (configuration 2, no timber column), the rods bolted through the beam (0)
    // or glued in it (1): the rods keep a withdrawal and a shear resistance, so 1 kN passes.
    [Fact]
    public void TCup_su_colonna_in_ca_resiste_a_trazione_e_taglio()
    {
        Programma.Rispondi(DialogResult.Yes);
        using (frmMain m = Avvia())
            foreach (string conn in new[] { "0", "1" })
            {
                Voci(F<ToolStripDropDownItem>(m, "mnu_unioni_travecolonna")).First(v => (v.Tag as string) == "TCup").PerformClick();
                clUnione u = F<clUnione>(m, "UnioneGlob");
                u.Parametri.Add(new clParametro { tag = "configurazione", value = "2" });
                u.Parametri.Add(new clParametro { tag = "connessione_trave", value = conn });
                Verifica(m);
                string x = u.xVerifiche.OuterXml;
                Assert.DoesNotContain("Faxd = 0", x);
                Assert.DoesNotContain("Vrd = 0", x);
                Assert.InRange(u.status_verifica_csic, 1, 999);
            }
    }

    // A beam on a concrete member (TC_CA_TOP_01) with a plate block in the default configuration (0), one
    // bracket per joint, and an anchor with no anchor points (only aluminium brackets give it some): its
    // 2D drawing is made, the anchor's section position mirrored from the anchor's own.
    [Fact]
    public void TC_CA_TOP_01_disegnata_tirafondo_senza_punti_di_ancoraggio()
    {
        Programma.Rispondi(DialogResult.Yes);
        using (frmMain m = Avvia())
        {
            F<ToolStripDropDownItem>(m, "mnu_unioni_ca").DropDownItems.Cast<ToolStripItem>().First(i => (i.Tag as string) == "TC_CA_TOP_01").PerformClick();
            clUnione u = F<clUnione>(m, "UnioneGlob");
            var bp = new clBloccoPiastre { angolare_disposizione = 0 };
            bp.piastre.Add(new clPiastra());
            bp.piastre.Add(new clPiastra());
            u.blocchiPiastre.Add(bp);
            u.asteCA.Add(new clAstaCA());
            foreach (clTrave t in u.travi) t.calcola_VertexList_long(false, 0);
            Assert.Empty(bp.Ancoraggio.tirafondo.Punti_Ancoraggio);
            Assert.True((bool)Programma.Call(m, "disegna_unione_2D", u, true));
        }
    }

    // An Alumaxi bracket (type 2) 216 mm high anchored to concrete has two columns of three anchor holes: zero
    // anchors asked means all six, as for the other types.
    [Fact]
    public void Staffa_Alumaxi_ancoranti_tutti_i_fori()
    {
        var bp = new clBloccoPiastre { StaffaAlu = new clStaffaAlu { ntipo = 2, H = 216, La = 130, Lb = 120, s = 6, tipo_collegamento = 1 } };
        bp.StaffaAlu.ancoranti_num[0] = 0;
        bp.StaffaAlu.imposta_fori_piastre(bp);
        Assert.Equal(6, bp.piastre[0].Forature[1].Fori.Count);
        Assert.Equal(6, bp.StaffaAlu.ancorante.Punti_Ancoraggio.Count);
        Assert.Equal(6, bp.StaffaAlu.ancoranti_num[0]);
    }

    // The anchorage checks of a concrete joint's anchor block (T_CA_dorm_01 from its menu, checked) under a
    // combination of shear alone and one of tension alone, each half the joint's own factor: the rods' shear
    // resistance (fdv each) and their withdrawal one (FtRd_ader, within the steel's fdN) bring it to half.
    [Fact]
    public void Verifica_ancoraggio_a_taglio_e_a_trazione()
    {
        Programma.Rispondi(DialogResult.Yes);
        using (frmMain m = Avvia())
        {
            F<ToolStripDropDownItem>(m, "mnu_unioni_ca").DropDownItems.Cast<ToolStripItem>().First(i => (i.Tag as string) == "T_CA_dorm_01").PerformClick();
            clUnione u = Verifica(m);
            double cs = u.status_verifica_csic;
            clBloccoAncoraggio a = u.blocchiPiastre[0].Ancoraggio;
            clTirafondo t = a.tirafondo;
            int n = a.tirafondi_numero;
            var carichi = new[] {
                new clCarico { numero = 1, durata = 2, Fy = n * t.fdv / 1000 / (cs / 2) },
                new clCarico { numero = 1, durata = 2, Fz = n * Math.Min(t.fdN, t.FtRd_ader) / 1000 / (cs / 2) } };
            foreach (string verifica in new[] { "verifica_ancoraggio", "verifica_ancoraggio_e_piatto_base" })
                foreach (clCarico c in carichi)
                {
                    u.status_verifica_csic = cs;
                    var l = new List<clCarico> { c };
                    object[] arg = verifica == "verifica_ancoraggio" ? new object[] { u, a, l, new[] { 0, 1, 2, 3, 4, 5 }, F<AxVDProLib5.AxVDPro>(m, "VD2"), "" }
                        : new object[] { u, a, null, null, null, l, "" };
                    typeof(frmMain).GetMethod(verifica, Any).Invoke(m, arg);
                    Assert.Equal(cs / 2, u.status_verifica_csic, 6);
                }
        }
    }

    // A hanger loaded from its catalogue (DATA CALC, GEOMETRY and nails sections): the nails of "04 kombi" come
    // from its own block, not from the "04 kombi I" block listed before it, whose name contains "04 kombi".
    [Fact]
    public void Scarpa_04_kombi_chiodi_dal_proprio_blocco()
    {
        string f = Path.GetTempFileName();
        File.WriteAllLines(f, new[] { "DATA CALC", "04 kombi;;ali;ext;eta;08/0264", "code;B;H;nH;nJ", "-;mm;mm;-;-", "K60100;60;100;12;8", "end",
            "GEOMETRY", "04 kombi", "blank;D;F;C;s", "260;80;20;40;2", "end",
            "number of nails in the joist", "04 kombi I", "blank;nJ;nJp;nH;nHp", "260;6;4;6;4", "", "04 kombi", "blank;nJ;nJp;nH;nHp", "260;10;8;10;8", "end" });
        var s = new clScarpa();
        Assert.True(clFunctionsGen.scarpa_imposta_da_archivio(s, "K60100", f, false, false));
        Assert.Equal("10", s.xData.SelectSingleNode("nails/nJ").InnerText);
        File.Delete(f);
    }

    // A UV-T 60x115 read back from a saved project (its xml_read sets it up): with the second 90° screw the
    // secondary beam must be taller (hj,min) than with the first, as for every other size.
    [Fact]
    public void UVT_60x115_seconda_vite_90_alza_hj_min()
    {
        Programma.Rispondi(DialogResult.OK);
        var hj = new List<double>();
        using (Programma.Avvia())
            foreach (string vite in new[] { "0", "1" })
            {
                var e = new System.Xml.XmlDocument().CreateElement("sherpa");
                e.SetAttribute("tipo", "1");
                e.SetAttribute("type", "UVT 60x115");
                e.SetAttribute("nType", "2");
                e.SetAttribute("ndim", "0");
                e.SetAttribute("vite_UVT_90", vite);
                var s = new clSherpa();
                s.xml_read(e);
                Assert.Equal("UV-T 60x115", s.descrizione);
                hj.Add(s.hjmin);
            }
        Assert.True(hj[1] > hj[0], string.Join(" ", hj));
    }
}
