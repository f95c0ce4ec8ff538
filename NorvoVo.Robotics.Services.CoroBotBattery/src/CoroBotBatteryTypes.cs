/*
 * Holds the battery service's state (a voltage and an update counter) and declares its operations
 * port and the Get, Replace and Subscribe messages. The service's interface board handlers change
 * this state and send all of it to subscribers as a Replace notification.
 */
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;


namespace NorvoVo.Robotics.Services.CoroBotBattery
{
    #region data types

    /// <summary>
    /// CoroBotBattery State
    /// </summary>
    [DataContract]
    public class CoroBotBatteryState
    {
        /// <summary>
        /// Goes up by one each time the service recomputes Voltage, so later notifications carry
        /// larger numbers.
        /// </summary>
        [DataMember]
        public int OutSequenceNumber
        {
            get { return m_outSequenceNumber; }
            set { m_outSequenceNumber = value; }
        }
        private int m_outSequenceNumber = 0;

        [DataMember]
        public double Voltage
        {
            get { return m_voltage; }
            set { m_voltage = value; }
        }
        /// <summary>
        /// Reported until the first interface board notification; after that it is (raw - 500) *
        /// 0.06, e.g. a reading of 700 gives 12.0.
        /// </summary>
        private double m_voltage = 12.0;
    }
    #endregion /* Data Types */

    #region service operations port declaration

    /// <summary>
    /// CoroBotBattery Operations Port
    /// </summary>
    public class CoroBotBatteryOperations : PortSet<DsspDefaultLookup, DsspDefaultDrop, 
        Microsoft.Dss.Core.DsspHttp.HttpGet,
        Get,
        Replace,
        Subscribe
        >
    {
    }
    #endregion

    #region service operations port structs    

    /// <summary>
    /// CoroBotBattery Get Operation
    /// </summary>
    public class Get : Get<GetRequestType, PortSet<CoroBotBatteryState, W3C.Soap.Fault>>
    {
    }

    /// <summary>
    /// CoroBotBattery Replace Operation
    /// </summary>
    public class Replace : Replace<CoroBotBatteryState, PortSet<DefaultReplaceResponseType, W3C.Soap.Fault>>
    {
    }

    /// <summary>
    /// CoroBotBattery Subscribe Operation
    /// </summary>
    public class Subscribe : Subscribe<SubscribeRequestType, PortSet<SubscribeResponseType, W3C.Soap.Fault>>
    {
    }
    #endregion
}
