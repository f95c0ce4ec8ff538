/*
 * Drives the robot's control panel window from the test thread and checks what reaches the robot's
 * services, the SSC-32 device output and the window's own fields. Every test shares one window,
 * which is found among the open forms of the shared node rather than created. Private members are
 * read by reflection, and window state is read through Invoke on the window's thread. Events are
 * posted straight to the window's event port. Most tests run inside Connected, which connects
 * before the job and disconnects in a finally block, so the next test starts disconnected.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.Services.Directory;
using NorvoVo.Robotics.Services.CoroBotUIPanels;
using Xunit;
using arm = NorvoVo.Robotics.Services.CoroBotArm.Proxy;
using camera = NorvoVo.Robotics.Services.CoroBotCamera.Proxy;
using drive = NorvoVo.Robotics.Services.CoroBotDrive.Proxy;
using ik = NorvoVo.Robotics.Services.QuaveZa.Proxy;
using ui = NorvoVo.Robotics.Services.CoroBotUI.Proxy;

namespace CoroBot.Tests
{
    /// <summary>
    /// The control panel in the robot's node: its window's events posted to the service, and what reaches the
    /// robot's services (the SSC-32 board, the drive and arm states) or the window's displays.
    /// </summary>
    [Collection("robot")]
    public class PanelTests
    {
        /// <summary>
        /// Each test instance looks the window up again through Form instead of building its own.
        /// </summary>
        private readonly MainUI _form = Form();
        private readonly drive.CoroBotDriveOperations _drive = Robot.Forwarder<drive.CoroBotDriveOperations>("/corobotdrive");
        private readonly ik.QuaveZaOperations _ik = Robot.Forwarder<ik.QuaveZaOperations>("/quaveza");

        private static MainUI Form()
        {
            // Reading Node starts the shared node on first use, which loads the panel manifest and
            // so opens the window; the string itself is discarded.
            Robot.Node.ToString();
            MainUI form = null;
            // Polls for up to 20 seconds; the assignment inside the condition is what carries the
            // found window out of the lambda.
            Host.WaitUntil(() => (form = Application.OpenForms.OfType<MainUI>().FirstOrDefault()) != null, 20000);
            return form;
        }

        private T OnForm<T>(Func<T> read)
        {
            // Runs the read on the window's thread; Invoke hands back the delegate's result as
            // object, hence the cast.
            return (T)_form.Invoke(read);
        }

        private T Field<T>(string name)
        {
            // Reads a private instance field by name; a name MainUI lacks makes GetField return
            // null, and the GetValue call on it throws.
            return (T)typeof(MainUI).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_form);
        }

        private void Post(MainUIEvent uiEvent)
        {
            // Events go straight into the window's port, so the buttons and panels that would
            // normally raise them are not involved.
            _form.m_eventsPort.PostUnknownType(uiEvent);
        }

        /// <summary>Presses the left button on one of the window's panels at (x, y).</summary>
        private void Press(string panel, int x, int y)
        {
            // OnMouseDown is protected, so it is called by reflection on the window thread with
            // one left click at (x, y) in the panel's own coordinates.
            Control control = Field<Control>(panel);
            _form.Invoke(new MethodInvoker(() => typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) })));
        }

        private void SetState(MainUI.ConnectionState state)
        {
            // The field is written on the window's thread, so the write is ordered with the
            // window's own handlers.
            _form.Invoke(new MethodInvoker(delegate { _form.connectionState = state; }));
        }

        private void Connect()
        {
            // UI_CONNECTING is set before OnConnect is posted; the directory URL uses the node's
            // own port, so the panel connects back into the same node, then the wait allows up to
            // 10 seconds for UI_CONNECTED.
            SetState(MainUI.ConnectionState.UI_CONNECTING);
            Post(new OnConnect(_form, "http://localhost:" + Robot.Port + "/directory"));
            Host.WaitUntil(() => _form.connectionState == MainUI.ConnectionState.UI_CONNECTED, 10000);
        }

        /// <summary>Runs the job connected, as the window's connect and disconnect button would.</summary>
        private void Connected(Action job)
        {
            Connect();
            try
            {
                job();
            }
            finally
            {
                // This runs even when the job's assertion fails, so a failed test does not leave
                // the shared window connected for the next one.
                SetState(MainUI.ConnectionState.UI_DISCONNECTING);
                Post(new OnDisconnect(_form));
                Host.WaitUntil(() => _form.connectionState == MainUI.ConnectionState.UI_DISCONNECTED, 10000);
            }
        }

        private drive.CoroBotDriveState Drive()
        {
            return (drive.CoroBotDriveState)Host.Call(_drive, new drive.Get());
        }

        private bool Arm(double outward, double upward, double wrist, double gripper)
        {
            ik.QuaveZaState state = (ik.QuaveZaState)Host.Call(_ik, new ik.Get());
            // The sum of the four absolute differences must stay below 1e-9, so every coordinate
            // must match almost exactly; a wrist off by 0.001 alone fails it.
            return Math.Abs(state.Outward - outward) + Math.Abs(state.Upward - upward) + Math.Abs(state.WristRoll - wrist) + Math.Abs(state.GripperWidth - gripper) < 1e-9;
        }

        [Fact]
        public void ConnectFindsTheSevenServicesAndDisconnectLetsThemGo()
        {
            Connected(delegate
            {
                // The button text and the enabled demo box show that the window reached its
                // connected layout.
                Assert.Equal("Disconnect", OnForm(() => Field<ConnectionPanel>("connectionPanel1").ToggleConnectionButton.Text));
                Assert.True(OnForm(() => Field<CheckBox>("DemoCheckBox").Enabled));
                ui.CoroBotUIState state = (ui.CoroBotUIState)Host.Call(Robot.Forwarder<ui.CoroBotUIOperations>("/corobotui"), new ui.Get());
                // The panel service's recorded set-motor sequence number must equal the one the
                // drive last received.
                Assert.Equal(Drive().InSequenceNumber, state.LastSetMotorSequenceNumber);
                Assert.Contains("LastIKArmMoveSequenceNumber", Robot.Http("/corobotui"));
                // Input 0 has been 700 since start-up, which the battery reads as 12 V.
                Host.WaitUntil(() => OnForm(() => Field<TextBox>("VoltageTextBox").Text) == "12");
            });
            Assert.Equal("Connect", OnForm(() => Field<ConnectionPanel>("connectionPanel1").ToggleConnectionButton.Text));
            // Once disconnected, a drive move posted to the window sends no line to the board.
            Assert.Empty(Robot.DeviceLinesDuring(() => Post(new OnDriveMove(_form, 0.5, 0, true))));
            // Raising input 0 to 750, which reads 15 V while connected, leaves the box at 12: a
            // disconnected window no longer updates.
            Host.SetDevices("sensor.0 = 750");
            Assert.Equal("12", OnForm(() => Field<TextBox>("VoltageTextBox").Text));
            // Input 0 goes back to its start-up value so later tests see 12 V.
            Host.SetDevices("sensor.0 = 700");
        }

        [Fact]
        public void TheDrivePanelDrivesTheServosAndResendsUntilItStops()
        {
            Connected(delegate
            {
                string[] driving = Robot.DeviceLinesDuring(() => Post(new OnDriveMove(_form, 0.5, 0, true)), 1000);
                // At least three channel-0 position commands other than 1430 within one second
                // show that the move is resent, not sent once; 1430 is what the stop below sends.
                Assert.True(driving.Count(l => l.Contains("#0 P") && !l.Contains("#0 P1430")) >= 3, string.Join("\n", driving));
                Assert.Equal(0.5, Drive().Translation);
                // A zero move sends channel 0 to 1430.
                Assert.Contains(Robot.DeviceLinesDuring(() => Post(new OnDriveMove(_form, 0, 0, true))), l => l.Contains("#0 P1430"));
                // Then 600 ms pass with no lines at all, so resending ends once the drive is
                // stopped.
                Assert.Empty(Robot.DeviceLinesDuring(() => { }, 600));
            });
        }

        [Fact]
        public void TheArmWristAndGripperPanelsMoveTheArm()
        {
            Connected(delegate
            {
                string[] sent = Robot.DeviceLinesDuring(delegate
                {
                    Post(new OnArmMove(_form, 0.22, 0.12));
                    Post(new OnWristMove(_form, -0.4));
                    Post(new OnGripperMove(_form, 0.015));
                });
                // Waits until the kinematics state holds all four posted values.
                Host.WaitUntil(() => Arm(0.22, 0.12, -0.4, 0.015));
                // At least one captured line addresses servo channel 4.
                Assert.Contains(sent, l => l.Contains("#4 P"));
            });
        }

        [Fact]
        public void APressOnTheWristPanelsUpperLeftRollsTheWristWithinAHalfTurn()
        {
            Connected(delegate
            {
                // Left of and above the centre: the angle from the left, a little below zero.
                System.Drawing.Size size = OnForm(() => Field<Control>("WristPanel").Size);
                // The press lands 4 px from the left edge and 4 px above the vertical centre.
                Press("WristPanel", 4, size.Height / 2 - 4);
                // Repeats the panel's geometry: atan2 of the height above centre over the negative
                // distance from centre, shifted by −π. For a 100×80 panel that is atan2(4, −46) ≈
                // 3.055, minus π ≈ −0.087 rad.
                double roll = Math.Atan2(size.Height / 2f - (size.Height / 2 - 4), 4 - size.Width / 2f) - Math.PI;
                Host.WaitUntil(() => Math.Abs(((ik.QuaveZaState)Host.Call(_ik, new ik.Get())).WristRoll - roll) < 1e-6);
            });
        }

        [Fact]
        public void TheGripperPanelsMarkersStayWithinItsLimitLines()
        {
            Connected(delegate
            {
                LinearPanel panel = Field<LinearPanel>("GripperPanel");
                // Opens the gripper to 0.03302, the same width that the joystick slider's top end
                // reaches below.
                Post(new OnGripperMove(_form, 0.03302));
                Host.WaitUntil(() => Math.Abs(OnForm(() => panel.Value) - 0.03302) < 1e-4);
                int right = OnForm(delegate
                {
                    // Paints the panel into an off-screen bitmap by calling the protected OnPaint
                    // on the window thread.
                    using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(panel.Width, panel.Height))
                    using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
                    {
                        typeof(Control).GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panel,
                            new object[] { new PaintEventArgs(graphics, new System.Drawing.Rectangle(0, 0, panel.Width, panel.Height)) });
                        // Finds the rightmost pixel on the middle row with red above 150 and green
                        // below 100; if no pixel qualifies, Last throws InvalidOperationException.
                        return Enumerable.Range(0, panel.Width).Last(x => bitmap.GetPixel(x, panel.Height / 2).R > 150 && bitmap.GetPixel(x, panel.Height / 2).G < 100);
                    }
                });
                // The bound is 80% of the width, minus 3, plus 1.5 for rounding: on a 200 px
                // panel, 160 − 3 + 1.5 = 158.5, so pixel 158 passes and 159 fails.
                Assert.True(right <= panel.Width * 0.8 - 3 + 1.5, right + " of " + panel.Width);
            });
        }

        [Fact]
        public void TheDisplaysShowTheNotifiedValues()
        {
            Connected(delegate
            {
                // Input 0 at 750 reads 15 V, input 1 at 222 is the 0.1 m front range the IR test
                // checks, and input 3 at 250 is a gripper force of 0.25.
                Host.SetDevices("sensor.0 = 750", "sensor.1 = 222", "sensor.3 = 250");
                Post(new OnArmMove(_form, 0.2, 0.15));
                // The panels show the front range in inches: 0.1 / 0.0254 ≈ 3.937.
                Host.WaitUntil(() => OnForm(() => Field<TextBox>("VoltageTextBox").Text) == "15"
                    && Math.Abs(OnForm(() => Field<DrivePanel>("DrivePanel").FrontIR) - 0.1 / 0.0254) < 1e-9
                    && Math.Abs(OnForm(() => Field<Arm3DOFPanel>("ArmPanel").FrontIR) - 0.1 / 0.0254) < 1e-9
                    && OnForm(() => Field<LinearPanel>("GripperPanel").GripperPressure) == 0.25);
                arm.CoroBotArmOperations armPort = Robot.Forwarder<arm.CoroBotArmOperations>("/corobotarm");
                // The shoulder box shows the pitch truncated to whole degrees: 0.5 rad is 28.65°
                // and shows as "28".
                Host.WaitUntil(() => OnForm(() => Field<TextBox>("ShoulderTextBox").Text)
                    == ((int)(((arm.CoroBotArmState)Host.Call(armPort, new arm.Get())).ShoulderPitch / Math.PI * 180)).ToString());
            });
            // Puts the three inputs back after disconnecting, so later tests see 12 V and the
            // start-up IR reading.
            Host.SetDevices("sensor.0 = 700", "sensor.1 = 400", "sensor.3 = 0");
        }

        [Fact]
        public void TheCameraPictureIsPolledAndTheVideoDeviceConfiguresTheCamera()
        {
            camera.CoroBotCameraOperations cameraPort = Robot.Forwarder<camera.CoroBotCameraOperations>("/corobotcamera");
            Connected(delegate
            {
                // The device list must hold exactly one entry.
                Assert.Equal(new[] { "Stand-in camera" }, OnForm(() => Field<ComboBox>("VideoDeviceComboBox").Items.Cast<string>().ToArray()));
                Host.WaitUntil(() => OnForm(() => Field<PictureBox>("CameraPictureBox").Image) != null, 10000);
                System.Drawing.Image first = OnForm(() => Field<PictureBox>("CameraPictureBox").Image);
                // Polling replaces the picture object itself, so the test waits for a different
                // reference.
                Host.WaitUntil(() => OnForm(() => Field<PictureBox>("CameraPictureBox").Image) != first, 10000);
                // System.Drawing throws ArgumentException when a disposed image is read, so the
                // panel disposes of each picture it replaces.
                Assert.Throws<ArgumentException>(() => first.Width);
                // Shrinks the camera to 320×240 so that choosing device 0 in the window is seen to
                // change it back to 640.
                Host.Call(cameraPort, new camera.ConfigureCamera(new camera.ConfigureCameraMessage { DeviceNumber = -1, DeviceWidth = 320, DeviceHeight = 240, DeviceBitsPerPixel = -1 }));
                Post(new OnVideoDeviceChanged(_form, 0));
                Host.WaitUntil(() => ((camera.CoroBotCameraState)Host.Call(cameraPort, new camera.Get())).DeviceWidth == 640);
            });
        }

        [Fact]
        public void TheDemoScriptRunsItsInstructionsFromDelayToDelay()
        {
            Connected(delegate
            {
                // NOOP is passed over; the moves before DELAY 500 all take effect, DRIVESTOP waits
                // for that delay, and DELAY 100000 keeps REPEAT from coming round while the test
                // runs.
                string[] first = Robot.DeviceLinesDuring(() => Post(new OnDemoModeToggled(_form, true,
                    "NOOP GRIPPER 0.02\r\nWRIST 0.5  OUTWARD 0.25 UPWARD 0.1 FORWARD 0.3 DELAY 500\r\nDRIVESTOP DELAY 100000 REPEAT")));
                Host.WaitUntil(() => Arm(0.25, 0.1, 0.5, 0.02));
                Assert.Equal(0.3, Drive().Translation);
                // The default 300 ms capture ends before the 500 ms delay does, so no stop has
                // been sent yet.
                Assert.DoesNotContain(first, l => l.Contains("#0 P1430"));
                // Within the next 600 ms the delay ends and DRIVESTOP sends channel 0 to 1430.
                Assert.Contains(Robot.DeviceLinesDuring(() => { }, 600), l => l.Contains("#0 P1430"));
                Post(new OnDemoModeToggled(_form, false, ""));
            });
        }

        [Fact]
        public void TheDemoScriptPassesOverABadParameterAndAnUnknownWord()
        {
            Connected(delegate
            {
                // "2cm" and "soon" cannot be parsed and JUMP is not a known word, yet WRIST and
                // OUTWARD after them must still take effect.
                Post(new OnDemoModeToggled(_form, true, "GRIPPER 2cm JUMP WRIST 0.45 DELAY soon OUTWARD 0.23 DELAY 100000 REPEAT"));
                Host.WaitUntil(() => ((ik.QuaveZaState)Host.Call(_ik, new ik.Get())).WristRoll == 0.45);
                Host.WaitUntil(() => ((ik.QuaveZaState)Host.Call(_ik, new ik.Get())).Outward == 0.23);
                Post(new OnDemoModeToggled(_form, false, ""));
            });
        }

        [Fact]
        public void TheDemoScriptParserRotatesRepeatsAndMovesTheArmSmoothly()
        {
            Connected(delegate
            {
                Post(new OnDemoModeToggled(_form, true, "SMOOTHARM 200 0.1 0.25 0 0.15 0.2 0.3 DELAY 400 ROTATE 0.4 DELAY 300 DRIVESTOP REPEAT"));
                // The check reads the last three numbers as the end outward, upward and wrist; the
                // gripper width is compared with itself, so it always matches.
                Host.WaitUntil(() => Arm(0.2, 0.15, 0.3, ((ik.QuaveZaState)Host.Call(_ik, new ik.Get())).GripperWidth));
                // Two rounds of rotation 0.4 followed by 0 show that REPEAT restarts the script
                // after DRIVESTOP.
                for (int round = 0; round < 2; round++)
                {
                    Host.WaitUntil(() => Drive().Rotation == 0.4);
                    Host.WaitUntil(() => Drive().Rotation == 0);
                }
                Post(new OnDemoModeToggled(_form, false, ""));
            });
        }

        [Fact]
        public void ASmoothArmMoveOfPartTicksEndsOnItsTarget()
        {
            Connected(delegate
            {
                // The same move as the parser test, with 120 as the first number; the arm must
                // still end exactly on its target.
                Post(new OnDemoModeToggled(_form, true, "SMOOTHARM 120 0.1 0.25 0 0.15 0.2 0.3 DELAY 100000"));
                Host.WaitUntil(() => Arm(0.2, 0.15, 0.3, ((ik.QuaveZaState)Host.Call(_ik, new ik.Get())).GripperWidth));
                Post(new OnDemoModeToggled(_form, false, ""));
            });
        }

        [Fact]
        public void TheJoystickDrivesWhileButtonZeroIsHeldAndJogsTheArm()
        {
            Connected(delegate
            {
                // The stick pushed fully forward with button 0 held drives, so channel 0 gets a
                // position other than the stop value.
                string[] driving = Robot.DeviceLinesDuring(() => Host.SetDevices("joystick.y = -1000", "joystick.button.0 = 1"));
                Assert.Contains(driving, l => l.Contains("#0 P") && !l.Contains("#0 P1430"));
                Assert.Equal("100%", OnForm(() => Field<TextBox>("TranslationTextBox").Text));
                // Releasing button 0 sends the stop position and turns the drive off.
                Assert.Contains(Robot.DeviceLinesDuring(() => Host.SetDevices("joystick.button.0 = 0")), l => l.Contains("#0 P1430"));
                Assert.False(Drive().DriveEnable);

                double outward = ((ik.QuaveZaState)Host.Call(_ik, new ik.Get())).Outward;
                // The hat pressed at 9000 and then released (−1) must jog the arm outward by more
                // than 0.004.
                Host.SetDevices("joystick.pov.0 = 9000");
                Host.SetDevices("joystick.pov.0 = -1");
                Assert.True(((ik.QuaveZaState)Host.Call(_ik, new ik.Get())).Outward > outward + 0.004);
                // The slider's top end opens the gripper to 0.03302.
                Host.SetDevices("joystick.slider.0 = 1000");
                Host.WaitUntil(() => ((ik.QuaveZaState)Host.Call(_ik, new ik.Get())).GripperWidth == 0.03302);
            });
            // Centres the stick and slider for later tests.
            Host.SetDevices("joystick.y = 0", "joystick.slider.0 = 0");
        }

        [Fact]
        public void TheJoystickStickBecomesTranslationAndRotation()
        {
            Connected(delegate
            {
                Host.SetDevices("joystick.button.0 = 1");
                // Each row is x and y, then the expected translation and rotation in thousandths.
                // y −1000 gives translation 1; x 1000 gives rotation −1; (600, −800) gives 0.8 and
                // −0.6; (−1000, 1000) is scaled back to unit length, giving −0.707 and 0.707.
                foreach (int[] stick in new[] { new[] { 0, -1000, 1000, 0 }, new[] { 1000, 0, 0, -1000 }, new[] { 600, -800, 800, -600 }, new[] { -1000, 1000, -707, 707 } })
                {
                    Host.SetDevices("joystick.x = " + stick[0], "joystick.y = " + stick[1]);
                    Host.WaitUntil(() =>
                    {
                        drive.CoroBotDriveState state = Drive();
                        // Each value must fall within one thousandth.
                        return Math.Abs(state.Translation * 1000 - stick[2]) < 1 && Math.Abs(state.Rotation * 1000 - stick[3]) < 1;
                    });
                }
                Host.SetDevices("joystick.button.0 = 0", "joystick.x = 0", "joystick.y = 0");
            });
        }

        [Fact]
        public void ClosingWhileConnectedDisconnectsThenClosesAndDropsTheService()
        {
            // Connects without Connected, because closing the window performs the disconnect
            // itself.
            Connect();
            // The wait for the disconnect touches the window only from its own thread.
            Control.CheckForIllegalCrossThreadCalls = true;
            try
            {
                // BeginInvoke queues Close on the window thread without blocking the test thread,
                // which goes on to wait.
                _form.BeginInvoke(new MethodInvoker(_form.Close));
                Host.WaitUntil(() => _form.IsDisposed, 10000);
                Assert.Equal(MainUI.ConnectionState.UI_DISCONNECTED, _form.connectionState);
                // A directory query for the panel's contract returning no records shows that the
                // service was dropped with its window.
                Host.WaitUntil(() => ((QueryResponseType)Host.Call(Robot.Node.DirectoryPort,
                    new Query(new QueryRequestType(new ServiceInfoType(ui.Contract.Identifier))))).RecordList.Length == 0);
            }
            finally
            {
                // The cross-thread check is switched off again even when the test fails.
                Control.CheckForIllegalCrossThreadCalls = false;
                // A new panel for the other tests.
                if (_form.IsDisposed)
                {
                    // Creating the service again opens a new window; the wait looks for any MainUI
                    // other than the closed one.
                    Robot.Node.CreateService(new ServiceInfoType(ui.Contract.Identifier));
                    Host.WaitUntil(() => Application.OpenForms.OfType<MainUI>().Any(f => f != _form), 20000);
                }
            }
        }
    }
}
