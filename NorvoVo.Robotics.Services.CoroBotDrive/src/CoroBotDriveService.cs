using System;
using W3C.Soap;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core;
using Microsoft.Dss.Core.DsspHttp;
using Microsoft.Dss.Core.DsspHttpUtilities;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Services.SubscriptionManager;
using System.ComponentModel;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using ssc32 = NorvoVo.Robotics.Services.Ssc32.Proxy;
using drive = Microsoft.Robotics.Services.Drive.Proxy;
using submgr = Microsoft.Dss.Services.SubscriptionManager;

namespace NorvoVo.Robotics.Services.CoroBotDrive
{
    /// <summary>
    /// This is the implementation class for the CoroBot differential drive base
    /// </summary>
    [DisplayName("CoroBot Drive")]
    [AlternateContract(drive.Contract.Identifier)]
    [Description("The CoroBotDrive Service provides an interface to the CoroBot mobility base.")]
    [Contract(Contract.Identifier)]
    public class CoroBotDriveService : DsspServiceBase
    {
        private static readonly int DRIVE_WATCHDOG_TIMEOUT;
        private static readonly int DRIVE_LEFT_CHANNEL;
        private static readonly int DRIVE_RIGHT_CHANNEL;
        private static readonly int SERVO_CENTER;
        private static readonly int SERVO_SCALE;

        // Load configuration file
        static CoroBotDriveService()
        {
            // default values; used if config file doesn't have all the options or
            // if the configuration file is not present
            DRIVE_WATCHDOG_TIMEOUT = 1000;
            DRIVE_LEFT_CHANNEL = 0;
            DRIVE_RIGHT_CHANNEL = 1;
            SERVO_CENTER = 1430;
            SERVO_SCALE = 500;

            // The configuration path is fixed and is read once per process, in the static
            // constructor, before any instance exists.
            XMLConfig.XMLConfig.SetConfigFile(@"C:\config.xml", "CoroBotConfig/Drive");
            
            // load config variables from configuration file
            if (!XMLConfig.XMLConfig.GetAsInt("Watchdog", ref DRIVE_WATCHDOG_TIMEOUT))
                XMLConfig.XMLConfig.FlagError("Failed to get CoroBotConfig/Drive/Watchdog from config file, using default: " + DRIVE_WATCHDOG_TIMEOUT);

            // Channels select servo outputs on the controller board. Left and right must differ,
            // or both pulse widths go to one output.
            if (!XMLConfig.XMLConfig.GetAsInt("LeftChannel", ref DRIVE_LEFT_CHANNEL))
                XMLConfig.XMLConfig.FlagError("Failed to get CoroBotConfig/Drive/LeftChannel from config file, using default: " + DRIVE_LEFT_CHANNEL);

            if (!XMLConfig.XMLConfig.GetAsInt("RightChannel", ref DRIVE_RIGHT_CHANNEL))
                XMLConfig.XMLConfig.FlagError("Failed to get CoroBotConfig/Drive/RightChannel from config file, using default: " + DRIVE_RIGHT_CHANNEL);

            // ServoCenter is the pulse width sent for zero power, and ServoScale is the offset
            // added at full power. Both are used unchecked, so a zero scale makes every command
            // produce the center pulse.
            if (!XMLConfig.XMLConfig.GetAsInt("ServoCenter", ref SERVO_CENTER))
                XMLConfig.XMLConfig.FlagError("Failed to get CoroBotConfig/Drive/ServoCenter from config file, using default: " + SERVO_CENTER);

            if (!XMLConfig.XMLConfig.GetAsInt("ServoScale", ref SERVO_SCALE))
                XMLConfig.XMLConfig.FlagError("Failed to get CoroBotConfig/Drive/ServoScale from config file, using default: " + SERVO_SCALE);

            // make sure we got valid ports
            if (DRIVE_LEFT_CHANNEL == DRIVE_RIGHT_CHANNEL)
            {
                // fail
                XMLConfig.XMLConfig.FlagError("Left Drive Port and Right Drive Port are the same: " + DRIVE_LEFT_CHANNEL); 
            }
        }

        private CoroBotDriveState _state = new CoroBotDriveState();
        [ServicePort("/corobotdrive", AllowMultipleInstances = false)]
        private CoroBotDriveOperations _mainPort = new CoroBotDriveOperations();
        [AlternateServicePort("/drive", AllowMultipleInstances = false, AlternateContract = drive.Contract.Identifier)]
        private drive.DriveOperations _alternatePort = new drive.DriveOperations();

		[Partner("ServoController", Contract = ssc32.Contract.Identifier, CreationPolicy = PartnerCreationPolicy.UseExistingOrCreate)]
		private ssc32.SSC32Operations _ssc32Port = new ssc32.SSC32Operations();

        [EmbeddedResource("NorvoVo.Robotics.Services.CoroBotDrive.CoroBotDrive.xslt")]
        string _transform = null;

        [Partner("SubMgr", Contract = submgr.Contract.Identifier, CreationPolicy = PartnerCreationPolicy.CreateAlways)]
        submgr.SubscriptionManagerPort _submgrPort = new submgr.SubscriptionManagerPort();

        [Partner("MSSubMgr", Contract = submgr.Contract.Identifier, CreationPolicy = PartnerCreationPolicy.CreateAlways)]
        private submgr.SubscriptionManagerPort _msSubmgrPort = new submgr.SubscriptionManagerPort();

        private DsspHttpUtilitiesPort _httpUtilities = new DsspHttpUtilitiesPort();

        /// <summary>
        /// Watchdog timer.  Stops the motor of the watchdog isn't updated in the timeout specified
        /// </summary>
        System.Timers.Timer watchdog = new System.Timers.Timer();
        // The timer's thread posts here; the exclusive group runs the timeout.
        Port<System.Timers.ElapsedEventArgs> _watchdogPort = new Port<System.Timers.ElapsedEventArgs>();

        /// <summary>
        /// Public Constructor
        /// </summary>
        public CoroBotDriveService(DsspServiceCreationPort creationPort) : 
            base(creationPort)
        {
        }

        #region Service Handlers
        /// <summary>
        /// Service Start
        /// </summary>
        protected override void Start()
        {
            // report any config file flagged errors
            string[] errors = XMLConfig.XMLConfig.GetErrors();
            // Configuration errors are collected in the static constructor and can only be logged
            // here, once the service can log.
            foreach (string error in errors)
                LogError(error);

            // create the http utilities port used to read form data
            _httpUtilities = DsspHttpUtilitiesService.Create(Environment);
            // setup the service states
            _state.m_driveState.LeftWheel = new Microsoft.Robotics.Services.Motor.Proxy.WheeledMotorState();
            _state.m_driveState.RightWheel = new Microsoft.Robotics.Services.Motor.Proxy.WheeledMotorState();

            // One-shot timer: it fires once per Start, so it has to be restarted on every drive
            // command.
            this.watchdog.AutoReset = false;
            this.watchdog.Interval = (double)DRIVE_WATCHDOG_TIMEOUT;
            this.watchdog.Elapsed += delegate(object source, System.Timers.ElapsedEventArgs e) { _watchdogPort.Post(e); };
            this.watchdog.Stop();

            // base.Start must run before CombineWith, so the main interleave exists to extend. The
            // drive-contract receivers then share its exclusive group with the main handlers.
            base.Start();
            
            // Add the handlers for the alternate drive contract
            MainPortInterleave.CombineWith(new Interleave(
                new ExclusiveReceiverGroup(
                // Microsoft Drive contract forwarding methods
                Arbiter.ReceiveWithIterator<drive.Update>(true, _alternatePort, MSUpdateHandler),
                Arbiter.ReceiveWithIterator<drive.Subscribe>(true, _alternatePort, MSSubscribeHandler),
                Arbiter.ReceiveWithIterator<drive.ReliableSubscribe>(true, _alternatePort, MSReliableSubscribeHandler),
                Arbiter.ReceiveWithIterator<drive.EnableDrive>(true, _alternatePort, MSEnableDriveHandler),
                Arbiter.ReceiveWithIterator<drive.SetDrivePower>(true, _alternatePort, MSSetDrivePowerHandler),
                Arbiter.ReceiveWithIterator<drive.SetDriveSpeed>(true, _alternatePort, MSSetDriveSpeedHandler),
                Arbiter.ReceiveWithIterator<drive.RotateDegrees>(true, _alternatePort, MSRotateDegreesHandler),
                Arbiter.ReceiveWithIterator<drive.DriveDistance>(true, _alternatePort, MSDriveDistanceHandler),
                Arbiter.ReceiveWithIterator<drive.AllStop>(true, _alternatePort, MSAllStopHandler),
                // The page at /drive is the CoroBot drive page; its form drives as the one at /corobotdrive does.
                Arbiter.ReceiveWithIterator<HttpPost>(true, _alternatePort, HttpPostHandler),
                Arbiter.Receive<System.Timers.ElapsedEventArgs>(true, _watchdogPort, delegate(System.Timers.ElapsedEventArgs e) { OnWatchdogTimeout(watchdog, e); })),
                new ConcurrentReceiverGroup(
                Arbiter.ReceiveWithIterator<drive.Get>(true, _alternatePort, MSGetHandler),
                Arbiter.ReceiveWithIterator<HttpGet>(true, _alternatePort, MSHttpGetHandler)))
            );
        }

        /// <summary>
        /// Get Handler - return differential drive state
        /// </summary>
        /// <param name="get">Get message</param>
        /// <returns>Differential drive state</returns>
        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public virtual IEnumerator<ITask> GetHandler(Get get)
        {
            get.ResponsePort.Post(_state);
            yield break;
        }

        /// <summary>
        /// Http Get Handler - return the state rendered with the transform
        /// </summary>
        /// <param name="httpGet">Http Get message</param>
        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public IEnumerator<ITask> HttpGetHandler(HttpGet httpGet)
        {
            httpGet.ResponsePort.Post(new HttpResponseType(System.Net.HttpStatusCode.OK, _state, _transform));
            yield break;
        }

        /// <summary>
        /// Subscribe Handler
        /// </summary>
        /// <param name="subscribe"></param>
        /// <returns></returns>
        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public IEnumerator<ITask> SubscribeHandler(Subscribe subscribe)
        {
            SubscribeRequestType request = subscribe.Body;

            yield return Arbiter.Choice(
                // success
                SubscribeHelper(_submgrPort, request, subscribe.ResponsePort),
                delegate(SuccessResult success)
                {
                    LogInfo("CoroBotDrive subscription received from: " + request.Subscriber + "\nSubscribe successful");

                    // The new subscriber gets the current state right away instead of waiting for
                    // the next change.
                    SendNotification<Replace>(_submgrPort, request.Subscriber, _state);
                },
                // failure
                delegate(Exception e)
                {
                    LogError("CoroBotDrive subscription received from: " + request.Subscriber + "\nSubscribe failed");
                    LogError(e);
                }
            );
        }

        /// <summary>
        /// Replace handler.  We replace the state with the incoming state and drive the motors.  However, if the incoming
        /// sequence number is positive and not greater than the current one, the incoming state is discarded.
        /// </summary>
        /// <param name="replace">Replace message</param>
        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public virtual void ReplaceHandler(Replace replace)
        {
            // If the incoming sequence number is greater than the current sequence number, or is not
            // positive, and translation and rotation are within -1 to 1, the incoming state is applied.
            // A positive in sequence number is stored, and the out sequence number is incremented
            // for each applied update.
            if (replace.Body.InSequenceNumber > _state.InSequenceNumber || replace.Body.InSequenceNumber <= 0)
            {
                if (replace.Body.Translation >= -1 && replace.Body.Translation <= 1 && 
                    replace.Body.Rotation >= -1 && replace.Body.Rotation <= 1)
                {
                    _state.Translation = replace.Body.Translation;
                    _state.Rotation = replace.Body.Rotation;
                    // DriveEnable must be stored before Drive runs, because Drive reads
                    // _state.DriveEnable to decide between computed power and zero.
                    _state.DriveEnable = replace.Body.DriveEnable;

                    Drive(_state.Translation, _state.Rotation);
                    
                    // Only positive numbers are stored, so a -1 request never lowers the
                    // high-water mark that later sequenced requests are checked against.
                    if (replace.Body.InSequenceNumber > 0)
                        _state.InSequenceNumber = replace.Body.InSequenceNumber;
                    // OutSequenceNumber increments only for applied updates, and subscribers are
                    // notified only then.
                    _state.OutSequenceNumber++;
                    SendNotification<Replace>(_submgrPort, _state);
                }
            }
            replace.ResponsePort.Post(DefaultReplaceResponseType.Instance);
        }

        /// <summary>
        /// Watchdog timeout.  Make the motor stop
        /// </summary>
        /// <param name="source">Timer source</param>
        /// <param name="e">Event arguments</param>
        private void OnWatchdogTimeout(object source, System.EventArgs e)
        {
            // Runs in the exclusive handler group (the timer posts to _watchdogPort), so these
            // writes to _state never interleave with ReplaceHandler and readers.
            _state.Translation = _state.Rotation = 0;
            _state.DriveEnable = false;
            // Sends zero power straight to the servos instead of going through Drive, so the
            // watchdog is not restarted.
            SetMotorSpeed(0, 0);
            _state.OutSequenceNumber++;
            SendNotification<Replace>(_submgrPort, _state);
        }

        /// <summary>
        /// Drives the robot based on desired translation and rotation
        /// </summary>
        /// <param name="translate">Value between -1 and 1 for translation</param>
        /// <param name="rotate">Value between -1 and 1 for rotation</param>
        private void Drive(double translate, double rotate)
        {
            double leftPower, rightPower;

            if (_state.DriveEnable)
            {
                // Worked numbers: translate 0.5, rotate 0.5 gives theta -pi/4; leftPower =
                // 0.5*0.707 + 0.5*(-0.707) = 0, rightPower = 0.707. Full forward (1, 0) gives
                // theta 0, so both wheels get 1.
                double theta = (Math.Atan2(-rotate, translate));
                double rotScale = rotate;
                double transScale = translate;

                // The four branches pick signs so that, in each quadrant, rotation speeds up one
                // wheel and slows the other. The translate <= 0 branches negate the whole
                // expression, so translate exactly 0 also goes through the negated path.
                if (translate > 0)
                {
                    if (rotate > 0)
                    {
                        leftPower = transScale * Math.Cos(theta) + rotScale * Math.Sin(theta);
                        rightPower = transScale * Math.Cos(theta) - rotScale * Math.Sin(theta);
                    }
                    else
                    {
                        leftPower = transScale * Math.Cos(theta) - rotScale * Math.Sin(theta);
                        rightPower = transScale * Math.Cos(theta) + rotScale * Math.Sin(theta);
                    }
                }
                else
                {
                    if (rotate > 0)
                    {
                        leftPower = -(transScale * Math.Cos(theta) - rotScale * Math.Sin(theta));
                        rightPower = -(transScale * Math.Cos(theta) + rotScale * Math.Sin(theta));
                    }
                    else
                    {
                        leftPower = -(transScale * Math.Cos(theta) + rotScale * Math.Sin(theta));
                        rightPower = -(transScale * Math.Cos(theta) - rotScale * Math.Sin(theta));
                    }
                }
            }
            else
            {
                leftPower = 0;
                rightPower = 0;
            }

            // reset the watchdog timer
            watchdog.Stop();
            if (leftPower != 0 || rightPower != 0)
				watchdog.Start();

            SetMotorSpeed(leftPower, rightPower);
        }

        /// <summary>
        /// Drives the motors of the robot using a microsoft scale
        /// </summary>
        /// <param name="leftPower"></param>
        /// <param name="rightPower"></param>
        private void MSDrive(double leftPower, double rightPower)
        {
            // Scales drive-contract power up by 4/3 before clamping. For example, 0.75 becomes
            // 1.0, the full servo offset, and any input of magnitude 0.75 or more saturates.
            SetMotorSpeed(leftPower * 1.3333333333333333, rightPower * 1.3333333333333333);
        }

        /// <summary>
        /// Sets each motor speed
        /// </summary>
        /// <param name="leftPower">Left power.  Range is -1 to 1</param>
        /// <param name="rightPower">Right power.  Range is -1 to 1</param>
        private void SetMotorSpeed(double leftPower, double rightPower)
        {
            // Clamping keeps pulse widths within SERVO_CENTER +/- SERVO_SCALE. With the defaults
            // that is 930 to 1930.
            if (leftPower > 1)
                leftPower = 1;
            if (leftPower < -1)
                leftPower = -1;
            if (rightPower > 1)
                rightPower = 1;
            if (rightPower < -1)
                rightPower = -1;

            ssc32.SSC32ServoMove move = new ssc32.SSC32ServoMove();
            move.Channels = new int[2];
            move.PulseWidths = new int[2];
            move.Speeds = null;
            // Speeds is null and Time is -1, so the move carries no per-servo speed or duration
            // values. Only channels and pulse widths are sent.
            move.Time = -1;

            move.Channels[0] = DRIVE_LEFT_CHANNEL;
            // Power is negated, so positive power lowers the pulse width. With the defaults, power
            // 1 gives 1430 - 500 = 930, and power -0.5 gives 1680. The int cast truncates toward
            // zero.
            move.PulseWidths[0] = (int)(SERVO_CENTER + -leftPower * SERVO_SCALE);
            move.Channels[1] = DRIVE_RIGHT_CHANNEL;
            move.PulseWidths[1] = (int)(SERVO_CENTER + -rightPower * SERVO_SCALE);

            _ssc32Port.Post(new ssc32.SendSSC32Command(move));
        }

        /// <summary>
        /// Http Post Handler. Applies a posted translation and rotation and returns the state
        /// </summary>
        /// <param name="httpPost">Http Post</param>
        /// <returns></returns>
        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public virtual IEnumerator<ITask> HttpPostHandler(HttpPost httpPost)
        {
            bool fail = false;

            // ask from the "utilities" service to parse the form data for us
            ReadFormData readForm = new ReadFormData(((HttpRequestType)httpPost.Body).Context);
            _httpUtilities.Post(readForm);
            NameValueCollection collection = null;
            yield return
                Arbiter.Choice(
                    readForm.ResultPort,
                    delegate(NameValueCollection items)
                    {
                        collection = items;
                    },
                    delegate(Exception e)
                    {
                        LogError(e);
                    }
                );

            // check for incorrect post operations
            if (collection != null)
            {
                // Any operation other than "pos", or an unreadable form, still returns the current
                // state with 200 OK.
                string op = collection["operation"];
                
                // handle pos (position) operation
                if (op == "pos")
                {
                    double tempTranslation = 0;
                    double tempRotation = 0;
                    try
                    {
                        // A missing field yields null, which Double.Parse rejects. Both fields
                        // must parse, or nothing is applied.
                        tempTranslation = Double.Parse(collection["Translation"]);
                        tempRotation = Double.Parse(collection["Rotation"]);
                    }
                    catch (Exception e)
                    {
                        LogError(e);
                        fail = true;
                    }

                    // if we didn't fail, post up to the service to update us
                    if (!fail)
                    {
                        Replace r = new Replace();
                        r.Body.Rotation = tempRotation;
                        r.Body.Translation = tempTranslation;
                        // DriveEnable is forced true, so a form post always drives the wheels even
                        // if a previous Replace had disabled them.
                        r.Body.DriveEnable = true; // enable because we're driving it from a controller
                        // -1 skips the sequence-number check, so form posts are never rejected as
                        // stale.
                        r.Body.InSequenceNumber = -1;
                        // Calls ReplaceHandler directly rather than posting to the port. This is
                        // already inside an exclusive handler, so a post would be handled only
                        // after this one returns, and the response below would show the state
                        // before the change.
                        ReplaceHandler(r);
                    }
                }
            }

            httpPost.ResponsePort.Post(new HttpResponseType(System.Net.HttpStatusCode.OK, _state, _transform));
            yield break;
        }
        #endregion

        #region Microsoft Drive Contract Support
        /// <summary>
        /// Get Handler - return differential drive state (MS Drive Contract Emulation)
        /// </summary>
        /// <param name="get">Get message</param>
        /// <returns>Differential drive state</returns>
        IEnumerator<ITask> MSGetHandler(drive.Get get)
        {
            get.ResponsePort.Post(_state.m_driveState);
            yield break;
        }

        /// <summary>
        /// Http Get Handler - return the state rendered with the transform (MS Drive Contract Emulation)
        /// </summary>
        /// <param name="httpGet">Http Get message</param>
        IEnumerator<ITask> MSHttpGetHandler(HttpGet httpGet)
        {
            httpGet.ResponsePort.Post(new HttpResponseType(System.Net.HttpStatusCode.OK, _state, _transform));
            yield break;
        }

        /// <summary>
        /// Subscribe Handler
        /// </summary>
        /// <param name="subscribe"></param>
        /// <returns></returns>
        IEnumerator<ITask> MSSubscribeHandler(drive.Subscribe subscribe)
        {
            yield return Arbiter.Choice(
                // success
                SubscribeHelper(_msSubmgrPort, subscribe.Body, subscribe.ResponsePort),
                delegate(SuccessResult success)
                {
                    LogInfo("CoroBotDrive MS Drive contract subscription received from: " + subscribe.Body.Subscriber + "\nSubscribe successful");
                    // The drive-contract subscribers use a separate subscription manager and
                    // receive only the wheel-level drive state, not the translation and rotation
                    // state.
                    SendNotification<drive.Update>(_msSubmgrPort, subscribe.Body.Subscriber, _state.m_driveState);
                },
                // failure
                delegate(Exception e)
                {
                    LogError("CoroBotDrive MS Drive contract subscription received from: " + subscribe.Body.Subscriber + "\nSubscribe failed");
                    LogError(e);
                }
            );
        }

        /// <summary>
        /// Handler for reliable subscriptions
        /// </summary>
        /// <param name="subscribe"></param>
        /// <returns></returns>
        IEnumerator<ITask> MSReliableSubscribeHandler(drive.ReliableSubscribe subscribe)
        {
            yield return Arbiter.Choice(
                // success
                SubscribeHelper(_msSubmgrPort, subscribe.Body, subscribe.ResponsePort),
                delegate(SuccessResult success)
                {
                    LogInfo("CoroBotDrive MS Drive contract reliable subscription received from: " + subscribe.Body.Subscriber + "\nSubscribe successful");
                    SendNotification<drive.Update>(_msSubmgrPort, subscribe.Body.Subscriber, _state.m_driveState);
                },
                // failure
                delegate(Exception e)
                {
                    LogError("CoroBotDrive MS Drive contract reliable subscription received from: " + subscribe.Body.Subscriber + "\nSubscribe failed");
                    LogError(e);
                }
            );
        }

        /// <summary>
        /// Enable/Disable motors (MS Drive Contract Emulation)
        /// </summary>
        /// <param name="update">xml representing enable or disable</param>
        IEnumerator<ITask> MSEnableDriveHandler(drive.EnableDrive update)
        {
            // This flag is separate from _state.DriveEnable. It does not gate MSDrive or Drive.
            _state.m_driveState.IsEnabled = update.Body.Enable;
            _state.m_driveState.TimeStamp = System.DateTime.Now;

            update.ResponsePort.Post(Microsoft.Dss.ServiceModel.Dssp.DefaultUpdateResponseType.Instance);

            // subscriber notify
            SendNotification<drive.Update>(_msSubmgrPort, _state.m_driveState);
            yield break;
        }

        /// <summary>
        /// Drive the robot (MS Drive Contract Emulation)
        /// </summary>
        /// <param name="update">xml representing drive state</param>
        IEnumerator<ITask> MSSetDrivePowerHandler(drive.SetDrivePower update)
        {
            // Wheel power is stored as given, before scaling and clamping. It goes through neither
            // the watchdog nor the enable flag, so the wheels keep this power until another
            // command arrives.
            _state.m_driveState.LeftWheel.WheelSpeed = update.Body.LeftWheelPower;
            _state.m_driveState.RightWheel.WheelSpeed = update.Body.RightWheelPower;
            _state.m_driveState.TimeStamp = System.DateTime.Now;

            MSDrive(update.Body.LeftWheelPower, update.Body.RightWheelPower);

            update.ResponsePort.Post(Microsoft.Dss.ServiceModel.Dssp.DefaultUpdateResponseType.Instance);

            // subscriber notify
            SendNotification<drive.Update>(_msSubmgrPort, _state.m_driveState);
            yield break;
        }

        /// <summary>
        /// Stop the robot (MS Drive Contract Emulation)
        /// </summary>
        /// <param name="update">xml representing drive state</param>
        IEnumerator<ITask> MSAllStopHandler(drive.AllStop update)
        {
            _state.m_driveState.LeftWheel.WheelSpeed = _state.m_driveState.RightWheel.WheelSpeed = 0;
            _state.m_driveState.TimeStamp = System.DateTime.Now;

            // Also leaves the translation and rotation state and the watchdog untouched.
            MSDrive(0, 0);

            update.ResponsePort.Post(Microsoft.Dss.ServiceModel.Dssp.DefaultUpdateResponseType.Instance);
            // subscriber notify
            SendNotification<drive.Update>(_msSubmgrPort, _state.m_driveState);
            yield break;
        }

        /// <summary>
        /// Update the drive service (MS Drive Contract Emulation) -
        /// This is not supported by Drive Differential Two Wheel under the alternate contract
        /// </summary>
        /// <param name="update">xml representing the differential drive state</param>
        IEnumerator<ITask> MSUpdateHandler(drive.Update update)
        {
            // Unsupported operations reply with a fault, so callers get an error instead of
            // waiting for a response that never comes.
            LogError("Drive.Update is not supported by the alternate contract");
            update.ResponsePort.Post(W3C.Soap.Fault.FromException(new NotImplementedException()));
            yield break;
        }

        /// <summary>
        /// SetDriveSpeed Handler (MS Drive Contract Emulation) - This is not supported by Drive Differential Two Wheel under the alternate contract
        /// </summary>
        /// <param name="update"></param>
        IEnumerator<ITask> MSSetDriveSpeedHandler(drive.SetDriveSpeed update)
        {
            LogError("Drive.SetDriveSpeed is not supported by the alternate contract");
            update.ResponsePort.Post(W3C.Soap.Fault.FromException(new NotImplementedException()));
            yield break;
        }

        /// <summary>
        /// RotateDegrees Handler (MS Drive Contract Emulation) - This is not supported by Drive Differential Two Wheel under the alternate contract
        /// </summary>
        /// <param name="update"></param>
        IEnumerator<ITask> MSRotateDegreesHandler(drive.RotateDegrees update)
        {
            LogError("Drive.RotateDegrees is not supported by the alternate contract");
            update.ResponsePort.Post(W3C.Soap.Fault.FromException(new NotImplementedException()));
            yield break;
        }

        /// <summary>
        /// DriveDistance Handler (MS Drive Contract Emulation) - This is not supported by Drive Differential Two Wheel under the alternate contract
        /// </summary>
        /// <param name="update"></param>
        IEnumerator<ITask> MSDriveDistanceHandler(drive.DriveDistance update)
        {
            LogError("Drive.DriveDistance is not supported by the alternate contract");
            update.ResponsePort.Post(W3C.Soap.Fault.FromException(new NotImplementedException()));
            yield break;
        }
        #endregion
    }
}
