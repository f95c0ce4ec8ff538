/*
 * Drives the drive and motor-encoder services on the shared robot node and checks the SSC-32 lines
 * sent to the two drive servos, channels #0 and #1. The CoroBot drive takes translation and
 * rotation, the generic Drive contract takes wheel powers, and both end at the same servos. The
 * encoder service polls the board counts, which the tests set through the device-state file, and
 * reports them as ticks and distances.
 */
using System.Linq;
using System.Threading;
using Microsoft.Dss.ServiceModel.Dssp;
using W3C.Soap;
using Xunit;
using drive = NorvoVo.Robotics.Services.CoroBotDrive.Proxy;
using encoders = NorvoVo.Robotics.Services.CoroBotMotorEncoders.Proxy;
using generic = Microsoft.Robotics.Services.Drive.Proxy;

namespace CoroBot.Tests
{
    [Collection("robot")]
    public class DriveTests
    {
        private readonly drive.CoroBotDriveOperations _drive = Robot.Forwarder<drive.CoroBotDriveOperations>("/corobotdrive");
        private readonly generic.DriveOperations _generic = Robot.Forwarder<generic.DriveOperations>("/drive");
        private readonly encoders.CoroBotMotorEncodersOperations _encoders = Robot.Forwarder<encoders.CoroBotMotorEncodersOperations>("/corobotmotorencoders");

        /// <summary>
        /// Asserts a replace acknowledgement even when the command is refused, so a refusal shows
        /// up only as no device lines.
        /// </summary>
        private string[] Replace(double translation, double rotation, int sequence = 0, bool enable = true)
        {
            drive.CoroBotDriveState body = new drive.CoroBotDriveState { Translation = translation, Rotation = rotation, DriveEnable = enable, InSequenceNumber = sequence };
            return Robot.DeviceLinesDuring(() => Assert.IsType<DefaultReplaceResponseType>(Host.Call(_drive, new drive.Replace(body))))
                .Select(l => l.Replace("SSC-32 received: ", "")).ToArray();
        }

        private string[] Generic(Microsoft.Dss.ServiceModel.Dssp.DsspOperation operation)
        {
            return Robot.DeviceLinesDuring(() => Assert.IsType<DefaultUpdateResponseType>(Host.Call(_generic, operation)))
                .Select(l => l.Replace("SSC-32 received: ", "")).ToArray();
        }

        [Fact]
        public void ReplaceMixesIntoTheTwoDriveServosAndNotifies()
        {
            drive.CoroBotDriveOperations notifications = new drive.CoroBotDriveOperations();
            Host.Call(_drive, new drive.Subscribe(), notifications);
            Host.Next<drive.Replace>(notifications);

            // With rotation 0, translation t is expected on both servos as 1430 - 500·t: 1 gives
            // 930, 0 gives the neutral 1430, and the HTTP test's ±0.2 gives 1330 and 1530.
            Assert.Equal(new[] { "#0 P930", "#1 P930" }, Replace(1, 0));
            Assert.Equal(1, Host.Next<drive.Replace>(notifications).Body.Translation);
            Assert.Equal(new[] { "#0 P1430", "#1 P1076" }, Replace(0.5, 0.5));
            Assert.Equal(new[] { "#0 P1430", "#1 P1430" }, Replace(0, 0));
            Assert.Equal(0.0, ((drive.CoroBotDriveState)Host.Call(_drive, new drive.Get())).Translation);
        }

        [Fact]
        public void AValueOutOfRangeOrAStaleSequenceNumberMovesNothing()
        {
            // Translation 1.5 and rotation -1.01 each lie outside -1 to 1.
            Assert.Empty(Replace(1.5, 0));
            Assert.Empty(Replace(0, -1.01));
            int current = ((drive.CoroBotDriveState)Host.Call(_drive, new drive.Get())).InSequenceNumber;
            // A sequence number five ahead is accepted and sends both servos; repeating that same
            // number is then refused.
            Assert.Equal(2, Replace(0, 0, current + 5).Length);
            Assert.Empty(Replace(0.5, 0, current + 5));
        }

        [Fact]
        public void TheWatchdogStopsTheDriveWhenNoCommandComes()
        {
            drive.CoroBotDriveOperations notifications = new drive.CoroBotDriveOperations();
            Host.Call(_drive, new drive.Subscribe(), notifications);
            Host.Next<drive.Replace>(notifications);
            Replace(-1, 0);
            Host.Next<drive.Replace>(notifications);

            // No command is sent after driving backwards, so within 3 seconds the watchdog sends a
            // Replace with the drive disabled.
            drive.CoroBotDriveState stopped = Host.Next<drive.Replace>(notifications, 3000).Body;
            Assert.False(stopped.DriveEnable);
            // The last two device lines must return both servos to neutral P1430.
            Host.WaitUntil(() => Robot.DeviceLines().Skip(Robot.DeviceLines().Length - 2).SequenceEqual(new[] { "SSC-32 received: #0 P1430", "SSC-32 received: #1 P1430" }));
        }

        [Fact]
        public void HttpGetShowsTheDriveAndHttpPostDrivesIt()
        {
            Assert.Contains("name=\"Translation\"", Robot.Http("/corobotdrive"));
            string[] sent = Robot.DeviceLinesDuring(() => Robot.Http("/corobotdrive", "operation=pos&Translation=0.2&Rotation=0"));
            Assert.Equal(new[] { "SSC-32 received: #0 P1330", "SSC-32 received: #1 P1330" }, sent);
            // The same page and form at /drive, the generic Drive contract's port.
            Assert.Contains("name=\"Translation\"", Robot.Http("/drive"));
            sent = Robot.DeviceLinesDuring(() => Robot.Http("/drive", "operation=pos&Translation=-0.2&Rotation=0"));
            Assert.Equal(new[] { "SSC-32 received: #0 P1530", "SSC-32 received: #1 P1530" }, sent);
            // Stops the drive so the next test does not start with it moving.
            Replace(0, 0);
        }

        [Fact]
        public void TheGenericDriveContractDrivesTheServos()
        {
            generic.DriveOperations notifications = new generic.DriveOperations();
            Assert.IsType<SubscribeResponseType>(Host.Call(_generic, new generic.Subscribe(), notifications));
            Host.Next<generic.Update>(notifications);

            Generic(new generic.EnableDrive(new generic.EnableDriveRequest(true)));
            Assert.True(Host.Next<generic.Update>(notifications).Body.IsEnabled);
            // Left power 0.75 and right -0.375 are expected as P930 and P1680; the state keeps the
            // requested power as each wheel's speed.
            Assert.Equal(new[] { "#0 P930", "#1 P1680" }, Generic(new generic.SetDrivePower(new generic.SetDrivePowerRequest(0.75, -0.375))));
            Assert.Equal(-0.375, ((generic.DriveDifferentialTwoWheelState)Host.Call(_generic, new generic.Get())).RightWheel.WheelSpeed);
            Assert.Equal(new[] { "#0 P1430", "#1 P1430" }, Generic(new generic.AllStop()));
        }

        [Fact]
        public void TheGenericDriveOperationsItCannotDoAreNotImplemented()
        {
            Assert.IsType<Fault>(Host.Call(_generic, new generic.Update()));
            Assert.IsType<Fault>(Host.Call(_generic, new generic.SetDriveSpeed()));
            Assert.IsType<Fault>(Host.Call(_generic, new generic.RotateDegrees(new generic.RotateDegreesRequest(90, 0.5))));
            Assert.IsType<Fault>(Host.Call(_generic, new generic.DriveDistance(new generic.DriveDistanceRequest(1, 0.5))));
        }

        [Fact]
        public void TheEncodersReportTheBoardsCountsOrderedBySerialNumber()
        {
            Host.Call(_encoders, new encoders.ResetEncoders(new encoders.ResetEncodersMessage()));
            encoders.CoroBotMotorEncodersOperations notifications = new encoders.CoroBotMotorEncodersOperations();
            Host.Call(_encoders, new encoders.Subscribe(), notifications);

            // Board 10001 sorts first and becomes the left side: its -600 is expected as LeftValue
            // 3600, while board 10002's 300 becomes RightValue 1800, six ticks per count in both.
            Host.SetDevices("encoder.10002 = 300", "encoder.10001 = -600");
            // Each poll sends a Replace; waiting on the notifications lets the test continue once
            // a poll has read the new counts.
            Host.WaitUntil(() => Host.Next<encoders.Replace>(notifications).Body.RightValue == 1800);
            encoders.CoroBotMotorEncodersState state = (encoders.CoroBotMotorEncodersState)Host.Call(_encoders, new encoders.Get());
            Assert.Equal(3600, state.LeftValue);
            Assert.Equal(0.3444875, state.LeftDistance, 9);
            // The right side has half the left's ticks, so it is expected to have half its
            // distance.
            Assert.Equal(0.3444875 / 2, state.RightDistance, 9);
            Assert.Contains("RightDistance", Robot.Http("/corobotmotorencoders"));

            Host.Call(_encoders, new encoders.ResetEncoders(new encoders.ResetEncodersMessage()));
            state = (encoders.CoroBotMotorEncodersState)Host.Call(_encoders, new encoders.Get());
            Assert.Equal(new[] { 0, 0 }, new[] { state.LeftValue, state.RightValue });
            // Gives the poller time to read the boards again, checking that a reset also holds
            // after later polls.
            Thread.Sleep(300);
            state = (encoders.CoroBotMotorEncodersState)Host.Call(_encoders, new encoders.Get());
            Assert.Equal(new[] { 0, 0 }, new[] { state.LeftValue, state.RightValue });
        }

        [Fact]
        public void TheEncodersReportALongDriveWithoutWrapping()
        {
            Host.SetDevices("encoder.10002 = 0");
            Host.Call(_encoders, new encoders.ResetEncoders(new encoders.ResetEncodersMessage()));
            // 600000 counts must give 3600000 ticks, six per count with no wrap in between.
            Host.SetDevices("encoder.10002 = 600000");
            Host.WaitUntil(() => ((encoders.CoroBotMotorEncodersState)Host.Call(_encoders, new encoders.Get())).RightValue == 3600000);
            // Puts the board back to 0 so later tests start from a quiet count.
            Host.SetDevices("encoder.10002 = 0");
        }

        [Fact]
        public void SetIntervalChangesThePollingInterval()
        {
            // Post does not wait for a reply, so the new interval is waited for through Get.
            _encoders.Post(new encoders.SetInterval(new encoders.SetIntervalMessage { NewInterval = 250 }));
            Host.WaitUntil(() => ((encoders.CoroBotMotorEncodersState)Host.Call(_encoders, new encoders.Get())).UpdateInterval == 250);
            // Restores the 100 interval for the tests that follow.
            _encoders.Post(new encoders.SetInterval(new encoders.SetIntervalMessage { NewInterval = 100 }));
        }

        [Fact]
        public void AServiceTickValueConvertsToEncoderTicksAndBackWithoutFlippingItsSign()
        {
            NorvoVo.Robotics.Services.CoroBotMotorEncoders.CoroBotMotorEncodersState state = new NorvoVo.Robotics.Services.CoroBotMotorEncoders.CoroBotMotorEncodersState();
            // Set through the service's own state class: -1 is expected to read back as 0 and 1 as
            // 6.
            state.LeftValue = -1;
            state.RightValue = 1;
            Assert.Equal(new[] { 0, 6 }, new[] { state.LeftValue, state.RightValue });
        }
    }
}
