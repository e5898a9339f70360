namespace velroVia
{
    // A point in space, for clFunctionGen.geomDistance3DPoints.
    public class clPoint3D
    {
        public double X, Y, Z;
    }
}
