/*
 * Declares an empty internal class with no members or behaviour.
 */
using System.Management;

namespace ixraVel
{
    class clGen
    {
    }
}
