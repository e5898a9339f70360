using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using ixraVel;
using PdfSharpCore.Pdf;
using PdfSharpCore.Pdf.IO;
using Xunit;
using static Programma;

// Calculation report of a verified joint (RTF and PDF), the timber archive edited and saved, the licence screens in free mode,
// the truss's report (with its members' fire check) and the beam on supports' tabulato refused in free mode and written behind
// the EXTRA module's check, the platform-frame structure report's floor checks.
public class ReportTests
{
    // a report in the folder the program writes its reports to, and an RTF read as its text
    static string Relazione(frmMain f, string nome) { return Path.Combine(new[] { Get<string>(f, "DirSaveRelazioni"), frmMain.Progetto.DirWork, Get<string>(f, "DirDoc") }.First(Directory.Exists), nome); }
    static string Testo_rtf(string file) { return Regex.Replace(Regex.Replace(File.ReadAllText(file), @"\\[a-z]+-?\d* ?|[{}]", " "), @"\s+", " "); }

    // The text of the PDF report that the program writes from a report node
    static string Testo_pdf(frmMain f, XmlNode stampa)
    {
        string pdf = Path.Combine(Path.GetTempPath(), "Relazione_" + Guid.NewGuid().ToString("N") + ".pdf");
        Call(f, "PDF_CreateDocument_XML", stampa, "opengenio|" + pdf);
        var testo = new StringBuilder();
        using (PdfDocument doc = PdfReader.Open(pdf, PdfDocumentOpenMode.ReadOnly))
            foreach (PdfPage p in doc.Pages)
                for (int k = 0; k < p.Contents.Elements.Count; k++)
                    testo.Append(new PDFParser().ExtractTextFromPDFBytes(p.Contents.Elements.GetDictionary(k).Stream.Value));
        File.Delete(pdf);
        return testo.ToString();
    }

    // The program's notices and questions (message boxes) are closed as they open; the file dialog gets the file.
    static Timer Avvisi(List<string> testi, string file = null)
    {
        var t = new Timer { Interval = 200 };
        t.Tick += (s, e) =>
        {
            foreach (Form b in Application.OpenForms.Cast<Form>().ToList())
            {
                if (b.GetType().Name == "MessageBoxForm")
                {
                    testi.Add(string.Join("|", b.GetType().GetFields(BF).Where(x => x.FieldType == typeof(string)).Select(x => x.GetValue(b))));
                    b.Close();
                }
                else if (b.Modal && file != null && b.Controls.OfType<ComboBox>().Any(c => c.Text.EndsWith(".lic")))
                {
                    b.Controls.OfType<ComboBox>().First(c => c.Text.EndsWith(".lic")).Text = file;
                    b.Controls.OfType<Button>().First(c => c.Text == "Open").PerformClick();
                }
            }
        };
        t.Start();
        return t;
    }

    [Fact]
    public void Relazione_di_una_unione_verificata_in_RTF_e_PDF()
    {
        var testi = new List<string>();
        using (Avvisi(testi))
        using (var f = Programma.Avvia())
        {
            f.Show();
            f.inserisci_nuova_unione("LL1");
            clUnione u = Get<clUnione>(f, "UnioneGlob");
            u.travi[1].carichi.Add(new clCarico { numero = 1, Fy = 2, descrizione = "SLU" }); // 2 kN across the bolt
            Call(f, "verificaToolStripMenuItem_Click", null, EventArgs.Empty);
            XmlNode riga = u.xStampaExtra.SelectSingleNode("tabella[@nome='tabella_verifica_connessioni']/tr[last()]");
            Assert.Equal("OK", riga.ChildNodes[9].InnerText);
            string Vrd = riga.ChildNodes[7].InnerText, csic = riga.ChildNodes[8].InnerText;

            // what the free-mode gate of "relazione di calcolo › solo unione attuale" runs with a licence
            Call(f, "stampa_relazione", "");
            string rtf = Testo_rtf(Relazione(f, "Relazione_unione_1.rtf"));

            foreach (string file in new[] { rtf, Testo_pdf(f, u.xStampa) })
            {
                string letto = Regex.Replace(file, @"\s+", " ");
                Assert.Contains("GL24h", letto);            // the timber of the members
                Assert.Contains("M12x410", letto);          // the bolt
                Assert.Contains("Norma di riferimento NTC 2018", letto); // general data: the code
                Assert.Contains(Vrd, letto);
                Assert.Contains(csic, letto);
            }
        }
    }

    [Fact]
    public void Archivio_legno_modificato_salvato_e_riletto()
    {
        var testi = new List<string>();
        using (Avvisi(testi))
        using (var f = Programma.Avvia())
        {
            f.Show();
            string archivio = (string)Call(f, "file_archivio_legno");
            byte[] originale = File.ReadAllBytes(archivio);
            try
            {
                Get<ToolStripMenuItem>(f, "materialiToolStripMenuItem").PerformClick(); // Archivio › materiali
                clMaterialeLegno mat = frmMain.ArchivioMaterialeLegno.First(m => m.classe == "GL24h");
                TreeView tv = Get<TreeView>(f, "TV1");
                tv.SelectedNode = tv.Nodes[0].Nodes.Cast<TreeNode>().First(n => (string)n.Tag == "MatLegno-" + mat.numero);
                var pg = Get<AxXtremePropertyGrid.AxPropertyGrid>(f, "PG1");
                var fmk = pg.Categories.SelectMany(c => c.Childs).First(i => (string)i.Tag == "fmk");
                typeof(AxXtremePropertyGrid.AxPropertyGrid).GetMethod("CommitValue", BF).Invoke(pg, new object[] { fmk, "25.5" });
                var salva = Get<ToolStripMenuItem>(f, "msTVTop2");
                Assert.Equal("Salva archivio", salva.Text);
                Call(f, "msTVTop_ItemClicked", salva.Owner, new ToolStripItemClickedEventArgs(salva));

                frmMain.ArchivioMaterialeLegno.Clear();
                Call(f, "leggi_ArchivioLegno_XML"); // as start-up reads it
                Assert.Equal(25.5, frmMain.ArchivioMaterialeLegno.First(m => m.classe == "GL24h").fmk);
            }
            finally
            {
                File.WriteAllBytes(archivio, originale);
            }
        }
    }

    [Fact]
    public void Licenza_inventata_rifiutata_resta_la_versione_free()
    {
        string inventata = Path.Combine(Path.GetTempPath(), "licenzakip_legno.lic");
        File.WriteAllText(inventata, "non e' una licenza");
        string copia = Path.Combine(Application.StartupPath, "licenzakip_legno.lic");
        var testi = new List<string>();
        try
        {
            using (Avvisi(testi, inventata))
            using (var f = Programma.Avvia())
            {
                f.Show();
                Get<ToolStripMenuItem>(f, "tsm_licenza_attiva").PerformClick(); // Licenza › attiva licenza OFF-LINE
                Assert.Contains(testi, t => t.Contains("versione FREE"));

                Call(f, "tsm_licenza_login_Click", null, EventArgs.Empty);   // Licenza › login
                frmLogin login = Application.OpenForms.OfType<frmLogin>().First();
                login.Controls.Find("txtUtente", true)[0].Text = "utente";
                login.Controls.Find("txtPassword", true)[0].Text = "password";
                ((Button)login.Controls.Find("btnAccedi", true)[0]).PerformClick();
                Assert.Contains(testi, t => t.Contains("login non effettuato"));

                Get<ToolStripMenuItem>(f, "soloUnioneAttualeToolStripMenuItem").PerformClick(); // Stampa › relazione di calcolo › solo unione attuale
                Assert.Contains(testi, t => t.Contains("A SOLO SCOPO DIMOSTRATIVO"));     // the sample, not the report

                Assert.Equal(0, frmMain.Auth);
                Assert.Equal(0, Get<int>(f, "Auth_U") + Get<int>(f, "Auth_PF") + Get<int>(f, "Auth_BH") + Get<int>(f, "Auth_XLam"));
                Assert.Contains("FREE", f.Text);
                login.Close();
            }
        }
        finally
        {
            File.Delete(copia);
            File.Delete(inventata);
        }
    }
    [Fact]
    public void Stampa_struttura_da_impostazioni_di_stampa_rifiutata_in_versione_free()
    {
        var testi = new List<string>();
        using (Avvisi(testi))
        using (var f = Programma.Avvia())
        {
            f.Show();
            typeof(frmMain).GetField("Glob_mode2", BF).SetValue(f, "PF");
            Call(f, "nuova_struttura_PF", "");   // File › nuovo › platform-frame, in a fresh working folder
            Programma.Cartella("stampaPF");
            Call(f, "toolstrip_struttura_platformframe_ItemClicked", null, new ToolStripItemClickedEventArgs(new ToolStripButton { Tag = "IS" })); // GENERA
            string[] cartelle = new[] { Get<string>(f, "DirSaveRelazioni"), frmMain.Progetto.DirWork, Get<string>(f, "DirDoc") }.Where(Directory.Exists).ToArray();
            Func<string[]> relazioni = () => cartelle.SelectMany(d => Directory.GetFiles(d, "Stampa_relazione_struttura*.rtf")).ToArray();
            string[] prima = relazioni();

            Get<ToolStripMenuItem>(f, "impostazioniDiStampaToolStripMenuItem").PerformClick(); // Stampa › impostazioni di stampa
            frmStampa stampa = Application.OpenForms.OfType<frmStampa>().Single();
            ((Button)stampa.Controls.Find("btnStampa", true)[0]).PerformClick();

            Assert.Contains(testi, t => t.Contains("Modulo platform-frame in versione demo"));
            Assert.Equal(prima, relazioni());
        }
    }

    // The truss's tree node "Stampa RELAZIONE" in free mode refused with the EXTRA module's warning; behind the check, the report
    // with the roof floor's check, the members' SLU table and every member
    [Fact]
    public void Relazione_capriata_rifiutata_in_versione_free_scritta_con_il_modulo_EXTRA()
    {
        var testi = new List<string>();
        using (Avvisi(testi))
        using (var f = Programma.Avvia())
        {
            f.Show();
            Programma.Cartella("capriata");
            Get<ToolStripMenuItem>(f, "capriataTipoToolStripMenuItem").PerformClick(); // CAPRIATA › capriata (calcolo e verifica)
            string rtf = Relazione(f, "Relazione_capriate.rtf");
            File.Delete(rtf);
            TreeView tv = Get<TreeView>(f, "TV1");
            Action stampa = () => // another node, then "Stampa RELAZIONE"
            {
                tv.SelectedNode = Programma.Nodi(tv.Nodes).First(n => (n.Tag as string ?? "").StartsWith("capriata_dati_generali"));
                tv.SelectedNode = Programma.Nodi(tv.Nodes).First(n => (n.Tag as string ?? "").StartsWith("capriata_stamparelazione-"));
            };

            stampa();
            Assert.Contains(testi, t => t.Contains("modulo EXTRA"));
            Assert.False(File.Exists(rtf));

            Func<string> verificata = () => // "Stampa RELAZIONE" behind the EXTRA module's check: the report's text
            {
                int auth = frmMain.Auth, cp = frmMain.Auth_CP;
                try { frmMain.Auth = 1; frmMain.Auth_CP = 1; testi.Clear(); stampa(); }
                finally { frmMain.Auth = auth; frmMain.Auth_CP = cp; }
                Assert.DoesNotContain(testi, t => t.Contains("Errore in fase di stampa"));
                return Testo_rtf(rtf);
            };
            string testo = verificata();
            clSolaioLegno copertura = Get<clStruttura_platform_frame>(f, "struttura_platformframe").SolaiLegno.Single();
            Assert.Contains(copertura.nome, testo);                       // the roof floor, checked
            Assert.True(copertura.trave.coeff_sicurezza_SLU[0] > 0);
            clCapriata c = frmMain.capriate.Single();
            string slu = Regex.Match(testo, "Verifiche SLU travi.*Verifiche SLU agli appoggi").Value;
            string fuoco = Regex.Match(testo, "VERIFICHE DI RESISTENZA AL FUOCO.*SINTESI DEI RISULTATI").Value;
            Assert.All(c.travi.Where(t => t.esiste == 1 && t.coeff_sicurezza_SLU[0] >= 0), t =>
            {
                string nome = (t.descrizione != "" ? t.descrizione : t.nome.Replace("_", " ")) + " "; // each member's row, as the tables name it
                Assert.Contains(nome, slu);
                Assert.Contains(nome, fuoco);                             // and at fire
            });
            // the summary's fire row and least factor from the members' fire check
            Func<double, string> minimo = fs => "coeff. sic. minimo = " + Math.Round(new[] { c.coeff_sicurezza_SLU[0], c.coeff_sicurezza_SLU[1],
                c.coeff_sicurezza_SLU[2], c.coeff_sicurezza_SLE, fs }.Where(x => x >= 0).Min(), 2) + " ";
            double cs_fuoco = c.unione0.fuoco_verifica_status;
            Assert.True(cs_fuoco > 0);
            Assert.Matches(@"verifiche RES Fuoco \d+ \d+ " + Regex.Escape(Math.Round(cs_fuoco, 2).ToString()) + " ", testo);
            Assert.Contains(minimo(cs_fuoco), testo);

            // "effettua verifica" NO on the truss's fire page: no fire row, the least of the SLU and SLE factors
            tv.SelectedNode = Programma.Nodi(tv.Nodes).First(n => (n.Tag as string ?? "").StartsWith("capriata_fuoco_gen"));
            var pg = Get<AxXtremePropertyGrid.AxPropertyGrid>(f, "PG1");
            Call(pg, "CommitValue", pg.FindItem("effettua verifica"), 0);
            testo = verificata();
            Assert.Equal(-1, c.unione0.fuoco_verifica_status);
            Assert.DoesNotContain("verifiche RES Fuoco", testo);
            Assert.Contains(minimo(-1), testo);
        }
    }

    // The beam on supports' tree node "Tabulato verifiche" refused in free mode with the EXTRA module's warning; behind the check,
    // the node, its page's "STAMPA RELAZIONE" and the print of all its joint's beams write its combinations and its SLU and SLE checks; the platform-frame structure report,
    // split into its parts, prints the floors' checks once, with floor 1's check table and its rows in the SLE tables
    [Fact]
    public void Tabulato_trave_su_appoggi_e_verifiche_solai_della_struttura_scritti_con_il_modulo_EXTRA()
    {
        var testi = new List<string>();
        using (Avvisi(testi))
        using (var f = Programma.Avvia())
        {
            f.Show();
            Programma.Cartella("trave_appoggi");
            Get<ToolStripMenuItem>(f, "menuVerificaTraveAppoggi").PerformClick(); // EXTRA › travi › trave su appoggi o sospesa
            clTrave t = frmMain.asta_legno_glob;
            string rtf = Relazione(f, "Verifiche_trave_" + t.numero + ".rtf");
            File.Delete(rtf);
            TreeView tv = Get<TreeView>(f, "TV1");
            Func<string, TreeNode> nodo = tag => Programma.Nodi(tv.Nodes).First(n => n.Tag as string == tag + "-" + t.numero + "-9999");
            Action tabulato = () => { tv.SelectedNode = nodo("carsoltrave"); tv.SelectedNode = nodo("traveTabulatoP"); }; // the page, then "Tabulato verifiche"

            tabulato();
            Assert.Contains(testi, x => x.Contains("modulo EXTRA"));
            Assert.False(File.Exists(rtf));

            var testo = new List<string>();
            int auth = frmMain.Auth, cp = frmMain.Auth_CP;
            try
            {
                frmMain.Auth = 1; frmMain.Auth_CP = 1; testi.Clear();
                tabulato();
                testo.Add(Testo_rtf(rtf));
                File.Delete(rtf);
                tv.SelectedNode = nodo("carsoltrave"); // "geometria e carichi", its strip's "STAMPA RELAZIONE"
                ToolStripMenuItem stampa = Get<ToolStripMenuItem>(f, "msTVTop1");
                Assert.Equal(new object[] { "STAMPA RELAZIONE", true }, new object[] { stampa.Text, stampa.Available });
                Call(f, "msTVTop_ItemClicked", stampa.Owner, new ToolStripItemClickedEventArgs(stampa));
                testo.Add(Testo_rtf(rtf));
                // every beam of its joint (a negative beam number, no report node): the joint's report
                File.Delete(rtf = Relazione(f, "Relazione_di_calcolo.rtf"));
                typeof(frmMain).GetMethod("stampa_rtf_tab_verifica_trave_solaio", BF).Invoke(f, new object[] { Get<clUnione>(f, "UnioneGlob"), -1, null });
                testo.Add(Testo_rtf(rtf));
            }
            finally { frmMain.Auth = auth; frmMain.Auth_CP = cp; }
            Assert.DoesNotContain(testi, x => x.Contains("Errore"));
            Assert.All(testo, x =>
            {
                Assert.Contains("COMBINAZIONI DI CALCOLO SLU-SLV-SLD", x);                   // the combinations table
                Assert.Contains("csic.min=" + t.coeff_sicurezza_SLU[0].ToString("0.00"), x); // SLU 59.07
                Assert.Contains("csic.min=" + t.coeff_sicurezza_SLE.ToString("0.00"), x);    // SLE 38.76
            });
        }

        using (Avvisi(testi))
        using (var f = Programma.Avvia())
        {
            f.Show();
            typeof(frmMain).GetField("Glob_mode2", BF).SetValue(f, "PF");
            Call(f, "nuova_struttura_PF", "");   // File › nuovo › platform-frame, in a fresh working folder
            Programma.Cartella("solaiPF");
            Call(f, "toolstrip_struttura_platformframe_ItemClicked", null, new ToolStripItemClickedEventArgs(new ToolStripButton { Tag = "IS" })); // GENERA
            Call(f, "strutturaToolStripMenuItem_Click", null, EventArgs.Empty); // Calcola › struttura: floor 1 0.46, floor 2 0.58,
            frmData d = Application.OpenForms.OfType<frmData>().Last();        // then shows the combinations it generated: "salva", closed
            Call(d, "Msmenu_ItemClicked", null, new ToolStripItemClickedEventArgs(new ToolStripButton { Tag = "salva_combinazioni" }));
            d.Close();
            int auth = frmMain.Auth, pf = frmMain.Auth_PF, unico = frmMain.StampaSetting_Gen.stampa_file_unico;
            try
            {
                frmMain.Auth = 1; frmMain.Auth_PF = 1;
                Get<ToolStripMenuItem>(f, "impostazioniDiStampaToolStripMenuItem").PerformClick(); // Stampa › impostazioni di stampa: every item on
                frmStampa stampa = Application.OpenForms.OfType<frmStampa>().Single();
                ((CheckBox)stampa.Controls.Find("chkStampaUnica", true)[0]).Checked = false; // split into input, output and load-effect files
                ((Button)stampa.Controls.Find("btnStampa", true)[0]).PerformClick();
            }
            finally { frmMain.Auth = auth; frmMain.Auth_PF = pf; frmMain.StampaSetting_Gen.stampa_file_unico = unico; }
            string testo = string.Concat(Directory.GetFiles(Path.GetDirectoryName(Relazione(f, "x")), "Stampa_relazione_struttura*.rtf").Select(Testo_rtf));
            Assert.Single(Regex.Matches(testo, "VERIFICA SOLAI"));
            Assert.Single(Regex.Matches(testo, "CARATTERISTICHE SOLAI"));                  // the floors' archive, once
            Assert.Single(Regex.Matches(testo, " solaio n\\. 1 : "));                      // floor 1's check table
            Assert.Matches(@"SLE solai - 1 / 2 .*? \[mm\] 1 .*SLE solai - 2 / 2 .*? verifica 1 ", testo); // and its row in the SLE tables,
            double[] u = Regex.Match(testo, @"verifica 1 5 (\S+) (\S+) \S+ 1/250 (\S+) ").Groups.Cast<Group>().Skip(1).Select(g => double.Parse(g.Value, CultureInfo.InvariantCulture)).ToArray();
            Assert.True(u[1] > u[0] && u[2] == 20, string.Join(" ", u));                  // u,fin over u,inst, u,lim 5 m / 250
        }
    }

    // The column-base table of a connection without bolts: the empty fastener row keeps its place, so the
    // resistance heading stays at row 8 and the compression row follows it
    [Fact]
    public void Tabella_portapilastro_senza_bulloni_con_intestazione_resistenze()
    {
        using (var f = Programma.Avvia())
        {
            var u = new clUnione();
            u.inizializza_unione();
            var b = new clBloccoPiastre { portapilastro = new clPortaPilastro { descrizione = "portapilastro a croce", R1ck_timber = 50 } };
            b.piastre.Add(new clPiastra { b = 200, h = 200, s = 10 });
            b.piastre.Add(new clPiastra { b = 160, h = 250, s = 8 });
            var tab = (XmlNode)typeof(frmMain).GetMethod("stampa_xml_tab_dati_portapilastro", BF).Invoke(f, new object[] { u, b, null, false });
            Assert.Equal("", tab.ChildNodes[7].ChildNodes[1].InnerText);                 // fissaggi legno: none
            Assert.Equal("caratt. resistenza", tab.ChildNodes[8].ChildNodes[0].InnerText);
            Assert.Equal(new[] { "compressione", "R1,ck, timber", "50 kN" }, tab.ChildNodes[9].ChildNodes.Cast<XmlNode>().Select(c => c.InnerText));
        }
    }

    // The load table of a member linked to a 3D member prints the end it refers to: "estremo asta" 1 the initial, 0 the final
    [Fact]
    public void Tabella_combinazioni_asta_3D_con_il_suo_estremo()
    {
        var testi = new List<string>();
        using (Avvisi(testi))
        using (var f = Programma.Avvia())
        {
            f.Show();
            f.inserisci_nuova_unione("LL1");
            clUnione u = Get<clUnione>(f, "UnioneGlob");
            clTrave t = u.travi[1];
            t.carichi.Add(new clCarico { numero = 1, Fy = 2, descrizione = "SLU" });
            t.CDS_asta3D_num = "12";
            Func<int, string> riga = estremo =>
            {
                t.CDS_nodoIn = estremo;
                var tab = (XmlNode)typeof(frmMain).GetMethod("stampa_xml_tab_combinazioni_carico_trave", BF).Invoke(f, new object[] { u, t, null, false });
                return tab.ChildNodes[1].ChildNodes[0].InnerText;
            };
            Assert.Contains("aste 3D n. 12 / estremo iniz.", riga(1));
            Assert.DoesNotContain("estremo fin.", riga(1));
            Assert.Contains("aste 3D n. 12 / estremo fin.", riga(0));
            Assert.DoesNotContain("estremo iniz.", riga(0));
        }
    }

    // The floors' characteristics of the structure's and of the truss's reports give an XLam floor's panel density, not its thickness
    [Fact]
    public void Caratteristiche_solaio_XLam_con_la_densita_del_pannello()
    {
        var testi = new List<string>();
        using (Avvisi(testi))
        using (var f = Programma.Avvia())
        {
            var s = new clStruttura_platform_frame();
            var solaio = new clSolaioLegno { numero = 1, descrizione = "solaio XLam", tipo = 1, xlam_s = 160, xlam_rok = 470 };
            s.SolaiLegno.Add(solaio);
            var testo = new List<string>();
            foreach (bool struttura in new[] { true, false })
            {
                var d = new XmlDocument();
                XmlNode x = d.AppendChild(d.CreateElement("STAMPA"));
                if (struttura) clFunctionStampa.stampa_xml_relazione_struttura_archivio_solai(ref s, true, true, ref frmMain.Progetto, ref x, "c", "1", "", "|i_archivio_solai|");
                else clFunctionStampa.stampa_xml_relazione_archivio_solai(new List<clSolaioLegno> { solaio }, ref s, true, true, ref frmMain.Progetto, ref x, "c", "1", "", "|i_archivio_solai|");
                testo.Add(x.SelectSingleNode("tabella[@nome='tabella_archivio_solai_2']").InnerText);
            }
            Assert.DoesNotContain(testi, t => t.Contains("Errore in fase di stampa"));
            Assert.All(testo, t =>
            {
                Assert.Contains("- spess.pannello : 160 mm", t);
                Assert.Contains("- rok  = 470 kg/m3", t);
            });
        }
    }

    // A table of the report on a new page (newpage="1") is printed before the text that follows it
    [Fact]
    public void Relazione_PDF_testo_dopo_una_tabella_su_nuova_pagina()
    {
        using (var f = Programma.Avvia())
        {
            var x = new XmlDocument();
            x.LoadXml("<STAMPA><testo>prima</testo><tabella rows=\"1\" cols=\"1\" colsw=\"100\" newpage=\"1\"><tr><td>tabella</td></tr></tabella>"
                + "<testo>dopo</testo></STAMPA>");
            Assert.Matches("prima.*tabella.*dopo", Regex.Replace(Testo_pdf(f, x.DocumentElement), @"\s+", " "));
        }
    }

    // The "giudizio motivato" of a computed 2-storey platform-frame structure checks the mass of the top floor: its table
    // lists the walls of that floor, whose slabs and software mass it compares
    [Fact]
    public void Giudizio_motivato_con_le_pareti_del_piano_controllato()
    {
        var testi = new List<string>();
        using (Avvisi(testi))
        using (var f = Programma.Avvia())
        {
            f.Show();
            typeof(frmMain).GetField("Glob_mode2", BF).SetValue(f, "PF");
            Call(f, "nuova_struttura_PF", "");
            Programma.Cartella("giudizioPF");
            Call(f, "toolstrip_struttura_platformframe_ItemClicked", null, new ToolStripItemClickedEventArgs(new ToolStripButton { Tag = "IS" })); // GENERA
            var s = Get<clStruttura_platform_frame>(f, "struttura_platformframe");
            s.imposta_vento_neve_demo(ref frmMain.Progetto); // snow and wind data of the demo projects
            Call(f, "strutturaToolStripMenuItem_Click", null, EventArgs.Empty);
            int piano = s.Piani[s.Piani.Count - 1].numero;
            var d = new XmlDocument();
            XmlNode x = d.AppendChild(d.CreateElement("STAMPA"));
            clFunctionStampa.stampa_xml_relazione_struttura_GiudizioMotivato(ref s, false, ref frmMain.Progetto, ref x, "c", "1", "", "");
            XmlNode tab = x.SelectSingleNode("tabella[@nome='tabella_geometria_pareti_2']");
            Assert.NotEqual(1, piano);
            Assert.Contains("riferiti al piano " + piano, x.InnerText);
            Assert.Equal(s.Pareti.Where(w => w.piano == piano).Select(w => w.numero.ToString()),
                tab.ChildNodes.Cast<XmlNode>().Skip(3).Take(tab.ChildNodes.Count - 4).Select(r => r.ChildNodes[0].InnerText));

            // the roof slab of category B (offices): its short category name is printed whole
            clSolaioLegno solaio = s.SolaiLegno.Single(x1 => x1.numero == (int)s.List_solai_usati_piano(piano)[0][0]);
            solaio.carico.cat_var = 1;
            d = new XmlDocument();
            x = d.AppendChild(d.CreateElement("STAMPA"));
            Assert.True(clFunctionStampa.stampa_xml_relazione_struttura_GiudizioMotivato(ref s, false, ref frmMain.Progetto, ref x, "c", "1", "", ""));
            Assert.Contains("B.uffici", x.SelectSingleNode("tabella[@nome='tabella_masse_piano_2']").InnerText);
            Assert.DoesNotContain(testi, t => t.Contains("Errore in fase di stampa"));
        }
    }
}
