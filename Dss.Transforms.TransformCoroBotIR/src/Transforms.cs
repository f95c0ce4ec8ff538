/*
 * Converts CoroBotIR state between the service type and its proxy type, each way copying the
 * sequence number and the last front and back ranges into a new object. A static constructor calls
 * Register, which gives both conversions to TransformBase, each keyed by the type it accepts.
 */
using Microsoft.Dss.Core.Attributes;
using Msft = Microsoft.Dss.Core.DsspHttp;
using soap = System.Xml.Serialization;

namespace Dss.Transforms.TransformCoroBotIR
{
    using NorvoVo.Robotics.Services.CoroBotIR;
    using NorvoVo.Robotics.Services.CoroBotIR.Proxy;
    public class Transforms : global::Microsoft.Dss.Core.Transforms.TransformBase
    {
        /// <summary>
        /// The argument must be a proxy CoroBotIRState: for any other object the as-cast gives null
        /// and the first field read throws a NullReferenceException. Returns a new service state
        /// and leaves the input unchanged.
        /// </summary>
        public static object Transform_NorvoVo_Robotics_Services_CoroBotIR_Proxy_CoroBotIRState_TO_NorvoVo_Robotics_Services_CoroBotIR_CoroBotIRState(object transformFrom)
        {
            NorvoVo.Robotics.Services.CoroBotIR.CoroBotIRState transformTo = new global::NorvoVo.Robotics.Services.CoroBotIR.CoroBotIRState();
            global::NorvoVo.Robotics.Services.CoroBotIR.Proxy.CoroBotIRState src = transformFrom as global::NorvoVo.Robotics.Services.CoroBotIR.Proxy.CoroBotIRState;
            transformTo.OutSequenceNumber = src.OutSequenceNumber;
            transformTo.LastFrontRange = src.LastFrontRange;
            transformTo.LastBackRange = src.LastBackRange;
            return transformTo;
        }
        /// <summary>
        /// Same three fields and the same precondition as the method above, in the other direction.
        /// </summary>
        public static object Transform_NorvoVo_Robotics_Services_CoroBotIR_CoroBotIRState_TO_NorvoVo_Robotics_Services_CoroBotIR_Proxy_CoroBotIRState(object transformFrom)
        {
            NorvoVo.Robotics.Services.CoroBotIR.Proxy.CoroBotIRState transformTo = new global::NorvoVo.Robotics.Services.CoroBotIR.Proxy.CoroBotIRState();
            global::NorvoVo.Robotics.Services.CoroBotIR.CoroBotIRState src = transformFrom as global::NorvoVo.Robotics.Services.CoroBotIR.CoroBotIRState;
            transformTo.OutSequenceNumber = src.OutSequenceNumber;
            transformTo.LastFrontRange = src.LastFrontRange;
            transformTo.LastBackRange = src.LastBackRange;
            return transformTo;
        }
        /// <summary>
        /// Runs once, before the class is first used, so the conversions are registered even if no
        /// caller invokes Register.
        /// </summary>
        static Transforms()
        {
            Register();
        }
        public static void Register()
        {
            // Each type is paired with the method that takes that type as input.
            global::Microsoft.Dss.Core.Transforms.TransformBase.AddProxyTransform(typeof(global::NorvoVo.Robotics.Services.CoroBotIR.Proxy.CoroBotIRState), new global::Microsoft.Dss.Core.Attributes.Transform(Transform_NorvoVo_Robotics_Services_CoroBotIR_Proxy_CoroBotIRState_TO_NorvoVo_Robotics_Services_CoroBotIR_CoroBotIRState));
            global::Microsoft.Dss.Core.Transforms.TransformBase.AddSourceTransform(typeof(global::NorvoVo.Robotics.Services.CoroBotIR.CoroBotIRState), new global::Microsoft.Dss.Core.Attributes.Transform(Transform_NorvoVo_Robotics_Services_CoroBotIR_CoroBotIRState_TO_NorvoVo_Robotics_Services_CoroBotIR_Proxy_CoroBotIRState));
        }
    }
}
#pragma warning restore 1591
