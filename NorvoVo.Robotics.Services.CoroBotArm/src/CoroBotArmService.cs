/*
 * Drives a four-joint robot arm (shoulder, elbow, wrist, gripper) through an SSC-32 servo
 * controller partner, exposing both its own CoroBotArm contract and the ArticulatedArm contract as
 * an alternate port. The static constructor reads servo channels and joint offsets from a config
 * file once per process; Start logs any config errors, builds the four named joints of the
 * alternate-contract state and attaches the alternate handlers to the main interleave.
 * Main-contract Replace requests, including those built from HTTP form posts, are range-checked,
 * converted to pulse widths and sent as one four-servo move. Per-joint SetJointTargetPose requests
 * move a single servo and notify subscribers of both contracts, each through its own subscription
 * manager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using W3C.Soap;
using System.Net;
using System.IO;
/// NORVOVO
using XMLConfig;
/// COROBOT
using NorvoVo.Robotics.Services.CoroBotArm;
using ssc32 = NorvoVo.Robotics.Services.Ssc32.Proxy;
/// MICROSOFT
using dss = Microsoft.Dss;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.DsspHttp;
using Microsoft.Dss.Core.DsspHttpUtilities;
using Microsoft.Dss.ServiceModel.Dssp;
using dssphttp = Microsoft.Dss.Core.DsspHttp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using Microsoft.Dss.Services.SubscriptionManager;
using Microsoft.Ccr.Core;
using Microsoft.Ccr.Core.Arbiters;
using Proxy = Microsoft.Robotics.Services.ArticulatedArm.Proxy;
using PMproxy = Microsoft.Robotics.PhysicalModel.Proxy;
namespace NorvoVo.Robotics.Services.CoroBotArm
{
    /// <summary>
    /// The alternate contract lets clients that only know the ArticulatedArm contract read and move
    /// the arm.
    /// </summary>
    [DisplayName("CoroBot Robotic Arm")]
    [Description("The CoroBotArm Service allows all of the arm joints to be controlled directly")]
    [Contract(Contract.Identifier)]
    [AlternateContract(Proxy.Contract.Identifier)]
    public class CoroBotArmService : DsspServiceBase
    {
        /// <summary>
        /// Zero-radian defaults, so with no configured offsets the joint limits and pulse mappings
        /// are unshifted.
        /// </summary>
        private const double RAD_DEFAULT_ELBOW_OFFSET = 0.0;
        private const double RAD_DEFAULT_SHOULDER_OFFSET = 0.0;
        /// <summary>
        /// Readonly yet passed by ref to the config reader, which C# allows only inside the static
        /// constructor below.
        /// </summary>
        static readonly int SHOULDER_CHANNEL;
        static readonly int ELBOW_CHANNEL;
        static readonly int WRIST_CHANNEL;
        static readonly int GRIPPER_CHANNEL;
        /// <summary>
        /// Offsets in radians; the shoulder offset only shifts its pulse mapping, while the elbow
        /// offset also narrows the admissible elbow range.
        /// </summary>
        static double m_radElbowOffset = RAD_DEFAULT_ELBOW_OFFSET;
        static double m_radShoulderOffset = RAD_DEFAULT_SHOULDER_OFFSET;
        /// <summary>
        /// Runs once, before the first use of the type. A failed read or a duplicate channel only
        /// flags an error and startup continues.
        /// </summary>
        static CoroBotArmService()
        {
            // Defaults assigned before the config read, so the FlagError messages report these
            // values.
            SHOULDER_CHANNEL = 4;
            ELBOW_CHANNEL = 5;
            WRIST_CHANNEL = 6;
            GRIPPER_CHANNEL = 7;
            // Later keys are looked up relative to the CoroBotConfig/Arm section of this fixed
            // file path.
            XMLConfig.XMLConfig.SetConfigFile("C:\\config.xml", "CoroBotConfig/Arm");
            if (!XMLConfig.XMLConfig.GetAsDouble("ShoulderOffset", ref m_radShoulderOffset))
                XMLConfig.XMLConfig.FlagError("Failed to get CoroBotConfig/Arm/ShoulderOffset from config file, using default: " + RAD_DEFAULT_SHOULDER_OFFSET);
            if (!XMLConfig.XMLConfig.GetAsDouble("ElbowOffset", ref m_radElbowOffset))
                XMLConfig.XMLConfig.FlagError("Failed to get CoroBotConfig/Arm/ElbowOffset from config file, using default: " + RAD_DEFAULT_ELBOW_OFFSET);
            if (!XMLConfig.XMLConfig.GetAsInt("ShoulderChannel", ref SHOULDER_CHANNEL))
                XMLConfig.XMLConfig.FlagError("Failed to get CoroBotConfig/Arm/ShoulderChannel from config file, using default: " + SHOULDER_CHANNEL);
            if (!XMLConfig.XMLConfig.GetAsInt("ElbowChannel", ref ELBOW_CHANNEL))
                XMLConfig.XMLConfig.FlagError("Failed to get CoroBotConfig/Arm/ElbowChannel from config file, using default: " + ELBOW_CHANNEL);
            if (!XMLConfig.XMLConfig.GetAsInt("WristChannel", ref WRIST_CHANNEL))
                XMLConfig.XMLConfig.FlagError("Failed to get CoroBotConfig/Arm/WristChannel from config file, using default: " + WRIST_CHANNEL);
            if (!XMLConfig.XMLConfig.GetAsInt("GripperChannel", ref GRIPPER_CHANNEL))
                XMLConfig.XMLConfig.FlagError("Failed to get CoroBotConfig/Arm/GripperChannel from config file, using default: " + GRIPPER_CHANNEL);
            // All six channel pairs are compared, because two joints on one channel would mean two
            // entries in the same move command driving the same servo output.
            if (ELBOW_CHANNEL == SHOULDER_CHANNEL)
                XMLConfig.XMLConfig.FlagError("Elbow Channel and Shoulder Channel are the same: " + ELBOW_CHANNEL);
            if (WRIST_CHANNEL == ELBOW_CHANNEL)
                XMLConfig.XMLConfig.FlagError("Wrist Channel and Elbow Channel are the same: " + WRIST_CHANNEL);
            if (WRIST_CHANNEL == SHOULDER_CHANNEL)
                XMLConfig.XMLConfig.FlagError("Wrist Channel and Shoulder Channel are the same: " + WRIST_CHANNEL);
            if (GRIPPER_CHANNEL == WRIST_CHANNEL)
                XMLConfig.XMLConfig.FlagError("Gripper Channel and Wrist Channel are the same: " + GRIPPER_CHANNEL);
            if (GRIPPER_CHANNEL == ELBOW_CHANNEL)
                XMLConfig.XMLConfig.FlagError("Gripper Channel and Elbow Channel are the same: " + GRIPPER_CHANNEL);
            if (GRIPPER_CHANNEL == SHOULDER_CHANNEL)
                XMLConfig.XMLConfig.FlagError("Gripper Channel and Shoulder Channel are the same: " + GRIPPER_CHANNEL);
        }
        /// <summary>
        /// Holds the main-contract joint values and sequence numbers, plus m_msArmState, the
        /// ArticulatedArm view returned on the alternate port.
        /// </summary>
        CoroBotArmState _state = new CoroBotArmState();

        [ServicePort("/corobotarm", AllowMultipleInstances = false)]
        CoroBotArmOperations _mainPort = new CoroBotArmOperations();
        
        [AlternateServicePort("/arm", AlternateContract = Proxy.Contract.Identifier, AllowMultipleInstances = false)]
        Proxy.ArticulatedArmOperations _alternatePort = new Proxy.ArticulatedArmOperations();


        /// <summary>
        /// Every move is posted to this partner; an existing SSC-32 service is reused, or one is
        /// created.
        /// </summary>
        [Partner("ServoController", Contract = ssc32.Contract.Identifier, CreationPolicy = PartnerCreationPolicy.UseExistingOrCreate)]
        ssc32.SSC32Operations _ssc32Port = new ssc32.SSC32Operations();
        

        /// <summary>
        /// Subscribers of the main contract; they receive CoroBotArm Replace notifications carrying
        /// _state.
        /// </summary>
        [Partner("SubMgr", Contract = Microsoft.Dss.Services.SubscriptionManager.Contract.Identifier, CreationPolicy = PartnerCreationPolicy.UsePartnerListEntry)]
        SubscriptionManagerPort _submgrPort = new SubscriptionManagerPort();

        /// <summary>
        /// Kept separate from _submgrPort so Proxy.Replace notifications carrying m_msArmState only
        /// reach alternate-contract subscribers.
        /// </summary>
        [Partner("MSSubMgr", Contract = Microsoft.Dss.Services.SubscriptionManager.Contract.Identifier, CreationPolicy = PartnerCreationPolicy.UsePartnerListEntry)]
        SubscriptionManagerPort _msSubmgrPort = new SubscriptionManagerPort();

        /// <summary>
        /// Replaced in Start by an instance bound to the service environment; HttpPostHandler uses
        /// it to read form data.
        /// </summary>
        DsspHttpUtilitiesPort _httpUtilities = new DsspHttpUtilitiesPort();

        public CoroBotArmService(DsspServiceCreationPort creationPort) : 	base(creationPort)
		{
        }
        /// <summary>
        /// Joints are built before base.Start activates handlers, so MSGetHandler and subscription
        /// handlers never post a state with a null Joints list.
        /// </summary>
        protected override void Start()
        {
            foreach (string error in XMLConfig.XMLConfig.GetErrors())
                base.LogError(error);
            _httpUtilities = DsspHttpUtilitiesService.Create(Environment);
            // Index order 0..3 matches the names below; MSSetJointPoseHandler finds joints by
            // name, not by index.
            _state.m_msArmState.Joints = new System.Collections.Generic.List<PMproxy.Joint>(4);
            _state.m_msArmState.Joints.Add(new PMproxy.Joint());
            _state.m_msArmState.Joints.Add(new PMproxy.Joint());
            _state.m_msArmState.Joints.Add(new PMproxy.Joint());
            _state.m_msArmState.Joints.Add(new PMproxy.Joint());
            _state.m_msArmState.Joints[0].State = new PMproxy.JointProperties();
            _state.m_msArmState.Joints[1].State = new PMproxy.JointProperties();
            _state.m_msArmState.Joints[2].State = new PMproxy.JointProperties();
            _state.m_msArmState.Joints[3].State = new PMproxy.JointProperties();
            _state.m_msArmState.Joints[0].State.Name = "Shoulder";
            _state.m_msArmState.Joints[1].State.Name = "Elbow";
            _state.m_msArmState.Joints[2].State.Name = "Wrist";
            _state.m_msArmState.Joints[3].State.Name = "Gripper";
            base.Start();
			// Merging into the main interleave makes the exclusive alternate handlers mutually
			// exclusive with main-port exclusive handlers such as ReplaceHandler, which matters
			// because MSSetJointPoseHandler writes _state. Get only reads, so it can run
			// concurrently.
			base.MainPortInterleave.CombineWith(new Interleave(
				new ExclusiveReceiverGroup(
					Arbiter.ReceiveWithIterator<Proxy.Replace>(true, _alternatePort, MSReplace),
                    Arbiter.ReceiveWithIterator<Proxy.Subscribe>(true, _alternatePort, MSSubscribeHandler),
                    Arbiter.ReceiveWithIterator<Proxy.ReliableSubscribe>(true, _alternatePort, MSReliableSubscribeHandler),
                    Arbiter.ReceiveWithIterator<Proxy.GetEndEffectorPose>(true, _alternatePort, MSGetEndEffectorHandler),
                    Arbiter.ReceiveWithIterator<Proxy.SetEndEffectorPose>(true, _alternatePort, MSSetEndEffectorHandler),
                    Arbiter.ReceiveWithIterator<Proxy.SetJointTargetPose>(true, _alternatePort, MSSetJointPoseHandler),
                    Arbiter.ReceiveWithIterator<Proxy.SetJointTargetVelocity>(true, _alternatePort, MSSetJointVelocityHandler)
				),
				new ConcurrentReceiverGroup(
					Arbiter.ReceiveWithIterator<Proxy.Get>(true, _alternatePort, MSGetHandler)
				)
			));
        }

        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public virtual IEnumerator<ITask> GetHandler(Get get)
        {
            get.ResponsePort.Post(_state);
            yield break;
        }

        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public IEnumerator<ITask> HttpGetHandler(HttpGet httpGet)
        {
			// The XSLT resource lets a browser render the state returned by this response.
			httpGet.ResponsePort.Post(new HttpResponseType(HttpStatusCode.OK, _state, _transform));
			yield break;
        }

        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public IEnumerator<ITask> SubscribeHandler(Subscribe subscribe)
        {
            SubscribeRequestType request = subscribe.Body;
            // After the manager accepts the subscription, the current state is sent to that one
            // subscriber so it starts with a full snapshot instead of waiting for the next change.
            yield return Arbiter.Choice(SubscribeHelper(_submgrPort, request, subscribe.ResponsePort),
                delegate(SuccessResult success)
                {
                    LogInfo("CoroBotArm subscription received from: " + request.Subscriber + "\nSubscribe successful");
                    SendNotification<Replace>(_submgrPort, request.Subscriber, _state);
                },
                delegate(Exception e)
                {
                    LogError("CoroBotArm subscription received from: " + request.Subscriber + "\nSubscribe failed");
                    LogError(e);
                });
        }
        /// <summary>
        /// Limits: gripper 0 to 0.03302 m, wrist ±π/2, shoulder 0 to 3π/4, elbow from -3π/4 +
        /// offset up to -offset. With an elbow offset of 0.1 the elbow range becomes about -2.256
        /// to -0.1 rad.
        /// </summary>
        public bool IsConfigurationAdmissible(CoroBotArmState state)
        {
            return  ((state.GripperWidth >= 0.0) && (state.GripperWidth <= 0.03302) 
                && (state.WristRoll >= -Math.PI / 2) && (state.WristRoll <= Math.PI / 2)
                && (state.ElbowPitch >= -Math.PI * 3.0 / 4.0 + m_radElbowOffset) && (state.ElbowPitch <= 0.0 - m_radElbowOffset)
                && (state.ShoulderPitch >= 0.0) && (state.ShoulderPitch <= Math.PI * 3.0 / 4.0));
           
        }
        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public virtual void ReplaceHandler(Replace replace)
        {
            // A request is applied if its sequence number is above the stored one or is
            // non-positive, the latter skipping ordering entirely. Stored 5: an incoming 5 is
            // dropped, 6 is applied, and -1 is applied without changing the stored 5.
            if (replace.Body.InSequenceNumber > _state.InSequenceNumber || replace.Body.InSequenceNumber <= 0)
            {
                //If the arm can reach it, post the new state
                if (IsConfigurationAdmissible(replace.Body))
                {
                    //Send the position to the servo controller
                    ssc32.SSC32ServoMove move = new ssc32.SSC32ServoMove();
                    // All four joints go in one command so they move together; the array index
                    // ties each channel to its pulse width.
                    move.Channels = new int[4];
                    move.PulseWidths = new int[4];
                    move.Speeds = null;
                    move.Time = -1;
                    move.Channels[0] = SHOULDER_CHANNEL;
                    move.PulseWidths[0] = ShoulderPulsewidthFromAngle(replace.Body.ShoulderPitch);
                    move.Channels[1] = ELBOW_CHANNEL;
                    move.PulseWidths[1] = ElbowPulsewidthFromAngle(replace.Body.ElbowPitch);
                    move.Channels[2] = WRIST_CHANNEL;
                    move.PulseWidths[2] = WristPulsewidthFromAngle(replace.Body.WristRoll);
                    move.Channels[3] = GRIPPER_CHANNEL;
                    move.PulseWidths[3] = GripperPulsewidthFromWidth(replace.Body.GripperWidth);
                    // This overwrites the -1 set above, so the command is sent with a time value
                    // of 100.
                    move.Time = 100;
                    _ssc32Port.Post(new ssc32.SendSSC32Command(move));

                    // State is updated as soon as the command is posted; no reply from the servo
                    // controller is awaited.
                    _state.ShoulderPitch = replace.Body.ShoulderPitch;
                    _state.ElbowPitch = replace.Body.ElbowPitch;
                    _state.WristRoll = replace.Body.WristRoll;
                    _state.GripperWidth = replace.Body.GripperWidth;
                    // Only positive numbers are stored, so unordered requests (such as HTTP posts
                    // using -1) never reset the ordering.
                    if (replace.Body.InSequenceNumber > 0)
                        _state.InSequenceNumber = replace.Body.InSequenceNumber;
                    _state.OutSequenceNumber = _state.OutSequenceNumber + 1;
                    // Only main-contract subscribers are notified here; alternate-contract
                    // subscribers get no notification from a Replace.
                    base.SendNotification<Replace>(_submgrPort, _state);
                }
            }
            // The same empty response is sent whether the request was applied, out of sequence or
            // out of range.
            replace.ResponsePort.Post(DefaultReplaceResponseType.Instance);
        }
        /// <summary>
        /// Maps pitch plus offset linearly from 0..3π/4 onto 750..2250, truncating and then
        /// clamping. With zero offset, π/2 gives 0.6667 × 1500 + 750 = 1750.
        /// </summary>
        int ShoulderPulsewidthFromAngle(double radShoulderPitch)
        {
            int retVal = (int)(((radShoulderPitch + m_radShoulderOffset) / (Math.PI * 3.0 / 4.0)) * 1500.0 + 750.0);
            return (retVal > 750) ? (retVal < 2250) ? retVal : 2250 : 750;
        }

        /// <summary>
        /// Elbow pitch is negative when bent, so the sum is negated before the same 750..2250
        /// mapping: 0 gives 750, -π/2 gives 1750, -3π/4 gives 2250.
        /// </summary>
        int ElbowPulsewidthFromAngle(double radElbowPitch)
        {
            int retVal = (int)((((-1 * (radElbowPitch + m_radElbowOffset))) / (Math.PI * 3.0 / 4.0)) * 1500.0 + 750.0);
            return (retVal > 750) ? (retVal < 2250) ? retVal : 2250 : 750;

        }


        /// <summary>
        /// Maps -π/2..π/2 onto 500..2500 with no offset; 0 rad gives 1500.
        /// </summary>
        int WristPulsewidthFromAngle(double radWristRoll)
        {
            int retVal = (int)(((radWristRoll + Math.PI / 2) / Math.PI) * 2000.0 + 500.0);
            return (retVal > 500) ? (retVal < 2500) ? retVal : 2500 : 500;

        }

        /// <summary>
        /// Inverted mapping: width 0 gives 2500, full width 0.03302 gives 500, and half width
        /// 0.01651 gives 1500.
        /// </summary>
        int GripperPulsewidthFromWidth(double metersGripperWidth)
        {
            int retVal = (int)((1.0 - (metersGripperWidth / 0.03302)) * 2000.0 + 500.0);
            return (retVal > 500) ? (retVal < 2500) ? retVal : 2500 : 500;
        }

        /// <summary>
        /// Returns the ArticulatedArm view, whose joints carry the names set in Start.
        /// </summary>
        IEnumerator<ITask> MSGetHandler(Proxy.Get get)
        {

            get.ResponsePort.Post(_state.m_msArmState);
            yield break;
        }


        /// <summary>
        /// Same pattern as SubscribeHandler, but on the alternate manager, and the snapshot sent is
        /// m_msArmState as a Proxy.Replace.
        /// </summary>
        IEnumerator<ITask> MSSubscribeHandler(Proxy.Subscribe subscribe)
        {
            yield return Arbiter.Choice(SubscribeHelper(_msSubmgrPort, subscribe.Body, subscribe.ResponsePort),
                delegate(SuccessResult success)
                {
                    LogInfo("CoroBotArm MS ArticulatedArm contract subscription received from: " + subscribe.Body.Subscriber + "\nSubscribe successful");
                    SendNotification<Proxy.Replace>(_msSubmgrPort, subscribe.Body.Subscriber, _state.m_msArmState);
                },
                delegate(Exception e)
                {
                    LogError("CoroBotArm MS ArticulatedArm contract subscription received from: " + subscribe.Body.Subscriber + "\nSubscribe failed");
                    LogError(e);
                });
        }

        /// <summary>
        /// Handled exactly like a plain alternate-contract subscribe.
        /// </summary>
        IEnumerator<ITask> MSReliableSubscribeHandler(Proxy.ReliableSubscribe subscribe)
        {
            yield return Arbiter.Choice(SubscribeHelper(_msSubmgrPort, subscribe.Body, subscribe.ResponsePort),
                delegate(SuccessResult success)
                {
                    LogInfo("CoroBotArm MS ArticulatedArm contract reliable subscription received from: " + subscribe.Body.Subscriber + "\nSubscribe successful");
                    SendNotification<Proxy.Replace>(_msSubmgrPort, subscribe.Body.Subscriber, _state.m_msArmState);
                },
                delegate(Exception e)
                {
                    LogError("CoroBotArm MS ArticulatedArm contract reliable subscription received from: " + subscribe.Body.Subscriber + "\nSubscribe failed");
                    LogError(e);
                });
        }


        /// <summary>
        /// Only the angle of TargetOrientation is used. It is rounded to whole degrees and
        /// converted back, so the stored value is an exact degree: 0.7854 rad becomes 45 and is
        /// stored as 0.785398.
        /// </summary>
        IEnumerator<ITask> MSSetJointPoseHandler(Proxy.SetJointTargetPose sjtp)
        {
            bool valid = false;
            double angle = sjtp.Body.TargetOrientation.Angle;
            int iangle = (int)Math.Round(angle * 180.0 / Math.PI);
            angle = iangle * Math.PI / 180.0;
            int channel = 0;
            int pw = 0;
            // Names must match exactly; limits here are in degrees and, unlike
            // IsConfigurationAdmissible, ignore the elbow offset.
            if (sjtp.Body.JointName.CompareTo("Shoulder") == 0)
            {
                if ((iangle >= 0) && (iangle <= 135))
                {
                    valid = true;
                    channel = SHOULDER_CHANNEL;
                    pw = ShoulderPulsewidthFromAngle(angle);
                    _state.ShoulderPitch = angle;
                }
            }
            else if (sjtp.Body.JointName.CompareTo("Elbow") == 0)
            {
                if ((iangle >= -135) && (iangle <= 0))
                {
                    valid = true;
                    channel = ELBOW_CHANNEL;
                    pw = ElbowPulsewidthFromAngle(angle);
                    _state.ElbowPitch = angle;
                }
            }
            else if (sjtp.Body.JointName.CompareTo("Wrist") == 0)
            {
                if ((iangle >= -90) && (iangle <= 90))
                {
                    valid = true;
                    channel = WRIST_CHANNEL;
                    pw = WristPulsewidthFromAngle(angle);
                    _state.WristRoll = angle;
                }
            }
            else if (sjtp.Body.JointName.CompareTo("Gripper") == 0)
            {
                // The gripper is addressed as an angle from 0 to 180 degrees standing for zero to
                // full width.
                if ((iangle >= 0) && (iangle <= 180))
                {
                    valid = true;
                    channel = GRIPPER_CHANNEL;
                    // Inline form of GripperPulsewidthFromWidth: 0 rad gives 2500 and width 0, π
                    // gives 500 and full width 0.03302, π/2 gives 1500 and half width.
                    double percent = Math.Abs(Math.PI - angle) / Math.PI;
                    pw = (int)(500 + 2000 * percent); 
                    _state.GripperWidth = angle / Math.PI * 0.03302;
                }
            }
            else
            {
                // An unknown joint name ends the handler with a fault, so no move is sent and no
                // state changes.
                sjtp.ResponsePort.Post(W3C.Soap.Fault.FromException(new Exception("Invalid Joint Name")));
                yield break;
            }
            if (valid)
            {
                
                ssc32.SSC32ServoMove move = new ssc32.SSC32ServoMove();
                // A single-channel move, so the other servos keep their last positions.
                move.Channels = new int[1];
                move.PulseWidths = new int[1];
                move.Speeds = null;
                move.Time = -1;
                move.Channels[0] = channel;
                move.PulseWidths[0] = pw;
                _ssc32Port.Post(new ssc32.SendSSC32Command(move));
                // The stored joint state now holds the new angle; subscribers of both contracts
                // are told.
                _state.OutSequenceNumber = _state.OutSequenceNumber + 1;
                base.SendNotification<Replace>(_submgrPort, _state);
                base.SendNotification<Proxy.Replace>(_msSubmgrPort, _state.m_msArmState);
                // Answered only after both notifications are posted.
                sjtp.ResponsePort.Post(DefaultUpdateResponseType.Instance);
            }
            else
            {
                // State is untouched here, because the joint fields are assigned only inside the
                // in-range branches.
                sjtp.ResponsePort.Post(W3C.Soap.Fault.FromException(new Exception("Invalid Angle for joint")));
            }
            yield break;
        }

        IEnumerator<ITask> MSGetEndEffectorHandler(Proxy.GetEndEffectorPose g)
        {
            // Each unsupported request is logged and answered with a fault, so callers fail fast
            // instead of waiting.
            LogError("ArticulatedArm.GetEndEffectorPose is not supported by the alternate contract");
            g.ResponsePort.Post(W3C.Soap.Fault.FromException(new NotImplementedException()));
            yield break;
        }

        IEnumerator<ITask> MSReplace(Proxy.Replace r)
        {
            // Whole-state replacement through the alternate contract is refused; the main-contract
            // Replace is the way to set all joints at once.
            LogError("ArticulatedArm.Replace is not supported by the alternate contract");
            r.ResponsePort.Post(W3C.Soap.Fault.FromException(new NotImplementedException()));
            yield break;
        }

        IEnumerator<ITask> MSSetEndEffectorHandler(Proxy.SetEndEffectorPose s)
        {
            // End-effector poses are refused, since the service only works in joint angles and
            // gripper width.
            LogError("ArticulatedArm.SetEndEffectorPose is not supported by the alternate contract");
            s.ResponsePort.Post(W3C.Soap.Fault.FromException(new NotImplementedException()));
            yield break;
        }

        IEnumerator<ITask> MSSetJointVelocityHandler(Proxy.SetJointTargetVelocity s)
        {
            // Velocity targets are refused; only position targets are taken.
            LogError("ArticulatedArm.SetJointTargetVelocity is not supported by the alternate contract");
            s.ResponsePort.Post(W3C.Soap.Fault.FromException(new NotImplementedException()));
            yield break;
        }

        /// <summary>
        /// Shared by HttpGetHandler and HttpPostHandler to render the state as a page.
        /// </summary>
        [EmbeddedResource("NorvoVo.Robotics.Services.CoroBotArm.CoroBotArm.xslt")]
        string _transform;
        
        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public virtual IEnumerator<ITask> HttpPostHandler(HttpPost httpPost)
        {
            // Set only when a form value fails to parse.
            bool fail = false;
            HttpListenerContext context = httpPost.Body.Context;
            ReadFormData formData = new ReadFormData(context);
            // The form is read asynchronously; the yield below waits for either the values or an
            // exception.
            _httpUtilities.Post(formData);
            NameValueCollection collection = null;
            yield return Arbiter.Choice(formData.ResultPort,
                delegate(NameValueCollection items)
                {
                    collection = items;
                },
                delegate(Exception e) { LogError(e); });

            // If reading the form failed, collection stays null, nothing is applied, and the page
            // is still returned.
            if (collection != null)
                switch (collection["operation"])
                {
                    case "pos":
                        double shoulder = 0.0;
                        double elbow = 0.0;
                        double wrist = 0.0;
                        double gripper = 0.0;
                        try
                        {
                            // A missing field passes null to Double.Parse, which throws and is
                            // caught like a badly formatted number, so none of the four values is
                            // applied.
                            shoulder = Double.Parse(collection["Shoulder"]);
                            elbow = Double.Parse(collection["Elbow"]);
                            wrist = Double.Parse(collection["Wrist"]);
                            gripper = Double.Parse(collection["Gripper"]);
                        }
                        catch (Exception e)
                        {
                            LogError(e);
                            fail = true;
                        }
                        if (!fail)
                        {
                            Replace newPos = new Replace();
                            newPos.Body.ShoulderPitch = shoulder;
                            newPos.Body.ElbowPitch = elbow;
                            newPos.Body.WristRoll = wrist;
                            newPos.Body.GripperWidth = gripper;
                            // A negative sequence number makes ReplaceHandler skip its ordering
                            // check and leave the stored number as it is.
                            newPos.Body.InSequenceNumber = -1;
                            // Called directly instead of being posted, so the change is applied
                            // before the response below shows _state; the Replace's own response
                            // is never read.
                            ReplaceHandler(newPos);
                        }
                        break;
                    // Any other operation, or none at all, is ignored.
                    default:
                        break;
                }
            // The response is always 200 OK with the current state, whether or not the post
            // changed anything.
            httpPost.ResponsePort.Post(new HttpResponseType(HttpStatusCode.OK, _state, _transform));
            yield break;
        }
    }
}
