/*
 * Turns game controller events into drive commands and arm or gripper motion requests for the
 * CoroBot operator UI. Axis and button updates are first mirrored to the main form on its own
 * thread. While drive is enabled, X and Y become a translation and rotation sent as a drive
 * Replace. Z, Rz, the POV hat and two buttons set direction flags in the shared state, and each
 * handler that sets one posts to the arm control timer port only when TimerActive is false. The
 * slider sends an absolute gripper width to the IK arm service, and drive and IK commands carry
 * sequence numbers taken from counters in the state.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using W3C.Soap;

using System.Windows.Forms;


using System.Xml;


using Microsoft.Dss.Core;
using Microsoft.Dss.Core.DsspHttp;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.DataContracts;
using Microsoft.Dss.ServiceModel.Dssp;
using submgr = Microsoft.Dss.Services.SubscriptionManager;

using Microsoft.Ccr.Core;

using drive = NorvoVo.Robotics.Services.CoroBotDrive.Proxy;

using Microsoft.Dss.ServiceModel.DsspServiceBase;

using gcp = Microsoft.Robotics.Services.GameController.Proxy;

using ui = NorvoVo.Robotics.Services.CoroBotUIPanels;

using cam = NorvoVo.Robotics.Services.CoroBotCamera.Proxy;
using ir = NorvoVo.Robotics.Services.CoroBotIR.Proxy;
using batt = NorvoVo.Robotics.Services.CoroBotBattery.Proxy;
using armProxy = NorvoVo.Robotics.Services.CoroBotArm.Proxy;
using ikProxy = NorvoVo.Robotics.Services.QuaveZa.Proxy;
using gripperProxy = NorvoVo.Robotics.Services.CoroBotGripperSensor.Proxy;

using xml = System.Xml;



namespace NorvoVo.Robotics.Services.CoroBotUI
{
    /// <summary>
    /// The CoroBot OCU service
    /// </summary>
    public partial class CoroBotUIService : DsspServiceBase
    {
        private IEnumerator<ITask> UpdateAxesHandler(gcp.UpdateAxes update)
        {
            if (m_mainUIForm != null)
            {
                // The form belongs to the WinForms thread, so the update is marshalled through
                // FormInvoke rather than called directly from this CCR handler.
                WinFormsServicePort.FormInvoke(delegate()
                {
                    m_mainUIForm.UpdateJoystickAxes(update.Body);
                });
            }

            // X and Y are stored even when drive is disabled, so pressing the drive enable button
            // can build a command from the stick's current position without waiting for the next
            // axis move.
            _state.LastJoystickX = update.Body.X;
            _state.LastJoystickY = update.Body.Y;
            // Z beyond ±100 turns the wrist, and values from -100 to 100 count as centered and
            // clear both flags. For example, Z = -250 sets WristTurningLeft and Z = 50 clears
            // both. The wrist buttons write the same flags, so whichever update arrives last
            // decides.
            if (update.Body.Z < -100)
            {
                _state.WristTurningLeft = true;
                _state.WristTurningRight = false;
                // TimerActive is set before posting, so the timer is started once and later
                // updates while it is set only change the direction flags.
                if (!_state.TimerActive)
                {
                    _state.TimerActive = true;
                    _armControltimerPort.Post(DateTime.Now);
                }
            }
            else if (update.Body.Z > 100)
            {
                _state.WristTurningLeft = false;
                _state.WristTurningRight = true;
                if (!_state.TimerActive)
                {
                    _state.TimerActive = true;
                    _armControltimerPort.Post(DateTime.Now);
                }
            }
            else
            {
                _state.WristTurningLeft = false;
                _state.WristTurningRight = false;
            }
            // Rz uses the same ±100 dead band: negative values close the gripper and positive
            // values open it.
            if (update.Body.Rz < -100)
            {
                _state.GripperClosing = true;
                _state.GripperOpening = false;
                if (!_state.TimerActive)
                {
                    _state.TimerActive = true;
                    _armControltimerPort.Post(DateTime.Now);
                }
            }
            else if (update.Body.Rz > 100)
            {
                _state.GripperClosing = false;
                _state.GripperOpening = true;
                if (!_state.TimerActive)
                {
                    _state.TimerActive = true;
                    _armControltimerPort.Post(DateTime.Now);
                }
            }
            else
            {
                _state.GripperClosing = false;
                _state.GripperOpening = false;
            }
            

            // With drive disabled, axis moves send no drive command at all; the stop is sent by
            // the button handler when the enable button is released.
            if (_state.DriveEnable)
            {
                drive.Replace drivereplace = new drive.Replace();
                gcp.Axes axesbody = update.Body;
                    
                double t = 0;
                double r = 0;

                // The conversion fills t and r through ref parameters from the raw X and Y values.
                ConvertJoystickToTranslationRotation(axesbody.X, axesbody.Y, ref t, ref r);

                
                if (_drivePort != null)
                {
                    drivereplace.Body.Rotation = r;
                    drivereplace.Body.Translation = t;
                    drivereplace.Body.DriveEnable = _state.DriveEnable;
                    // The counter advances by one for each Replace actually posted, and only when
                    // a drive port is connected.
                    _state.LastSetMotorSequenceNumber++;
                    drivereplace.Body.InSequenceNumber = _state.LastSetMotorSequenceNumber;

                    RestartDriveTimer(drivereplace.Body.Translation, drivereplace.Body.Rotation);
                                        
                    _drivePort.Post(drivereplace);
                }
            }

            yield break;
        }

        /// <summary>
        /// Only the first POV hat is read, and any further hats are ignored.
        /// </summary>
        IEnumerator<ITask> UpdatePovHatsHandler(gcp.UpdatePovHats hats)
        {
            if (hats.Body.Direction.Count >= 1)
            {
                int pov = hats.Body.Direction[0];

                // A value of -1 is treated as released and clears all four flags. The ranges are
                // 9000 wide and share their edges, so a diagonal such as 4500 sets both
                // ArmMovingUp and ArmMovingOut, while 9000 sets only ArmMovingOut. Up wraps around
                // zero, covering 31500 and above or 4500 and below.
                if (pov != -1)
                {
                    //Arm moving up
                    if ((pov >= 31500) ||
                        (pov <= 4500))
                    {
                        _state.ArmMovingUp = true;
                    }
                    else
                    {
                        _state.ArmMovingUp = false;
                    }

                    //Arm Moving Down
                    if ((pov >= 13500) &&
                        (pov <= 22500))
                    {
                        _state.ArmMovingDown = true;
                    }
                    else
                    {
                        _state.ArmMovingDown = false;
                    }

                    //Arm Moving Out
                    if ((pov >= 4500) &&
                        (pov <= 13500))
                    {
                        _state.ArmMovingOut = true;
                    }
                    else
                    {
                        _state.ArmMovingOut = false;
                    }

                    //Arm Moving In
                    if ((pov >= 22500) &&
                        (pov <= 31500))
                    {
                        _state.ArmMovingIn = true;
                    }
                    else
                    {
                        _state.ArmMovingIn = false;
                    }

                    // The timer is started for any non-released hat value, even when the flags did
                    // not change.
                    if (!_state.TimerActive)
                    {
                        _state.TimerActive = true;
                        _armControltimerPort.Post(DateTime.Now);
                    }
                }
                else
                {
                    _state.ArmMovingUp = false;
                    _state.ArmMovingDown = false;
                    _state.ArmMovingIn = false;
                    _state.ArmMovingOut = false;
                }
            }

            yield break;
        }

        IEnumerator<ITask> UpdateSlidersHandler(gcp.UpdateSliders sliders)
        {
            // The input value from the sliders ranges from -1000 to 1000:
            int index = 0;

            // The maximum gripper opening, based on the gripper mechanism:
            double gripperRange = 1.3;
            double inchesToMeters = 0.0254; // 2.54 * .01 would round the width above the arm's limit
            // The width is in meters: 1.3 inches times 0.0254 gives 0.03302.
            double gripperWidth = gripperRange * inchesToMeters;

            // Maps the first slider linearly onto 0..gripperWidth. For example, -1000 gives 0, 0
            // gives 0.5 × 0.03302 = 0.01651 m, and 1000 gives the full 0.03302 m.
            double readPosition = (sliders.Body.Position[index] + 1000);
            readPosition /= 2000;
            readPosition *= gripperWidth;

            
            ikProxy.AbsoluteGripperMovementMessage ikmessage = new ikProxy.AbsoluteGripperMovementMessage();
            ikmessage.GripperWidth = readPosition;
            
            if (_ikarmPort != null)
            {
                // The message carries the incremented value, and the counter only advances when a
                // message is actually posted.
                ikmessage.InSequenceNumber = ++_state.LastIKArmMoveSequenceNumber;
                _ikarmPort.Post(new ikProxy.AbsoluteGripperMove(ikmessage));
            }

            yield break;
        }

        IEnumerator<ITask> UpdateButtonsHandler(gcp.UpdateButtons update)
        {
            if (m_mainUIForm != null)
            {
                WinFormsServicePort.FormInvoke(delegate()
                {
                    m_mainUIForm.UpdateJoystickButtons(update.Body);
                });
            }

            // Drive enable works as a hold-to-drive button whose state is read on every button
            // update. When it is released, a Replace with zero translation, zero rotation and
            // DriveEnable false is posted.
            _state.DriveEnable = update.Body.Pressed[DRIVE_ENABLE_BUTTON];
            if (!_state.DriveEnable)
            {
                if (_drivePort != null)
                {
                    drive.Replace replace = new drive.Replace();
                    replace.Body.Rotation = 0;
                    replace.Body.Translation = 0;
                    replace.Body.DriveEnable = _state.DriveEnable;

                    replace.Body.InSequenceNumber = _state.LastSetMotorSequenceNumber = _state.LastSetMotorSequenceNumber + 1;

                    RestartDriveTimer(replace.Body.Translation, replace.Body.Rotation);
                    
                    _drivePort.Post(replace);
                }
            }
            else
            {
                // While the button is held, every button update, whichever button changed, resends
                // a command built from the last stored stick position. Pressing enable with the
                // stick already deflected therefore sends that motion right away.
                if (_drivePort != null)
                {
                    drive.Replace replace = new drive.Replace();

                    double translation = 0;
                    double rotation = 0;

                    ConvertJoystickToTranslationRotation(_state.LastJoystickX, _state.LastJoystickY, ref translation, ref rotation);

                    replace.Body.Translation = translation;
                    replace.Body.Rotation = rotation;
                    replace.Body.DriveEnable = _state.DriveEnable;

                    replace.Body.InSequenceNumber = _state.LastSetMotorSequenceNumber = _state.LastSetMotorSequenceNumber + 1;
                    RestartDriveTimer(replace.Body.Translation, replace.Body.Rotation);
                    _drivePort.Post(replace);
                }

            }
            // Releasing a wrist button clears its flag even if the Z axis is still deflected,
            // until the next axis update sets it again.
            if (update.Body.Pressed[WRIST_LEFT_BUTTON])
            {
                _state.WristTurningLeft = true;
                if (!_state.TimerActive)
                {
                    _state.TimerActive = true;
                    _armControltimerPort.Post(DateTime.Now);
                }
            }
            else
            {
                _state.WristTurningLeft = false;
            }
            if (update.Body.Pressed[WRIST_RIGHT_BUTTON])
            {
                _state.WristTurningRight = true;
                if (!_state.TimerActive)
                {
                    _state.TimerActive = true;
                    _armControltimerPort.Post(DateTime.Now);
                }
            }
            else
            {
                _state.WristTurningRight = false;
            }

            yield break;
        }

        private IEnumerator<ITask> OnChangeJoystickHandler(ui.OnChangeJoystick onChangeJoystick)
        {


            // Only change requests coming from this service's own main form are acted on, and the
            // rest are ignored.
            if (onChangeJoystick.MainUI == m_mainUIForm)
            {
                // The result of ChangeController is handled asynchronously by a Choice that logs
                // either success or the fault, so this handler returns without waiting.
                Activate(
                    Arbiter.Choice(
                        _gameControllerPort.ChangeController(onChangeJoystick.Joystick),
                        delegate(DefaultUpdateResponseType response)
                        {
                            LogInfo("Changed Joystick");
                        },
                        delegate(Fault f)
                        {
                            LogError(null, "Unable to change Joystick", f);
                        }
                        ));
            }

            yield break;
        }

        /// <summary>
        /// Disconnects from the drive service (on the user's disconnect, or when it answers after one)
        /// </summary>
        private IEnumerator<ITask> DisconnectFromDriveService(ui.OnDisconnect onDisconnect)
        {
            // Clearing the port makes every later drive command a no-op until a new connection is
            // made; the resend timer stops with it.
            _driveTimer.Stop();
            if (_drivePort != null)
            {
                _drivePort = null;
                LogInfo("Disconnected from Drive Service");
            }

            // The drive display is switched off even when no connection existed, so the form
            // always ends up showing the disconnected state.
            WinFormsServicePort.FormInvoke(delegate()
            {
                m_mainUIForm.EnableDriveDisplay(false);
                m_mainUIForm.SetDriveServiceConnected(false);
            });

            yield break;
        }
    }



}
