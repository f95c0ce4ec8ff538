using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.DsspHttp;
using Microsoft.Dss.ServiceModel.Dssp;
using W3C.Soap;

namespace NorvoVo.Robotics.Services.CoroBotGripperSensor.Proxy
{
    /// <summary>
    /// Contract class
    /// </summary>
    [XmlType(IncludeInSchema = false)]
    public sealed class Contract
    {
        /// <summary>
        /// DSS Contract Identifier for CoroBotGripperSensor
        /// </summary>
        public const string Identifier = "http://www.norvovo.com/2007/05/corobotgrippersensor.html";
    }

    /// <summary>
    /// CoroBotGripperSensor state
    /// </summary>
    [XmlRoot("CoroBotGripperSensorState", Namespace = Contract.Identifier)]
    [DataContract]
    public class CoroBotGripperSensorState
    {
        [DataMember]
        public double GripperForce { get; set; }

        [DataMember]
        public int OutSequenceNumber { get; set; }
    }

    /// <summary>
    /// CoroBotGripperSensor Operations Port
    /// </summary>
    [ServicePort]
    [XmlType(IncludeInSchema = false)]
    public class CoroBotGripperSensorOperations : PortSet<DsspDefaultLookup, DsspDefaultDrop, Get, HttpGet, Replace, Subscribe>
    {
    }

    /// <summary>
    /// The operation class for inbound 'Get' messages.
    /// </summary>
    [XmlType(IncludeInSchema = false)]
    public class Get : Get<GetRequestType, PortSet<CoroBotGripperSensorState, Fault>>
    {
        public Get() {}

        public Get(GetRequestType body) : base(body) {}
    }

    /// <summary>
    /// The operation class for inbound 'Replace' messages.
    /// </summary>
    [XmlType(IncludeInSchema = false)]
    public class Replace : Replace<CoroBotGripperSensorState, PortSet<DefaultReplaceResponseType, Fault>>
    {
        public Replace() {}

        public Replace(CoroBotGripperSensorState body) : base(body) {}
    }

    /// <summary>
    /// The operation class for inbound 'Subscribe' messages.
    /// </summary>
    [XmlType(IncludeInSchema = false)]
    public class Subscribe : Subscribe<SubscribeRequestType, PortSet<SubscribeResponseType, Fault>>
    {
        public Subscribe() {}

        public Subscribe(SubscribeRequestType body) : base(body) {}
    }
}
