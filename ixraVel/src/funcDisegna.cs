/*
 * Defines a public class with no fields and an empty public constructor.
 */
namespace ixraVel
{
    public class funcDisegna
    {
        /// <summary>
        /// Constructing an instance sets no state.
        /// </summary>
        public funcDisegna()
        {
        }
    }
}
