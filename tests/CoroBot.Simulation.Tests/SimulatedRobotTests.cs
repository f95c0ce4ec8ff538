/*
 * Exercises the simulated services that the manifest starts for "My CoroBot", other than the
 * drive, through their proxy ports, the node's directory and their HTTP pages. The services update
 * on later simulation frames or timers, so each result is polled with Host.WaitUntil rather than
 * read once. The node and the inserted robot are shared by every class in the "simulation"
 * collection. Tests undo what would affect the others: IR obstacles are cleared in a finally
 * block, and the differential drive is disabled again and given time for its loop to end.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net.Http;
using Microsoft.Dss.Hosting;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.Services.Directory;
using Microsoft.Robotics.PhysicalModel;
using NorvoVo.Robotics.Simulation.Entities;
using Xunit;
using arm = NorvoVo.Robotics.Services.CoroBotArm.Proxy;
using battery = NorvoVo.Robotics.Services.CoroBotBattery.Proxy;
using camera = NorvoVo.Robotics.Services.CoroBotCamera.Proxy;
using generic = Microsoft.Robotics.Services.ArticulatedArm;
using gripper = NorvoVo.Robotics.Services.CoroBotGripperSensor.Proxy;
using ir = NorvoVo.Robotics.Services.CoroBotIR.Proxy;
using simulatedir = NorvoVo.Robotics.Simulation.Services.SimulatedIR.Proxy;

namespace CoroBot.Simulation.Tests
{
    /// <summary>
    /// The simulated services of the robot the manifest inserts ("My CoroBot"), other than its drive: arm, battery,
    /// gripper sensor, IR sensors and camera, and their pages.
    /// </summary>
    [Collection("simulation")]
    public class SimulatedRobotTests
    {
        /// <summary>
        /// The field is never read; its initializer evaluates Simulation.Node when the class is
        /// constructed.
        /// </summary>
        private readonly DssNode _node = Simulation.Node;

        /// <summary>
        /// Waits until a joint's drive target matches the expected quaternion. The service sets the
        /// target on a later frame, and float rounding in the angle conversion means each component
        /// is compared to within 1e-5 rather than for equality.
        /// </summary>
        private static void WaitForTarget(Joint joint, Microsoft.Robotics.PhysicalModel.Quaternion expected)
        {
            // Polls until all four components of the joint's drive target are within 1e-5 of those
            // expected.
            Host.WaitUntil(() =>
            {
                Microsoft.Robotics.PhysicalModel.Quaternion target = joint.State.Angular.DriveTargetOrientation;
                return Math.Abs(target.X - expected.X) < 1e-5 && Math.Abs(target.Y - expected.Y) < 1e-5 && Math.Abs(target.Z - expected.Z) < 1e-5 && Math.Abs(target.W - expected.W) < 1e-5;
            });
        }

        [Fact]
        public void TheArmTakesAPoseOnBothPorts()
        {
            // Inserted returns the entities by name; the arm entity is the one whose joints and
            // gripper are checked.
            CoroBotArmEntity entity = (CoroBotArmEntity)Simulation.Inserted("My CoroBot:Arm")["My CoroBot:Arm"];
            arm.CoroBotArmOperations coroBotArm = Simulation.Forwarder<arm.CoroBotArmOperations>("/CoroBotArm");
            arm.CoroBotArmState pose = new arm.CoroBotArmState { ShoulderPitch = 0.5, ElbowPitch = -0.5, WristRoll = 0.25, GripperWidth = 0.02, InSequenceNumber = -1 };
            Assert.IsType<DefaultReplaceResponseType>(Host.Call(coroBotArm, new arm.Replace(pose)));
            // A Get straight after the Replace already returns the new elbow value, before the
            // joints have moved.
            Assert.Equal(-0.5, ((arm.CoroBotArmState)Host.Call(coroBotArm, new arm.Get())).ElbowPitch);
            // The joints turn about X: the shoulder to PI / 2 - 0.5, the elbow and the wrist to minus their angle; each
            // finger moves half the gripper's width.
            WaitForTarget(entity.Joints[0], Microsoft.Robotics.PhysicalModel.Quaternion.FromAxisAngle(1, 0, 0, (float)(Math.PI / 2 - 0.5)));
            // An elbow pitch of -0.5 becomes a target of +0.5 about X, and a wrist roll of 0.25
            // becomes -0.25; the shoulder's PI / 2 - 0.5 is about 1.0708 rad.
            WaitForTarget(entity.Joints[1], Microsoft.Robotics.PhysicalModel.Quaternion.FromAxisAngle(1, 0, 0, 0.5f));
            WaitForTarget(entity.Joints[2], Microsoft.Robotics.PhysicalModel.Quaternion.FromAxisAngle(1, 0, 0, -0.25f));
            // A gripper width of 0.02 puts finger joint 1 at +0.01 and finger joint 0 at -0.01.
            Host.WaitUntil(() => entity.ArmGripper.Joints[1].State.Linear.DriveTargetPosition.X == 0.01f);
            // Read without waiting, as both finger targets are expected to be set in the same
            // step.
            Assert.Equal(-0.01f, entity.ArmGripper.Joints[0].State.Linear.DriveTargetPosition.X);

            // The generic articulated arm port sets a joint by name.
            generic.ArticulatedArmOperations articulatedArm = Simulation.Forwarder<generic.ArticulatedArmOperations>("/ArticulatedArm");
            // Unlike the CoroBotArm port, the angle given here is not negated: 0.3 about X is the
            // target the elbow joint gets.
            generic.SetJointTargetPoseRequest elbow = new generic.SetJointTargetPoseRequest { JointName = "Elbow", TargetOrientation = new AxisAngle(new Vector3(1, 0, 0), 0.3f) };
            Assert.IsType<DefaultUpdateResponseType>(Host.Call(articulatedArm, new generic.SetJointTargetPose(elbow)));
            WaitForTarget(entity.Joints[1], Microsoft.Robotics.PhysicalModel.Quaternion.FromAxisAngle(1, 0, 0, 0.3f));
            // The joint names come back in the order shoulder, elbow, wrist, the same order as
            // entity.Joints.
            Assert.Equal(new[] { "Shoulder", "Elbow", "Wrist" }, ((generic.ArticulatedArmState)Host.Call(articulatedArm, new generic.Get())).Joints.Select(j => j.State.Name));
        }

        [Fact]
        public void TheBatteryVoltageFallsEveryFiveSeconds()
        {
            battery.CoroBotBatteryOperations simulatedBattery = Simulation.Forwarder<battery.CoroBotBatteryOperations>("/SimulatedBattery");
            battery.CoroBotBatteryOperations notifications = new battery.CoroBotBatteryOperations();
            // The first notification after Subscribe carries the current state, so it can be read
            // straight away.
            Host.Call(simulatedBattery, new battery.Subscribe(), notifications);
            battery.CoroBotBatteryState state = Host.Next<battery.Replace>(notifications).Body;
            // From 14 V, 0.01 V less at each count.
            double voltage = state.Voltage;
            // The voltage follows from the count; for example OutSequenceNumber 3 gives 14 - 0.03
            // = 13.97 V, compared to 6 decimal places.
            Assert.Equal(14.0 - 0.01 * state.OutSequenceNumber, voltage, 6);
            // The 6000 ms wait is longer than the five-second step, so the next notification must
            // show 0.01 V less.
            Assert.Equal(voltage - 0.01, Host.Next<battery.Replace>(notifications, 6000).Body.Voltage, 6);
        }

        [Fact]
        public void TheGripperSensorGivesItsStateAndAReplaceSetsIt()
        {
            // The service path is all lowercase, unlike the other services' paths.
            gripper.CoroBotGripperSensorOperations sensor = Simulation.Forwarder<gripper.CoroBotGripperSensorOperations>("/corobotgrippersensor");
            Assert.Equal(0.0, ((gripper.CoroBotGripperSensorState)Host.Call(sensor, new gripper.Get())).GripperForce);
            gripper.CoroBotGripperSensorOperations notifications = new gripper.CoroBotGripperSensorOperations();
            Assert.IsType<SubscribeResponseType>(Host.Call(sensor, new gripper.Subscribe(), notifications));
            // The subscription's first notification carries the initial force of 0.
            Assert.Equal(0.0, Host.Next<gripper.Replace>(notifications).Body.GripperForce);
            // The new state is kept, and the subscribers are told of it.
            Assert.IsType<DefaultReplaceResponseType>(Host.Call(sensor, new gripper.Replace(new gripper.CoroBotGripperSensorState { GripperForce = 3 })));
            Assert.Equal(3.0, Host.Next<gripper.Replace>(notifications).Body.GripperForce);
            Assert.Equal(3.0, ((gripper.CoroBotGripperSensorState)Host.Call(sensor, new gripper.Get())).GripperForce);
        }

        /// <summary>The SimulatedIR service of the sensor of that name.</summary>
        private simulatedir.IROperations SimulatedIR(string name)
        {
            // Matching on the contract identifier returns every IR sensor's service, front and
            // back alike.
            QueryResponseType sensors = (QueryResponseType)Host.Call(_node.DirectoryPort,
                new Query(new QueryRequestType(new ServiceInfoType(simulatedir.Contract.Identifier))));
            return sensors.RecordList.Select(record => _node.Forwarder<simulatedir.IROperations>(record.Service))
                .Single(sensor => ((simulatedir.IRState)Host.Receive(sensor.Get())).Name == name);
        }

        /// <summary>The CoroBot IR service's state once it has found its two sensors and subscribed to them.</summary>
        private static ir.CoroBotIRState CoroBotIR()
        {
            // Polls the CoroBotIR service for up to 15 s until its OutSequenceNumber rises above
            // 0, and returns that state.
            ir.CoroBotIRState state = null;
            ir.CoroBotIROperations coroBotIR = Simulation.Forwarder<ir.CoroBotIROperations>("/CoroBotIR");
            // A sequence number above 0 is taken to mean the service has found its sensors and
            // taken in readings from them.
            Host.WaitUntil(() => (state = (ir.CoroBotIRState)Host.Call(coroBotIR, new ir.Get())).OutSequenceNumber > 0, 15000);
            return state;
        }

        [Fact]
        public void TheIRSensorsScanAndTheCoroBotIRServiceGivesTheirRanges()
        {
            simulatedir.IROperations front = SimulatedIR("My CoroBot:IRSensor:Front");
            // The timestamp at the start, so the loop below can wait for a scan newer than any
            // taken before.
            DateTime before = ((simulatedir.IRState)Host.Receive(front.Get())).TimeStamp;
            // A scan every 0.25 s; with nothing in range the reading is the range, 0.8 m.
            simulatedir.IRState state = null;
            Host.WaitUntil(() => (state = (simulatedir.IRState)Host.Receive(front.Get())).TimeStamp > before);
            Assert.Equal(0.8, state.DistanceReading, 6);
            // With no obstacle in range, the scan records no impact points.
            Assert.Empty(state.ImpactPoints);

            // The CoroBot IR service reports a reading at the range as out of range, 25.4.
            CoroBotIR();
            ir.CoroBotIROperations coroBotIR = Simulation.Forwarder<ir.CoroBotIROperations>("/CoroBotIR");
            Host.WaitUntil(() =>
            {
                ir.CoroBotIRState ranges = (ir.CoroBotIRState)Host.Call(coroBotIR, new ir.Get());
                // Both ranges have to become 25.4, since neither sensor has anything in front of
                // it.
                return ranges.LastFrontRange == 25.4 && ranges.LastBackRange == 25.4;
            });
        }

        [Fact]
        public void AnIRReadingIsTheMeanOfTheHitsInRangeAndTheCoroBotIRServiceMarksOutOfRange()
        {
            CoroBotIR();
            simulatedir.IROperations front = SimulatedIR("My CoroBot:IRSensor:Front");
            ir.CoroBotIROperations coroBotIR = Simulation.Forwarder<ir.CoroBotIROperations>("/CoroBotIR");
            // Each call fetches a fresh state, so the waits below see new readings.
            Func<ir.CoroBotIRState> ranges = () => (ir.CoroBotIRState)Host.Call(coroBotIR, new ir.Get());
            try
            {
                // The obstacle before the front sensor, as a user sets it while the simulation runs: each plane of
                // the sensor's cone hits it, and the reading is the mean of the hits under 0.8 m.
                Host.SetDevices("obstacle.My CoroBot:IRSensor:Front = 0.3");
                // The simulated sensor gives 0.3 first, and the CoroBotIR service takes it up on a
                // later update.
                Host.WaitUntil(() => Math.Abs(((simulatedir.IRState)Host.Receive(front.Get())).DistanceReading - 0.3) < 1e-6);
                Host.WaitUntil(() => Math.Abs(ranges().LastFrontRange - 0.3) < 1e-6);
                // Only the front sensor has an obstacle, so the back one stays out of range.
                Assert.Equal(25.4, ranges().LastBackRange);
                // Under 0.8 m a reading passes as it is; at 0.8 m (only a hit at the range) it is out of range.
                Host.SetDevices("obstacle.My CoroBot:IRSensor:Back = 0.79");
                Host.WaitUntil(() => Math.Abs(ranges().LastBackRange - 0.79) < 1e-6);
                Host.SetDevices("obstacle.My CoroBot:IRSensor:Front = 0.8");
                // 0.8 m equals the sensor's range, so it is reported as 25.4 and not as 0.8.
                Host.WaitUntil(() => ranges().LastFrontRange == 25.4);
                // When the line goes, nothing is in front of the sensor.
                Host.SetDevices("obstacle.My CoroBot:IRSensor:Back =");
                Host.WaitUntil(() => ranges().LastBackRange == 25.4);
            }
            finally
            {
                // Clears both obstacles even after a failure, so other tests find nothing in front
                // of either sensor.
                Host.SetDevices("obstacle.My CoroBot:IRSensor:Front =", "obstacle.My CoroBot:IRSensor:Back =");
            }
        }

        [Fact]
        public void TheSimulatedCameraGivesFramesOfItsView()
        {
            // The control panel takes the first CoroBotCamera service of the directory.
            QueryResponseType cameras = (QueryResponseType)Host.Call(_node.DirectoryPort,
                new Query(new QueryRequestType(new ServiceInfoType(camera.Contract.Identifier))));
            // The first record returned is the simulated camera, so the control panel would pick
            // it.
            Assert.EndsWith("/SimulatedCamera", cameras.RecordList[0].Service);
            camera.CoroBotCameraOperations simulatedCamera = _node.Forwarder<camera.CoroBotCameraOperations>(cameras.RecordList[0].Service);
            // The configured size has to match the frame size checked below: 640 × 480 at 24 bits
            // per pixel.
            Assert.IsType<DefaultSubmitResponseType>(Host.Call(simulatedCamera, new camera.ConfigureCamera(new camera.ConfigureCameraMessage { DeviceWidth = 640, DeviceHeight = 480, DeviceBitsPerPixel = 24 })));
            camera.CoroBotCameraState state = (camera.CoroBotCameraState)Host.Call(simulatedCamera, new camera.Get(new GetRequestType()));
            Assert.Equal("My CoroBot:Camera", state.DeviceName);
            // The state's imageData holds an encoded image, which is decoded here to check its
            // format and size.
            using (Image frame = Image.FromStream(new MemoryStream(state.imageData)))
            {
                Assert.Equal(ImageFormat.Jpeg, frame.RawFormat);
                Assert.Equal(new Size(640, 480), frame.Size);
            }
        }

        [Fact]
        public void ThePagesShowTheStatesAndTheFormsMoveTheRobot()
        {
            // Each page's HTML must contain a "CoroBot Simulated" heading.
            foreach (string path in new[] { "/SimulatedCoroBotDrive", "/SimulatedDifferentialDrive", "/SimulatedEncoders", "/CoroBotArm", "/SimulatedBattery", "/corobotgrippersensor", "/CoroBotIR" })
                Assert.Contains("<h1>CoroBot Simulated", Simulation.Http(path).Content.ReadAsStringAsync().Result);
            // The camera's page serves the frame itself as JPEG rather than an HTML page.
            Assert.Equal("image/jpeg", Simulation.Http("/SimulatedCamera").Content.Headers.ContentType.MediaType);

            // The second argument carries the form's fields; "pos" with Shoulder=0.4 has to show
            // up as a ShoulderPitch of 0.4.
            Simulation.Http("/CoroBotArm", "operation=pos&Shoulder=0.4&Elbow=-0.4&Wrist=0&Gripper=0.01");
            arm.CoroBotArmOperations coroBotArm = Simulation.Forwarder<arm.CoroBotArmOperations>("/CoroBotArm");
            Host.WaitUntil(() => ((arm.CoroBotArmState)Host.Call(coroBotArm, new arm.Get())).ShoulderPitch == 0.4);

            Microsoft.Robotics.Services.Drive.Proxy.DriveOperations drive = Simulation.Forwarder<Microsoft.Robotics.Services.Drive.Proxy.DriveOperations>("/SimulatedDifferentialDrive");
            // Each call reads the drive's IsEnabled flag afresh.
            Func<bool> enabled = () => ((Microsoft.Robotics.Services.Drive.Proxy.DriveDifferentialTwoWheelState)Host.Call(drive, new Microsoft.Robotics.Services.Drive.Proxy.Get())).IsEnabled;
            // The page's enable and disable buttons must switch IsEnabled on and then off again.
            Simulation.Http("/SimulatedDifferentialDrive", "EnableDrive=Enable");
            Host.WaitUntil(enabled);
            Simulation.Http("/SimulatedDifferentialDrive", "DisableDrive=Disable");
            Host.WaitUntil(() => !enabled());
            // Its control loop ends at its next tick.
            System.Threading.Thread.Sleep(50);
        }
    }
}
