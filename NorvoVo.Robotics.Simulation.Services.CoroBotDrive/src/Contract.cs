/*
 * Holds the constant URI that the DSS runtime uses as the contract identifier for this simulated
 * drive service.
 */
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.DsspHttp;
using xml_primitives=Microsoft.Dss.Core.DataContract;
using Microsoft.Dss.Core;

namespace NorvoVo.Robotics.Simulation.Services.CoroBotDrive
{
    public static class Contract
    {
        public const string Identifier = "http://www.norvovo.com/2007/09/corobotsimulateddrive.html";
    }
}
