using System;
using System.Collections.Generic;
using System.Linq;

namespace ixraVel
{
    /// <summary>
    /// Generatore di mesh migliorato che compatta automaticamente i triangoli in quadrilateri quando possibile
    /// e supporta elementi 1D (linee/travi)
    /// </summary>
    public class ImprovedMeshGenerator
    {
        // Classe helper per triangolazione 2D con coordinate indipendenti
        private class Point2DProj
        {
            public double X { get; set; }
            public double Y { get; set; }
            public int OriginalIndex { get; set; } // Indice nel poligono originale 3D
            
            /// <summary>
            /// OriginalIndex is the position in the 3D list this point came from. It survives
            /// sorting and splicing, so triangles can be mapped back to 3D.
            /// </summary>
            public Point2DProj(double x, double y, int idx)
            {
                X = x;
                Y = y;
                OriginalIndex = idx;
            }
        }
        
        private NodeManager nodeManager;
        private double tolerance;
        private bool debugMode;

        public ImprovedMeshGenerator(double tolerance, bool debugMode)
        {
            this.tolerance = tolerance;
            this.debugMode = debugMode;
            this.nodeManager = new NodeManager(tolerance);
        }

        /// <summary>
        /// The default tolerance of 1e-6 is the distance within which the node manager is given to
        /// treat positions as the same node.
        /// </summary>
        public ImprovedMeshGenerator() : this(1e-6, false)
        {
        }

        /// <summary>
        /// Debug logging helper
        /// </summary>
        private void DebugLog(string message)
        {
            if (debugMode)
            {
                Console.WriteLine($"[DEBUG] {message}");
            }
        }

        /// <summary>
        /// Calcola il vettore normale al piano del poligono usando il metodo di Newell
        /// </summary>
        private void CalculatePlaneNormal(List<Point3D> points, out Point3D normal, out Point3D center)
        {
            // Calcola centroide
            double cx = 0, cy = 0, cz = 0;
            foreach (var p in points)
            {
                cx += p.X;
                cy += p.Y;
                cz += p.Z;
            }
            // An empty list makes these divisions 0/0, which gives NaN coordinates rather than an
            // exception.
            cx /= points.Count;
            cy /= points.Count;
            cz /= points.Count;
            center = new Point3D(cx, cy, cz);

            DebugLog($"Centroide: ({cx:F2}, {cy:F2}, {cz:F2})");

            // Metodo di Newell per calcolare la normale
            double nx = 0, ny = 0, nz = 0;
            for (int i = 0; i < points.Count; i++)
            {
                Point3D curr = points[i];
                Point3D next = points[(i + 1) % points.Count];
                
                nx += (curr.Y - next.Y) * (curr.Z + next.Z);
                ny += (curr.Z - next.Z) * (curr.X + next.X);
                nz += (curr.X - next.X) * (curr.Y + next.Y);
            }

            DebugLog($"Normale non normalizzata: ({nx:F2}, {ny:F2}, {nz:F2})");

            // Normalizza
            double length = Math.Sqrt(nx * nx + ny * ny + nz * nz);
            // Newell's sum has length equal to twice the projected polygon area. Below 1e-10 the
            // polygon is treated as degenerate and the direction is rebuilt from the first three
            // points, then +Z as a last resort.
            if (length > 1e-10) // Usa soglia molto bassa
            {
                nx /= length;
                ny /= length;
                nz /= length;
            }
            else
            {
                // Fallback: calcola normale dai primi 3 punti (nei punti originali)
                DebugLog("Normale troppo piccola, uso fallback");
                if (points.Count >= 3)
                {
                    Point3D v1 = new Point3D(points[1].X - points[0].X, 
                                             points[1].Y - points[0].Y, 
                                             points[1].Z - points[0].Z);
                    Point3D v2 = new Point3D(points[2].X - points[0].X, 
                                             points[2].Y - points[0].Y, 
                                             points[2].Z - points[0].Z);
                    Point3D cross = CrossProduct(v1, v2);
                    double crossLen = Math.Sqrt(cross.X * cross.X + cross.Y * cross.Y + cross.Z * cross.Z);
                    if (crossLen > 1e-10)
                    {
                        nx = cross.X / crossLen;
                        ny = cross.Y / crossLen;
                        nz = cross.Z / crossLen;
                    }
                    else
                    {
                        // Poligono degenerato, usa Z
                        nx = 0; ny = 0; nz = 1;
                    }
                }
                else
                {
                    nx = 0; ny = 0; nz = 1;
                }
            }

            normal = new Point3D(nx, ny, nz);
            DebugLog($"Normale normalizzata: ({nx:F6}, {ny:F6}, {nz:F6})");
        }

        /// <summary>
        /// Crea un sistema di coordinate locale 2D sul piano del poligono
        /// </summary>
        private void CreateLocalCoordinateSystem(Point3D normal, out Point3D u, out Point3D v)
        {
            DebugLog("Creazione sistema coordinate locale...");
            
            // Scegli un vettore temporaneo NON allineato con la normale
            // Usa il vettore cardinale con componente minima nella normale
            Point3D temp;
            double nx = Math.Abs(normal.X);
            double ny = Math.Abs(normal.Y);
            double nz = Math.Abs(normal.Z);
            
            // The axis chosen is the one least aligned with the normal. Its cross product with a
            // unit normal then has length at least about 0.8, so the retry below is reached only
            // for a non-unit or zero normal.
            if (nx <= ny && nx <= nz)
            {
                temp = new Point3D(1, 0, 0);
                DebugLog("Vettore temp: (1,0,0)");
            }
            else if (ny <= nz)
            {
                temp = new Point3D(0, 1, 0);
                DebugLog("Vettore temp: (0,1,0)");
            }
            else
            {
                temp = new Point3D(0, 0, 1);
                DebugLog("Vettore temp: (0,0,1)");
            }

            // u = normalize(cross(temp, normal))
            u = CrossProduct(temp, normal);
            double uLength = Math.Sqrt(u.X * u.X + u.Y * u.Y + u.Z * u.Z);
            
            if (uLength < 1e-10)
            {
                // Se anche questo è zero, prova con un altro vettore cardinale
                DebugLog("ERRORE: vettore u troppo piccolo!");
                if (ny <= nx && ny <= nz)
                    temp = new Point3D(0, 1, 0);
                else if (nz <= nx)
                    temp = new Point3D(0, 0, 1);
                else
                    temp = new Point3D(1, 0, 0);
                    
                u = CrossProduct(temp, normal);
                uLength = Math.Sqrt(u.X * u.X + u.Y * u.Y + u.Z * u.Z);
            }
            
            // If the retry still gives zero length, this division yields NaN components, and every
            // projected point becomes NaN.
            u = new Point3D(u.X / uLength, u.Y / uLength, u.Z / uLength);
            DebugLog($"Vettore u: ({u.X:F6}, {u.Y:F6}, {u.Z:F6})");

            // v = normalize(cross(normal, u))
            v = CrossProduct(normal, u);
            double vLength = Math.Sqrt(v.X * v.X + v.Y * v.Y + v.Z * v.Z);
            v = new Point3D(v.X / vLength, v.Y / vLength, v.Z / vLength);
            DebugLog($"Vettore v: ({v.X:F6}, {v.Y:F6}, {v.Z:F6})");
            
            // Verifica ortogonalità
            double dotUV = u.X * v.X + u.Y * v.Y + u.Z * v.Z;
            double dotUN = u.X * normal.X + u.Y * normal.Y + u.Z * normal.Z;
            double dotVN = v.X * normal.X + v.Y * normal.Y + v.Z * normal.Z;
            DebugLog($"Verifica ortogonalità: u·v={dotUV:E3}, u·n={dotUN:E3}, v·n={dotVN:E3}");
        }

        /// <summary>
        /// Prodotto vettoriale di due vettori 3D
        /// </summary>
        private Point3D CrossProduct(Point3D a, Point3D b)
        {
            return new Point3D(
                a.Y * b.Z - a.Z * b.Y,
                a.Z * b.X - a.X * b.Z,
                a.X * b.Y - a.Y * b.X
            );
        }

        /// <summary>
        /// Proietta un punto 3D nel sistema di coordinate locale 2D
        /// </summary>
        private List<Point2DProj> ProjectTo2D(List<Point3D> points3D, Point3D normal, Point3D center)
        {
            CreateLocalCoordinateSystem(normal, out Point3D u, out Point3D v);

            List<Point2DProj> points2D = new List<Point2DProj>();
            
            DebugLog($"Proiezione punti 3D -> 2D:");
            for (int i = 0; i < points3D.Count; i++)
            {
                Point3D p = points3D[i];
                // Punto relativo al centro
                double dx = p.X - center.X;
                double dy = p.Y - center.Y;
                double dz = p.Z - center.Z;
                
                // Proiezione sul sistema locale
                double localX = dx * u.X + dy * u.Y + dz * u.Z;
                double localY = dx * v.X + dy * v.Y + dz * v.Z;
                
                points2D.Add(new Point2DProj(localX, localY, i));
                DebugLog($"  P{i}: 3D({p.X:F1},{p.Y:F1},{p.Z:F1}) -> 2D({localX:F1},{localY:F1})");
            }
            
            return points2D;
        }

        /// <summary>
        /// Ordina i punti 2D del contorno in senso antiorario
        /// </summary>
        private List<Point2DProj> OrderPoints2D(List<Point2DProj> points)
        {
            if (points.Count < 3)
                return points;
            
            // Calcola centro 2D
            double centerX = 0, centerY = 0;
            foreach (var p in points)
            {
                centerX += p.X;
                centerY += p.Y;
            }
            centerX /= points.Count;
            centerY /= points.Count;
            
            DebugLog($"Ordinamento punti 2D, centro: ({centerX:F2}, {centerY:F2})");
            
            // Mantiene l'ordine del contorno, invertito se percorso in senso orario
            List<Point2DProj> ordered = new List<Point2DProj>(points);
            // The input order is the outline itself, so it is kept; a negative signed area
            // (clockwise) reverses it. Any simple polygon, convex or not, comes out
            // counter-clockwise.
            double area2 = 0;
            for (int i = 0; i < ordered.Count; i++)
                area2 += ordered[i].X * ordered[(i + 1) % ordered.Count].Y - ordered[(i + 1) % ordered.Count].X * ordered[i].Y;
            if (area2 < 0)
                ordered.Reverse();
            
            if (debugMode)
            {
                DebugLog("Ordine angolare:");
                foreach (var p in ordered)
                {
                    double angle = Math.Atan2(p.Y - centerY, p.X - centerX);
                    DebugLog($"  Idx {p.OriginalIndex}: angle={angle:F3} rad, ({p.X:F1},{p.Y:F1})");
                }
            }
            
            return ordered;
        }

        /// <summary>
        /// Genera la mesh ottimale per un singolo poligono
        /// </summary>
        public UnifiedMesh GenerateMesh(PolygonRegion polygon, bool preferQuads)
        {
            var polygons = new List<PolygonRegion> { polygon };
            return GenerateMesh(polygons, new List<Line1D>(), preferQuads);
        }

        /// <summary>
        /// Genera la mesh ottimale per multipli poligoni ed elementi 1D
        /// </summary>
        public UnifiedMesh GenerateMesh(List<PolygonRegion> polygons, List<Line1D> lines1D, bool preferQuads)
        {
            DebugLog("\n=== INIZIO GENERAZIONE MESH ===");
            DebugLog($"Poligoni: {polygons.Count}");
            DebugLog($"Elementi 1D: {lines1D.Count}");
            
            UnifiedMesh mesh = new UnifiedMesh();
            nodeManager = new NodeManager(tolerance);

            // Processa tutti i poligoni
            foreach (var polygon in polygons)
            {
                DebugLog($"\n--- Poligono: {polygon.Name} ---");
                DebugLog($"  Vertici esterni: {polygon.OuterPerimeter.Count}");
                DebugLog($"  Buchi: {polygon.InnerHoles.Count}");
                ProcessPolygon(polygon, mesh);
            }

            // Processa elementi 1D
            foreach (var line in lines1D)
            {
                DebugLog($"\n--- Linea: {line.Name} ---");
                ProcessLine1D(line, mesh);
            }

            // Post-processing: converti triangoli in quad quando possibile
            if (preferQuads)
            {
                DebugLog($"\n--- Conversione in quadrilateri ---");
                ConvertTrianglesToQuads(mesh);
            }

            // Assegna ID ai nodi e aggiungi alla mesh
            mesh.Nodes.AddRange(nodeManager.GetAllNodes());
            
            DebugLog($"\n=== FINE GENERAZIONE MESH ===");
            DebugLog($"Risultato: {mesh.Nodes.Count} nodi, {mesh.Triangles.Count} triangoli, {mesh.Quads.Count} quad, {mesh.Lines.Count} linee");
            
            return mesh;
        }

        /// <summary>
        /// Processa un singolo poligono
        /// </summary>
        private void ProcessPolygon(PolygonRegion polygon, UnifiedMesh mesh)
        {
            // Calcola normale del piano
            CalculatePlaneNormal(polygon.OuterPerimeter, out Point3D normal, out Point3D center);

            // Proietta perimetro esterno in 2D
            var outer2D = ProjectTo2D(polygon.OuterPerimeter, normal, center);
            // Projected vertices keep their input order, turned counter-clockwise if needed, so a
            // concave outline such as an L stays a simple loop.
            var outer2DOrdered = OrderPoints2D(outer2D);

            // Proietta e ordina buchi
            var holes2D = new List<List<Point2DProj>>();
            // Hole point indices continue after the outer perimeter. For example, with 4 outer
            // points and holes of 3 and 5 points, the holes use 4..6 and 7..11. This must match
            // the order of allPoints3D built below (outer first, then holes in list order).
            int holeOffset = polygon.OuterPerimeter.Count;
            for (int h = 0; h < polygon.InnerHoles.Count; h++)
            {
                DebugLog($"\nProcessing hole {h}:");
                var hole3D = polygon.InnerHoles[h];
                var hole2D = ProjectTo2D(hole3D, normal, center);
                // Indici riferiti alla lista completa (outer + buchi)
                foreach (var p in hole2D)
                    p.OriginalIndex += holeOffset;
                holeOffset += hole3D.Count;
                var hole2DOrdered = OrderPoints2D(hole2D);
                // Per multi hole: gestisce come poligono con buco
                hole2DOrdered.Reverse(); // Inverti per direzione opposta
                holes2D.Add(hole2DOrdered);
            }

            // Merge outer + holes
            var merged2D = MergeHolesWithOuter(outer2DOrdered, holes2D);
            DebugLog($"\nPoligono merged: {merged2D.Count} vertici totali");

            // Triangola poligono 2D
            List<int[]> triangles2D = TriangulateSimplePolygon2D(merged2D);
            DebugLog($"Triangolazione completata: {triangles2D.Count} triangoli");
            
            // Crea lista completa di punti 3D (outer + holes)
            List<Point3D> allPoints3D = new List<Point3D>(polygon.OuterPerimeter);
            foreach (var hole in polygon.InnerHoles)
            {
                allPoints3D.AddRange(hole);
            }
            
            // Crea elementi triangolo 3D dai risultati 2D
            foreach (int[] tri in triangles2D)
            {
                // Indices from the triangulation refer to outer + holes in input order.
                // Coordinates come from the unprojected 3D points, not from the 2D values.
                MeshNode node1 = nodeManager.GetOrCreateNode(allPoints3D[tri[0]]);
                MeshNode node2 = nodeManager.GetOrCreateNode(allPoints3D[tri[1]]);
                MeshNode node3 = nodeManager.GetOrCreateNode(allPoints3D[tri[2]]);
                
                TriangleElement triangle = new TriangleElement(node1, node2, node3, polygon.Name, 0);
                mesh.Triangles.Add(triangle);
            }
        }

        /// <summary>
        /// Processa un elemento 1D (linea)
        /// </summary>
        private void ProcessLine1D(Line1D line, UnifiedMesh mesh)
        {
            // Line ends go through the same node manager as polygon vertices. A line endpoint
            // within tolerance of a polygon vertex therefore shares its node.
            MeshNode startNode = nodeManager.GetOrCreateNode(line.Start);
            MeshNode endNode = nodeManager.GetOrCreateNode(line.End);
            
            LineElement lineElement = new LineElement(startNode, endNode, line.Origine, 0);
            mesh.Lines.Add(lineElement);
            
            DebugLog($"  Creata linea: Node {startNode.Id} -> Node {endNode.Id}");
        }

        /// <summary>
        /// Converte coppie di triangoli adiacenti in quadrilateri quando possibile
        /// </summary>
        private void ConvertTrianglesToQuads(UnifiedMesh mesh)
        {
            List<TriangleElement> unmergedTriangles = new List<TriangleElement>();
            // The dictionary keys are positions in mesh.Triangles. Entries are only ever set to
            // true, so ContainsKey alone marks a triangle as used.
            Dictionary<int, bool> triangleUsed = new Dictionary<int, bool>();

            for (int i = 0; i < mesh.Triangles.Count; i++)
            {
                if (triangleUsed.ContainsKey(i))
                    continue;

                bool merged = false;

                // Pairing is greedy. Each triangle merges with the first later unused triangle
                // that shares an edge, with no check of quad shape or convexity. The result
                // depends on triangle order.
                for (int j = i + 1; j < mesh.Triangles.Count; j++)
                {
                    if (triangleUsed.ContainsKey(j))
                        continue;

                    // Prova a fondere i due triangoli in un quad
                    var quad = TryMergeTriangles(mesh.Triangles[i], mesh.Triangles[j]);
                    if (quad != null)
                    {
                        // Quads are appended to any already in the mesh. Because GenerateMesh
                        // always builds a new mesh, in practice they are only the quads from this
                        // call.
                        mesh.Quads.Add(quad);
                        triangleUsed[i] = true;
                        triangleUsed[j] = true;
                        merged = true;
                        
                        DebugLog($"  Merged triangles {mesh.Triangles[i].Id} + {mesh.Triangles[j].Id} -> Quad {quad.Id}");
                        break;
                    }
                }

                // Se il triangolo non è stato fuso, aggiungilo alla lista da mantenere
                if (!merged)
                {
                    unmergedTriangles.Add(mesh.Triangles[i]);
                }
            }

            // Rimuovi triangoli utilizzati e mantieni quelli rimanenti
            mesh.Triangles.Clear();
            mesh.Triangles.AddRange(unmergedTriangles);
            
            DebugLog($"  Risultato: {mesh.Quads.Count} quad, {mesh.Triangles.Count} triangoli rimanenti");
        }

        /// <summary>
        /// Tenta di fondere due triangoli in un quadrilatero
        /// </summary>
        private QuadElement TryMergeTriangles(TriangleElement t1, TriangleElement t2)
        {
            // I due triangoli devono condividere esattamente 2 nodi (essere adiacenti)
            MeshNode[] nodes1 = { t1.Node1, t1.Node2, t1.Node3 };
            MeshNode[] nodes2 = { t2.Node1, t2.Node2, t2.Node3 };

            List<MeshNode> sharedNodes = new List<MeshNode>();
            List<MeshNode> uniqueNodes = new List<MeshNode>();

            // Trova nodi condivisi
            foreach (var n1 in nodes1)
            {
                bool isShared = false;
                foreach (var n2 in nodes2)
                {
                    // Nodes are matched by Id, so this relies on the node manager returning one
                    // node per shared position. Coincident points with different Ids never merge.
                    if (n1.Id == n2.Id)
                    {
                        if (!sharedNodes.Contains(n1))
                            sharedNodes.Add(n1);
                        isShared = true;
                        break;
                    }
                }
                if (!isShared)
                    uniqueNodes.Add(n1);
            }

            // Trova nodi unici del secondo triangolo
            foreach (var n2 in nodes2)
            {
                bool isShared = false;
                foreach (var n1 in sharedNodes)
                {
                    if (n2.Id == n1.Id)
                    {
                        isShared = true;
                        break;
                    }
                }
                if (!isShared)
                    uniqueNodes.Add(n2);
            }

            // Se abbiamo 2 nodi condivisi e 2 nodi unici, possiamo formare un quad
            if (sharedNodes.Count == 2 && uniqueNodes.Count == 2 && Equals(t1.Origine, t2.Origine))
            {
                // The corners alternate shared, unique, shared, unique. This puts the shared
                // diagonal between opposite corners and gives a closed loop around both triangles.
                return new QuadElement(
                    sharedNodes[0], uniqueNodes[0], 
                    sharedNodes[1], uniqueNodes[1], 
                    t1.Origine, 0);
            }

            return null;
        }

        /// <summary>
        /// Unisce i buchi al poligono esterno tramite "ponti" invisibili
        /// </summary>
        private List<Point2DProj> MergeHolesWithOuter(List<Point2DProj> outer, List<List<Point2DProj>> holes)
        {
            if (holes.Count == 0)
                return outer;
            
            List<Point2DProj> merged = new List<Point2DProj>(outer);
            
            foreach (var hole in holes)
            {
                // Trova i 2 punti più vicini tra outer e hole
                int bestOuterIdx = 0;
                int bestHoleIdx = 0;
                double minDist = double.MaxValue;
                
                // The search runs over the already merged list, so a later hole can bridge to a
                // vertex of an earlier hole or to a bridge copy. The cost is merged.Count *
                // hole.Count distance checks per hole.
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
                            bestOuterIdx = i;
                            bestHoleIdx = j;
                        }
                    }
                }
                
                DebugLog($"Bridge hole: outer[{bestOuterIdx}] <-> hole[{bestHoleIdx}], dist={minDist:F2}");
                
                // Inserisci il buco nel poligono
                // Formato: outer...bridge_start, hole (dal bestHoleIdx fino di nuovo a bestHoleIdx), bridge_start, outer...
                List<Point2DProj> newMerged = new List<Point2DProj>();
                
                // Each copy shares the same Point2DProj instance and OriginalIndex, so triangles
                // built on the bridge map back to one 3D point and one node.
                newMerged.Add(hole[bestHoleIdx]); // hole start
                
                // Aggiungi il buco (il buco è già stato invertito prima, quindi va a senso corretto)
                for (int k = 1; k <= hole.Count; k++)
                {
                    int holeIdx = (bestHoleIdx + k) % hole.Count;
                    newMerged.Add(hole[holeIdx]);
                }
                
                // Torna al bridge
                newMerged.Add(merged[bestOuterIdx]); // bridge end
                
                // Inserisci la sequenza dopo il punto di bridge
                merged.InsertRange(bestOuterIdx + 1, newMerged);
            }
            
            return merged;
        }

        /// <summary>
        /// Triangola con algoritmo Ear Clipping per poligoni semplici (senza buchi)
        /// Restituisce lista di triangoli come terna di INDICI ORIGINALI
        /// </summary>
        private List<int[]> TriangulateSimplePolygon2D(List<Point2DProj> polygon)
        {
            List<int[]> triangles = new List<int[]>();
            List<Point2DProj> pts = new List<Point2DProj>(polygon);
            
            // Each pass removes exactly one vertex, either an ear or the fallback vertex. A
            // polygon of n vertices therefore needs only n-3 passes. The n*n cap only limits the
            // loop if that invariant changes.
            int maxIterations = pts.Count * pts.Count; // Protezione loop infinito
            int iterations = 0;
            
            // The loop stops at 3 points so that the final triangle is emitted once, after the
            // loop, rather than as an ear.
            while (pts.Count > 3 && iterations < maxIterations)
            {
                iterations++;
                bool earFound = false;
                
                for (int i = 0; i < pts.Count; i++)
                {
                    if (IsValidEar(i, pts))
                    {
                        int n = pts.Count;
                        Point2DProj prev = pts[(i - 1 + n) % n];
                        Point2DProj curr = pts[i];
                        Point2DProj next = pts[(i + 1) % n];
                        
                        // Aggiungi triangolo con indici ORIGINALI
                        triangles.Add(new int[] { prev.OriginalIndex, curr.OriginalIndex, next.OriginalIndex });
                        DebugLog($"Ear found at idx {i}: tri [{prev.OriginalIndex},{curr.OriginalIndex},{next.OriginalIndex}]");
                        
                        pts.RemoveAt(i);
                        earFound = true;
                        break;
                    }
                }
                
                if (!earFound)
                {
                    DebugLog($"No ear found, using fallback");
                    if (pts.Count < 3)
                        break;
                    
                    // Fallback: forza un triangolo con tre vertici consecutivi
                    triangles.Add(new int[] { pts[0].OriginalIndex, pts[1].OriginalIndex, pts[2].OriginalIndex });
                    pts.RemoveAt(1);
                }
            }
            
            // Triangolo rimanente (gestione sicura)
            if (pts.Count == 3)
            {
                triangles.Add(new int[] { pts[0].OriginalIndex, pts[1].OriginalIndex, pts[2].OriginalIndex });
            }
            
            if (iterations >= maxIterations)
            {
                DebugLog("WARNING: Max iterations reached in triangulation");
            }
            
            return triangles;
        }

        /// <summary>
        /// Verifica se un vertice è una "orecchia" valida per la triangolazione
        /// </summary>
        private bool IsValidEar(int i, List<Point2DProj> polygon)
        {
            int n = polygon.Count;
            Point2DProj prev = polygon[(i - 1 + n) % n];
            Point2DProj curr = polygon[i];
            Point2DProj next = polygon[(i + 1) % n];

            // Controlla se il vertice forma un angolo convesso
            double cross = (curr.X - prev.X) * (next.Y - prev.Y) - (curr.Y - prev.Y) * (next.X - prev.X);
            // A positive cross product means a left turn, so only convex corners of a
            // counter-clockwise loop qualify. Collinear corners (cross == 0) are rejected, so they
            // are never clipped as zero-area ears.
            if (cross <= 0)
                return false; // Angolo concavo, non un'orecchia

            // Controlla se il triangolo è vuoto (nessun altro punto all'interno)
            for (int j = 0; j < n; j++)
            {
                // The ear's own three corners are skipped, and so are their bridge copies: bridge
                // vertices are inserted twice as the same instance, and a copy of a corner lies
                // on the triangle without being inside it.
                if (j == i || j == (i - 1 + n) % n || j == (i + 1) % n || polygon[j] == prev || polygon[j] == curr || polygon[j] == next)
                    continue;

                if (IsPointInTriangle2D(polygon[j], prev, curr, next))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Test se un punto è dentro un triangolo in 2D
        /// </summary>
        private bool IsPointInTriangle2D(Point2DProj p, Point2DProj p1, Point2DProj p2, Point2DProj p3)
        {
            double d1 = Sign2D(p, p1, p2);
            double d2 = Sign2D(p, p2, p3);
            double d3 = Sign2D(p, p3, p1);

            bool hasNeg = (d1 < 0) || (d2 < 0) || (d3 < 0);
            bool hasPos = (d1 > 0) || (d2 > 0) || (d3 > 0);

            // Points on an edge or at a vertex (a zero sign) count as inside, so a
            // boundary-touching vertex also blocks the ear.
            return !(hasNeg && hasPos);
        }

        /// <summary>
        /// Calcolo del segno 2D
        /// </summary>
        private double Sign2D(Point2DProj p1, Point2DProj p2, Point2DProj p3)
        {
            return (p1.X - p3.X) * (p2.Y - p3.Y) - (p2.X - p3.X) * (p1.Y - p3.Y);
        }
    }
}
