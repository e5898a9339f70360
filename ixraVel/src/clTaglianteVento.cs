/*
 * Declares clTaglianteVento, a class with no fields and an empty parameterless constructor.
 */
namespace ixraVel
{
    public class clTaglianteVento
    {
        public clTaglianteVento()
        {
        }
    }
}
