/*
 * Carries a response port for update replies or faults, paired with a command number, as one
 * serializable data contract object.
 */
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.ServiceModel.Dssp;
using W3C.Soap;

namespace NorvoVo.Robotics.Simulation.Services.CoroBotDrive
 {
    [DataContract]
    public class WaitToRespond
    {
        [DataMember]
        public PortSet<DefaultUpdateResponseType, Fault> RespondTo;
        [DataMember]
        public int CommandNumber;

        /// <summary>
        /// The parameterless form leaves RespondTo null and CommandNumber zero until they are set.
        /// </summary>
        public WaitToRespond() { }
        public WaitToRespond( PortSet<DefaultUpdateResponseType, W3C.Soap.Fault> respondPort, int commandNumber)
        {
            // The port is stored as passed, with no null check.
            RespondTo = respondPort;
            CommandNumber = commandNumber;
        }

    }
}
