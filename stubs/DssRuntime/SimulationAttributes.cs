// Stand-in for a data contract attribute of the 2008 DSS runtime (Microsoft.Dss.Core.Attributes) that the
// simulation's proxy types carry: DataMemberConstructor marks a type whose proxy gets a constructor taking its data
// members. Only the members the project's code uses.
using System;

namespace Microsoft.Dss.Core.Attributes
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public class DataMemberConstructorAttribute : Attribute
    {
    }
}
