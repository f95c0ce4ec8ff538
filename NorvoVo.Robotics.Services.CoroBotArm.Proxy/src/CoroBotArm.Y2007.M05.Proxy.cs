using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.DsspHttp;
using Microsoft.Dss.ServiceModel.Dssp;
using W3C.Soap;

namespace NorvoVo.Robotics.Services.CoroBotArm.Proxy
{
    /// <summary>
    /// Contract class
    /// </summary>
    [XmlType(IncludeInSchema = false)]
    public sealed class Contract
    {
        /// <summary>
        /// DSS Contract Identifier for CoroBotArm
        /// </summary>
        public const string Identifier = "http://www.norvovo.com/2007/05/corobotarm.html";
    }

    /// <summary>
    /// CoroBotArm state: the four joints in radians (gripper width in meters) and the sequence numbers.
    /// </summary>
    [XmlRoot("CoroBotArmState", Namespace = Contract.Identifier)]
    [DataContract]
    public class CoroBotArmState
    {
        [DataMember]
        public int InSequenceNumber { get; set; }

        [DataMember]
        public int OutSequenceNumber { get; set; }

        [DataMember]
        public double ShoulderPitch { get; set; }

        [DataMember]
        public double ElbowPitch { get; set; }

        [DataMember]
        public double WristRoll { get; set; }

        [DataMember]
        public double GripperWidth { get; set; }
    }

    /// <summary>
    /// CoroBotArm Operations Port
    /// </summary>
    [ServicePort]
    [XmlType(IncludeInSchema = false)]
    public class CoroBotArmOperations : PortSet<DsspDefaultLookup, DsspDefaultDrop, Get, HttpGet, HttpPost, Replace, Subscribe>
    {
    }

    /// <summary>
    /// The operation class for inbound 'Get' messages.
    /// </summary>
    [XmlType(IncludeInSchema = false)]
    public class Get : Get<GetRequestType, PortSet<CoroBotArmState, Fault>>
    {
        public Get() : base(new GetRequestType()) {}

        public Get(GetRequestType body) : base(body) {}
    }

    /// <summary>
    /// The operation class for inbound 'Replace' messages; a new message carries a new state to fill in.
    /// </summary>
    [XmlType(IncludeInSchema = false)]
    public class Replace : Replace<CoroBotArmState, PortSet<DefaultReplaceResponseType, Fault>>
    {
        public Replace() : base(new CoroBotArmState()) {}

        public Replace(CoroBotArmState body) : base(body) {}
    }

    /// <summary>
    /// The operation class for inbound 'Subscribe' messages.
    /// </summary>
    [XmlType(IncludeInSchema = false)]
    public class Subscribe : Subscribe<SubscribeRequestType, PortSet<SubscribeResponseType, Fault>>
    {
        public Subscribe() : base(new SubscribeRequestType()) {}

        public Subscribe(SubscribeRequestType body) : base(body) {}
    }
}
