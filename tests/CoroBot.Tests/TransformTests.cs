/*
 * Checks that the node converts between service types and their proxy types in both directions,
 * using DssNode.Convert for each conversion. Fields set on one side are read back on the other.
 */
using System.Collections.Generic;
using Microsoft.Dss.Hosting;
using Xunit;
using pm = Microsoft.Robotics.PhysicalModel;
using physics = Microsoft.Robotics.Simulation.Physics;

namespace CoroBot.Tests
{
    /// <summary>The transforms of services that are not in the code, as the node registers them.</summary>
    [Collection("robot")]
    public class TransformTests
    {
        /// <summary>
        /// Asserts first that the shared node exists, since Convert depends on that node's
        /// registered transforms.
        /// </summary>
        private static T Convert<T>(object value)
        {
            Assert.NotNull(Robot.Node);
            return (T)DssNode.Convert(value, typeof(T));
        }

        [Fact]
        public void TheDrawSquareStateConvertsBothWays()
        {
            Sample.DrawSquare.Proxy.DrawSquareState proxy = Convert<Sample.DrawSquare.Proxy.DrawSquareState>(new Sample.DrawSquare.DrawSquareState { CurrentAction = "Turning" });
            Assert.Equal("Turning", proxy.CurrentAction);
            Assert.Equal("Turning", Convert<Sample.DrawSquare.DrawSquareState>(proxy).CurrentAction);
        }

        [Fact]
        public void TheSampleSimulationTableConvertsBothWays()
        {
            Robotics.SampleSimulation.TableEntity table = new Robotics.SampleSimulation.TableEntity();
            table.State.Name = "table";
            // Places the box at y = 1 with dimensions (1, 0.1, 2). The test reads back Z = 2 on
            // the proxy and Y = 1 after the round trip.
            table.BoxShapes = new List<physics.BoxShape> { new physics.BoxShape(new physics.BoxShapeProperties(2, new pm.Pose(new pm.Vector3(0, 1, 0)), new pm.Vector3(1, 0.1f, 2))) };

            Robotics.SampleSimulation.Proxy.TableEntity proxy = Convert<Robotics.SampleSimulation.Proxy.TableEntity>(table);
            Assert.Equal("table", proxy.State.Name);
            Assert.Equal(2f, proxy.BoxShapes[0].BoxState.Dimensions.Z);

            Robotics.SampleSimulation.TableEntity back = Convert<Robotics.SampleSimulation.TableEntity>(proxy);
            Assert.Equal(1f, back.BoxShapes[0].BoxState.LocalPose.Position.Y);
            // MeshScale is never set here, yet it comes back with X equal to 1.
            Assert.Equal(1f, back.MeshScale.X);
            Assert.NotNull(Convert<Robotics.SampleSimulation.Proxy.SampleSimulationState>(new Robotics.SampleSimulation.SampleSimulationState()));
        }
    }
}
