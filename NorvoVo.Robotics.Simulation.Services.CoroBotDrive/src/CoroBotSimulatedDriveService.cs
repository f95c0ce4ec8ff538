/*
 * Runs a simulated four-wheel drive as a DSS service that answers on three contracts: its own
 * translation/rotation drive contract, the generic two-wheel differential drive contract and a
 * wheel encoder contract, each with its own state and subscription manager. Start waits for the
 * simulation engine to insert the robot entity, and only then starts the base service and wires
 * the generic-drive and encoder interleaves. Translation/rotation Replaces set motor torque
 * directly through Drive. Generic drive commands instead set shared targets, caps and errors that
 * a self-rescheduling PID tick turns into torque, while distance and rotate replies wait on a
 * polling port. A separate timer turns wheel rotations into encoder ticks and distances for
 * subscribers.
 */
using W3C.Soap;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.DsspHttp;
using Microsoft.Dss.Core.DsspHttpUtilities;
using Microsoft.Dss.Runtime;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using Microsoft.Dss.Services.Constructor;
using Microsoft.Dss.Services.SubscriptionManager;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Net;
using Microsoft.Robotics.Simulation.Engine;
using Microsoft.Robotics.Simulation.Physics;

using RoboticsCommon = Microsoft.Dss.Core;

// Namespace aliases for the partner service contracts and proxies
using MyProxy = NorvoVo.Robotics.Services.CoroBotDrive.Proxy;
using MyEncoders = NorvoVo.Robotics.Services.CoroBotMotorEncoders.Proxy;
using Drive = Microsoft.Robotics.Services.Drive.Proxy;


namespace NorvoVo.Robotics.Simulation.Services.CoroBotDrive
{    
    //Create aliases

    using CoroBotDrive = NorvoVo.Robotics.Services.CoroBotDrive.Proxy;
    using dssp = Microsoft.Dss.ServiceModel.Dssp;
    using submgr = Microsoft.Dss.Services.SubscriptionManager;

    /// <summary>
    /// Implementation class for CoroBotDrive
    /// </summary>
    [DisplayName("CoroBot Simulated Drive")]
    [Description("Provides access to the corobot simulated 4 wheel drive service.")]
    [Contract("http://www.norvovo.com/2007/09/corobotsimulateddrive.html")]
    [AlternateContract(CoroBotDrive.Contract.Identifier)]
    [AlternateContract(MyEncoders.Contract.Identifier)]
    [AlternateContract(Microsoft.Robotics.Services.Drive.Contract.Identifier)]
    [DssCategory("http://schemas.microsoft.com/robotics/simulation/categories/service")]

    public class CoroBotSimulatedDriveService : DsspServiceBase
    {
        /// <summary>
        /// Scale applied to the drive values before they are used as motor torque.
        /// </summary>
        const float DRIVE_SCALE = 1.5f;

        /// <summary>
        /// _state
        /// </summary>
        private MyProxy.CoroBotDriveState _state = new MyProxy.CoroBotDriveState();

        /// <summary>
        /// _main Service Port
        /// </summary>
        [ServicePort("/SimulatedCoroBotDrive", AllowMultipleInstances = true)]
        private MyProxy.CoroBotDriveOperations _mainPort = new MyProxy.CoroBotDriveOperations();
        /// <summary>
        /// Subscription manager for the translation/rotation contract; ReplaceHandler and
        /// SubscribeHandler send their notifications through it. Each contract served here has its
        /// own manager, so subscribers receive only the notification type of the contract they
        /// subscribed on.
        /// </summary>
        [Partner("CoroBotDriveSubMgr", Contract = submgr.Contract.Identifier, CreationPolicy = PartnerCreationPolicy.CreateAlways)]
        private submgr.SubscriptionManagerPort _coroBotSubMgr = new submgr.SubscriptionManagerPort();

        /// <summary>
        /// _cbTransform
        /// </summary>
        [EmbeddedResource("NorvoVo.Robotics.Simulation.Services.CoroBotDrive.CoroBotDrive.xslt")]
        string _cbTransform = null;

        /// <summary>
        /// State reported on the generic differential-drive contract. CreateDefaultState rebuilds
        /// it, the insert handler fills it from the entity, and MSUpdateHandler replaces it
        /// wholesale; most handlers only refresh its TimeStamp and wheel CurrentPower through
        /// UpdateStateFromSimulation.
        /// </summary>
        private Microsoft.Robotics.Services.Drive.Proxy.DriveDifferentialTwoWheelState _msdriveState = new Microsoft.Robotics.Services.Drive.Proxy.DriveDifferentialTwoWheelState();
        /// <summary>
        /// Second port, under its own path, for the generic drive contract. Its handlers carry no
        /// attributes; they are wired by hand in InsertEntityNotificationHandlerFirstTime, so no
        /// message on this port is processed before the entity arrives.
        /// </summary>
        [AlternateServicePort("/SimulatedDifferentialDrive", AllowMultipleInstances = true, AlternateContract = Microsoft.Robotics.Services.Drive.Contract.Identifier)]
        private Microsoft.Robotics.Services.Drive.Proxy.DriveOperations _msdrivePort = new Microsoft.Robotics.Services.Drive.Proxy.DriveOperations();
        [Partner("MSDriveSubMgr", Contract = submgr.Contract.Identifier, CreationPolicy = PartnerCreationPolicy.CreateAlways)]
        private submgr.SubscriptionManagerPort _msDriveSubMgr = new submgr.SubscriptionManagerPort();
        /// <summary>
        /// XSLT resource used to render _msdriveState in HTTP GET replies and successful HTTP POST
        /// replies on the generic port.
        /// </summary>
        [EmbeddedResource("NorvoVo.Robotics.Simulation.Services.CoroBotDrive.GenericDrive.xslt")]
        private string _msTransform = null;

        /// <summary>
        /// _simEngine is the engine's global port, used once to subscribe for the partner entity;
        /// _notificationTarget is where the engine then delivers insert and delete notifications
        /// for it.
        /// </summary>
        private SimulationEnginePort _simEngine;
        /// <summary>
        /// The simulated robot whose wheels and torques the drive and encoder handlers read and
        /// write. It is null until the first insert notification and again after a delete; the
        /// generic-drive command handlers check for that and answer with a Fault.
        /// </summary>
        private NorvoVo.Robotics.Simulation.Entities.CoroBotMotorBase _entity;        
        private SimulationEnginePort _notificationTarget;

        /// <summary>
        /// Gains per PID mode: DD_ for DriveDistance and for the Stopped hold, RD_ for
        /// RotateDegrees, DS_ for SetDriveSpeed. DD_Fudge and RD_Fudge scale the commanded distance
        /// before it becomes a rotation target.
        /// </summary>
        private static readonly double DD_Kp;
        private static readonly double DD_Ki;
        private static readonly double DD_Kd;
        private static readonly double DD_Fudge;
        private static readonly double RD_Kp;
        private static readonly double RD_Ki;
        private static readonly double RD_Kd;
        private static readonly double RD_Fudge;
        private static readonly double DS_Kp;
        private static readonly double DS_Ki;
        private static readonly double DS_Kd;
        private static readonly double DS_Fudge;
        /// <summary>
        /// Period in milliseconds of each PID tick and of each MSWaitHandler poll; it is not read
        /// from configuration.
        /// </summary>
        private static readonly int PID_LOOP_TIME;

        /// <summary>
        /// Replaced in Start by DsspHttpUtilitiesService.Create; both HTTP POST handlers post
        /// ReadFormData to it to parse form bodies.
        /// </summary>
        private DsspHttpUtilitiesPort _httpUtilities = new DsspHttpUtilitiesPort();

        /// <summary>
        /// Runs once before any instance is created. It first sets defaults (proportional gain 1,
        /// integral and derivative 0, friction multiplier 1, 20 ms loop), then passes each gain
        /// field by ref to the XML reader so a configured value can overwrite the default. Readonly
        /// statics may be passed by ref only inside this static constructor. Start later fetches
        /// whatever errors the reader collected and logs them as warnings.
        /// </summary>
        static CoroBotSimulatedDriveService()
        {
            DD_Kp = 1;
            DD_Ki = 0;
            DD_Kd = 0;
            DD_Fudge = 1;

            RD_Kp = 1;
            RD_Ki = 0;
            RD_Kd = 0;
            RD_Fudge = 1;

            DS_Kp = 1;
            DS_Ki = 0;
            DS_Kd = 0;
            DS_Fudge = 1;

            PID_LOOP_TIME = 20;

            // Selects the file and section that every key path below is resolved against.
            XMLConfig.XMLConfig.SetConfigFile(@"C:/config.xml", "ClassPackConfig/Drive");
            XMLConfig.XMLConfig.GetAsDouble("DriveDistance/Kp", ref DD_Kp);
            XMLConfig.XMLConfig.GetAsDouble("DriveDistance/Ki", ref DD_Ki);
            XMLConfig.XMLConfig.GetAsDouble("DriveDistance/Kd", ref DD_Kd);
            XMLConfig.XMLConfig.GetAsDouble("DriveDistance/FrictionMult", ref DD_Fudge);
            XMLConfig.XMLConfig.GetAsDouble("RotateDegrees/Kp", ref RD_Kp);
            XMLConfig.XMLConfig.GetAsDouble("RotateDegrees/Ki", ref RD_Ki);
            XMLConfig.XMLConfig.GetAsDouble("RotateDegrees/Kd", ref RD_Kd);
            XMLConfig.XMLConfig.GetAsDouble("RotateDegrees/FrictionMult", ref RD_Fudge);
            XMLConfig.XMLConfig.GetAsDouble("DriveSpeed/Kp", ref DS_Kp);
            XMLConfig.XMLConfig.GetAsDouble("DriveSpeed/Ki", ref DS_Ki);
            XMLConfig.XMLConfig.GetAsDouble("DriveSpeed/Kd", ref DS_Kd);
            XMLConfig.XMLConfig.GetAsDouble("DriveSpeed/FrictionMult", ref DS_Fudge);
        }

        /// <summary>
        /// Service constructor
        /// </summary>
        public CoroBotSimulatedDriveService(DsspServiceCreationPort creationPort) : base(creationPort)
        {
            // Runs the external check before anything else; if it throws, the service is not
            // constructed.
            NorvoVo.ClassPack.LicenseChecker.Check();
        }

        /// <summary>
        /// Service Start
        /// </summary>
        protected override void Start()
        {
            // Configuration errors are only logged, so whatever values the static constructor
            // ended with stay in effect.
            foreach (string error in XMLConfig.XMLConfig.GetErrors())
            {
                LogWarning(LogGroups.Console, error);
            }

            _simEngine = SimulationEngine.GlobalInstancePort;
            _notificationTarget = new SimulationEnginePort();

            // Gives _msdriveState non-null wheel and motor sub-objects before
            // InsertEntityNotificationHandler writes into them.
            CreateDefaultState();

            // The translation/rotation state starts disabled at zero, so a Replace must carry
            // DriveEnable true before Drive applies any torque.
            _state.InSequenceNumber = 0;
            _state.OutSequenceNumber = 0;
            _state.Rotation = 0;
            _state.Translation = 0;
            _state.DriveEnable = false;


            _httpUtilities = DsspHttpUtilitiesService.Create(Environment);

            // Subscribing with the partner list asks the engine to report the entity listed among
            // this service's partners; the notifications arrive on _notificationTarget.
            _simEngine.Subscribe(ServiceInfo.PartnerList, _notificationTarget);

            // Wait for the simulation entity before activating the operation handlers.
            Activate(Arbiter.Interleave(new TeardownReceiverGroup(
            Arbiter.Receive<InsertSimulationEntity>(false, _notificationTarget, InsertEntityNotificationHandlerFirstTime), Arbiter.Receive<DsspDefaultDrop>(false, _mainPort, DefaultDropHandler)),
            new ExclusiveReceiverGroup( ),new ConcurrentReceiverGroup( )));
        }

        /// <summary>
        /// Builds an empty differential-drive state. The wheel and MotorState objects must exist
        /// because UpdateStateFromSimulation and InsertEntityNotificationHandler set fields on them
        /// without null checks.
        /// </summary>
        private void CreateDefaultState()
        {
            _msdriveState = new Microsoft.Robotics.Services.Drive.Proxy.DriveDifferentialTwoWheelState();
            _msdriveState.LeftWheel = new Microsoft.Robotics.Services.Motor.Proxy.WheeledMotorState();
            _msdriveState.RightWheel = new Microsoft.Robotics.Services.Motor.Proxy.WheeledMotorState();
            _msdriveState.LeftWheel.MotorState = new Microsoft.Robotics.Services.Motor.Proxy.MotorState();
            _msdriveState.RightWheel.MotorState = new Microsoft.Robotics.Services.Motor.Proxy.MotorState();
        }

        /// <summary>
        /// Refreshes only the timestamp and the two CurrentPower values, copied from the front
        /// wheels' current motor torque. If the entity or a front wheel is missing it leaves the
        /// state untouched, so handlers can call it before the entity exists.
        /// </summary>
        private void UpdateStateFromSimulation()
        {
            if (_entity != null && _entity.LeftFrontWheel != null && _entity.RightFrontWheel != null)
            {
                _msdriveState.TimeStamp = DateTime.Now;
                _msdriveState.LeftWheel.MotorState.CurrentPower = _entity.LeftFrontWheel.Wheel.MotorTorque;
                _msdriveState.RightWheel.MotorState.CurrentPower = _entity.RightFrontWheel.Wheel.MotorTorque;
            }
        }

        /// <summary>
        /// Runs once, as the teardown receiver of the first interleave, which retires that
        /// interleave and with it the drop receiver activated alongside. It records the entity,
        /// calls base.Start to publish the service and activate the attributed main-port handlers,
        /// and then wires the delete, generic-drive and encoder receivers by hand.
        /// </summary>
        void InsertEntityNotificationHandlerFirstTime(InsertSimulationEntity ins)
        {
            InsertEntityNotificationHandler(ins);
            base.Start();

            // Each Activate here builds its own interleave, so exclusive handlers in the delete,
            // generic-drive and encoder groups are not serialized against one another.
            Activate(Arbiter.Interleave(
           new TeardownReceiverGroup(),
           new ExclusiveReceiverGroup(
               Arbiter.Receive<DeleteSimulationEntity>(
                   true,
                   _notificationTarget,
                   DeleteEntityNotificationHandler)),
           new ConcurrentReceiverGroup()));

            // Generic-drive interleave: every command, Update, HTTP POST and each PID tick are
            // exclusive, so a PID tick never runs while a command is rewriting the shared targets,
            // caps and errors. Get, HTTP GET and MSWaitHandler run concurrently and only read.
            // Each receiver is persistent (true) and handles every message.
            Activate(Arbiter.Interleave(
           new TeardownReceiverGroup(),
           new ExclusiveReceiverGroup(
               Arbiter.ReceiveWithIterator<Drive.Update>(
                   true,
                   _msdrivePort,
                   MSUpdateHandler),
               Arbiter.ReceiveWithIterator<Drive.Subscribe>(
                   true,
                   _msdrivePort,
                   MSSubscribeHandler),
                Arbiter.ReceiveWithIterator<Drive.ReliableSubscribe>(
                    true,
                    _msdrivePort,
                    MSReliableSubscribeHandler),
                Arbiter.ReceiveWithIterator<Drive.EnableDrive>(
                    true,
                    _msdrivePort,
                    MSEnableDriveHandler),
               Arbiter.ReceiveWithIterator<Drive.SetDrivePower>(
                   true,
                   _msdrivePort,
                   MSSetDrivePowerHandler),
               Arbiter.ReceiveWithIterator<Drive.SetDriveSpeed>(
                   true,
                   _msdrivePort,
                   MSSetDriveSpeedHandler),
                Arbiter.ReceiveWithIterator<Drive.RotateDegrees>(
                    true,
                    _msdrivePort,
                    MSRotateDegreesHandler),
               Arbiter.ReceiveWithIterator<Drive.DriveDistance>(
                   true,
                   _msdrivePort,
                   MSDriveDistanceHandler),
                   Arbiter.ReceiveWithIterator<HttpPost>(
                    true,
                    _msdrivePort,
                    MSHttpPostHandler),
                    Arbiter.ReceiveWithIterator(
                    true,
                    _PIDPort,
                    PIDControlHandler),
                    Arbiter.ReceiveWithIterator<Drive.AllStop>(
                    true,
                    _msdrivePort,
                    MSAllStopHandler)            
            ),
              
               
           new ConcurrentReceiverGroup(
               Arbiter.ReceiveWithIterator<Drive.Get>(
                   true,
                   _msdrivePort,
                   MSGetHandler),
                Arbiter.ReceiveWithIterator<HttpGet>(
                    true,
                    _msdrivePort,
                    MSHttpGetHandler),
                Arbiter.ReceiveWithIterator(
                    true,
                    _waitPort,
                    MSWaitHandler))));

            // Encoder interleave: the poll timer and the state-changing requests exclude each
            // other, while reads and subscriptions run concurrently.
            Activate(Arbiter.Interleave(
           new TeardownReceiverGroup(),
           new ExclusiveReceiverGroup(
               Arbiter.ReceiveWithIterator<MyEncoders.SetInterval>(
                   true,
                   _encoderPort,
                   EncoderSetIntervalHandler),
                Arbiter.ReceiveWithIterator<MyEncoders.ResetEncoders>(
                    true,
                    _encoderPort,
                    EncoderResetEncodersHandler),
                Arbiter.ReceiveWithIterator<MyEncoders.Replace>(
                    true,
                    _encoderPort,
                    EncoderReplaceHandler),
                  Arbiter.ReceiveWithIterator(
                    true,
                    _encoderPollPort,
                    EncoderTimerHandler)),               
                  new ConcurrentReceiverGroup(
                   Arbiter.ReceiveWithIterator<HttpGet>(
                      true,
                      _encoderPort,
                      EncoderHttpGetHandler),
                  Arbiter.ReceiveWithIterator<MyEncoders.Get>(
                   true,
                   _encoderPort,
                   EncoderGetHandler),
                  Arbiter.ReceiveWithIterator<MyEncoders.Subscribe>(
                   true,
                   _encoderPort,
                   EncoderSubscribeHandler))
                   ));
            // Posts the first poll so EncoderTimerHandler runs at once; from then on it
            // reschedules itself. The PID loop is not started here; only enabling the drive starts
            // it.
            _encoderPollPort.Post(DateTime.Now);
        }

        /// <summary>
        /// Copies geometry and scaling from the inserted entity into the generic drive state and
        /// resets the encoder state. The cast throws if the inserted entity is not the motor-base
        /// type. Wheel radii come from the front wheels only.
        /// </summary>
        void InsertEntityNotificationHandler(InsertSimulationEntity ins)
        {
            _entity = (NorvoVo.Robotics.Simulation.Entities.CoroBotMotorBase)ins.Body;
            _entity.ServiceContract = "http://www.norvovo.com/2007/09/corobotsimulateddrive.html";

            // Without a chassis shape the wheel separation keeps its default.
            if ( _entity.ChassisShape != null)
                _msdriveState.DistanceBetweenWheels = _entity.ChassisShape.BoxState.Dimensions.X;
            _msdriveState.LeftWheel.MotorState.PowerScalingFactor = _entity.MotorTorqueScaling;
            _msdriveState.RightWheel.MotorState.PowerScalingFactor = _entity.MotorTorqueScaling;
          
            _msdriveState.LeftWheel.Radius = _entity.LeftFrontWheel.Wheel.State.Radius;
            _msdriveState.RightWheel.Radius = _entity.RightFrontWheel.Wheel.State.Radius;

            // Starting stopped and disabled means the distance, rotate, power, speed and all-stop
            // handlers answer with a Fault until an EnableDrive(true) arrives.
            _msdriveState.DriveState = Microsoft.Robotics.Services.Drive.Proxy.DriveState.Stopped;
            _msdriveState.IsEnabled = false;

            // _encoderState housekeeping
            _encoderState.TicksPerRevolution = _entity.EncoderTicksPerRevolution;
            // The encoder poll period is floored at 50 ms: an entity interval of 20 gives 50, one
            // of 100 stays 100.
            _encoderState.UpdateInterval = Math.Max(_entity.EncoderUpdateInterval, 50);
            _encoderState.LeftAcceleration = 0;
            _encoderState.LeftChange = 0;
            _encoderState.LeftDistance = 0;
            _encoderState.LeftValue = 0;
            _encoderState.OutSequenceNumber = 0;
            _encoderState.InSequenceNumber = 0;
            _encoderState.RightAcceleration = 0;
            _encoderState.RightChange = 0;
            _encoderState.RightDistance = 0;
            _encoderState.RightValue = 0;
        }

        /// <summary>
        /// Clears the entity and posts a drop to the main port, which shuts the service down
        /// through the default drop handling. Handlers in the other interleaves that run before the
        /// drop completes find _entity null.
        /// </summary>
        void DeleteEntityNotificationHandler(DeleteSimulationEntity del)
        {
            _entity = null;
            _mainPort.Post(DsspDefaultDrop.Instance);
        }

        /// <summary>
        /// Get handler
        /// </summary>
        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public virtual IEnumerator<ITask> GetHandler(MyProxy.Get get)
        {
            // Concurrent because it only reads _state, and ReplaceHandler, its only writer once
            // started, is exclusive.
            get.ResponsePort.Post(_state);
            yield break;
        }

        /// <summary>
        /// Http get handler
        /// </summary>
        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public IEnumerator<ITask> HttpGetHandler(HttpGet httpGet)
        {
            // Renders _state through the main contract's embedded XSLT.
            httpGet.ResponsePort.Post(new HttpResponseType(
                HttpStatusCode.OK,
                _state,
                _cbTransform));
            yield break;
        }

        /// <summary>
        /// Replace handler
        /// </summary>
        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public virtual void ReplaceHandler(MyProxy.Replace replace)
        {
            // A Replace is accepted when its InSequenceNumber is newer than the stored one or is
            // zero or negative: with 5 stored, 6 is accepted, 5 and 4 are ignored, and -1 always
            // passes. Ignored or out-of-range requests still get the default response.
            if (replace.Body.InSequenceNumber > _state.InSequenceNumber || replace.Body.InSequenceNumber<= 0)
            {
                // Translation and Rotation must each lie in [-1, 1]; otherwise the whole request,
                // DriveEnable included, is ignored.
                if (replace.Body.Translation >= -1 && replace.Body.Translation <= 1 && replace.Body.Rotation >= -1 && replace.Body.Rotation <= 1)
                {
                    _state.Translation = replace.Body.Translation;
                    _state.Rotation = replace.Body.Rotation;
                    _state.DriveEnable = replace.Body.DriveEnable;
                    // Torque is applied here directly, not through the PID loop, using the
                    // DriveEnable just stored, so a Replace with DriveEnable false zeroes both
                    // motors.
                    Drive(_state.Translation, _state.Rotation);

                    // Non-positive numbers, such as the -1 that HttpPostHandler sends, leave the
                    // stored number unchanged and so never block later numbered requests.
                    if (replace.Body.InSequenceNumber > 0)  //assuming only the data insequencenumber sets get overwritten.
                    {
                        _state.InSequenceNumber = replace.Body.InSequenceNumber;
                    }

                    // OutSequenceNumber counts each accepted change and goes out with the
                    // notification below.
                    _state.OutSequenceNumber++;

                    SendNotification<MyProxy.Replace>(_coroBotSubMgr, _state);
                }
            }

            replace.ResponsePort.Post(DefaultReplaceResponseType.Instance);
            return;            
        }

        /// <summary>
        /// Mixes a translation and a rotation command into left and right wheel values. alpha is
        /// the angle of (translate, -rotate); the branch signs follow the signs of both inputs, and
        /// for translate at or below zero the result is negated. Examples: (1, 0) gives left =
        /// right = 1; (0.5, 0.5) gives alpha -45 degrees, left 0, right 0.707; (0, 1) gives left
        /// -1, right 1. With DriveEnable false both are 0.
        /// </summary>
        void Drive(double translate, double rotate)
        {
            double leftSpeed, rightSpeed;
            if (_state.DriveEnable)
            {
                 double alpha = Math.Atan2(-rotate, translate);
                 double far = rotate;
                 double near = translate;
                if (translate > 0)
                {
                    if (rotate > 0)
                    {
                        leftSpeed = near * Math.Cos(alpha) + far*Math.Sin(alpha);
                        rightSpeed = near * Math.Cos(alpha) - far*Math.Sin(alpha);
                    }
                    else
                    {
                        leftSpeed = near * Math.Cos(alpha) - far*Math.Sin(alpha);
                        rightSpeed = near * Math.Cos(alpha) + far*Math.Sin(alpha);
                    }
                    
                }
                else
                {
                    if (rotate > 0)
                    {
                        leftSpeed = -(near * Math.Cos(alpha) - far * Math.Sin(alpha));
                        rightSpeed = -(near * Math.Cos(alpha) + far * Math.Sin(alpha));
                    }
                    else
                    {
                        leftSpeed = -(near * Math.Cos(alpha) + far * Math.Sin(alpha));
                        rightSpeed = -(near * Math.Cos(alpha) - far * Math.Sin(alpha));
                    }
                    
                }
            }
            else
            {
                leftSpeed = 0;
                rightSpeed = 0;
            }
            
            // Values are cast to float and divided by DRIVE_SCALE, so a wheel value of 1 becomes
            // torque 0.667; the PID loop sets torque without this scale.
            _entity.SetMotorTorque((float)leftSpeed / DRIVE_SCALE, (float)rightSpeed / DRIVE_SCALE);
        }

        // Send back complete drive state
        public IEnumerator<ITask> MSGetHandler(Microsoft.Robotics.Services.Drive.Proxy.Get get)
        {
            // Only timestamp and wheel power are refreshed before replying; every other field
            // keeps whatever the last handler or Update wrote.
            UpdateStateFromSimulation();
            get.ResponsePort.Post(_msdriveState);
            yield break;
        }

        /// <summary>
        /// Http get handler
        /// </summary>
        public IEnumerator<ITask> MSHttpGetHandler(HttpGet httpGet)
        {
            // Same refresh as MSGetHandler, then the state is rendered through the generic-drive
            // XSLT.
            UpdateStateFromSimulation();
            // Send response back to client using HTTP
            httpGet.ResponsePort.Post(new HttpResponseType(
                HttpStatusCode.OK,
                _msdriveState,
                _msTransform));
            yield break;
        }

        /// <summary>
        /// Http post handler for the generic drive port
        /// </summary>
        public IEnumerator<ITask> MSHttpPostHandler(HttpPost httpPost)
        {
            // Form parsing is asynchronous: the handler returns at once and the choice below
            // answers the HTTP request later. The operations its delegates post to _msdrivePort
            // are queued and handled by the generic-drive interleave, possibly after the HTTP
            // reply has gone out.
            ReadFormData readForm = new ReadFormData(httpPost.Body.Context);
            _httpUtilities.Post(readForm);

            Activate(Arbiter.Choice(
                readForm.ResultPort,
                delegate(NameValueCollection parameters)
                {
                    try
                    {
                        // Form keys are tested in a fixed order and the first one present wins, so
                        // a form carrying both EnableDrive and AllStop only enables the drive.
                        if (parameters["StartDashboard"] != null)
                        {
                            // Asks the constructor service to create a dashboard service; the HTTP
                            // reply goes out at once without waiting, and a creation fault is only
                            // logged.
                            string dashboardContract = "http://schemas.microsoft.com/robotics/2006/01/simpledashboard.html";
                            ServiceInfoType info = new ServiceInfoType(dashboardContract);
                            Microsoft.Dss.Services.Constructor.Create create = new Microsoft.Dss.Services.Constructor.Create(info);
                            create.TimeSpan = DsspOperation.DefaultShortTimeSpan;

                            ConstructorPort.Post(create);
                            Activate(Arbiter.Choice(
                                create.ResponsePort,
                                delegate(CreateResponse createResponse) { },
                                delegate(Fault fault) { LogError(fault); }));
                            MSHttpPostSuccess(httpPost);
                        }
                        else if (parameters["EnableDrive"] != null)
                        {
                            // Enable and disable are the only branches that wait for the command's
                            // own response, so their HTTP reply reflects success or a Fault.
                            Drive.EnableDriveRequest enableRequest = new Drive.EnableDriveRequest(true);
                            Drive.EnableDrive enable = new Drive.EnableDrive(enableRequest);
                            _msdrivePort.Post(enable);
                            Activate(Arbiter.Choice(
                                enable.ResponsePort,
                                delegate(DefaultUpdateResponseType rsp) { MSHttpPostSuccess(httpPost); },
                                delegate(Fault fault)
                                {
                                    LogError(fault);
                                    MSHttpPostFailure(httpPost, "operation failed");
                                }));
                        }
                        else if (parameters["DisableDrive"] != null)
                        {
                            Drive.EnableDriveRequest enableRequest = new Drive.EnableDriveRequest(false);
                            Drive.EnableDrive enable = new Drive.EnableDrive(enableRequest);
                            _msdrivePort.Post(enable);
                            Activate(Arbiter.Choice(
                                enable.ResponsePort,
                                delegate(DefaultUpdateResponseType rsp) { MSHttpPostSuccess(httpPost); },
                                delegate(Fault fault)
                                {
                                    LogError(fault);
                                    MSHttpPostFailure(httpPost, "operation failed");
                                }));
                        }
                        else if (parameters["AllStop"] != null)
                        {
                            // AllStop is not awaited: the success reply is sent even if the
                            // handler then refuses it because the drive is disabled.
                            _msdrivePort.Post(new Drive.AllStop());
                            MSHttpPostSuccess(httpPost);
                        }
                        else if (parameters["DrivePower"] != null)
                        {
                            // TryParse leaves power at 0 when Power is missing or not a number, so
                            // such a form drives at zero power instead of failing. The same power
                            // goes to both wheels.
                            double power = 0;
                            double.TryParse(parameters["Power"], out power);
                            Drive.SetDrivePowerRequest powerRequest = new Drive.SetDrivePowerRequest();
                            powerRequest.LeftWheelPower = power;
                            powerRequest.RightWheelPower = power;
                            _msdrivePort.Post(new Drive.SetDrivePower(powerRequest));
                            MSHttpPostSuccess(httpPost);
                        }
                        else if (parameters["DriveDistance"] != null)
                        {
                            // Distance and Power default to 0 on a parse failure. The HTTP reply
                            // is sent immediately; the DriveDistance response, which MSWaitHandler
                            // releases later, is not awaited.
                            double power = 0;
                            double.TryParse(parameters["Power"], out power);
                            double distance = 0;
                            double.TryParse(parameters["Distance"], out distance);
                            Drive.DriveDistanceRequest distanceRequest = new Drive.DriveDistanceRequest(distance, power);
                            _msdrivePort.Post(new Drive.DriveDistance(distanceRequest));
                            MSHttpPostSuccess(httpPost);
                        }
                        else if (parameters["RotateAngle"] != null)
                        {
                            // Same pattern for rotation: Angle in degrees and Power, each 0 when
                            // unparsable.
                            double power = 0;
                            double.TryParse(parameters["Power"], out power);
                            double angle = 0;
                            double.TryParse(parameters["Angle"], out angle);
                            Drive.RotateDegreesRequest rotateRequest = new Drive.RotateDegreesRequest(angle, power);
                            _msdrivePort.Post(new Drive.RotateDegrees(rotateRequest));
                            MSHttpPostSuccess(httpPost);
                        }
                        else if (parameters["CustomPower"] != null)
                        {
                            // Separate left and right powers, each 0 when missing or unparsable.
                            double leftPower = 0;
                            double.TryParse(parameters["LeftPower"], out leftPower);
                            double rightPower = 0;
                            double.TryParse(parameters["RightPower"], out rightPower);
                            Drive.SetDrivePowerRequest powerRequest = new Drive.SetDrivePowerRequest();
                            powerRequest.LeftWheelPower = leftPower;
                            powerRequest.RightWheelPower = rightPower;
                            _msdrivePort.Post(new Drive.SetDrivePower(powerRequest));
                            MSHttpPostSuccess(httpPost);
                        }
                        else
                        {
                            MSHttpPostFailure(httpPost, "Unknown Http Post");
                        }
                    }
                    catch (Exception e)
                    {
                        // Exceptions thrown while building or posting a request become an
                        // ExpectationFailed reply carrying the exception message.
                        MSHttpPostFailure(httpPost, e.Message);
                    }
                },
                delegate(Exception failure)
                {
                    // A failed form read is logged and reported in the same way.
                    LogError(failure.Message);
                    MSHttpPostFailure(httpPost, failure.Message);
                }));

            yield break;
        }

        /// <summary>
        /// The reply carries the generic drive state as it is when built, which may not yet show a
        /// command that was only posted.
        /// </summary>
        private void MSHttpPostSuccess(HttpPost httpPost)
        {
            httpPost.ResponsePort.Post(new HttpResponseType(HttpStatusCode.OK, _msdriveState, _msTransform));
        }

        /// <summary>
        /// Failure replies carry only the reason text, with status ExpectationFailed.
        /// </summary>
        private static void MSHttpPostFailure(HttpPost httpPost, string failureReason)
        {
            httpPost.ResponsePort.Post(new HttpResponseType(HttpStatusCode.ExpectationFailed, failureReason));
        }

        /// <summary>
        /// http post handler
        /// </summary>
        ///
        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public virtual IEnumerator<ITask> HttpPostHandler(HttpPost httpPost)
        {
            // Calling a utility DSSP service (DsspHttpUtilities) to
            // read form data returned as a result of an Http Post
            ReadFormData getFormData = new ReadFormData(httpPost.Body.Context);
            // Unlike the generic POST handler, this one yields on the form result, keeping the
            // main port's exclusive lock until the form is read.
            _httpUtilities.Post(getFormData);

            NameValueCollection collection = null;
            yield return Arbiter.Choice(
                getFormData.ResultPort,
                delegate(NameValueCollection items)
                {
                    collection = items;
                },
                delegate(Exception e)
                {
                    LogError(e);
                });

            // A failed form read leaves collection null, and the handler still replies OK with the
            // current state.
            if (collection != null)
            {
                String operation = collection["operation"];
                // Only the "pos" operation acts; any other operation still gets the OK reply.
                if (operation == "pos")
                {
                    double translate = 0;
                    double rotate = 0;
                    bool failed = false;
                    try
                    {
                        // double.Parse throws on a missing or malformed field, which sets failed
                        // and skips the Replace.
                        translate = double.Parse(collection["Translation"]);
                        rotate = double.Parse(collection["Rotation"]);
                    }
                    catch (Exception ex)
                    {
                        LogError(ex);
                        failed = true;
                    }

                    if (failed == false)
                    {
                        // The change goes through ReplaceHandler rather than writing _state here,
                        // so the range check, the Drive call and the notification stay in one
                        // place. InSequenceNumber -1 passes the sequence check without updating
                        // the stored number, and DriveEnable is forced true.
                        MyProxy.Replace replace = new MyProxy.Replace();
                        replace.Body.Rotation = rotate;
                        replace.Body.Translation = translate;
                        replace.Body.DriveEnable = true;
                        replace.Body.InSequenceNumber = -1;
                        // Both handlers are exclusive on the main port, so this Replace runs only
                        // after this handler ends; the reply below therefore shows the state
                        // before the change.
                        _mainPort.Post(replace);
                    }
                }
            }

            // Send response back to client using HTTP
            httpPost.ResponsePort.Post(new HttpResponseType(
                HttpStatusCode.OK,
                _state,
                _cbTransform));
            yield break;
        }

        /// <summary>
        /// Handles subscribe requests. Adds a new subscriber to the list.
        /// </summary>
        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public IEnumerator<ITask> SubscribeHandler(MyProxy.Subscribe subscribe)
        {
            // put the requestor into the subscription list

            yield return Arbiter.Choice(
                SubscribeHelper(_coroBotSubMgr, subscribe.Body, subscribe.ResponsePort),
                delegate(SuccessResult success)
                {
                    // Send first notification for current state
                    LogInfo("CoroBotDrive subscription received from: " +subscribe.Body.Subscriber+ "\nSubscribe successful");
                    // The initial notification goes only to the new subscriber and carries the
                    // full current state.
                    SendNotification<MyProxy.Replace>(_coroBotSubMgr, subscribe.Body.Subscriber, _state);
                },
                delegate(Exception e)
                {
                    LogError("CoroBotDrive subscription received from: " +subscribe.Body.Subscriber+ "\nSubscribe failed");
                    LogError(e);
                    
                }
            );
        }

        /// <summary>
        /// Simulation Update Handler
        /// </summary>
        public IEnumerator<ITask> MSUpdateHandler(Microsoft.Robotics.Services.Drive.Proxy.Update update)
        {
            // The whole state object is replaced by the request body, IsEnabled and DriveState
            // included, without touching the entity or the PID targets; the next PID tick acts on
            // whatever IsEnabled and DriveState arrived.
            _msdriveState = update.Body;
            _msdriveState.TimeStamp = DateTime.Now;

            update.ResponsePort.Post(new DefaultUpdateResponseType());

            // Generic-contract subscribers receive the new state as an update notification.
            _msDriveSubMgr.Post(new submgr.Submit(_msdriveState, DsspActions.UpdateRequest));

            yield break;
        }

        /// <summary>
        /// Subscribe handlers for the generic drive port
        /// </summary>
        public IEnumerator<ITask> MSSubscribeHandler(Drive.Subscribe subscribe)
        {
            // Activate rather than yield return lets the handler end at once; the current state
            // goes to the new subscriber only after the subscription manager confirms.
            Activate(Arbiter.Choice(
                SubscribeHelper(_msDriveSubMgr, subscribe.Body, subscribe.ResponsePort),
                delegate(SuccessResult success)
                {
                    _msDriveSubMgr.Post(new submgr.Submit(subscribe.Body.Subscriber, DsspActions.UpdateRequest, _msdriveState, null));
                },
                delegate(Exception ex)
                {
                    LogError(ex);
                }));
            yield break;
        }

        /// <summary>
        /// Reliable subscriptions use the same manager and get the same initial notification as
        /// plain ones.
        /// </summary>
        public IEnumerator<ITask> MSReliableSubscribeHandler(Drive.ReliableSubscribe subscribe)
        {
            Activate(Arbiter.Choice(
                SubscribeHelper(_msDriveSubMgr, subscribe.Body, subscribe.ResponsePort),
                delegate(SuccessResult success)
                {
                    _msDriveSubMgr.Post(new submgr.Submit(subscribe.Body.Subscriber, DsspActions.UpdateRequest, _msdriveState, null));
                },
                delegate(Exception ex)
                {
                    LogError(ex);
                }));
            yield break;
        }

        /// <summary>
        /// Starts a position move. Each front wheel's target is its current rotation count plus
        /// DD_Fudge times distance over the wheel circumference: 1 m with radius 0.05 and fudge 1
        /// gives 1 / 0.314 = 3.18 rotations ahead. The PID tick drives toward the targets capped by
        /// Power, and the reply is deferred to MSWaitHandler under this command's number.
        /// </summary>
        public IEnumerator<ITask> MSDriveDistanceHandler(Drive.DriveDistance driveDistance)
        {
            if (_entity == null)
            {
                LogWarning("Trying to DriveDistance when simulation entity not registered with service");
                driveDistance.ResponsePort.Post(new Fault());
                yield break;
            }
            if (!_msdriveState.IsEnabled)
            {
                LogWarning("Trying to DriveDistance when not enabled");
                driveDistance.ResponsePort.Post(new Fault());
                yield break;
            }

            // Bumping CommandNumber makes any reply still waiting in MSWaitHandler for an earlier
            // command end in a Fault.
            ++CommandNumber;

            _msdriveState.DriveState = Microsoft.Robotics.Services.Drive.Proxy.DriveState.DistanceBusy;
            UpdateStateFromSimulation();
            _msDriveSubMgr.Post(new submgr.Submit(_msdriveState, DsspActions.UpdateRequest));
            
            // Targets are absolute rotation counts, so they stay valid across ticks while
            // Rotations keeps changing.
            LeftWheelTargetRotations = _entity.LeftFrontWheel.Rotations + DD_Fudge * driveDistance.Body.Distance / (2.0 * Math.PI * _entity.LeftFrontWheel.Wheel.State.Radius);
            RightWheelTargetRotations = _entity.RightFrontWheel.Rotations + DD_Fudge * driveDistance.Body.Distance / (2.0 * Math.PI * _entity.RightFrontWheel.Wheel.State.Radius);
             // NewCommand makes the next tick restart the integral and use the proportional term
             // alone.
             NewCommand = true;
             UsePID = true;
             // Power becomes the cap; the loop clamps to its absolute value, so a negative Power
             // does not reverse the move, whose direction comes from the sign of Distance.
             LeftPowerCap = RightPowerCap = driveDistance.Body.Power;
            // Errors are set now so that MSWaitHandler, which may run before the next PID tick,
            // does not judge this move by the previous command's errors.
            LeftError = LeftWheelTargetRotations - _entity.LeftFrontWheel.Rotations;
            RightError = RightWheelTargetRotations - _entity.RightFrontWheel.Rotations;
            // No response is posted here; MSWaitHandler answers on this port later.
            _waitPort.Post(new WaitToRespond(driveDistance.ResponsePort, CommandNumber));

            yield break;
        }

        /// <summary>
        /// Per-wheel error the PID tick works on and MSWaitHandler tests. Its unit depends on
        /// DriveState: rotations in the distance, rotate and hold modes, speed in the wheel radius
        /// unit per second in SpeedBusy.
        /// </summary>
        double LeftError;
        double RightError;
        /// <summary>
        /// Absolute rotation counts the position modes steer toward; EnableDrive and AllStop set
        /// them to the current counts so the loop holds the wheels where they are.
        /// </summary>
        double LeftWheelTargetRotations = 0;
        double RightWheelTargetRotations = 0;
        /// <summary>
        /// Speed set points for SpeedBusy, in the wheel radius unit per second.
        /// </summary>
        double LeftWheelTargetSpeed = 0;
        double RightWheelTargetSpeed = 0;
        /// <summary>
        /// Power limits: in PID modes the output is clamped to plus or minus their absolute value;
        /// in RawPowerBusy they are the torques themselves.
        /// </summary>
        double LeftPowerCap = 0;
        double RightPowerCap = 0;
        /// <summary>
        /// Set by every command; the next PID tick treats the error as fresh and then clears it.
        /// </summary>
        bool NewCommand = true;
        /// <summary>
        /// When false the tick skips the PID block and applies whatever powers the state switch
        /// chose.
        /// </summary>
        bool UsePID = true;
        /// <summary>
        /// Wheel travel at the previous and current SpeedBusy ticks, used to estimate speed; they
        /// change only in that mode.
        /// </summary>
        double lastleftdistance = 0;
        double thisleftdistance = 0;
        double lastrightdistance = 0;
        double thisrightdistance = 0;
        /// <summary>
        /// Time of the previous PID tick, used for the elapsed-time terms.
        /// </summary>
        DateTime lastloop = DateTime.Now;
        /// <summary>
        /// Increments on every accepted generic command; MSWaitHandler compares it to tell whether
        /// a waiting reply has been superseded.
        /// </summary>
        int CommandNumber = 0;
        /// <summary>
        /// Errors from the previous tick, for the derivative term.
        /// </summary>
        double LeftPreviousError = 0;
        double RightPreviousError = 0;
        /// <summary>
        /// Accumulated integral terms, reset on each new command.
        /// </summary>
        double LeftI = 0;
        double RightI = 0;
        /// <summary>
        /// Each DateTime posted here triggers one PID tick.
        /// </summary>
        Port<DateTime> _PIDPort = new Port<DateTime>();
        /// <summary>
        /// True while a PID tick is posted or scheduled, so that enabling the drive starts no
        /// second chain.
        /// </summary>
        bool PIDLoopRunning = false;
        /// <summary>
        /// Pending DriveDistance and RotateDegrees replies, each tagged with the command number it
        /// belongs to.
        /// </summary>
        Port<WaitToRespond> _waitPort = new Port<WaitToRespond>();

        /// <summary>
        /// One control tick: it picks errors and gains from DriveState, computes and clamps the PID
        /// power, applies it as motor torque and schedules the next tick. When the drive is
        /// disabled it clears PIDLoopRunning and schedules nothing, which ends the chain.
        /// </summary>
        public IEnumerator<ITask> PIDControlHandler(DateTime msg)
        {
            if (!_msdriveState.IsEnabled)
            {
                PIDLoopRunning = false;
                yield break;
            }

            double kp, ki, kd;      // loop parameters for motors
            float leftpower, rightpower;
            double timeslice = 0;

            kp = 0; ki = 0; kd = 0;
            leftpower = 0; rightpower = 0;
            // timeslice is the real time in seconds since the last tick, normally near
            // PID_LOOP_TIME / 1000 = 0.02, but larger after a pause; a new command replaces it
            // with 1 below.
            timeslice = DateTime.Now.Subtract(lastloop).TotalSeconds;
            lastloop = DateTime.Now;

            switch (_msdriveState.DriveState)
            {
                case Microsoft.Robotics.Services.Drive.Proxy.DriveState.DistanceBusy:
                    LeftError = LeftWheelTargetRotations - _entity.LeftFrontWheel.Rotations;
                    RightError = RightWheelTargetRotations - _entity.RightFrontWheel.Rotations;
                    kp = DD_Kp; ki = DD_Ki; kd = DD_Kd;
                    break;
                // Raw power bypasses the PID: the caps are applied as torque on every tick.
                case Microsoft.Robotics.Services.Drive.Proxy.DriveState.RawPowerBusy:
                    leftpower = (float)LeftPowerCap; rightpower = (float)RightPowerCap;
                    UsePID = false;
                    break;
                case Microsoft.Robotics.Services.Drive.Proxy.DriveState.SpeedBusy:
                    // Travel is rotations times circumference, and speed is the change since the
                    // last SpeedBusy tick over timeslice: 0.010 travelled in 0.02 s gives 0.5 per
                    // second, so a target of 0.8 leaves an error of 0.3.
                    thisleftdistance = _entity.LeftFrontWheel.Rotations * Math.PI * 2 * _entity.LeftFrontWheel.Wheel.State.Radius;
                    thisrightdistance = _entity.RightFrontWheel.Rotations * Math.PI * 2 * _entity.RightFrontWheel.Wheel.State.Radius;
                    LeftError = LeftWheelTargetSpeed - (thisleftdistance - lastleftdistance) / timeslice;
                    RightError = RightWheelTargetSpeed - (thisrightdistance - lastrightdistance) / timeslice;
                    // lastleftdistance and lastrightdistance change only in this mode and may date
                    // from before SpeedBusy began, so the first tick of a new speed command uses a
                    // fixed error of 1 instead.
                    if (NewCommand == true)
                    {
                        LeftError = 1;
                        RightError = 1;
                    }
                    lastleftdistance = thisleftdistance;
                    lastrightdistance = thisrightdistance;
                    kp = DS_Kp; ki = DS_Ki; kd = DS_Kd;
                    break;
                case Microsoft.Robotics.Services.Drive.Proxy.DriveState.RotateDegreesBusy:
                    LeftError = LeftWheelTargetRotations - _entity.LeftFrontWheel.Rotations;
                    RightError = RightWheelTargetRotations - _entity.RightFrontWheel.Rotations;
                    kp = RD_Kp; ki = RD_Ki; kd = RD_Kd;
                    break;
                // Stopped and any other state hold the wheels at the stored target rotations using
                // the distance gains.
                default:
                    LeftError = LeftWheelTargetRotations - _entity.LeftFrontWheel.Rotations;
                    RightError = RightWheelTargetRotations - _entity.RightFrontWheel.Rotations;
                    kp = DD_Kp; ki = DD_Ki; kd = DD_Kd;
                    break;
            }

           
             // On a command's first tick ki and kd are zeroed and timeslice set to 1, so only the
             // proportional term acts and the integral restarts from zero.
             if (NewCommand == true)
             {
                 LeftI = 0;
                 RightI = 0;
                 timeslice = 1;
                 ki = 0; kd = 0;
             }
             if (UsePID == true)
             {
                 double leftP, rightP, leftD, rightD;

                 // With kp 1 and LeftError 3.18 rotations, leftP is 3.18; the clamps below cut it
                 // to 1 and then to a Power cap of 0.5, so the left torque is 0.5.
                 leftP = kp * LeftError;
                 rightP = kp * RightError;
                 LeftI = LeftI + ki * LeftError * timeslice;
                 RightI = RightI + ki * RightError * timeslice;
                 leftD = kd / timeslice * (LeftError - LeftPreviousError);
                 rightD = kd / timeslice * (RightError - RightPreviousError);
                 leftpower = (float)(leftP + LeftI  + leftD);
                 rightpower = (float)(rightP + RightI  + rightD);


                 // Two clamps: first to the range [-1, 1], then to plus or minus the absolute
                 // power cap.
                 leftpower = Math.Min(leftpower, 1);
                 leftpower = Math.Max(leftpower, -1);
                 rightpower = Math.Min(rightpower, 1);
                 rightpower = Math.Max(rightpower, -1);

                 leftpower = (float)Math.Min(leftpower, Math.Abs(LeftPowerCap));
                 leftpower = (float)Math.Max(leftpower, -Math.Abs(LeftPowerCap));
                 rightpower = (float)Math.Min(rightpower, Math.Abs(RightPowerCap));
                 rightpower = (float)Math.Max(rightpower, -Math.Abs(RightPowerCap));
             }

            // Errors are stored only after the torque is applied, for the next tick's derivative;
            // clearing NewCommand limits the fresh-start treatment to a single tick.
            _entity.SetMotorTorque(leftpower,rightpower);
            LeftPreviousError = LeftError;
            RightPreviousError = RightError;
           NewCommand = false;

            // The loop reschedules itself every PID_LOOP_TIME ms. It stops only through the early
            // return above when the drive is disabled, and only the disabled-to-enabled transition
            // in MSEnableDriveHandler posts to _PIDPort again, when no tick is pending. Posting
            // elsewhere would start a second concurrent chain.
            Activate(Arbiter.Receive(false, TimeoutPort(PID_LOOP_TIME), delegate(DateTime time)
            {_PIDPort.Post(time);}
            ));
            yield break;
        }

        /// <summary>
        /// Defers a DriveDistance or RotateDegrees reply. If a newer command has changed
        /// CommandNumber, the caller gets a Fault. Otherwise, while the errors stay above 0.01 the
        /// handler re-posts the same reply port and number after PID_LOOP_TIME ms, and once they
        /// are small enough it answers success. It runs concurrently and only reads errors the
        /// exclusive PID tick writes.
        /// </summary>
        public IEnumerator<ITask> MSWaitHandler(WaitToRespond msg)
        {
            if (CommandNumber != msg.CommandNumber)
            {
                msg.RespondTo.Post(new Fault());
                yield break;
            }

            if (Math.Abs(LeftError) > 0.01 && Math.Abs(RightError) > 0.01)
            {
                Activate(Arbiter.Receive(
                false,
                TimeoutPort(PID_LOOP_TIME),                
                    delegate(DateTime t) { _waitPort.Post( new WaitToRespond(msg.RespondTo,msg.CommandNumber) ); }                    
                ));
            }
            else
            {
                
                msg.RespondTo.Post(DefaultUpdateResponseType.Instance);
            }
            yield break;
        }

        /// <summary>
        /// Turns in place: the rotation becomes a wheel travel distance subtracted from the left
        /// target and added to the right. The fixed lengths give hypotenuse 0.1819 and cos(theta)
        /// 0.6213, so distance = radians × 0.2927 × RD_Fudge; 90 degrees gives 0.460, or 1.46
        /// rotations for a wheel radius of 0.05. Power caps both wheels and the reply is deferred
        /// to MSWaitHandler.
        /// </summary>
        public IEnumerator<ITask> MSRotateDegreesHandler(Drive.RotateDegrees rotate)
        {
            if (_entity == null)
            {
                LogWarning("Trying to RotateDegrees when simulation entity not registered with service");
                rotate.ResponsePort.Post(new Fault());
                yield break;
            }
            if (!_msdriveState.IsEnabled)
            {
                LogWarning("Trying to RotateDegrees when not enabled");
                rotate.ResponsePort.Post(new Fault());
                yield break;
            }

            ++CommandNumber;

            _msdriveState.DriveState = Microsoft.Robotics.Services.Drive.Proxy.DriveState.RotateDegreesBusy;
            UpdateStateFromSimulation();
            _msDriveSubMgr.Post(new submgr.Submit(_msdriveState, DsspActions.UpdateRequest));

            double hypotenuse = Math.Sqrt(0.113 * 0.113 + 0.1425 * 0.1425);
            double theta = Math.Atan2(0.1425, 0.113);
            double rad = rotate.Body.Degrees * Math.PI / 180;
            double arc = rad * hypotenuse;
            double distance = arc * RD_Fudge / Math.Cos(theta);

            LeftWheelTargetRotations = _entity.LeftFrontWheel.Rotations - distance / (2.0 * Math.PI * _entity.LeftFrontWheel.Wheel.State.Radius);
            RightWheelTargetRotations = _entity.RightFrontWheel.Rotations + distance / (2.0 * Math.PI * _entity.RightFrontWheel.Wheel.State.Radius);
             NewCommand = true;
             UsePID = true;
             LeftPowerCap = RightPowerCap = rotate.Body.Power;
             LeftError = LeftWheelTargetRotations - _entity.LeftFrontWheel.Rotations;
             RightError = RightWheelTargetRotations - _entity.RightFrontWheel.Rotations;
             _waitPort.Post(new WaitToRespond(rotate.ResponsePort,CommandNumber));

            yield break;
        }

        /// <summary>
        /// Raw power mode: the requested wheel powers become the caps, which each PID tick applies
        /// directly as torque. The reply is sent at once.
        /// </summary>
        public IEnumerator<ITask> MSSetDrivePowerHandler(Drive.SetDrivePower setPower)
        {
            if (_entity == null)
            {
                LogWarning("Trying to SetDrivePower when simulation entity not registered with service");
                setPower.ResponsePort.Post(new Fault());
                yield break;
            }
            if (!_msdriveState.IsEnabled)
            {
                LogWarning("Trying to SetDrivePower when not enabled");
                setPower.ResponsePort.Post(new Fault());
                yield break;
            }

            ++CommandNumber;

            _msdriveState.DriveState = Microsoft.Robotics.Services.Drive.Proxy.DriveState.RawPowerBusy;
            NewCommand = true;
            UsePID = false;
            LeftPowerCap = setPower.Body.LeftWheelPower;
            RightPowerCap = setPower.Body.RightWheelPower;
            UpdateStateFromSimulation();

            setPower.ResponsePort.Post(DefaultUpdateResponseType.Instance);
            _msDriveSubMgr.Post(new submgr.Submit(_msdriveState, DsspActions.UpdateRequest));

            yield break;
        }

        /// <summary>
        /// Speed mode with caps fixed at 1: each PID tick compares the measured wheel speeds with
        /// the requested ones. The reply is sent at once and does not wait for the speed to be
        /// reached.
        /// </summary>
        public IEnumerator<ITask> MSSetDriveSpeedHandler(Drive.SetDriveSpeed setSpeed)
        {
            if (_entity == null)
            {
                LogWarning("Trying to SetDriveSpeed when simulation entity not registered with service");
                setSpeed.ResponsePort.Post(new Fault());
                yield break;
            }
            if (!_msdriveState.IsEnabled)
            {
                LogWarning("Trying to SetDriveSpeed when not enabled");
                setSpeed.ResponsePort.Post(new Fault());
                yield break;
            }

            ++CommandNumber;

            _msdriveState.DriveState = Microsoft.Robotics.Services.Drive.Proxy.DriveState.SpeedBusy;
            NewCommand = true;
            UsePID = true;
            LeftPowerCap = 1;
            RightPowerCap = 1;
            LeftWheelTargetSpeed = setSpeed.Body.LeftWheelSpeed;
            RightWheelTargetSpeed = setSpeed.Body.RightWheelSpeed;
            UpdateStateFromSimulation();

            setSpeed.ResponsePort.Post(DefaultUpdateResponseType.Instance);
            _msDriveSubMgr.Post(new submgr.Submit(_msdriveState, DsspActions.UpdateRequest));

            yield break;
        }

        /// <summary>
        /// Four cases by requested and current IsEnabled. Repeating the current setting only
        /// reasserts the flags. Enabling from disabled holds the wheels at their current rotations
        /// with full caps and starts the PID loop if no tick is pending. Disabling from enabled
        /// zeroes caps and torque, and the loop ends at its next tick. Every call bumps
        /// CommandNumber, so a waiting distance or rotate reply ends in a Fault.
        /// </summary>
        public IEnumerator<ITask> MSEnableDriveHandler(Drive.EnableDrive enable)
        {
            if (_entity == null)
            {
                LogWarning("Trying to EnableDrive when simulation entity not registered with service");
                enable.ResponsePort.Post(new Fault());
                yield break;
            }

            ++CommandNumber;

            if (enable.Body.Enable == true && _msdriveState.IsEnabled == true)
            {
                _msdriveState.IsEnabled = true;
                _entity.IsEnabled = true;
            }
            else if (enable.Body.Enable == false && _msdriveState.IsEnabled == false)
            {
                _msdriveState.IsEnabled = false;
                _entity.IsEnabled = false;
            }
            else if (enable.Body.Enable == true && _msdriveState.IsEnabled == false)
            {
                _msdriveState.IsEnabled = true;
                _entity.IsEnabled = true;
                NewCommand = true;
                UsePID = true;
                LeftPowerCap = 1;
                RightPowerCap = 1;
                LeftWheelTargetSpeed = 0;
                RightWheelTargetSpeed = 0;
                // Targets equal to the current counts give zero error, so the loop starts by
                // holding the wheels still.
                LeftWheelTargetRotations = _entity.LeftFrontWheel.Rotations;
                RightWheelTargetRotations = _entity.RightFrontWheel.Rotations;
                _msdriveState.DriveState = Microsoft.Robotics.Services.Drive.Proxy.DriveState.Stopped;
                // A tick still pending from before a disable carries the loop on.
                if (!PIDLoopRunning)
                {
                    PIDLoopRunning = true;
                    _PIDPort.Post(DateTime.Now);
                }
            }
            else 
            {
                _msdriveState.IsEnabled = false;
                _entity.IsEnabled = false;
                NewCommand = true;
                LeftPowerCap = 0;
                RightPowerCap = 0;
                LeftWheelTargetSpeed = 0;
                RightWheelTargetSpeed = 0;
                _msdriveState.DriveState = Microsoft.Robotics.Services.Drive.Proxy.DriveState.Stopped;
                // Torque is cut here because the next PID tick sees the drive disabled and returns
                // without setting torque, which would otherwise stay at its last value.
                _entity.SetMotorTorque(0, 0);
            }
            UpdateStateFromSimulation();

            enable.ResponsePort.Post(DefaultUpdateResponseType.Instance);
            _msDriveSubMgr.Post(new submgr.Submit(_msdriveState, DsspActions.UpdateRequest));

            yield break;
        }

        /// <summary>
        /// Stops by switching to the Stopped hold: targets become the current rotations and caps
        /// return to 1, so the PID holds the wheels in place. It is refused with a Fault while the
        /// drive is disabled.
        /// </summary>
        public IEnumerator<ITask> MSAllStopHandler(Drive.AllStop estop)
        {
            if (_entity == null)
            {
                LogWarning("Trying to AllStop when simulation entity not registered with service");
                estop.ResponsePort.Post(new Fault());
                yield break;
            }
            if (!_msdriveState.IsEnabled)
            {
                LogWarning("Trying to AllStop when not enabled");
                estop.ResponsePort.Post(new Fault());
                yield break;
            }
            ++CommandNumber;

             _msdriveState.DriveState = Microsoft.Robotics.Services.Drive.Proxy.DriveState.Stopped;
             NewCommand = true;
             UsePID = true;
             LeftWheelTargetRotations = _entity.LeftFrontWheel.Rotations;
             RightWheelTargetRotations = _entity.RightFrontWheel.Rotations;
             LeftWheelTargetSpeed = 0;
             RightWheelTargetSpeed = 0;
            LeftPowerCap = 1;
            RightPowerCap = 1;
            UpdateStateFromSimulation();
            estop.ResponsePort.Post(DefaultUpdateResponseType.Instance);   

            _msDriveSubMgr.Post(new submgr.Submit(_msdriveState, DsspActions.UpdateRequest));
            yield break;
        }


        //EncoderFunctions
        private MyEncoders. CoroBotMotorEncodersState _encoderState = new MyEncoders.CoroBotMotorEncodersState();

        /// <summary>
        /// Third port, for the encoder contract; its handlers are in the encoder interleave wired
        /// after the entity arrives.
        /// </summary>
        [AlternateServicePort("/SimulatedEncoders", AllowMultipleInstances = true, AlternateContract = MyEncoders.Contract.Identifier)]
        private MyEncoders.CoroBotMotorEncodersOperations _encoderPort = new MyEncoders.CoroBotMotorEncodersOperations();
        /// <summary>
        /// Subscription manager for encoder notifications.
        /// </summary>
        [Partner("EncoderSubMgr", Contract = submgr.Contract.Identifier, CreationPolicy = PartnerCreationPolicy.CreateAlways)]
        private submgr.SubscriptionManagerPort _encoderSubMgr = new submgr.SubscriptionManagerPort();

        [EmbeddedResource("NorvoVo.Robotics.Simulation.Services.CoroBotDrive.CoroBotMotorEncoders.xslt")]
        string _encoderTransform = null;
        /// <summary>
        /// Each DateTime posted here triggers one encoder poll.
        /// </summary>
        private Port<DateTime> _encoderPollPort = new Port<DateTime>();         



        // Periodically update the encoder readings and notify subscribers
        public IEnumerator<ITask> EncoderTimerHandler(DateTime signal)
        {
            // Update the encoder values
            double leftEncoder = _entity.LeftFrontWheel.Rotations * _encoderState.TicksPerRevolution;
            // Counts are rotations times TicksPerRevolution, rounded to the nearest integer: 2.504
            // rotations at 100 ticks gives 250.4, stored as 250.
            double rightEncoder = _entity.RightFrontWheel.Rotations * _encoderState.TicksPerRevolution;

            // Update values
            _encoderState.LeftValue = (int)Math.Round(leftEncoder);
            _encoderState.RightValue = (int)Math.Round(rightEncoder);

            // Update distances
            _encoderState.LeftDistance = (_entity.LeftFrontWheel.Rotations * _entity.LeftFrontWheel.WheelShape.State.Radius * 2.0 * Math.PI);
            // Distance uses the WheelShape radius, whereas the drive handlers use
            // Wheel.State.Radius.
            _encoderState.RightDistance = (_entity.RightFrontWheel.Rotations * _entity.RightFrontWheel.WheelShape.State.Radius * 2.0 * Math.PI);

            // Update housekeeping
            _encoderState.SampleDepth++;
            // Each poll counts as a new sample and a new outgoing state, and every subscriber
            // receives the full state.
            _encoderState.OutSequenceNumber++;

            // Update subscribers
            SendNotification<MyEncoders.Replace>(_encoderSubMgr, _encoderState);

            // A one-shot timer re-posts to the poll port after UpdateInterval ms, so a changed
            // interval takes effect from the next poll.
            Activate(Arbiter.Receive(
                    false,
                    TimeoutPort(_encoderState.UpdateInterval),
                    delegate(DateTime time){_encoderPollPort.Post(time);}
                    ));
            yield break;
        }
        // Return the encoder state
        public virtual IEnumerator<ITask> EncoderGetHandler(MyEncoders.Get get)
        {
            get.ResponsePort.Post(_encoderState);
            yield break;
        }

        /// <summary>
        /// Http get handler
        /// </summary>
        public IEnumerator<ITask> EncoderHttpGetHandler(HttpGet httpGet)
        {
            // Send response back to client using HTTP
            httpGet.ResponsePort.Post(new HttpResponseType(
                HttpStatusCode.OK,
                _encoderState,
                _encoderTransform));
            yield break;
        }

        // Setup the event loop interval values and reset the sample count
        public IEnumerator<ITask> EncoderSetIntervalHandler(MyEncoders.SetInterval msgSetInterval)
        {
            // Same sequence rule as the drive Replace: newer or non-positive numbers are accepted.
            // The interval is floored at 50 ms, so 10 becomes 50, and the sample count and
            // accelerations restart. The reply is sent either way.
            if (msgSetInterval.Body.InSequenceNumber > _encoderState.InSequenceNumber || msgSetInterval.Body.InSequenceNumber <= 0)
            {
                _encoderState.UpdateInterval = Math.Max(msgSetInterval.Body.NewInterval, 50);
                _encoderState.SampleDepth = 0;
                _encoderState.LeftAcceleration = 0;
                _encoderState.RightAcceleration = 0;

                if (msgSetInterval.Body.InSequenceNumber > 0)  //assuming only the data insequencenumber sets get overwritten.
                {
                    _encoderState.InSequenceNumber = msgSetInterval.Body.InSequenceNumber;
                }
                _encoderState.OutSequenceNumber++;
                SendNotification<MyEncoders.Replace>(_encoderSubMgr, _encoderState);
            }
            msgSetInterval.ResponsePort.Post(DefaultSubmitResponseType.Instance);
            yield break;
        }

        // Allows resetting of the left right encoders with a message
        public IEnumerator<ITask> EncoderResetEncodersHandler(MyEncoders.ResetEncoders msgReset)
        {
            // Besides zeroing the reported values, this zeroes the entity's wheel Rotations, the
            // same counts the PID targets are measured against as absolute values.
            if (msgReset.Body.InSequenceNumber > _encoderState.InSequenceNumber || msgReset.Body.InSequenceNumber <= 0)
            {
                _encoderState.LeftValue = 0;
                _encoderState.RightValue = 0;
                _encoderState.SampleDepth = 0;
                _encoderState.LeftAcceleration = 0;
                _encoderState.LeftChange = 0;
                _encoderState.LeftDistance = 0;
                _encoderState.RightAcceleration = 0;
                _encoderState.RightChange = 0;
                _encoderState.RightDistance = 0;
                _entity.LeftFrontWheel.Rotations = 0;
                _entity.RightFrontWheel.Rotations = 0;

                if (msgReset.Body.InSequenceNumber > 0)  //assuming only the data insequencenumber sets get overwritten.
                {
                    _encoderState.InSequenceNumber = msgReset.Body.InSequenceNumber;
                }

                _encoderState.OutSequenceNumber++;
                SendNotification<MyEncoders.Replace>(_encoderSubMgr, _encoderState);
            }
            msgReset.ResponsePort.Post(DefaultSubmitResponseType.Instance);
            yield break;
        }

        // Replace requests are acknowledged without changing the state
        public IEnumerator<ITask> EncoderReplaceHandler(MyEncoders.Replace replace)
        {
            replace.ResponsePort.Post(DefaultReplaceResponseType.Instance);
            yield break;
        }


        /// <summary>
        /// Subscribe handler
        /// </summary>
        public IEnumerator<ITask> EncoderSubscribeHandler(MyEncoders.Subscribe subscribe)
        {
            // As on the drive contract, the initial notification goes only to the new subscriber.
            yield return Arbiter.Choice(
                SubscribeHelper(_encoderSubMgr, subscribe.Body, subscribe.ResponsePort),
                delegate(SuccessResult success)
                {
                    // Send first notification for current state
                    LogInfo("CoroBotMotorEncoders subscription received from: " + subscribe.Body.Subscriber + "\nSubscribe successful");
                    SendNotification<MyEncoders.Replace>(_encoderSubMgr, subscribe.Body.Subscriber, _encoderState);

                },
                delegate(Exception e)
                {
                    LogError("CoroBotMotorEncoders subscription received from: " + subscribe.Body.Subscriber + "\nSubscribe failed");
                    LogError(e);
                }
            );
        }
        
    }
}
