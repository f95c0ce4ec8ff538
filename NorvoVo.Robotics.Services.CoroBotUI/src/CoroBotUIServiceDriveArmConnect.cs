/*
 * Part of the CoroBotUI service that ties the form to its partner services. It polls the camera on
 * a timer, turns joystick vectors into drive commands, and forwards demo and arm timer ticks to
 * ports. It also binds the drive, arm and IK arm services once directory queries find them, and
 * closes the form on teardown. When a partner's state or subscription arrives, the handlers check
 * m_mainUIForm.connectionState. If the user is disconnecting, they spawn the matching disconnect
 * iterator; otherwise they enable the form's controls through FormInvoke. Sequence numbers taken
 * from partner state are kept in _state.
 */
using Microsoft.Ccr.Adapters.WinForms;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.DsspHttp;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using Microsoft.Ccr.Core;
using System;
using Microsoft.Dss.Core;
using dssp = Microsoft.Dss.ServiceModel.Dssp;

using drive = NorvoVo.Robotics.Services.CoroBotDrive.Proxy;
using gripforce = NorvoVo.Robotics.Services.CoroBotGripperSensor.Proxy;
using camera = NorvoVo.Robotics.Services.CoroBotCamera.Proxy;
using irsensor = NorvoVo.Robotics.Services.CoroBotIR.Proxy;
using joystick = Microsoft.Robotics.Services.GameController.Proxy;
using battery = NorvoVo.Robotics.Services.CoroBotBattery.Proxy;

using System.Windows;
using System.Windows.Forms;
using NorvoVo.Robotics.Services.CoroBotUIPanels;
using W3C.Soap;


namespace NorvoVo.Robotics.Services.CoroBotUI
{
    /// <summary>
    /// Implementation class for CoroBotUI service.
    /// </summary>
    public partial class CoroBotUIService : DsspServiceBase
    {
         #region Handlers

        /// <summary>
        /// On a timer tick, if no camera port has been bound yet, the tick does nothing: no request
        /// is posted and no response handler is set up.
        /// </summary>
        protected void CameraTimerHandler(DateTime signal)
        {
            // Update the display but not too often!
            if (_cameraPort != null)
            {
                // The camera is polled with a Get on each timer tick; the frame is shown, and either
                // answer arms the next tick.
                NorvoVo.Robotics.Services.CoroBotCamera.Proxy.Get cameraGetRequest = new NorvoVo.Robotics.Services.CoroBotCamera.Proxy.Get(new GetRequestType());
                _cameraPort.Post(cameraGetRequest);
                // Arbiter.Choice is a one-shot receiver, so exactly one of the two handlers runs
                // for this request, and then it is removed.
                base.Activate(Arbiter.Choice(
                    cameraGetRequest.ResponsePort,
                    RequestSnapshotSuccess,
                    RequestSnapshotFail
                ));
            }
        }


        /// <summary>
        /// Handles unsubscribing from partner services and shuts down service
        /// </summary>
        /// <param name="drop"></param>
        [ServiceHandler(ServiceHandlerBehavior.Teardown)]
        private void DropHandler(DsspDefaultDrop drop)
        {
            /// close dev studio form
            if (m_mainUIForm != null)
            {
                // Invoke on form's thread so we can close it.
                MainUI closeThisMainUIForm = m_mainUIForm;
                // The field is cleared before Close so that OnClosedHandler, which compares
                // m_mainUIForm with the form that closed, sees a mismatch and returns instead of
                // posting a second drop.
                m_mainUIForm = null;
                // Close has to run on the form's own thread, and FormInvoke marshals it there. The
                // local copy is captured because the field is already null when the delegate runs.
                base.WinFormsServicePort.FormInvoke(
                  delegate()
                   {
                      closeThisMainUIForm.Close();
                   });
            }

            // default handling
            base.DefaultDropHandler(drop);
        }

        #endregion 
        //-------------------------
        // Joystick Management
        //-------------------------
        #region Joystick Management

        private Choice SubscribeToJoystick()
        {
            // The subscribe request is posted at once, but the returned Choice must be activated
            // by the caller for the fault to be logged. Notifications then arrive on
            // _gameControllerNotify.
            return Arbiter.Choice(
                _gameControllerPort.Subscribe(_gameControllerNotify),
                delegate(SubscribeResponseType response)
                {
                    // Nothing to do.  
                },
                delegate(Fault fault)
                {
                    LogError(fault);
                });
        }

        /// <summary>
        /// This converts from a joystick vector to a tuple of translation, rotation
        /// </summary>
        /// <param name="joyX"></param>
        /// <param name="joyY"></param>
        /// <param name="trans"></param>
        /// <param name="rot"></param>
        protected void ConvertJoystickToTranslationRotation(int joyX, int joyY, ref double trans, ref double rot)
        {
            // The vector length is divided by 1000 and capped at 1.0. For example, (300, 400)
            // gives 0.5, and (600, 800) or larger gives 1.0.
            double magnitude = Math.Sqrt((double)(joyX * joyX + joyY * joyY)) / 1000.0;
            if (magnitude > 1.0)
            {
                magnitude = 1.0;
            }
            // Y is negated and the angle is turned by a quarter circle, so that pushing forward
            // means driving forward. For example, (0, -1000) gives atan2(1000, 0) - π/2 = 0, so
            // trans = 1 and rot = 0. For (0, 1000) the angle is -π, so trans = -1.
            double angle = Math.Atan2((double)(-joyY), (double)joyX) - Math.PI / 2;
            trans = magnitude * Math.Cos(angle);
            rot = magnitude * Math.Sin(angle);

            // Cases that lie on an axis overwrite the trig results, because cos(-π/2) and sin(-π)
            // are not exactly zero. A centred stick gives exactly 0, 0. A pure Y push keeps only
            // translation.
            if (joyX == 0)
            {
                if (joyY == 0)
                {
                    trans = 0.0;
                    rot = 0.0;
                }
                else
                {
                    rot = 0.0;
                }
            }
            else if (joyY == 0)
            {
                trans = 0.0;
                // When the stick is pushed purely sideways, rotation is taken straight from X. For
                // example, joyX = 500 gives rot = -0.5 and trans = 0.
                rot = -joyX / 1000.0;
            }
        }
        #endregion

        #region GUI Event Handlers

        public void OnClosedHandler(OnClosed onClosed)
        {
            // don't handle if the form is being closed by DssForm.Dispose()
            if (m_mainUIForm != onClosed.MainUI)
                return;

            // The drop posted here is handled by DropHandler on this service. Any exception from
            // posting or from shutting down the control panel is swallowed, so the close event
            // still completes.
            try {
                LogInfo("Form Closed");
                // send drop gesture
                _mainPort.Post(new DsspDefaultDrop(DropRequestType.Instance));
                // shut down dev studio ControlPanelForm
                base.ControlPanelPort.Shutdown();
            }
            catch {}
        }
        #endregion

        #region Demo controllers
        /// <summary>
        /// Kicks off the demo controller
        /// </summary>
        /// <param name="time"></param>
        private void DemoArmControllerTimer(DateTime time)
        {
            // These timer callbacks only forward the tick's time to a port. The controller work
            // runs in whichever receiver is activated on that port.
            _demoArmControllerTimerPort.Post(time);
        }

        /// <summary>
        /// Kicks of the demo controller
        /// </summary>
        /// <param name="time"></param>
        private void DemoArmControllerTimerHandler(DateTime time)
        {
            // Posts to the same port as DemoArmControllerTimer, so a tick from either one reaches
            // the same receiver.
            _demoArmControllerTimerPort.Post(time);
        }

        /// <summary>
        /// Kicks off the demo controller
        /// </summary>
        /// <param name="time"></param>
        private void DemoControllerTimer(DateTime time)
        {
            _demoControllerTimerPort.Post(time);
        }

        /// <summary>
        /// Fires off the arm control tick
        /// </summary>
        /// <param name="time"></param>
        private void ArmControlTimer(DateTime time)
        {
            // Arm control ticks go to _armControltimerPort, which is separate from both demo
            // ports.
            _armControltimerPort.Post(time);
        }
        #endregion

        #region Driver and Arm Management
        /// <summary>
        /// Handles successful drive service subscription
        /// </summary>
        /// <param name="response"></param>
        private void DriveQueryResponseHandler(Microsoft.Dss.Services.Directory.QueryResponseType response)
        {
            // Only the first record of the directory query is used, so the response is expected to
            // hold at least one matching service.
            ServiceInfoType serviceInfo = response.RecordList[0];
            // ServiceForwarder builds an operations port aimed at the service URI found in the
            // record. The state is then requested through that port.
            _drivePort= ServiceForwarder<drive.CoroBotDriveOperations>(serviceInfo.Service);

            drive.Get driveGet = new drive.Get(new GetRequestType());
            _drivePort.Post(driveGet);

            base.Activate(Arbiter.Choice(
                driveGet.ResponsePort,
                delegate(drive.CoroBotDriveState driveState)
                {
                    LogInfo("Opened Drive successfully.");
                    // The drive's current InSequenceNumber is recorded in
                    // _state.LastSetMotorSequenceNumber for this connection.
                    _state.LastSetMotorSequenceNumber = driveState.InSequenceNumber;
                    // If the user chose to disconnect while the query or Get was in flight, the
                    // new connection is torn down at once instead of enabling the drive display.
                    if (m_mainUIForm.connectionState == MainUI.ConnectionState.UI_DISCONNECTED ||
                        m_mainUIForm.connectionState == MainUI.ConnectionState.UI_DISCONNECTING)
                    {
                        SpawnIterator<OnDisconnect>(null, DisconnectFromDriveService);
                    }
                    else
                    {
                        // Form updates must happen on the UI thread, so connection status and
                        // display enabling go through FormInvoke.
                        base.WinFormsServicePort.FormInvoke(
                            delegate()
                            {
                                m_mainUIForm.SetDriveServiceConnected(true);
                                m_mainUIForm.EnableDriveDisplay(true);
                            }
                        );
                    }
                },
                delegate(Fault f)
                {
                    LogError("Unable to get Drive current state");
                    LogError(f);
                }
            ));

        }

        private static void DriveQueryFault(Fault fault)
        {
        }

        /// <summary>
        /// Runs the same steps as the inline success delegate in DriveQueryResponseHandler: it
        /// records the sequence number, then either disconnects or enables the drive display.
        /// </summary>
        private void SuccessfulDriveGet(drive.CoroBotDriveState driveState)
        {
            LogInfo("Opened Drive successfully.");
            _state.LastSetMotorSequenceNumber = driveState.InSequenceNumber;
            if (m_mainUIForm.connectionState == MainUI.ConnectionState.UI_DISCONNECTED ||
                m_mainUIForm.connectionState == MainUI.ConnectionState.UI_DISCONNECTING)
            {
                SpawnIterator<OnDisconnect>(null, DisconnectFromDriveService);
            }
            else
            {
                base.WinFormsServicePort.FormInvoke(
                    delegate()
                    {
                        m_mainUIForm.SetDriveServiceConnected(true);
                        m_mainUIForm.EnableDriveDisplay(true);
                    }
                );
            }

        }

        /// <summary>
        /// Logs both a message and the fault itself. No connection state on the form is changed.
        /// </summary>
        private void FailureDriveGet(Fault f)
        {
            LogError("Unable to get Drive current state");
            LogError(f);
        }


        /// <summary>
        /// When the arm service is discovered, create an arm object.  
        /// Must be done this way because we use multiple partners and
        /// device directory allows us to not require the services 
        /// to be present on launch.
        /// </summary>
        /// <param name="response">the query response when we find the arm service</param>
        private void ArmQueryResponseHandler(Microsoft.Dss.Services.Directory.QueryResponseType response)
        {
            // As with the drive, the first directory record decides which arm service is used.
            ServiceInfoType serviceInfo = response.RecordList[0];
            _armPort = ServiceForwarder<NorvoVo.Robotics.Services.CoroBotArm.Proxy.CoroBotArmOperations>(serviceInfo.Service);

            // The arm sequence count is reset to zero for each newly bound arm service.
            _state.LastArmSequenceNumber = 0;

            NorvoVo.Robotics.Services.CoroBotArm.Proxy.Subscribe subRequest = 
                            new NorvoVo.Robotics.Services.CoroBotArm.Proxy.Subscribe(new SubscribeRequestType());
            // Each subscription gets a fresh shutdown port for unsubscribing. It is set back to
            // null when the subscription fails.
            _armUnsubscribe = new Port<Shutdown>();
            subRequest.NotificationPort = _armNotify;
            subRequest.NotificationShutdownPort = _armUnsubscribe;
            _armPort.Post(subRequest);
            
            base.Activate(
                Arbiter.Choice(
                    subRequest.ResponsePort,
                    ArmNotifySuccess,
                    delegate(Fault f)
                    {
                        LogError("Subscription to Arm service failed");
                        LogError(f);
                        _armUnsubscribe = null;
                    }
                )
            );
        }

        private static void ArmQueryFault(Fault fault)
        {
        }

        private void ArmNotifySuccess(Microsoft.Dss.ServiceModel.Dssp.SubscribeResponseType resp)
        {
            LogInfo("Subscribed to Arm service successfully");
            // The flag makes sure the persistent receiver on _armNotify is activated only once,
            // even if a later reconnect subscribes again. Without it, every Replace would be
            // handled once per successful subscription.
            if (!armNotifyReceiving)
            {
                armNotifyReceiving = true;
                // Subscribe to future replacements.
                Activate(Arbiter.Receive<NorvoVo.Robotics.Services.CoroBotArm.Proxy.Replace>(true, _armNotify, NotifyArmUpdateJointsHandler));
            }
            // As with the drive, a disconnect requested while subscribing makes this handler spawn
            // DisconnectFromArmService instead of enabling arm controls.
            if (m_mainUIForm.connectionState == MainUI.ConnectionState.UI_DISCONNECTED ||
                m_mainUIForm.connectionState == MainUI.ConnectionState.UI_DISCONNECTING)
            {
                SpawnIterator<OnDisconnect>(null, DisconnectFromArmService);
            }
            else
            {
                base.WinFormsServicePort.FormInvoke(
                    delegate()
                    {
                        m_mainUIForm.SetArmServiceConnected(true);
                        m_mainUIForm.EnableArmDisplay(true);
                    }
                );
            }
        }

        /// <summary>
        /// Does the same work as the inline fault delegate in ArmQueryResponseHandler: it logs the
        /// fault and clears _armUnsubscribe.
        /// </summary>
        private void ArmNotifyFailure(Fault f)
        {
            LogError("Subscription to Arm service failed");
            LogError(f);
            _armUnsubscribe = null;
        }

        /// <summary>
        /// Calls the form directly, without FormInvoke, so callers must already be on the form's
        /// thread.
        /// </summary>
        private void EnableArmControls()
        {
            m_mainUIForm.SetArmServiceConnected(true);
            m_mainUIForm.EnableArmDisplay(true);
        }

        /// <summary>
        /// Handles successful IK arm service query; note request
        /// </summary>
        /// <param name="response"></param>
        private void IKArmQueryResponseHandler(Microsoft.Dss.Services.Directory.QueryResponseType response)
        {
            // The IK arm is bound the same way as the drive: through the first directory record,
            // followed by a Get for its current state.
            ServiceInfoType serviceInfo = response.RecordList[0];
            _ikarmPort = ServiceForwarder<NorvoVo.Robotics.Services.QuaveZa.Proxy.QuaveZaOperations>(serviceInfo.Service);
            
            // Get current state
            NorvoVo.Robotics.Services.QuaveZa.Proxy.Get ikarmGet = new NorvoVo.Robotics.Services.QuaveZa.Proxy.Get(new GetRequestType());
            _ikarmPort.Post(ikarmGet);

            base.Activate(Arbiter.Choice(
                ikarmGet.ResponsePort,
                delegate(NorvoVo.Robotics.Services.QuaveZa.Proxy.QuaveZaState ikarmState)
                {
                    LogInfo("Opened IK arm successfully.");
                    // The IK arm's InSequenceNumber becomes _state.LastIKArmMoveSequenceNumber.
                    _state.LastIKArmMoveSequenceNumber = ikarmState.InSequenceNumber;
                    if (m_mainUIForm.connectionState == MainUI.ConnectionState.UI_DISCONNECTED ||
                        m_mainUIForm.connectionState == MainUI.ConnectionState.UI_DISCONNECTING)
                    {
                        SpawnIterator<OnDisconnect>(null, DisconnectFromIKArmService);
                    }
                    else
                    {
                        base.WinFormsServicePort.FormInvoke(
                            delegate()
                            {
                                // Unlike the drive and arm paths, only the connection flag is set
                                // here; no display is enabled.
                                m_mainUIForm.SetIKArmServiceConnected(true);
                            }
                        );
                    }
                },
                delegate(Fault f)
                {
                    LogError("Unable to get Ik Arm current state");
                    LogError(f);
                }
            ));
        }

        private static void IKArmQueryFault(Fault fault)
        {
        }

        private void IKArmConnectTimerHandler(DateTime ps)
        {
            // Forwards the tick to _ikArmConnectTimerPort, where the IK arm connection receiver
            // picks it up.
            _ikArmConnectTimerPort.Post(ps);
        }

        /// <summary>
        /// Does the same work as the inline success delegate in IKArmQueryResponseHandler.
        /// </summary>
        private void SuccessfulIKArmGet(NorvoVo.Robotics.Services.QuaveZa.Proxy.QuaveZaState ikarmState)
        {
            LogInfo("Opened IK arm successfully.");
            _state.LastIKArmMoveSequenceNumber = ikarmState.InSequenceNumber;
            if (m_mainUIForm.connectionState == MainUI.ConnectionState.UI_DISCONNECTED ||
                m_mainUIForm.connectionState == MainUI.ConnectionState.UI_DISCONNECTING)
            {
                SpawnIterator<OnDisconnect>(null, DisconnectFromIKArmService);
            }
            else
            {
                base.WinFormsServicePort.FormInvoke(
                    delegate()
                    {
                        m_mainUIForm.SetIKArmServiceConnected(true);
                    }
                );
            }
        }

        /// <summary>
        /// Logs the failed IK arm Get and leaves the form's IK arm connection flag unchanged.
        /// </summary>
        private void FailureIKArmGet(Fault f)
        {
            LogError("Unable to get Ik Arm current state");
            LogError(f);
        }

        #endregion
    }
}
