/*
 * Turns events from the operator form and the game controller into messages for the arm, drive and
 * camera services, or into updates of the form. The arm, wrist and gripper handlers all draw
 * sequence numbers from one shared counter in the service state, while the drive handler keeps a
 * separate counter. The handlers post and then end without waiting for replies; only the camera
 * reconfiguration watches its reply, and only to report a fault. The demo toggle stores and
 * tokenizes a new script, and when enabled it sends one immediate tick to the demo timer port.
 */
using NorvoVo.Robotics.Services.CoroBotCamera.Proxy;
using NorvoVo.Robotics.Services.CoroBotDrive.Proxy;
using NorvoVo.Robotics.Services.QuaveZa.Proxy;
using NorvoVo.Robotics.Services.CoroBotUIPanels;
using Dssp = Microsoft.Dss.ServiceModel.Dssp;
using DsspHttp = Microsoft.Dss.Core.DsspHttp;
using Microsoft.Robotics.Services.GameController.Proxy;
using Microsoft.Ccr.Adapters.WinForms;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core;
using Microsoft.Dss.Core.DsspHttp;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using W3C.Soap;
using Common = Microsoft.Dss.ServiceModel.Dssp;
using drive = NorvoVo.Robotics.Services.CoroBotDrive.Proxy;
using gamecontroller = Microsoft.Robotics.Services.GameController.Proxy;

namespace NorvoVo.Robotics.Services.CoroBotUI
{
    [DisplayName("CoroBot OCU")]
    [Description("The service orchestrating communciation between the .NET form UI and the joystick and robot services for the CoroBot.")]
    [Contract(Contract.Identifier)]
    public partial class CoroBotUIService : DsspServiceBase
    {
        #region Private members

        /// <summary>
        /// Outward and upward positions are sent as two separate messages, each with its own
        /// sequence number, so one arm move uses up two numbers. For example, if the counter is 7,
        /// outward gets 8 and upward gets 9. Without an arm port, nothing is posted and the counter
        /// stays unchanged.
        /// </summary>
        private IEnumerator<ITask> OnArmMoveHandler( OnArmMove onArmMove )
        {
            if( _ikarmPort != null )
            {
                AbsoluteOutwardMovementMessage movement = new AbsoluteOutwardMovementMessage();
                movement.Outward = onArmMove.Outward;
                movement.InSequenceNumber = ++_state.LastIKArmMoveSequenceNumber;
                _ikarmPort.Post( new AbsoluteOutwardMove( movement ) );
                AbsoluteUpwardMovementMessage umovement = new AbsoluteUpwardMovementMessage();
                umovement.Upward = onArmMove.Upward;
                umovement.InSequenceNumber = ++_state.LastIKArmMoveSequenceNumber;
                _ikarmPort.Post(new AbsoluteUpwardMove(umovement));
            }
            yield break;
        }

        /// <summary>
        /// Wrist roll shares the counter used by arm and gripper moves, so numbers rise across all
        /// three message kinds in the order they are posted.
        /// </summary>
        private IEnumerator<ITask> OnWristMoveHandler( OnWristMove onWristMove )
        {
            if( _ikarmPort != null )
            {
                AbsoluteWristMovementMessage movement = new AbsoluteWristMovementMessage();
                movement.WristRoll = onWristMove.WristRoll;
                movement.InSequenceNumber = ++_state.LastIKArmMoveSequenceNumber;
                _ikarmPort.Post( new AbsoluteWristMove( movement ) );
            }
            yield break;
        }

        private IEnumerator<ITask> OnDemoModeToggledHandler( OnDemoModeToggled onDemoModeToggled )
        {
            // The flag is updated even when the script is blank; in that case the previously
            // parsed script and its read pointer are kept as they were.
            _state.DemoOperating = onDemoModeToggled.DemoModeEnabled;
            if( onDemoModeToggled.DemoScript != null && onDemoModeToggled.DemoScript.Trim() != "" )
            {
                _strDemoScript = onDemoModeToggled.DemoScript;
                // The script is split on blanks and line breaks, so it may take several lines of
                // the script box; repeated separators give no empty tokens.
                _strParsedScript = _strDemoScript.Split( new char[] { ' ', '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries );
                // Reading starts again from the first token only when a new non-blank script
                // arrives.
                _iScriptReadPointer = 0;
            }
            if( onDemoModeToggled.DemoModeEnabled )
            {
                // A zero timeout fires as soon as it can and posts its firing time to the demo
                // timer port; the receive is not persistent, so this handler supplies exactly one
                // tick.
                Activate( Arbiter.Receive( false, TimeoutPort( 0 ), delegate( DateTime time )
                {
                    _demoControllerTimerPort.Post( time );
                } ) );
            }
            yield break;
        }

        private IEnumerator<ITask> OnGripperMoveHandler( OnGripperMove onGripperMove )
        {
            if( _ikarmPort != null )
            {
                AbsoluteGripperMovementMessage movement = new AbsoluteGripperMovementMessage();
                movement.GripperWidth = onGripperMove.GripperWidth;
                movement.InSequenceNumber = ++_state.LastIKArmMoveSequenceNumber;
                _ikarmPort.Post( new AbsoluteGripperMove( movement ) );
            }
            yield break;
        }

        private IEnumerator<ITask> OnDriveMoveHandler( OnDriveMove onDriveMove )
        {
            if( _drivePort != null )
            {
                drive.Replace replace = new drive.Replace();
                replace.Body.Rotation = onDriveMove.Rotation;
                replace.Body.Translation = onDriveMove.Translation;
                replace.Body.DriveEnable = onDriveMove.DriveEnable;
                // Drive commands use their own counter, separate from the arm sequence numbers.
                replace.Body.InSequenceNumber = ++_state.LastSetMotorSequenceNumber;
                // The drive timer is restarted with the same translation and rotation before the
                // replace is posted.
                RestartDriveTimer( replace.Body.Translation, replace.Body.Rotation );
                _drivePort.Post( replace );
            }
            yield break;
        }

        private IEnumerator<ITask> OnVideoDeviceChangedHandler( OnVideoDeviceChanged ovdc )
        {
            if( _cameraPort != null )
            {
                ConfigureCameraMessage ccm = new ConfigureCameraMessage();
                ccm.DeviceNumber = ovdc.NewDevice;
                // The capture format is fixed at 640 by 480 with 24 bits per pixel, whatever
                // device is chosen.
                ccm.DeviceWidth = 640;
                ccm.DeviceHeight = 480;
                ccm.DeviceBitsPerPixel = 24;
                ConfigureCamera configure = new ConfigureCamera( ccm );
                _cameraPort.Post( configure );
                // A successful response is ignored. On a fault, the requested settings are logged
                // and the form's image is cleared by passing null.
                Activate( Arbiter.Choice( configure.ResponsePort,
                    delegate( DefaultSubmitResponseType response ) { },
                    delegate( Fault fault )
                    {
                        Console.WriteLine( "Camera Reconfigure Failed" );
                        LogError( "Camera Reconfigure Failed (DeviceNumber = " + ccm.DeviceNumber + ", DeviceWidth = " + ccm.DeviceWidth + ", DeviceHeight = " + ccm.DeviceHeight + ", DeviceBPP = " + ccm.DeviceBitsPerPixel + ")" );
                        m_mainUIForm.UpdateImage( null );
                    } ) );
            }
            yield break;
        }

        private IEnumerator<ITask> JoystickReplaceHandler( gamecontroller.Replace replace )
        {
            if( m_mainUIForm != null )
            {
                // Form controls have to be changed on the UI thread, so button and axis updates go
                // through FormInvoke instead of running on the handler's thread.
                WinFormsServicePort.FormInvoke( new MethodInvoker( delegate()
                {
                    m_mainUIForm.UpdateJoystickButtons( replace.Body.Buttons );
                    m_mainUIForm.UpdateJoystickAxes( replace.Body.Axes );
                } ) );
            }
            yield break;
        }

        #endregion
    }
}
