/*
 * Builds a surface mesh of quads and triangles for walls whose outline lies in a vertical plane,
 * leaving rectangular openings unmeshed, and adds one-dimensional line elements. GenerateMesh
 * starts a fresh NodeManager, sends each polygon through ProcessVerticalWall and each line through
 * ProcessLine1D, and copies the manager's nodes into the mesh only at the end, so every element
 * builder fetches its nodes from that shared manager. For each wall, IdentifyOuterNodes splits the
 * outline into a base start, a base end and a top profile. ProcessHoles turns each four-vertex
 * hole into a rectangle measured by plan distance along the base line and Z, and
 * CalculateIntersection projects each hole edge onto the bottom and top profiles. The side, lower
 * and upper builders then tile the strips left of, below, between, above and right of the holes,
 * reading the intersections in pairs per hole, while a wall with no usable hole gets the simpler
 * mesh from CreateSimpleWallMesh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ixraVel
{
    /// <summary>
    /// Generatore di mesh unificata per pareti verticali (Orizzontamenti)
    /// con buchi rettangolari/quadrati
    /// </summary>
    public class VerticalWallMeshGenerator
    {
        #region Private Classes

        /// <summary>
        /// Rappresenta un'intersezione verticale del perimetro (stavolta linea verticale su piano X-Z)
        /// </summary>
        private class VerticalIntersection
        {
            /// <summary>
            /// Holds the plan distance from the wall's base start along the base line, and
            /// DistanceXYTo results are compared against it when holes are matched to profile
            /// vertices.
            /// </summary>
            public double X { get; set; }  // Coordinata X costante per questa linea
            /// <summary>
            /// Height of the profile at that distance, either interpolated along a segment or taken
            /// from an end vertex by CalculateIntersection.
            /// </summary>
            public double Z { get; set; }  // Z dell'intersezione
            /// <summary>
            /// Actual 3D location handed to the node manager when a node is made for this
            /// intersection; the builders pass this value, not X and Z.
            /// </summary>
            public Point3D Point3D { get ; set ; }

            public VerticalIntersection(double x, double z)
            {
                X = x;
                Z = z;
                // Placeholder position that treats the distance as a plan X with Y zero;
                // CalculateIntersection replaces it with the point at that distance along the base
                // line on every path except its fewer-than-two-points exit.
                Point3D = new Point3D(x , 0, z );
            }
        }

        /// <summary>
        /// Rappresenta un buco rettangolare della parete
        /// </summary>
        private class RectangularHole
        {
            /// <summary>
            /// For walls, ProcessHoles rebuilds the corners so that Pi1 and Pi2 share the left plan
            /// position and Pi3 and Pi4 the right, with Pi1 and Pi4 at the lowest Z and Pi2 and Pi3
            /// at the highest.
            /// </summary>
            public Point3D Pi1 { get; set; } // Bottom-left
            public Point3D Pi2 { get; set; } // Top-left  
            public Point3D Pi3 { get; set; } // Top-right
            public Point3D Pi4 { get; set; } // Bottom-right

            /// <summary>
            /// The bounds come from corner pairs that share an edge: X from the two bottom corners,
            /// ZMin from the left edge and ZMax from the top edge. After ProcessHoles these are
            /// plan X coordinates, so on a wall not parallel to the X axis they are not distances
            /// along the wall.
            /// </summary>
            public double XMin => Math.Min(Pi1.X, Pi4.X);
            public double XMax => Math.Max(Pi1.X, Pi4.X);
            public double ZMin => Math.Min(Pi1.Z, Pi2.Z);
            public double ZMax => Math.Max(Pi2.Z, Pi3.Z);

            public override string ToString()
            {
                return $"Hole X:[{XMin:F0},{XMax:F0}] Z:[{ZMin:F0},{ZMax:F0}]";
            }
            /// <summary>
            /// Splits the quadrilateral along the Pi1 to Pi3 diagonal and adds the two triangle
            /// areas from clMath, which works for a convex hole whose corners run Pi1, Pi2, Pi3,
            /// Pi4 around it.
            /// </summary>
            public double  CalculateArea()
            {
                // Calcola l'area del buco come la somma di due triangoli
                double areaTriangle1 = clMath.CalculateTriangleArea(Pi1, Pi2, Pi3);
                double areaTriangle2 = clMath.CalculateTriangleArea(Pi1, Pi3, Pi4);

                return areaTriangle1 + areaTriangle2;
            }
        }
        #endregion

        /// <summary>
        /// Shared by every element builder, since all nodes are requested through it. GenerateMesh
        /// replaces it at the start of each call, so the instance made in the constructor never
        /// collects nodes for a mesh.
        /// </summary>
        private NodeManager nodeManager;
        /// <summary>
        /// Passed to each NodeManager and used for the Y check in VerifyVerticalPlane; the
        /// base-height test in IdentifyOuterNodes uses its own fixed band of 1 instead.
        /// </summary>
        private double tolerance;
        /// <summary>
        /// When true, DebugLog echoes progress to the console; it has no effect on the mesh itself.
        /// </summary>
        private bool debugMode;

        #region Constructor

        public VerticalWallMeshGenerator(double tolerance, bool debugMode)
        {
            this.tolerance = tolerance;
            this.debugMode = debugMode;
            this.nodeManager = new NodeManager(tolerance);
        }

        /// <summary>
        /// Defaults: a tolerance of 1e-06 and logging off.
        /// </summary>
        public VerticalWallMeshGenerator() : this(1e-06, false)
        {
        }

        #endregion

        /// <summary>
        /// All diagnostics pass through here, so turning debugMode off also hides the warnings from
        /// VerifyVerticalPlane and IdentifyOuterNodes.
        /// </summary>
        private void DebugLog(string message)
        {
            if (debugMode)
            {
                Console.WriteLine("[WALL] " + message);
            }
        }

        #region Public Methods
        // perimetro
        private class WallPerimeterPoints
        {
            /// <summary>
            /// Set by IdentifyOuterNodes to perimeter[0] and to the farthest vertex at base height;
            /// both stay null when the outline has fewer than four vertices.
            /// </summary>
            public Point3D PbaseInitial { get; set; }
            public Point3D PbaseFinal { get; set; }
            /// <summary>
            /// Top profile: the outline vertices strictly between the base start and the base end
            /// in perimeter order, sorted by plan distance; CalculateIntersection reads heights
            /// along it.
            /// </summary>
            public List<Point3D> UpperPoints { get; set; }
            /// <summary>
            /// Bottom profile, which IdentifyOuterNodes reduces to the two base points, so the
            /// bottom edge is a straight line between them.
            /// </summary>
            public List<Point3D> LowerPoints { get; set; }

            /// <summary>
            /// Starting with empty lists lets IdentifyOuterNodes return a usable object even from
            /// its early exit.
            /// </summary>
            public WallPerimeterPoints()
            {
                UpperPoints = new List<Point3D>();
                LowerPoints = new List<Point3D>();
            }
        }
        /// <summary>
        /// Genera la mesh per una parete verticale con buchi
        /// </summary>
        public UnifiedMesh GenerateMesh(List<PolygonRegion> polygons, List<Line1D> lines1D, bool preferQuads)
        {
            DebugLog("\n=== GENERAZIONE MESH PARETE VERTICALE ===");

            // Everything from this call goes into one new mesh; its node list is filled last, from
            // the node manager.
            UnifiedMesh mesh = new UnifiedMesh();
            // A fresh manager for each call keeps nodes from an earlier call out of this mesh,
            // while all polygons and lines in this call share it.
            nodeManager = new NodeManager(tolerance);
            
            // Each wall is meshed on its own; a failure in one is reported by ProcessVerticalWall,
            // and the loop goes on with the next wall.
            foreach(var polygon in polygons) { ProcessVerticalWall(polygon , mesh); }

            // Line elements are added after the walls and fetch their end nodes from the same
            // manager.
            foreach(var line in lines1D) { ProcessLine1D(line, mesh); }
            
       
            // Includi tutti i nodi
            mesh.Nodes.AddRange(nodeManager.GetAllNodes());
            
            DebugLog("=== FINE GENERAZIONE ===\n");
            return mesh;
        }
       
        /// <summary>
        /// Convenience overload for a single polygon with no line elements.
        /// </summary>
        public UnifiedMesh GenerateMesh(PolygonRegion polygon, bool preferQuads)
        {
            List<PolygonRegion> subPolygons = new List<PolygonRegion> ();
            subPolygons.Add(polygon);  
            return GenerateMesh(subPolygons , new List<Line1D>(), preferQuads );
        }

        #endregion

        #region Private Methods - Processing

        /// <summary>
        /// Meshes one wall. It identifies the base and top profiles, turns the holes into
        /// rectangles, projects each hole edge onto both profiles, and then builds the side, lower
        /// and upper elements in that order. Both intersection lists must be complete before any
        /// builder runs, because the builders index them by hole.
        /// </summary>
        private void ProcessVerticalWall(PolygonRegion polygon, UnifiedMesh mesh)
        {
            // A null polygon or mesh is skipped silently, without a message box.
            if (polygon == null)
            {
                return;
            }
            if (mesh == null)
            {
                return;
            }
            // Any exception below is shown to the user and swallowed, so the remaining polygons
            // still get meshed; elements already added for this wall stay in the mesh.
            try
            {
                DebugLog($"\n--- Parete: {polygon.Name} ---");
                DebugLog($"Vertici perimetro: {polygon.OuterPerimeter.Count}");
                DebugLog($"Buchi: {polygon.InnerHoles.Count}");

                // 1. Verifica piano verticale
                VerifyVerticalPlane(polygon.OuterPerimeter);
                // The top profile is taken from an index range, so the upper builders assume the
                // outline runs from the base start, up over the top, and down to the base end.
                WallPerimeterPoints perimeterResult = IdentifyOuterNodes(polygon.OuterPerimeter );
                Point3D PbaseInitial = perimeterResult.PbaseInitial;
                Point3D PbaseFinal = perimeterResult.PbaseFinal;
                List < Point3D > UpperPoints = perimeterResult.UpperPoints;
                List<Point3D> LowerPoints = perimeterResult.LowerPoints;

                // 3. Identifica punti chiave del perimetro
                DebugLog("\nPunti chiave perimetro:");

                DebugLog($"  Pbase iniziale: {PbaseInitial}");
                DebugLog($"  Pbase finale: {PbaseFinal}");
                DebugLog($"  Punti superiori: {UpperPoints.Count}");
                DebugLog($"  Punti inferiori: {LowerPoints.Count}");

                // 4. Processa buchi
                List<RectangularHole> holes = ProcessHoles(polygon.InnerHoles, PbaseInitial, PbaseFinal, true);
                // ProcessHoles has already dropped holes that are not four-vertex loops; if none
                // remain, the wall is meshed as a plain panel.
                if (holes.Count == 0)
                {
                    DebugLog("\nNessun buco valido, creo mesh semplice");
                    CreateSimpleWallMesh(polygon, mesh);
                    return;
                }

                // 5. Calcola intersezioni per ogni buco
                List<VerticalIntersection> lowerIntersections = new List<VerticalIntersection>();
                List<VerticalIntersection> upperIntersections = new List<VerticalIntersection>();
                double firstX; VerticalIntersection firstLowerInt; VerticalIntersection firstUpperInt; double lastX; VerticalIntersection lastLowerInt;VerticalIntersection lastUpperInt;
                // Intersections are added two per hole, left edge first and then right edge, in
                // sorted hole order, so hole k owns entries 2k and 2k+1. With two holes the lists
                // read left0, right0, left1, right1.
                foreach (var hole in holes)
                {
                    // Interseca le linee verticali del buco

                    firstX = hole.Pi1.DistanceXYTo(PbaseInitial);
                    // The same distance is projected onto the bottom and top profiles, which gives
                    // both ends of the vertical line through the hole's left edge.
                    firstLowerInt = CalculateIntersection(firstX, LowerPoints , perimeterResult.PbaseInitial, perimeterResult.PbaseFinal);
                    firstUpperInt = CalculateIntersection(firstX, UpperPoints , perimeterResult.PbaseInitial, perimeterResult.PbaseFinal);

                    lowerIntersections.Add(firstLowerInt);
                    upperIntersections.Add(firstUpperInt);

                    // Pi4 is the bottom-right corner, so this is the distance of the hole's right
                    // edge from the base start.
                    lastX = hole.Pi4.DistanceXYTo(PbaseInitial);
                    lastLowerInt = CalculateIntersection(lastX, LowerPoints, perimeterResult.PbaseInitial, perimeterResult.PbaseFinal);
                    lastUpperInt = CalculateIntersection(lastX, UpperPoints, perimeterResult.PbaseInitial, perimeterResult.PbaseFinal);

                    lowerIntersections.Add(lastLowerInt);
                    upperIntersections.Add(lastUpperInt);
                    
                    DebugLog($"\nBuco {holes.IndexOf(hole)}:");
                    DebugLog($"  Vi_lower: ({firstLowerInt.X:F0}, {firstLowerInt.Z:F0})");
                    DebugLog($"  Vi_upper: ({firstUpperInt.X:F0}, {firstUpperInt.Z:F0})");
                    DebugLog($"  Vf_lower: ({lastLowerInt.X:F0}, {lastLowerInt.Z:F0})");
                    DebugLog($"  Vf_upper: ({lastUpperInt.X:F0}, {lastUpperInt.Z:F0})");
                }

                // 6. Crea elementi della mesh
                DebugLog("\n=== CREAZIONE ELEMENTI ===");

                // Quad laterale iniziale
                CreateInitialSideQuad(polygon.Name , PbaseInitial, UpperPoints[0],
                                    holes[0], mesh);

                // Quad laterale finale  
                CreateFinalSideQuad(polygon.Name, holes[holes.Count - 1], UpperPoints[UpperPoints.Count - 1],
                                  PbaseFinal, mesh);

                // Elementi inferiori
                CreateLowerElements(polygon.Name,   PbaseInitial , PbaseFinal,
                                  LowerPoints, holes, lowerIntersections, mesh);

                // Elementi superiori
                CreateUpperElements(polygon.Name, perimeterResult.PbaseInitial ,  perimeterResult.PbaseFinal,
                                  UpperPoints, holes, upperIntersections, mesh);

                // These counts are totals for the whole mesh and include elements from walls
                // processed earlier in the call.
                DebugLog($"\nElementi creati: {mesh.Quads.Count} quad, " +
                        $"{mesh.Triangles.Count} triangoli");
            }
            catch (Exception ex)
            {
                // Shows a modal dialog that names the wall, so each failing wall in a batch stops
                // for its own dialog; the exception message is the only detail shown.
                MessageBox.Show("Impossibile generare la mesh per la " + polygon.Name + ":\n" + ex.Message, "genera mesh", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Only reports problems: each vertex whose Y differs from the first by more than the
        /// tolerance logs a warning, and meshing goes on regardless. An empty outline throws here,
        /// and ProcessVerticalWall catches it.
        /// </summary>
        private void VerifyVerticalPlane(List<Point3D> points)
        {
            double firstY = points[0].Y;
            foreach (Point3D point in points)
            {
                if (Math.Abs(point.Y - firstY) > tolerance)
                {
                    DebugLog($"ATTENZIONE: I punti non sono su un piano verticale (Y non costante)");
                }
            }
        }

        /// <summary>
        /// Example: for the outline (0,0,0), (0,0,300), (500,0,300), (500,0,0), only the last
        /// vertex is at base height, at distance 500. It becomes the base end with index 3, the top
        /// profile is vertices 1 and 2, and the bottom profile is the first and last vertex.
        /// </summary>
        private WallPerimeterPoints IdentifyOuterNodes(List<Point3D> perimeter)
        {
            // INPUT  Perimeter (LIST of VERTICES)
            // OUTPUT PbaseInitial,PbaseFinal ,UpperLeft, UpperRight,  List of Lower Points 

            // initialize
            WallPerimeterPoints perimeterResult = new WallPerimeterPoints();
            // With too few vertices, the result has both base points null and both lists empty.
            if (perimeter.Count < 4)
            {
                DebugLog($"ERRORE: Perimetro con meno di 4 punti");
                return perimeterResult;
            }

            // Pbase iniziale = primo punto 
            perimeterResult.PbaseInitial = perimeter[0];
            // Base height that decides which vertices are candidates for the base end.
            double Z0_init =  perimeterResult.PbaseInitial.Z;       
            DebugLog($"Pbase iniziale: {perimeterResult.PbaseInitial} (Z={Z0_init:F0})");

            // Pbase finale = punto più lontano con Z simile a PbaseInitial
            bool foundPbaseFinal;
            foundPbaseFinal = false;
            double maxDistance = -1;
            double ToleranceinZ;
            // A fixed band of 1 unit, independent of the tolerance field, decides which vertices
            // count as lying at base height.
            ToleranceinZ = 1;
            int MaxDistIndex=0;
            // Among base-height vertices the one farthest in 3D from perimeter[0] becomes
            // base-final; if none qualifies, the last vertex is used as base-final and index.
            for (int i = 1; i < perimeter.Count; i++)
            {
                if (Math.Abs(perimeter[i].Z - Z0_init) < ToleranceinZ)
                {
                    // Calcola la distanza dal punto iniziale del perimetro
                    var distanceX = perimeter[i].X - perimeterResult.PbaseInitial.X;
                    var distanceY = perimeter[i].Y - perimeterResult.PbaseInitial.Y;
                    var distanceZ = perimeter[i].Z - perimeterResult.PbaseInitial.Z;

                    // This is a full 3D distance, but candidates share the base height within the
                    // band, so it is close to the plan distance.
                    double distance = Math.Sqrt(
                        distanceX * distanceX +
                        distanceY * distanceY +
                        distanceZ * distanceZ);

                    // Aggiorna se è il punto più distante finora conosciuto
                    DebugLog($"  Candidato Po{i}: {perimeter[i]}, distanza={distance:F1}");
                    // The strict comparison keeps the earliest vertex when two candidates are
                    // equally far away.
                    if (distance > maxDistance)
                    {
                        maxDistance = distance;
                        perimeterResult.PbaseFinal = perimeter[i];
                        MaxDistIndex =i;
                        foundPbaseFinal = true;
                    }
                }
            }

            // Se non trovato (caso anomalo), usa ultimo punto
            if (!foundPbaseFinal)
            {
                // With no other vertex at base height, the last vertex becomes the base end, so
                // every vertex from index 1 up to the one before it goes into the top profile.
                perimeterResult.PbaseFinal = perimeter[perimeter.Count - 1];
                MaxDistIndex = perimeter.Count - 1;
                DebugLog($"WARNING: Pbase finale non trovato con stessa Z, uso ultimo punto");
            }
            else
            {   perimeterResult.PbaseFinal = perimeter[MaxDistIndex];
                DebugLog($"Pbase finale: {perimeterResult.PbaseFinal} (distanza={maxDistance:F1})");
            }
            //  punti superiori e inferiori
            foreach (Point3D point in perimeter)
            {
                if (Math.Abs(point.Z - Z0_init) <= ToleranceinZ   )
                {
                    perimeterResult.LowerPoints.Add(point);              
                }          
                else if (point.Z > Z0_init + ToleranceinZ)  
                {
                    perimeterResult.UpperPoints.Add(point);
                }
            }
            // The top profile is rebuilt from perimeter order rather than by height: it holds all
            // vertices with an index strictly between 0 and the base end's index, whatever their
            // Z.
            perimeterResult.UpperPoints.Clear() ;
            for (int i=1;i< MaxDistIndex;i++)
            {
                perimeterResult.UpperPoints.Add(perimeter[ i]);
            }
            // Richiudi il profilo di punti
            perimeterResult.LowerPoints.Clear();
            // The bottom profile is only the two base points, so CalculateIntersection always
            // interpolates along the straight base segment.
            perimeterResult.LowerPoints.Add(perimeterResult.PbaseInitial);
            perimeterResult.LowerPoints.Add(perimeterResult.PbaseFinal);

            // Verifica che ci siano almeno 2 punti per riga
            if (perimeterResult.LowerPoints.Count < 2)
            {
                // Fallback: usa punti estremi
                perimeterResult.LowerPoints = new List<Point3D>();
                perimeterResult.LowerPoints.Add(perimeter[0]);
                perimeterResult.LowerPoints.Add(perimeter[MaxDistIndex]);
            }
            // There are fewer than two top vertices when the base end sits at index 2. The
            // fallback then lists perimeter[1] twice, because MaxDistIndex - 1 is also 1.
            if (perimeterResult.UpperPoints.Count < 2)
            {
                // Fallback: usa punti estremi
                perimeterResult.UpperPoints = new List<Point3D>();
                perimeterResult.UpperPoints.Add(perimeter[1]);
                perimeterResult.UpperPoints.Add(perimeter[MaxDistIndex - 1]);
            }

            // Ordina per distanza in pianta dal primo punto
            Point3D Pstart = perimeterResult.LowerPoints[0]; 
            // CalculateIntersection's segment scan and the left-to-right element order both rely
            // on this sort by plan distance. List.Sort is not stable, so vertices at the same plan
            // distance, such as both ends of a vertical top edge, may swap.
            perimeterResult.LowerPoints.Sort((a, b) => a.DistanceXYTo(Pstart).CompareTo(b.DistanceXYTo(Pstart)));
            Point3D PstartU = perimeterResult.UpperPoints[0];
            // The top profile is sorted by distance from its own first vertex, perimeter[1], not
            // from the base start.
            perimeterResult.UpperPoints.Sort((a, b) => a.DistanceXYTo(PstartU ).CompareTo(b.DistanceXYTo(PstartU)));
            DebugLog($"Punti superiori: {perimeterResult.UpperPoints.Count}");
            DebugLog($"Punti inferiori: {perimeterResult.LowerPoints.Count}");
            if (debugMode)
            {
                DebugLog("\nPunti inferiori ordinati per dist from start:");
                foreach (var p in perimeterResult.LowerPoints)
                {
                    DebugLog($"  {p}");
                }
                DebugLog("\nPunti superiori ordinati per dist pianta:");
                foreach (var p in perimeterResult.UpperPoints)
                {
                    DebugLog($"  {p}");
                }
            }
            return perimeterResult;


        }

        /// <summary>
        /// Keeps only four-vertex holes, optionally rebuilds each one as a rectangle in the wall's
        /// own frame, and returns them sorted along the wall. Example: with a base from (0,0) to
        /// (400,300), length 500, a hole whose vertices lie 100 and 200 from the base start in
        /// plan, with Z from 50 to 150, gets Pi1 and Pi2 placed 100 along the base direction and
        /// Pi3 and Pi4 placed 200 along it, at Z 50 and 150.
        /// </summary>
        private List<RectangularHole> ProcessHoles(
            List<List<Point3D>> innerHoles,
            Point3D lowerLeft, Point3D lowerRight,  bool bvertical)
        {
            List<RectangularHole> holes = new List<RectangularHole>();
            foreach (var holePoints in innerHoles)
            {
                // A hole without exactly four vertices is dropped with only a log line, and the
                // wall is then meshed as if that opening were not there.
                if (holePoints.Count != 4)
                {
                    DebugLog($"SKIP: Buco con {holePoints.Count} punti (atteso 4)");
                    continue;
                }

                RectangularHole hole = IdentifyHoleCorners(holePoints);
                if (bvertical)
                {   
                    // ridefinisci le coordinate del buco su una sagoma angolata
                    double totalDistance = lowerLeft.DistanceXYTo(lowerRight);
                    // minL starts at the full base length, so a hole lying entirely past the base
                    // end is clamped to start at the base end; maxL has no such cap.
                    double maxL = 0; // max Distanza da sx in pianta
                    double minL = totalDistance; // min Distanza da sx in pianta
                    // The Z range starts from the first vertex and widens to cover all four.
                    double Zstart = holePoints[0].Z;
                    double Zmax = Zstart;
                    double[] Pstart = new double[]{lowerLeft.X,lowerLeft.Y};
                    // Direction in plan from the base start to the base end, from
                    // clFunctionsGen.geomAngle; geomPolar places the rebuilt corners along it.
                    double alpha = clFunctionsGen.geomAngle(Pstart, new double[] { lowerRight.X, lowerRight.Y });

                    // controlla x che quota   XHolestart  XHoleEnd
                    foreach (Point3D point in holePoints)
                    {     
                        // Plan distance from the base start, ignoring Z; a vertex off the base
                        // line in plan contributes only its straight-line distance.
                        double distance = point.DistanceXYTo(lowerLeft);
                        maxL = Math.Max(maxL, distance);
                        minL = Math.Min(minL, distance);
                        Zstart = Math.Min(Zstart, point.Z);
                        Zmax = Math.Max(Zmax, point.Z);
                    }
                    // ridefinisci coordinate hole su sagoma verticale angolata ( la coord y è = scostamento angolare dalla retta iniziale)
                    var newPos = clFunctionsGen.geomPolar(Pstart, alpha, minL);
                    var newPos2 = clFunctionsGen.geomPolar(Pstart, alpha, maxL);
                    // Pi1 and Pi2 share the left position and Pi3 and Pi4 the right, which gives a
                    // rectangle in distance along the wall and Z. Its edges line up with the
                    // vertical lines that CalculateIntersection uses. The first Z term is zero, so
                    // the corner heights are the hole's own Z range.
                    hole.Pi1 = new Point3D(newPos[0], newPos[1], 0 * lowerLeft.Z  + Zstart);
                    hole.Pi2 = new Point3D(newPos[0], newPos[1], 0 * lowerLeft.Z + Zmax);
                    hole.Pi3 = new Point3D(newPos2[0], newPos2[1], 0 * lowerLeft.Z + Zmax);
                    hole.Pi4 = new Point3D(newPos2[0], newPos2[1], Zstart);

                }
                holes.Add(hole);
                DebugLog($"Buco processato: {hole}");
            }

            // Ordina buchi da sinistra a destra
            holes.Sort((a, b) => a.Pi1  .DistanceXYTo(lowerLeft) . CompareTo ( b.Pi1 .DistanceXYTo ( lowerLeft )));

            return holes;
        }

        /// <summary>
        /// Assigns the four hole vertices to the Pi1 to Pi4 roles. When ProcessHoles runs with
        /// bvertical set, all four roles are afterwards replaced by corners rebuilt from plan
        /// distances, so these assignments only last on the other path.
        /// </summary>
        private RectangularHole IdentifyHoleCorners(List<Point3D> holePoints)
        {
            // Assumiamo che holePoints abbia 4 punti rettangolari
            // Ordiniamo per identificare: bottom-left, top-left, top-right, bottom-right

            // Trova punto con Z minore (bottom)
            Point3D bottomLeft = holePoints[0];
            foreach (var p in holePoints)
            {
                // Pi1 is the first vertex with the smallest Z; a later vertex at the same Z does
                // not replace it.
                if (p.Z < bottomLeft.Z || (Math.Abs(p.Z - bottomLeft.Z) < 0 * tolerance && p.X < bottomLeft.X))
                    bottomLeft = p;
            }

            // Trova punto più vicino come coordinata X a bottomLeft (left side)
            List<Point3D> leftPoints = new List<Point3D>(holePoints);
            // The chosen vertex came from this list, so Remove finds it, and it is left out of the
            // later picks.
            leftPoints.Remove(bottomLeft);

            Point3D topLeft = leftPoints[0];
            foreach (var p in leftPoints)
            {
                if (Math.Abs(p.X - bottomLeft.X) < 0 * tolerance && p.Z > topLeft.Z)
                    topLeft = p;
            }
            leftPoints.Remove(topLeft);

            // After two removals exactly two vertices remain, so index 1 is valid; the last vertex
            // still left afterwards becomes top-right.
            Point3D bottomRight = leftPoints[1];
            foreach (var p in leftPoints)
            {
                if (Math.Abs(p.Z - bottomLeft.Z) < 0 * tolerance && p.X > bottomRight.X)
                    bottomRight = p;
            }
            leftPoints.Remove(bottomRight);

            Point3D topRight = leftPoints[0];

            return new RectangularHole
            {
                Pi1 = bottomLeft,
                Pi2 = topLeft,
                Pi3 = topRight,
                Pi4 = bottomRight
            };
        }
        /// <summary>
        /// Returns a profile's height at distance x along the base line, together with the 3D point
        /// there. Segments are scanned in list order, and the first one whose end distances from
        /// the base start bracket x is interpolated. Example: with top-profile vertices at
        /// distances 0 and 500 and Z 300 and 400, x = 100 gives Z 320. Outside the profile, the Z
        /// of the nearest end vertex is used.
        /// </summary>
        private VerticalIntersection   CalculateIntersection (double x , List<Point3D> Points   ,
                                        Point3D PbaseInitial , Point3D PbaseFinal )
        {
            // x=> coordinata polare della sezione di interessa , denominata X anche se è una crodinata polare ( distanza lungo la retta che inzia in PbaseInitial che finisce in  PbaseFinal)

            if (Points.Count < 2)
            {
                // With fewer than two points no segment exists, so the result has Z 0 and keeps
                // the constructor's placeholder position.
                DebugLog($"ERRORE: Meno di 2 punti superiori");
                return new VerticalIntersection(x , 0 );
            }

            double z = 0;
            // newPos is the plan point at distance x along the line from base start to base end;
            // every later return uses it, whichever branch sets Z.
            double alpha = PbaseInitial.AngleXY(PbaseFinal);
            double[] p1 = new double[] { PbaseInitial.X, PbaseInitial.Y };
            double[] newPos = clFunctionsGen.geomPolar(p1 , alpha , x);

            // Trova segmento che contiene X
            VerticalIntersection interseczione = new VerticalIntersection(0 , 0);
            // Needs the points sorted by distance from the base start; a segment whose end lies
            // before its start in distance never brackets x.
            for (int i = 0; i < Points.Count - 1; i++)
            {
                Point3D p = Points[i];
                Point3D pNext = Points[i + 1];
                double xp = PbaseInitial.DistanceXYTo(p);  //distanza x dal punto iniziale della parete( x di riferimento)
                double xPnext = PbaseInitial.DistanceXYTo(pNext);

                // Both bounds are inclusive, so an x exactly at a vertex matches the first segment
                // that ends there.
                if (x >= xp && x <= xPnext)
                {
                    // Interpolazione lineare
                    z = clFunctionsGen.func_interpolazione_lineare( x, xp, xPnext, p.Z , pNext.Z);
                    interseczione = new VerticalIntersection(x , z);
                    interseczione.Point3D =new Point3D(newPos[0], newPos[1] , z );
                    return interseczione;
                }
            }

            // Per X estremi, se è prima del primo punto , usa il primo punto
            if (x < Points[0].DistanceXYTo(PbaseInitial))
            {
                DebugLog ($"    X={x:F0} < primo punto, uso Z={Points[0].Z:F0}");
                // Extends the first vertex's height flat to the left.
                interseczione = new VerticalIntersection(x, Points[0].Z);
                interseczione.Point3D = new Point3D(newPos[0], newPos[1], interseczione.Z);
                return interseczione;
            }
            // se x>ultimo punto, usa ultimo punto
            DebugLog($"    X={x:F0} > ultimo punto, uso Z={Points[Points.Count - 1].Z:F0}");
            // Any x that no segment brackets and that is not before the first vertex ends up here,
            // including gaps where the list does not increase in distance, and takes the last
            // vertex's Z.
            interseczione = new VerticalIntersection(x, Points[Points.Count - 1].Z);
            interseczione.Point3D = new Point3D(newPos[0], newPos[1], interseczione.Z);
            return interseczione;
        }

        /// <summary>
        /// A variant of CalculateIntersection that gives the mean height of the bracketing segment
        /// instead of interpolating. For a segment from Z 300 to Z 400, every x inside it gets 350.
        /// </summary>
        private VerticalIntersection CalculateUpperIntersection(double x, List<Point3D> upperPoints,
                                                   Point3D PbaseInitial , Point3D PbaseFinal )
        {
            if (upperPoints.Count < 2)
            {
                DebugLog($"ERRORE: Meno di 2 punti superiori");
                return new VerticalIntersection(x, 0);
            }
            double z = 0;
            double alpha = PbaseInitial.AngleXY(PbaseFinal);
            double[] p1 = new double[] { PbaseInitial.X, PbaseInitial.Y };
            double[] newPos = clFunctionsGen.geomPolar(p1, alpha, x);

            // Trova segmento che contiene X in  upperPoints
            VerticalIntersection interseczione = new VerticalIntersection(0, 0);
            for (int i = 0; i < upperPoints.Count - 1; i++)
            {
                Point3D p = upperPoints[i];
                Point3D pNext = upperPoints[i + 1];
                double xp = PbaseInitial.DistanceXYTo(p);  //distanza x dal punto iniziale della parete( x di riferimento)
                double xPnext = PbaseInitial.DistanceXYTo(pNext);

                if (x >= xp && x <= xPnext)
                {
                    // Media delle quote del segmento
                    z = (p.Z + pNext.Z) / 2.0;
                    interseczione = new VerticalIntersection(x , z);
                    interseczione.Point3D = new Point3D(newPos[0], newPos[1], z);
                    return interseczione;
                }
            }

            // Per X estremi, se è prima del primo punto , usa il primo punto
            if (x < upperPoints[0].X)
            {
                DebugLog($"    X={x:F0} < primo punto, uso Z={upperPoints[0].Z:F0}");
                interseczione = new VerticalIntersection(x, upperPoints[0].Z);
                interseczione.Point3D = new Point3D(newPos[0], newPos[1], z);
                return interseczione;
            }
            DebugLog($"    X={x:F0} > ultimo punto, uso Z={upperPoints[upperPoints.Count - 1].Z:F0}");
            return new VerticalIntersection(x, upperPoints[upperPoints.Count - 1].Z);
        }

        #endregion

        #region Element Creation

        /// <summary>
        /// Covers the strip between the wall's start edge and the first hole's left edge with one
        /// quad: base start, first top-profile vertex, the hole's top-left corner, and its
        /// bottom-left corner. For a wall starting at 0 with its top at 300 and a hole spanning 100
        /// to 200 and 50 to 150, the quad is (0,0), (0,300), (100,150), (100,50) in distance and Z.
        /// </summary>
        private void CreateInitialSideQuad(string OriginElement,
            Point3D PbaseInitial, Point3D upperLeft,
            RectangularHole firstHole, UnifiedMesh mesh)
        {
            DebugLog("\n--- Quad laterale iniziale ---");

            // Nodi: PbaseInitial -> upperLeft -> Pi2 -> Pi1
            MeshNode nBaseInitial = nodeManager.GetOrCreateNode(PbaseInitial);
            MeshNode nUpperLeft = nodeManager.GetOrCreateNode(upperLeft);
            MeshNode nPi2 = nodeManager.GetOrCreateNode(firstHole.Pi2);
            MeshNode nPi1 = nodeManager.GetOrCreateNode(firstHole.Pi1);

            QuadElement quad = new QuadElement(nBaseInitial, nUpperLeft, nPi2, nPi1, OriginElement);
            mesh.Quads.Add(quad);

            DebugLog($"  Quad: N{nBaseInitial.Id}-N{nUpperLeft.Id}-N{nPi2.Id}-N{nPi1.Id}");
        }

        /// <summary>
        /// Mirror of the initial side quad for the last hole's right edge. For a hole spanning 300
        /// to 400 and 50 to 150 on a wall ending at 500, the quad is (400,50), (400,150),
        /// (500,300), (500,0).
        /// </summary>
        private void CreateFinalSideQuad(string OriginElement, RectangularHole lastHole,
            Point3D upperRight, Point3D baseFinal, UnifiedMesh mesh)
        {
            DebugLog("\n--- Quad laterale finale ---");

            // Nodi: Pi4 -> Pi3 -> upperRight -> baseFinal
            MeshNode nPi4 = nodeManager.GetOrCreateNode(lastHole.Pi4);
            MeshNode nPi3 = nodeManager.GetOrCreateNode(lastHole.Pi3);
            MeshNode nUpperRight = nodeManager.GetOrCreateNode(upperRight);
            MeshNode nBasefinal = nodeManager.GetOrCreateNode(baseFinal);

            QuadElement quad = new QuadElement(nPi4, nPi3, nUpperRight, nBasefinal, OriginElement);
            mesh.Quads.Add(quad);

            DebugLog($"  Quad: N{nPi4.Id}-N{nPi3.Id}-N{nUpperRight.Id}-N{nBasefinal.Id}");
        }

        /// <summary>
        /// Fills everything below the hole tops that the side quads leave open. That is a triangle
        /// at each end, a quad under each hole down to the base line, and two quads in each gap
        /// between neighbouring holes. The bottom-profile points are read from the intersection
        /// list as 2i for hole i's left edge and 2i+1 for its right edge.
        /// </summary>
        private void CreateLowerElements(string OriginElement, Point3D PbaseInitial, Point3D PbaseFinal,
                            List<Point3D> lowerPoints, List<RectangularHole> holes,
                            List<VerticalIntersection> lowerIntersections, UnifiedMesh mesh)
        {
            DebugLog("\n--- Elementi inferiori ---");
            double area = 0;

            // 1. Triangolo sinistro (se necessario)
            var firstLowerPoint = holes[0].Pi1;
            // The left triangle appears only when the first hole's bottom is above the base start.
            // It joins the base start, the base point under the hole's left edge, and the hole's
            // bottom-left corner, for example (0,0), (100,0), (100,50).
            if (firstLowerPoint.Z > PbaseInitial.Z)
            {
                MeshNode n1 = nodeManager.GetOrCreateNode(PbaseInitial);
                MeshNode n2 = nodeManager.GetOrCreateNode(lowerIntersections[0].Point3D);
                MeshNode n3 = nodeManager.GetOrCreateNode(holes[0].Pi1);

                TriangleElement tri = new TriangleElement(n1, n2, n3, OriginElement);
                // The triangle is kept only when the hole corner lies above the base point under
                // it and the area is positive.
                area = tri.CalculateArea();   
                // Verifica orientamento
                if (n3.Position.Z > n2.Position.Z && area > 0)
                    { mesh.Triangles.Add(tri); }
                DebugLog($"  Tri inf iniziale: N{n1.Id}-N{n2.Id}-N{n3.Id}");
            }

            // 2. Quad per ogni buco (lato sinistro)
            for (int i = 0; i < holes.Count; i++)
            {
                // Hole i's left and right points on the base line are intersections 2i and 2i+1.
                RectangularHole hole = holes[i];
        
                Point3D startPoint = hole.Pi1;
                // A hole whose bottom is at base height gets no quad below it, because that quad
                // would have no height.
                if (startPoint.Z > PbaseInitial.Z)
                {
                    MeshNode leftBottom = nodeManager.GetOrCreateNode(lowerIntersections[i * 2 + 1].Point3D);

                    MeshNode n2 = nodeManager.GetOrCreateNode(hole.Pi4); // Lato destro del buco (inferiore)
                    MeshNode n3 = nodeManager.GetOrCreateNode(hole.Pi1);
                    MeshNode n4 = nodeManager.GetOrCreateNode(lowerIntersections[i * 2].Point3D);

                    // The quad runs left base point, bottom-left, bottom-right, right base point,
                    // for example (100,0), (100,50), (200,50), (200,0).
                    QuadElement quad = new QuadElement(n4, n3, n2, leftBottom, OriginElement);
                    area = quad.CalculateArea();
                    if (area >0) {
                        mesh.Quads.Add(quad);
                        DebugLog($"  Quad inf {i + 1}: N{leftBottom.Id}-N{n2.Id}-N{n3.Id}-N{n4.Id}");
                    }
                }
            }

            // 3. Quad tra buchi (lato destro di uno e sinistro del successivo)
            for (int i = 0; i < holes.Count - 1; i++)
            {
                // The gap between hole i and hole i+1 is filled with two quads: one from the base
                // line up to the hole bottoms, and one from the bottoms up to the hole tops.
                RectangularHole currentHole = holes[i];
                RectangularHole nextHole = holes[i + 1];

                // These are the right base point of hole i and the left base point of hole i+1;
                // with holes at 100 to 200 and 300 to 400, the first quad is (200,0), (200,50),
                // (300,50), (300,0).
                MeshNode r1 = nodeManager.GetOrCreateNode(lowerIntersections[i * 2 + 1].Point3D);
                MeshNode r2 = nodeManager.GetOrCreateNode(currentHole.Pi4);   // Destro
 
                MeshNode l1 = nodeManager.GetOrCreateNode(nextHole.Pi1);  // Sinistro
                MeshNode l2 = nodeManager.GetOrCreateNode(lowerIntersections[(i + 1) * 2].Point3D);


                QuadElement quad = new QuadElement(r1, r2, l1, l2, OriginElement);
                area = quad.CalculateArea();
                if (area > 0)
                {
                    mesh.Quads.Add(quad);
                    DebugLog($"  Quad inf {i + 1}: N{r1.Id}-N{r2.Id}-N{l1.Id}-N{l2.Id}");
                }
                // Nodi destro lato inferiore

                MeshNode baseCurrentHole = nodeManager.GetOrCreateNode(currentHole.Pi3);   // Destro

                // The current hole's top-right and the next hole's top-left corners close the
                // second quad, (200,50), (200,150), (300,150), (300,50) in the example, so the
                // band beside the holes is built here and not by the upper builder.
                MeshNode baseNextHole = nodeManager.GetOrCreateNode(nextHole.Pi2);  // Sinistro
               
                // Quad 2: tra buchi lato basso

                quad = new QuadElement(r2, baseCurrentHole, baseNextHole, l1, OriginElement);
                area = quad.CalculateArea();
                if (area > 0)
                {
                    mesh.Quads.Add(quad);
                    DebugLog($"  Quad inf {i + 1}: N{l1.Id}-N{baseCurrentHole.Id}-N{ baseNextHole.Id}-N{r2.Id}");
                }
            }

            // 4. Triangolo destro (se necessario)
            int lastHoleIndex = holes.Count - 1;
            // The right triangle mirrors the left one, using the last hole's bottom-right corner,
            // the last base intersection and the base end.
            if (holes[lastHoleIndex].Pi4.Z > PbaseFinal.Z)
            {
                MeshNode n1 = nodeManager.GetOrCreateNode(holes[lastHoleIndex].Pi4);
                MeshNode n2 = nodeManager.GetOrCreateNode(lowerIntersections[lowerIntersections.Count - 1].Point3D);
                MeshNode n3 = nodeManager.GetOrCreateNode(PbaseFinal);

                TriangleElement tri = new TriangleElement(n1, n2, n3, OriginElement);
                area = tri.CalculateArea();
                if (area > 0) {
                    mesh.Triangles.Add(tri);
                    DebugLog($"  Tri inf finale: N{n1.Id}-N{n2.Id}-N{n3.Id}");
                }
            }
        }

        /// <summary>
        /// Fills everything above the holes. That is a corner triangle at each end, a quad over
        /// each hole up to the top profile, a quad over each gap between holes, and triangles that
        /// reach up to top-profile vertices lying over a hole or a gap.
        /// </summary>
        private void CreateUpperElements(string OriginElement, Point3D PbaseStart, Point3D PbaseEnd,  List<Point3D> upperPoints,    List<RectangularHole> holes,
        List<VerticalIntersection> upperIntersections,        UnifiedMesh mesh)
        {
            DebugLog("\n--- Elementi superiori ---");

            // 1. Triangolo sinistro ( caso angoli )
            double area = 0;
            // The left corner triangle joins the first hole's top-left corner, the profile point
            // above it and the first top-profile vertex, filling the space between the initial
            // side quad's top edge and the profile.
            MeshNode n1 = nodeManager.GetOrCreateNode(holes[0].Pi2);
            MeshNode n2 = nodeManager.GetOrCreateNode(upperIntersections[0].Point3D);
            MeshNode n3 = nodeManager.GetOrCreateNode(upperPoints[0]);
            TriangleElement tri = new TriangleElement(n1, n2, n3, OriginElement);
            area = tri.CalculateArea();
            if (area > 0) {
                mesh.Triangles.Add(tri);
                DebugLog($"  Tri sup iniziale: N{n1.Id}-N{n2.Id}-N{n3.Id}");
            }
       
            // 2. Quad tra ogni coppia di buchi
            for (int i = 0; i < holes.Count; i++)
            {
                 RectangularHole currentHole = holes[i];
                RectangularHole nextHole = null;
                // currentLowerIntersection holds the top-profile point above hole i's right edge,
                // and currentUpperIntersection holds the one above its left edge.
                VerticalIntersection currentLowerIntersection = upperIntersections[i * 2 + 1];
                VerticalIntersection currentUpperIntersection = upperIntersections[i * 2];
                VerticalIntersection nextUpperIntersection  = null ;
                // Only a hole with a successor gets a next intersection and a next hole; for the
                // last hole both stay null, and the gap quad and the out-of-hole triangle are
                // skipped.
                if (i < holes.Count - 1)
                {
                    nextUpperIntersection   = upperIntersections[(i + 1) * 2];
                    nextHole = holes[i + 1];
                }

                // Identifica nodi superiori in questo tratto
                List<Point3D> betweenHolesPoints = new List<Point3D>();
                List<Point3D> outHolesPoints = new List<Point3D>();

                double x;
                foreach (var point in upperPoints)
                {
                    // Distance is measured from the base start, the same reference as the
                    // intersections' X, so the two can be compared directly.
                    x = point.DistanceXYTo(PbaseStart);
                    // Top-profile vertices are split by distance along the wall: those within the
                    // current hole's span, which all become nodes, and those between this hole and
                    // the next, of which only the first becomes a node.
                    if (x > currentUpperIntersection.X && x < currentLowerIntersection.X  )
                    {
                        betweenHolesPoints.Add(point);
                    }
                    if (nextUpperIntersection != null)
                    {
                        // Strict bounds leave out vertices lying exactly on a hole edge line,
                        // because an intersection point already sits there.
                        if (x > currentLowerIntersection.X  && x < nextUpperIntersection.X)
                        { outHolesPoints.Add(point); }

                    }
                }

                // Crea elementi per questo tratto
                MeshNode holeLeftLower = nodeManager.GetOrCreateNode(currentHole.Pi3);
                MeshNode holeRightLower = nodeManager.GetOrCreateNode(currentLowerIntersection.Point3D);
                MeshNode holeLeftUpper = nodeManager.GetOrCreateNode(currentUpperIntersection.Point3D);
                MeshNode holeLeftTop = nodeManager.GetOrCreateNode(currentHole.Pi2);
                MeshNode holeRightUpper = null;
                MeshNode topIntersection = null;

                QuadElement quad;


                // Quad over the hole: top-left corner, profile point above the left edge, profile
                // point above the right edge, top-right corner. With a flat top at 300 and a hole
                // from 100 to 200 reaching 150, it is (100,150), (100,300), (200,300), (200,150).
                quad = new QuadElement(holeLeftTop, holeLeftUpper, holeRightLower, holeLeftLower,  OriginElement);
                area = quad.CalculateArea();
                if (area > 0)
                {
                    mesh.Quads.Add(quad);
                }

                if (nextUpperIntersection != null)
                {
                    // Gap quad: current top-right corner, profile point above the current right
                    // edge, profile point above the next left edge, next top-left corner, which
                    // gives (200,150), (200,300), (300,300), (300,150) in the example.
                    holeRightUpper = nodeManager.GetOrCreateNode(nextHole.Pi2);
                    topIntersection = nodeManager.GetOrCreateNode(nextUpperIntersection.Point3D);

                    quad = new QuadElement(holeLeftLower, holeRightLower, topIntersection, holeRightUpper, OriginElement);
                    area = quad.CalculateArea();
                  
                    if (area > 0)
                    {
                        mesh.Quads.Add(quad);
                    }
                }


                DebugLog($"  Quad sup {i + 1}: N{holeLeftTop.Id}-N{holeLeftUpper.Id}-N{holeRightLower.Id}-N{holeLeftLower.Id}");

                // Triangolo con il primo vertice intermedio sopra il buco
                if (betweenHolesPoints.Count > 0)
                {
                    // When the profile has a vertex over the hole, such as a ridge at (150,400),
                    // the straight chord between the edge intersections cuts that area off. This
                    // triangle restores it, running from the left intersection up to the first
                    // such vertex and down to the right intersection.
                    MeshNode upperNode = nodeManager.GetOrCreateNode(betweenHolesPoints[0]);
                    tri = new TriangleElement(holeLeftUpper, upperNode, holeRightLower, OriginElement);
                    area = tri.CalculateArea();
                    if (area > 0)
                    {
                        mesh.Triangles.Add(tri);
                        DebugLog($"  Tri sup {i + 1}a: N{holeLeftTop.Id}-N{upperNode.Id}-N{holeLeftLower.Id}");
                    }
                }

                // Triangolo superiore fuori dai buchi if present
                if (outHolesPoints.Count > 0)
                {
                    // Uses the same idea for the first profile vertex over the gap to the next
                    // hole, with the two intersections that bound the gap; any further vertices in
                    // that gap are not used.
                    MeshNode upperP = nodeManager.GetOrCreateNode(outHolesPoints[0]);
                    tri = new TriangleElement(holeRightLower, upperP, topIntersection, OriginElement);
                    area = tri.CalculateArea();
                    if (area > 0)
                    {
                        mesh.Triangles.Add(tri);
                        DebugLog($"  Tri sup {i + 1}a: N{holeRightLower.Id}-N{upperP.Id}-N{topIntersection.Id}");
                    }
                }

                // Triangoli per vertici intermedi
                if (betweenHolesPoints.Count > 1)
                {
                    DebugLog($"  Vertici intermedi tra buchi {i}-{i + 1}: {betweenHolesPoints.Count}");
                    // Each pair of consecutive vertices forms a triangle with the right intersection.
                    for (int vi = 1; vi < betweenHolesPoints.Count; vi++)
                    {
                        // This fans out from the right intersection. Together with the triangle
                        // above, vertices v0 to vk give (left, v0, right), (v0, v1, right) and so
                        // on up to (vk-1, vk, right), which covers the profile polygon over the
                        // hole when the vertices are in distance order.
                        MeshNode prevNode = nodeManager.GetOrCreateNode(betweenHolesPoints[vi - 1]);
                        MeshNode upperNode3 = nodeManager.GetOrCreateNode(betweenHolesPoints[vi]);
                        tri = new TriangleElement(prevNode, upperNode3, holeRightLower, OriginElement);
                        area = tri.CalculateArea();
                        if (area > 0)
                        {
                            mesh.Triangles.Add(tri);
                            DebugLog($"  Tri sup {i + 1}b: N{prevNode.Id}-N{upperNode3.Id}-N{holeRightLower.Id}");
                        }
                    }
                }
            }

            // Triangolo estremo destro
            int holeIndex = holes.Count - 1;
            // The right corner triangle joins the last top-profile vertex, the profile point above
            // the last hole's right edge and that hole's top-right corner, mirroring the left one.
            n1 = nodeManager.GetOrCreateNode(upperPoints[upperPoints.Count - 1]);
            n2 = nodeManager.GetOrCreateNode(upperIntersections[upperIntersections.Count - 1].Point3D);
            n3 = nodeManager.GetOrCreateNode(holes[holeIndex].Pi3);
            tri = new TriangleElement(n1, n2, n3 , OriginElement);
            area = tri.CalculateArea();

            if (area > 0) {
                mesh.Triangles.Add(tri);
                DebugLog($"  Tri sup finale: N{n1.Id}-N{n2.Id}-N{n3.Id}");
            }
        }

        #endregion

        #region Simple Cases

        /// <summary>
        /// Meshes a wall without usable holes as one quad, plus one triangle when the outline has
        /// exactly five vertices.
        /// </summary>
        private void CreateSimpleWallMesh(PolygonRegion polygon, UnifiedMesh mesh)
        {
            if (polygon == null) return;
            if (polygon.OuterPerimeter == null) return;

            var perimeter = polygon.OuterPerimeter;
            // Outlines with fewer than three vertices produce nothing.
            if (perimeter.Count < 3) return;
            // Identifica i 4 punti principali

            Point3D P1 = perimeter[0];
            int n = perimeter.Count;
            Point3D P2 = perimeter[1];           // da tenere
            int centerTopIndex = -1;
            double max = 0;
            int higherCount = 0;
            for (int i = 1; i < n; i++)
            {
                // max ends up as the largest plan distance from the first vertex, and higherCount
                // counts the vertices above it.
                max = Math.Max(max, perimeter[i].DistanceXYTo(perimeter[0]));
                if (perimeter[i].Z > perimeter[0].Z) { higherCount = higherCount + 1; }
            }
            for (int i = 1; i < n; i++)
                {
                    double dist = perimeter[i].DistanceXYTo(perimeter[0]);
                    // These are exact comparisons, not tolerance checks: the chosen vertex must
                    // lie at exactly that plan distance and exactly at the first vertex's height.
                    if (dist == max  && perimeter[i].Z == perimeter[0].Z ) {centerTopIndex = i; break; }
                }
            // The fallbacks apply in order: a four-vertex outline takes index 3, otherwise
            // higherCount is used when it is below n - 1, and otherwise the last vertex.
            if (centerTopIndex < 0 && n == 4 ) {centerTopIndex = 3 ;} //specific #1 case
            if (centerTopIndex < 0 && higherCount < n - 1)
            { centerTopIndex = higherCount; } //specific #2 case
            if (centerTopIndex < 0) {centerTopIndex = n-1;} 
                
            Point3D P3 = perimeter[centerTopIndex];  // da tenere
            // The vertex before the chosen one becomes a quad corner, so the chosen index must be
            // at least 1.
            Point3D P4 = perimeter[centerTopIndex - 1 ];

            // Crea nodi
            MeshNode nodeP1 = nodeManager.GetOrCreateNode(P1);
            MeshNode nodeP2 = nodeManager.GetOrCreateNode(P2);
            // nodeP3 holds P4 and nodeP4 holds P3, so the quad is P1, P2, P4, P3. For the
            // rectangle (0,0,0), (0,0,300), (500,0,300), (500,0,0) the chosen vertex is index 3
            // and P4 is (500,0,300), so the quad follows the outline in order.
            MeshNode nodeP3 = nodeManager.GetOrCreateNode(P4);
            MeshNode nodeP4 = nodeManager.GetOrCreateNode(P3);
            // Crea quad
            QuadElement quad = new QuadElement(nodeP1, nodeP2, nodeP3, nodeP4, polygon.Name);
            mesh.Quads.Add(quad);
            DebugLog($"  Quad: N{nodeP1.Id}-N{nodeP2.Id}-N{nodeP3.Id}-N{nodeP4.Id}");

            // For a gable (0,0,0), (0,0,300), (250,0,400), (500,0,300), (500,0,0), the chosen
            // index is 4 and the quad reaches the eaves; this triangle joins (0,0,300), the apex
            // and (500,0,300).
            if (n == 5)
            {
                // added to consider the case of continuos side wall where top points are 3
                Point3D P3a = perimeter[2];
                MeshNode nodeP3a = nodeManager.GetOrCreateNode(P3a);
                TriangleElement tri = new TriangleElement(nodeP2, nodeP3a, nodeP3 , polygon.Name );
                mesh.Triangles.Add(tri);
                DebugLog($"  Triangle: N{nodeP2.Id}-N{nodeP3a.Id}-N{nodeP3.Id}");
            }
        }

        /// <summary>
        /// Each line becomes one two-node element tagged with line.Origine; its ends go through the
        /// same node manager as the wall corners.
        /// </summary>
        private void ProcessLine1D(Line1D line, UnifiedMesh mesh)
        {
            MeshNode n1 = nodeManager.GetOrCreateNode(line.Start);
            MeshNode n2 = nodeManager.GetOrCreateNode(line.End);
            LineElement lineElem = new LineElement(n1, n2, line.Origine );
            mesh.Lines.Add(lineElem);
        }
        #endregion
    }
}
