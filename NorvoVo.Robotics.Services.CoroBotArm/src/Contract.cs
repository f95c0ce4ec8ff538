/*
 * Declares the arm service's contract: its identifier, its serializable state and the messages it
 * accepts. CoroBotArmState holds two sequence numbers, four arm values and an embedded
 * ArticulatedArmState. Get answers with that state or a Fault, Replace carries a complete state,
 * and Subscribe registers for notifications. CoroBotArmOperations gathers these, along with the
 * default lookup, drop and HTTP messages, into the one port set the service listens on.
 */
using System;
using Microsoft.Robotics.Services.ArticulatedArm.Proxy;
using W3C.Soap;

using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.DsspHttp;
using Microsoft.Dss.ServiceModel.Dssp;

using Microsoft.Ccr.Core;
using System.Xml.XPath;
using System.Xml.Xsl;
using Error=W3C.Soap.Fault;
using XMLConfig;
using NorvoVo.Robotics.Services.Ssc32.Proxy;

namespace NorvoVo.Robotics.Services.CoroBotArm
{
    public sealed class Contract
    {
        /// <summary>
        /// Identity string of this contract; any change to it makes this a different service
        /// contract.
        /// </summary>
        public const string Identifier = "http://www.norvovo.com/2007/05/corobotarm.html";
    }

    [DataContract()]
    public class CoroBotArmState
    {
        private int m_inSequenceNumber = 0;
        private int m_outSequenceNumber = 0;

        private double m_radiansShoulderPitch = 0;
        private double m_radiansElbowPitch = 0;
        private double m_radiansWristRoll = 0;
        /// <summary>
        /// The only field with a non-zero starting value, so a new state reports this gripper width
        /// rather than zero.
        /// </summary>
        private double m_metersGripper = 0.0254;

        // include this as a sub class so we are guaranteed
        // to have a standard schema.
        [DataMember]
        public ArticulatedArmState m_msArmState = new ArticulatedArmState();


        /// <summary>
        /// Both sequence numbers are plain stored values; nothing in this class advances or
        /// compares them.
        /// </summary>
        [DataMember]
        public int InSequenceNumber
        {
            get { return m_inSequenceNumber; }
            set { m_inSequenceNumber = value; }
        }

        [DataMember]
        public int OutSequenceNumber
        {
            get { return m_outSequenceNumber; }
            set { m_outSequenceNumber = value; }
        }

        /// <summary>
        /// Setters store any double without range checks, so any joint limits are up to the code
        /// that writes the state.
        /// </summary>
        [DataMember]
        public double ShoulderPitch
        {
            get { return m_radiansShoulderPitch; }
            set { m_radiansShoulderPitch = value; }
        }

        [DataMember]
        public double ElbowPitch
        {
            get { return m_radiansElbowPitch; }
            set { m_radiansElbowPitch = value; }
        }

        [DataMember]
        public double WristRoll
        {
            get { return m_radiansWristRoll; }
            set { m_radiansWristRoll = value; }
        }

        [DataMember]
        public double GripperWidth
        {
            get { return m_metersGripper; }
            set { m_metersGripper = value; }
        }

    }

    
    /// <summary>
    /// Only these seven message types can be posted to the service's main port.
    /// </summary>
    public class CoroBotArmOperations : PortSet<DsspDefaultLookup,
        DsspDefaultDrop,
        Get,
        HttpGet,
        HttpPost,
        Replace,
        Subscribe>
    {
    }

    // Get [Service Handler Attribute]
    public class Get : Get<GetRequestType, PortSet<CoroBotArmState, Fault>>
    {
    }

    // Replace [Service Handler Attribute]
    public class Replace : Replace<CoroBotArmState, PortSet<DefaultReplaceResponseType, Fault>>
    {
    }

    // Subscribe [Service Handler Attribute]
    public class Subscribe : Subscribe<SubscribeRequestType, PortSet<SubscribeResponseType, Fault>>
    {
    }
}
