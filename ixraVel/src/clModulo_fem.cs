/*
 * Defines the data model for a finite-element representation of a platform-frame structure, plus
 * the mesh primitives used to build it. clModelloFem.genera_modello walks the structure's walls,
 * turns each wall with a non-negative archive number into a clFEM_parete through crea_da_parete,
 * and keeps the ones that report success, handing its own node list to each call. Point3D holds
 * coordinates with distance and angle helpers, and MeshNode, TriangleElement, QuadElement and
 * LineElement wrap points into numbered mesh entities, each type drawing ids from its own static
 * counter. NodeManager merges points that lie within a tolerance into one MeshNode, and
 * UnifiedMesh gathers nodes and elements and prints them to the console.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ixraVel
{
    public class clModelloFem
    {
        // parametri
        public int opt_mesh;
        /// <summary>
        /// Walls accepted by genera_modello are appended here. Nothing in this class clears the
        /// list, so calling genera_modello twice adds the same walls a second time.
        /// </summary>
        private List<clFEM_asta> ListBeam = new List<clFEM_asta>();
        private List<clFEM_parete> ListPareti = new List<clFEM_parete>();
        /// <summary>
        /// One shared list handed by reference to every crea_da_parete call, so all walls of the
        /// model see the same node collection.
        /// </summary>
        private List<clFEM_nodi> ListNodi = new List<clFEM_nodi>();

        /// <summary>
        /// Returns 0 only when struttura is null and 1 otherwise, whatever the individual walls
        /// report. A wall whose crea_da_parete call returns anything but 1 is skipped without
        /// affecting the return value.
        /// </summary>
        public int genera_modello(ref clStruttura_platform_frame struttura)
        {
            if (struttura == null) return 0;

            int res = 0;
            // creo le pareti NB: SOLO PLATFORMPARETI, non beam
            clFEM_parete NewParetePF;
            foreach(clParete_PlatformFrame parete in struttura.Pareti)
            {
                // Null entries in struttura.Pareti are skipped rather than stopping the loop.
                if (parete == null) continue;

                // The archive number picks the branch: 0 or more is handled as a platform wall,
                // and exactly -1 as a beam. Any other negative value matches neither branch, so
                // that wall is ignored.
                if(parete.num_archivio_std>=0)  // platform wall
                {
                    NewParetePF = new clFEM_parete();
                    res = NewParetePF.crea_da_parete(parete, this.opt_mesh, this.ListNodi, true);
                    if( res ==1)
                    {
                        ListPareti.Add(NewParetePF);
                    }
                }
                if(parete.num_archivio_std == -1)   // beam
                {
                    clFEM_asta newbeam = new clFEM_asta();

                }
            }


            return 1;
        }

        
        
    }
    // classe parete FEM, creata da muro platform frame
    public class clFEM_parete
    {
        
        public int numero;
        public int piano;
        public double b;
        /// <summary>
        /// The name is always built from numero and piano. For example, numero 3 and piano 1 give
        /// "3_piano-1". A value assigned through the setter is discarded.
        /// </summary>
        public string nome
        {
            get
            {
                return this.numero.ToString() + "_piano-" + this.piano.ToString();
            }
            set { ; }
        }
        public double[] Pin = new double[3];
        public double[] Pfin = new double[3];
        public List<clFEM_nodi> Nodi = new List<clFEM_nodi>();
        public clFEM_mesh mesh = new clFEM_mesh(); // mesh
        public List<clFEM_nodi> Nodi_inters = new List<clFEM_nodi>(); // nodi intersezione con altri elementi (tramezzi ortogonali)
        public List<clFEM_nodi> Nodi_aperture = new List<clFEM_nodi>(); // nodi perimetro aperture

        /// <summary>
        /// Returns 0 for a null wall and 1 otherwise, after copying the wall's numero and piano.
        /// genera_modello keeps the wall only when the result is 1.
        /// </summary>
        public int crea_da_parete(clParete_PlatformFrame parete, int opt_mesh, List<clFEM_nodi> NodiModello, bool baddnodes)
        {
            if (parete == null) return 0;
            // input
            this.numero = parete.numero;
            this.piano = parete.piano;


            return 1;
        }
        
    }
    // classe nodo FEM
    public class clFEM_nodi
    {
        public int numero;
        public int piano;
        public int filo;
        public double X;
        public double Y;
        public double Z;
        public string label="";
        public string tag="";
        /// <summary>
        /// Six entries, each null until a caller sets it.
        /// </summary>
        public string[] Constraints = new string[6];

    }
    // classe elemento asta (aste e travi serramenti ecc)
    public class clFEM_asta
    {
        public int numero;
        public int piano;
        public double L;
        public double[] Pin = new double[3];
        public double[] Pfin = new double[3];
    }
    public class clFEM_mesh
    {
        public int number = 0;
        public int tipo = 0; /* (0) structural wall (1) non-structural wall*/
        public List<clFEM_nodi> Nodes = new List<clFEM_nodi>();
        private List<List<int>> List_mesh = new List<List<int>>();
    }
    //------------------------------------------------------------------------------------------------------------
    //--- class for mesh
    //------------------------------------------------------------------------------------------------------------
    public struct Point3D
    {
        private double x;
        private double y;
        private double z;

        public double X { get { return x; } set { x = value; } }
        public double Y { get { return y; } set { y = value; } }
        public double Z { get { return z; } set { z = value; } }

        public Point3D(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// Full 3D Euclidean distance. For example, from (0,0,0) to (1,2,2) it is sqrt(1+4+4) = 3.
        /// </summary>
        public double DistanceTo(Point3D other)
        {
            double dx = X - other.X;
            double dy = Y - other.Y;
            double dz = Z - other.Z;
            return Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }
        /// <summary>
        /// Same as DistanceTo but with Z ignored. For example, (0,0,5) to (3,4,0) gives 5, not
        /// sqrt(50).
        /// </summary>
        public double DistanceXYTo(Point3D other)
        {
            double dx = X - other.X;
            double dy = Y - other.Y;
            double dz = 0;
            return Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }
        /// <summary>
        /// Passes the XY pairs of this point and then the other point, in that order, to
        /// clFunctionsGen.geomAngle and returns its result. Z plays no part.
        /// </summary>
        public double AngleXY(Point3D other)
        {
            double[] p1 = new double[] { X, Y};
            double[] p2 = new double[] { other.X, other.Y};
            return(clFunctionsGen.geomAngle(p1, p2));

            
        }
        public override string ToString() =>
            $"({X:F3}, {Y:F3}, {Z:F3})";

        /// <summary>
        /// Two points count as equal when every coordinate differs by less than 1e-6, so (1, 2, 3)
        /// equals (1.0000005, 2, 3).
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is Point3D)) return false;
            Point3D other = (Point3D)obj;
            return Math.Abs(X - other.X) < 1e-6 &&
                   Math.Abs(Y - other.Y) < 1e-6 &&
                   Math.Abs(Z - other.Z) < 1e-6;
        }

        /// <summary>
        /// Combines the hash codes of the exact component values with XOR.
        /// </summary>
        public override int GetHashCode() =>
            X.GetHashCode() ^ Y.GetHashCode() ^ Z.GetHashCode();
    }
    public class MeshNode
    {
        /// <summary>
        /// Shared by every MeshNode, so ids keep increasing across all meshes in the process until
        /// inizialize_counter resets them.
        /// </summary>
        private static int nextId = 1;
        public int Id { get; private set; }
        /// <summary>
        /// Set only inside this class, and the constructor leaves piano, filo and tag at their
        /// defaults: 0, 0 and null.
        /// </summary>
        public int piano { get; private set; }
        public int filo { get; private set; }
        public string tag { get; private set; }
        public Point3D Position { get; set; }

        public MeshNode(Point3D position)
        {
            Id = nextId++;
            Position = position;
        }
        /// <summary>
        /// Although called on one instance, this resets the static counter for all MeshNode
        /// objects. After a reset, new nodes can repeat ids that existing nodes already hold.
        /// </summary>
        public void inizialize_counter()
        {
            nextId = 1;
        }

        public override string ToString() =>
            $"Node {Id}: {Position}";
    }
    /// <summary>
    /// Ids come from a counter private to this class, so a triangle and a quad or line can share
    /// the same Id.
    /// </summary>
    public class TriangleElement // triangle finite element
    {
        public int Id { get; private set; }
        public MeshNode Node1 { get; set; }
        public MeshNode Node2 { get; set; }
        public MeshNode Node3 { get; set; }
        public string Origine { get; private set; } // tag disposizione elemento
        public int segment { get; private set; } // numero elemento di riferimento

        /// <summary>
        /// When Original_element is null, Origine stays null. When num_element is omitted, segment
        /// is 0.
        /// </summary>
        public TriangleElement(MeshNode n1, MeshNode n2, MeshNode n3, string Original_element = null, int num_element = 0)
        {
            Id = nextId++;
            Node1 = n1;
            Node2 = n2;
            Node3 = n3;
            if (Original_element != null) Origine = Original_element;
            segment = num_element;
        }

        public override string ToString() =>
            $"Triangle {Id}: Nodes [{Node1.Id}, {Node2.Id}, {Node3.Id}]";
        private static int nextId = 1;
        
        public void inizialize_counter()
        {
            nextId = 1;
        }
        /// <summary>
        /// Computed on each call by clMath.CalculateTriangleArea from the current node positions,
        /// so moving a node changes the result.
        /// </summary>
        public double CalculateArea()
        {
            double area = clMath.CalculateTriangleArea(this.Node1.Position, this.Node2.Position, this.Node3.Position);
            return area;
        }

    }
    public class QuadElement // quad finite element
    {
        public int Id { get; private set; }
        public MeshNode Node1 { get; set; }
        public MeshNode Node2 { get; set; }
        public MeshNode Node3 { get; set; }
        public MeshNode Node4 { get; set; }
        public string Origine { get; private set; } // tag disposizione elemento
        public int segment { get; private set; } // numero elemento di riferimento

        public QuadElement(MeshNode n1, MeshNode n2, MeshNode n3, MeshNode n4, string Original_element = null, int num_element = 0)
        {
            Id = nextId++;
            Node1 = n1;
            Node2 = n2;
            Node3 = n3;
            Node4 = n4;
            if (Original_element != null) Origine = Original_element;
            segment = num_element;
        }
        public void inizialize_counter()
        {
            nextId = 1;
        }

        public override string ToString() =>
            $"Quad {Id}: Nodes [{Node1.Id}, {Node2.Id}, {Node3.Id}, {Node4.Id}]";
        
        /// <summary>
        /// Splits the quad along the diagonal from Node1 to Node3 into triangles (1,2,3) and
        /// (1,3,4). For nodes listed in order around a convex quad, the two parts cover it exactly.
        /// For example, a unit square gives 0.5 + 0.5 = 1.
        /// </summary>
        public double CalculateArea()
        {
            // triangle1
            double area1 = clMath.CalculateTriangleArea(this.Node1.Position, this.Node2.Position, this.Node3.Position);
            // triangle2
            double area2 = clMath.CalculateTriangleArea(this.Node1.Position, this.Node3.Position, this.Node4.Position);
            //
            return (area1+area2);
        }
        /// <summary>
        /// This counter is separate from those of MeshNode, TriangleElement and LineElement.
        /// </summary>
        private static int nextId = 1;
    }
    public class LineElement // beam element
    {
        public int Id { get; private set; }
        public MeshNode Node1 { get; set; }
        public MeshNode Node2 { get; set; }
        public string Origine { get; private set; } // tag disposizione elemento
        public int segment { get; private set; } // numero elemento di riferimento

        public LineElement(MeshNode n1, MeshNode n2, string Original_element = null, int num_element = 0)
        {
            Id = nextId++;
            Node1 = n1;
            Node2 = n2;
            if (Original_element != null) Origine = Original_element;
            segment = num_element;
        }
        public void inizialize_counter()
        {
            nextId = 1;
        }


        /// <summary>
        /// Recomputed from the node positions on every access, including each call to ToString. For
        /// example, nodes at (0,0,0) and (3,4,0) give 5.
        /// </summary>
        public double Length => Node1.Position.DistanceTo(Node2.Position);

        public override string ToString() =>
            $"Line {Id}: Nodes [{Node1.Id}, {Node2.Id}], Length = {Length:F3}";
        private static int nextId = 1;
    }
    //------------------------------------------------------------------------------------------------------------
    //--- class for IMPORTED mesh
    //------------------------------------------------------------------------------------------------------------
    public class PolygonRegion
    {
        public List<Point3D> OuterPerimeter { get; set; }
        public List<List<Point3D>> InnerHoles { get; set; }
        public string Name { get; set; }
        public string tag { get; set; } // tag disposizione elemento
        /// <summary>
        /// Stored as given by the full constructor. The parameterless constructor leaves it false.
        /// </summary>
        public bool InnerHoles_rifLocal = false;
        //
        public Point3D PtColmo = new Point3D(0, 0, 0);
        public Point3D PbaseStart = new Point3D(0, 0, 0);
        public Point3D PbaseEnd = new Point3D(0, 0, 0);

        /// <summary>
        /// Gives empty perimeter and hole lists and an empty name, but tag stays null.
        /// </summary>
        public PolygonRegion()
        {
            OuterPerimeter = new List<Point3D>();
            InnerHoles = new List<List<Point3D>>();
            Name = "";
        }
        /// <summary>
        /// The angle in plan of the base line from PbaseStart to PbaseEnd, computed by
        /// clFunctionsGen.geomAngle from their XY pairs. With the default points, both pairs are
        /// (0,0).
        /// </summary>
        public double alfaXY()
        {
            double[] p1 = new double[] { this.PbaseStart.X, this.PbaseStart.Y };
            double[] p2 = new double[] { this.PbaseEnd.X, this.PbaseEnd.Y };
            return (clFunctionsGen.geomAngle(p1, p2));
        }
        // costruttore
        public PolygonRegion(string name, List<Point3D> outer, List<List<Point3D>> holes, string tag_str, bool bLocal)
        {
            Name = name;
            OuterPerimeter = outer;
            InnerHoles = holes;
            tag = tag_str;
            InnerHoles_rifLocal = bLocal;
        }
    }

    // classe linea
    public class Line1D
    {
        public Point3D Start { get; set; }
        public Point3D End { get; set; }
        public string Name { get; set; }
        public string Origine { get; private set; } // tag disposizione elemento
        public int segment { get; private set; } // numero elemento di riferimento

        /// <summary>
        /// Name starts as an empty string. Origine stays null when Original_element is null.
        /// </summary>
        public Line1D(Point3D start, Point3D end, string Original_element, int num_element)
        {
            Start = start;
            End = end;
            Name = ""; // default name
            if (Original_element != null) Origine = Original_element;
            segment = num_element;
        }
        public Line1D(string name, Point3D start, Point3D end, string Original_element, int num_element = 0)
        {
            Name = name;
            Start = start;
            End = end;
            if (Original_element != null) Origine = Original_element;
            segment = num_element;
        }
    }

    public class UnifiedMesh
    {
        /// <summary>
        /// The setters are private, but the lists themselves stay open to Add and Remove from
        /// outside.
        /// </summary>
        public List<MeshNode> Nodes { get; private set; }
        public List<TriangleElement> Triangles { get; private set; }
        public List<QuadElement> Quads { get; private set; }
        public List<LineElement> Lines { get; private set; }

        public UnifiedMesh()
        {
            Nodes = new List<MeshNode>();
            Triangles = new List<TriangleElement>();
            Quads = new List<QuadElement>();
            Lines = new List<LineElement>();
        }
        /// <summary>
        /// Writes only the counts of the four lists to the console.
        /// </summary>
        public void PrintSummary()
        {
            Console.WriteLine("=== MESH SUMMARY ===");
            Console.WriteLine($"Nodes: {Nodes.Count}");
            Console.WriteLine($"Triangles: {Triangles.Count}");
            Console.WriteLine($"Quads: {Quads.Count}");
            Console.WriteLine($"Lines: {Lines.Count}");
        }

        public void PrintDetails()
        {
            Console.WriteLine("\n=== NODES ===");
            foreach (var n in Nodes) Console.WriteLine(n);

            Console.WriteLine("\n=== TRIANGLES ===");
            foreach (var t in Triangles) Console.WriteLine(t);

            Console.WriteLine("\n=== QUADS ===");
            foreach (var q in Quads) Console.WriteLine(q);

            Console.WriteLine("\n=== LINES ===");
            foreach (var l in Lines) Console.WriteLine(l);
        }
    }

    public class NodeManager
    {
        private List<MeshNode> nodes;
        /// <summary>
        /// Points closer than this distance are merged into one node.
        /// </summary>
        private double tolerance;

        public NodeManager(double tolerance)
        {
            nodes = new List<MeshNode>();
            this.tolerance = tolerance;
        }

        /// <summary>
        /// Searches nodes in creation order and returns the first one strictly closer than
        /// tolerance, otherwise creates and stores a new node. With tolerance 0.01 and a node at
        /// (0,0,0), the point (0.005,0,0) returns that node. With tolerance 0, no distance is below
        /// it, so every call makes a new node. Each call costs one distance check per stored node.
        /// </summary>
        public MeshNode GetOrCreateNode(Point3D position)
        {
            foreach (var node in nodes)
            {
                if (node.Position.DistanceTo(position) < tolerance)
                    return node;
            }

            var newNode = new MeshNode(position);
            nodes.Add(newNode);
            return newNode;
        }

        /// <summary>
        /// Returns the internal list itself, so a caller that changes it also changes the nodes
        /// this manager matches against.
        /// </summary>
        public List<MeshNode> GetAllNodes() => nodes;

        public int NodeCount => nodes.Count;
    }
}
