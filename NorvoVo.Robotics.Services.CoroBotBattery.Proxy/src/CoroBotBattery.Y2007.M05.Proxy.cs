using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.DsspHttp;
using Microsoft.Dss.ServiceModel.Dssp;
using W3C.Soap;

namespace NorvoVo.Robotics.Services.CoroBotBattery.Proxy
{
    /// <summary>
    /// Contract class
    /// </summary>
    [XmlType(IncludeInSchema = false)]
    public sealed class Contract
    {
        /// <summary>
        /// DSS Contract Identifier for CoroBotBattery
        /// </summary>
        public const string Identifier = "http://www.norvovo.com/2007/05/corobotbattery.html";
    }

    /// <summary>
    /// CoroBotBattery state
    /// </summary>
    [XmlRoot("CoroBotBatteryState", Namespace = Contract.Identifier)]
    [DataContract]
    public class CoroBotBatteryState
    {
        [DataMember]
        public int OutSequenceNumber { get; set; }

        [DataMember]
        public double Voltage { get; set; }
    }

    /// <summary>
    /// CoroBotBattery Operations Port
    /// </summary>
    [ServicePort]
    [XmlType(IncludeInSchema = false)]
    public class CoroBotBatteryOperations : PortSet<DsspDefaultLookup, DsspDefaultDrop, HttpGet, Get, Replace, Subscribe>
    {
    }

    /// <summary>
    /// The operation class for inbound 'Get' messages.
    /// </summary>
    [XmlType(IncludeInSchema = false)]
    public class Get : Get<GetRequestType, PortSet<CoroBotBatteryState, Fault>>
    {
        public Get() {}

        public Get(GetRequestType body) : base(body) {}
    }

    /// <summary>
    /// The operation class for inbound 'Replace' messages.
    /// </summary>
    [XmlType(IncludeInSchema = false)]
    public class Replace : Replace<CoroBotBatteryState, PortSet<DefaultReplaceResponseType, Fault>>
    {
        public Replace() {}

        public Replace(CoroBotBatteryState body) : base(body) {}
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
