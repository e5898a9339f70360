/*
 * Turns planar 3D polygons with holes into triangle elements and 3D segments into line elements,
 * all collected in one UnifiedMesh. Each polygon is flattened onto its own plane, its outline made
 * counterclockwise and its holes clockwise. Each hole is then spliced into the outline through a
 * bridge, giving one vertex list that is ear-clipped into index triples. The triples index the
 * outer vertices followed by each hole's vertices, which is how 2D results map back to the
 * original 3D points. One node manager, recreated per GenerateMesh call, supplies the nodes of
 * every element, and its nodes are added to the mesh only after all elements exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ixraVel
{
    public class FixedMeshGenerator
    {
        /// <summary>
        /// The node manager is renewed at the start of each GenerateMesh call, so every mesh
        /// holds only the nodes of its own geometry.
        /// </summary>
        private NodeManager nodeManager;
        /// <summary>
        /// Point-matching tolerance, kept so that each GenerateMesh call can build a fresh node
        /// manager with it.
        /// </summary>
        private double tolerance;
        /// <summary>
        /// When false, DebugLog writes nothing, but callers still build their interpolated messages
        /// before calling it.
        /// </summary>
        private bool debugMode;

        public FixedMeshGenerator(double tolerance, bool debugMode)
        {
            this.tolerance = tolerance;
            this.debugMode = debugMode;
            this.nodeManager = new NodeManager(tolerance);
        }

        /// <summary>
        /// Defaults to a tolerance of 1e-6 with debug output off.
        /// </summary>
        public FixedMeshGenerator() : this(1e-6, false) { }

        private void DebugLog(string message)
        {
            if (debugMode)
                Console.WriteLine($"[DEBUG] {message}");
        }

        /// <summary>
        /// Polygons are processed in list order, then lines, so elements enter the mesh in that
        /// order. Both lists must be non-null, though either may be empty.
        /// </summary>
        public UnifiedMesh GenerateMesh(List<PolygonRegion> polygons,
                                        List<Line1D> lines1D,
                                        bool preferQuads)
        {
            DebugLog("\n=== INIZIO GENERAZIONE MESH ===");

            UnifiedMesh mesh = new UnifiedMesh();
            nodeManager = new NodeManager(tolerance);

            // Processa poligoni
            foreach (var polygon in polygons)
            {
                ProcessPolygon(polygon, mesh);
            }

            // Processa linee
            foreach (var line in lines1D)
            {
                ProcessLine1D(line, mesh);
            }

            // Converti triangoli in quad se richiesto
            if (preferQuads)
            {
                ConvertTrianglesToQuads(mesh);
            }

            // Aggiungi tutti i nodi alla mesh
            mesh.Nodes.AddRange(nodeManager.GetAllNodes());

            DebugLog("=== FINE GENERAZIONE MESH ===\n");
            return mesh;
        }

        /// <summary>
        /// Meshes a single polygon with no line elements.
        /// </summary>
        public UnifiedMesh GenerateMesh(PolygonRegion polygon, bool preferQuads)
        {
            System.Collections.Generic.List<ixraVel.PolygonRegion> polygons = new System.Collections.Generic.List<ixraVel.PolygonRegion>();
            polygons.Add(polygon);
            return this.GenerateMesh(polygons, new System.Collections.Generic.List<ixraVel.Line1D>(), preferQuads);
        }

        private void ProcessPolygon(PolygonRegion polygon, UnifiedMesh mesh)
        {
            DebugLog($"\n--- Poligono: {polygon.Name} ---");
            DebugLog($"Vertici esterni: {polygon.OuterPerimeter.Count}");
            DebugLog($"Buchi: {polygon.InnerHoles.Count}");

            // 1. Calcola normale e centro del piano
            Point3D normal, planeCenter;
            // The centroid and normal come from the outer perimeter only. Hole points are
            // projected onto that same plane.
            CalculatePlaneNormal(polygon.OuterPerimeter, out normal, out planeCenter);

            // 2. Proietta perimetro esterno
            var outerProj = ProjectTo2D(polygon.OuterPerimeter, normal, planeCenter);

            DebugLog("\nPerimetro esterno proiettato:");
            for (int i = 0; i < outerProj.Count; i++)
            {
                DebugLog($"  P{i}: {outerProj[i]}");
            }

            // 3. Ordina in senso antiorario (ordine del contorno)
            var outerOrdered = OrderPoints2D(outerProj);

            DebugLog("\nPerimetro esterno ordinato:");
            for (int i = 0; i < outerOrdered.Count; i++)
            {
                DebugLog($"  P{i}: {outerOrdered[i]}");
            }

            // 4. Proietta e ordina buchi
            var holesOrdered = new List<List<Point2DProj>>();
            // Hole points get indices that continue after the outer ones. This matches the order
            // in which allPoints3D is built below (outer perimeter, then each hole in turn), so
            // every OriginalIndex names its own 3D point.
            int globalIndex = polygon.OuterPerimeter.Count;

            for (int h = 0; h < polygon.InnerHoles.Count; h++)
            {
                DebugLog($"\n--- Buco {h} ---");

                // Proietta direttamente (NO filtro boundary)
                var holePoints = polygon.InnerHoles[h];
                var holeProj = new List<Point2DProj>();

                for (int i = 0; i < holePoints.Count; i++)
                {
                    var pt = holePoints[i];

                    // Proietta sul piano
                    double dx = pt.X - planeCenter.X;
                    double dy = pt.Y - planeCenter.Y;
                    double dz = pt.Z - planeCenter.Z;

                    // Crea sistema coordinate locale
                    Point3D u, v;
                    // Same frame and formulas as ProjectTo2D, so hole coordinates share the outer
                    // perimeter's 2D system. The frame depends only on the normal, so recomputing
                    // it for each point yields the same axes.
                    CreateLocalCoordinateSystem(normal, out u, out v);

                    // Proietta
                    double x2d = dx * u.X + dy * u.Y + dz * u.Z;
                    double y2d = dx * v.X + dy * v.Y + dz * v.Z;


                    holeProj.Add(new Point2DProj(x2d, y2d, globalIndex));
                    globalIndex++;
                }

                DebugLog($"Buco proiettato:");
                for (int i = 0; i < holeProj.Count; i++)
                {
                    DebugLog($"  H{i}: {holeProj[i]}");
                }

                // Ordina buco
                var holeOrdered = OrderPoints2D(holeProj);

                // REVERSE per orientamento corretto (CW per buco)
                holeOrdered.Reverse();

                DebugLog($"Buco ordinato (reversed):");
                for (int i = 0; i < holeOrdered.Count; i++)
                {
                    DebugLog($"  H{i}: {holeOrdered[i]}");
                }

                // Holes are now clockwise, opposite to the counterclockwise outline, so once
                // spliced in by a bridge the hole's interior lies outside the merged boundary.
                holesOrdered.Add(holeOrdered);
            }

            // 5. Merge poligono + buchi con bridge ottimizzati
            var mergedPolygon = MergeHolesWithOuter(outerOrdered, holesOrdered);

            // A 4-vertex outline with one 4-vertex hole merges to 4 + 4 + 2 = 10 entries, since
            // each bridge repeats one hole vertex and one outer vertex.
            DebugLog($"\nPoligono merged: {mergedPolygon.Count} vertici");
            DebugLog($"Vertici merged:");
            for (int i = 0; i < mergedPolygon.Count; i++)
            {
                DebugLog($"  V{i}: {mergedPolygon[i]}");
            }

            // 6. Triangolazione Ear Clipping
            var triangles = TriangulateSimplePolygon2D(mergedPolygon);

            // Ear clipping an n-entry merged list yields n - 2 triangles, e.g. 8 for the 10-entry
            // list above.
            DebugLog($"\nTriangoli generati: {triangles.Count}");

            // 7. Crea elementi mesh
            List<Point3D> allPoints3D = new List<Point3D>(polygon.OuterPerimeter);
            foreach (var hole in polygon.InnerHoles)
            {
                allPoints3D.AddRange(hole);
            }

            DebugLog($"\nPunti 3D totali:");
            for (int i = 0; i < allPoints3D.Count; i++)
            {
                DebugLog($"  Pt{i}: {allPoints3D[i]}");
            }

            DebugLog($"\nCreazione triangoli:");
            foreach (var tri in triangles)
            {
                DebugLog($"  Triangolo con indici [{tri[0]}, {tri[1]}, {tri[2]}]");

                // Triples pointing past the end of the point list are logged and skipped rather
                // than indexed.
                if (tri[0] >= allPoints3D.Count || tri[1] >= allPoints3D.Count || tri[2] >= allPoints3D.Count)
                {
                    DebugLog($"    ERRORE: Indice fuori range! Max={allPoints3D.Count - 1}");
                    continue;
                }

                Point3D p1 = allPoints3D[tri[0]];
                Point3D p2 = allPoints3D[tri[1]];
                Point3D p3 = allPoints3D[tri[2]];

                DebugLog($"    P1={p1}");
                DebugLog($"    P2={p2}");
                DebugLog($"    P3={p3}");

                // Each corner is requested from the node manager shared by all elements built in
                // this GenerateMesh call.
                MeshNode n1 = nodeManager.GetOrCreateNode(p1);
                MeshNode n2 = nodeManager.GetOrCreateNode(p2);
                MeshNode n3 = nodeManager.GetOrCreateNode(p3);

                TriangleElement tri3D = new TriangleElement(n1, n2, n3, polygon.Name, 0);
                mesh.Triangles.Add(tri3D);
            }
        }

        /// <summary>
        /// The center is the plain average of the points, so an empty list gives 0/0 and NaN
        /// coordinates.
        /// </summary>
        private void CalculatePlaneNormal(List<Point3D> points, out Point3D normal, out Point3D center)
        {
            // Calcola centro
            double sx = 0, sy = 0, sz = 0;
            foreach (var p in points)
            {
                sx += p.X;
                sy += p.Y;
                sz += p.Z;
            }
            sx /= points.Count;
            sy /= points.Count;
            sz /= points.Count;
            center = new Point3D(sx, sy, sz);

            // Newell's method per normale (robusto per poligoni non planari)
            double nx = 0, ny = 0, nz = 0;
            // Newell's sum adds one term per edge. For the counterclockwise unit square
            // (0,0,0),(1,0,0),(1,1,0),(0,1,0), only the edge (1,1)->(0,1) adds to nz, giving
            // (1-0)(1+1) = 2, so the normalized normal is (0,0,1). The outline therefore runs
            // counterclockwise when seen from the side the normal points to.
            for (int i = 0; i < points.Count; i++)
            {
                Point3D p1 = points[i];
                Point3D p2 = points[(i + 1) % points.Count];

                nx += (p1.Y - p2.Y) * (p1.Z + p2.Z);
                ny += (p1.Z - p2.Z) * (p1.X + p2.X);
                nz += (p1.X - p2.X) * (p1.Y + p2.Y);
            }

            // Normalizza
            double length = Math.Sqrt(nx * nx + ny * ny + nz * nz);
            // Collinear or coincident points make the sum near zero; below this threshold the
            // normal falls back to +Z.
            if (length > 1e-10)
            {
                nx /= length;
                ny /= length;
                nz /= length;
            }
            else
            {
                // Fallback: assumi XY plane
                nx = 0; ny = 0; nz = 1;
            }

            normal = new Point3D(nx, ny, nz);

            DebugLog($"Normale: ({nx:F6}, {ny:F6}, {nz:F6}), Centro: ({sx:F1}, {sy:F1}, {sz:F1})");
        }

        /// <summary>
        /// Builds orthonormal in-plane axes u and v such that (u, v, normal) is right-handed. This
        /// keeps any order that is counterclockwise seen from the normal side counterclockwise in
        /// 2D.
        /// </summary>
        private void CreateLocalCoordinateSystem(Point3D normal, out Point3D u, out Point3D v)
        {
            // Trova vettore più ortogonale alla normale
            Point3D temp;

            double absX = Math.Abs(normal.X);
            double absY = Math.Abs(normal.Y);
            double absZ = Math.Abs(normal.Z);

            // The helper axis is the one where the normal's component is smallest in magnitude,
            // with ties going to X, then Y. For a unit normal this keeps the cross product below
            // at length of at least about 0.8. For normal (0,0,1) it picks (1,0,0), giving u =
            // (0,-1,0) and v = (1,0,0), so the point (x, y) comes out as (-y, x), a quarter turn.
            if (absX <= absY && absX <= absZ)
            {
                temp = new Point3D(1, 0, 0);
            }
            else if (absY <= absZ)
            {
                temp = new Point3D(0, 1, 0);
            }
            else
            {
                temp = new Point3D(0, 0, 1);
            }

            // u = normalize(temp × normal)
            u = CrossProduct(temp, normal);
            double lenU = Math.Sqrt(u.X * u.X + u.Y * u.Y + u.Z * u.Z);
            u = new Point3D(u.X / lenU, u.Y / lenU, u.Z / lenU);

            // v = normalize(normal × u)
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
        /// Dot products of each point's offset from the center with u and v give its in-plane
        /// coordinates. OriginalIndex is the point's position in the input list, from 0 to Count -
        /// 1.
        /// </summary>
        private List<Point2DProj> ProjectTo2D(List<Point3D> points3D, Point3D normal, Point3D center)
        {
            Point3D u, v;
            CreateLocalCoordinateSystem(normal, out u, out v);

            List<Point2DProj> projected = new List<Point2DProj>();

            for (int i = 0; i < points3D.Count; i++)
            {
                Point3D p = points3D[i];

                // Spostamento dal centro
                double dx = p.X - center.X;
                double dy = p.Y - center.Y;
                double dz = p.Z - center.Z;

                // Proietta sugli assi u,v
                double x2d = dx * u.X + dy * u.Y + dz * u.Z;
                double y2d = dx * v.X + dy * v.Y + dz * v.Z;

                projected.Add(new Point2DProj(x2d, y2d, i));
            }

            return projected;
        }

        /// <summary>
        /// Fewer than three points come back as the same list instance, unchecked. Otherwise a new
        /// list is returned.
        /// </summary>
        private List<Point2DProj> OrderPoints2D(List<Point2DProj> points)
        {
            if (points.Count < 3)
                return points;

            // Calcola centroide
            double centerX = 0, centerY = 0;
            foreach (var p in points)
            {
                centerX += p.X;
                centerY += p.Y;
            }
            centerX /= points.Count;
            centerY /= points.Count;

            // Mantiene l'ordine del contorno, invertito se percorso in senso orario
            var ordered = new List<Point2DProj>(points);
            // The input order is the outline itself, so it is kept; a negative signed area about
            // the centroid (clockwise) reverses it. Any simple polygon, convex or not, comes out
            // counterclockwise.
            double area2 = 0;
            for (int i = 0; i < ordered.Count; i++)
                area2 += (ordered[i].X - centerX) * (ordered[(i + 1) % ordered.Count].Y - centerY) - (ordered[(i + 1) % ordered.Count].X - centerX) * (ordered[i].Y - centerY);
            // For the clockwise square (0,0),(0,1),(1,1),(1,0) the sum is -2, so the list is
            // reversed to (1,0),(1,1),(0,1),(0,0).
            if (area2 < 0)
                ordered.Reverse();

            return ordered;
        }

        /// <summary>
        /// Splices each hole into the outline in list order. With no holes the outer list itself is
        /// returned. Every hole needs at least one vertex, or reading hole[0] throws.
        /// </summary>
        private List<Point2DProj> MergeHolesWithOuter(List<Point2DProj> outer, List<List<Point2DProj>> holes)
        {
            if (holes.Count == 0)
                return outer;

            var result = new List<Point2DProj>(outer);

            foreach (var hole in holes)
            {
                // Trova punto più a DESTRA del buco (più vicino all'esterno)
                int rightmostIdx = 0;
                for (int i = 1; i < hole.Count; i++)
                {
                    if (hole[i].X > hole[rightmostIdx].X)
                        rightmostIdx = i;
                }

                DebugLog($"\nRightmost hole point: idx={rightmostIdx}, {hole[rightmostIdx]}");

                // Trova punto più vicino dell'outer
                int nearestOuterIdx = 0;
                double minDist = double.MaxValue;

                // The search runs over result, which already holds earlier holes' vertices, so a
                // later hole may bridge to a vertex of an earlier hole. On ties the first nearest
                // entry is kept.
                for (int i = 0; i < result.Count; i++)
                {
                    double dx = result[i].X - hole[rightmostIdx].X;
                    double dy = result[i].Y - hole[rightmostIdx].Y;
                    double dist = Math.Sqrt(dx * dx + dy * dy);

                    if (dist < minDist)
                    {
                        minDist = dist;
                        nearestOuterIdx = i;
                    }
                }

                DebugLog($"Best outer point: idx={nearestOuterIdx}, {result[nearestOuterIdx]}, dist={minDist:F1}");

                // Crea bridge: hole_rightmost → traversa tutto il buco → hole_rightmost
                List<Point2DProj> bridgePoints = new List<Point2DProj>();

                // Traversa il buco partendo da rightmostIdx
                for (int i = 0; i <= hole.Count; i++)
                {
                    // The walk takes Count + 1 steps, so it ends back at the rightmost vertex. For
                    // a 4-vertex hole whose rightmost index is 2 it adds hole[2], hole[3],
                    // hole[0], hole[1], hole[2].
                    int idx = (rightmostIdx + i) % hole.Count;
                    bridgePoints.Add(hole[idx]);
                }
                // Adding the outer vertex again gives the sequence O, H_r, ..., H_r, O, so the
                // merged list returns to the outline where it left it. Both repeats are the same
                // object instances, which IsValidEar relies on.
                bridgePoints.Add(result[nearestOuterIdx]);

                DebugLog($"Inserting {bridgePoints.Count} points at position {nearestOuterIdx + 1}");

                // Inserisci bridge DOPO nearestOuterIdx
                result.InsertRange(nearestOuterIdx + 1, bridgePoints);
            }

            return result;
        }

        /// <summary>
        /// Repeatedly cuts off the first valid ear of the remaining list and records the
        /// OriginalIndex values of its corners, so the triples refer to 3D points, not list
        /// positions. Fewer than three input points yield no triangles.
        /// </summary>
        private List<int[]> TriangulateSimplePolygon2D(List<Point2DProj> polygon)
        {
            List<int[]> triangles = new List<int[]>();
            List<Point2DProj> remaining = new List<Point2DProj>(polygon);

            int maxIterations = remaining.Count * remaining.Count;
            int iterations = 0;

            // Each pass removes exactly one vertex, either an ear or the forced corner below, so
            // an n-entry list needs n - 3 passes before the final triangle.
            while (remaining.Count > 3 && iterations < maxIterations)
            {
                iterations++;
                bool earFound = false;

                for (int i = 0; i < remaining.Count; i++)
                {
                    if (IsValidEar(i, remaining))
                    {
                        int prevIdx = (i - 1 + remaining.Count) % remaining.Count;
                        int nextIdx = (i + 1) % remaining.Count;

                        triangles.Add(new int[] {
                            remaining[prevIdx].OriginalIndex,
                            remaining[i].OriginalIndex,
                            remaining[nextIdx].OriginalIndex
                        });

                        DebugLog($"Ear at i={i}: [{remaining[prevIdx].OriginalIndex},{remaining[i].OriginalIndex},{remaining[nextIdx].OriginalIndex}]");

                        remaining.RemoveAt(i);
                        earFound = true;
                        break;
                    }
                }

                if (!earFound)
                {
                    DebugLog($"No ear found at iteration {iterations}, remaining={remaining.Count}");
                    if (remaining.Count < 3)
                        break;

                    // When no vertex qualifies, the triangle of the first three entries is emitted
                    // without checks and its middle entry removed, so the list still shrinks.
                    triangles.Add(new int[] {
                        remaining[0].OriginalIndex,
                        remaining[1].OriginalIndex,
                        remaining[2].OriginalIndex
                    });
                    remaining.RemoveAt(1);
                }
            }

            // The last three vertices form the final triangle; a list that started with exactly
            // three gets only this one.
            if (remaining.Count == 3)
            {
                triangles.Add(new int[] {
                    remaining[0].OriginalIndex,
                    remaining[1].OriginalIndex,
                    remaining[2].OriginalIndex
                });
            }

            return triangles;
        }

        /// <summary>
        /// An ear needs a strictly convex corner and no other vertex inside or on its triangle.
        /// </summary>
        private bool IsValidEar(int i, List<Point2DProj> polygon)
        {
            int n = polygon.Count;
            int prevIdx = (i - 1 + n) % n;
            int nextIdx = (i + 1) % n;

            Point2DProj prev = polygon[prevIdx];
            Point2DProj curr = polygon[i];
            Point2DProj next = polygon[nextIdx];

            // Check convessità
            double cross = (curr.X - prev.X) * (next.Y - prev.Y) - (curr.Y - prev.Y) * (next.X - prev.X);
            // The cross product is positive for a left turn prev -> curr -> next, which is convex
            // in a counterclockwise list, and zero for collinear corners, which are also rejected.
            // For example, prev (0,0), curr (1,0), next (1,1) gives 1*1 - 0*1 = 1.
            if (cross <= 0)
                return false; // Reflex vertex

            // Check che nessun vertice sia dentro il triangolo prev-curr-next
            for (int j = 0; j < n; j++)
            {
                // Bridge endpoints appear twice in the merged list as the same instance; a copy of
                // a corner lies on the triangle without being inside it, so it is skipped too.
                if (j == i || j == prevIdx || j == nextIdx || polygon[j] == prev || polygon[j] == curr || polygon[j] == next)
                    continue;

                if (IsPointInTriangle2D(polygon[j], prev, curr, next))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// A point counts as inside when the three edge signs never disagree; a zero means the
        /// point lies on that edge, so boundary points count as inside, for either triangle
        /// orientation. For the triangle (0,0),(1,0),(0,1), p = (0.2,0.2) gives 0.2, 0.6, 0.2
        /// (inside), while p = (1,1) gives 1 and -1 (outside).
        /// </summary>
        private bool IsPointInTriangle2D(Point2DProj p, Point2DProj p1, Point2DProj p2, Point2DProj p3)
        {
            double d1 = Sign2D(p, p1, p2);
            double d2 = Sign2D(p, p2, p3);
            double d3 = Sign2D(p, p3, p1);

            bool hasNeg = (d1 < 0) || (d2 < 0) || (d3 < 0);
            bool hasPos = (d1 > 0) || (d2 > 0) || (d3 > 0);

            return !(hasNeg && hasPos);
        }

        /// <summary>
        /// Cross product of (p1 - p3) and (p2 - p3). Its sign tells which side of the line through
        /// p2 and p3 the point p1 lies on, and zero means it lies on that line.
        /// </summary>
        private double Sign2D(Point2DProj p1, Point2DProj p2, Point2DProj p3)
        {
            return (p1.X - p3.X) * (p2.Y - p3.Y) - (p2.X - p3.X) * (p1.Y - p3.Y);
        }

        /// <summary>
        /// Both endpoints go through the same node manager as the polygon corners of this call; one
        /// line element then joins them.
        /// </summary>
        private void ProcessLine1D(Line1D line, UnifiedMesh mesh)
        {
            MeshNode n1 = nodeManager.GetOrCreateNode(line.Start);
            MeshNode n2 = nodeManager.GetOrCreateNode(line.End);

            LineElement lineElem = new LineElement(n1, n2, line.Origine, 0);
            mesh.Lines.Add(lineElem);
        }

        private void ConvertTrianglesToQuads(UnifiedMesh mesh)
        {
            List<TriangleElement> triangles = new List<TriangleElement>(mesh.Triangles);
            mesh.Triangles.Clear();
            mesh.Triangles.AddRange(triangles);
        }

        // Classe helper per punti 2D proiettati
        private class Point2DProj
        {
            /// <summary>
            /// The class is a reference type, so the merge's duplicated entries are the same
            /// instances. IsValidEar compares them with ==, which is reference equality here
            /// because the class defines no operator.
            /// </summary>
            public double X { get; set; }
            public double Y { get; set; }
            /// <summary>
            /// Index into the outer perimeter followed by the holes, not into the current 2D list.
            /// </summary>
            public int OriginalIndex { get; set; }

            public Point2DProj(double x, double y, int idx)
            {
                X = x;
                Y = y;
                OriginalIndex = idx;
            }

            public override string ToString()
            {
                // Used by the debug output, with one decimal place.
                return $"({X:F1},{Y:F1})[{OriginalIndex}]";
            }
        }
    }
}
