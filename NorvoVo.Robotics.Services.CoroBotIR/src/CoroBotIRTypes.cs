using System;
using System.Xml.Serialization;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.DsspHttp;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using W3C.Soap;

namespace NorvoVo.Robotics.Services.CoroBotIR
{
    /// <summary>
    /// CoroBotIR Contract class
    /// </summary>
    public sealed class Contract
    {
        /// <summary>
        /// DSS Contract Identifier for CoroBotIR
        /// </summary>
        public const String Identifier = "http://www.norvovo.com/2007/05/corobotir.html";
    }

    /// <summary>
    /// CoroBotIR State
    /// </summary>
    [DataContract]
    public class CoroBotIRState
    {
        /// <summary>
        /// Incremented once per notification that changed a range, and starts at 0. Being an int,
        /// it wraps on overflow.
        /// </summary>
        [DataMember]
        public int OutSequenceNumber
        {
            get { return _outSequenceNumber; }
            set { _outSequenceNumber = value; }
        }

        /// <summary>
        /// Meters from voltageToDistance for the front input. It stays 0.0 until the first reading
        /// arrives.
        /// </summary>
        [DataMember]
        public double LastFrontRange
        {
            get { return _metersLastFront; }
            set { _metersLastFront = value; }
        }
        /// <summary>
        /// Meters for the back input. It stays 0.0 until the first reading arrives.
        /// </summary>
        [DataMember]
        public double LastBackRange
        {
            get { return _metersLastBack; }
            set { _metersLastBack = value; }
        }
        
        // Internal dynamic variables
        private double _metersLastFront = 0.0;
        /// <summary>
        /// The backing fields are not DataMembers. Only the properties above are serialized to
        /// subscribers and HTTP clients.
        /// </summary>
        private double _metersLastBack = 0.0;
        private int _outSequenceNumber = 0;
    }

    /// <summary>
    /// CoroBotIR Main Operations Port
    /// </summary>
    public class CoroBotIROperations : PortSet<DsspDefaultLookup, DsspDefaultDrop, Get, HttpGet, Replace, Subscribe>
    {
    }


    /// <summary>
    /// CoroBotIR Get Operation
    /// </summary>
    public class Get : Get<GetRequestType, PortSet<CoroBotIRState, Fault>>
    {
    }

    /// <summary>
    /// CoroBotIR Replace Operation
    /// </summary>
    public class Replace : Replace<CoroBotIRState, PortSet<DefaultReplaceResponseType, Fault>>
    {
    }

    /// <summary>
    /// CoroBotIR Subscribe Operation
    /// </summary>
    public class Subscribe : Subscribe<SubscribeRequestType, PortSet<SubscribeResponseType, Fault>>
    {
    }

}
