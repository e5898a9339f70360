using VDProLib5;
using AxVDProLib5;
using System.Management;
using PlastModel;
using clDBFunctions;

namespace ixraVel
{
    /// <summary>
    /// Empty class with no members.
    /// </summary>
    class clGen
    {
    }
}
