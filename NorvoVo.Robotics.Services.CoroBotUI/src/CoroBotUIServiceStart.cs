/*
 * Runs a DSS service behind a Windows Forms robot control panel. At startup it logs configuration
 * errors, sets up a repeating drive timer, registers the message handlers, opens the form and
 * makes a first connect attempt for each robot partner. Form events arrive on _eventsPort and are
 * handled one at a time in the exclusive group, while connect-timer and game controller messages
 * are handled concurrently. While the last requested translation or rotation is nonzero, the drive
 * command is re-posted from the timer.
 */
using System;
using System.Windows.Forms;
using Microsoft.Ccr.Adapters.WinForms;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.DsspHttp;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using NorvoVo.Robotics.Services.CoroBotArm.Proxy;
using NorvoVo.Robotics.Services.CoroBotBattery.Proxy;
using NorvoVo.Robotics.Services.CoroBotCamera.Proxy;
using drive = NorvoVo.Robotics.Services.CoroBotDrive.Proxy;
using NorvoVo.Robotics.Services.CoroBotGripperSensor.Proxy;
using NorvoVo.Robotics.Services.QuaveZa.Proxy;
using NorvoVo.Robotics.Services.CoroBotIR.Proxy;
using Microsoft.Robotics.Services.GameController.Proxy;
using submgr = Microsoft.Dss.Services.SubscriptionManager;
using NorvoVo.Robotics.Services.CoroBotUIPanels;

#pragma warning disable 1591

namespace NorvoVo.Robotics.Services.CoroBotUI
{
    public partial class CoroBotUIService : DsspServiceBase
    {
        protected override void Start()
        {

            foreach (string e in XMLConfig.XMLConfig.GetErrors())
                LogError(e);
            // At 400 ms, a moving robot gets its last drive command sent again about 2.5 times per
            // second until RestartDriveTimer receives zero for both values.
            _driveTimer.Interval = 400;
            _driveTimer.Elapsed += DriveTimerElapsed;
            base.Start();

            // In the interleave, an exclusive handler never runs alongside any other handler in
            // it, while concurrent handlers may run in parallel with each other; the teardown
            // group is empty.
            Activate(Arbiter.Interleave(
                new TeardownReceiverGroup(),
                new ExclusiveReceiverGroup(
                    Arbiter.ReceiveWithIterator<OnLoad>(true, _eventsPort, OnLoadHandler),
                    Arbiter.Receive<OnClosed>(true, _eventsPort, OnClosedHandler),
                    Arbiter.ReceiveWithIterator<OnChangeJoystick>(true, _eventsPort, OnChangeJoystickHandler),
                    Arbiter.ReceiveWithIterator<OnConnect>(true, _eventsPort, OnConnectHandler),
                    Arbiter.ReceiveWithIterator<OnDisconnect>(true, _eventsPort, OnDisconnectHandler),
                    Arbiter.ReceiveWithIterator<OnArmMove>(true, _eventsPort, OnArmMoveHandler),
                    Arbiter.ReceiveWithIterator<OnWristMove>(true, _eventsPort, OnWristMoveHandler),
                    Arbiter.ReceiveWithIterator<OnGripperMove>(true, _eventsPort, OnGripperMoveHandler),
                    Arbiter.ReceiveWithIterator<OnDemoModeToggled>(true, _eventsPort, OnDemoModeToggledHandler),
                    Arbiter.ReceiveWithIterator<OnDriveMove>(true, _eventsPort, OnDriveMoveHandler),
                    Arbiter.ReceiveWithIterator<OnVideoDeviceChanged>(true, _eventsPort, OnVideoDeviceChangedHandler)
                    ),
                new ConcurrentReceiverGroup(
                    Arbiter.Receive(true, _cameraTimerPort, CameraTimerHandler),
                    Arbiter.Receive(true, _driveConnectTimerPort, DriveConnectTimerHandler),
                    Arbiter.Receive(true, _armConnectTimerPort, ArmConnectTimerHandler),
                    Arbiter.Receive(true, _ikArmConnectTimerPort, IkArmConnectTimerHandler),
                    Arbiter.Receive(true, _irConnectTimerPort, IrConnectTimerHandler),
                    Arbiter.Receive(true, _batteryConnectTimerPort, BatteryConnectTimerHandler),
                    Arbiter.Receive(true, _gripForceConnectTimerPort, GripForceConnectTimerHandler),
                    Arbiter.Receive(true, _cameraConnectTimerPort, CameraConnectTimerHandler),
                    // Joystick
                    Arbiter.ReceiveWithIterator<Microsoft.Robotics.Services.GameController.Proxy.Replace>(true, _gameControllerNotify, JoystickReplaceHandler),
                    Arbiter.ReceiveWithIterator<UpdateAxes>(true, _gameControllerNotify, UpdateAxesHandler),
                    Arbiter.ReceiveWithIterator<UpdateButtons>(true, _gameControllerNotify, UpdateButtonsHandler),
                    Arbiter.ReceiveWithIterator<UpdatePovHats>(true, _gameControllerNotify, UpdatePovHatsHandler),
                    Arbiter.ReceiveWithIterator<UpdateSliders>(true, _gameControllerNotify, UpdateSlidersHandler)
                    )));

            // CreateForm runs on the WinForms thread, and the form gets _eventsPort, so its events
            // come back through the exclusive group.
            base.WinFormsServicePort.Post(new RunForm(CreateForm));

            // These three timer receivers sit outside the interleave, so they are not serialized
            // against its handlers.
            Activate(Arbiter.Receive(true, _armControltimerPort, TimerHandler));
            Activate(Arbiter.Receive(true, _demoControllerTimerPort, DemoTimerHandler));
            Activate(Arbiter.Receive(true, _demoArmControllerTimerPort, DemoArmTimerHandler));

            // Each connect handler is called once directly with the current time rather than
            // waiting for the first message on its timer port.
            DriveConnectTimerHandler(DateTime.Now);
            ArmConnectTimerHandler(DateTime.Now);
            IkArmConnectTimerHandler(DateTime.Now);
            IrConnectTimerHandler(DateTime.Now);
            BatteryConnectTimerHandler(DateTime.Now);
            GripForceConnectTimerHandler(DateTime.Now);
            CameraConnectTimerHandler(DateTime.Now);
        }

        /// <summary>
        /// Runs on a System.Timers thread, outside the CCR interleave, and reads the values last
        /// stored by RestartDriveTimer.
        /// </summary>
        private void DriveTimerElapsed(Object sender, System.Timers.ElapsedEventArgs e)
        {
            drive.Replace request = new drive.Replace();
            request.Body.Translation = this._lastTrans;
            request.Body.Rotation = this._lastRot;
            request.Body.DriveEnable = true;
            // Pre-increment gives each request a new number, so a stored 5 becomes 6 and is sent
            // as 6.
            request.Body.InSequenceNumber = ++_state.LastSetMotorSequenceNumber;
            _drivePort.Post(request);
        }

        /// <summary>
        /// Only stores the values and arms or disarms the timer; it posts nothing itself. For
        /// example, (0.5, 0) restarts the repeating timer, while (0, 0) stops it, so no further
        /// drive command is sent.
        /// </summary>
        private void RestartDriveTimer(double trans, double rot)
        {
            this._lastTrans = trans;
            this._lastRot = rot;

            _driveTimer.Stop();

            if (_lastTrans != 0 || _lastRot != 0)
            {
                _driveTimer.AutoReset = true;
                _driveTimer.Start();
            }

        }

        /// <summary>
        /// Passed to RunForm as the factory for the main window.
        /// </summary>
        public Form CreateForm()
        {
            return new MainUI(_eventsPort);
        }
    }
}
