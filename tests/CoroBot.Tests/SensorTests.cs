/*
 * Checks the four sensor services of the shared robot node through their forwarders: the interface
 * board, the battery, the IR ranger and the gripper force sensor. Each test subscribes a fresh
 * port, changes device inputs with Host.SetDevices, and then reads notifications with Host.Next or
 * the state with Get. The HTTP page check shows that the state is also served as a page. Inputs
 * start from the values the node was started with, and several tests set them back at the end.
 */
using Microsoft.Dss.ServiceModel.Dssp;
using Xunit;
using battery = NorvoVo.Robotics.Services.CoroBotBattery.Proxy;
using board = NorvoVo.Robotics.Services.CoroBotInterfaceBoard.Proxy;
using gripper = NorvoVo.Robotics.Services.CoroBotGripperSensor.Proxy;
using ir = NorvoVo.Robotics.Services.CoroBotIR.Proxy;

namespace CoroBot.Tests
{
    /// <summary>
    /// Sharing the robot collection with the panel tests makes xUnit run them one after another
    /// against the one node.
    /// </summary>
    [Collection("robot")]
    public class SensorTests
    {
        private readonly board.CoroBotInterfaceBoardOperations _board = Robot.Forwarder<board.CoroBotInterfaceBoardOperations>("/corobotinterfaceboard");
        private readonly battery.CoroBotBatteryOperations _battery = Robot.Forwarder<battery.CoroBotBatteryOperations>("/corobotbattery");
        private readonly ir.CoroBotIROperations _ir = Robot.Forwarder<ir.CoroBotIROperations>("/corobotir");
        private readonly gripper.CoroBotGripperSensorOperations _gripper = Robot.Forwarder<gripper.CoroBotGripperSensorOperations>("/corobotgrippersensor");

        [Fact]
        public void TheBoardReportsItsInputsAndNotifiesTheirChanges()
        {
            board.CoroBotInterfaceBoardOperations notifications = new board.CoroBotInterfaceBoardOperations();
            Host.Call(_board, new board.Subscribe(), notifications);
            // The first notification after subscribing is a Replace carrying all 8 analog inputs.
            Assert.Equal(8, Host.Next<board.Replace>(notifications).Body.AnalogInputs.Length);

            // 700 is input 0's start-up value.
            Assert.Equal(700, Host.Next<board.SensorChange>(notifications).Body.SensorValue);
            Host.SetDevices("sensor.5 = 321", "input.4 = 1");
            // Takes notifications until one carries 321, since changes for other inputs may arrive
            // first.
            Host.WaitUntil(() => Host.Next<board.SensorChange>(notifications).Body.SensorValue == 321);
            Assert.Equal(4, Host.Next<board.InputChange>(notifications).Body.InputPort);
            board.CoroBotInterfaceBoardState state = (board.CoroBotInterfaceBoardState)Host.Call(_board, new board.Get());
            Assert.Equal(321, state.AnalogInputs[5]);
            Assert.True(state.DigitalInputs[4]);
            Assert.Contains("<AnalogInputs>", Robot.Http("/corobotinterfaceboard"));
        }

        [Fact]
        public void SetOutputSetsADigitalOutput()
        {
            board.CoroBotInterfaceBoardOperations notifications = new board.CoroBotInterfaceBoardOperations();
            Host.Call(_board, new board.Subscribe(), notifications);
            // SetOutput answers with a default submit response, then notifies the change and sets
            // the state.
            Assert.IsType<DefaultSubmitResponseType>(Host.Call(_board, new board.SetOutput(new board.SetOutputMessage { OutputPort = 2, OutputValue = true })));
            Assert.Equal(2, Host.Next<board.OutputChange>(notifications).Body.OutputPort);
            Assert.True(((board.CoroBotInterfaceBoardState)Host.Call(_board, new board.Get())).DigitalOutputs[2]);
        }

        [Fact]
        public void TheBatteryVoltageFollowsInputZero()
        {
            // Input 0 at 700 reads 12 V, and at 750 it reads 15 V, so those 50 counts span 3 V.
            Assert.Equal(12.0, ((battery.CoroBotBatteryState)Host.Call(_battery, new battery.Get())).Voltage, 9);
            battery.CoroBotBatteryOperations notifications = new battery.CoroBotBatteryOperations();
            Host.Call(_battery, new battery.Subscribe(), notifications);
            // The Replace that follows the subscription is skipped, so the next one comes from the
            // change.
            Host.Next<battery.Replace>(notifications);
            Host.SetDevices("sensor.0 = 750");
            Assert.Equal(15.0, Host.Next<battery.Replace>(notifications).Body.Voltage, 9);
            Assert.Contains("Voltage", Robot.Http("/corobotbattery"));
            // A Replace with an empty state is accepted.
            Assert.IsType<DefaultReplaceResponseType>(Host.Call(_battery, new battery.Replace(new battery.CoroBotBatteryState())));
            Host.SetDevices("sensor.0 = 700");
        }

        [Fact]
        public void TheIrRangesComeFromInputsOneAndTwoThroughTheTable()
        {
            // Input 1 has been 400 (2.0 V) since the start: the range is there without a change.
            Assert.Equal((0.25 / -0.275 + 6) * 0.01, ((ir.CoroBotIRState)Host.Call(_ir, new ir.Get())).LastFrontRange, 9);
            ir.CoroBotIROperations notifications = new ir.CoroBotIROperations();
            Host.Call(_ir, new ir.Subscribe(), notifications);
            Host.Next<ir.Replace>(notifications);

            // Input 1 at 222 gives a 0.1 m front range; input 2 at 50 gives a back range that is
            // compared exactly with 25.400000000000002.
            Host.SetDevices("sensor.1 = 222", "sensor.2 = 50");
            Host.WaitUntil(() =>
            {
                ir.CoroBotIRState state = (ir.CoroBotIRState)Host.Call(_ir, new ir.Get());
                return System.Math.Abs(state.LastFrontRange - 0.1) < 1e-9 && state.LastBackRange == 25.400000000000002;
            });
            Host.SetDevices("sensor.1 = 400");
            // Input 1 back at 400 restores the start-up range of about 0.0509.
            Host.WaitUntil(() => System.Math.Abs(Host.Next<ir.Replace>(notifications).Body.LastFrontRange - (0.25 / -0.275 + 6) * 0.01) < 1e-9);
            Assert.Contains("LastBackRange", Robot.Http("/corobotir"));
        }

        [Fact]
        public void TheGripperForceIsInputThreeInThousandths()
        {
            gripper.CoroBotGripperSensorOperations notifications = new gripper.CoroBotGripperSensorOperations();
            Host.Call(_gripper, new gripper.Subscribe(), notifications);
            Host.SetDevices("sensor.3 = 250");
            // 250 thousandths is a force of 0.25.
            Host.WaitUntil(() => Host.Next<gripper.Replace>(notifications).Body.GripperForce == 0.25);
            Assert.Equal(0.25, ((gripper.CoroBotGripperSensorState)Host.Call(_gripper, new gripper.Get())).GripperForce);
            Assert.Contains("GripperForce", Robot.Http("/corobotgrippersensor"));
            // A Replace keeps its state and tells the subscribers.
            Assert.IsType<DefaultReplaceResponseType>(Host.Call(_gripper, new gripper.Replace(new gripper.CoroBotGripperSensorState { GripperForce = 0.5 })));
            Assert.Equal(0.5, Host.Next<gripper.Replace>(notifications).Body.GripperForce);
            Assert.Equal(0.5, ((gripper.CoroBotGripperSensorState)Host.Call(_gripper, new gripper.Get())).GripperForce);
            Host.SetDevices("sensor.3 = 0");
            // Input 3 back at 0 must bring the force down to 0.
            Host.WaitUntil(() => Host.Next<gripper.Replace>(notifications).Body.GripperForce == 0);
        }
    }
}
