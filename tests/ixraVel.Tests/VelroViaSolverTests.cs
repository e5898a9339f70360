using System;
using System.IO;
using System.Linq;
using Xunit;

// velroVia solves a model file the way ixraVel launches it (frmSolver with the caller's arguments) and writes its result files.
public class VelroViaSolverTests
{
    const string Head = "MATERIALS:[\nmat:1;E=11000;G=690\n]\nSECTIONS:[\nUM=mm\nsection:1;b=100;h=200\n]\nBARS:[\nbar:1;Ni=1;Nf=2;mat=1;section=1\n]\n"
        + "LOAD_CASES:[\ncase:1;LoadType=dead\ncase:2;LoadType=live\n]\nCOMBINATIONS:[\ncomb:1;ccomb=1.3|1.5\n]\n";

    static string Run(string model)
    {
        string dir = Path.Combine(Path.GetTempPath(), "velroVia_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "m.dat"), model);
        new velroVia.frmSolver(new[] { "fileread:" + Path.Combine(dir, "m.dat") + "|fileout:" + Path.Combine(dir, "m_out.dat") + "|evento:velroViaTest|bopenout:0" }).Dispose();
        return dir;
    }

    // key of the first line starting with start after the line starting with header
    static double Val(string file, string header, string start, string key)
    {
        var lines = File.ReadAllLines(file);
        var line = lines.Skip(Array.FindIndex(lines, l => l.StartsWith(header)) + 1).First(l => l.StartsWith(start));
        return double.Parse(line.Split(';').First(f => f.StartsWith(key + "=")).Substring(key.Length + 1));
    }

    [Fact]
    public void SimplySupportedBeam_ReactionsMomentsAndCombination()
    {
        // L = 4000 mm; case 1: q = 2 N/mm down; case 2: P = 1000 N at midspan
        string dir = Run("NODES:[\nnode:1;X=0;Y=0;Z=0;constrain=1|1|1|1|0|0\nnode:2;X=4000;Y=0;Z=0;constrain=0|1|1|0|0|0\n]\n" + Head
            + "BAR_LOADS:[\nbar:1;case=1;type=u;qz=-2;sr=global\nbar:1;case=2;type=f;Fz=-1000;pos_iso=0;sr=global\n]\n");
        string nodes = Path.Combine(dir, "m_out_nlcf.dax"), bar = Path.Combine(dir, "m_out_lcf_bar1.dat");
        Assert.Equal(4000, Val(nodes, "node n1", "condizione 1:", "Fz"), 3);          // qL/2
        Assert.Equal(500, Val(nodes, "node n2", "condizione 2:", "Fz"), 3);           // P/2
        Assert.Equal(-4e6, Val(bar, "condizione 1:", "x=0;", "My"), 0);              // qL²/8, sagging negative
        Assert.Equal(-1e6, Val(bar, "condizione 2:", "x=0;", "My"), 0);              // PL/4
        Assert.Equal(-6.7e6, Val(Path.Combine(dir, "m_out_lccf_bar1.dat"), "combinazione 1:", "x=0;", "My"), 0);
        Assert.Equal(-9.0909, Val(Path.Combine(dir, "m_out_lcd_bar1.dat"), "condizione 1:", "x=0;", "Dz"), 4); // 5qL⁴/384EI
    }

    [Fact]
    public void BarLoads_GlobalAxesAndAbsolutePosition()
    {
        // bar along Y: sr=global keeps qx across the bar (not along it); pos_abs 1000 of 4000 splits P 3/4 to 1/4
        string dir = Run("NODES:[\nnode:1;X=0;Y=0;Z=0;constrain=1|1|1|0|1|0\nnode:2;X=0;Y=4000;Z=0;constrain=1|0|1|0|0|0\n]\n" + Head
            + "BAR_LOADS:[\nbar:1;case=1;type=u;qx=-2;sr=global\nbar:1;case=2;type=f;Fz=-1000;pos_abs=1000;sr=global\n]\n");
        string nodes = Path.Combine(dir, "m_out_nlcf.dax");
        Assert.Equal(4000, Val(nodes, "node n2", "condizione 1:", "Fx"), 3);
        Assert.Equal(750, Val(nodes, "node n1", "condizione 2:", "Fz"), 3);
        Assert.Equal(250, Val(nodes, "node n2", "condizione 2:", "Fz"), 3);
    }

    [Fact]
    public void BarLoads_NonUniformKeepsEveryDirection()
    {
        // a linear load written with qx, qy and qz (as ixraVel writes it) loads the bar in every direction given
        string dir = Run("NODES:[\nnode:1;X=0;Y=0;Z=0;constrain=1|1|1|1|0|0\nnode:2;X=4000;Y=0;Z=0;constrain=0|1|1|0|0|0\n]\n" + Head
            + "BAR_LOADS:[\nbar:1;case=1;type=nup;xpos=-1|1;qx=0|0;qy=-2|-2;qz=-1|-1;sr=global\n]\n");
        string nodes = Path.Combine(dir, "m_out_nlcf.dax");
        Assert.Equal(4000, Val(nodes, "node n1", "condizione 1:", "Fy"), 3);
        Assert.Equal(2000, Val(nodes, "node n1", "condizione 1:", "Fz"), 3);
    }

    [Fact]
    public void Units_SectionsAndPositionsFollowNodeLengthUnit()
    {
        // UMm=mm takes the nodes to metres: the sections' UM=mm takes b and h to metres too (E in N/m2, q in N/m)
        string dir = Run("UMm=mm\nNODES:[\nnode:1;X=0;Y=0;Z=0;constrain=1|1|1|1|0|0\nnode:2;X=4000;Y=0;Z=0;constrain=0|1|1|0|0|0\n]\n"
            + Head.Replace("E=11000;G=690", "E=11000000000;G=690000000") + "BAR_LOADS:[\nbar:1;case=1;type=u;qz=-2000;sr=global\n]\n");
        Assert.Equal(-0.0091, Val(Path.Combine(dir, "m_out_lcd_bar1.dat"), "condizione 1:", "x=0;", "Dz"), 4); // 5qL⁴/384EI
        // and a concentrated load's pos_abs too: 1000 mm of a 4000 mm bar splits P 3/4 to 1/4
        dir = Run("UMm=mm\nNODES:[\nnode:1;X=0;Y=0;Z=0;constrain=1|1|1|1|0|0\nnode:2;X=4000;Y=0;Z=0;constrain=0|1|1|0|0|0\n]\n" + Head
            + "BAR_LOADS:[\nbar:1;case=1;type=f;Fz=-1000;pos_abs=1000;sr=global\n]\n");
        string nodes = Path.Combine(dir, "m_out_nlcf.dax");
        Assert.Equal(750, Val(nodes, "node n1", "condizione 1:", "Fz"), 3);
        Assert.Equal(250, Val(nodes, "node n2", "condizione 1:", "Fz"), 3);
    }

    [Fact]
    public void Massimi_asta_all_inizio()
    {
        // simply supported beam with a moment at node 1: My and the rotation RY are largest at the bar's start (xi -1)
        Run("NODES:[\nnode:1;X=0;Y=0;Z=0;constrain=1|1|1|1|0|0\nnode:2;X=4000;Y=0;Z=0;constrain=0|1|1|0|0|0\n]\n" + Head
            + "NODAL_LOADS:[\nnode:1;case=1;My=1000000\n]\n");
        var bar = (BriefFiniteElementNet.Elements.BarElement)velroVia.frmSolver.modelB.Elements[0];
        var lc = velroVia.frmSolver.modelB.Nodes[0].Loads[0].Case;
        var gen = typeof(velroVia.frmSolver).Assembly.GetType("velroVia.clFunctionGen");
        var f = (double[])gen.GetMethod("Brief_get_max_bar_force").Invoke(null, new object[] { bar, lc, null, "My", -1, 0 });
        var d = (double[])gen.GetMethod("Brief_get_max_bar_displacement").Invoke(null, new object[] { bar, lc, null, "RY", -1, 0 });
        Assert.Equal(-1, f[1], 3);
        Assert.Equal(-1, d[1], 3);
    }

    [Fact]
    public void Numero_con_migliaia_e_decimali()
    {
        // the method's own example: "1.312,03" is 1312.03, the last separator the decimal one
        object gen = Activator.CreateInstance(typeof(velroVia.frmSolver).Assembly.GetType("velroVia.clFunctionGen"), true);
        Assert.Equal(1312.03, (double)Programma.Call(gen, "converti_str_to_db", "1.312,03"), 6);
    }
}
