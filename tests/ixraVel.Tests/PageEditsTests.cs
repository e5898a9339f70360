using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ixraVel;
using XtremePropertyGrid;
using Xunit;
using static Programma;

// Rows of the pages that the program's builders fill, edited in the grid as a person does (the tree
// node selected, the row picked, its value typed): each reaches the element its node names, in the unit its page
// shows, the page shows it again (after another node and back too), and the element's check reads it.
public class PageEditsTests : IDisposable
{
    public void Dispose() => Programma.Ferma();

    static IEnumerable<PropertyGridItem> Righe(IEnumerable<PropertyGridItem> c) { foreach (var i in c) { yield return i; foreach (var j in Righe(i.Childs)) yield return j; } }

    // the tree node tagged nodo (or nodo-…) selected: its page
    static AxXtremePropertyGrid.AxPropertyGrid Pagina(frmMain f, string nodo)
    {
        TreeView tv = Get<TreeView>(f, "TV1");
        tv.SelectedNode = Nodi(tv.Nodes).First(n => n.Tag as string == nodo || (n.Tag as string ?? "").StartsWith(nodo + "-"));
        return Get<AxXtremePropertyGrid.AxPropertyGrid>(f, "PG1");
    }
    static string Riga(AxXtremePropertyGrid.AxPropertyGrid pg, string tag) { return Convert.ToString(Righe(pg.Categories).Single(i => i.Tag as string == tag).Value, CultureInfo.InvariantCulture); }
    // a person's edit on the node's page; the page as it is after the edit
    static AxXtremePropertyGrid.AxPropertyGrid Modifica(frmMain f, string nodo, string tag, object valore)
    {
        var pg = Pagina(f, nodo);
        PropertyGridItem it = Righe(pg.Categories).Single(i => i.Tag as string == tag);
        Call(pg, "SelectItem", it);
        Call(pg, "CommitValue", it, valore);
        return pg;
    }
    // the plate's gross tensile resistance A fy / gM0 [kN] in the check's printout
    static double Nrd_p(clUnione u) { return double.Parse(Regex.Match(u.xStampaExtra.OuterXml, @"lorda Nrd,p = ([\d.]+) kN").Groups[1].Value, CultureInfo.InvariantCulture); }

    [Fact]
    public void Modifiche_delle_pagine_giunto_trave_fuoco_capriata_piano_pilastro()
    {
        Programma.Rispondi(DialogResult.Yes);
        using (frmMain m = Programma.Avvia())
        {
            m.Show();
            Programma.Cartella("pagine");
            frmMain.VerificaAutomatica = true;
            // BASE › acciaio-legno con 1 piastra esterna; its beam carries Fy 1 kN, N -1 kN
            Get<ToolStripDropDownButton>(m, "mnu_unioni_base").DropDownItems.Cast<ToolStripItem>().First(i => (i.Tag as string) == "AL1").PerformClick();
            clUnione u = Get<clUnione>(m, "UnioneGlob");
            clTrave t = u.travi[0];
            clBloccoPiastre b = u.blocchiPiastre[0];
            t.carichi.Clear();
            t.carichi.Add(new clCarico { numero = 1, durata = 2, Fy = 1, Fz = -1 });
            Get<ToolStripButton>(m, "tsbVerificaUnione").PerformClick();
            double cs = u.status_verifica_csic, nrd = Nrd_p(u);
            string nu = "-" + u.numero, trave = "trave-1" + nu, note = "note_unione" + nu + nu, blocco = "bloccopiastre-" + b.numero + nu;

            // the beam: N "solo positivo" (the beam handler's row; the check leaves the node's N out), Rx,sez 10° (radians)
            Modifica(m, trave, "Carichi_opt_verifica_carichi_2", 1);
            Assert.Equal(0, u.carichiNodo[0].Fz);
            Assert.NotEqual(cs, u.status_verifica_csic);
            Modifica(m, trave, "Rfxf", "10");
            Assert.Equal(new[] { 0, 0, 1, 0, 0, 0 }, t.Carichi_opt_verifica_carichi);
            Assert.Equal(10 * Math.PI / 180, t.Rfxf, 12);
            // the notes page: stampa unica NO, render WIRE (the text of the index picked)
            Modifica(m, note, "stampa_relazione", 0);
            Modifica(m, note, "default_Vis3D_render", 2);
            Assert.Equal(new object[] { 0, "WIRE" }, new object[] { u.stampa_relazione, u.default_Vis3D_render });
            // the plate block: S355 picked, its fyk shown; the check's plate resistance by 355/275
            Assert.Equal("355", Riga(Modifica(m, blocco, "acciaio_piastre", 2), "acciaio_piastre.fy"));
            Assert.Equal(2, b.acciaio_piastre.classe);
            Assert.Equal(nrd * 355 / 275, Nrd_p(u), 1);
            // each page again from another node
            Assert.Equal(new[] { "1", "10" }, new[] { "Carichi_opt_verifica_carichi_2", "Rfxf" }.Select(r => Riga(Pagina(m, trave), r)));
            Assert.Equal(new[] { "0", "2" }, new[] { "stampa_relazione", "default_Vis3D_render" }.Select(r => Riga(Pagina(m, note), r)));
            Assert.Equal(new[] { "2", "355" }, new[] { "acciaio_piastre", "acciaio_piastre.fy" }.Select(r => Riga(Pagina(m, blocco), r)));

            // EXTRA › travi › trave su appoggi, its fire page: R60 and the top face not exposed; its fire check reads them
            Get<ToolStripMenuItem>(m, "menuVerificaTraveAppoggi").PerformClick();
            clTrave ta = frmMain.asta_legno_glob;
            string fuoco = "traveDataFuoco-" + ta.numero + "-9999";
            Modifica(m, fuoco, "fuoco_treq", "60");
            Modifica(m, fuoco, "fuoco_esposizione_lato|0", -1);
            Assert.Equal(new double[] { 60, -1 }, new double[] { ta.fuoco_treq, ta.fuoco_esposizione_lato[0] });
            Get<ToolStripButton>(m, "tsbVerificaUnione").PerformClick();
            Assert.Contains("b_rid=102;h_rid=251;", File.ReadAllText(ta.filename_dati_verifica_trave_fuoco)); // 49 mm charred on three faces of 200 x 300
            Pagina(m, "trave-" + ta.numero + "-9999");
            Assert.Equal(new[] { "60", "-1" }, new[] { "fuoco_treq", "fuoco_esposizione_lato|0" }.Select(r => Riga(Pagina(m, fuoco), r)));
            // EXTRA › VERIFICA SOLAIO XLAM, its X-Lam rows: the section keeps them, the layers made again; the check's h 160
            Get<ToolStripMenuItem>(m, "vERIFICASOLAIOXLAMToolStripMenuItem").PerformClick();
            clTrave xl = frmMain.asta_legno_glob;
            string sol = "carsoltrave-" + xl.numero + "-9999";
            string[] righe = { "SezXlam.tavola_h", "SezXlam.primo_strato_verticale", "SezXlam.spessore", "SezXlam.strati.numero", "SezXlam.strato.1.s" };
            Modifica(m, sol, righe[0], "150");
            Modifica(m, sol, righe[1], 0);
            Modifica(m, sol, righe[2], "150");
            Assert.Equal(new double[] { 30, 30, 30, 30, 30 }, xl.SezXlam.strati);
            Assert.Equal("160", Riga(Modifica(m, sol, righe[4], "40"), righe[2]));
            Assert.Equal(new double[] { 40, 30, 30, 30, 30 }, xl.SezXlam.strati);
            Modifica(m, sol, righe[3], "4");
            Assert.Equal(new double[] { 150, 0, 40, 40, 40, 40, 160 }, new[] { xl.SezXlam.tavola_h, xl.SezXlam.primo_strato_verticale }.Concat(xl.SezXlam.strati).Append(xl.h));
            Pagina(m, "trave-" + xl.numero + "-9999");
            Assert.Equal(new[] { "150", "0", "160", "4 strati", "40 mm" }, righe.Select(r => Riga(Pagina(m, sol), r)));

            // the truss: rows its handler has no case for; condition 1's duration typed last, so the truss is computed once
            frmMain.VerificaAutomatica = false;
            Get<ToolStripMenuItem>(m, "capriataTipoToolStripMenuItem").PerformClick();
            clCapriata cap = frmMain.capriate.Single();
            double slu = cap.coeff_sicurezza_SLU[2];
            Modifica(m, "capriata_opt_calcolo", "opt_tratti_rigidi", 1);
            Modifica(m, "capriata_dati_generali", "stampa_relazione", 0);
            Modifica(m, "capriata_carichi_impostazioni", "Lsolai_puntoni_auto", 0);
            Modifica(m, "capriata_condizioni_carico", "condizione.attiva-1", 0);
            frmMain.VerificaAutomatica = true;
            Modifica(m, "capriata_condizioni_carico", "condizione.durata-1", 2);
            clCondizioneCarico c1 = cap.Condizioni_Carico.Single(c => c.numero == 1);
            Assert.Equal(new[] { 1, 0, 0, 0, 2 }, new[] { cap.opt_tratti_rigidi, cap.unione0.stampa_relazione, cap.Lsolai_puntoni_auto, c1.attiva, c1.carico.durata });
            // the solver's input has load case 1 of medium duration: the self weight's kmod 0.8, not 0.6, raises SLU[2]
            Assert.Contains(File.ReadAllLines(cap.filename_dati_input), l => l.StartsWith("case:1;") && l.Contains(";duration=2;"));
            Assert.True(cap.coeff_sicurezza_SLU[2] > slu);
            Assert.Equal("1", Riga(Pagina(m, "capriata_opt_calcolo"), "opt_tratti_rigidi"));
            Assert.Equal(new[] { "0", "2" }, new[] { "condizione.attiva-1", "condizione.durata-1" }.Select(r => Riga(Pagina(m, "capriata_condizioni_carico"), r)));
            Assert.Equal("0", Riga(Pagina(m, "capriata_dati_generali"), "stampa_relazione"));
            Assert.Equal("0", Riga(Pagina(m, "capriata_carichi_impostazioni"), "Lsolai_puntoni_auto"));

            // the truss's combination 1: tipo SLE, durata 2, attiva NO, the self weight's coefficient 2.6 (row of its "comb. n. 1"); the solver's input has them
            frmMain.VerificaAutomatica = false;
            Modifica(m, "capriata_combinazioni_calcolo", "combinazione.tipo-1", 2);
            Modifica(m, "capriata_combinazioni_calcolo", "combinazione.durata-1", 2);
            Modifica(m, "capriata_combinazioni_calcolo", "combinazione.attiva-1", 0);
            frmMain.VerificaAutomatica = true;
            var pc = Pagina(m, "capriata_combinazioni_calcolo");
            PropertyGridItem pp = Righe(pc.FindItem("comb. n. 1").Childs).Single(i => i.Caption == "peso proprio");
            Call(pc, "SelectItem", pp);
            Call(pc, "CommitValue", pp, "2.6");
            clCombinazioneCarico k1 = cap.Combinazioni_Carico.Single(k => k.numero == 1);
            Assert.Equal(new double[] { 2, 2, 0, 2.6 }, new double[] { k1.tipo, k1.idurata_car_min, k1.attiva, k1.coeff_comb[0] });
            Assert.Contains(File.ReadAllLines(cap.filename_dati_input), l => l.StartsWith("comb:1;") && l.Contains(";comb_type=2;ccomb=2.6|"));
            Pagina(m, "capriata_opt_calcolo");
            pc = Pagina(m, "capriata_combinazioni_calcolo");
            Assert.Equal(new[] { "2", "2", "0", "2.6" }, new[] { "combinazione.tipo-1", "combinazione.durata-1", "combinazione.attiva-1" }.Select(r => Riga(pc, r)).Append(Convert.ToString(Righe(pc.FindItem("comb. n. 1").Childs).Single(i => i.Caption == "peso proprio").Value)));

            // the truss's geometry and text rows: lato dx esiste SI and L. colmo 2 in cm (the second ridge beam), disposizione 2 diag,
            // descrizione of the truss, num.max soll. stampe of its joint
            frmMain.VerificaAutomatica = false;
            Modifica(m, "capriata_parametri", "colmo2.esiste", 1);
            Modifica(m, "capriata_parametri", "colmo2.L", "150");
            Modifica(m, "capriata_parametri", "puntone_laterale.forma", 2);
            Modifica(m, "capriata_dati_generali", "descrizione", "capriata A");
            Modifica(m, "capriata_opt_calcolo", "carichi_nodo_stampa_num_max", 7);
            Assert.Equal(new object[] { 1, 1500.0, 2, "capriata A", 7 }, new object[] { cap.colmo2.esiste, cap.colmo2.L, cap.puntone_laterale.forma, cap.descrizione, cap.unione0.carichi_nodo_stampa_num_max });
            Assert.Equal(new[] { "1", "150", "2" }, new[] { "colmo2.esiste", "colmo2.L", "puntone_laterale.forma" }.Select(r => Riga(Pagina(m, "capriata_parametri"), r)));
            Assert.Equal("capriata A", Riga(Pagina(m, "capriata_dati_generali"), "descrizione"));
            Assert.Equal("7", Riga(Pagina(m, "capriata_opt_calcolo"), "carichi_nodo_stampa_num_max"));

            // dati generali connessioni › piastre: opens without the error box; acciaio piastre S355 kept on unione0's one plate block, shown again
            var box = Programma.Rispondi(DialogResult.Yes);
            Modifica(m, "capriata_piastre", "acciaio_piastre", 2);
            Assert.Equal(2, cap.unione0.blocchiPiastre.Single().acciaio_piastre.classe);
            Pagina(m, "capriata_opt_calcolo");
            Assert.Equal(new[] { "2", "355" }, new[] { "acciaio_piastre", "acciaio_piastre.fy" }.Select(r => Riga(Pagina(m, "capriata_piastre"), r)));
            Assert.DoesNotContain("errore capriata", box);

            // dati generali connessioni › rinforzi agli appoggi: the reinforcement connector; d, nome, a1 kept on unione0's connector
            // tagged connettore_appoggi, unione0's first connector another one tagged capriata-1
            string ra = "capriata_connettore_appoggi-" + cap.numero;
            Assert.Equal(new[] { "rinforzo appoggi", "7" }, new[] { "nome", "d" }.Select(r => Riga(Pagina(m, ra), r)));
            Modifica(m, ra, "d", "8");
            Modifica(m, ra, "nome", "viti VGZ");
            Modifica(m, ra, "dist_a1", "120");
            clConnettore ca = cap.unione0.bulloni.Single(x => x.tag == "connettore_appoggi");
            Assert.Equal(new object[] { 8.0, "viti VGZ", 120.0, "capriata-" + cap.numero }, new object[] { ca.d, ca.nome, ca.dist_a1, cap.unione0.bulloni[0].tag });
            Pagina(m, "capriata_opt_calcolo");
            Assert.Equal(new[] { "8", "viti VGZ", "120" }, new[] { "d", "nome", "dist_a1" }.Select(r => Riga(Pagina(m, ra), r)));

            // the geometry page's esiste dx: NO kept on saetta_dx and shown again
            Assert.Equal("0", Riga(Modifica(m, "capriata_parametri", "saetta_dx.esiste", 0), "saetta_dx.esiste"));
            Assert.Equal(new[] { 0, 1 }, new[] { cap.saetta_dx.esiste, cap.saetta_sx.esiste });

            // the truss's catena (member 1) on its own page: descrizione, b, h, classe kept and shown again; the solver's input has its section
            string ct = "trave_capriata-1-" + cap.numero;
            frmMain.VerificaAutomatica = false;
            Modifica(m, ct, "descrizione", "catena A");
            Modifica(m, ct, "b", "180");
            Modifica(m, ct, "classe", 19);
            frmMain.VerificaAutomatica = true;
            Modifica(m, ct, "h", "260");
            Assert.Equal(new object[] { "catena A", 180.0, 260.0, frmMain.ArchivioMaterialeLegno.Single(x => x.numero == 19).classe }, new object[] { cap.catena.descrizione, cap.catena.b, cap.catena.h, cap.catena.legno.classe });
            Assert.Contains(File.ReadAllLines(cap.filename_dati_input), l => l.StartsWith("section:1;") && l.Contains(";b=180;h=260"));
            Pagina(m, "capriata_opt_calcolo");
            Assert.Equal(new[] { "catena A", "180", "260", "19" }, new[] { "descrizione", "b", "h", "classe" }.Select(r => Riga(Pagina(m, ct), r)));

            // BASE › legno-legno con 1 piano di taglio, its beam 1 "da capriata" 1: kept, its page lists the truss's members
            Get<ToolStripDropDownButton>(m, "mnu_unioni_base").DropDownItems.Cast<ToolStripItem>().First(i => (i.Tag as string) == "LL1").PerformClick();
            clUnione ul = Get<clUnione>(m, "UnioneGlob");
            string tl = "trave-1-" + ul.numero;
            var membri = cap.travi.Where(x => x != null && x.esiste != 0).Select(x => (object)x.numero);
            Func<AxXtremePropertyGrid.AxPropertyGrid, IEnumerable<object>> scelte = pg => Get<List<KeyValuePair<string, object>>>(Righe(pg.Categories).Single(i => i.Tag as string == "CDS_asta3D_num").Constraints, "list").Select(c => c.Value);
            Assert.Equal(membri, scelte(Modifica(m, tl, "capriata_numero", 1)));
            Assert.Equal(1, ul.travi.Single(x => x.numero == 1).capriata_numero);
            Pagina(m, "note_unione-" + ul.numero);
            Assert.Equal("1", Riga(Pagina(m, tl), "capriata_numero"));
            Assert.Equal(membri, scelte(Pagina(m, tl)));
        }

        // a new platform-frame structure (input semplificato › GENERA: two storeys of 2700 mm)
        using (frmMain f = Programma.Avvia())
        {
            f.Show();
            typeof(frmMain).GetField("Glob_mode2", BF).SetValue(f, "PF");
            Call(f, "nuova_struttura_PF", "");
            Call(f, "toolstrip_struttura_platformframe_ItemClicked", null, new ToolStripItemClickedEventArgs(new ToolStripButton { Tag = "IS" }));
            clStruttura_platform_frame s = Get<clStruttura_platform_frame>(f, "struttura_platformframe");
            // storey 1: h interp. 300 cm and x 2 m in mm (its top and the storey above move up), service class 2 kept
            clPiano p = s.Piani.Single(x => x.numero == 1);
            Modifica(f, "piano-1", "h_interpiano", "300");
            Modifica(f, "piano-1", "Pg_espl_0", "2");
            Assert.Equal(new[] { "300", "300" }, new[] { "h_interpiano", "h_fond" }.Select(r => Riga(Modifica(f, "piano-1", "classe_servizio-1", 2), r)));
            Assert.Equal(new double[] { 3000, 2000, 2, 5700 }, new double[] { p.h_interpiano, p.Pg_espl[0], p.classe_servizio, s.Piani.Single(x => x.numero == 2).h_fond });
            Pagina(f, "filifissi");
            Assert.Equal(new[] { "300", "2", "2" }, new[] { "h_interpiano", "Pg_espl_0", "classe_servizio-1" }.Select(r => Riga(Pagina(f, "piano-1"), r)));
            // the posts' page: Tx "solo positivo" (the beam handler's row) on the member the page shows
            var pg = Modifica(f, "pilastri", "Carichi_opt_verifica_carichi_0", 1);
            Assert.Equal(1, frmMain.asta_legno_glob.Carichi_opt_verifica_carichi[0]);
            Assert.Equal("1", Riga(pg, "Carichi_opt_verifica_carichi_0"));
        }
    }

    // The fire pages of a beam on supports and of a truss: the row "intradosso" sets face 2 (with face 0 it
    // takes the height), the row "lato sx" face 3 (with face 1 the width), as the fire check reads them
    [Fact]
    public void Pagine_fuoco_intradosso_e_lato_sx()
    {
        Programma.Rispondi(DialogResult.Yes);
        using (frmMain m = Programma.Avvia())
        {
            m.Show();
            Programma.Cartella("fuoco");
            Action<string> pagina = nodo =>
            {
                var righe = Righe(Pagina(m, nodo).Categories).Where(i => (i.Tag as string ?? "").StartsWith("fuoco_esposizione_lato|")).ToList();
                Assert.Contains(righe, i => i.Caption == "intradosso");
                Assert.All(righe.Where(i => i.Caption == "intradosso"), i => Assert.EndsWith("|2", i.Tag as string));
                Assert.All(righe.Where(i => i.Caption == "lato sx"), i => Assert.EndsWith("|3", i.Tag as string));
            };
            Get<ToolStripMenuItem>(m, "menuVerificaTraveAppoggi").PerformClick();
            pagina("traveDataFuoco-" + frmMain.asta_legno_glob.numero + "-9999");
            Get<ToolStripMenuItem>(m, "capriataTipoToolStripMenuItem").PerformClick();
            pagina("capriata_fuoco_gen");
        }
    }

    // The truss's pages: "stampa unica" Solo travi picked is kept (not Solo unioni) and shown again; the section's h shown as typed
    [Fact]
    public void Pagine_capriata_stampa_e_sezione()
    {
        Programma.Rispondi(DialogResult.Yes);
        using (frmMain m = Programma.Avvia())
        {
            m.Show();
            Programma.Cartella("capriata");
            Get<ToolStripMenuItem>(m, "capriataTipoToolStripMenuItem").PerformClick();
            foreach (string pagina in new[] { "capriata_dati_generali", "capriata_opt_calcolo" })
            {
                var righe = Get<List<KeyValuePair<string, object>>>(Righe(Pagina(m, pagina).Categories).Single(i => i.Tag as string == "stampa_relazione").Constraints, "list");
                Modifica(m, pagina, "stampa_relazione", righe.Single(c => c.Key == "Solo travi").Value);
                Assert.Equal("Solo travi", Righe(Pagina(m, pagina).Categories).Single(i => i.Tag as string == "stampa_relazione").MaskedText);
            }
            // the geometry page's section: h typed 260 is the members' height, its row shows it again (not b)
            Modifica(m, "capriata_parametri", "h_tipo", "260");
            Assert.Equal(260, frmMain.capriate.Single().catena.h);
            Assert.Equal(new[] { "260", Convert.ToString(frmMain.capriate.Single().catena.b, CultureInfo.InvariantCulture) }, new[] { "h_tipo", "b_tipo" }.Select(r => Riga(Pagina(m, "capriata_parametri"), r)));
        }
    }

    // A platform-frame structure from an imported project (Jasp), the tree's "cerca" page: floor 1 picked with the type
    // "trave" the page shows offers the numbers of that storey's beams, not of its posts
    [Fact]
    public void Cerca_asta_Jasp_travi_del_piano()
    {
        Programma.Rispondi(DialogResult.Yes);
        using (frmMain f = Programma.Avvia())
        {
            f.Show();
            typeof(frmMain).GetField("Glob_mode2", BF).SetValue(f, "PF");
            Call(f, "nuova_struttura_PF", "");
            clStruttura_platform_frame s = Get<clStruttura_platform_frame>(f, "struttura_platformframe");
            frmMain.Progetto.stampe_import_tipo = 8;
            s.Travi.Add(new clTrave { piano = 1, tipo = 0, CDS_asta2D_num = "12" });
            s.Pilastri.Add(new clTrave { piano = 1, tipo = 1, CDS_asta2D_num = "5" });
            // the "cerca" node's page (TV1_AfterSelect), then the grid's handler of its floor row
            clTrave cerca = frmMain.asta_legno_glob = new clTrave { tag = "search" };
            f.compila_PG1_asta_legno(ref cerca, 0);
            var pg = Get<AxXtremePropertyGrid.AxPropertyGrid>(f, "PG1");
            Assert.Equal(0, pg.FindItem(814682).Value);
            typeof(frmMain).GetMethod("PG1_change_trave_ref", BF).Invoke(f, new object[] { "CDS_asta3D_piano_2", cerca, 1 });
            Assert.Equal(new object[] { "12" }, Get<List<KeyValuePair<string, object>>>(pg.FindItem(814683).Constraints, "list").Select(c => c.Value));
        }
    }

    // A floor node ("solaio-N") of a platform-frame structure, its tree menu's "elimina" clicked and confirmed: the floor
    // leaves the structure's floor archive, as its archive node's "elimina" does
    [Fact]
    public void Menu_albero_elimina_solaio()
    {
        var box = Programma.Rispondi(DialogResult.No, "warning gestione archivio solai");
        using (frmMain f = Programma.Avvia())
        {
            f.Show();
            typeof(frmMain).GetField("Glob_mode2", BF).SetValue(f, "PF");
            Call(f, "nuova_struttura_PF", "");
            clStruttura_platform_frame s = Get<clStruttura_platform_frame>(f, "struttura_platformframe");
            int n = s.SolaiLegno[0].numero, tot = s.SolaiLegno.Count;
            TreeView tv = Get<TreeView>(f, "TV1");
            tv.SelectedNode = tv.Nodes.Add("solaio " + n);
            tv.SelectedNode.Tag = "solaio-" + n;
            Call(f, "contextMenuStripTV_Opening", null, new System.ComponentModel.CancelEventArgs());
            ContextMenuStrip menu = Get<ContextMenuStrip>(f, "contextMenuStripTV");
            Assert.Equal("elimina", menu.Items[0].Text);
            Call(f, "contextMenuStripTV_ClickedItem", menu, new ToolStripItemClickedEventArgs(menu.Items[0]));
            Assert.Contains("warning gestione archivio solai", box);
            Assert.Equal(tot - 1, s.SolaiLegno.Count);
            Assert.DoesNotContain(s.SolaiLegno, x => x.numero == n);
        }
    }

    // The bracket archive's page, a configuration's "connettore" row: the second connector picked and written to the archive
    // by the row's tag is the one the configuration shows again (the row holds the connector's id, which the configuration reads)
    [Fact]
    public void Archivio_angolari_connettore_della_configurazione()
    {
        Programma.Rispondi(DialogResult.Yes);
        using (frmMain f = Programma.Avvia())
        {
            f.Show();
            var x = new System.Xml.XmlDocument();
            x.Load(frmMain.ArchivioComponentiFile);
            x.SelectSingleNode("*/ANGOLARI").InnerXml += "<angolare id='ang1' name='angolare 1'><connettori><connettore id='conn0' descrizione='chiodo 4x60' />"
                + "<connettore id='conn1' descrizione='vite 5x50' /></connettori><caratteristiche><caratteristica giunzione='1' id_conn='conn0' /></caratteristiche></angolare>";
            x.Save(frmMain.ArchivioComponentiFile = Path.Combine(Programma.Cartella("angolari"), "ArchivioComponenti.xml"));
            f.compila_TV("archivio_angolari");
            string nodo = "archivio_angolare|ang1", tag = "caratteristiche|caratteristica|id_conn|0";
            var righe = Get<List<KeyValuePair<string, object>>>(Righe(Pagina(f, nodo).Categories).Single(i => i.Tag as string == tag).Constraints, "list");
            Call(f, "func_xml_archivioangolari_update", "ang1", tag, Riga(Modifica(f, nodo, tag, righe.Single(c => c.Key == "vite 5x50").Value), tag));
            f.compila_PG1_ArchivioAngolare("ang1", "ANGOLARI");
            Assert.Equal("vite 5x50/1 lato", Righe(Get<AxXtremePropertyGrid.AxPropertyGrid>(f, "PG1").Categories).Single(i => i.Caption == "configurazione 1").Value);
        }
    }

    // An X-Lam wall 2500 long with panels of at most 1200: the last 100 join the second panel (1300), which ends the stretch
    [Fact]
    public void Pannelli_parete_resto_corto()
    {
        var p = new clParete_PlatformFrame { b = 2500, b_max_pannello = 1200, xMessaggi = new System.Xml.XmlDocument().CreateElement("MESSAGGI") };
        p.verifica_aperture();
        var tratti = clFunctionsGen.parete_get_List_Tratti_x_pannelli(ref p, 0);
        Assert.Equal(new[] { "0 1200 1200 0", "1200 2500 1300 -1" }, tratti.Select(r => string.Join(" ", r.Take(4))));
    }

    // A wall 5000 long given an opening (2000 to 3000) after its stretches were made: both stretches are split, the opening between
    [Fact]
    public void Pannelli_parete_apertura_nuova()
    {
        var p = new clParete_PlatformFrame { b = 5000, b_max_pannello = 1200 };
        p.verifica_aperture();
        p.Aperture.Add(new clApertura { x = 2000, b = 1000 });
        var tratti = clFunctionsGen.parete_get_List_Tratti_x_pannelli(ref p, 1);
        Assert.Equal(new double[] { 0, 1200, 2000, 3000, 4200 }, tratti.Select(r => r[0]));
    }

    // A line wrapped in one-character delimiters, first and last removed: the last field keeps its data
    [Fact]
    public void Riga_tra_delimitatori_tiene_l_ultimo_campo()
    {
        Assert.Equal(new[] { "12", "ab" }, clFunctionsGen.string_to_array_str("|12|ab|", false, ' ', '|', true, true, "|"));
    }
}
