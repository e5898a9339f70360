namespace ixraVel
{
    /// <summary>
    /// Rappresenta un parallelepipedo rettangolare definito da start point, end point, width e height
    /// </summary>
    public class RectangularPrism
    {
        private Vector3 startPoint;
        private Vector3 endPoint;
        private double width;
        private double height;
        private double rotationAngle;

        public Vector3 StartPoint
        {
            get { return startPoint; }
            set { startPoint = value; }
        }

        public Vector3 EndPoint
        {
            get { return endPoint; }
            set { endPoint = value; }
        }

        public double Width
        {
            get { return width; }
            set { width = value; }
        }

        public double Height
        {
            get { return height; }
            set { height = value; }
        }

        public double RotationAngle
        {
            get { return rotationAngle; }
            set { rotationAngle = value; }
        }

        // Costruttore
        public RectangularPrism(Vector3 start, Vector3 end, double w, double h)
        {
            this.startPoint = start;
            this.endPoint = end;
            this.width = w;
            this.height = h;
            this.rotationAngle = 0;
        }

        // Costruttore con rotazione
        public RectangularPrism(Vector3 start, Vector3 end, double w, double h, double rotation)
        {
            this.startPoint = start;
            this.endPoint = end;
            this.width = w;
            this.height = h;
            this.rotationAngle = rotation;
        }

        /// <summary>
        /// Asse direzionale del prisma (da start a end)
        /// </summary>
        public Vector3 Axis
        {
            get { return endPoint - startPoint; }
        }

        /// <summary>
        /// Lunghezza dell'asse (lunghezza del prisma)
        /// </summary>
        public double Length
        {
            get { return Axis.Length(); }
        }

        /// <summary>
        /// Versore direzionale dell'asse
        /// </summary>
        public Vector3 AxisDirection
        {
            get { return Axis.Normalized(); }
        }
    }
}
