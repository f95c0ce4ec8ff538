/*
 * Exposes a single camera as a DSS service. Start opens a capture with the device settings held in
 * state. Get and HttpGet each grab one frame, encode it as JPEG, and return it either inside the
 * state object or as the HTTP response body. DeviceRequest opens device 0 if no capture exists and
 * reports the device list. ConfigureCamera swaps in a new capture and writes the settings to state
 * only after it opens. Every handler except Subscribe is exclusive, so the shared cam field and
 * state are never touched by two handlers at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.ComponentModel;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.Core.DsspHttp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using W3C.Soap;
using System.Drawing;
using SnapShot;
using System.Drawing.Imaging;
namespace NorvoVo.Robotics.Services.CoroBotCamera
{
	[Contract("http://www.norvovo.com/2007/05/corobotcamera.html")]
	[DisplayName("CoroBot Camera")]
	[Description("The CoroBotCamera Service allows the current image from the CoroBot's camera to be retrieved")]
	public class CoroBotCameraService : DsspServiceBase
	{
		// service state
		private CoroBotCameraState _state = new CoroBotCameraState();
		[ServicePort("/corobotcamera", AllowMultipleInstances = false)]
		private CoroBotCameraOperations _mainPort = new CoroBotCameraOperations();
		public CoroBotCameraService(DsspServiceCreationPort creationPort)
			: base(creationPort)
		{
		}
		//capture objext
		private Capture cam;
		// service start
		protected override void Start()
		{
			// Creating the capture before base.Start activates the handlers means the first Get
			// already has a device to read from.
			cam = new Capture(_state.DeviceNumber, _state.DeviceWidth, _state.DeviceHeight, _state.DeviceBPP);
			base.Start();
		}
        //handlers
		[ServiceHandler(ServiceHandlerBehavior.Exclusive)]
		public virtual IEnumerator<ITask> GetHandler(Get get)
		{
            // Get the image
			if (cam != null)
			{
                Bitmap image = cam.Click();
                MemoryStream ms = new MemoryStream();
                try
                {
                    image.Save(ms,ImageFormat.Jpeg);
                }
                catch (System.Runtime.InteropServices.ExternalException)
                {
                    // If the JPEG encode fails, the requester gets a fault instead of a frame.
                    get.ResponsePort.Post(new Fault());
                    yield break;
                }
                // The frame bytes are stored in the shared state object, which is then posted
                // itself, so each Get overwrites the previous frame.
                _state.imageData = ms.ToArray();
                get.ResponsePort.Post(_state);
            }
            else
            {
                // cam is null after a failed ConfigureCamera or DeviceRequest, and stays null
                // until one of them later succeeds.
                get.ResponsePort.Post(new Fault());
            }
            yield break;
		}

        // http get handler
        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public virtual IEnumerator<ITask> HttpGetHandler(HttpGet get)
        {
            HttpListenerRequest request = get.Body.Context.Request;
            HttpListenerResponse response = get.Body.Context.Response;
            // With no capture open (a failed ConfigureCamera), the request faults as Get does.
            if (cam == null)
            {
                // The fault is posted before any header is set.
                get.ResponsePort.Post(new Fault());
                yield break;
            }
            response.StatusCode = (int)System.Net.HttpStatusCode.OK;
            response.ContentType = "image/jpeg";
            // Chunked transfer is used because the JPEG length is unknown until encoding finishes.
            response.SendChunked = true;
            response.Headers.Set(HttpResponseHeader.CacheControl, "No-cache");
            Stream writer = response.OutputStream;
            // get the image
            Bitmap image = cam.Click();
            try
            {
                image.Save(writer, ImageFormat.Jpeg);
            }
            catch (System.Runtime.InteropServices.ExternalException)
            {
                // Headers are already set and chunked output may have begun, so a failed encode
                // aborts the response, and the client sees the failure instead of waiting.
                response.Abort();
                yield break;
            }
            // Flush and Close can throw HttpListenerException, for example when the client has
            // already disconnected. The frame is simply dropped in that case.
            try
            {
                response.OutputStream.Flush();
                response.OutputStream.Close();
            }
            catch (HttpListenerException)
            {
            }
            yield break;
        }

        //replace handler
        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public IEnumerator<ITask> ReplaceHandler(Replace replace)
        {
            // Replace is acknowledged without changing any state.
            replace.ResponsePort.Post(DefaultReplaceResponseType.Instance);
            yield break;
        }

        //Subscribe handler
        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public IEnumerator<ITask> SubscribeHandler(Subscribe subscribe)
        {
            // Subscriptions are refused with a logged error and a fault. This handler is
            // concurrent because it reads no shared fields.
            LogError("CoroBotCamera service received Subscribe: CoroBotCamera does not support subscriptions");
            subscribe.ResponsePort.Post(new Fault());
            yield break;
        }

        //device request handler
        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public IEnumerator<ITask> DeviceRequestHandler(DeviceRequest devreq)
        {
            // A capture is opened here only when none exists; otherwise the existing one is
            // reported.
            if (cam == null) //no getting around it now
            {
                try
                {
                    _state.DeviceNumber = 0; //since this is almost always 0 anyway
                    cam = new Capture(_state.DeviceNumber, _state.DeviceWidth, _state.DeviceHeight, _state.DeviceBPP);
                    // This indexes DeviceList at 0. An empty list throws, and the catch turns that
                    // into a fault.
                    devreq.ResponsePort.Post(new DeviceResponseMessage(cam.DeviceList, cam.DeviceList[_state.DeviceNumber]));
                }
                catch (Exception)
                {
                    devreq.ResponsePort.Post(new Fault());
                }
            }
            else
            {
                // The reported name uses _state.DeviceNumber, which ConfigureCamera keeps in step
                // with the open capture.
                devreq.ResponsePort.Post(new DeviceResponseMessage(cam.DeviceList, cam.DeviceList[_state.DeviceNumber]));
            }
            yield break;
        }


        //configure device handler
        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public IEnumerator<ITask> ConfigureCameraHandler(ConfigureCamera conf)
        {
            // The requested configuration is built in locals so that state is untouched unless the
            // new capture opens.
            int DN = this._state.DeviceNumber;
            int DW = this._state.DeviceWidth;
            int DH = this._state.DeviceHeight;
            short DB = this._state.DeviceBPP;
            String DI = this._state.DeviceName;
            //Check for OK BPP
            if ((conf.Body.DeviceBitsPerPixel != -1) && (conf.Body.DeviceBitsPerPixel != 16) && (conf.Body.DeviceBitsPerPixel != 24) && (conf.Body.DeviceBitsPerPixel != 32))
            {
                LogError("CoroBotCamera service received Bad ConfigureCamera message: BitsPerPixel must be 16, 24, or 32.");
                conf.ResponsePort.Post(new Fault());
                yield break;
            }
            if (conf.Body.DeviceNumber != -1)
                DN = conf.Body.DeviceNumber;
            if (conf.Body.DeviceWidth != -1)
                DW = conf.Body.DeviceWidth;
            if (conf.Body.DeviceHeight != -1)
                DH = conf.Body.DeviceHeight;
            if (conf.Body.DeviceBitsPerPixel != -1)
                DB = conf.Body.DeviceBitsPerPixel;
            //can't just grab the array here - that would throw off everything but device number ordering
            if (cam != null)
            {
                try
                {
                    // The requested index is checked against the current device list before
                    // disposing, so a bad DN faults while the old camera keeps running.
                    DI = cam.DeviceList[DN];
                }
                catch (Exception)
                {
                    conf.ResponsePort.Post(new Fault());
                    yield break;
                }
                //grab the corpse here
                cam.Dispose();
                cam = null;
            }
            try
            {
                // From here a failure leaves cam null, because the old capture is already
                // disposed.
                cam = new Capture(DN, DW, DH, DB);
                DI = cam.DeviceList[DN];
                conf.ResponsePort.Post(new DefaultSubmitResponseType());
            }
            catch (Exception)
            {
                // State falls back to defaults: device 0 at 640x480 and 24 bpp. With cam null, Get
                // and HttpGet fault until a later DeviceRequest or ConfigureCamera succeeds.
                _state.DeviceNumber = 0; //since this is almost always 0 anyway
                _state.DeviceWidth = 640;
                _state.DeviceHeight = 480;
                _state.DeviceBPP = 24;
                _state.DeviceName = "Not Yet Loaded";
                conf.ResponsePort.Post(new Fault());
                yield break;
            }
            // copy state over
                _state.DeviceNumber = DN;
                _state.DeviceWidth = DW;
                _state.DeviceHeight = DH;
                _state.DeviceBPP = DB;
                _state.DeviceName = DI;
            yield break;
        }
	}
}
