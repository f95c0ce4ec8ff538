/*
 * Holds the DSS contract identifier under which the simulated IR service is published.
 */
using Microsoft.Dss.Core.Attributes;


namespace NorvoVo.Robotics.Simulation.Services.SimulatedIR
{
    public static class Contract
    {
        public const string Identifier = "http://www.norvovo.com/2007/09/simulatedir.html";
    }
}
