// Stand-in for the 2008 DSS runtime's contract model (Microsoft.Dss.Services.ContractModel, ContractManager) and
// for namespaces of the runtime that the project's files import without using a type from them.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Microsoft.Dss.Services.ContractModel
{
    public class ServiceSummary
    {
        public string Contract { get; set; }
        public string AssemblyName { get; set; }
    }
}

namespace Microsoft.Dss.Services.ContractManager
{
    using Microsoft.Dss.Services.ContractModel;

    public class ServiceSummaryLoader
    {
        /// <summary>One summary per Contract class (with a const Identifier) in the assembly.</summary>
        public List<ServiceSummary> GetServiceSummaries(Assembly assembly)
        {
            List<ServiceSummary> summaries = new List<ServiceSummary>();
            foreach (Type type in assembly.GetTypes())
            {
                FieldInfo identifier = type.Name == "Contract" ? type.GetField("Identifier") : null;
                if (identifier != null && identifier.IsLiteral)
                    summaries.Add(new ServiceSummary { Contract = (string)identifier.GetRawConstantValue(), AssemblyName = assembly.GetName().Name });
            }
            return summaries;
        }
    }
}

namespace Microsoft.Dss.Core.XmlSerializer
{
    /// <summary>Placeholder: the runtime's namespace, imported by files that use none of its types.</summary>
    public static class Namespace { }
}

namespace Microsoft.Ccr.Core.Arbiters
{
    /// <summary>Placeholder: the runtime's namespace, imported by files that use none of its types.</summary>
    public static class Namespace { }
}

namespace Microsoft.Dss.Runtime
{
    /// <summary>Placeholder: the runtime's namespace, imported by files that use none of its types.</summary>
    public static class Namespace { }
}

namespace Microsoft.Dss.Core.Constants
{
    /// <summary>Placeholder: the runtime's namespace, imported by files that use none of its types.</summary>
    public static class Namespace { }
}

namespace Microsoft.Dss.Core.DataContract
{
    /// <summary>Placeholder: the runtime's namespace, imported by files that use none of its types.</summary>
    public static class Namespace { }
}

namespace Microsoft.Dss.Core.DataContracts
{
    /// <summary>Placeholder: the runtime's namespace, imported by files that use none of its types.</summary>
    public static class Namespace { }
}

namespace Microsoft.Dss.Core.Encoding
{
    /// <summary>Placeholder: the runtime's namespace, imported by files that use none of its types.</summary>
    public static class Namespace { }
}

namespace Microsoft.Dss.Core.Utilities
{
    /// <summary>Placeholder: the runtime's namespace, imported by files that use none of its types.</summary>
    public static class Namespace { }
}

namespace Microsoft.Robotics.Common
{
    /// <summary>Placeholder: the runtime library's namespace, aliased by files that use none of its types.</summary>
    public static class Namespace { }
}
