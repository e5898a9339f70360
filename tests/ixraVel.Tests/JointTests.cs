using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ixraVel;
using Xunit;

// Timber joints as a person makes them: inserted from the joint menus, checked, drawn, edited in the property grid, duplicated.
public class JointTests
{
    static T F<T>(frmMain m, string nome) => (T)typeof(frmMain).GetField(nome, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m);

    // The main window as the program starts it (no joints yet, else it asks to save them), a working folder
    // (else it asks for one) and automatic checking on; an LL1 joint inserted from the BASE menu.
    static frmMain NuovaUnioneLL1()
    {
        var m = Programma.Avvia();
        m.Show();
        Programma.Cartella("unioni");
        frmMain.VerificaAutomatica = true;
        F<ToolStripDropDownButton>(m, "mnu_unioni_base").DropDownItems.Cast<ToolStripItem>().First(i => (i.Tag as string) == "LL1").PerformClick();
        return m;
    }

    static clUnione Unione(frmMain m) => F<clUnione>(m, "UnioneGlob");

    static double[] Box(AxVDProLib5.AxVDPro vd, string label) =>
        vd.ActiveDocument.Entities.Cast<VDProLib5.vdFigure>().First(f => f.Label == label).GetBoundingBox();

    // Beam 2 carries an axial force Fz [kN]; the check button verifies the joint.
    static clUnione Verifica(frmMain m, double Fz)
    {
        clUnione u = Unione(m);
        u.travi[1].carichi.Clear();
        u.travi[1].carichi.Add(new clCarico { numero = 1, durata = 2, Fz = Fz });
        F<ToolStripButton>(m, "tsbVerificaUnione").PerformClick();
        return u;
    }

    [Fact]
    public void LL1_dal_menu_verificata_e_non_verificata_oltre_la_resistenza()
    {
        using (frmMain m = NuovaUnioneLL1())
        {
            clUnione u = Verifica(m, 1);
            Assert.Equal("LL1", u.tipo);
            Assert.Equal(1, u.status_verifica);
            double cs1 = u.status_verifica_csic;
            Assert.True(cs1 > 1);

            // ten times the force: a tenth of the safety factor, and the joint fails
            u = Verifica(m, 10);
            Assert.Equal(0, u.status_verifica);
            Assert.Equal(cs1 / 10, u.status_verifica_csic, 2);
            Assert.DoesNotContain("ERRORE IN FASE", u.xVerifiche.OuterXml);
        }
    }

    // Joint numbering set to start at 101 (settings): the first joint inserted from the menu gets 101, the next 102.
    [Fact]
    public void Numerazione_unioni_dal_numero_iniziale()
    {
        var m = Programma.Avvia();
        m.Show();
        Programma.Cartella("numerazione");
        frmMain.Progetto.settings.unioni_numerazione_start = 101;
        using (m)
            foreach (int n in new[] { 101, 102 })
            {
                F<ToolStripDropDownButton>(m, "mnu_unioni_base").DropDownItems.Cast<ToolStripItem>().First(i => (i.Tag as string) == "LL1").PerformClick();
                Assert.Equal(n, Unione(m).numero);
            }
    }

    // The joint drawn by the program's own code is found in the 3D view's document, each member where the joint puts it.
    [Fact]
    public void LL1_disegnata_travi_affiancate_e_sovrapposte()
    {
        using (frmMain m = NuovaUnioneLL1())
        {
            var vd = F<AxVDProLib5.AxVDPro>(m, "VD2");
            double[] t1 = Box(vd, "trave-1"), t2 = Box(vd, "trave-2"), c = Box(vd, "connettore-1");
            Assert.Equal(new double[] { 200, 300, 5000 }, new[] { t1[2] - t1[0], t1[3] - t1[1], t1[5] - t1[4] });
            Assert.Equal(t1[2], t2[0], 6);          // side by side
            Assert.Equal(400, t1[5] - t2[4], 6);    // overlapping by L_sovrapposizione
            Assert.True(c[0] < t1[0] && c[2] > t2[2] && c[4] > t2[4] && c[5] < t1[5]); // the bolt crosses both within the overlap
        }
    }

    // The joint's parameters shown in the grid from the tree; a person types a shorter overlap:
    // the model keeps it, the joint is drawn again with it, and its check now reports the bolts out of the overlap.
    [Fact]
    public void LL1_sovrapposizione_cambiata_nella_griglia()
    {
        using (frmMain m = NuovaUnioneLL1())
        {
            clUnione u = Unione(m);
            Assert.DoesNotContain("per fila eccessivo", u.xVerifiche.OuterXml);
            var tv = F<TreeView>(m, "TV1");
            tv.SelectedNode = tv.Nodes.Find("paramUnione-" + u.numero, true)[0];
            Scrivi(F<AxXtremePropertyGrid.AxPropertyGrid>(m, "PG1"), "L sovrapp. [mm]", "100");

            Assert.Equal("100", u.Parametri.Find(p => p.tag == "L_sovrapposizione").value);
            var vd = F<AxVDProLib5.AxVDPro>(m, "VD2");
            Assert.Equal(100, Box(vd, "trave-1")[5] - Box(vd, "trave-2")[4], 6);
            Assert.Contains("per fila eccessivo", u.xVerifiche.OuterXml);
        }
    }

    // A person clicks the item's row, then its value, types the text and clicks elsewhere to commit it.
    static void Scrivi(AxXtremePropertyGrid.AxPropertyGrid pg, string caption, string testo)
    {
        Control body = pg.Controls[0];
        MethodInfo down = typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
        Action<int, int> click = (x, y) => down.Invoke(body, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        int y0 = 0;
        while (pg.Selected == null || pg.Selected.Caption != caption) { Assert.True(y0 < 5000); click(40, y0 += 3); }
        click(body.Width * 3 / 4, y0);
        body.Controls.OfType<TextBox>().Single().Text = testo;
        click(40, 1);
    }

    // LL2 (three 200 mm beams) with 8 mm screws: at 350 mm they cannot cross two beams and reach 6 d into the third, so
    // they go in from both sides as opposite pairs, and two of them (700 mm) overlap in the 600 mm; at 500 mm they cross
    // all three and are not opposite.
    [Fact]
    public void LL2_viti_opposte_che_si_sovrappongono()
    {
        using (frmMain m = Programma.Avvia())
        {
            m.Show();
            Programma.Cartella("unioni");
            frmMain.VerificaAutomatica = true;
            F<ToolStripDropDownButton>(m, "mnu_unioni_base").DropDownItems.Cast<ToolStripItem>().First(i => (i.Tag as string) == "LL2").PerformClick();
            clConnettore c = Unione(m).bulloni[0];
            c.tipo = 2;
            c.d = 8;
            foreach (double L in new[] { 350.0, 500.0 })
            {
                c.L = c.Lsec = L;
                bool sovrapposte = Verifica(m, 1).xVerifiche.OuterXml.Contains("viti opposte genera sovrapposizione");
                Assert.Equal(L == 350, sovrapposte);
            }
        }
    }

    // The timber-to-timber check (both the window's and the shared one) of an 8 mm screw that goes 20 mm into
    // the second 200 mm beam: under the 4 d = 32 mm it asks, which its message gives; 40 mm is enough.
    [Fact]
    public void Vite_poco_ammorsata_legno_legno()
    {
        using (frmMain m = NuovaUnioneLL1())
        {
            clUnione u = Unione(m);
            clTrave b1 = u.travi[0], b2 = u.travi[1], b3 = null;
            clConnettore c = u.bulloni[0];
            c.tipo = 2;
            c.d = 8;
            MethodInfo finestra = typeof(frmMain).GetMethod("calcolo_Rd_UB_legno_legno", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (double t2 in new[] { 20.0, 40.0 })
            {
                var x = (System.Xml.XmlNode)finestra.Invoke(m, new object[] { b1, b2, b3, 200.0, t2, 0.0, c, u, 999.0, 999.0, 999.0 });
                string msg = t2 < 32 ? "lunghezza di ammorsamento della vite insufficiente: 20 < 4*d = 32 mm" : "";
                Assert.Equal(msg, x.SelectSingleNode("messaggi").InnerText);
                x = clFunctionsGen.calcolo_Rd_UB_legno_legno(ref b1, ref b2, ref b3, 200, t2, 0, ref c, ref u, 999, 999, 999);
                Assert.Equal(msg, x.SelectSingleNode("messaggi").InnerText);
            }
        }
    }

    // Duplicated from the tree's tools: an independent copy of the joint, verified as the original.
    [Fact]
    public void LL1_duplicata()
    {
        using (frmMain m = NuovaUnioneLL1())
        {
            clUnione u = Unione(m);
            u.travi[0].b = 160;
            var strumenti = F<ToolStripMenuItem>(m, "msTVTop3");
            strumenti.DropDownItems.Cast<ToolStripItem>().First(i => (i.Tag as string) == "duplicaunione-" + u.numero).PerformClick();

            clUnione d = Unione(m);
            Assert.Equal(2, frmMain.unioni.Count);
            Assert.NotEqual(u.numero, d.numero);
            Assert.Equal("LL1", d.tipo);
            Assert.Equal(160, d.travi[0].b);
            Assert.Equal("400", d.Parametri.Find(p => p.tag == "L_sovrapposizione").value);
            d.travi[0].b = 200;
            Assert.Equal(160, u.travi[0].b);
            Assert.Equal(1, Verifica(m, 1).status_verifica);
        }
    }

    // A joint's deep copy has its own beams, plates, node loads and XML tree: editing them in the copy
    // leaves the joint as it was
    [Fact]
    public void LL1_copia_profonda_indipendente()
    {
        using (frmMain m = NuovaUnioneLL1())
        {
            clUnione u = Unione(m);
            u.travi[0].b = 160;
            var c = new clCarico { numero = 1, Fz = 5 };
            u.carichiNodo.Add(c);
            int np = u.piastre.Count;
            clUnione d = u.DeepCopy();
            d.travi[0].b = 200;
            d.carichiNodo.Last().Fz = 9;
            d.piastre.Add(new clPiastra());
            d.xVerifiche.AppendChild(d.XmlDoc.CreateElement("copia"));
            Assert.Equal(new object[] { 160.0, 5.0, np, null }, new object[] { u.travi[0].b, c.Fz, u.piastre.Count, u.xVerifiche.SelectSingleNode("copia") });
            Assert.Equal(200, d.travi[0].b);
        }
    }

    // Embedding strength of a bolt at an angle to the grain, given in degrees as the grid shows it (EC5 8.5.1.1):
    // fh,0 along the grain, fh,0 / (k90 sin² + cos²) at an angle, k90 = 1.35 + 0.015 d for softwood
    [Fact]
    public void Rifollamento_ad_angolo_in_gradi()
    {
        var legno = new clMaterialeLegno { famiglia = "conifere", rok = 350 };
        var bullone = new clConnettore { tipo = 0, d = 12 };
        foreach (double a in new[] { 0.0, 45, 90 })
        {
            double[] fh = clFunctionsGen.legno_get_fh_alfa(legno, a, bullone);
            double s2 = Math.Pow(Math.Sin(a * Math.PI / 180), 2);
            Assert.Equal(fh[1] / (1.53 * s2 + 1 - s2), fh[0], 9);
        }
    }

    static TreeNode Nodo(TreeNodeCollection nodi, string tag)
    {
        foreach (TreeNode n in nodi)
        {
            if ((n.Tag as string) == tag) return n;
            TreeNode f = Nodo(n.Nodes, tag);
            if (f != null) return f;
        }
        return null;
    }

    // LL2 from the BASE menu, its beam 2's loads from the tree, "aggiungi comb. carico", Vy = 5 kN typed
    // in the grid: the joint is checked with it, as the same load imported from a CSV (1.0641).
    [Fact]
    public void LL2_carico_scritto_nella_griglia()
    {
        using (frmMain m = Programma.Avvia())
        {
            m.Show();
            Programma.Cartella("unioni");
            frmMain.VerificaAutomatica = true;
            F<ToolStripDropDownButton>(m, "mnu_unioni_base").DropDownItems.Cast<ToolStripItem>().First(i => (i.Tag as string) == "LL2").PerformClick();
            clUnione u = Unione(m);
            var tv = F<TreeView>(m, "TV1");
            tv.SelectedNode = Nodo(tv.Nodes, "carichitrave-2-" + u.numero);
            ToolStrip barra = F<ToolStrip>(m, "msTVTop");
            ToolStripItem aggiungi = barra.Items.Cast<ToolStripItem>().First(i => i.Text == "aggiungi comb. carico");
            typeof(frmMain).GetMethod("msTVTop_ItemClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(m, new object[] { barra, new ToolStripItemClickedEventArgs(aggiungi) });
            Scrivi(F<AxXtremePropertyGrid.AxPropertyGrid>(m, "PG1"), "Vy [kN]", "5");

            Assert.Equal(5, u.travi[1].carichi.Single().Fy);
            Assert.Equal(1.0641, u.status_verifica_csic, 4);
        }
    }

    // A fillet weld imported from the shipped DXF (the "verifica saldatura" menu after its file dialog);
    // its own tree node opens with no error box, its loads' page takes a load and its Fy (Vy) typed in the grid, and the printed
    // check is computed from it: 50 kN along the two 150 beads (140 effective each), sigma,id = sqrt(3)·50000/(2·140·5).
    [Fact]
    public void Saldatura_carico_scritto_nella_griglia()
    {
        using (frmMain m = Programma.Avvia())
        {
            m.Show();
            Programma.Cartella("saldatura");
            var visti = Programma.Rispondi(DialogResult.OK);
            BindingFlags bf = BindingFlags.NonPublic | BindingFlags.Instance;
            typeof(frmMain).GetField("Glob_mode", bf).SetValue(m, "saldatura");
            var u = new clUnione();
            u.inizializza_unione();
            typeof(frmMain).GetField("UnioneGlob", bf).SetValue(m, u);
            typeof(frmMain).GetField("SaldaturaGlob", bf).SetValue(m, new clSaldatura());
            typeof(frmMain).GetMethod("Importa_saldatura_da_DXF", bf).Invoke(m, new object[] { Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "demo", "saldatura2004.dxf") });

            var tv = F<TreeView>(m, "TV1");
            var pg = F<AxXtremePropertyGrid.AxPropertyGrid>(m, "PG1");
            TreeNode saldatura = tv.Nodes[0].Nodes[0];
            tv.SelectedNode = saldatura;
            Assert.DoesNotContain("seleziona elemento", visti); // no error box
            tv.SelectedNode = saldatura.Nodes["carichi"];
            Scrivi(pg, "numero combinazioni", "1");
            Scrivi(pg, "Fy", "50");
            ToolStripItem stampa = F<ToolStripItem>(m, "msTVTop1");
            Assert.Equal("stampa_verifica_saldatura", stampa.Tag);
            typeof(frmMain).GetMethod("msTVTop_ItemClicked", bf).Invoke(m, new object[] { F<ToolStrip>(m, "msTVTop"), new ToolStripItemClickedEventArgs(stampa) });
            Programma.Ferma();

            var s = F<clSaldatura>(m, "SaldaturaGlob");
            Assert.Equal(Math.Round(Math.Sqrt(3) * 50000 / 1400, 2).ToString(), s.xVerifiche.SelectSingleNode("verifica").Attributes["sigid"].Value);
        }
    }
}
