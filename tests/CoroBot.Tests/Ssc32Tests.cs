/*
 * Exercises the SSC-32 servo service through a port forwarded to "/SSC32", mainly by sending it
 * commands and comparing the replies, the resulting state and the lines the device reports
 * receiving. A servo move should send one line per channel, update the state and notify
 * subscribers. Out-of-range moves and unknown commands should fault without sending anything. The
 * HTTP page shows the pulses, and posting a form moves all 32 servos. Tests rely on state left by
 * earlier ones, such as channel 31 holding 1500.
 */
using System.Linq;
using Microsoft.Ccr.Core;
using Microsoft.Dss.ServiceModel.Dssp;
using W3C.Soap;
using Xunit;
using ssc32 = NorvoVo.Robotics.Services.Ssc32.Proxy;

namespace CoroBot.Tests
{
    /// <summary>
    /// Tests in the "robot" collection are not run in parallel by xUnit, so they share the one
    /// running node and its device in turn.
    /// </summary>
    [Collection("robot")]
    public class Ssc32Tests
    {
        private readonly ssc32.SSC32Operations _port = Robot.Forwarder<ssc32.SSC32Operations>("/SSC32");

        /// <summary>
        /// Builds a servo move and returns the reply itself, either a response or a Fault, so each
        /// test can check its type. The default time of 500 appears as "T500" in each line sent.
        /// </summary>
        private object Move(int[] channels, int[] widths, int time = 500)
        {
            ssc32.SSC32ServoMove move = new ssc32.SSC32ServoMove { Channels = channels, PulseWidths = widths, Time = time };
            return Host.Receive(_port.SendSSC32Command(move));
        }

        [Fact]
        public void GetReturnsThePulsesReadAtStart()
        {
            ssc32.SSC32State state = (ssc32.SSC32State)Host.Receive(_port.Get());
            Assert.Equal(1500, state.ServoPulse31);
        }

        [Fact]
        public void ServoMoveReachesTheBoardUpdatesTheStateAndNotifies()
        {
            ssc32.SSC32Operations notifications = new ssc32.SSC32Operations();
            Host.Receive(_port.Subscribe(notifications));
            // Takes the Replace that arrives after subscribing before the move, so the later Next
            // returns the notification caused by the move.
            Host.Next<ssc32.Replace>(notifications);

            string[] sent = Robot.DeviceLinesDuring(() => Assert.IsType<ssc32.SSC32ResponseType>(Move(new[] { 8, 9 }, new[] { 1200, 1800 })));

            Assert.Equal(new[] { "SSC-32 received: #8 P1200 T500", "SSC-32 received: #9 P1800 T500" }, sent);
            Assert.Equal(1800, Host.Next<ssc32.Replace>(notifications).Body.ServoPulse9);
            ssc32.SSC32State state = (ssc32.SSC32State)Host.Receive(_port.Get());
            Assert.Equal(new[] { 1200, 1800 }, new[] { state.ServoPulse8, state.ServoPulse9 });
        }

        /// <summary>
        /// The width cases lie just outside 500–2500 and the channel cases just outside 0–31.
        /// </summary>
        [Theory]
        [InlineData(10, 2501)]
        [InlineData(10, 499)]
        [InlineData(32, 1500)]
        [InlineData(-1, 1500)]
        public void AWidthOrChannelOutOfRangeFaultsAndSendsNothing(int channel, int width)
        {
            string[] sent = Robot.DeviceLinesDuring(() => Assert.IsType<Fault>(Move(new[] { channel }, new[] { width })));
            Assert.Empty(sent);
        }

        [Fact]
        public void WidthZeroIsSent()
        {
            // A width of 0 is accepted despite the range above. A time of -1 leaves the T part off
            // the line, giving "#12 P0".
            string[] sent = Robot.DeviceLinesDuring(() => Assert.IsType<ssc32.SSC32ResponseType>(Move(new[] { 12 }, new[] { 0 }, -1)));
            Assert.Equal(new[] { "SSC-32 received: #12 P0" }, sent);
        }

        [Fact]
        public void QueryPulseWidthRepliesWhatTheBoardHolds()
        {
            // Channel 31 is not moved, so the query expects its starting 1500 next to the 2000
            // just set.
            Move(new[] { 13 }, new[] { 2000 });
            ssc32.SSC32QueryPulseWidth query = new ssc32.SSC32QueryPulseWidth { Channels = new[] { 13, 31 } };
            ssc32.SSC32PulseWidthResponse response = (ssc32.SSC32PulseWidthResponse)Host.Receive(_port.SendSSC32Command(query));
            Assert.Equal(new[] { 2000, 1500 }, response.PulseWidths);
        }

        [Fact]
        public void AnotherCommandIdFaults()
        {
            // A bare command carries no id the service handles, so the reply is a Fault.
            Assert.IsType<Fault>(Host.Receive(_port.SendSSC32Command(new ssc32.SSC32Command())));
        }

        [Fact]
        public void ReplaceIsAcknowledged()
        {
            Assert.IsType<DefaultReplaceResponseType>(Host.Receive(_port.Replace(new ssc32.SSC32State())));
        }

        [Fact]
        public void HttpGetShowsThePulsesAndHttpPostMovesEveryServo()
        {
            Assert.Contains("name=\"ServoPulse31\"", Robot.Http("/SSC32"));

            // Channel i gets 1190 + 10·i, so channel 30 gets 1490 and every value is distinct.
            string form = "operation=pos&" + string.Join("&", Enumerable.Range(0, 32).Select(i => "ServoPulse" + i + "=" + (1190 + 10 * i)));
            string page = null;
            string[] sent = Robot.DeviceLinesDuring(() => page = Robot.Http("/SSC32", form));

            Assert.Equal(32, sent.Length);
            // Moves posted from the form carry S2000 rather than a T time.
            Assert.Equal("SSC-32 received: #30 P1490 S2000", sent[30]);
            Assert.Contains("value=\"1490\"", page);

            // A field that is empty moves nothing, and the page (the unchanged state) comes back at once.
            string[] none = Robot.DeviceLinesDuring(() => page = Robot.Http("/SSC32", form.Replace("ServoPulse2=1210", "ServoPulse2=")));
            Assert.Empty(none);
            Assert.Contains("value=\"1490\"", page);
        }
    }
}
