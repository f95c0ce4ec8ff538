using System.Xml.Serialization;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.ServiceModel.Dssp;
using W3C.Soap;

namespace NorvoVo.Robotics.Simulation.Services.CoroBotSim.Proxy
{
    /// <summary>
    /// Contract class
    /// </summary>
    [XmlType(IncludeInSchema = false)]
    public sealed class Contract
    {
        /// <summary>
        /// DSS Contract Identifier for CoroBotSim
        /// </summary>
        public const string Identifier = "http://www.norvovo.com/2007/09/corobotsim.html";
    }

    /// <summary>
    /// CoroBotSim Operations Port
    /// </summary>
    [ServicePort]
    [XmlType(IncludeInSchema = false)]
    public class CoroBotSimOperations : PortSet<DsspDefaultLookup, DsspDefaultDrop, Get, InsertRobot>
    {
        /// <summary>
        /// Inserts a CoroBot into the simulation
        /// </summary>
        public virtual PortSet<DefaultUpdateResponseType, Fault> InsertRobot(InsertRobotRequest body)
        {
            InsertRobot op = new InsertRobot(body);
            Post(op);
            return op.ResponsePort;
        }
    }

    /// <summary>
    /// The operation class for inbound 'Get' messages.
    /// </summary>
    [XmlType(IncludeInSchema = false)]
    public class Get : Get<GetRequestType, PortSet<CoroBotSimState, Fault>>
    {
        public Get() { }

        public Get(GetRequestType body) : base(body) { }
    }

    /// <summary>
    /// The operation class for inbound 'InsertRobot' messages.
    /// </summary>
    [XmlType(IncludeInSchema = false)]
    public class InsertRobot : Update<InsertRobotRequest, PortSet<DefaultUpdateResponseType, Fault>>
    {
        public InsertRobot() { }

        public InsertRobot(InsertRobotRequest body) : base(body) { }
    }
}
