using System;
using System.Collections.Generic;

namespace ixraVel
{
    /// <summary>
    /// İki dikdörtgen prizma arasındaki kesişimi tespit eden ve minimum mesafeyi hesaplayan sınıf
    /// </summary>
    public static class PrismIntersectionDetector
    {
        // Sayısal hesaplamalar için tolerans değeri
        private const double EPSILON = 1e-10;
        /// <summary>
        /// Shared by every call. It widens prism A's half width, half height and length bounds in
        /// TestPrismIntersection. At 0 the bounds are the exact cross-section and length.
        /// </summary>
        public static double DistanceTolerance = 0;

        /// <summary>
        /// İki dikdörtgen prizma arasında kesişim olup olmadığını kontrol eder
        /// </summary>
        public static IntersectionResult CheckIntersection(RectangularPrism prism1, RectangularPrism prism2)
        {
            IntersectionResult result = new IntersectionResult();

            // Eksen vektörlerini al
            Vector3 axis1 = prism1.AxisDirection;
            Vector3 axis2 = prism2.AxisDirection;

            // İki eksen vektörü arasındaki açı kontrolünü daha hassas yap
            double dot = Math.Abs(Vector3.Dot(axis1, axis2));

            // Eksenlerin paralel olup olmadığını kontrol et
            double angleBetweenAxes = Math.Acos(Math.Min(1.0, dot)) * 180.0 / Math.PI;

            // Paralel durumda direkt minimum distance hesabı yap
            if (angleBetweenAxes < 1.0 || angleBetweenAxes > 179.0)
            {
                // Axes within 1 degree of parallel or antiparallel skip the plane test entirely.
                // This branch fills MinimumDistance from the distance search, treats a gap below
                // 1e-8 as touching, and leaves the progression fields at their defaults.
                result.MinimumDistance = CalculateMinimumDistanceBetweenPrisms(prism1, prism2);
                if (result.MinimumDistance < 0.00000001)
                {
                    result.Intersects = true;
                    result.MinimumDistance = 0;
                }
                return result;
            }

            // Prizma gövdeleri arasındaki kesişimi hesapla - her iki yönde
            IntersectionResult result1 = TestPrismIntersection(prism1, prism2, true);
            // Roles are swapped here: prism2's section is tested against prism1's corner lines.
            // Passing false makes the ranges come back in prism1/prism2 order, so both results can
            // be merged slot by slot.
            IntersectionResult result2 = TestPrismIntersection(prism2, prism1, false);

            // Her iki yönde de kesişim bulundu mu kontrol et
            if (result1.Intersects || result2.Intersects)
            {
                result.Intersects = true;

                // Kesişim noktalarını birleştir
                result.IntersectionPoints = new List<Vector3>();

                if (result1.IntersectionPoints != null)
                    result.IntersectionPoints.AddRange(result1.IntersectionPoints);

                if (result2.IntersectionPoints != null)
                    result.IntersectionPoints.AddRange(result2.IntersectionPoints);

                // İki yönden küçük olan mesafeyi kullan
                result.MinimumDistance = Math.Min(result1.MinimumDistance, result2.MinimumDistance);

                // En az bir kesişim bulunduysa, ilerleme değerlerini sakla
                if (result1.Intersects && result2.Intersects)
                {
                    // Her iki yönden de kesişim bulunduysa, geniş aralığı kullan
                    result.ProgressionStart1 = Math.Min(result1.ProgressionStart1, result2.ProgressionStart1);
                    // When both directions hit, each member's span is the union of the two ranges.
                    // For example, 100..140 and 120..180 give 100..180.
                    result.ProgressionEnd1 = Math.Max(result1.ProgressionEnd1, result2.ProgressionEnd1);
                    result.ProgressionStart2 = Math.Min(result1.ProgressionStart2, result2.ProgressionStart2);
                    result.ProgressionEnd2 = Math.Max(result1.ProgressionEnd2, result2.ProgressionEnd2);
                }
                else if (result1.Intersects)
                {
                    result.ProgressionStart1 = result1.ProgressionStart1;
                    result.ProgressionEnd1 = result1.ProgressionEnd1;
                    result.ProgressionStart2 = result1.ProgressionStart2;
                    result.ProgressionEnd2 = result1.ProgressionEnd2;
                }
                else
                {
                    result.ProgressionStart1 = result2.ProgressionStart1;
                    result.ProgressionEnd1 = result2.ProgressionEnd1;
                    result.ProgressionStart2 = result2.ProgressionStart2;
                    result.ProgressionEnd2 = result2.ProgressionEnd2;
                }
            }
            else
            {
                // Kesişim yoksa, minimum mesafeyi hesapla
                result.MinimumDistance = CalculateMinimumDistanceBetweenPrisms(prism1, prism2);

                // Eğer çok küçük bir mesafe varsa (temasta olabilir) kontrol et
                if (result.MinimumDistance < 0.00000001)
                {
                    // A gap below 1e-8 is treated as touching. It is reported as an intersection
                    // with distance snapped to 0, even though neither plane test found a point.
                    result.Intersects = true;
                    result.MinimumDistance = 0;
                }
            }

            return result;
        }

        /// <summary>
        /// Bir prizmanın köşe doğrularının diğer prizmayı kesip kesmediğini kontrol eder
        /// </summary>
        private static IntersectionResult TestPrismIntersection(RectangularPrism prismA, RectangularPrism prismB,bool isForward)
        {
            IntersectionResult result = new IntersectionResult();

            // 1. Eksenleri al
            Vector3 axisA = prismA.AxisDirection;
            Vector3 axisB = prismB.AxisDirection;

            // 2. Prizma A için yüzey vektörleri
            Vector3 start1 = prismA.StartPoint;
            Vector3 end1 = prismA.EndPoint;

            // Prizma A'nın width ve height vektörleri
            Vector3 perpX1, perpY1;
            GetPerpendicularVectors(axisA, out perpX1, out perpY1);

            // Rotasyon açısı
            double angle1 = prismA.RotationAngle * Math.PI / 180.0;

            // Rotasyon uygula
            perpX1 = RotateVectorAroundAxis(perpX1, axisA, angle1).Normalized();
            perpY1 = RotateVectorAroundAxis(perpY1, axisA, angle1).Normalized();

            // StartPoint 
            Vector3 startPointA = prismA.StartPoint;


            // Başlangıç noktasından yükseklik yönünde kaydırılmış nokta
            Vector3 headStart = startPointA + perpY1 * prismA.Height;

            Vector3 q1 = end1 - start1;
            Vector3 q2 = headStart - start1;


            // Dikdörtgen düzlemi normali - başlangıç node - bitiş node - ikinci eksen node planı
            Vector3 planeNormalA = Vector3.Cross(q1, q2).Normalized();

            // 3. Prizma B için yüzey vektörleri

            // Prizma B'nin width ve height vektörleri
            Vector3 perpX2, perpY2;
            GetPerpendicularVectors(axisB, out perpX2, out perpY2);

            // Rotasyon açısı
            double angle2 = prismB.RotationAngle * Math.PI / 180.0;

            // Rotasyon uygula
            perpX2 = RotateVectorAroundAxis(perpX2, axisB, angle2).Normalized();
            perpY2 = RotateVectorAroundAxis(perpY2, axisB, angle2).Normalized();

            // Prizma B'nin width ve height değerlerinin yarısı
            double halfWidth2 = prismB.Width / 2.0;
            double halfHeight2 = prismB.Height / 2.0;

            // Prizma B'nin 4 köşe noktası (StartPoint üzerinden)
            Vector3[] vertices2 = new Vector3[4];
            // B's four corners are centred on StartPoint and run in the rotated width/height
            // frame. They are the start points of the four lines cast along B's axis.
            vertices2[0] = prismB.StartPoint + perpX2 * (-halfWidth2) + perpY2 * (-halfHeight2);
            vertices2[1] = prismB.StartPoint + perpX2 * (halfWidth2) + perpY2 * (-halfHeight2);
            vertices2[2] = prismB.StartPoint + perpX2 * (halfWidth2) + perpY2 * (halfHeight2);
            vertices2[3] = prismB.StartPoint + perpX2 * (-halfWidth2) + perpY2 * (halfHeight2);

            // 4. B prizmasının her köşesi için A prizmasının düzlemiyle kesişimi bul
            List<Vector3> intersectionPoints = new List<Vector3>();
            List<double> progressions2 = new List<double>();

            for (int i = 0; i < 4; i++)
            {
                // B prizmasının köşe noktası
                Vector3 bVertex = vertices2[i];

                // B'nin bu köşesinden B'nin eksen yönünde çizilecek doğru
                Vector3 direction = axisB;

                // B prizmasının köşesinden A prizmasının düzlemiyle kesişme noktasını hesapla
                Vector3 intersectionPoint;
                double t;

                // t is measured in multiples of axisB. Comparing it with Length gives a span in
                // length units only when AxisDirection has unit length. A line parallel to the
                // plane yields no point.
                if (LinePlaneIntersection(bVertex, direction, start1, planeNormalA, out intersectionPoint, out t))
                {
                    double progression = t;

                    // İlerleme B prizması boyunda mı?
                    if (progression >= 0 && progression <= prismB.Length)
                    {
                        intersectionPoints.Add(intersectionPoint);
                        // Buraya t değerini ekliyoruz (parametre değeri)
                        progressions2.Add(t);
                    }
                }
            }

            // Eğer kesişim noktaları bulunduysa
            if (intersectionPoints.Count > 0)
            {
                // İlerleme değerlerini hazırla
                List<Vector3> validPoints = new List<Vector3>();
                List<double> validProgressions1 = new List<double>();
                List<double> validProgressions2 = new List<double>();
                List<double> validDistances = new List<double>();

                // A prizmasının sınırları
                double halfWidth1 = prismA.Width / 2.0 + DistanceTolerance; // Tolerans ekleyelim
                double halfHeight1 = prismA.Height / 2.0 + DistanceTolerance; // Tolerans ekleyelim

                // Kesişim noktalarını filtrele ve sonuçları değerlendir
                for (int i = 0; i < intersectionPoints.Count; i++)
                {
                    Vector3 point = intersectionPoints[i];

                    // A prizması içinde bu noktanın konumunu kontrol et
                    Vector3 relativePos = point - start1;

                    // Eksen boyunca ilerleme
                    double axisProgress = Vector3.Dot(relativePos, axisA);

                    // The tolerance lets points just past either end of A still count. With
                    // tolerance 2 and length 500, axis positions from -2 to 502 are kept.
                    if (axisProgress < -DistanceTolerance || axisProgress > prismA.Length + DistanceTolerance)
                        continue; // Prizma A'nın dışında

                    // Prizma A'nın içindeki dikey pozisyon
                    Vector3 axisPoint = start1 + axisA * axisProgress;
                    Vector3 offsetVector = point - axisPoint;

                    double progressX1 = Vector3.Dot(offsetVector, perpX1);
                    double progressY1 = Vector3.Dot(offsetVector, perpY1);

                    // Prizma A'nın enine ve boyuna kesitinin içinde mi?
                    if (Math.Abs(progressX1) <= halfWidth1 + EPSILON && Math.Abs(progressY1) <= halfHeight1 + EPSILON)
                    {
                        // Nokta geçerli bir kesişim noktası

                        // İlerleme değerini ekle - ileri için ya da geri için ayarla
                        validPoints.Add(point);

                        // Slot 1 always describes prism1 and slot 2 prism2, whichever prism is
                        // playing A in this call.
                        if (isForward)
                        {
                            validProgressions1.Add(axisProgress);
                            validProgressions2.Add(progressions2[i]);
                        }
                        else
                        {
                            validProgressions1.Add(progressions2[i]);
                            validProgressions2.Add(axisProgress);
                        }



                        // Minimum mesafe değerini hesapla
                        if (Math.Abs(progressX1) <= prismA.Width / 2.0 && Math.Abs(progressY1) <= prismA.Height / 2.0)
                        {
                            // Prizma A'nın içinde, kenara olan uzaklık
                            double distX = prismA.Width / 2.0 - Math.Abs(progressX1);
                            double distY = prismA.Height / 2.0 - Math.Abs(progressY1);

                            // Minimum mesafe (daha yakın taraf)
                            double minDist = Math.Min(distX, distY);

                            // Negatif değer = içeride
                            validDistances.Add(-minDist);
                        }
                        else
                        {
                            // Tolerans bölgesinde kalan nokta
                            validDistances.Add(0);
                        }
                    }
                }

                // Eğer geçerli kesişim noktaları varsa
                if (validPoints.Count > 0)
                {
                    result.Intersects = true;
                    result.IntersectionPoints = validPoints;

                    // Minimum mesafeyi ayarla
                    if (validDistances.Count > 0)
                    {
                        // Ortalama mesafe - daha güvenilir sonuç için
                        double avgDistance = 0;
                        foreach (double dist in validDistances)
                            avgDistance += dist;

                        // The count is never zero here, because each accepted point added exactly
                        // one distance. The result is the mean depth across the accepted corners,
                        // not the smallest one.
                        avgDistance /= validDistances.Count;

                        result.MinimumDistance = avgDistance;
                    }
                    else
                    {
                        result.MinimumDistance = 0; // Tam kesişim
                    }

                    // İlerleme değerlerini hesapla
                    result.ProgressionStart1 = double.MaxValue;
                    result.ProgressionEnd1 = double.MinValue;
                    result.ProgressionStart2 = double.MaxValue;
                    result.ProgressionEnd2 = double.MinValue;

                    foreach (double p in validProgressions1)
                    {
                        result.ProgressionStart1 = Math.Min(result.ProgressionStart1, p);
                        result.ProgressionEnd1 = Math.Max(result.ProgressionEnd1, p);
                    }

                    foreach (double p in validProgressions2)
                    {
                        result.ProgressionStart2 = Math.Min(result.ProgressionStart2, p);
                        result.ProgressionEnd2 = Math.Max(result.ProgressionEnd2, p);
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// İki prizma arasındaki minimum mesafeyi hesaplar
        /// </summary>
        private static double CalculateMinimumDistanceBetweenPrisms(RectangularPrism prism1, RectangularPrism prism2)
        {
            // Prizmalar arasındaki minimum mesafeyi hesapla
            // Bunun için her iki prizmanın köşe noktalarını al
            Vector3[] vertices1 = GetPrismVertices(prism1);
            Vector3[] vertices2 = GetPrismVertices(prism2);

            // Minimum mesafeyi tutacak değişken
            double minDistance = double.MaxValue;

            // Her iki prizmanın her bir kenarı için mesafe hesapla
            int[][] edges = new int[][]
            {
        new int[] {0, 1}, new int[] {1, 2}, new int[] {2, 3}, new int[] {3, 0},
        new int[] {4, 5}, new int[] {5, 6}, new int[] {6, 7}, new int[] {7, 4},
        new int[] {0, 4}, new int[] {1, 5}, new int[] {2, 6}, new int[] {3, 7}
            };

            foreach (var edge in edges)
            {
                Vector3 p1 = vertices1[edge[0]];
                Vector3 q1 = vertices1[edge[1]];

                foreach (var edge2 in edges)
                {
                    Vector3 p2 = vertices2[edge2[0]];
                    Vector3 q2 = vertices2[edge2[1]];

                    double s, t;
                    // Only the distance is used. The segment parameters are discarded.
                    double distance = MinimumDistanceBetweenSegments(p1, q1, p2, q2, out s, out t);

                    minDistance = Math.Min(minDistance, distance);
                }
            }

            // Corner-to-face distances
            Face[] faces1 = GetPrismFaces(vertices1);
            Face[] faces2 = GetPrismFaces(vertices2);
            foreach (var v in vertices1)
                minDistance = Math.Min(minDistance, PointFaceDistance(v, faces2));
            foreach (var v in vertices2)
                minDistance = Math.Min(minDistance, PointFaceDistance(v, faces1));

            // The result stays double.MaxValue only if no pair was compared, which the fixed edge
            // table rules out.
            return minDistance;
        }

        // Smallest distance from a point to the faces its projection falls inside
        private static double PointFaceDistance(Vector3 point, Face[] faces)
        {
            double best = double.MaxValue;
            foreach (var face in faces)
            {
                double d = Vector3.Dot(face.Normal, point - face.Vertices[0]);
                Vector3 projected = point - face.Normal * d;
                if (IsPointInsideQuad(projected, face))
                    best = Math.Min(best, Math.Abs(d));
            }
            return best;
        }
        
        // İki çizgi parçası arasındaki minimum mesafeyi hesapla
        private static double MinimumDistanceBetweenSegments(Vector3 p1, Vector3 q1, Vector3 p2, Vector3 q2, out double s, out double t)
        {
            // İki çizgi parçası arasındaki minimum mesafeyi hesapla
            // Bu, paraleluk kontrolü, segment uzaklıkları ve diğer hesaplamaları içerir

            Vector3 d1 = q1 - p1; // Çizgi 1 yönü
            Vector3 d2 = q2 - p2; // Çizgi 2 yönü
            Vector3 r = p1 - p2;

            // Here e = d1·d2, c = d1·r and b = d2·r. The denominator a*f - e*e is never negative
            // and falls to zero when the segments are parallel.
            double a = Vector3.Dot(d1, d1);
            double e = Vector3.Dot(d1, d2);
            double f = Vector3.Dot(d2, d2);
            double c = Vector3.Dot(d1, r);
            double b = Vector3.Dot(d2, r);

            // Çizgilerin paralel olup olmadığını kontrol et
            double denom = a * f - e * e;

            s = 0;
            t = 0;

            if (denom < EPSILON)
            {
                // Çizgiler paralel
                s = 0;
                // For parallel segments s is pinned to 0 and t is taken from one of two
                // projections. The later clamps then bring both parameters back into 0..1.
                t = (e > f) ? c / e : b / f;
            }
            else
            {
                // Çizgiler paralel değil
                s = (e * b - f * c) / denom;
                t = (a * b - e * c) / denom;
            }

            // s ve t değerlerini segment içine sınırla
            if (s < 0)
            {
                // After s is clamped to an end, t is recomputed as the closest point on segment 2
                // to that end point.
                s = 0;
                t = b / f;
            }
            else if (s > 1)
            {
                s = 1;
                t = (b + e) / f;
            }

            if (t < 0)
            {
                // After t is clamped, s is recomputed from it and clamped to 0..1. The final pair
                // therefore always lies on both segments.
                t = 0;
                if (-c < 0)
                    s = 0;
                else if (-c > a)
                    s = 1;
                else
                    s = -c / a;
            }
            else if (t > 1)
            {
                t = 1;
                if ((-c + e) < 0)
                    s = 0;
                else if ((-c + e) > a)
                    s = 1;
                else
                    s = (-c + e) / a;
            }

            // Minimum mesafe noktalarını hesapla
            Vector3 closestPt1 = p1 + d1 * s;
            Vector3 closestPt2 = p2 + d2 * t;

            // Mesafe vektörü
            return (closestPt1 - closestPt2).Length();
        }

        /// <summary>
        /// Bir doğru ile bir düzlemin kesişim noktasını hesaplar
        /// </summary>
        private static bool LinePlaneIntersection(
            Vector3 linePoint, Vector3 lineDirection,
            Vector3 planePoint, Vector3 planeNormal,
            out Vector3 intersection, out double t)
        {
            intersection = new Vector3(0, 0, 0);
            t = 0;

            // Doğrunun düzleme paralel olup olmadığını kontrol et
            double denominator = Vector3.Dot(lineDirection, planeNormal);
            // A line parallel to the plane, within EPSILON, reports no intersection and leaves t
            // at 0.
            if (Math.Abs(denominator) < EPSILON)
                return false;

            // Kesişim parametresi
            Vector3 diff = planePoint - linePoint;
            // This is the signed distance to the plane divided by the line's rate of approach
            // along the normal, giving the parameter in units of lineDirection.
            t = Vector3.Dot(diff, planeNormal) / denominator;

            // Kesişim noktasını hesapla
            intersection = linePoint + lineDirection * t;
            return true;
        }

        /// <summary>
        /// Prizma köşelerini hesapla
        /// </summary>
        private static Vector3[] GetPrismVertices(RectangularPrism prism)
        {
            // Eksen yönü
            Vector3 axis = prism.AxisDirection;

            // Eksen yönünde prizma uzunluğu
            double length = prism.Length;

            // Eksene dik vektörler
            Vector3 perpX, perpY;
            GetPerpendicularVectors(axis, out perpX, out perpY);

            // The vectors are scaled later, so they must be unit length here for the half-extent
            // scaling to give exact sizes.
            perpX = perpX.Normalized();
            perpY = perpY.Normalized();

            // Rotasyon açısı
            double angle = prism.RotationAngle * Math.PI / 180;

            // Rotasyon uygula
            perpX = RotateVectorAroundAxis(perpX, axis, angle);
            perpY = RotateVectorAroundAxis(perpY, axis, angle);

            // Genişlik ve yükseklik değerleri
            perpX *= (prism.Width / 2);
            // Half extents are used because the corners are centred on StartPoint. With width 100,
            // each corner lies 50 to either side.
            perpY *= (prism.Height / 2);

            // Vertexleri hesapla
            Vector3[] vertices = new Vector3[8];

            // Başlangıç dikdörtgenindeki 4 köşe
            vertices[0] = prism.StartPoint - perpX - perpY;
            vertices[1] = prism.StartPoint + perpX - perpY;
            vertices[2] = prism.StartPoint + perpX + perpY;
            vertices[3] = prism.StartPoint - perpX + perpY;

            // Bitiş dikdörtgenindeki 4 köşe
            Vector3 lengthVector = axis * length;
            // The end rectangle is StartPoint's rectangle shifted by axis * Length. EndPoint is
            // not read here.
            vertices[4] = vertices[0] + lengthVector;
            vertices[5] = vertices[1] + lengthVector;
            vertices[6] = vertices[2] + lengthVector;
            vertices[7] = vertices[3] + lengthVector;

            return vertices;
        }

        /// <summary>
        /// Bir vektörü bir ekseni etrafında belirli bir açıyla döndürür
        /// </summary>
        private static Vector3 RotateVectorAroundAxis(Vector3 v, Vector3 axis, double angleRad)
        {
            // Rodrigues dönme formülü
            double cosTheta = Math.Cos(angleRad);
            double sinTheta = Math.Sin(angleRad);

            Vector3 term1 = v * cosTheta;
            Vector3 term2 = Vector3.Cross(axis, v) * sinTheta;
            Vector3 term3 = axis * (Vector3.Dot(axis, v) * (1 - cosTheta));

            return term1 + term2 + term3;
        }

        /// <summary>
        /// Bir vektörle ilişkili iki dik vektör elde et
        /// </summary>
        private static void GetPerpendicularVectors(Vector3 v, out Vector3 perpX, out Vector3 perpY)
        {
            // Referans vektör
            Vector3 reference = new Vector3(0, 0, 1);

            // Eğer v, referans vektörüne paralelse, farklı bir referans kullan
            if (Math.Abs(Vector3.Dot(v, reference)) > 0.99)
            {
                reference = new Vector3(1, 0, 0);
                perpX = Vector3.Cross(v, reference).Normalized();
                perpY = Vector3.Cross(v, perpX).Normalized();
            }
            else
            {
                perpX = Vector3.Cross(reference, v).Normalized();
                perpY = Vector3.Cross(v, perpX).Normalized();
            }
        }
        /// <summary>
        /// Prizma yüzeylerini tanımlayan bir yapı
        /// </summary>
        private struct Face
        {
            public Vector3[] Vertices;
            public Vector3 Normal;

            /// <summary>
            /// The normal comes from v0, v1 and v2, so it depends on the winding order. The fourth
            /// vertex is assumed to lie in the same plane.
            /// </summary>
            public Face(Vector3 v0, Vector3 v1, Vector3 v2, Vector3 v3)
            {
                Vertices = new Vector3[] { v0, v1, v2, v3 };

                // Yüzey normali hesaplama
                Vector3 edge1 = v1 - v0;
                Vector3 edge2 = v2 - v0;
                Normal = Vector3.Cross(edge1, edge2).Normalized();
            }
        }

        /// <summary>
        /// Bir prizmanın 6 yüzeyini hesaplar
        /// </summary>
        private static Face[] GetPrismFaces(Vector3[] vertices)
        {
            return new Face[]
            {
            new Face(vertices[0], vertices[1], vertices[2], vertices[3]), // Ön yüz
            new Face(vertices[4], vertices[5], vertices[6], vertices[7]), // Arka yüz
            new Face(vertices[0], vertices[1], vertices[5], vertices[4]), // Alt yüz
            new Face(vertices[1], vertices[2], vertices[6], vertices[5]), // Sağ yüz
            new Face(vertices[2], vertices[3], vertices[7], vertices[6]), // Üst yüz
            new Face(vertices[3], vertices[0], vertices[4], vertices[7])  // Sol yüz
            };
        }

        /// <summary>
        /// Bir noktanın prizmanın içinde olup olmadığını kontrol eder
        /// </summary>
        private static bool IsPointInsidePrism(Vector3 point, RectangularPrism prism, Vector3[] vertices)
        {
            // Each face's normal is compared against the centre's side, so it does not matter
            // whether a normal points in or out. Points within EPSILON of a face plane count as
            // inside.
            Face[] faces = GetPrismFaces(vertices);

            // Point in Polyhedron algoritması
            Vector3 centerPoint = (prism.StartPoint + prism.EndPoint) / 2;

            foreach (var face in faces)
            {
                // Yüzeydeki bir nokta ve merkez arasındaki vektör
                Vector3 toCenter = centerPoint - face.Vertices[0];

                // Test noktası ve yüzey noktası arasındaki vektör
                Vector3 toPoint = point - face.Vertices[0];

                // İki vektör ve yüzey normali arasındaki skaler çarpımlar
                // Aynı işarete sahip olmalılar ki nokta prizmanın içinde olsun
                double dotCenter = Vector3.Dot(face.Normal, toCenter);
                double dotPoint = Vector3.Dot(face.Normal, toPoint);

                // İşaretlerin aynı olup olmadığını kontrol et
                // Sıfıra yakın değerler için tolerans kullan
                if (Math.Sign(dotCenter) != Math.Sign(dotPoint) && Math.Abs(dotPoint) > EPSILON)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Bir çizgi parçası ile bir yüzey arasındaki kesişim noktalarını kontrol eder
        /// </summary>
        private static bool CheckEdgeFaceIntersections(Vector3[] vertices1, Vector3[] vertices2,
    Face[] faces1, Face[] faces2,
    List<Vector3> intersectionPoints)
        {
            bool found = false;

            // Her bir kenar çizgisi için
            // Prizma 1'in kenar çizgileri - prizma 2'nin yüzeyleriyle kesişiyor mu?
            int[][] edges1 = new int[][]
            {
        new int[] {0, 1}, new int[] {1, 2}, new int[] {2, 3}, new int[] {3, 0},
        new int[] {4, 5}, new int[] {5, 6}, new int[] {6, 7}, new int[] {7, 4},
        new int[] {0, 4}, new int[] {1, 5}, new int[] {2, 6}, new int[] {3, 7}
            };

            foreach (var edge in edges1)
            {
                Vector3 v1 = vertices1[edge[0]];
                Vector3 v2 = vertices1[edge[1]];

                // İkinci prizmanın her yüzeyi ile kesişim kontrolü
                foreach (var face2 in faces2)
                {
                    Vector3 intersection;
                    // Each of the 12 edges is tested against all 6 faces. A point on a shared face
                    // edge can therefore be added more than once.
                    if (LineSegmentIntersectsFace(v1, v2, face2, out intersection))
                    {
                        intersectionPoints.Add(intersection);
                        found = true;
                    }
                }
            }

            // Prizma 2'nin kenar çizgileri - prizma 1'in yüzeyleriyle kesişiyor mu?
            foreach (var edge in edges1)
            {
                Vector3 v1 = vertices2[edge[0]];
                Vector3 v2 = vertices2[edge[1]];

                // İlk prizmanın her yüzeyi ile kesişim kontrolü
                foreach (var face1 in faces1)
                {
                    Vector3 intersection;
                    if (LineSegmentIntersectsFace(v1, v2, face1, out intersection))
                    {
                        intersectionPoints.Add(intersection);
                        found = true;
                    }
                }
            }

            return found;
        }

        /// <summary>
        /// Bir çizgi parçası ile bir yüzey arasındaki kesişim noktasını kontrol eder
        /// </summary>
        private static bool LineSegmentIntersectsFace(Vector3 p1, Vector3 p2, Face face, out Vector3 intersection)
        {
            intersection = new Vector3(0, 0, 0);

            // Çizgi vektörü
            Vector3 direction = p2 - p1;

            // Yüzeyle çizginin paralel olup olmadığını kontrol et
            double dot = Vector3.Dot(face.Normal, direction);
            if (Math.Abs(dot) < EPSILON)
            {
                return false;
            }

            // Kesişim parametresi
            double t = Vector3.Dot(face.Normal, face.Vertices[0] - p1) / dot;

            // Kesişim noktası çizgi parçasının dışında mı kontrol et
            if (t < 0 || t > 1)
            {
                return false;
            }

            // Kesişim noktasını hesapla
            intersection = p1 + direction * t;

            // Kesişim noktası yüzeyin içinde mi kontrol et
            return IsPointInsideQuad(intersection, face);
        }

        /// <summary>
        /// Bir noktanın çokgenin içinde olup olmadığını kontrol eder (düzlem üzerinde)
        /// </summary>
        private static bool IsPointInsideQuad(Vector3 point, Face face)
        {
            // Her kenar için noktanın kenarın iç tarafında olup olmadığını kontrol et
            for (int i = 0; i < 4; i++)
            {
                Vector3 v1 = face.Vertices[i];
                Vector3 v2 = face.Vertices[(i + 1) % 4];

                // Kenar vektörü
                Vector3 edge = v2 - v1;

                // Noktaya kadar olan vektör
                Vector3 toPoint = point - v1;

                // Çapraz çarpım (düzlem normaliyle)
                Vector3 cross = Vector3.Cross(edge, toPoint);

                // Çapraz çarpımın normal ile skaler çarpımı
                double dot = Vector3.Dot(cross, face.Normal);

                // Negatif dot değeri noktanın dışarıda olduğunu gösterir
                if (dot < -EPSILON)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Prizmaların interference bölgesindeki ilerleme değerlerini hesaplar
        /// </summary>
        private static void CalculateProgressions(RectangularPrism prism1, RectangularPrism prism2,
            List<Vector3> intersectionPoints, IntersectionResult result)
        {
            // An empty list leaves result untouched.
            if (intersectionPoints.Count == 0)
            {
                return;
            }

            // Her iki prizmada da min-max ilerleme değerleri
            double start1 = double.MaxValue;
            double end1 = double.MinValue;
            double start2 = double.MaxValue;
            double end2 = double.MinValue;

            // Prizmaların eksen yönleri
            Vector3 axis1 = prism1.AxisDirection;
            Vector3 axis2 = prism2.AxisDirection;

            // Her bir kesişim noktası için
            foreach (var point in intersectionPoints)
            {
                // Prizma 1 için, noktadan start noktasına vektör
                Vector3 v1 = point - prism1.StartPoint;

                // Bu vektörün eksen üzerindeki izdüşümü
                double proj1 = Vector3.Dot(v1, axis1);

                // Sınırlar içinde olduğundan emin ol
                proj1 = Math.Max(0, Math.Min(proj1, prism1.Length));

                // Min-max değerlerini güncelle
                start1 = Math.Min(start1, proj1);
                end1 = Math.Max(end1, proj1);

                // Prizma 2 için aynı işlemi yap
                Vector3 v2 = point - prism2.StartPoint;
                double proj2 = Vector3.Dot(v2, axis2);
                proj2 = Math.Max(0, Math.Min(proj2, prism2.Length));

                start2 = Math.Min(start2, proj2);
                end2 = Math.Max(end2, proj2);
            }

            // Sonuçları güncelle
            result.ProgressionStart1 = start1;
            result.ProgressionEnd1 = end1;
            result.ProgressionStart2 = start2;
            result.ProgressionEnd2 = end2;
        }
    }
}
