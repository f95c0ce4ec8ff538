using System;
using System.ComponentModel;
using System.Xml.Serialization;

using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.ServiceModel.Dssp;
using W3C.Soap;

namespace NorvoVo.Robotics.Simulation.Services.SimulatedIR.Proxy
{
    /// <summary>
    /// The SimulatedIR contract, as its callers (the CoroBot IR service) find the sensors by it in the directory.
    /// </summary>
    [XmlType(IncludeInSchema = false)]
    public sealed class Contract
    {
        public const string Identifier = "http://www.norvovo.com/2007/09/simulatedir.html";
    }

    /// <summary>
    /// The SimulatedIR service's operations, with the helpers its callers post through.
    /// </summary>
    [ServicePort]
    [XmlType(IncludeInSchema = false)]
    public class IROperations : PortSet<DsspDefaultLookup, DsspDefaultDrop, Get, Replace, Subscribe>
    {
        /// <summary>
        /// Asks for the sensor's state; the reply (or a Fault) arrives on the returned port.
        /// </summary>
        public virtual PortSet<IRState, Fault> Get()
        {
            Get op = new Get(new GetRequestType());
            this.Post(op);
            return op.ResponsePort;
        }

        /// <summary>
        /// Subscribes the port to the sensor's notifications: a Replace with the state after each scan.
        /// </summary>
        public virtual PortSet<SubscribeResponseType, Fault> Subscribe(IPort notificationPort)
        {
            Subscribe op = new Subscribe(new SubscribeRequestType());
            op.NotificationPort = notificationPort;
            this.Post(op);
            return op.ResponsePort;
        }
    }

    [Description("Gets the current state.")]
    public class Get : Get<GetRequestType, PortSet<IRState, Fault>>
    {
        public Get() { }
        public Get(GetRequestType body) : base(body) { }
    }

    [Description("Changes (or indicates a change to) the entire state.")]
    public class Replace : Replace<IRState, PortSet<DefaultReplaceResponseType, Fault>>
    {
        public Replace() { }
        public Replace(IRState body) : base(body) { }
    }

    public class Subscribe : Subscribe<SubscribeRequestType, PortSet<SubscribeResponseType, Fault>>
    {
        public Subscribe() { }
        public Subscribe(SubscribeRequestType body) : base(body) { }
    }
}
