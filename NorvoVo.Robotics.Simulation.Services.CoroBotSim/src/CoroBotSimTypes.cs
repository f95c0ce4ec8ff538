using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.ServiceModel.Dssp;
using W3C.Soap;
using pxcommon = Microsoft.Robotics.PhysicalModel;

namespace NorvoVo.Robotics.Simulation.Services.CoroBotSim
{
    /// <summary>
    /// CoroBotSim state: the name of the robot last inserted
    /// </summary>
    [DataContract]
    [XmlRoot("CoroBotSimState", Namespace = "http://www.norvovo.com/2007/09/corobotsim.html")]
    public class CoroBotSimState
    {
        [DataMember]
        public string Name { get; set; }
    }

    /// <summary>
    /// InsertRobot body: where to insert the robot (meters) and its name
    /// </summary>
    [DataContract]
    [XmlRoot("InsertRobotRequest", Namespace = "http://www.norvovo.com/2007/09/corobotsim.html")]
    public class InsertRobotRequest
    {
        [DataMember]
        [Description("Where to insert robot (units in meters)")]
        public pxcommon.Vector3 Position { get; set; }

        [DataMember]
        [Description("Name of the robot to insert")]
        public string Name { get; set; }
    }

    /// <summary>
    /// CoroBotSim Operations Port
    /// </summary>
    [ServicePort]
    public class CoroBotSimOperations : PortSet<DsspDefaultLookup, DsspDefaultDrop, Get, InsertRobot>
    {
    }

    /// <summary>
    /// The operation class for inbound 'Get' messages.
    /// </summary>
    public class Get : Get<GetRequestType, PortSet<CoroBotSimState, Fault>>
    {
        public Get() { }

        public Get(GetRequestType body) : base(body) { }
    }

    /// <summary>
    /// Inserts a CoroBot (base, camera, IR sensors, battery, arm and their services) into the simulation.
    /// </summary>
    public class InsertRobot : Update<InsertRobotRequest, PortSet<DefaultUpdateResponseType, Fault>>
    {
        public InsertRobot() { }

        public InsertRobot(InsertRobotRequest body) : base(body) { }
    }
}
