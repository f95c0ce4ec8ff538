// Stand-in for namespaces of the runtime that the simulation's files import without using a type from them
// (CoroBotSimService imports the CCR's WinForms adapter and aliases the robotics library's Common namespace).
namespace Microsoft.Ccr.Adapters.WinForms
{
    /// <summary>Placeholder: the runtime's namespace, imported by files that use none of its types.</summary>
    public static class SimulationNamespace { }
}

namespace Microsoft.Robotics.Common
{
    /// <summary>Placeholder: the runtime library's namespace, aliased by files that use none of its types.</summary>
    public static class SimulationNamespace { }
}
