using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using ixraVel;
using Xunit;

namespace ixraVel.Tests
{
    public class MissingTypesTests
    {
        // Two 100x200 members crossing at right angles: the overlap lies 450..550 along both.
        [Fact]
        public void Prismi_incrociati_si_intersecano_nel_tratto_comune()
        {
            var trave = new RectangularPrism(new Vector3(0, 0, 0), new Vector3(1000, 0, 0), 100, 200);
            var pilastro = new RectangularPrism(new Vector3(500, -500, 0), new Vector3(500, 500, 0), 100, 200);
            IntersectionResult r = PrismIntersectionDetector.CheckIntersection(trave, pilastro);
            Assert.True(r.Intersects);
            Assert.Equal(450, r.ProgressionStart1, 6);
            Assert.Equal(550, r.ProgressionEnd1, 6);
            Assert.Equal(450, r.ProgressionStart2, 6);
            Assert.Equal(550, r.ProgressionEnd2, 6);

            // parallel members 300 apart: no intersection, the gap between the faces is 200
            var parallela = new RectangularPrism(new Vector3(0, 300, 0), new Vector3(1000, 300, 0), 100, 200);
            r = PrismIntersectionDetector.CheckIntersection(trave, parallela);
            Assert.False(r.Intersects);
            Assert.Equal(200, r.MinimumDistance, 6);
        }

        // Print settings of the joints: frmStampa answers through frmMain.ComminicateFrm, which
        // stores the items and pushes the check-table option to every joint.
        [Fact]
        public void Impostazioni_di_stampa_tornano_a_frmMain()
        {
            frmMain.Progetto = new clProgetto();
            frmMain.StampaSetting_Gen = new clStampaSetting();
            frmMain.unioni = new List<clUnione> { new clUnione() };
            var main = (frmMain)FormatterServices.GetUninitializedObject(typeof(frmMain));
            System.GC.SuppressFinalize(main); // never constructed, so never disposed
            FieldInfo fs = typeof(frmMain).GetField("Settings", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (fs != null) fs.SetValue(main, new clSetting());
            MethodInfo m = typeof(frmMain).GetMethod("ComminicateFrm", BindingFlags.Instance | BindingFlags.NonPublic);

            var f = new frmStampa();
            f.CommunicateEvent += (frmStampa.Communicate)System.Delegate.CreateDelegate(typeof(frmStampa.Communicate), main, m);
            f.voci = "|legtab|";
            f.formato_stampe = 1;
            f.stampa_num_max_verifiche = 1;
            f.Show();
            ((CheckBox)f.Controls.Find("chk_brkpg", true)[0]).Checked = true;
            ((ComboBox)f.Controls.Find("cboNumMaxVerifiche", true)[0]).SelectedIndex = 0; // "Tutte"
            ((Button)f.Controls.Find("btnSalva", true)[0]).PerformClick();

            Assert.Equal("|legtab||brkpg|", frmMain.StampaSetting_Gen.stampaU_voci);
            Assert.Equal(0, frmMain.StampaSetting_Gen.stampa_num_max_verifiche);
            Assert.Equal(0, frmMain.unioni[0].stampa_num_max_verifiche);
            Assert.Equal(1, frmMain.Progetto.settings.formato_stampe);
        }

        // An L-shaped outline (area 6) is meshed along its own edges: the triangles cover it
        // exactly and none falls in the notch x > 1, y > 1. A 10 x 10 panel with a 4 x 3 opening
        // leaves 88, with the L as opening 94; the same in all three generators.
        [Fact]
        public void Mesh_di_un_contorno_a_L_copre_la_sua_area()
        {
            var elle = new List<Point3D> { new Point3D(0, 0, 0), new Point3D(4, 0, 0), new Point3D(4, 1, 0),
                new Point3D(1, 1, 0), new Point3D(1, 3, 0), new Point3D(0, 3, 0) };
            UnifiedMesh mesh = new ImprovedMeshGenerator().GenerateMesh(new PolygonRegion("L", elle, new List<List<Point3D>>(), "", false), false);
            Assert.Equal(6, mesh.Triangles.Sum(t => t.CalculateArea()), 6);
            foreach (TriangleElement t in mesh.Triangles)
            {
                double cx = (t.Node1.Position.X + t.Node2.Position.X + t.Node3.Position.X) / 3;
                double cy = (t.Node1.Position.Y + t.Node2.Position.Y + t.Node3.Position.Y) / 3;
                Assert.False(cx > 1 && cy > 1);
            }

            var pannello = new List<Point3D> { new Point3D(-3, -3, 0), new Point3D(7, -3, 0), new Point3D(7, 7, 0), new Point3D(-3, 7, 0) };
            var foro = new List<Point3D> { new Point3D(0, 0, 0), new Point3D(4, 0, 0), new Point3D(4, 3, 0), new Point3D(0, 3, 0) };
            mesh = new ImprovedMeshGenerator().GenerateMesh(new PolygonRegion("P", pannello, new List<List<Point3D>> { foro }, "", false), false);
            Assert.Equal(88, mesh.Triangles.Sum(t => t.CalculateArea()), 6);
            mesh = new ImprovedMeshGenerator().GenerateMesh(new PolygonRegion("P", pannello, new List<List<Point3D>> { elle }, "", false), false);
            Assert.Equal(94, mesh.Triangles.Sum(t => t.CalculateArea()), 6);

            // the same outline and openings through the other two generators
            var generatori = new List<Func<PolygonRegion, UnifiedMesh>> { r => new FixedMeshGenerator().GenerateMesh(r, false),
                r => new UnifiedMeshGenerator().GenerateMesh(new List<PolygonRegion> { r }, new List<Line1D>(), false) };
            foreach (var g in generatori)
            {
                Assert.Equal(6, g(new PolygonRegion("L", elle, new List<List<Point3D>>(), "", false)).Triangles.Sum(t => t.CalculateArea()), 6);
                Assert.Equal(88, g(new PolygonRegion("P", pannello, new List<List<Point3D>> { foro }, "", false)).Triangles.Sum(t => t.CalculateArea()), 6);
                Assert.Equal(94, g(new PolygonRegion("P", pannello, new List<List<Point3D>> { elle }, "", false)).Triangles.Sum(t => t.CalculateArea()), 6);
            }
        }

        // Quads merged from the triangles of a 4 x 4 panel with a V notch in its bottom edge (area 14):
        // two triangles pair only where their union is a convex quad, so no element has a corner
        // turning the wrong way; one quad and one triangle still cover the area.
        [Fact]
        public void Mesh_a_quad_solo_quad_convessi()
        {
            var intaglio = new List<Point3D> { new Point3D(0, 0, 0), new Point3D(2, 1, 0), new Point3D(4, 0, 0),
                new Point3D(4, 4, 0), new Point3D(0, 4, 0) };
            UnifiedMesh mesh = new UnifiedMeshGenerator().GenerateMesh(new List<PolygonRegion> { new PolygonRegion("V", intaglio, new List<List<Point3D>>(), "", false) }, new List<Line1D>(), true);
            Assert.Equal(14, mesh.Triangles.Sum(t => t.CalculateArea()) + mesh.Quads.Sum(q => q.CalculateArea()), 6);
            QuadElement q = Assert.Single(mesh.Quads);
            var n = new[] { q.Node1.Position, q.Node2.Position, q.Node3.Position, q.Node4.Position };
            var giri = Enumerable.Range(0, 4).Select(i => Math.Sign((n[(i + 1) % 4].X - n[i].X) * (n[(i + 2) % 4].Y - n[(i + 1) % 4].Y)
                - (n[(i + 1) % 4].Y - n[i].Y) * (n[(i + 2) % 4].X - n[(i + 1) % 4].X))).ToList();
            Assert.True(giri.All(g => g == giri[0] && g != 0), string.Join(" ", n));
        }

        // A 2 x 1 outline turned 90° about its own first corner (3, 2): that corner stays where it is, and the
        // others swing round it to (3, 4), (2, 4) and (2, 2).
        [Fact]
        public void Contorno_ruotato_attorno_al_suo_vertice()
        {
            double[,] V = clFunctionsGen.get_Vertex_array_rotated_moved(new double[,] { { 3, 2 }, { 5, 2 }, { 5, 3 }, { 3, 3 } },
                null, Math.PI / 2, new double[] { 3, 2 }, null);
            Assert.Equal(new double[] { 3, 2, 3, 4, 2, 4, 2, 2 }, V.Cast<double>().Select(v => Math.Round(v, 6)));
        }

        // Seismic risk class: PAM is the area under the cost-rate curve, the SLR rectangle and the
        // four trapezoids SLC-SLV, SLV-SLD, SLD-SLO and SLO-SLID (CG 8.3.4.1).
        [Fact]
        public void Classe_sismica_PAM_comprende_il_tratto_SLO_SLID()
        {
            Programma.Ferma(); // the program's data files beside the test host
            var p = new clProgetto();
            p.ParametriCalcolo.Calcola_classe_sisma_bonus = 1;
            var cs = new clClassificazioneSismica();
            Assert.True(cs.verifiche_calcola_classe_sismica(p, null, new double[] { 0.6, 0.6 }));
            double S = cs.lamda_SLC * cs.CR_SLR
                + (cs.lamda_SLV - cs.lamda_SLC) * (cs.CR_SLC + cs.CR_SLV) / 2
                + (cs.lamda_SLD - cs.lamda_SLV) * (cs.CR_SLV + cs.CR_SLD) / 2
                + (cs.lamda_SLO - cs.lamda_SLD) * (cs.CR_SLD + cs.CR_SLO) / 2
                + (cs.lamda_SLID - cs.lamda_SLO) * (cs.CR_SLO + cs.CR_SLID) / 2;
            Assert.Equal(Math.Round(S, 4), cs.PAM, 6);
            Assert.Equal(clClassificazioneSismica.classe_sisma_bonus_PAM_get_class_num(cs.PAM), cs.sismabonus_classe_PAM);
        }

        // Site values from the grid points around it by inverse distance (NTC, Allegato A): points
        // 0.1 and 0.3 away weigh 3 to 1; a grid point at the site itself gives its own values,
        // also when the site is looked up in the grid file.
        [Fact]
        public void Punto_INGV_interpolato_con_l_inverso_della_distanza()
        {
            var vicino = new clINGVPoint { LON = 12.6, LAT = 42.0 };
            var lontano = new clINGVPoint { LON = 12.8, LAT = 42.0 };
            for (int i = 0; i < 9; i++)
            {
                vicino.ag[i] = 1.0; vicino.F0[i] = 2.0; vicino.Tc[i] = 0.3;
                lontano.ag[i] = 2.0; lontano.F0[i] = 3.0; lontano.Tc[i] = 0.5;
            }
            var sito = new clINGVPoint { LON = 12.5, LAT = 42.0 };
            Assert.Equal(1, sito.interpola_da_punti(new List<clINGVPoint> { vicino, lontano }));
            Assert.Equal(1.25, sito.ag[6], 6);
            Assert.Equal(2.25, sito.F0[6], 6);
            Assert.Equal(0.35, sito.Tc[6], 6);

            sito = new clINGVPoint { LON = 12.6, LAT = 42.0 };
            Assert.Equal(1, sito.interpola_da_punti(new List<clINGVPoint> { lontano, vicino }));
            Assert.Equal(1.0, sito.ag[0], 6);
            Assert.Equal(2.0, sito.F0[0], 6);
            Assert.Equal(0.3, sito.Tc[0], 6);

            // a site on the grid point LON 12.50, LAT 41.95 of files/INGV_allB.csv takes its values
            Programma.Rispondi(DialogResult.OK);
            var par = new clParCalcolo();
            Assert.Equal(1, par.parametri_sismici_INGV_da_coordinate(41.95, 12.50, ""));
            Programma.Ferma();
            Assert.Equal(0.910, par.MatrixParSis[0, 6], 6);
        }

        // A plate pressed off-centre, moments about the neutral axis: 300 x 400 with no anchors, N = 100 kN
        // at 100 mm (M = 10 kNm) gives the triangular block x = 3 (200 - 100) = 300 and 2N / (b x) = 2.22
        // N/mm2; the same N centred on the plate with anchors compresses all of it, N / (b h) = 0.83 N/mm2,
        // and pulls no anchor.
        [Fact]
        public void Piastra_presso_inflessa_asse_neutro_e_tensione()
        {
            var pp = new PiastraPressoFlessione { b = 300, h = 400, N = 100000, M = 10e6 };
            pp.Calcola();
            Assert.True(pp.converged);
            Assert.Equal(300, pp.PosizioneAsseNeutro, 1);
            Assert.Equal(2.222, pp.TensioneMaxCompressione, 2);

            pp = new PiastraPressoFlessione { b = 300, h = 400, N = 100000, M = 0 };
            pp.Ancoraggi.Add(new Ancoraggio(350, 50, 314.16, "T1"));
            pp.Ancoraggi.Add(new Ancoraggio(350, 250, 314.16, "T2"));
            pp.Calcola();
            Assert.Equal(0, pp.parzializzata);
            Assert.Equal(0.833, pp.TensioneMaxCompressione, 2);
            Assert.Equal(0, pp.MaxTrazioneTotaleAncoraggi);
        }

        // A plate pulled (N = -50 kN) and bent (M = 5 kNm): the compressive strain that balances the pull on
        // the two anchors is not found (they take some 12 N), and the result says it did not converge.
        [Fact]
        public void Piastra_tesa_non_in_equilibrio_non_risulta_convergente()
        {
            var pp = new PiastraPressoFlessione { b = 300, h = 400, N = -50000, M = 5e6 };
            pp.Ancoraggi.Add(new Ancoraggio(350, 50, 314.16, "T1"));
            pp.Ancoraggi.Add(new Ancoraggio(350, 250, 314.16, "T2"));
            pp.Calcola();
            Assert.Equal(1, pp.parzializzata);
            Assert.False(pp.converged);

            // with M = 20 kNm the search ends on a wholly compressed plate, whose edge N/A - M h/2 / I = -1.25
            // N/mm2 is in tension: no such plate, so no converged result either
            pp = new PiastraPressoFlessione { b = 300, h = 400, N = -50000, M = 20e6 };
            pp.Ancoraggi.Add(new Ancoraggio(350, 50, 314.16, "T1"));
            pp.Ancoraggi.Add(new Ancoraggio(350, 250, 314.16, "T2"));
            pp.Calcola();
            Assert.Equal(0, pp.parzializzata);
            Assert.False(pp.converged);
        }
    }
}
