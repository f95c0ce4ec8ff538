using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Hosting;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.Services.Directory;
using Microsoft.Robotics.PhysicalModel;
using Microsoft.Robotics.Simulation.Engine;
using Robotics.ClassPackEnvironment;
using W3C.Soap;
using Xunit;
using corobotsim = NorvoVo.Robotics.Simulation.Services.CoroBotSim.Proxy;

namespace CoroBot.Simulation.Tests
{
    /// <summary>The simulation manifest's services: the room (ClassPackEnvironment) and the robot inserter (CoroBotSim).</summary>
    [Collection("simulation")]
    public class SimulationTests
    {
        private readonly DssNode _node = Simulation.Node;

        [Fact]
        public void StartingBuildsTheRoomAndInsertsTheRobot()
        {
            Dictionary<string, VisualEntity> room = Simulation.Inserted("Sun", "simple ground", "WallA1", "WallA2", "WallB1", "WallB2",
                "WallOne", "box 1", "box 2", "box 3", "box 4", "box 5", "box 6", "CabinetWithBooks", "FilingCabinet", "greenTable",
                "crazyTable", "endTable", "InlineCabinet", "norvovoPoster", "CabinetSet", "CrateLarge", "CrateSmall", "roundTable",
                "drawersBig", "My CoroBot:MobileBase", "My CoroBot:Arm");
            Assert.Equal(new Vector4(0.8f, 0.25f, 0.25f, 1), ((SingleShapeEntity)room["box 1"]).BoxShape.State.DiffuseColor);
            Assert.Equal(new Vector4(0.25f, 0.25f, 0.8f, 1), ((SingleShapeEntity)room["box 2"]).BoxShape.State.DiffuseColor);
            Assert.Equal(new Vector4(0.25f, 0.8f, 0.25f, 1), ((SingleShapeEntity)room["box 3"]).BoxShape.State.DiffuseColor);
            // The sun shines down on the room.
            Assert.True(((LightSourceEntity)room["Sun"]).Direction.Y < 0);
        }

        [Fact]
        public void InsertRobotBuildsTheRobotAndCreatesItsServices()
        {
            corobotsim.CoroBotSimOperations sim = Simulation.Forwarder<corobotsim.CoroBotSimOperations>("/CoroBotSim");
            // Two robots, one right after the other.
            PortSet<DefaultUpdateResponseType, Fault> second = sim.InsertRobot(new corobotsim.InsertRobotRequest(new Microsoft.Robotics.PhysicalModel.Proxy.Vector3(2, 0, 2), "Second CoroBot"));
            PortSet<DefaultUpdateResponseType, Fault> third = sim.InsertRobot(new corobotsim.InsertRobotRequest(new Microsoft.Robotics.PhysicalModel.Proxy.Vector3(-2, 0, 2), "Third CoroBot"));
            object reply = Host.Receive(second, 30000);
            Assert.IsType<Fault>(Host.Receive(third, 30000));

            Dictionary<string, VisualEntity> robot = Simulation.Inserted("Second CoroBot:MobileBase", "Second CoroBot:Camera",
                "Second CoroBot:IRSensor:Front", "Second CoroBot:IRSensor:Back", "Second CoroBot:Battery", "Second CoroBot:Arm");
            VisualEntity mobileBase = robot["Second CoroBot:MobileBase"];
            Assert.Equal(new Vector3(2, 0.06f, 2), mobileBase.State.Pose.Position);
            foreach (string part in new[] { "Camera", "IRSensor:Front", "IRSensor:Back", "Battery", "Arm" })
                Assert.Same(mobileBase, robot["Second CoroBot:" + part].Parent);
            // The manifest's robot was built with all its services, and CoroBotSim replied with success; these get their
            // simulated services too (they enter the directory once their entity is in: the drive, camera, battery, arm
            // and gripper sensor, two IR sensors and the IR service that reads them), but QuaveZa runs once per node
            // (one instance only), so its second creation faults and the code replies with its fault.
            Assert.Contains(Simulation.Log(), line => line.Contains("/classpackenvironment: My CoroBot insterted successfully"));
            Dictionary<string, int> services = new Dictionary<string, int>
            {
                { "http://www.norvovo.com/2007/09/corobotsimulateddrive.html", 3 },
                { "http://www.norvovo.com/2006/09/corobotsimulatedcamera.html", 3 },
                { "http://www.norvovo.com/2007/12/corobotsimulatedbattery.html", 3 },
                { "http://www.norvovo.com/2008/01/corobotsimulatedarm.html", 3 },
                { "http://www.norvovo.com/2008/01/corobotsimulatedgrippersensor.html", 3 },
                { "http://www.norvovo.com/2007/09/simulatedir.html", 6 },
                { "http://www.norvovo.com/2007/12/corobotsimulatedir.html", 3 },
                { "http://www.norvovo.com/2007/05/quaveza.html", 1 },
            };
            foreach (KeyValuePair<string, int> service in services)
            {
                Host.WaitUntil(() => ((QueryResponseType)Host.Call(_node.DirectoryPort,
                    new Query(new QueryRequestType(new ServiceInfoType(service.Key))))).RecordList.Length == service.Value);
            }
            Assert.Equal("Error constructing simulated robot", Assert.IsType<Fault>(reply).Reason[0].Value);

            // Each robot's IR service subscribes to the two sensors of its own robot: each of the six once.
            Func<string[]> subscribed = () => Simulation.Log().Where(line => line.Contains("/SimulatedIR") && line.Contains(": Subscribe request from"))
                .Select(line => line.Substring(0, line.IndexOf(": Subscribe request from")).Split(' ').Last()).ToArray();
            Host.WaitUntil(() => subscribed().Length >= 6, 15000);
            Assert.Equal(6, subscribed().Distinct().Count());
            // A robot whose base the simulation refuses (its name is taken) is answered with a fault.
            Assert.IsType<Fault>(Host.Receive(sim.InsertRobot(new corobotsim.InsertRobotRequest(new Microsoft.Robotics.PhysicalModel.Proxy.Vector3(0, 0, 4), "Second CoroBot")), 10000));
        }

        [Fact]
        public void GetGivesTheStatesOfBothServices()
        {
            corobotsim.CoroBotSimState sim = (corobotsim.CoroBotSimState)Host.Call(Simulation.Forwarder<corobotsim.CoroBotSimOperations>("/CoroBotSim"), new corobotsim.Get());
            // It names the robot inserted last.
            Simulation.Inserted(sim.Name + ":MobileBase");
            Assert.IsType<ClassPackEnvironmentState>(Host.Call(Simulation.Forwarder<ClassPackEnvironmentOperations>("/classpackenvironment"), new Get()));
        }
    }
}
