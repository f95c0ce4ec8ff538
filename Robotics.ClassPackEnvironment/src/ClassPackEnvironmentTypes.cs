using System.Xml.Serialization;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.ServiceModel.Dssp;
using W3C.Soap;

namespace Robotics.ClassPackEnvironment
{
    /// <summary>
    /// Contract class
    /// </summary>
    [XmlType(IncludeInSchema = false)]
    public sealed class Contract
    {
        /// <summary>
        /// DSS Contract Identifier for ClassPackEnvironment
        /// </summary>
        public const string Identifier = "http://schemas.tempuri.org/2008/04/classpackenvironment.html";
    }

    /// <summary>
    /// ClassPackEnvironment state (empty)
    /// </summary>
    [DataContract]
    [XmlRoot("ClassPackEnvironmentState", Namespace = Contract.Identifier)]
    public class ClassPackEnvironmentState
    {
    }

    /// <summary>
    /// ClassPackEnvironment Operations Port
    /// </summary>
    [ServicePort]
    public class ClassPackEnvironmentOperations : PortSet<DsspDefaultLookup, DsspDefaultDrop, Get>
    {
    }

    /// <summary>
    /// The operation class for inbound 'Get' messages.
    /// </summary>
    public class Get : Get<GetRequestType, PortSet<ClassPackEnvironmentState, Fault>>
    {
        public Get() { }

        public Get(GetRequestType body) : base(body) { }
    }
}
