using System;
using System.Collections.Generic;
using System.Net;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.DsspHttp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using NorvoVo.Robotics.Services.CoroBotUIPanels;

namespace NorvoVo.Robotics.Services.CoroBotUI
{
    /// <summary>
    /// The service's operations, and the window events that connect to and disconnect from the robot's services.
    /// </summary>
    public partial class CoroBotUIService : DsspServiceBase
    {
        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public IEnumerator<ITask> GetHandler(Get get)
        {
            get.ResponsePort.Post(_state);
            yield break;
        }

        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public IEnumerator<ITask> HttpGetHandler(HttpGet httpGet)
        {
            httpGet.ResponsePort.Post(new HttpResponseType(HttpStatusCode.OK, _state, _transform));
            yield break;
        }

        private IEnumerator<ITask> OnLoadHandler(OnLoad onLoad)
        {
            m_mainUIForm = onLoad.MainUI;
            LogInfo("Form loaded");
            // Not waited for, so that a joystick that never answers holds up no window event.
            Activate(SubscribeToJoystick());
            yield break;
        }

        /// <summary>
        /// Starts connecting: the connect timers query the directory of the given node for each service until it
        /// is found.
        /// </summary>
        private IEnumerator<ITask> OnConnectHandler(OnConnect onConnect)
        {
            LogInfo("Connecting to " + onConnect.Service);
            serviceToConnect = onConnect.Service;
            connectTo = true;
            disconnectFrom = false;
            yield break;
        }

        /// <summary>
        /// Stops connecting and lets go of every service; each one reports itself disconnected to the window, so
        /// that the window goes back to disconnected once all have.
        /// </summary>
        private IEnumerator<ITask> OnDisconnectHandler(OnDisconnect onDisconnect)
        {
            LogInfo("Disconnecting from " + serviceToConnect);
            connectTo = false;
            disconnectFrom = true;
            SpawnIterator<OnDisconnect>(onDisconnect, DisconnectFromDriveService);
            SpawnIterator<OnDisconnect>(onDisconnect, DisconnectFromArmService);
            SpawnIterator<OnDisconnect>(onDisconnect, DisconnectFromIKArmService);
            DisconnectFromIRService(onDisconnect);
            DisconnectFromBattService(onDisconnect);
            DisconnectFromGripForceService(onDisconnect);
            _cameraPort = null;
            WinFormsServicePort.FormInvoke(CameraServiceDisconnected);
            yield break;
        }

        private IEnumerator<ITask> DisconnectFromArmService(OnDisconnect onDisconnect)
        {
            if (_armUnsubscribe != null)
            {
                _armUnsubscribe.Post(new Shutdown());
                _armUnsubscribe = null;
            }
            _armPort = null;
            WinFormsServicePort.FormInvoke(ArmServiceDisconnected);
            yield break;
        }

        private IEnumerator<ITask> DisconnectFromIKArmService(OnDisconnect onDisconnect)
        {
            _ikarmPort = null;
            WinFormsServicePort.FormInvoke(IKArmServiceDisconnected);
            yield break;
        }

        private void DisconnectFromIRService(OnDisconnect onDisconnect)
        {
            if (_irUnsubscribe != null)
            {
                _irUnsubscribe.Post(new Shutdown());
                _irUnsubscribe = null;
            }
            _irPort = null;
            WinFormsServicePort.FormInvoke(IRServiceDisconnected);
        }

        private void DisconnectFromBattService(OnDisconnect onDisconnect)
        {
            if (_battUnsubscribe != null)
            {
                _battUnsubscribe.Post(new Shutdown());
                _battUnsubscribe = null;
            }
            _battPort = null;
            WinFormsServicePort.FormInvoke(BattServiceDisconnected);
        }

        private void DisconnectFromGripForceService(OnDisconnect onDisconnect)
        {
            if (_gripForceUnsubscribe != null)
            {
                _gripForceUnsubscribe.Post(new Shutdown());
                _gripForceUnsubscribe = null;
            }
            _gripForcePort = null;
            WinFormsServicePort.FormInvoke(GripForceServiceDisconnected);
        }
    }
}
