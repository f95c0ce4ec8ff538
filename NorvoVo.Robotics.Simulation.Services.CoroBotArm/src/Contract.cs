/*
 * Defines one compile-time constant string, Contract.Identifier, that other code can reference.
 */
using Microsoft.Dss.Core.Attributes;

namespace NorvoVo.Robotics.Simulation.Services.CoroBotArm
{
    public static class Contract
    {
        public const string Identifier = "http://www.norvovo.com/2008/01/corobotsimulatedarm.html";
    }
}
