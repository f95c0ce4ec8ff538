/*
 * Converts drive state between the service's own CoroBotDriveState and its proxy counterpart, so
 * each side can read the other's state. Two static methods copy the same five members in opposite
 * directions, and Register hands them to TransformBase keyed by the type each one accepts. The
 * static constructor runs Register once, before the class is first used.
 */
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.Transforms;
namespace Dss.Transforms.TransformCoroBotDrive
{
    public class Transforms : TransformBase
    {
        /// <summary>
        /// Precondition: transformFrom must be the proxy CoroBotDriveState, because the as cast
        /// yields null for any other type. A new service state is filled member by member and
        /// returned, and the input is only read.
        /// </summary>
        public static object Transform_NorvoVo_Robotics_Services_CoroBotDrive_Proxy_CoroBotDriveState_TO_NorvoVo_Robotics_Services_CoroBotDrive_CoroBotDriveState(object transformFrom)
        {
            NorvoVo.Robotics.Services.CoroBotDrive.CoroBotDriveState state = new NorvoVo.Robotics.Services.CoroBotDrive.CoroBotDriveState();
            NorvoVo.Robotics.Services.CoroBotDrive.Proxy.CoroBotDriveState proxyState = transformFrom as NorvoVo.Robotics.Services.CoroBotDrive.Proxy.CoroBotDriveState;
            state.InSequenceNumber = proxyState.InSequenceNumber;
            state.OutSequenceNumber = proxyState.OutSequenceNumber;
            state.Translation = proxyState.Translation;
            state.Rotation = proxyState.Rotation;
            state.DriveEnable = proxyState.DriveEnable;
            return state;
        }
        /// <summary>
        /// Mirrors the method above, so any member added to the state must be copied in both
        /// methods or it is lost in one direction.
        /// </summary>
        public static object Transform_NorvoVo_Robotics_Services_CoroBotDrive_CoroBotDriveState_TO_NorvoVo_Robotics_Services_CoroBotDrive_Proxy_CoroBotDriveState(object transformFrom)
        {
            NorvoVo.Robotics.Services.CoroBotDrive.Proxy.CoroBotDriveState state = new NorvoVo.Robotics.Services.CoroBotDrive.Proxy.CoroBotDriveState();
            NorvoVo.Robotics.Services.CoroBotDrive.CoroBotDriveState serviceState = transformFrom as NorvoVo.Robotics.Services.CoroBotDrive.CoroBotDriveState;
            state.InSequenceNumber = serviceState.InSequenceNumber;
            state.OutSequenceNumber = serviceState.OutSequenceNumber;
            state.Translation = serviceState.Translation;
            state.Rotation = serviceState.Rotation;
            state.DriveEnable = serviceState.DriveEnable;
            return state;

        }
        static Transforms()
        {
            Register();
        }

        public static void Register()
        {
            // The proxy transform is keyed by the proxy type it takes in, while the source
            // transform below is keyed by the service type.
            TransformBase.AddProxyTransform(typeof(NorvoVo.Robotics.Services.CoroBotDrive.Proxy.CoroBotDriveState), new Transform(Transform_NorvoVo_Robotics_Services_CoroBotDrive_Proxy_CoroBotDriveState_TO_NorvoVo_Robotics_Services_CoroBotDrive_CoroBotDriveState));
            TransformBase.AddSourceTransform(typeof(NorvoVo.Robotics.Services.CoroBotDrive.CoroBotDriveState), new Transform(Transform_NorvoVo_Robotics_Services_CoroBotDrive_CoroBotDriveState_TO_NorvoVo_Robotics_Services_CoroBotDrive_Proxy_CoroBotDriveState));
        }
    }
}
