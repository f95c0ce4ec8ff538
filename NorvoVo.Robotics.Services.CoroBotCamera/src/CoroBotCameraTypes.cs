/*
 * Declares the camera service's contract types: a state of device settings plus the latest frame,
 * an empty request and a reply that list capture devices, a message that sets up the camera, and
 * the operations port. A DeviceRequest posts an empty DeviceRequestMessage and is answered with a
 * DeviceResponseMessage or a Fault. A ConfigureCamera posts a ConfigureCameraMessage and is
 * answered with only a submit acknowledgement or a Fault.
 */
using System;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.DsspHttp;
using Microsoft.Dss.ServiceModel.Dssp;
using W3C.Soap;

namespace NorvoVo.Robotics.Services.CoroBotCamera
{
    /// <summary>
    /// The camera's settings and its latest frame (JPEG). The settings start as the defaults the service falls
    /// back to: device 0, 640x480, 24 bits per pixel.
    /// </summary>
    [DataContract]
    public class CoroBotCameraState
    {
        [DataMember]
        public string DeviceName { get; set; } = "Not Yet Loaded";

        [DataMember]
        public int DeviceNumber { get; set; } = 0;

        [DataMember]
        public int DeviceWidth { get; set; } = 640;

        [DataMember]
        public int DeviceHeight { get; set; } = 480;

        [DataMember]
        public short DeviceBPP { get; set; } = 24;

        /// <summary>
        /// No initializer, so it is null until a frame is stored.
        /// </summary>
        [DataMember]
        public byte[] imageData { get; set; }
    }

    /// <summary>
    /// Carries no fields; posting the operation itself is the request.
    /// </summary>
    [DataContract]
    public class DeviceRequestMessage
    {
    }

    [DataContract]
    public class DeviceResponseMessage
    {
        public DeviceResponseMessage()
        {
        }

        /// <summary>
        /// Stores the given array reference as it is; no copy is made.
        /// </summary>
        public DeviceResponseMessage(string[] devices, string current)
        {
            Devices = devices;
            CurrentDevice = current;
        }

        [DataMember]
        public string CurrentDevice { get; set; }

        [DataMember]
        public string[] Devices { get; set; }
    }

    /// <summary>The settings to open the camera with; -1 keeps a setting as it is.</summary>
    [DataContract]
    public class ConfigureCameraMessage
    {
        /// <summary>
        /// Plain ints default to 0, so a message with nothing set asks for device 0 at 0x0; each
        /// setting to keep must be set to -1.
        /// </summary>
        [DataMember]
        public int DeviceNumber { get; set; }

        [DataMember]
        public int DeviceWidth { get; set; }

        [DataMember]
        public int DeviceHeight { get; set; }

        [DataMember]
        public short DeviceBitsPerPixel { get; set; }
    }

    public class CoroBotCameraOperations : PortSet<DsspDefaultLookup, DsspDefaultDrop, Get, HttpGet, Replace, Subscribe, DeviceRequest, ConfigureCamera>
    {
    }

    public class Get : Get<GetRequestType, PortSet<CoroBotCameraState, Fault>>
    {
    }

    public class Replace : Replace<CoroBotCameraState, PortSet<DefaultReplaceResponseType, Fault>>
    {
    }

    public class Subscribe : Subscribe<SubscribeRequestType, PortSet<SubscribeResponseType, Fault>>
    {
    }

    public class DeviceRequest : Submit<DeviceRequestMessage, PortSet<DeviceResponseMessage, Fault>>
    {
    }

    public class ConfigureCamera : Submit<ConfigureCameraMessage, PortSet<DefaultSubmitResponseType, Fault>>
    {
    }
}
