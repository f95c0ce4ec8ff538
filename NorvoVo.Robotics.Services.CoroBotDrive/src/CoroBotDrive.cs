/*
 * Declares the contract for a drive service: its identifier string, the serializable state it
 * exposes, and the message types its main port accepts. CoroBotDriveOperations is a PortSet that
 * combines the default DSSP lookup and drop with Get, HTTP get and post, Replace and Subscribe.
 * Get, Replace and Subscribe each pair a request with a response PortSet that carries either the
 * expected reply or a Fault.
 */
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core;
using Microsoft.Dss.Core.DsspHttp;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using Microsoft.Robotics.Services.Drive.Proxy;

using W3C.Soap;
using System;

using pxssc = NorvoVo.Robotics.Services.Ssc32.Proxy;

namespace NorvoVo.Robotics.Services.CoroBotDrive
{
    /// <summary>
    /// Contract class
    /// </summary>
    public sealed class Contract
    {
        /// <summary>
        /// Namespace for CoroBot Drive contract
        /// </summary>
        public const string Identifier = "http://www.norvovo.com/2007/05/corobotdrive.html";
    }


    /// <summary>
    /// CoroBotDrive State
    /// </summary>
    [DataContract]
    public class CoroBotDriveState
    {
        /// <summary>
        /// The counters start at zero and are plain serialized values; the setters accept any int,
        /// including negative values.
        /// </summary>
        int m_inSequenceNumber = 0;
        [DataMember]
        public int InSequenceNumber
        {
            get { return m_inSequenceNumber; }
            set { m_inSequenceNumber = value; }
        }

        int m_outSequenceNumber = 0;
        [DataMember]
        public int OutSequenceNumber
        {
            get { return m_outSequenceNumber; }
            set { m_outSequenceNumber = value; }
        }

        /// <summary>
        /// Translation and Rotation start at 0.0, and the setters store any double without clamping
        /// or range checks.
        /// </summary>
        Double m_Translation = 0.0;
        [DataMember]
        public Double Translation
        {
            get { return m_Translation; }
            set { m_Translation = value; }
        }

        Double m_Rotation = 0.0;
        [DataMember]
        public Double Rotation
        {
            get { return m_Rotation; }
            set { m_Rotation = value; }
        }

        /// <summary>
        /// This starts false, so a newly constructed state reports the drive as disabled until
        /// something sets it.
        /// </summary>
        bool m_DriveEnable = false;
        [DataMember]
        public bool DriveEnable
        {
            get { return m_DriveEnable; }
            set { m_DriveEnable = value; }
        }

        // An Instance of DriveState
        public Microsoft.Robotics.Services.Drive.Proxy.DriveDifferentialTwoWheelState m_driveState = new DriveDifferentialTwoWheelState();        
    }


    /// <summary>
    /// CoroBotDrive Main Operations Port
    /// </summary>
    public class CoroBotDriveOperations : PortSet<DsspDefaultLookup, DsspDefaultDrop, Get, HttpGet, HttpPost, Replace, Subscribe>
    {
    }

    /// <summary>
    /// A Get reply is either the whole CoroBotDriveState or a Fault.
    /// </summary>
    public class Get : Get<GetRequestType, PortSet<CoroBotDriveState, Fault>>
    {
    }

    /// <summary>
    /// Replace carries a complete CoroBotDriveState as its body, so every field, the embedded drive
    /// state included, comes from the sender.
    /// </summary>
    public class Replace : Replace<CoroBotDriveState, PortSet<DefaultReplaceResponseType, Fault>>
    {
    }

    /// <summary>
    /// Subscribe answers with a SubscribeResponseType on success or a Fault on failure.
    /// </summary>
    public class Subscribe : Subscribe<SubscribeRequestType, PortSet<SubscribeResponseType, Fault>>
    {
    }
}
