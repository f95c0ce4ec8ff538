/*
 * Checks the camera service on the shared robot node: frames come back as JPEG bytes in the state
 * from Get or as the body of an HTTP GET, and their decoded size shows the resolution the camera
 * was opened with. ConfigureCamera reopens it with new settings or faults without changing
 * anything.
 */
using System.Drawing;
using System.IO;
using System.Net.Http;
using Microsoft.Dss.ServiceModel.Dssp;
using W3C.Soap;
using Xunit;
using camera = NorvoVo.Robotics.Services.CoroBotCamera.Proxy;

namespace CoroBot.Tests
{
    [Collection("robot")]
    public class CameraTests
    {
        private readonly camera.CoroBotCameraOperations _camera = Robot.Forwarder<camera.CoroBotCameraOperations>("/corobotcamera");

        /// <summary>
        /// Decodes the state's image bytes to read the frame's actual size rather than trusting
        /// stated settings.
        /// </summary>
        private Size FrameSize()
        {
            camera.CoroBotCameraState state = (camera.CoroBotCameraState)Host.Call(_camera, new camera.Get());
            using (Image frame = Image.FromStream(new MemoryStream(state.imageData)))
                return frame.Size;
        }

        private object Configure(int device, int width, int height, short bitsPerPixel)
        {
            return Host.Call(_camera, new camera.ConfigureCamera(new camera.ConfigureCameraMessage
            {
                DeviceNumber = device, DeviceWidth = width, DeviceHeight = height, DeviceBitsPerPixel = bitsPerPixel
            }));
        }

        [Fact]
        public void GetReturnsAJpegFrameOfTheOpenedSize()
        {
            Assert.Equal(new Size(640, 480), FrameSize());
        }

        [Fact]
        public void HttpGetAnswersWithAJpegImage()
        {
            // Reads the response directly to check its content type and decode the body as an
            // image.
            using (HttpClient client = new HttpClient())
            {
                HttpResponseMessage response = client.GetAsync("http://127.0.0.1:" + Robot.Port + "/corobotcamera").Result;
                Assert.Equal("image/jpeg", response.Content.Headers.ContentType.MediaType);
                using (Image frame = Image.FromStream(response.Content.ReadAsStreamAsync().Result))
                    Assert.Equal(640, frame.Width);
            }
        }

        [Fact]
        public void DeviceRequestListsTheDevices()
        {
            camera.DeviceResponseMessage devices = (camera.DeviceResponseMessage)Host.Call(_camera, new camera.DeviceRequest(new camera.DeviceRequestMessage()));
            Assert.Equal(new[] { "Stand-in camera" }, devices.Devices);
            Assert.Equal("Stand-in camera", devices.CurrentDevice);
        }

        [Fact]
        public void ConfigureCameraReopensWithTheGivenSettingsAndRefusesBadOnes()
        {
            // -1 for device and bit depth is accepted alongside a new size.
            Assert.IsType<DefaultSubmitResponseType>(Configure(-1, 320, 240, -1));
            Assert.Equal(new Size(320, 240), FrameSize());
            // An 8-bit depth and device number 3 are each refused, and the frame stays at the
            // 320×240 set above.
            Assert.IsType<Fault>(Configure(-1, 640, 480, 8));
            Assert.IsType<Fault>(Configure(3, 640, 480, 24));
            Assert.Equal(new Size(320, 240), FrameSize());
            // Reopens at 640×480, 24 bits, which other tests in the shared collection expect.
            Assert.IsType<DefaultSubmitResponseType>(Configure(0, 640, 480, 24));
        }

        [Fact]
        public void ReplaceIsAcknowledgedAndSubscribeRefused()
        {
            Assert.IsType<DefaultReplaceResponseType>(Host.Call(_camera, new camera.Replace(new camera.CoroBotCameraState())));
            Assert.IsType<Fault>(Host.Call(_camera, new camera.Subscribe(), new camera.CoroBotCameraOperations()));
        }
    }
}
