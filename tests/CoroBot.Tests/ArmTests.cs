/*
 * Drives the arm services on the shared robot node and checks what reaches the servo controller:
 * each test calls a service through a forwarder and compares the device lines logged during the
 * call with the expected SSC-32 commands. Three endpoints are covered: the CoroBot arm contract,
 * the generic articulated-arm contract over the same servos, and QuaveZa, which turns an outward
 * and upward target into joint angles. Tests read state back with Get or through a subscription,
 * whose first Replace carries the current state and is taken off before the change under test.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using Microsoft.Dss.ServiceModel.Dssp;
using W3C.Soap;
using Xunit;
using arm = NorvoVo.Robotics.Services.CoroBotArm.Proxy;
using generic = Microsoft.Robotics.Services.ArticulatedArm.Proxy;
using ik = NorvoVo.Robotics.Services.QuaveZa.Proxy;
using pm = Microsoft.Robotics.PhysicalModel.Proxy;

namespace CoroBot.Tests
{
    /// <summary>
    /// Tests in the "robot" collection share one node and, as xUnit does within a collection, run
    /// one after another, so a test that changes the arm affects the starting pose of the next.
    /// </summary>
    [Collection("robot")]
    public class ArmTests
    {
        private readonly arm.CoroBotArmOperations _arm = Robot.Forwarder<arm.CoroBotArmOperations>("/corobotarm");
        private readonly generic.ArticulatedArmOperations _generic = Robot.Forwarder<generic.ArticulatedArmOperations>("/arm");
        private readonly ik.QuaveZaOperations _ik = Robot.Forwarder<ik.QuaveZaOperations>("/quaveza");

        /// <summary>
        /// The sequence number defaults to 0; the refusal test passes the service's current number
        /// to check that a repeated number moves nothing.
        /// </summary>
        private static arm.CoroBotArmState Pose(double shoulder, double elbow, double wrist, double gripper, int sequence = 0)
        {
            return new arm.CoroBotArmState { ShoulderPitch = shoulder, ElbowPitch = elbow, WristRoll = wrist, GripperWidth = gripper, InSequenceNumber = sequence };
        }

        /// <summary>
        /// Asserts a replace acknowledgement even when the pose is refused, so a refusal shows up
        /// only as an empty list of device lines.
        /// </summary>
        private string[] Replace(arm.CoroBotArmState pose)
        {
            return Robot.DeviceLinesDuring(() => Assert.IsType<DefaultReplaceResponseType>(Host.Call(_arm, new arm.Replace(pose))));
        }

        [Fact]
        public void ReplaceMovesTheFourServosInOneTimedMoveAndNotifies()
        {
            arm.CoroBotArmOperations notifications = new arm.CoroBotArmOperations();
            Host.Call(_arm, new arm.Subscribe(), notifications);
            Host.Next<arm.Replace>(notifications);

            // Elbow -π/2, wrist π/2 and gripper 0.03302 are expected as P1750, P2500 and P500;
            // compared with the all-zero pose on the HTTP test (P750, P1500, P2500), these are a
            // full bend, a full turn and a fully open gripper.
            string[] sent = Replace(Pose(0, -Math.PI / 2, Math.PI / 2, 0.03302));

            // All four channels carry the same T100, so the servos arrive together in one timed
            // move.
            Assert.Equal(new[] { "#4 P750 T100", "#5 P1750 T100", "#6 P2500 T100", "#7 P500 T100" }, sent.Select(l => l.Replace("SSC-32 received: ", "")));
            Assert.Equal(-Math.PI / 2, Host.Next<arm.Replace>(notifications).Body.ElbowPitch);
            arm.CoroBotArmState state = (arm.CoroBotArmState)Host.Call(_arm, new arm.Get());
            Assert.Equal(Math.PI / 2, state.WristRoll);
        }

        [Fact]
        public void AnAngleOutOfRangeOrAStaleSequenceNumberMovesNothing()
        {
            // Each call puts a single value out of range: a negative shoulder, a positive elbow,
            // then a gripper wider than 0.03302.
            Assert.Empty(Replace(Pose(-0.1, -1, 0, 0.01)));
            Assert.Empty(Replace(Pose(1, 0.1, 0, 0.01)));
            Assert.Empty(Replace(Pose(1, -1, 0, 0.04)));
            int current = ((arm.CoroBotArmState)Host.Call(_arm, new arm.Get())).InSequenceNumber;
            // A sequence number equal to the current one counts as stale, even though the pose
            // itself is in range.
            Assert.Empty(Replace(Pose(1, -1, 0, 0.01, current)));
        }

        [Fact]
        public void HttpGetShowsTheJointsAndHttpPostMovesTheArm()
        {
            Assert.Contains("name=\"Gripper\"", Robot.Http("/corobotarm"));
            // The form posts joint values by field name; Gripper=0 is expected as P2500, the same
            // pulse the closed gripper gets through Replace.
            string[] sent = Robot.DeviceLinesDuring(() => Robot.Http("/corobotarm", "operation=pos&Shoulder=0&Elbow=0&Wrist=0&Gripper=0"));
            Assert.Equal(new[] { "#4 P750 T100", "#5 P750 T100", "#6 P1500 T100", "#7 P2500 T100" }, sent.Select(l => l.Replace("SSC-32 received: ", "")));
        }

        [Fact]
        public void TheGenericArmNamesItsJointsAndNotifiesSubscribers()
        {
            generic.ArticulatedArmState state = (generic.ArticulatedArmState)Host.Call(_generic, new generic.Get());
            Assert.Equal(new[] { "Shoulder", "Elbow", "Wrist", "Gripper" }, state.Joints.Select(j => j.State.Name));

            generic.ArticulatedArmOperations notifications = new generic.ArticulatedArmOperations();
            Assert.IsType<SubscribeResponseType>(Host.Call(_generic, new generic.Subscribe(), notifications));
            // The first Replace after either kind of subscription carries the current state with
            // all four joints.
            Assert.Equal(4, Host.Next<generic.Replace>(notifications).Body.Joints.Count);
            generic.ArticulatedArmOperations reliable = new generic.ArticulatedArmOperations();
            Assert.IsType<SubscribeResponseType>(Host.Call(_generic, new generic.ReliableSubscribe(), reliable));
            Assert.Equal(4, Host.Next<generic.Replace>(reliable).Body.Joints.Count);
        }

        /// <summary>
        /// Degrees are converted to radians about the X axis; the call's answer is returned as is,
        /// so callers can check for a fault.
        /// </summary>
        private object SetJoint(string joint, double degrees)
        {
            generic.SetJointTargetPose set = new generic.SetJointTargetPose(new generic.SetJointTargetPoseRequest
            {
                JointName = joint,
                TargetOrientation = new pm.AxisAngle(new pm.Vector3(1, 0, 0), (float)(degrees * Math.PI / 180))
            });
            return Host.Call(_generic, set);
        }

        [Fact]
        public void SetJointTargetPoseMovesOneServoAndTheArmStateFollows()
        {
            arm.CoroBotArmOperations notifications = new arm.CoroBotArmOperations();
            Host.Call(_arm, new arm.Subscribe(), notifications);
            Host.Next<arm.Replace>(notifications);
            // A single joint sends only its own channel and no T time, unlike the four-servo
            // Replace.
            string[] sent = Robot.DeviceLinesDuring(() => Assert.IsType<DefaultUpdateResponseType>(SetJoint("Wrist", 90)));
            Assert.Equal(new[] { "SSC-32 received: #6 P2500" }, sent);
            // Compared to 6 places because 90 degrees goes through a float angle before it becomes
            // WristRoll.
            Assert.Equal(Math.PI / 2, Host.Next<arm.Replace>(notifications).Body.WristRoll, 6);
            Robot.DeviceLinesDuring(() => SetJoint("Gripper", 45));
            // 45 degrees of gripper is expected to give a quarter of the 0.03302 full width:
            // 0.03302 × 45 / 180 = 0.008255.
            Assert.Equal(0.008255, ((arm.CoroBotArmState)Host.Call(_arm, new arm.Get())).GripperWidth, 6);
        }

        [Fact]
        public void SetJointTargetPoseFaultsOnAnUnknownJointOrABadAngleAndMovesNothing()
        {
            Assert.Empty(Robot.DeviceLinesDuring(() => Assert.IsType<Fault>(SetJoint("Knee", 10))));
            Assert.Empty(Robot.DeviceLinesDuring(() => Assert.IsType<Fault>(SetJoint("Shoulder", -10))));
            // 90 degrees is accepted on the wrist, so 91 lies just past its range.
            Assert.Empty(Robot.DeviceLinesDuring(() => Assert.IsType<Fault>(SetJoint("Wrist", 91))));
        }

        [Fact]
        public void TheOtherGenericOperationsAreNotImplemented()
        {
            Assert.IsType<Fault>(Host.Call(_generic, new generic.GetEndEffectorPose()));
            Assert.IsType<Fault>(Host.Call(_generic, new generic.SetEndEffectorPose()));
            Assert.IsType<Fault>(Host.Call(_generic, new generic.SetJointTargetVelocity()));
            Assert.IsType<Fault>(Host.Call(_generic, new generic.Replace()));
        }

        private ik.QuaveZaState IkState()
        {
            return (ik.QuaveZaState)Host.Call(_ik, new ik.Get());
        }

        private static string[] Moves(Func<object> call)
        {
            return Robot.DeviceLinesDuring(() => Assert.IsType<DefaultSubmitResponseType>(call()));
        }

        [Fact]
        public void QuaveZaReplaceSolvesTheJointsMovesTheArmAndRefusesTheForbiddenZone()
        {
            string[] sent = Robot.DeviceLinesDuring(() => Host.Call(_ik, new ik.Replace(new ik.QuaveZaState { Outward = 0.2, Upward = 0.1, GripperWidth = 0.02 })));
            // Token 2 of "SSC-32 received: #4 P… T…" is the channel, so only the order and set of
            // servos is checked, not the solved pulses.
            Assert.Equal(new[] { "#4", "#5", "#6", "#7" }, sent.Select(l => l.Split(' ')[2]));
            arm.CoroBotArmState joints = (arm.CoroBotArmState)Host.Call(_arm, new arm.Get());
            // Link lengths of the two arm segments; the forward kinematics below must land on the
            // requested target to 6 places.
            const double lower = 0.155575, upper = 0.2032;
            Assert.Equal(0.2, lower * Math.Cos(joints.ShoulderPitch) + upper * Math.Cos(joints.ShoulderPitch + joints.ElbowPitch), 6);
            Assert.Equal(0.1, lower * Math.Sin(joints.ShoulderPitch) + upper * Math.Sin(joints.ShoulderPitch + joints.ElbowPitch), 6);

            // This target lies in the refused zone: nothing is sent and Outward keeps the 0.2 set
            // above.
            Assert.Empty(Robot.DeviceLinesDuring(() => Host.Call(_ik, new ik.Replace(new ik.QuaveZaState { Outward = 0.05, Upward = -0.05, GripperWidth = 0.02 }))));
            Assert.Equal(0.2, IkState().Outward);
        }

        [Fact]
        public void QuaveZaMovesEachMoveTheArm()
        {
            // Each absolute or relative move re-solves and resends all four servos; wrist and
            // gripper moves are checked only for their own channel.
            Assert.Equal(4, Moves(() => Host.Call(_ik, new ik.AbsoluteOutwardMove(new ik.AbsoluteOutwardMovementMessage { Outward = 0.25 }))).Length);
            Assert.Equal(4, Moves(() => Host.Call(_ik, new ik.AbsoluteUpwardMove(new ik.AbsoluteUpwardMovementMessage { Upward = 0.05 }))).Length);
            Assert.Contains("SSC-32 received: #6 P2500 T100", Moves(() => Host.Call(_ik, new ik.AbsoluteWristMove(new ik.AbsoluteWristMovementMessage { WristRoll = Math.PI / 2 }))));
            Assert.Contains("SSC-32 received: #7 P500 T100", Moves(() => Host.Call(_ik, new ik.AbsoluteGripperMove(new ik.AbsoluteGripperMovementMessage { GripperWidth = 0.03302 }))));
            // Relative to the earlier absolute moves: Outward 0.25 - 0.05 = 0.2 and Upward 0.05 +
            // 0.05 = 0.1, the values asserted below.
            Assert.Equal(4, Moves(() => Host.Call(_ik, new ik.RelativeMove(new ik.RelativeMovementMessage { Outward = -0.05, Upward = 0.05 }))).Length);

            ik.QuaveZaState state = IkState();
            Assert.Equal(new[] { 0.2, 0.1, Math.PI / 2, 0.03302 }, new[] { state.Outward, state.Upward, state.WristRoll, state.GripperWidth }, new Close());
        }

        [Fact]
        public void QuaveZaFaultsAGripperWidthOutOfRangeAndKeepsItsPlaceForATargetOutOfReach()
        {
            // 0.05 is wider than the 0.03302 full opening, so the move is refused with a fault.
            Assert.IsType<Fault>(Host.Call(_ik, new ik.AbsoluteGripperMove(new ik.AbsoluteGripperMovementMessage { GripperWidth = 0.05 })));
            double outward = IkState().Outward;
            // Outward +1 is beyond the reach of the two links; the call is still acknowledged but
            // the position is left unchanged.
            Moves(() => Host.Call(_ik, new ik.RelativeMove(new ik.RelativeMovementMessage { Outward = 1 })));
            Assert.Equal(outward, IkState().Outward);
        }

        [Fact]
        public void QuaveZaNotifiesSubscribersAndServesItsPage()
        {
            ik.QuaveZaOperations notifications = new ik.QuaveZaOperations();
            Assert.IsType<SubscribeResponseType>(Host.Call(_ik, new ik.Subscribe(), notifications));
            Host.Next<ik.Replace>(notifications);
            Host.Call(_ik, new ik.AbsoluteWristMove(new ik.AbsoluteWristMovementMessage { WristRoll = 0.5 }));
            Assert.Equal(0.5, Host.Next<ik.Replace>(notifications).Body.WristRoll);

            Assert.Contains("name=\"Outward\"", Robot.Http("/quaveza"));
            string[] sent = Robot.DeviceLinesDuring(() => Robot.Http("/quaveza", "operation=pos&Outward=0.2&Upward=0.1&Wrist=0&Gripper=0.01651"));
            Assert.Contains("SSC-32 received: #7 P1500 T100", sent);
            Assert.Equal(0.01651, IkState().GripperWidth);
        }

        [Fact]
        public void QuaveZaReadsItsLinkLengthsWrittenWithAPointUnderADecimalCommaCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Under de-DE the decimal separator is a comma, so a new instance created now must
            // still read its link lengths written with a point.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try { Robot.Node.CreateService(new ServiceInfoType(ik.Contract.Identifier, "/quavezacomma")); }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
            ik.QuaveZaOperations comma = Robot.Forwarder<ik.QuaveZaOperations>("/quavezacomma");
            Moves(() => Host.Call(comma, new ik.AbsoluteOutwardMove(new ik.AbsoluteOutwardMovementMessage { Outward = 0.25 })));
            Assert.Equal(0.25, ((ik.QuaveZaState)Host.Call(comma, new ik.Get())).Outward);
            // Dropping the extra instance leaves only the shared /quaveza service for the other
            // tests.
            Host.Call(comma, new DsspDefaultDrop());
        }

        /// <summary>
        /// Compares doubles within 1e-9; GetHashCode gives one value for all numbers so that values
        /// close enough to be equal never hash apart.
        /// </summary>
        private class Close : System.Collections.Generic.IEqualityComparer<double>
        {
            public bool Equals(double a, double b) { return Math.Abs(a - b) < 1e-9; }
            public int GetHashCode(double value) { return 0; }
        }
    }
}
