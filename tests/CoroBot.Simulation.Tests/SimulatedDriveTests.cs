using System;
using System.Linq;
using System.Threading;
using Microsoft.Dss.Hosting;
using Microsoft.Dss.ServiceModel.Dssp;
using NorvoVo.Robotics.Simulation.Entities;
using W3C.Soap;
using Xunit;
using drive = NorvoVo.Robotics.Services.CoroBotDrive.Proxy;
using encoders = NorvoVo.Robotics.Services.CoroBotMotorEncoders.Proxy;
using generic = Microsoft.Robotics.Services.Drive.Proxy;
using motor = Microsoft.Robotics.Services.Motor.Proxy;

namespace CoroBot.Simulation.Tests
{
    /// <summary>
    /// The simulated drive of the robot the manifest inserts ("My CoroBot"): its CoroBotDrive, generic Drive and encoder
    /// ports, which turn and read the wheels of its mobile base (a wheel turns with the axle speed set on it).
    /// </summary>
    [Collection("simulation")]
    public class SimulatedDriveTests
    {
        private const double WheelRadius = 0.0548;
        private readonly DssNode _node = Simulation.Node;
        private readonly CoroBotMotorBase _base = (CoroBotMotorBase)Simulation.Inserted("My CoroBot:MobileBase")["My CoroBot:MobileBase"];
        private readonly drive.CoroBotDriveOperations _drive = Simulation.Forwarder<drive.CoroBotDriveOperations>("/SimulatedCoroBotDrive");
        private readonly generic.DriveOperations _generic = Simulation.Forwarder<generic.DriveOperations>("/SimulatedDifferentialDrive");
        private readonly encoders.CoroBotMotorEncodersOperations _encoders = Simulation.Forwarder<encoders.CoroBotMotorEncodersOperations>("/SimulatedEncoders");

        private RotatingWheelEntity[] Left
        {
            get { return new[] { _base.LeftFrontWheel, _base.LeftBackWheel }; }
        }

        private RotatingWheelEntity[] Right
        {
            get { return new[] { _base.RightFrontWheel, _base.RightBackWheel }; }
        }

        private static bool Turning(RotatingWheelEntity[] wheels, double axleSpeed)
        {
            // The base steps a wheel's axle speed by 0.5 per frame toward minus its target.
            return wheels.All(wheel => Math.Abs(wheel.Wheel.AxleSpeed - axleSpeed) <= 0.5);
        }

        private bool Stopped()
        {
            return Left.Concat(Right).All(wheel => wheel.Wheel.AxleSpeed == 0);
        }

        private void Replace(double translation, double rotation)
        {
            drive.CoroBotDriveState body = new drive.CoroBotDriveState { Translation = translation, Rotation = rotation, DriveEnable = true, InSequenceNumber = -1 };
            Assert.IsType<DefaultReplaceResponseType>(Host.Call(_drive, new drive.Replace(body)));
        }

        private void Generic(DsspOperation operation)
        {
            Assert.IsType<DefaultUpdateResponseType>(Host.Call(_generic, operation, milliseconds: 10000));
        }

        /// <summary>Disables the generic drive: its control loop, which holds the wheels while enabled, ends at its next tick.</summary>
        private void Disable()
        {
            Generic(new generic.EnableDrive(new generic.EnableDriveRequest(false)));
            Thread.Sleep(50);
        }

        [Fact]
        public void ACoroBotDriveReplaceSetsTheWheelTorques()
        {
            Disable();
            drive.CoroBotDriveOperations notifications = new drive.CoroBotDriveOperations();
            Host.Call(_drive, new drive.Subscribe(), notifications);
            Host.Next<drive.Replace>(notifications);

            // Full translation is a torque of 1 / 1.5, and the base turns a torque into an axle speed of minus ten
            // times it (forward): 0.6 gives -4 on every wheel.
            Replace(0.6, 0);
            Assert.Equal(0.6, Host.Next<drive.Replace>(notifications).Body.Translation);
            Host.WaitUntil(() => Turning(Left, -4) && Turning(Right, -4));
            // Translation 0.5 with rotation 0.5 turns only the right side, at 0.5 * sqrt(2) / 1.5.
            Replace(0.5, 0.5);
            Host.WaitUntil(() => Turning(Left, 0) && Turning(Right, -10 * 0.5 * Math.Sqrt(2) / 1.5));
            Replace(0, 0);
            Host.WaitUntil(() => Turning(Left, 0) && Turning(Right, 0));
            Assert.Equal(0.0, ((drive.CoroBotDriveState)Host.Call(_drive, new drive.Get())).Translation);
        }

        [Fact]
        public void TheGenericDriveTakesPowerSpeedStopAndUpdate()
        {
            generic.DriveOperations notifications = new generic.DriveOperations();
            Assert.IsType<SubscribeResponseType>(Host.Call(_generic, new generic.Subscribe(), notifications));
            Host.Next<generic.Update>(notifications);

            Generic(new generic.EnableDrive(new generic.EnableDriveRequest(true)));
            Assert.True(Host.Next<generic.Update>(notifications).Body.IsEnabled);
            // Raw power is the wheels' torque: forward on the left, backward on the right.
            Generic(new generic.SetDrivePower(new generic.SetDrivePowerRequest(0.3, -0.3)));
            Assert.Equal(generic.DriveState.RawPowerBusy, Host.Next<generic.Update>(notifications).Body.DriveState);
            Host.WaitUntil(() => Turning(Left, -3) && Turning(Right, 3));
            // Speed (m/s) is held by the control loop: 0.2 m/s on wheels of 0.0548 m is an axle speed of about -3.65.
            Generic(new generic.SetDriveSpeed(new generic.SetDriveSpeedRequest { LeftWheelSpeed = 0.2, RightWheelSpeed = 0.2 }));
            Host.WaitUntil(() => Turning(Left, -0.2 / WheelRadius) && Turning(Right, -0.2 / WheelRadius), 10000);
            // All stop holds the wheels where they are.
            Generic(new generic.AllStop());
            Host.WaitUntil(() => Turning(Left, 0) && Turning(Right, 0));
            Assert.Equal(generic.DriveState.Stopped, ((generic.DriveDifferentialTwoWheelState)Host.Call(_generic, new generic.Get())).DriveState);

            generic.DriveDifferentialTwoWheelState state = new generic.DriveDifferentialTwoWheelState { IsEnabled = true, DistanceBetweenWheels = 0.279,
                LeftWheel = new motor.WheeledMotorState { Radius = WheelRadius, MotorState = new motor.MotorState() },
                RightWheel = new motor.WheeledMotorState { Radius = WheelRadius, MotorState = new motor.MotorState() } };
            Generic(new generic.Update(state));
            Host.WaitUntil(() => Host.Next<generic.Update>(notifications).Body == state);
            Assert.Equal(WheelRadius, ((generic.DriveDifferentialTwoWheelState)Host.Call(_generic, new generic.Get())).RightWheel.Radius);
            Disable();
        }

        [Fact]
        public void DriveDistanceAndRotateDegreesReplyWhenTheWheelsReachTheirPidTargets()
        {
            Generic(new generic.EnableDrive(new generic.EnableDriveRequest(true)));
            double left = _base.LeftFrontWheel.Rotations;
            double right = _base.RightFrontWheel.Rotations;
            // The target is the distance over the wheel's circumference: 0.2 m is 0.581 turns; the reply comes once a
            // wheel is within 0.01 turns of it.
            Generic(new generic.DriveDistance(new generic.DriveDistanceRequest(0.2, 0.5)));
            double turns = 0.2 / (2 * Math.PI * WheelRadius);
            Assert.InRange(_base.LeftFrontWheel.Rotations - left, turns - 0.015, turns + 0.015);
            Assert.InRange(_base.RightFrontWheel.Rotations - right, turns - 0.015, turns + 0.015);

            // Turning 45 degrees moves each wheel (PI / 4) * 0.1819 / cos(atan2(0.1425, 0.113)) = 0.230 m, the left one back.
            left = _base.LeftFrontWheel.Rotations;
            right = _base.RightFrontWheel.Rotations;
            Generic(new generic.RotateDegrees(new generic.RotateDegreesRequest(45, 0.5)));
            turns = Math.PI / 4 * Math.Sqrt(0.113 * 0.113 + 0.1425 * 0.1425) / Math.Cos(Math.Atan2(0.1425, 0.113)) / (2 * Math.PI * WheelRadius);
            Assert.InRange(_base.LeftFrontWheel.Rotations - left, -turns - 0.015, -turns + 0.015);
            Assert.InRange(_base.RightFrontWheel.Rotations - right, turns - 0.015, turns + 0.015);

            // A newer command faults the one still under way.
            generic.DriveDistance far = new generic.DriveDistance(new generic.DriveDistanceRequest(1, 0.5));
            Func<int, object> farReply = DssNode.Expect(far.ResponsePort);
            _generic.Post(far);
            Generic(new generic.AllStop());
            Assert.IsType<Fault>(farReply(5000));
            Disable();
        }

        [Fact]
        public void TheEncodersCountTicksFromTheWheelRotations()
        {
            Disable();
            Host.WaitUntil(Stopped);
            Assert.IsType<DefaultSubmitResponseType>(Host.Call(_encoders, new encoders.ResetEncoders(new encoders.ResetEncodersMessage())));
            Assert.Equal(0.0, _base.LeftFrontWheel.Rotations);
            Assert.IsType<DefaultSubmitResponseType>(Host.Call(_encoders, new encoders.SetInterval(new encoders.SetIntervalMessage { NewInterval = 50 })));
            encoders.CoroBotMotorEncodersOperations notifications = new encoders.CoroBotMotorEncodersOperations();
            Host.Call(_encoders, new encoders.Subscribe(), notifications);
            Assert.Equal(50, Host.Next<encoders.Replace>(notifications).Body.UpdateInterval);

            Replace(0.6, 0);
            Host.WaitUntil(() => _base.LeftFrontWheel.Rotations > 0.5);
            Replace(0, 0);
            Host.WaitUntil(Stopped);
            // 2496 ticks per turn; the distance is the turns times the wheel's circumference.
            double rotations = _base.LeftFrontWheel.Rotations;
            encoders.CoroBotMotorEncodersState state = null;
            Host.WaitUntil(() => (state = Host.Next<encoders.Replace>(notifications).Body).LeftValue == (int)Math.Round(rotations * 2496));
            Assert.Equal(rotations * 2 * Math.PI * WheelRadius, state.LeftDistance, 3);
            Assert.Equal(state.LeftValue, state.RightValue);
            Host.Call(_encoders, new encoders.SetInterval(new encoders.SetIntervalMessage { NewInterval = 100 }));
        }
    }
}
