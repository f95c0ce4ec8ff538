/*
 * Converts the CoroBotCamera service's four message types between their proxy form and their
 * source form, in both directions: camera state, device request, device response and camera
 * configuration. Each static method casts its object argument with as, builds a new object of the
 * opposite side and copies the fields one by one. Array fields get new arrays of equal length
 * instead of shared ones. The static constructor first creates one shared proxy device request and
 * then calls Register. Register hands every method to TransformBase, keyed by the type it converts
 * from.
 */
using System;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.Transforms;
namespace Dss.Transforms.TransformCoroBotCamera {
    public class Transforms : TransformBase {
        /// <summary>
        /// Single proxy device request, built in the static constructor. Every source-to-proxy
        /// device request conversion returns this same object, whatever its input, so all callers
        /// of that conversion hold one shared instance.
        /// </summary>
        private static NorvoVo.Robotics.Services.CoroBotCamera.Proxy.DeviceRequestMessage _instance_NorvoVo_Robotics_Services_CoroBotCamera_Proxy_DeviceRequestMessage;

        /// <summary>
        /// Proxy state to source state. The cast uses as, so a null argument or one of another type
        /// leaves transformInstance null, and the first field read throws NullReferenceException.
        /// </summary>
        public static object Transform_NorvoVo_Robotics_Services_CoroBotCamera_Proxy_CoroBotCameraState_TO_NorvoVo_Robotics_Services_CoroBotCamera_CoroBotCameraState(object transformFrom) {
            NorvoVo.Robotics.Services.CoroBotCamera.CoroBotCameraState transformTo = new NorvoVo.Robotics.Services.CoroBotCamera.CoroBotCameraState();

            NorvoVo.Robotics.Services.CoroBotCamera.Proxy.CoroBotCameraState transformInstance = transformFrom as NorvoVo.Robotics.Services.CoroBotCamera.Proxy.CoroBotCameraState;
            // The five scalar fields are assigned directly. The image buffer below is the only
            // member that gets its own storage.
            transformTo.DeviceName = transformInstance.DeviceName;
            transformTo.DeviceNumber = transformInstance.DeviceNumber;
            transformTo.DeviceWidth = transformInstance.DeviceWidth;
            transformTo.DeviceHeight = transformInstance.DeviceHeight;
            transformTo.DeviceBPP = transformInstance.DeviceBPP;
            // When imageData is null, the target keeps whatever its constructor put in imageData,
            // not an empty array.
            if (transformInstance.imageData != null) {
                // A new array of the same length keeps the result from sharing the pixel buffer
                // with the input. For a 10-byte imageData, a 10-byte array is allocated and
                // BlockCopy moves bytes 0 through 9. BlockCopy counts bytes, which equals the
                // element count here because both arrays are byte arrays.
                transformTo.imageData = new byte[transformInstance.imageData.GetLength(0)];
                Buffer.BlockCopy(transformInstance.imageData, 0, transformTo.imageData, 0, transformInstance.imageData.GetLength(0));
            }
            return transformTo;
        }
        /// <summary>
        /// Mirror of the method above, source state to proxy state. It has the same five scalar
        /// fields, the same separate copy of imageData, the same null handling and the same cast
        /// behaviour.
        /// </summary>
        public static object Transform_NorvoVo_Robotics_Services_CoroBotCamera_CoroBotCameraState_TO_NorvoVo_Robotics_Services_CoroBotCamera_Proxy_CoroBotCameraState(object transformFrom) {
            NorvoVo.Robotics.Services.CoroBotCamera.Proxy.CoroBotCameraState transformTo = new NorvoVo.Robotics.Services.CoroBotCamera.Proxy.CoroBotCameraState();

            NorvoVo.Robotics.Services.CoroBotCamera.CoroBotCameraState transformInstance = transformFrom as NorvoVo.Robotics.Services.CoroBotCamera.CoroBotCameraState;
            transformTo.DeviceName = transformInstance.DeviceName;
            transformTo.DeviceNumber = transformInstance.DeviceNumber;
            transformTo.DeviceWidth = transformInstance.DeviceWidth;
            transformTo.DeviceHeight = transformInstance.DeviceHeight;
            transformTo.DeviceBPP = transformInstance.DeviceBPP;
            if (transformInstance.imageData != null) {
                transformTo.imageData = new byte[transformInstance.imageData.GetLength(0)];
                Buffer.BlockCopy(transformInstance.imageData, 0, transformTo.imageData, 0, transformInstance.imageData.GetLength(0));
            }
            return transformTo;
        }
        /// <summary>
        /// Proxy device request to source. The argument is never read, so the result is always a
        /// fresh source request holding only constructor defaults.
        /// </summary>
        public static object Transform_NorvoVo_Robotics_Services_CoroBotCamera_Proxy_DeviceRequestMessage_TO_NorvoVo_Robotics_Services_CoroBotCamera_DeviceRequestMessage(object transformFrom) {
            NorvoVo.Robotics.Services.CoroBotCamera.DeviceRequestMessage transformTo = new NorvoVo.Robotics.Services.CoroBotCamera.DeviceRequestMessage();

            return transformTo;
        }
        /// <summary>
        /// Source device request to proxy. It ignores its argument and returns the object in the
        /// static field, so no object is made per call. Any change made to the returned request is
        /// seen by every later caller.
        /// </summary>
        public static object Transform_NorvoVo_Robotics_Services_CoroBotCamera_DeviceRequestMessage_TO_NorvoVo_Robotics_Services_CoroBotCamera_Proxy_DeviceRequestMessage(object ignore) {
            return _instance_NorvoVo_Robotics_Services_CoroBotCamera_Proxy_DeviceRequestMessage;
        }
        /// <summary>
        /// Proxy device response to source. CurrentDevice is assigned, and the Devices list gets a
        /// new array of equal length when present.
        /// </summary>
        public static object Transform_NorvoVo_Robotics_Services_CoroBotCamera_Proxy_DeviceResponseMessage_TO_NorvoVo_Robotics_Services_CoroBotCamera_DeviceResponseMessage(object transformFrom) {
            NorvoVo.Robotics.Services.CoroBotCamera.DeviceResponseMessage transformTo = new NorvoVo.Robotics.Services.CoroBotCamera.DeviceResponseMessage();

            NorvoVo.Robotics.Services.CoroBotCamera.Proxy.DeviceResponseMessage transformInstance = transformFrom as NorvoVo.Robotics.Services.CoroBotCamera.Proxy.DeviceResponseMessage;
            transformTo.CurrentDevice = transformInstance.CurrentDevice;
            if (transformInstance.Devices != null) {
                transformTo.Devices = new string[transformInstance.Devices.GetLength(0)];
                // CopyTo copies the string references into the new array, so the two arrays can be
                // changed independently while naming the same strings. A three-name list yields a
                // new three-slot array holding those three names.
                transformInstance.Devices.CopyTo(transformTo.Devices, 0);
            }
            return transformTo;
        }
        /// <summary>
        /// Reverse of the previous method, with the same assignment of CurrentDevice and the same
        /// skip when Devices is null.
        /// </summary>
        public static object Transform_NorvoVo_Robotics_Services_CoroBotCamera_DeviceResponseMessage_TO_NorvoVo_Robotics_Services_CoroBotCamera_Proxy_DeviceResponseMessage(object transformFrom) {
            NorvoVo.Robotics.Services.CoroBotCamera.Proxy.DeviceResponseMessage transformTo = new NorvoVo.Robotics.Services.CoroBotCamera.Proxy.DeviceResponseMessage();

            NorvoVo.Robotics.Services.CoroBotCamera.DeviceResponseMessage transformInstance = transformFrom as NorvoVo.Robotics.Services.CoroBotCamera.DeviceResponseMessage;
            transformTo.CurrentDevice = transformInstance.CurrentDevice;
            if (transformInstance.Devices != null) {
                transformTo.Devices = new string[transformInstance.Devices.GetLength(0)];
                transformInstance.Devices.CopyTo(transformTo.Devices, 0);
            }
            return transformTo;
        }
        /// <summary>
        /// Proxy configure message to source. Its four members are scalars with no arrays, so plain
        /// assignment copies everything. The bit depth field here is DeviceBitsPerPixel, unlike
        /// DeviceBPP in the state types.
        /// </summary>
        public static object Transform_NorvoVo_Robotics_Services_CoroBotCamera_Proxy_ConfigureCameraMessage_TO_NorvoVo_Robotics_Services_CoroBotCamera_ConfigureCameraMessage(object transformFrom) {
            NorvoVo.Robotics.Services.CoroBotCamera.ConfigureCameraMessage transformTo = new NorvoVo.Robotics.Services.CoroBotCamera.ConfigureCameraMessage();

            NorvoVo.Robotics.Services.CoroBotCamera.Proxy.ConfigureCameraMessage transformInstance = transformFrom as NorvoVo.Robotics.Services.CoroBotCamera.Proxy.ConfigureCameraMessage;
            transformTo.DeviceNumber = transformInstance.DeviceNumber;
            transformTo.DeviceWidth = transformInstance.DeviceWidth;
            transformTo.DeviceHeight = transformInstance.DeviceHeight;
            transformTo.DeviceBitsPerPixel = transformInstance.DeviceBitsPerPixel;
            return transformTo;
        }
        /// <summary>
        /// Source configure message to proxy, copying the same four fields in the same order.
        /// </summary>
        public static object Transform_NorvoVo_Robotics_Services_CoroBotCamera_ConfigureCameraMessage_TO_NorvoVo_Robotics_Services_CoroBotCamera_Proxy_ConfigureCameraMessage(object transformFrom) {
            NorvoVo.Robotics.Services.CoroBotCamera.Proxy.ConfigureCameraMessage transformTo = new NorvoVo.Robotics.Services.CoroBotCamera.Proxy.ConfigureCameraMessage();

            NorvoVo.Robotics.Services.CoroBotCamera.ConfigureCameraMessage transformInstance = transformFrom as NorvoVo.Robotics.Services.CoroBotCamera.ConfigureCameraMessage;
            transformTo.DeviceNumber = transformInstance.DeviceNumber;
            transformTo.DeviceWidth = transformInstance.DeviceWidth;
            transformTo.DeviceHeight = transformInstance.DeviceHeight;
            transformTo.DeviceBitsPerPixel = transformInstance.DeviceBitsPerPixel;
            return transformTo;
        }
        /// <summary>
        /// Runs once, before the first use of any static member of Transforms. This guarantees the
        /// shared request exists before Register makes the source-to-proxy request conversion
        /// reachable.
        /// </summary>
        static Transforms() {
            _instance_NorvoVo_Robotics_Services_CoroBotCamera_Proxy_DeviceRequestMessage = new NorvoVo.Robotics.Services.CoroBotCamera.Proxy.DeviceRequestMessage();
            Register();
        }
        /// <summary>
        /// Public, and also called from the static constructor. Each method is wrapped in a
        /// Transform delegate, which fits the object-in, object-out signature all eight methods
        /// share.
        /// </summary>
        public static void Register() {
            // Lines are paired per type. AddProxyTransform is keyed by the proxy type and converts
            // to source. AddSourceTransform is keyed by the source type and converts to proxy. A
            // type not listed here gets no conversion from this class.
            TransformBase.AddProxyTransform(typeof(NorvoVo.Robotics.Services.CoroBotCamera.Proxy.CoroBotCameraState), new Transform(Transform_NorvoVo_Robotics_Services_CoroBotCamera_Proxy_CoroBotCameraState_TO_NorvoVo_Robotics_Services_CoroBotCamera_CoroBotCameraState));
            TransformBase.AddSourceTransform(typeof(NorvoVo.Robotics.Services.CoroBotCamera.CoroBotCameraState), new Transform(Transform_NorvoVo_Robotics_Services_CoroBotCamera_CoroBotCameraState_TO_NorvoVo_Robotics_Services_CoroBotCamera_Proxy_CoroBotCameraState));
            TransformBase.AddProxyTransform(typeof(NorvoVo.Robotics.Services.CoroBotCamera.Proxy.DeviceRequestMessage), new Transform(Transform_NorvoVo_Robotics_Services_CoroBotCamera_Proxy_DeviceRequestMessage_TO_NorvoVo_Robotics_Services_CoroBotCamera_DeviceRequestMessage));
            TransformBase.AddSourceTransform(typeof(NorvoVo.Robotics.Services.CoroBotCamera.DeviceRequestMessage), new Transform(Transform_NorvoVo_Robotics_Services_CoroBotCamera_DeviceRequestMessage_TO_NorvoVo_Robotics_Services_CoroBotCamera_Proxy_DeviceRequestMessage));
            TransformBase.AddProxyTransform(typeof(NorvoVo.Robotics.Services.CoroBotCamera.Proxy.DeviceResponseMessage), new Transform(Transform_NorvoVo_Robotics_Services_CoroBotCamera_Proxy_DeviceResponseMessage_TO_NorvoVo_Robotics_Services_CoroBotCamera_DeviceResponseMessage));
            TransformBase.AddSourceTransform(typeof(NorvoVo.Robotics.Services.CoroBotCamera.DeviceResponseMessage), new Transform(Transform_NorvoVo_Robotics_Services_CoroBotCamera_DeviceResponseMessage_TO_NorvoVo_Robotics_Services_CoroBotCamera_Proxy_DeviceResponseMessage));
            TransformBase.AddProxyTransform(typeof(NorvoVo.Robotics.Services.CoroBotCamera.Proxy.ConfigureCameraMessage), new Transform(Transform_NorvoVo_Robotics_Services_CoroBotCamera_Proxy_ConfigureCameraMessage_TO_NorvoVo_Robotics_Services_CoroBotCamera_ConfigureCameraMessage));
            TransformBase.AddSourceTransform(typeof(NorvoVo.Robotics.Services.CoroBotCamera.ConfigureCameraMessage), new Transform(Transform_NorvoVo_Robotics_Services_CoroBotCamera_ConfigureCameraMessage_TO_NorvoVo_Robotics_Services_CoroBotCamera_Proxy_ConfigureCameraMessage));
        }
    }
}
