/*
 * Connects the UI service to sensor services found through directory query responses, then keeps
 * the main form in step with them. For IR, battery and gripper force, it builds a forwarder from
 * the first record and subscribes with a shared notification port and a new shutdown port. On
 * success it activates the notification receiver once, then either marks the form connected or
 * drops the subscription if the UI has left the connecting or connected state. The camera is not
 * subscribed to: the service asks for its device list, fills the form, then starts a snapshot loop
 * driven by one-shot timers posting to _cameraTimerPort. Timer ticks are forwarded to their ports,
 * and the Disconnected helpers switch form displays and connection flags off.
 */
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core;
using Microsoft.Dss.Core.DsspHttp;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using System;
using System.Windows.Forms;
using Microsoft.Dss.Core.Attributes;
using Xml = System.Xml;

using dssphttp=Microsoft.Dss.Core.DsspHttp;




using drive = NorvoVo.Robotics.Services.CoroBotDrive.Proxy;
using arm = NorvoVo.Robotics.Services.CoroBotArm.Proxy;
using ikarm = NorvoVo.Robotics.Services.QuaveZa.Proxy;
using irsensor = NorvoVo.Robotics.Services.CoroBotIR.Proxy;
using batterysensor = NorvoVo.Robotics.Services.CoroBotBattery.Proxy;
using gripperforcesensor = NorvoVo.Robotics.Services.CoroBotGripperSensor.Proxy;
using cbcamera = NorvoVo.Robotics.Services.CoroBotCamera.Proxy;

using NorvoVo.Robotics.Services.CoroBotUIPanels;


namespace NorvoVo.Robotics.Services.CoroBotUI
{
    public partial class CoroBotUIService : DsspServiceBase
    {
        /// <summary>
        /// Uses only RecordList[0], so the response must hold at least one record or the indexing
        /// throws. The method returns right after posting the subscribe; the rest happens in the
        /// Choice handlers.
        /// </summary>
        void ConnectToIRService(Microsoft.Dss.Services.Directory.QueryResponseType response)
        {

            ServiceInfoType service = response.RecordList[0];
            _irPort = ServiceForwarder<irsensor.CoroBotIROperations>(service.Service);

            _state.LastIRSequenceNumber = 0;
            irsensor.Subscribe subscribe = new irsensor.Subscribe(new SubscribeRequestType());

            // A fresh shutdown port per connection is stored in _irUnsubscribe and handed to the
            // subscription as its shutdown port; the fault branch sets it back to null.
            _irUnsubscribe = new Port<Shutdown>();
            subscribe.NotificationPort = _irNotify;
            subscribe.NotificationShutdownPort = _irUnsubscribe;


            // Posting before activating the Choice is fine because the response port queues the
            // reply until a receiver is attached.
            _irPort.Post(subscribe);
            
            // Arbiter.Choice runs exactly one branch, either the subscribe response or the Fault,
            // and then is spent.
            Activate(
                Arbiter.Choice(subscribe.ResponsePort,
                    delegate(SubscribeResponseType resp)
                    {
                        LogInfo("Subscribed to IR service successfully");

                        
                        // _irNotify is reused across connections, so without this flag each
                        // reconnect would add another persistent receiver on the same port.
                        if (!irNotifyReceiving)
                        {
                            irNotifyReceiving = true;
                            // Persistent (true) so every Replace notification is handled, not only
                            // the first.
                            Activate(Arbiter.Receive<irsensor.Replace>(true,
                                _irNotify,
                                NotifyIRUpdateHandler));
                        }

                        // The UI state may change while the subscribe is in flight. If the form is
                        // neither connecting nor connected, the new subscription is torn down at
                        // once instead of being shown.
                        if ((m_mainUIForm.connectionState == MainUI.ConnectionState.UI_CONNECTING) || (m_mainUIForm.connectionState == MainUI.ConnectionState.UI_CONNECTED))
                        {
                            // FormInvoke runs the delegate on the WinForms thread, since this
                            // handler runs on a CCR thread.
                            WinFormsServicePort.FormInvoke(
                                delegate()
                                {
                                    m_mainUIForm.SetIRServiceConnected(true);
                                });                            
                        }
                        else
                        {
                            DisconnectFromIRService(null);
                                
                        }

                    },
                    delegate(W3C.Soap.Fault f)
                    {
                        LogError("Subscription to IR service failed");
                        LogError(f);
                        // A null shutdown port records that no subscription is live for IR.
                        _irUnsubscribe = null;
                    }
                )
            );
        }

        /// <summary>
        /// Fault handler for the IR connect timer; it is intentionally a no-op.
        /// </summary>
        static void IRConnectTimer_Fail(W3C.Soap.Fault fault)
        {
            // Device was not found, don't do anything
        }

        /// <summary>
        /// Forwards the timer tick to _irConnectTimerPort, so whatever receives on that port takes
        /// the next step.
        /// </summary>
        void TransitionAfterIRConnectTimeout(DateTime ps)
        {
            _irConnectTimerPort.Post(ps);
        }

        /// <summary>
        /// Follows the same sequence as ConnectToIRService with the battery ports and flag. On
        /// success it also enables the battery display before setting the connected flag.
        /// </summary>
        void ConnectToBatteryService(Microsoft.Dss.Services.Directory.QueryResponseType response)
        {

            ServiceInfoType service = response.RecordList[0];
            _battPort = ServiceForwarder<batterysensor.CoroBotBatteryOperations>(service.Service);

            _state.LastBattSequenceNumber = 0; 
            batterysensor.Subscribe subscribe = new batterysensor.Subscribe(new SubscribeRequestType());
            _battUnsubscribe = new Port<Shutdown>();
            subscribe.NotificationPort = _battNotify;
            subscribe.NotificationShutdownPort = _battUnsubscribe;


            _battPort.Post(subscribe);
            
            Activate(
                Arbiter.Choice(subscribe.ResponsePort,
                    delegate(SubscribeResponseType resp)
                    {
                        LogInfo("Subscribed to battery service successfully");
          
                        // Guards against stacking a second persistent receiver on _battNotify on
                        // reconnect.
                        if (!battNotifyReceiving)
                        {
                            battNotifyReceiving = true;
                            Activate(Arbiter.Receive<batterysensor.Replace>(true,
                                _battNotify,
                                NotifyBattUpdateHandler));
                        }

                        // Drops the new subscription through DisconnectFromBattService if the UI
                        // stopped connecting while it was pending.
                        if ((m_mainUIForm.connectionState == MainUI.ConnectionState.UI_CONNECTING) || (m_mainUIForm.connectionState == MainUI.ConnectionState.UI_CONNECTED))
                        {
                            WinFormsServicePort.FormInvoke(
                                delegate()
                                {
                                    m_mainUIForm.EnableBatteryDisplay(true);
                                    m_mainUIForm.SetBatteryServiceConnected(true);
                                });
                        }
                        else
                        {
                            DisconnectFromBattService(null);
                        }

                    },
                    delegate(W3C.Soap.Fault f)
                    {
                        LogError("Subscription to battery service failed");
                        LogError(f);
                        _battUnsubscribe = null;
                    }
                )
            );
        }

        static void BattConnectTimer_Fail(W3C.Soap.Fault fault)
        {
            // Device was not found, don't do anything
        }

        void TransitionAfterBattConnectTimeout(DateTime ps)
        {
            _batteryConnectTimerPort.Post(ps);
        }

        /// <summary>
        /// Follows the same sequence as the IR and battery connections, using the gripper force
        /// ports and the gripForceNotifyReceiving flag. On success it enables the gripper sensor
        /// display.
        /// </summary>
        void ConnectToGripForceService(Microsoft.Dss.Services.Directory.QueryResponseType response)
        {

            ServiceInfoType service = response.RecordList[0];
            _gripForcePort = ServiceForwarder<gripperforcesensor.CoroBotGripperSensorOperations>(service.Service);
            
            _state.LastGripperForceSequenceNumber = 0;
            gripperforcesensor.Subscribe subscribe = new gripperforcesensor.Subscribe(new SubscribeRequestType());
            _gripForceUnsubscribe = new Port<Shutdown>();
            subscribe.NotificationPort = _gripForceNotify;
            subscribe.NotificationShutdownPort = _gripForceUnsubscribe;


            _gripForcePort.Post(subscribe);
            
            Activate(
                Arbiter.Choice(subscribe.ResponsePort,
                    delegate(SubscribeResponseType resp)
                    {
                        LogInfo("Subscribed to grip force service successfully");

                        if (!gripForceNotifyReceiving)
                        {
                            gripForceNotifyReceiving = true;
                            Activate(Arbiter.Receive<gripperforcesensor.Replace>(true,
                                _gripForceNotify,
                                NotifyGripperForceUpdateHandler));
                        }

                        if ((m_mainUIForm.connectionState == MainUI.ConnectionState.UI_CONNECTING) || (m_mainUIForm.connectionState == MainUI.ConnectionState.UI_CONNECTED))
                        {
                            WinFormsServicePort.FormInvoke(
                                delegate()
                                {
                                    m_mainUIForm.EnableGripperSensorDisplay(true);
                                    m_mainUIForm.SetGripperServiceConnected(true);
                                });
                        }
                        else
                        {
                            DisconnectFromGripForceService(null);
                        }

                        
                    },
                    delegate(W3C.Soap.Fault f)
                    {
                        LogError("Subscription to grip force service failed");
                        LogError(f);
                        // Nulling the shutdown port marks the gripper force subscription as not
                        // live.
                        _gripForceUnsubscribe = null;
                    }
                )
            );
        }

        static void GripForceConnectTimer_Fail(W3C.Soap.Fault fault)
        {
            // Device was not found, don't do anything
        }

        void TransitionAfterGripForceConnectTimeout(DateTime ps)
        {
            _gripForceConnectTimerPort.Post(ps);
        }

        /// <summary>
        /// The camera is polled rather than subscribed to: one DeviceRequest fetches the device
        /// list and the current device, and only success starts polling.
        /// </summary>
        private void ConnectToCameraService(Microsoft.Dss.Services.Directory.QueryResponseType response)
        {
            ServiceInfoType service = response.RecordList[0];
            this._cameraPort = ServiceForwarder<cbcamera.CoroBotCameraOperations>(service.Service);

            cbcamera.DeviceRequest deviceReq =
                new cbcamera.DeviceRequest();
            deviceReq.Body = new cbcamera.DeviceRequestMessage();
            _cameraPort.Post(deviceReq);

            Activate(Arbiter.Choice(deviceReq.ResponsePort,
                delegate(cbcamera.DeviceResponseMessage devResponse)
                {
                    
                    // Unlike the sensor connections, this does not check the form's connection
                    // state before showing the camera as connected.
                    WinFormsServicePort.FormInvoke(
                        delegate()
                            {

                                m_mainUIForm.EnableCameraDisplay(true);
                                m_mainUIForm.SetCameraServiceConnected(true);
                                m_mainUIForm.UpdateVideoDevices(devResponse.Devices);
                                m_mainUIForm.UpdateCurrentVideoDevice(devResponse.CurrentDevice);
                            });

                    // One-shot 5000 ms timer; its tick goes to _cameraTimerPort, the same port the
                    // snapshot handlers re-arm, which starts the snapshot cycle.
                    Activate(Arbiter.Receive<DateTime>(false, TimeoutPort(5000),
                       delegate(DateTime ps)
                       {
                           _cameraTimerPort.Post(ps);
                       }
                   ));
                    
                },
                delegate(W3C.Soap.Fault fault)
                {
                    LogError("Request for camera device list failed.");
                    

                }
            ));
        }

        static void CameraConnectTimer_Fail(W3C.Soap.Fault fault)
        {
            // Device was not found, don't do anything
        }

        void TransitionAfterCameraConnectTimeout(DateTime ps)
        {
            _cameraConnectTimerPort.Post(ps);
        }

        /// <summary>
        /// Shows the image on the UI thread, then arms a one-shot CAMERA_INTERFRAME_DELAY timer.
        /// Its tick on _cameraTimerPort drives the next request, so the loop continues as long as
        /// each request ends in this handler or RequestSnapshotFail.
        /// </summary>
        void RequestSnapshotSuccess(cbcamera.CoroBotCameraState response)
        {
            WinFormsServicePort.FormInvoke(
                delegate()
                    {
                        m_mainUIForm.UpdateImage(response.imageData);
                    });

            Activate(Arbiter.Receive<DateTime>(false, TimeoutPort(CAMERA_INTERFRAME_DELAY),
                       delegate(DateTime ps)
                       {
                           _cameraTimerPort.Post(ps);
                       }
                   )
            );
        }

        /// <summary>
        /// Re-arms the same timer after logging so a single failed snapshot does not stop the
        /// polling loop.
        /// </summary>
        private void RequestSnapshotFail(W3C.Soap.Fault fault)
        {
            LogError("Request for camera snapshot failed.");

            Activate(Arbiter.Receive<DateTime>(false, TimeoutPort(CAMERA_INTERFRAME_DELAY),
                       delegate(DateTime ps)
                       {
                           _cameraTimerPort.Post(ps);
                       }
            ));

        }

        /// <summary>
        /// Posts the tick straight to _cameraTimerPort with no delay of its own.
        /// </summary>
        void TransitionAfterCameraSnapshotTimeout(DateTime ps)
        {

            _cameraTimerPort.Post(ps);
        }

        /// <summary>
        /// Same forward as TransitionAfterCameraSnapshotTimeout, used for the failed-snapshot case.
        /// </summary>
        void TransitionAfterCameraSnapshotFailed(DateTime ps)
        {
            _cameraTimerPort.Post(ps);
        }

        /// <summary>
        /// Hands the tick to _demoControllerTimerPort, whose receiver runs the active handling.
        /// </summary>
        void TransitionActive(DateTime time)
        {
            // Switch over to our active handler
            _demoControllerTimerPort.Post(time);
        }

        /// <summary>
        /// Empty response handler for submits whose reply needs no action.
        /// </summary>
        static void DefaultUpdateHandler(DefaultSubmitResponseType response)
        {
        }

        /// <summary>
        /// Only logs; it makes no other state change after a joystick change succeeds.
        /// </summary>
        void ChangeJoystickSuccessHandler(DefaultUpdateResponseType response)
        {
            LogInfo("Changed Joystick");

        }

        /// <summary>
        /// Logs the fault with a message and changes no state.
        /// </summary>
        void ChangeJoystickFailureHandler(W3C.Soap.Fault f)
        {
            LogError(null, "Unable to change Joystick", f);

        }

        #region MainUI Low-level commands
        /// <summary>
        /// Calls the form directly rather than through FormInvoke. It disables the drive display
        /// first, then clears the connected flag.
        /// </summary>
        private void DriveServiceDisconnected()
        {
            m_mainUIForm.EnableDriveDisplay(false);
            m_mainUIForm.SetDriveServiceConnected(false);
        }

        private void ArmServiceDisconnected()
        {
            m_mainUIForm.EnableArmDisplay(false);
            m_mainUIForm.SetArmServiceConnected(false);
        }

        /// <summary>
        /// Disables the same arm display as ArmServiceDisconnected but clears the IK arm flag
        /// instead.
        /// </summary>
        private void IKArmServiceDisconnected()
        {
            m_mainUIForm.EnableArmDisplay(false);
            m_mainUIForm.SetIKArmServiceConnected(false);
        }

        /// <summary>
        /// Only clears the IR connected flag; unlike the other helpers, there is no display to
        /// disable.
        /// </summary>
        private void IRServiceDisconnected()
        {
            m_mainUIForm.SetIRServiceConnected(false);
        }

        /// <summary>
        /// Turns off the battery display and clears the flag, mirroring what the battery subscribe
        /// success turned on.
        /// </summary>
        private void BattServiceDisconnected()
        {
            m_mainUIForm.EnableBatteryDisplay(false);
            m_mainUIForm.SetBatteryServiceConnected(false);
        }

        /// <summary>
        /// Reverses the gripper force success handler: the display off, then the flag cleared.
        /// </summary>
        private void GripForceServiceDisconnected()
        {
            m_mainUIForm.EnableGripperSensorDisplay(false);
            m_mainUIForm.SetGripperServiceConnected(false);
        }

        /// <summary>
        /// Reverses the camera connect: the display off and the flag cleared. It does not stop any
        /// camera timer already armed.
        /// </summary>
        private void CameraServiceDisconnected()
        {
            m_mainUIForm.EnableCameraDisplay(false);
            m_mainUIForm.SetCameraServiceConnected(false);
        }
        #endregion
    }
}
