/*
 * Holds the outcome of an intersection check between two rectangular prisms: a flag, a start and
 * end progression for each solid, the intersection points and a minimum distance, all set through
 * plain properties. ToString turns it into an Italian report and prints only the distance when
 * there is no intersection.
 */
using System;
using System.Collections.Generic;

namespace ixraVel
{
    /// <summary>
    /// Classe per contenere i risultati dell'analisi di intersezione tra due prismi rettangolari
    /// </summary>
    public class IntersectionResult
    {
        private bool intersects;
        /// <summary>
        /// Start and end progressions of solid 1; the fields ending in 2 hold the same pair for
        /// solid 2.
        /// </summary>
        private double progressionStart1;
        private double progressionEnd1;
        private double progressionStart2;
        private double progressionEnd2;
        /// <summary>
        /// Starts as an empty list, so ToString can report a count of 0 for a freshly built result.
        /// </summary>
        private List<Vector3> intersectionPoints;
        private double minimumDistance;

        // Properties
        public bool Intersects
        {
            get { return intersects; }
            set { intersects = value; }
        }

        public double ProgressionStart1
        {
            get { return progressionStart1; }
            set { progressionStart1 = value; }
        }

        public double ProgressionEnd1
        {
            get { return progressionEnd1; }
            set { progressionEnd1 = value; }
        }

        public double ProgressionStart2
        {
            get { return progressionStart2; }
            set { progressionStart2 = value; }
        }

        public double ProgressionEnd2
        {
            get { return progressionEnd2; }
            set { progressionEnd2 = value; }
        }

        public List<Vector3> IntersectionPoints
        {
            get { return intersectionPoints; }
            set { intersectionPoints = value; }
        }

        public double MinimumDistance
        {
            get { return minimumDistance; }
            set { minimumDistance = value; }
        }

        // Constructor
        public IntersectionResult()
        {
            // The defaults describe a non-intersection at distance 0.
            this.intersects = false;
            this.progressionStart1 = 0;
            this.progressionEnd1 = 0;
            this.progressionStart2 = 0;
            this.progressionEnd2 = 0;
            this.intersectionPoints = new List<Vector3>();
            this.minimumDistance = 0;
        }

        public override string ToString()
        {
            // With no intersection the progressions and points are left out, whatever values they
            // hold.
            if (!Intersects)
            {
                return string.Format("Nessuna intersezione - Distanza minima: {0:F3}", MinimumDistance);
            }
            
            // F3 rounds to three decimals in the current culture, e.g. 12.3456 prints as 12.346,
            // or 12,346 where the comma is the decimal separator; the point count prints as a
            // plain integer.
            return string.Format(
                "Intersezione rilevata:\n" +
                "  Solido 1: progressiva da {0:F3} a {1:F3}\n" +
                "  Solido 2: progressiva da {2:F3} a {3:F3}\n" +
                "  Punti di intersezione: {4}\n" +
                "  Distanza minima: {5:F3}",
                ProgressionStart1, ProgressionEnd1,
                ProgressionStart2, ProgressionEnd2,
                IntersectionPoints.Count,
                MinimumDistance
            );
        }
    }
}
