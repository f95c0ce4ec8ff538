using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.DsspHttp;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using W3C.Soap;
using SimEngine = Microsoft.Robotics.Simulation.Engine;
using camera = NorvoVo.Robotics.Services.CoroBotCamera.Proxy;
using NorvoVo.ClassPack;

namespace NorvoVo.Robotics.Simulation.Services.CoroBotCamera
{
    /// <summary>
    /// CoroBot Simulated Camera Service: the CoroBotCamera contract for the camera entity it is partnered with, so
    /// that the control panel finds it as it finds the robot's webcam. Each frame is captured from the entity.
    /// </summary>
    [DisplayName("CoroBot Simulated Camera")]
    [Description("The current image from the simulated CoroBot's camera")]
    [Contract(Contract.Identifier)]
    [AlternateContract(camera.Contract.Identifier)]
    public class CoroBotSimulatedCameraService : DsspServiceBase
    {
        /// <summary>
        /// The camera entity in the simulation, partnered by name.
        /// </summary>
        private SimEngine.CameraEntity _entity = null;

        /// <summary>
        /// Notification target for communicating with the Simulation Engine.
        /// </summary>
        private SimEngine.SimulationEnginePort _notificationTarget = null;

        [ServicePort("/SimulatedCamera", AllowMultipleInstances = true)]
        private camera.CoroBotCameraOperations _mainPort = new camera.CoroBotCameraOperations();

        private camera.CoroBotCameraState _state = new camera.CoroBotCameraState();

        public CoroBotSimulatedCameraService(DsspServiceCreationPort creationPort) :
                base(creationPort)
        {
            LicenseChecker.Check();
        }

        /// <summary>
        /// Service Start: the handlers are served once the camera entity is inserted.
        /// </summary>
        protected override void Start()
        {
            _notificationTarget = new SimEngine.SimulationEnginePort();
            SimEngine.SimulationEngine.GlobalInstancePort.Subscribe(ServiceInfo.PartnerList, _notificationTarget);

            Activate(Arbiter.Interleave(
                new TeardownReceiverGroup(
                    Arbiter.Receive<SimEngine.InsertSimulationEntity>(false, _notificationTarget, InsertEntityNotificationHandlerFirstTime),
                    Arbiter.Receive<DsspDefaultDrop>(false, _mainPort, DefaultDropHandler)
                ),
                new ExclusiveReceiverGroup(),
                new ConcurrentReceiverGroup()
                ));
        }

        private void InsertEntityNotificationHandlerFirstTime(SimEngine.InsertSimulationEntity ins)
        {
            InsertEntityNotificationHandler(ins);
            base.Start();

            MainPortInterleave.CombineWith(new Interleave(
                new TeardownReceiverGroup(),
                new ExclusiveReceiverGroup(
                    Arbiter.Receive<SimEngine.InsertSimulationEntity>(true, _notificationTarget, InsertEntityNotificationHandler),
                    Arbiter.Receive<SimEngine.DeleteSimulationEntity>(true, _notificationTarget, DeleteEntityNotificationHandler)
                ),
                new ConcurrentReceiverGroup()
                ));
        }

        private void InsertEntityNotificationHandler(SimEngine.InsertSimulationEntity ins)
        {
            _entity = (SimEngine.CameraEntity)ins.Body;
            _entity.ServiceContract = Contract.Identifier;

            // The one device is the entity's view.
            _state.DeviceName = _entity.State.Name;
            _state.DeviceNumber = 0;
            _state.DeviceWidth = _entity.ViewSizeX;
            _state.DeviceHeight = _entity.ViewSizeY;
            _state.DeviceBPP = 24;
        }

        private void DeleteEntityNotificationHandler(SimEngine.DeleteSimulationEntity del)
        {
            _entity = null;
            _mainPort.Post(DsspDefaultDrop.Instance);
        }

        /// <summary>
        /// The state with a new frame (JPEG) from the camera entity.
        /// </summary>
        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public virtual IEnumerator<ITask> GetHandler(camera.Get get)
        {
            Port<byte[]> frame = new Port<byte[]>();
            _entity.CaptureScene(ImageFormat.Jpeg, frame);
            yield return Arbiter.Receive(false, frame, delegate(byte[] image)
            {
                _state.imageData = image;
            });
            get.ResponsePort.Post(_state);
        }

        /// <summary>
        /// A browser gets a new frame as a JPEG image, as from the robot's webcam.
        /// </summary>
        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public virtual IEnumerator<ITask> HttpGetHandler(HttpGet httpGet)
        {
            Port<byte[]> frame = new Port<byte[]>();
            _entity.CaptureScene(ImageFormat.Jpeg, frame);
            byte[] image = null;
            yield return Arbiter.Receive(false, frame, delegate(byte[] captured) { image = captured; });

            HttpListenerResponse response = httpGet.Body.Context.Response;
            response.StatusCode = (int)HttpStatusCode.OK;
            response.ContentType = "image/jpeg";
            response.Headers.Set(HttpResponseHeader.CacheControl, "No-cache");
            try
            {
                response.OutputStream.Write(image, 0, image.Length);
                response.OutputStream.Close();
            }
            catch (HttpListenerException)
            {
            }
        }

        /// <summary>
        /// The one device: the camera entity's view.
        /// </summary>
        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public IEnumerator<ITask> DeviceRequestHandler(camera.DeviceRequest request)
        {
            request.ResponsePort.Post(new camera.DeviceResponseMessage { Devices = new string[] { _state.DeviceName }, CurrentDevice = _state.DeviceName });
            yield break;
        }

        /// <summary>
        /// The simulated camera's view is set by its entity, so the settings are acknowledged and kept as they are.
        /// </summary>
        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public IEnumerator<ITask> ConfigureCameraHandler(camera.ConfigureCamera configure)
        {
            configure.ResponsePort.Post(DefaultSubmitResponseType.Instance);
            yield break;
        }
    }
}
