/*
 * Converts the drive service's WaitToRespond message between its proxy type and its service type,
 * in both directions, and does the same for the response port set that the message carries. Each
 * message converter builds a fresh target, copies CommandNumber and passes a non-null RespondTo to
 * the port-set converter. That converter discards its input and returns a new, empty port set. The
 * static constructor calls Register, which records each converter with TransformBase under the
 * type it converts from.
 */
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.Transforms;

namespace Dss.Transforms.TransformCoroBotSimulatedDrive {
    /// <summary>
    /// The class holds no fields, so the converters depend only on their argument.
    /// </summary>
    public class Transforms : TransformBase {
        
        
        //Mapping NorvoVo.Robotics.Simulation.Services.CoroBotDrive.Proxy.WaitToRespond to 
        //NorvoVo.Robotics.Simulation.Services.CoroBotDrive.WaitToRespond
        public static object Transform_NorvoVo_Robotics_Simulation_Services_CoroBotDrive_Proxy_WaitToRespond_TO_NorvoVo_Robotics_Simulation_Services_CoroBotDrive_WaitToRespond(
            object transformFrom)
        {
            global::NorvoVo.Robotics.Simulation.Services.CoroBotDrive.WaitToRespond  transformTo =
                new global::NorvoVo.Robotics.Simulation.Services.CoroBotDrive.WaitToRespond ();
            // transformFrom must be a proxy WaitToRespond; for any other type the as cast yields
            // null and the member reads below throw.
            global::NorvoVo.Robotics.Simulation.Services.CoroBotDrive.Proxy.WaitToRespond source =
                (transformFrom as global::NorvoVo.Robotics.Simulation.Services.CoroBotDrive.Proxy.WaitToRespond);
            // A null RespondTo stays null. Any other value is replaced by a new port set, so the
            // target never holds the source's port set object.
            transformTo.RespondTo = source.RespondTo == null ? null : (global::Microsoft.Ccr.Core.PortSet<global::Microsoft.Dss.ServiceModel.Dssp.DefaultUpdateResponseType, global::W3C.Soap.Fault>)Transform_Microsoft_Ccr_Core_PortSet_Of_Microsoft_Dss_ServiceModel_Dssp_DefaultUpdateResponseType_AND_W3C_Soap_Fault__TO_Microsoft_Ccr_Core_PortSet_Of_Microsoft_Dss_ServiceModel_Dssp_DefaultUpdateResponseType_AND_W3C_Soap_Fault(source.RespondTo);
            // CommandNumber is copied by plain assignment, so both messages carry the same number.
            transformTo.CommandNumber = source.CommandNumber;
            return transformTo;
        }
        
        //Mapping 
        //NorvoVo.Robotics.Simulation.Services.CoroBotDrive.WaitToRespond to 
        //NorvoVo.Robotics.Simulation.Services.CoroBotDrive.Proxy.WaitToRespond
        public static object Transform_NorvoVo_Robotics_Simulation_Services_CoroBotDrive_WaitToRespond_TO_NorvoVo_Robotics_Simulation_Services_CoroBotDrive_Proxy_WaitToRespond(
            object transformFrom)
        {
            global::NorvoVo.Robotics.Simulation.Services.CoroBotDrive.Proxy.WaitToRespond transformTo =
                new global::NorvoVo.Robotics.Simulation.Services.CoroBotDrive.Proxy.WaitToRespond();
            // This is the reverse of the converter above: transformFrom must be a service-side
            // WaitToRespond, and the same null and port-set rules apply.
            global::NorvoVo.Robotics.Simulation.Services.CoroBotDrive.WaitToRespond source =
                (transformFrom as global::NorvoVo.Robotics.Simulation.Services.CoroBotDrive.WaitToRespond);
            transformTo.RespondTo = source.RespondTo == null ? null : (global::Microsoft.Ccr.Core.PortSet<global::Microsoft.Dss.ServiceModel.Dssp.DefaultUpdateResponseType, global::W3C.Soap.Fault>)Transform_Microsoft_Ccr_Core_PortSet_Of_Microsoft_Dss_ServiceModel_Dssp_DefaultUpdateResponseType_AND_W3C_Soap_Fault__TO_Microsoft_Ccr_Core_PortSet_Of_Microsoft_Dss_ServiceModel_Dssp_DefaultUpdateResponseType_AND_W3C_Soap_Fault(source.RespondTo);
            transformTo.CommandNumber = source.CommandNumber;
            return transformTo;
        }
        
        //Mapping Microsoft.Ccr.Core.PortSet<DefaultUpdateResponseType, W3C.Soap.Fault> to 
        //Microsoft.Ccr.Core.PortSet<DefaultUpdateResponseType, W3C.Soap.Fault>
        public static object Transform_Microsoft_Ccr_Core_PortSet_Of_Microsoft_Dss_ServiceModel_Dssp_DefaultUpdateResponseType_AND_W3C_Soap_Fault__TO_Microsoft_Ccr_Core_PortSet_Of_Microsoft_Dss_ServiceModel_Dssp_DefaultUpdateResponseType_AND_W3C_Soap_Fault(
            object transformFrom)
        {
            // The argument is never read, so every call, whatever it is given, returns a new port
            // set with no messages in it.
            return new global::Microsoft.Ccr.Core.PortSet<global::Microsoft.Dss.ServiceModel.Dssp.DefaultUpdateResponseType, global::W3C.Soap.Fault>();
        }
        
        // Register Transforms
        static Transforms() {
            // A static constructor runs once, before the class is first used, so the converters
            // are registered before any of them can be looked up.
            Register();
        }
        
        // MAY BE CALLED EXPLICITLY BY OTHER TRANSFORM-CONTAINING CLASSES
        public static void Register() {
            // Each registration is keyed by the type the converter accepts, so the proxy type maps
            // to its service-to-proxy pair's inverse here.
            AddProxyTransform(
                typeof(global::NorvoVo.Robotics.Simulation.Services.CoroBotDrive.Proxy.WaitToRespond), 
                new Transform(
                    Transform_NorvoVo_Robotics_Simulation_Services_CoroBotDrive_Proxy_WaitToRespond_TO_NorvoVo_Robotics_Simulation_Services_CoroBotDrive_WaitToRespond));
            AddSourceTransform(
                typeof(global::NorvoVo.Robotics.Simulation.Services.CoroBotDrive.WaitToRespond), 
                new Transform(
                    Transform_NorvoVo_Robotics_Simulation_Services_CoroBotDrive_WaitToRespond_TO_NorvoVo_Robotics_Simulation_Services_CoroBotDrive_Proxy_WaitToRespond));
            // The proxy and service sides use the same port-set type, so one converter serves both
            // this proxy entry and the source entry below.
            AddProxyTransform(
                typeof(global::Microsoft.Ccr.Core.PortSet<global::Microsoft.Dss.ServiceModel.Dssp.DefaultUpdateResponseType, global::W3C.Soap.Fault>), 
                new Transform(
                    Transform_Microsoft_Ccr_Core_PortSet_Of_Microsoft_Dss_ServiceModel_Dssp_DefaultUpdateResponseType_AND_W3C_Soap_Fault__TO_Microsoft_Ccr_Core_PortSet_Of_Microsoft_Dss_ServiceModel_Dssp_DefaultUpdateResponseType_AND_W3C_Soap_Fault));
            AddSourceTransform(
                typeof(global::Microsoft.Ccr.Core.PortSet<global::Microsoft.Dss.ServiceModel.Dssp.DefaultUpdateResponseType, global::W3C.Soap.Fault>), 
                new Transform(
                    Transform_Microsoft_Ccr_Core_PortSet_Of_Microsoft_Dss_ServiceModel_Dssp_DefaultUpdateResponseType_AND_W3C_Soap_Fault__TO_Microsoft_Ccr_Core_PortSet_Of_Microsoft_Dss_ServiceModel_Dssp_DefaultUpdateResponseType_AND_W3C_Soap_Fault));
        }
    }
}
