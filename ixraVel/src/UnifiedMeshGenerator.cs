/*
 * Turns polygon regions with holes and straight 1D lines into one mesh of triangle, quad and line
 * elements, whose nodes all come from one NodeManager per GenerateMesh call. Each polygon is
 * projected onto the plane given by its Newell normal and centroid. Its holes are spliced into the
 * outer outline through bridges, the 2D outline is ear-clipped, and the triangles are mapped back
 * to the original 3D points through their indices. Adjacent triangles can then be paired greedily
 * into convex quads. The nested intersection-aware generator first cuts the lines at polygon outer
 * edges and inserts the crossing points into those edges, then passes the altered inputs to the
 * same base pipeline.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ixraVel
{
    /// <summary>
    /// Versione finale del generatore mesh che supporta poligoni e linee 1D
    /// </summary>
    public class UnifiedMeshGenerator
    {
        /// <summary>
        /// Every element built during one GenerateMesh call takes its nodes from this one manager,
        /// and the manager's nodes become mesh.Nodes only after all elements exist.
        /// </summary>
        private NodeManager nodeManager;
        /// <summary>
        /// Passed to every NodeManager and to the IntersectionDetector built in TryMergeTriangles,
        /// where it is the parallel limit and the parameter margin.
        /// </summary>
        private double tolerance;

        public UnifiedMeshGenerator(double tolerance)
        {
            this.tolerance = tolerance;
            this.nodeManager = new NodeManager(tolerance);
        }

        /// <summary>
        /// Defaults the tolerance to 1e-6, the same value the intersection-aware subclass uses by
        /// default.
        /// </summary>
        public UnifiedMeshGenerator() : this(1e-6) { }

        /// <summary>
        /// Genera una mesh unificata da poligoni e linee 1D
        /// </summary>
        public UnifiedMesh GenerateMesh(List<PolygonRegion> polygons, List<Line1D> lines1D, bool preferQuads)
        {
            var mesh = new UnifiedMesh();
            // The manager is rebuilt on each call, so GetAllNodes returns only nodes created for
            // this mesh and none from an earlier call.
            nodeManager = new NodeManager(tolerance);

            // Processa i poligoni per generare triangoli/quad
            foreach (var polygon in polygons)
            {
                // Polygons run before lines, so line endpoints are looked up in a manager that
                // already holds every polygon corner.
                ProcessPolygon(polygon, preferQuads, mesh);
            }

            // Processa le linee 1D
            foreach (var line in lines1D)
            {
                ProcessLine1D(line, mesh);
            }

            // Aggiungi tutti i nodi alla mesh
            mesh.Nodes.AddRange(nodeManager.GetAllNodes());

            // mesh.Nodes was filled just above, after every element was built, because elements
            // keep requesting nodes until the last line is processed.
            return mesh;
        }

        /// <summary>
        /// Processa un poligono generando triangoli e opzionalmente convertendoli in quad
        /// </summary>
        private void ProcessPolygon(PolygonRegion polygon, bool preferQuads, UnifiedMesh mesh)
        {
            // Genera i triangoli per il poligono
            var triangles = TriangulatePolygon(polygon.OuterPerimeter, polygon.InnerHoles);

            // Converte i triangoli in elementi mesh
            var local = new UnifiedMesh();
            // The scratch mesh local holds this polygon's elements until pairing is done, and each
            // corner is resolved to a node through the shared manager.
            foreach (var tri in triangles)
            {
                var n1 = nodeManager.GetOrCreateNode(tri.P1);
                var n2 = nodeManager.GetOrCreateNode(tri.P2);
                var n3 = nodeManager.GetOrCreateNode(tri.P3);

                var triangle = new TriangleElement(n1, n2, n3, polygon.Name, 0);
                local.Triangles.Add(triangle);
            }

            // Se preferiti i quad, prova a convertire triangoli adiacenti
            if (preferQuads)
            {
                // This runs only on the triangles of this polygon, so triangles of different
                // regions never merge.
                ConvertTrianglesToQuads(local);
            }

            // After the optional merge, local.Triangles holds only the unpaired triangles, and
            // those move into the result together with the new quads.
            mesh.Triangles.AddRange(local.Triangles);
            foreach (var q in local.Quads)
            {
                mesh.Quads.Add(q);
            }
        }

        /// <summary>
        /// Processa una linea 1D
        /// </summary>
        private void ProcessLine1D(Line1D line, UnifiedMesh mesh)
        {
            // Line ends go through the same manager as polygon corners, so lines and polygons draw
            // their nodes from one shared node set.
            var n1 = nodeManager.GetOrCreateNode(line.Start);
            var n2 = nodeManager.GetOrCreateNode(line.End);

            var lineElement = new LineElement(n1, n2, line.Name, 0);
            mesh.Lines.Add(lineElement);
        }

        /// <summary>
        /// Converte coppie di triangoli in quad dove possibile
        /// </summary>
        private void ConvertTrianglesToQuads(UnifiedMesh mesh)
        {
            // Triangles that found no partner, kept in their original order; they replace
            // mesh.Triangles at the end.
            var unmergedTriangles = new List<TriangleElement>();
            // Used as a set of indices already placed in a quad; the stored value is always true.
            var processedIndices = new Dictionary<int, bool>();

            // Pairing is greedy. Each triangle merges with the first later unprocessed neighbour
            // found that forms a convex quad with it, so the result depends on triangle order.
            for (int i = 0; i < mesh.Triangles.Count; i++)
            {
                // An index paired by an earlier i is skipped, so no triangle goes into two quads.
                if (processedIndices.ContainsKey(i)) continue;

                bool merged = false;
                for (int j = i + 1; j < mesh.Triangles.Count; j++)
                {
                    if (processedIndices.ContainsKey(j)) continue;

                    // Each unpaired i scans every later j, so the cost grows with the square of
                    // the polygon's triangle count.
                    var quad = TryMergeTriangles(mesh.Triangles[i], mesh.Triangles[j]);
                    if (quad != null)
                    {
                        mesh.Quads.Add(quad);
                        processedIndices[i] = true;
                        processedIndices[j] = true;
                        merged = true;
                        break;
                    }
                }

                // Example: for triangles A, B, C where A pairs with B and C pairs with nothing,
                // one quad is made and unmerged is [C]. B is skipped at its own i by the processed
                // check.
                if (!merged)
                {
                    unmergedTriangles.Add(mesh.Triangles[i]);
                }
            }

            // Sostituisci i triangoli con quelli non fusi
            mesh.Triangles.Clear();
            // The list is cleared and refilled in place, so local.Triangles, the list the caller
            // reads, ends up holding just the leftovers.
            mesh.Triangles.AddRange(unmergedTriangles);
        }

        /// <summary>
        /// Prova a fondere due triangoli in un quad
        /// </summary>
        private QuadElement TryMergeTriangles(TriangleElement t1, TriangleElement t2)
        {
            // Ottieni i nodi dei triangoli
            var nodes1 = new[] { t1.Node1, t1.Node2, t1.Node3 };
            var nodes2 = new[] { t2.Node1, t2.Node2, t2.Node3 };

            // Trova nodi condivisi
            var shared = new List<MeshNode>();
            // Nodes are matched by Id, not by reference or position, so two nodes count as one
            // only when their Ids are equal.
            var unique = new List<MeshNode>();

            // The first pass puts each t1 node in shared or unique. Contains keeps a node from
            // entering shared twice.
            foreach (var n1 in nodes1)
            {
                bool isShared = false;
                foreach (var n2 in nodes2)
                {
                    if (n1.Id == n2.Id)
                    {
                        if (!shared.Contains(n1)) shared.Add(n1);
                        isShared = true;
                        break;
                    }
                }
                if (!isShared) unique.Add(n1);
            }

            // The second pass adds the t2 nodes not already in shared. For two triangles with one
            // common edge, shared ends with 2 nodes and unique with 2: unique[0] from t1 and
            // unique[1] from t2.
            foreach (var n2 in nodes2)
            {
                bool isShared = false;
                foreach (var s in shared)
                {
                    if (n2.Id == s.Id)
                    {
                        isShared = true;
                        break;
                    }
                }
                if (!isShared) unique.Add(n2);
            }

            // Caso ideale: 2 nodi condivisi e 2 nodi unici, e quad convesso: le diagonali
            // shared[0]-shared[1] e unique[0]-unique[1] si incrociano all'interno di entrambe
            double s1, s2;
            // Example: t1 = (A,B,C) and t2 = (B,D,C) with A=(0,0), B=(1,0), C=(0,1), D=(1,1) give
            // shared [B,C] and unique [A,D]. BC and AD cross at (0.5,0.5) with s1 = s2 = 0.5, so
            // the quad B,A,C,D is built. The strict bounds act on clamped parameters, so a
            // crossing only at a diagonal's end is rejected. This happens for a non-convex or
            // flattened pair.
            if (shared.Count == 2 && unique.Count == 2
                && new IntersectionDetector(tolerance).LineSegmentIntersection(shared[0].Position, shared[1].Position,
                    unique[0].Position, unique[1].Position, out Point3D incrocio, out s1, out s2)
                && s1 > 0 && s1 < 1 && s2 > 0 && s2 < 1)
            {
                // Crea quad con ordinamento appropriato
                return new QuadElement(shared[0], unique[0], shared[1], unique[1], t1.Origine, 0);
            }

            // A pair with other than two shared nodes, parallel diagonals or diagonals that do not
            // cross inside both stays as two triangles.
            return null;
        }

        /// <summary>
        /// Triangola un poligono 3D usando proiezione 2D
        /// </summary>
        private List<Triangle3D> TriangulatePolygon(List<Point3D> outer, List<List<Point3D>> holes)
        {
            // Calcola la normale del piano
            Point3D normal, center;
            // The Newell normal and vertex centroid of the outer outline define the projection for
            // the holes as well, so holes are projected onto that same plane.
            CalculatePlaneNormal(outer, out normal, out center);

            // Proietta su piano 2D
            var outer2D = ProjectTo2D(outer, normal, center);
            // OrderPoints2D keeps the outline order and reverses it only when it is clockwise, so
            // the outer outline ends up counter-clockwise.
            var outerOrdered = OrderPoints2D(outer2D);

            // Processa i fori
            var holes2D = new List<List<Point2DProjection>>();
            // ProjectTo2D numbers points from 0 within each list. This offset shifts hole points
            // so that OriginalIndex indexes allPoints below, which lists outer first and then the
            // holes in this same order. Example: an outer of 4 points and holes of 3 and 5 give
            // hole indices 4 to 6 and 7 to 11.
            int indexOffset = outer.Count;
            foreach (var hole in holes)
            {
                var hole2D = ProjectTo2D(hole, normal, center);
                foreach (var p in hole2D)
                {
                    // This edit reaches the list's objects only because Point2DProjection is a
                    // reference type; the same objects are then reordered and bridged.
                    p.OriginalIndex += indexOffset;
                }
                indexOffset += hole.Count;
                // Ordering makes the hole counter-clockwise, and the reverse that follows leaves
                // it clockwise, opposite to the outer outline.
                var holeOrdered = OrderPoints2D(hole2D);
                holeOrdered.Reverse(); // Inverti l'orientamento per i fori
                holes2D.Add(holeOrdered);
            }

            // Fondi i fori con il contorno esterno
            var merged = MergeHolesWithOuter(outerOrdered, holes2D);

            // Triangola il poligono fuso
            var triangleIndices = TriangulateSimplePolygon2D(merged);

            // Converti indici in triangoli 3D
            var allPoints = new List<Point3D>(outer);
            // allPoints must follow the same outer-then-holes order used for the offsets, or the
            // index triples would pick the wrong corners.
            foreach (var hole in holes)
            {
                allPoints.AddRange(hole);
            }

            var triangles3D = new List<Triangle3D>();
            // Each index triple names three original 3D points, so the triangles keep the exact
            // input coordinates and the projection only steers which ears are chosen.
            foreach (var indices in triangleIndices)
            {
                triangles3D.Add(new Triangle3D(
                    allPoints[indices[0]],
                    allPoints[indices[1]],
                    allPoints[indices[2]]
                ));
            }

            return triangles3D;
        }

        /// <summary>
        /// Averages the vertices for the centre and uses Newell's method, which sums one term per
        /// edge, for the unit normal. Example: the square (0,0,0), (1,0,0), (1,1,0), (0,1,0) gets
        /// nz = (1-0)*(1+1) = 2 from its third edge and 0 from the other edges, which normalizes to
        /// (0,0,1). The normal follows the right-hand rule of the vertex order.
        /// </summary>
        private void CalculatePlaneNormal(List<Point3D> points, out Point3D normal, out Point3D center)
        {
            double cx = 0, cy = 0, cz = 0;
            foreach (var p in points)
            {
                cx += p.X;
                cy += p.Y;
                cz += p.Z;
            }
            cx /= points.Count;
            cy /= points.Count;
            cz /= points.Count;
            center = new Point3D(cx, cy, cz);

            double nx = 0, ny = 0, nz = 0;
            for (int i = 0; i < points.Count; i++)
            {
                var p1 = points[i];
                var p2 = points[(i + 1) % points.Count];

                nx += ((p1.Y - p2.Y) * (p1.Z + p2.Z));
                ny += ((p1.Z - p2.Z) * (p1.X + p2.X));
                nz += ((p1.X - p2.X) * (p1.Y + p2.Y));
            }

            double len = Math.Sqrt(nx * nx + ny * ny + nz * nz);
            // A collinear or zero-area outline gives a near-zero sum, and the fixed +Z fallback
            // below still lets the projection build a frame.
            if (len > 1e-10)
            {
                nx /= len;
                ny /= len;
                nz /= len;
            }
            else
            {
                // Fallback
                nx = 0;
                ny = 0;
                nz = 1;
            }

            normal = new Point3D(nx, ny, nz);
        }

        /// <summary>
        /// Coordinates are measured from center along the unit in-plane axes u and v, which drops
        /// each point's offset along the normal. Each point keeps its position in the input list as
        /// OriginalIndex.
        /// </summary>
        private List<Point2DProjection> ProjectTo2D(List<Point3D> points3D, Point3D normal, Point3D center)
        {
            // Crea sistema di coordinate locale
            Point3D u, v;
            CreateLocalCoordinateSystem(normal, out u, out v);

            var result = new List<Point2DProjection>();
            for (int i = 0; i < points3D.Count; i++)
            {
                var p = points3D[i];
                double dx = p.X - center.X;
                double dy = p.Y - center.Y;
                double dz = p.Z - center.Z;

                double proj_u = dx * u.X + dy * u.Y + dz * u.Z;
                double proj_v = dx * v.X + dy * v.Y + dz * v.Z;

                result.Add(new Point2DProjection(proj_u, proj_v, i));
            }

            return result;
        }

        /// <summary>
        /// Picks the axis whose normal component is smallest in magnitude, which keeps its cross
        /// product with the normal away from zero, then sets u = temp x n and v = n x u. Example: n
        /// = (0,0,1) picks (0,1,0), giving u = (1,0,0) and v = (0,1,0). Because u x v = n, a loop
        /// that runs counter-clockwise about n stays counter-clockwise in (u, v).
        /// </summary>
        private void CreateLocalCoordinateSystem(Point3D normal, out Point3D u, out Point3D v)
        {
            // Trova il vettore meno allineato con la normale
            Point3D temp;
            if (Math.Abs(normal.X) < Math.Abs(normal.Y) && Math.Abs(normal.X) < Math.Abs(normal.Z))
            {
                temp = new Point3D(1, 0, 0);
            }
            else if (Math.Abs(normal.Y) < Math.Abs(normal.Z))
            {
                temp = new Point3D(0, 1, 0);
            }
            else
            {
                temp = new Point3D(0, 0, 1);
            }

            // Crea sistema ortonormale
            u = CrossProduct(temp, normal);
            double lenU = Math.Sqrt(u.X * u.X + u.Y * u.Y + u.Z * u.Z);
            u = new Point3D(u.X / lenU, u.Y / lenU, u.Z / lenU);

            // u is unit and perpendicular to the unit normal, so v is already unit, and the
            // division below only absorbs rounding.
            v = CrossProduct(normal, u);
            double lenV = Math.Sqrt(v.X * v.X + v.Y * v.Y + v.Z * v.Z);
            v = new Point3D(v.X / lenV, v.Y / lenV, v.Z / lenV);
        }

        private Point3D CrossProduct(Point3D a, Point3D b)
        {
            return new Point3D(
                a.Y * b.Z - a.Z * b.Y,
                a.Z * b.X - a.X * b.Z,
                a.X * b.Y - a.Y * b.X
            );
        }

        /// <summary>
        /// Returns a new list, except when there are fewer than three points, in which case the
        /// input list itself comes back.
        /// </summary>
        private List<Point2DProjection> OrderPoints2D(List<Point2DProjection> points)
        {
            // With fewer than three points there is no orientation to fix, so the list is
            // returned as is.
            if (points.Count < 3) return points;

            // Calcola centroide
            double cx = 0, cy = 0;
            foreach (var p in points)
            {
                cx += p.X;
                cy += p.Y;
            }
            cx /= points.Count;
            cy /= points.Count;

            // Mantiene l'ordine del contorno, invertito se orario
            var ordered = new List<Point2DProjection>(points);
            // The input order is the outline itself, so it is kept; a negative signed area about
            // the 2D centroid (clockwise) reverses it. Any simple outline, convex or not, comes
            // out counter-clockwise in the (u, v) frame.
            double area2 = 0;
            for (int i = 0; i < ordered.Count; i++)
                area2 += (ordered[i].X - cx) * (ordered[(i + 1) % ordered.Count].Y - cy) - (ordered[(i + 1) % ordered.Count].X - cx) * (ordered[i].Y - cy);
            // Example: (0,0), (0,1), (1,1), (1,0) is clockwise and gives area2 = -2, so it is
            // reversed. Points keep their OriginalIndex, so reordering never changes which 3D
            // point a vertex stands for.
            if (area2 < 0) ordered.Reverse();

            return ordered;
        }

        /// <summary>
        /// Splices each hole into the outline built so far at its closest vertex pair, so a later
        /// hole can attach to a vertex of an earlier hole.
        /// </summary>
        private List<Point2DProjection> MergeHolesWithOuter(List<Point2DProjection> outer,
            List<List<Point2DProjection>> holes)
        {
            // With no holes, the outer list itself is returned rather than a copy.
            if (holes.Count == 0) return outer;

            var merged = new List<Point2DProjection>(outer);

            foreach (var hole in holes)
            {
                // Trova punti più vicini
                int outerIdx = 0, holeIdx = 0;
                double minDist = double.MaxValue;

                // This is a brute-force search over every outline vertex and every hole vertex; on
                // ties, the first pair found is kept.
                for (int i = 0; i < merged.Count; i++)
                {
                    for (int j = 0; j < hole.Count; j++)
                    {
                        double dx = merged[i].X - hole[j].X;
                        double dy = merged[i].Y - hole[j].Y;
                        double dist = Math.Sqrt(dx * dx + dy * dy);

                        if (dist < minDist)
                        {
                            minDist = dist;
                            outerIdx = i;
                            holeIdx = j;
                        }
                    }
                }

                // Crea bridge
                var bridge = new List<Point2DProjection>();
                // Example: outline [O0,O1,O2,O3], hole [H0,H1,H2] and closest pair O2-H1 give the
                // bridge [O2,H1,H2,H0,H1], inserted before O2. The result is
                // O0,O1,O2,H1,H2,H0,H1,O2,O3: out along O2-H1, around the hole, and back along the
                // same bridge. The repeated entries are the same objects.
                bridge.Add(merged[outerIdx]);

                // Aggiungi punti del foro
                for (int i = 0; i < hole.Count; i++)
                {
                    int idx = (holeIdx + i) % hole.Count;
                    bridge.Add(hole[idx]);
                }

                bridge.Add(hole[holeIdx]); // Chiudi

                // Inserisci bridge
                merged.InsertRange(outerIdx, bridge);
            }

            return merged;
        }

        /// <summary>
        /// Ear clipping over a copy of the outline. Each pass records the first valid ear as an
        /// OriginalIndex triple and removes its tip. The outline must be counter-clockwise, since
        /// IsValidEar accepts only positive turns.
        /// </summary>
        private List<int[]> TriangulateSimplePolygon2D(List<Point2DProjection> polygon)
        {
            var triangles = new List<int[]>();
            var remainingPoints = new List<Point2DProjection>(polygon);

            // Triangola iterativamente
            while (remainingPoints.Count > 3)
            {
                bool earFound = false;

                // Each pass restarts at index 0, so the triangles depend on where the outline
                // starts.
                for (int i = 0; i < remainingPoints.Count; i++)
                {
                    if (IsValidEar(i, remainingPoints))
                    {
                        // Trova indici originali
                        int n = remainingPoints.Count;
                        var prev = remainingPoints[(i - 1 + n) % n];
                        var curr = remainingPoints[i];
                        var next = remainingPoints[(i + 1) % n];

                        triangles.Add(new int[] { prev.OriginalIndex, curr.OriginalIndex, next.OriginalIndex });
                        remainingPoints.RemoveAt(i);
                        earFound = true;
                        break;
                    }
                }

                // When no ear is found, corners 0, 1 and 2 are emitted anyway and vertex 1 is
                // removed. Every pass therefore removes exactly one point, and the loop ends after
                // n - 3 passes.
                if (!earFound)
                {
                    // Forza taglio se non trova orecchio
                    if (remainingPoints.Count < 3) break;
                    triangles.Add(new int[] {
                        remainingPoints[0].OriginalIndex,
                        remainingPoints[1].OriginalIndex,
                        remainingPoints[2].OriginalIndex
                    });
                    remainingPoints.RemoveAt(1);
                }
            }

            // Ultimo triangolo
            if (remainingPoints.Count == 3)
            {
                // An outline of fewer than three points yields no triangles. Otherwise this last
                // triangle brings the total to n - 2.
                triangles.Add(new int[] {
                    remainingPoints[0].OriginalIndex,
                    remainingPoints[1].OriginalIndex,
                    remainingPoints[2].OriginalIndex
                });
            }

            return triangles;
        }

        /// <summary>
        /// Sign2D(prev, curr, next) &gt; 0 is a left turn, a convex corner of a counter-clockwise
        /// outline; for example, (0,0), (1,0), (0,1) gives 1. Collinear corners give 0 and are
        /// rejected.
        /// </summary>
        private bool IsValidEar(int i, List<Point2DProjection> polygon)
        {
            int n = polygon.Count;
            var prev = polygon[(i - 1 + n) % n];
            var curr = polygon[i];
            var next = polygon[(i + 1) % n];

            // Controlla se è convesso
            if (Sign2D(prev, curr, next) <= 0)
                return false;

            // Controlla altri vertici
            for (int j = 0; j < n; j++)
            {
                // The test skips the ear's own three positions and their bridge copies, the same
                // instances at other positions: a copy of a corner lies on the triangle without
                // being inside it.
                if (j != i && j != (i - 1 + n) % n && j != (i + 1) % n && polygon[j] != prev && polygon[j] != curr && polygon[j] != next)
                {
                    // Points on the ear's boundary count as inside, so a vertex that merely
                    // touches an edge also blocks the ear.
                    if (IsPointInTriangle2D(polygon[j], prev, curr, next))
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks the side of p against each edge in turn. p is outside only when the signs
        /// disagree, and zero signs are ignored, so edge and corner points count as inside and
        /// either winding of p1, p2, p3 works.
        /// </summary>
        private bool IsPointInTriangle2D(Point2DProjection p, Point2DProjection p1,
            Point2DProjection p2, Point2DProjection p3)
        {
            double d1 = Sign2D(p, p1, p2);
            double d2 = Sign2D(p, p2, p3);
            double d3 = Sign2D(p, p3, p1);

            bool hasNeg = (d1 < 0) || (d2 < 0) || (d3 < 0);
            bool hasPos = (d1 > 0) || (d2 > 0) || (d3 > 0);

            return !(hasNeg && hasPos);
        }

        /// <summary>
        /// Twice the signed area of p1, p2, p3: positive when they turn counter-clockwise, negative
        /// when clockwise and zero when collinear.
        /// </summary>
        private double Sign2D(Point2DProjection p1, Point2DProjection p2, Point2DProjection p3)
        {
            return (p1.X - p3.X) * (p2.Y - p3.Y) - (p2.X - p3.X) * (p1.Y - p3.Y);
        }

        /// <summary>
        /// This must stay a reference type: TriangulatePolygon edits OriginalIndex through a
        /// foreach variable, and IsValidEar tells bridge copies apart by reference.
        /// </summary>
        private class Point2DProjection
        {
            public double X { get; set; }
            public double Y { get; set; }
            /// <summary>
            /// Once TriangulatePolygon has applied the hole offset, this indexes the combined list
            /// of outer points followed by hole points.
            /// </summary>
            public int OriginalIndex { get; set; }

            public Point2DProjection(double x, double y, int originalIndex)
            {
                X = x;
                Y = y;
                OriginalIndex = originalIndex;
            }
        }

        /// <summary>
        /// Holds the original 3D corners, which ProcessPolygon turns into nodes in P1, P2, P3
        /// order.
        /// </summary>
        private struct Triangle3D
        {
            public Point3D P1, P2, P3;
            public Triangle3D(Point3D p1, Point3D p2, Point3D p3)
            {
                P1 = p1;
                P2 = p2;
                P3 = p3;
            }
        }

        /// <summary>
        /// Segment and triangle tests in 3D. tolerance is the limit for parallel directions and the
        /// slack on parameters and distances.
        /// </summary>
        public class IntersectionDetector
        {
            private double tolerance;

            public IntersectionDetector(double tolerance)
            {
                this.tolerance = tolerance;
            }

            /// <summary>
            /// Trova l'intersezione tra due segmenti nello spazio 3D
            /// </summary>
            public bool LineSegmentIntersection(Point3D lineStart, Point3D lineEnd,
                                               Point3D segStart, Point3D segEnd,
                                               out Point3D intersection,
                                               out double t1, out double t2)
            {
                // Outputs start at zero, so the parallel case returns zeros; the later false
                // returns can leave t1 and t2 already set.
                intersection = new Point3D(0, 0, 0);
                t1 = 0;
                t2 = 0;

                // Vettori per le due linee
                Point3D d1 = new Point3D(lineEnd.X - lineStart.X,
                                        lineEnd.Y - lineStart.Y,
                                        lineEnd.Z - lineStart.Z);
                Point3D d2 = new Point3D(segEnd.X - segStart.X,
                                        segEnd.Y - segStart.Y,
                                        segEnd.Z - segStart.Z);
                Point3D d3 = new Point3D(segStart.X - lineStart.X,
                                        segStart.Y - lineStart.Y,
                                        segStart.Z - lineStart.Z);

                // Cross product tra le direzioni
                Point3D cross = CrossProduct(d1, d2);
                double crossLen = Length(cross);

                // Linee parallele
                if (crossLen < tolerance)
                {
                    // crossLen equals |d1| times |d2| times the sine of the angle between them, so
                    // this limit depends on segment lengths as well as on the angle. Collinear
                    // overlapping segments also stop here.
                    return false;
                }

                // Calcola parametri di intersezione
                Point3D nCross = CrossProduct(d3, d2);
                // Solves lineStart + t1*d1 = segStart + t2*d2 by crossing with d2 (for t1) or d1
                // (for t2) and projecting on cross. Example: (0,0,0)-(2,0,0) and (1,-1,0)-(1,1,0)
                // give cross (0,0,4). d3 x d2 = (0,0,2) gives t1 = 8/16 = 0.5, and d3 x d1 =
                // (0,0,2) gives t2 = 0.5, so the segments meet at (1,0,0).
                t1 = DotProduct(nCross, cross) / (crossLen * crossLen);

                Point3D nCross2 = CrossProduct(d3, d1);
                t2 = DotProduct(nCross2, cross) / (crossLen * crossLen);

                // Verifica che l'intersezione sia nei segmenti
                if (t1 < -tolerance || t1 > 1 + tolerance ||
                    t2 < -tolerance || t2 > 1 + tolerance)
                {
                    // Parameters may overshoot [0, 1] by up to tolerance and still pass; they are
                    // clamped before returning.
                    return false;
                }

                // Calcola punto di intersezione
                intersection = new Point3D(
                    lineStart.X + t1 * d1.X,
                    lineStart.Y + t1 * d1.Y,
                    lineStart.Z + t1 * d1.Z
                );

                // Verifica precisione
                Point3D check = new Point3D(
                    segStart.X + t2 * d2.X,
                    segStart.Y + t2 * d2.Y,
                    segStart.Z + t2 * d2.Z
                );

                // For skew lines the parameters locate the closest points, which lie apart and are
                // rejected here. Coplanar crossings give a near-zero distance.
                double dist = Distance(intersection, check);
                if (dist > tolerance)
                {
                    return false;
                }

                // Clamp parametri
                t1 = Math.Max(0, Math.Min(1, t1));
                t2 = Math.Max(0, Math.Min(1, t2));

                return true;
            }

            /// <summary>
            /// Trova intersezione tra linea e faccia triangolare
            /// </summary>
            public bool LineTriangleIntersection(Point3D lineStart, Point3D lineEnd,
                                                Point3D triP1, Point3D triP2, Point3D triP3,
                                                out Point3D intersection,
                                                out double t)
            {
                intersection = new Point3D(0, 0, 0);
                t = 0;

                // Calcola normale della faccia
                Point3D edge1 = new Point3D(triP2.X - triP1.X,
                                           triP2.Y - triP1.Y,
                                           triP2.Z - triP1.Z);
                Point3D edge2 = new Point3D(triP3.X - triP1.X,
                                           triP3.Y - triP1.Y,
                                           triP3.Z - triP1.Z);
                Point3D normal = CrossProduct(edge1, edge2);
                double len = Length(normal);

                if (len < tolerance)
                {
                    return false; // Triangolo degenere
                }

                // With a unit normal, denom is the line length times the cosine of the angle to
                // the normal, so the parallel limit below scales with line length.
                normal = new Point3D(normal.X / len, normal.Y / len, normal.Z / len);

                // Direzione della linea
                Point3D dir = new Point3D(lineEnd.X - lineStart.X,
                                         lineEnd.Y - lineStart.Y,
                                         lineEnd.Z - lineStart.Z);

                // Verifica parallelismo
                double denom = DotProduct(normal, dir);
                if (Math.Abs(denom) < tolerance)
                {
                    return false; // Linea parallela al piano
                }

                // Calcola parametro t
                Point3D planeVec = new Point3D(triP1.X - lineStart.X,
                                              triP1.Y - lineStart.Y,
                                              triP1.Z - lineStart.Z);
                // t is the fraction along lineStart to lineEnd where the plane through triP1 is
                // met. Hits within tolerance past either end still count and are clamped to 0 or 1
                // at the end.
                t = DotProduct(planeVec, normal) / denom;

                // Verifica range
                if (t < -tolerance || t > 1 + tolerance)
                {
                    return false;
                }

                // Calcola punto di intersezione con il piano
                intersection = new Point3D(
                    lineStart.X + t * dir.X,
                    lineStart.Y + t * dir.Y,
                    lineStart.Z + t * dir.Z
                );

                // Verifica se il punto è dentro il triangolo
                if (!IsPointInTriangle3D(intersection, triP1, triP2, triP3))
                {
                    return false;
                }

                // Clamp t
                t = Math.Max(0, Math.Min(1, t));

                return true;
            }

            /// <summary>
            /// Verifica se un punto 3D è dentro un triangolo 3D
            /// </summary>
            private bool IsPointInTriangle3D(Point3D p, Point3D p1, Point3D p2, Point3D p3)
            {
                // Coordinate baricentriche
                Point3D v0 = new Point3D(p3.X - p1.X, p3.Y - p1.Y, p3.Z - p1.Z);
                Point3D v1 = new Point3D(p2.X - p1.X, p2.Y - p1.Y, p2.Z - p1.Z);
                Point3D v2 = new Point3D(p.X - p1.X, p.Y - p1.Y, p.Z - p1.Z);

                double dot00 = DotProduct(v0, v0);
                double dot01 = DotProduct(v0, v1);
                double dot02 = DotProduct(v0, v2);
                double dot11 = DotProduct(v1, v1);
                double dot12 = DotProduct(v1, v2);

                // Barycentric weights: u weights p3 and v weights p2. p is inside when both are
                // non-negative and sum to at most 1, each bound loosened by tolerance.
                // LineTriangleIntersection reaches this only after rejecting triangles whose edge
                // cross product is shorter than tolerance.
                double inv = 1.0 / (dot00 * dot11 - dot01 * dot01);
                double u = (dot11 * dot02 - dot01 * dot12) * inv;
                double v = (dot00 * dot12 - dot01 * dot02) * inv;

                return (u >= -tolerance) && (v >= -tolerance) && (u + v <= 1 + tolerance);
            }

            // Metodi helper
            private Point3D CrossProduct(Point3D a, Point3D b)
            {
                return new Point3D(
                    a.Y * b.Z - a.Z * b.Y,
                    a.Z * b.X - a.X * b.Z,
                    a.X * b.Y - a.Y * b.X
                );
            }

            private double DotProduct(Point3D a, Point3D b)
            {
                return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
            }

            private double Length(Point3D p)
            {
                return Math.Sqrt(p.X * p.X + p.Y * p.Y + p.Z * p.Z);
            }

            private double Distance(Point3D a, Point3D b)
            {
                return Math.Sqrt((a.X - b.X) * (a.X - b.X) +
                               (a.Y - b.Y) * (a.Y - b.Y) +
                               (a.Z - b.Z) * (a.Z - b.Z));
            }

            // Classe per rappresentare un'intersezione
            public class Intersection
            {
                /// <summary>
                /// A record of one hit, with both elements and their parameters; ToString reports
                /// only Type and Point.
                /// </summary>
                public Point3D Point { get; set; }
                public string Type { get; set; }
                public object Element1 { get; set; }
                public object Element2 { get; set; }
                public double Parameter1 { get; set; }
                public double Parameter2 { get; set; }

                public override string ToString()
                {
                    return $"{Type} at {Point}";
                }
            }
        }

        // Classe che rappresenta un segmento di polilinea risultato dalla suddivisione
        public class PolylineSegment
        {
            /// <summary>
            /// ParameterStart and ParameterEnd locate the piece on the 0 to 1 range of the original
            /// line, so a piece cut again still maps back to the whole line.
            /// </summary>
            public Point3D Start { get; set; }
            public Point3D End { get; set; }
            public double ParameterStart { get; set; }  // Parametro t originale
            public double ParameterEnd { get; set; }     // Parametro t originale
            public string SourceName { get; set; }       // Nome della linea originale

            public PolylineSegment(Point3D start, Point3D end, double tStart, double tEnd, string source)
            {
                Start = start;
                End = end;
                ParameterStart = tStart;
                ParameterEnd = tEnd;
                SourceName = source;
            }
        }

        // Classe per mantenere traccia dei punti di split sui bordi dei poligoni
        public class EdgeSplitPoint
        {
            public Point3D Point { get; set; }           // Coordinate 3D del punto
            public int EdgeIndex { get; set; }           // Indice del bordo del poligono
            public double Parameter { get; set; }        // Parametro sul bordo [0,1]

            public EdgeSplitPoint(Point3D point, int edgeIndex, double parameter)
            {
                Point = point;
                EdgeIndex = edgeIndex;
                Parameter = parameter;
            }
        }

        /// <summary>
        /// Generatore mesh con supporto intersezioni
        /// </summary>
        public class UnifiedMeshGeneratorWithIntersections : UnifiedMeshGenerator
        {
            /// <summary>
            /// Built with the same tolerance value as the base, so cuts and quad checks share one
            /// margin.
            /// </summary>
            private IntersectionDetector detector;
            /// <summary>
            /// When false, GenerateMesh is exactly the base call.
            /// </summary>
            private bool enableIntersections;

            public UnifiedMeshGeneratorWithIntersections(double tolerance, bool enableIntersections) : base(tolerance)
            {
                this.detector = new IntersectionDetector(tolerance);
                this.enableIntersections = enableIntersections;
            }

            public UnifiedMeshGeneratorWithIntersections() : this(1e-6, true) { }

            /// <summary>
            /// Declared with new, so it hides the base method instead of overriding it. A caller
            /// holding this object as UnifiedMeshGenerator runs the base GenerateMesh, with no
            /// cutting.
            /// </summary>
            public new UnifiedMesh GenerateMesh(List<PolygonRegion> polygons, List<Line1D> lines1D, bool preferQuads)
            {
                // Both phases below test the original inputs: lines are cut by the original outer
                // edges, and polygons are split by the whole, uncut lines.
                if (!enableIntersections)
                {
                    // Usa il metodo base senza intersezioni
                    return base.GenerateMesh(polygons, lines1D, preferQuads);
                }

                // Prima fase: Suddividi le linee dove intersecano i bordi dei poligoni
                var subdividedLines = SubdivideLinesByPolygonEdges(lines1D, polygons);

                // Seconda fase: Suddividi i poligoni dove intersecano le linee
                var subdividedPolygons = SubdividePolygonsByLines(polygons, lines1D);

                // Terza fase: Genera mesh con la suddivisione
                return base.GenerateMesh(subdividedPolygons, subdividedLines, preferQuads);
            }

            // Suddivide le linee dove intersecano i bordi dei poligoni
            private List<Line1D> SubdivideLinesByPolygonEdges(List<Line1D> lines, List<PolygonRegion> polygons)
            {
                // Every input line is replaced by its pieces, even when it is not cut at all.
                var subdivided = new List<Line1D>();

                foreach (var line in lines)
                {
                    // Lista di segmenti per questa linea
                    var segments = new List<PolylineSegment>();
                    // Starts from the whole line as one piece spanning parameters 0 to 1.
                    segments.Add(new PolylineSegment(line.Start, line.End, 0, 1, line.Name));

                    // Per ogni poligono, trova intersezioni e suddividi
                    foreach (var polygon in polygons)
                    {
                        // Each polygon cuts the pieces left by the previous polygons, so a line
                        // crossing two polygons is cut at the edges of both.
                        segments = SubdivideSegmentsByPolygonEdges(segments, polygon);
                    }

                    // Converti i segmenti in linee
                    for (int i = 0; i < segments.Count; i++)
                    {
                        // Pieces are numbered _seg1, _seg2 and so on in order along the line; an
                        // uncut line becomes a single _seg1.
                        var segment = new Line1D(
                            $"{line.Name}_seg{i + 1}",
                            segments[i].Start,
                            segments[i].End,
                            line.Origine,
                            0
                        );
                        subdivided.Add(segment);
                    }

                    // Log delle suddivisioni
                    if (segments.Count > 1)
                    {
                        Console.WriteLine($"Linea '{line.Name}' suddivisa in {segments.Count} segmenti");
                    }
                }

                return subdivided;
            }

            // Suddivide una lista di segmenti usando i bordi di un poligono
            private List<PolylineSegment> SubdivideSegmentsByPolygonEdges(List<PolylineSegment> segments, PolygonRegion polygon)
            {
                var result = new List<PolylineSegment>();

                foreach (var segment in segments)
                {
                    // Lista di intersezioni per questo segmento
                    var intersections = new List<IntersectionPoint>();

                    // Aggiungi punto iniziale
                    intersections.Add(new IntersectionPoint(segment.Start, segment.ParameterStart));

                    // Trova intersezioni con i bordi del poligono
                    for (int i = 0; i < polygon.OuterPerimeter.Count; i++)
                    {
                        // Only outer perimeter edges are tested, so hole outlines never cut lines.
                        // The modulo closes the outline from the last vertex back to the first.
                        var edgeStart = polygon.OuterPerimeter[i];
                        var edgeEnd = polygon.OuterPerimeter[(i + 1) % polygon.OuterPerimeter.Count];

                        Point3D intersectionPoint;
                        double tLine, tEdge;

                        if (detector.LineSegmentIntersection(
                            segment.Start, segment.End,
                            edgeStart, edgeEnd,
                            out intersectionPoint, out tLine, out tEdge))
                        {
                            // Calcola il parametro t della linea originale
                            double tOriginal = segment.ParameterStart +
                                             tLine * (segment.ParameterEnd - segment.ParameterStart);

                            // Solo se l'intersezione è interna al segmento corrente
                            if (tLine > 0.0001 && tLine < 0.9999)
                            {
                                // Example: a piece spanning 0.5 to 1 hit at tLine 0.4 maps to 0.5
                                // + 0.4 * 0.5 = 0.7 on the original line. Hits within 0.0001 of a
                                // piece end are skipped, since the piece's own ends are already in
                                // the list.
                                intersections.Add(new IntersectionPoint(intersectionPoint, tOriginal));
                                Console.WriteLine($"  Intersezione trovata: {intersectionPoint} (t={tOriginal:F4})");
                            }
                        }
                    }

                    // Aggiungi punto finale
                    intersections.Add(new IntersectionPoint(segment.End, segment.ParameterEnd));

                    // Ordina le intersezioni per parametro
                    intersections.Sort((a, b) => a.Parameter.CompareTo(b.Parameter));

                    // Rimuovi duplicati molto vicini
                    var uniqueIntersections = new List<IntersectionPoint>();
                    // After sorting by original parameter, the list runs from the piece start to
                    // its end, so near-duplicates are neighbours.
                    uniqueIntersections.Add(intersections[0]);

                    // Each point is compared only with the last point kept, using a fixed 1e-6 gap
                    // regardless of tolerance. A zero-length piece keeps only its start and so
                    // yields no output piece.
                    for (int i = 1; i < intersections.Count; i++)
                    {
                        if (intersections[i].Point.DistanceTo(uniqueIntersections[uniqueIntersections.Count - 1].Point) > 1e-6)
                        {
                            uniqueIntersections.Add(intersections[i]);
                        }
                    }

                    // Crea segmenti tra intersezioni consecutive
                    for (int i = 0; i < uniqueIntersections.Count - 1; i++)
                    {
                        // Consecutive kept points become pieces, so k interior cuts turn one piece
                        // into k + 1.
                        result.Add(new PolylineSegment(
                            uniqueIntersections[i].Point,
                            uniqueIntersections[i + 1].Point,
                            uniqueIntersections[i].Parameter,
                            uniqueIntersections[i + 1].Parameter,
                            segment.SourceName
                        ));
                    }
                }

                return result;
            }

            // Classe helper per punti di intersezione
            private class IntersectionPoint
            {
                public Point3D Point { get; set; }
                public double Parameter { get; set; }

                public IntersectionPoint(Point3D point, double parameter)
                {
                    Point = point;
                    Parameter = parameter;
                }
            }

            // Suddivide i poligoni dove intersecano le linee
            private List<PolygonRegion> SubdividePolygonsByLines(List<PolygonRegion> polygons, List<Line1D> lines)
            {
                var subdivided = new List<PolygonRegion>();

                foreach (var polygon in polygons)
                {
                    // Trova punti di intersezione sui bordi
                    var edgeSplitPoints = new List<EdgeSplitPoint>();

                    // Every outer edge is tested against every original line; hole outlines are
                    // not split.
                    for (int i = 0; i < polygon.OuterPerimeter.Count; i++)
                    {
                        var edgeStart = polygon.OuterPerimeter[i];
                        var edgeEnd = polygon.OuterPerimeter[(i + 1) % polygon.OuterPerimeter.Count];

                        foreach (var line in lines)
                        {
                            Point3D intersectionPoint;
                            double tLine, tEdge;

                            if (detector.LineSegmentIntersection(
                                line.Start, line.End,
                                edgeStart, edgeEnd,
                                out intersectionPoint, out tLine, out tEdge))
                            {
                                // The tEdge bounds keep split points off the edge's own corners.
                                // tLine gets no check beyond LineSegmentIntersection's own, so a
                                // line that ends on an edge still splits it.
                                if (tEdge > 0.0001 && tEdge < 0.9999)
                                {
                                    edgeSplitPoints.Add(new EdgeSplitPoint(
                                        intersectionPoint, i, tEdge));
                                    Console.WriteLine($"  Punto aggiunto al bordo {i} del poligono '{polygon.Name}': {intersectionPoint}");
                                }
                            }
                        }
                    }

                    // Se trovati punti di intersezione, crea nuovo poligono
                    if (edgeSplitPoints.Count > 0)
                    {
                        // A new region is built only when some edge was split; otherwise the
                        // original region object passes through unchanged.
                        var newPolygon = new PolygonRegion();
                        newPolygon.Name = polygon.Name;
                        newPolygon.tag = polygon.tag;
                        // The assignment shares the original region's hole list object with the
                        // new region rather than copying it.
                        newPolygon.InnerHoles = polygon.InnerHoles; // Preserva i fori

                        // Ordina punti per bordo e poi per parametro
                        edgeSplitPoints.Sort((a, b) =>
                        {
                            // Sorting by edge and then by edge parameter puts split points in the
                            // order they are met when walking the outline.
                            if (a.EdgeIndex != b.EdgeIndex)
                                return a.EdgeIndex.CompareTo(b.EdgeIndex);
                            return a.Parameter.CompareTo(b.Parameter);
                        });

                        // Ricostruisci il contorno con i punti aggiunti
                        for (int i = 0; i < polygon.OuterPerimeter.Count; i++)
                        {
                            // Each original vertex is followed by the split points of the edge
                            // that starts at it. The points of the closing edge, from the last
                            // vertex back to the first, therefore land at the end of the list.
                            newPolygon.OuterPerimeter.Add(polygon.OuterPerimeter[i]);

                            // Aggiungi punti che stanno su questo bordo
                            foreach (var point in edgeSplitPoints)
                            {
                                // Example: splits at 0.7 and 0.3 on edge 2 come out as vertex 2,
                                // the 0.3 point, the 0.7 point, then vertex 3. Two lines crossing
                                // an edge at the same spot add that point twice.
                                if (point.EdgeIndex == i)
                                {
                                    newPolygon.OuterPerimeter.Add(point.Point);
                                }
                            }
                        }

                        subdivided.Add(newPolygon);
                        Console.WriteLine($"Poligono '{polygon.Name}': aggiunti {edgeSplitPoints.Count} punti ai bordi");
                    }
                    else
                    {
                        subdivided.Add(polygon);
                    }
                }

                return subdivided;
            }
        }
    }
}
